/*
 * Holds one hotkey definition: a key-stroke sequence, the file or folder to open with its
 * arguments and working directory, a display name and an enabled flag. The property setters turn
 * null into an empty string or an empty array, so readers of the properties need no null checks.
 * Save and Read handle the fields in one fixed binary order, and CopyTo overwrites another
 * instance's fields in place.
 */
using System.IO;

namespace Hotkeys
{
	public class HotKey
	{
		string name = string.Empty;
		KeyStroke[] keyStrokes = new KeyStroke[0];
		string filePathApp = string.Empty;
		string appArgs = string.Empty;
		string workingDir = string.Empty;
		bool enabled = true;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (value == null)
				{
					name = string.Empty;
				}
				else
				{
					name = value;
				}
			}
		}

		public KeyStroke[] KeyStrokes
		{
			get
			{
				return keyStrokes;
			}
			set
			{
				if (value == null)
				{
					keyStrokes = new KeyStroke[0];
				}
				else
				{
					keyStrokes = value;
				}
			}
		}

		public string FilePathApp
		{
			get
			{
				return filePathApp;
			}
			set
			{
				if (value == null)
				{
					filePathApp = string.Empty;
				}
				else
				{
					filePathApp = value;
				}
			}
		}

		public string AppArgs
		{
			get
			{
				return appArgs;
			}
			set
			{
				if (value == null)
				{
					appArgs = string.Empty;
				}
				else
				{
					appArgs = value;
				}
			}
		}

		public string WorkingDir
		{
			get
			{
				return workingDir;
			}
			set
			{
				if (value == null)
				{
					workingDir = string.Empty;
				}
				else
				{
					workingDir = value;
				}
			}
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		public HotKey()
		{ }

		/// <summary>
		/// Assigns the fields directly, so unlike the property setters it keeps any null passed in
		/// instead of replacing it with an empty value.
		/// </summary>
		public HotKey(string name, KeyStroke[] keyStrokes, string filePathApp, string args, string workingDir)
		{
			this.name = name;
			this.keyStrokes = keyStrokes;
			this.filePathApp = filePathApp;
			appArgs = args;
			this.workingDir = workingDir;
		}

		public bool KeyStrokesEquals(KeyStroke[] keyStrokes)
		{
			return KeyStroke.Equals(this.keyStrokes, keyStrokes);
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// The key-stroke array is copied by reference, so afterwards both instances share one
		/// array.
		/// </summary>
		public void CopyTo(HotKey hotKey)
		{
			hotKey.appArgs = this.appArgs;
			hotKey.enabled = this.enabled;
			hotKey.filePathApp = this.filePathApp;
			hotKey.workingDir = this.workingDir;
			hotKey.keyStrokes = this.keyStrokes;
			hotKey.name = this.name;
		}

		/// <summary>
		/// The field order here must match Read exactly: name, stroke count, each stroke, path,
		/// arguments, working directory, enabled.
		/// </summary>
		public void Save(BinaryWriter strOut)
		{
			strOut.Write(name);
			strOut.Write(keyStrokes.Length);
			foreach (KeyStroke key in keyStrokes)
			{
				key.Save(strOut);
			}
			strOut.Write(filePathApp);
			strOut.Write(appArgs);
			strOut.Write(workingDir);
			strOut.Write(enabled);
		}

		/// <summary>
		/// Reads the fields in the order Save writes them; the stroke count read first sizes the
		/// array, so a count of zero gives an empty array.
		/// </summary>
		public static HotKey Read(BinaryReader strIn)
		{
			HotKey k = new HotKey();
			k.name = strIn.ReadString();
			int count = strIn.ReadInt32();
			k.keyStrokes = new KeyStroke[count];
			for (int i = 0; i < count; i++)
			{
				k.keyStrokes[i] = KeyStroke.Read(strIn);
			}
			k.filePathApp = strIn.ReadString();
			k.appArgs = strIn.ReadString();
			k.workingDir = strIn.ReadString();
			k.enabled = strIn.ReadBoolean();
			return k;
		}
	}
}
