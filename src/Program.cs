using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Hotkeys
{
	/// <summary>
	/// The start: reads the saved data, creates the Console (and with it the tray icon), shows the
	/// main window unless started silently, starts the listener and runs the message loop until
	/// Exit. The loop is not bound to the main window, which may close while the program goes on.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Hotkeys and settings are kept in one file in the user's application-data folder.
		/// </summary>
		internal static string DataFile
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GlobalVar.appTitle, "Hotkeys.dat");
			}
		}

		[STAThread]
		internal static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			ReadData();
			GlobalVar.console = new Console();
			// Its handle is made now, so that Exit closes it through its own closing, which takes
			// the tray icon away, even when it was never shown.
			IntPtr consoleHandle = GlobalVar.console.Handle;
			if (Array.IndexOf(args, GlobalVar.cmdLineSilent) < 0)
			{
				ShowForm(GlobalVar.HotKeysForm);
			}
			HotKeyManager.Start();

			Application.Run();
		}

		public static void MesBox(string mes)
		{
			MessageBox.Show(mes, GlobalVar.appTitle);
		}

		public static void ShowForm(Form form)
		{
			form.Show();
			if (form.WindowState == FormWindowState.Minimized)
			{
				form.WindowState = FormWindowState.Normal;
			}
			form.Activate();
		}

		/// <summary>
		/// The windows are closed before saving, so the Console's closing can store its place. No
		/// box is shown when the save fails: Exit also answers the end of a Windows session.
		/// </summary>
		public static void Exit()
		{
			GlobalVar.allowClose = true;
			if (HotKeyManager.Started)
			{
				HotKeyManager.Stop();
			}

			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			foreach (Form form in forms)
			{
				form.Close();
			}
			// The Console is not among the open windows when it was never shown.
			GlobalVar.console.Close();

			SaveData(false);
			Application.Exit();
		}

		/// <summary>
		/// Writes the hotkeys (their count, then each hotkey) and then the settings; ReadData reads
		/// them back in the same order. showErrors tells the user in a box when writing fails.
		/// </summary>
		public static void SaveData(bool showErrors)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(DataFile));
				using (BinaryWriter strOut = new BinaryWriter(File.Create(DataFile)))
				{
					HotKey[] hotKeys = GlobalVar.ListHotKeys.HotKeys;
					strOut.Write(hotKeys.Length);
					foreach (HotKey hotKey in hotKeys)
					{
						hotKey.Save(strOut);
					}
					strOut.Write(GlobalVar.ShowInSysTray);
					strOut.Write(GlobalVar.notifyOnErrors);
					strOut.Write(GlobalVar.autoRun);
					strOut.Write((int)GlobalVar.autoRunLoc);
					strOut.Write(GlobalVar.formMainHideOnMin);
					strOut.Write((int)GlobalVar.formMainClosingStyle);
					strOut.Write(GlobalVar.formMainLocX);
					strOut.Write(GlobalVar.formMainLocY);
					strOut.Write(GlobalVar.formMainSizeWidth);
					strOut.Write(GlobalVar.formMainSizeHeight);
					strOut.Write(GlobalVar.formConsoleLocX);
					strOut.Write(GlobalVar.formConsoleLocY);
					strOut.Write(GlobalVar.formConsoleSizeWidth);
					strOut.Write(GlobalVar.formConsoleSizeHeight);
				}
			}
			catch (Exception ex)
			{
				if (showErrors)
				{
					MesBox("Failed to save data: " + ex.Message);
				}
			}
		}

		internal static void ReadData()
		{
			if (!File.Exists(DataFile))
			{
				return;
			}
			try
			{
				using (BinaryReader strIn = new BinaryReader(File.OpenRead(DataFile)))
				{
					int count = strIn.ReadInt32();
					for (int i = 0; i < count; i++)
					{
						GlobalVar.ListHotKeys.Add(HotKey.Read(strIn));
					}
					GlobalVar.ShowInSysTray = strIn.ReadBoolean();
					GlobalVar.notifyOnErrors = strIn.ReadBoolean();
					GlobalVar.autoRun = strIn.ReadBoolean();
					GlobalVar.autoRunLoc = (AutoRunLoc)strIn.ReadInt32();
					GlobalVar.formMainHideOnMin = strIn.ReadBoolean();
					GlobalVar.formMainClosingStyle = (HotKeysForm.ClosingStyle)strIn.ReadInt32();
					GlobalVar.formMainLocX = strIn.ReadInt32();
					GlobalVar.formMainLocY = strIn.ReadInt32();
					GlobalVar.formMainSizeWidth = strIn.ReadInt32();
					GlobalVar.formMainSizeHeight = strIn.ReadInt32();
					GlobalVar.formConsoleLocX = strIn.ReadInt32();
					GlobalVar.formConsoleLocY = strIn.ReadInt32();
					GlobalVar.formConsoleSizeWidth = strIn.ReadInt32();
					GlobalVar.formConsoleSizeHeight = strIn.ReadInt32();
				}
			}
			catch (Exception ex)
			{
				MesBox("Failed to read the saved data: " + ex.Message);
			}
		}
	}
}
