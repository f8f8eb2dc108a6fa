using System.Drawing;

namespace Hotkeys
{
	/// <summary>
	/// The program's shared windows, list and settings. The settings are written by
	/// Program.SaveData and read back at the start.
	/// </summary>
	public static class GlobalVar
	{
		public const string appTitle = "Hotkeys";
		public const string cmdLineSilent = "/silent";

		public static readonly Icon IconMain = new Icon(typeof(GlobalVar).Assembly.GetManifestResourceStream("Hotkeys.ico"));

		static bool showInSysTray = true;
		static HotKeysForm hotKeysForm;

		public static event Event ShowInSysTrayChanged;

		public static bool ShowInSysTray
		{
			get
			{
				return showInSysTray;
			}
			set
			{
				if (showInSysTray != value)
				{
					showInSysTray = value;
					if (ShowInSysTrayChanged != null)
					{
						ShowInSysTrayChanged();
					}
				}
			}
		}

		public static bool allowClose = false;
		public static Console console;
		public static readonly ListHotKeys ListHotKeys = new ListHotKeys();

		/// <summary>
		/// The main window; a new one once the last was closed, so the tray can open it again.
		/// </summary>
		public static HotKeysForm HotKeysForm
		{
			get
			{
				if (hotKeysForm == null || hotKeysForm.IsDisposed)
				{
					hotKeysForm = new HotKeysForm();
				}
				return hotKeysForm;
			}
		}

		public static bool notifyOnErrors = false;
		public static bool autoRun = false;
		public static AutoRunLoc autoRunLoc = AutoRunLoc.HKCU;
		public static bool formMainHideOnMin = false;
		public static HotKeysForm.ClosingStyle formMainClosingStyle = HotKeysForm.ClosingStyle.Ask;

		// -1 means nothing stored: the window keeps the designer's place and size.
		public static int formMainLocX = -1;
		public static int formMainLocY = -1;
		public static int formMainSizeWidth = -1;
		public static int formMainSizeHeight = -1;
		public static int formConsoleLocX = -1;
		public static int formConsoleLocY = -1;
		public static int formConsoleSizeWidth = -1;
		public static int formConsoleSizeHeight = -1;
	}
}
