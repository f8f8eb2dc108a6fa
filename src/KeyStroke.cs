using System.IO;
using System.Windows.Forms;

namespace Hotkeys
{
	/// <summary>
	/// One key of a key-stroke sequence. Left and right keys stay apart (LShiftKey, RShiftKey),
	/// as the keyboard hook reports them.
	/// </summary>
	public class KeyStroke
	{
		readonly Keys key;

		public Keys Key
		{
			get
			{
				return key;
			}
		}

		public KeyStroke(Keys key)
		{
			this.key = key;
		}

		public override string ToString()
		{
			return key.ToString();
		}

		public void Save(BinaryWriter strOut)
		{
			strOut.Write((int)key);
		}

		public static KeyStroke Read(BinaryReader strIn)
		{
			return new KeyStroke((Keys)strIn.ReadInt32());
		}

		/// <summary>
		/// Two sequences are equal when they hold the same keys in the same order.
		/// </summary>
		public static bool Equals(KeyStroke[] keyStrokes1, KeyStroke[] keyStrokes2)
		{
			if (keyStrokes1 == null || keyStrokes2 == null)
			{
				return keyStrokes1 == keyStrokes2;
			}
			if (keyStrokes1.Length != keyStrokes2.Length)
			{
				return false;
			}
			for (int i = 0; i < keyStrokes1.Length; i++)
			{
				if (keyStrokes1[i].Key != keyStrokes2[i].Key)
				{
					return false;
				}
			}
			return true;
		}

		public static string ToString(KeyStroke[] keyStrokes)
		{
			return string.Join(" + ", (object[])keyStrokes);
		}
	}
}
