/*
 * A text box that handles its own KeyDown so that Ctrl+A selects all of its text.
 */
using System.Windows.Forms;

namespace Hotkeys
{
	public class TextBoxExtended : TextBox
	{
		public TextBoxExtended()
		{
			this.KeyDown += new KeyEventHandler(TextBoxExtended_KeyDown);
		}

		private void TextBoxExtended_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				this.SelectAll();
			}
		}
	}
}
