using System.Windows.Forms;

namespace Hotkeys
{
	/// <summary>
	/// A text box that holds a key-stroke sequence and shows the keys' names.
	/// </summary>
	public class TextBoxKeyStrokes : TextBox
	{
		KeyStroke[] keyStrokes = new KeyStroke[0];

		private delegate void setKeyStrokesCallBack(KeyStroke[] keyStrokes);

		/// <summary>
		/// May be set from any thread (the keyboard hook's included); a set from another thread
		/// is marshalled to the box's thread.
		/// </summary>
		public KeyStroke[] KeyStrokes
		{
			get
			{
				return keyStrokes;
			}
			set
			{
				if (InvokeRequired)
				{
					Invoke(new setKeyStrokesCallBack(SetKeyStrokes), new object[] { value });
				}
				else
				{
					SetKeyStrokes(value);
				}
			}
		}

		private void SetKeyStrokes(KeyStroke[] keyStrokes)
		{
			this.keyStrokes = keyStrokes;
			Text = KeyStroke.ToString(keyStrokes);
		}
	}
}
