/*
 * Drives HotKeysForm through its buttons and boxes and checks the effect on GlobalVar.ListHotKeys,
 * the list box and the data file. Fields are filled by setting Text, and Saved reads what
 * Program.SaveData wrote, so each step that changes the list is expected to save at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Hotkeys.Tests
{
    /// <summary>
    /// Creating, editing, removing and enabling hotkeys, and closing the main window.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Setting Text raises no Leave event, so code that runs when a box is left must be called
        /// by the test itself, as for txtBoxProgram below.
        /// </summary>
        static void Type(HotKeysForm form, string box, string text)
        {
            Ui.Get<TextBox>(form, box).Text = text;
        }

        /// <summary>
        /// Reads only the count and the hotkeys at the head of the data file, in the layout
        /// SaveData writes; the settings after them are not read.
        /// </summary>
        static HotKey[] Saved()
        {
            using (BinaryReader strIn = new BinaryReader(File.OpenRead(Program.DataFile)))
            {
                HotKey[] hotKeys = new HotKey[strIn.ReadInt32()];
                for (int i = 0; i < hotKeys.Length; i++)
                {
                    hotKeys[i] = HotKey.Read(strIn);
                }
                return hotKeys;
            }
        }

        static CheckedListBox List(HotKeysForm form)
        {
            return Ui.Get<CheckedListBox>(form, "chkListBoxHotKeys");
        }

        [Fact]
        public void CreateChecksEachFieldAndTheNameThenListsAndSaves()
        {
            Ui.Run(() =>
            {
                string script = Path.Combine(Path.GetTempPath(), "hotkeys-create.sh");
                File.WriteAllText(script, "");
                HotKeysForm form = Ui.MainWindow();
                Ui.Click(form, "btnCreate");

                // Add is refused with one message for the first empty field, checked in the order
                // name, keys, program.
                Assert.Equal(new[] { "Please enter a name" }, Ui.Answering("OK", () => Ui.Click(form, "btnAdd")));
                Type(form, "txtBoxName", "Notes");
                Assert.Equal(new[] { "Please enter keys" }, Ui.Answering("OK", () => Ui.Click(form, "btnAdd")));
                // Set on the box's own thread, KeyStrokes stores the keys at once without Invoke.
                Ui.Get<TextBoxKeyStrokes>(form, "txtBoxKeys").KeyStrokes = new[] { new KeyStroke(Keys.LControlKey), new KeyStroke(Keys.N) };
                Assert.Equal(new[] { "Please enter a program to execute" }, Ui.Answering("OK", () => Ui.Click(form, "btnAdd")));
                Type(form, "txtBoxProgram", script);
                // Choosing the program fills the working folder with the program's folder;
                // GetTempPath ends in '/', the filled value does not.
                Assert.Equal(Path.GetTempPath().TrimEnd('/'), Ui.Get<TextBox>(form, "txtBoxWorkingDir").Text);
                Type(form, "txtBoxArgs", "-a");
                // No message means the hotkey was added.
                Assert.Empty(Ui.Answering("OK", () => Ui.Click(form, "btnAdd")));

                HotKey added = GlobalVar.ListHotKeys[0];
                Assert.Equal(new object[] { added }, List(form).Items.Cast<object>());
                // A new hotkey is listed checked, that is enabled, and selected.
                Assert.True(List(form).GetItemChecked(0));
                Assert.Equal(0, List(form).SelectedIndex);
                HotKey saved = Saved()[0];
                Assert.Equal(new[] { "Notes", script, "-a", Path.GetTempPath().TrimEnd('/'), "LControlKey + N" },
                    new[] { saved.Name, saved.FilePathApp, saved.AppArgs, saved.WorkingDir, KeyStroke.ToString(saved.KeyStrokes) });

                // A name already used, in any case, is refused.
                Ui.Click(form, "btnCreate");
                Type(form, "txtBoxName", "NOTES");
                Ui.Get<TextBoxKeyStrokes>(form, "txtBoxKeys").KeyStrokes = new[] { new KeyStroke(Keys.F2) };
                Type(form, "txtBoxProgram", script);
                // NOTES clashes with Notes because names are compared without case; the list still
                // holds one hotkey.
                Assert.Equal(new[] { "The name is not unique" }, Ui.Answering("OK", () => Ui.Click(form, "btnAdd")));
                Assert.Equal(1, GlobalVar.ListHotKeys.Count);

                // A bare name is looked up on the search path when the box is left.
                Type(form, "txtBoxProgram", "sh");
                // The bare name sh becomes a full path to an existing file once the Leave handler
                // runs.
                Ui.Call(typeof(HotKeysForm), form, "txtBoxProgram_Leave", null, EventArgs.Empty);
                Assert.True(File.Exists(Ui.Get<TextBox>(form, "txtBoxProgram").Text));
                Assert.EndsWith("/sh", Ui.Get<TextBox>(form, "txtBoxProgram").Text);

                // The check box enables and disables the hotkey.
                Ui.Click(form, "btnCancel");
                List(form).SetItemChecked(0, false);
                // Unchecking the item disables the hotkey itself, not only its check mark.
                Assert.False(added.Enabled);
            });
        }

        [Fact]
        public void EditKeepsItsOwnNameInAnyCaseRefusesAnotherAndCancelDropsEdits()
        {
            Ui.Run(() =>
            {
                GlobalVar.ListHotKeys.Add(Ui.HotKey("Calc", "/bin/true", Keys.F1));
                GlobalVar.ListHotKeys.Add(Ui.HotKey("Mail", "/bin/true", Keys.F2));
                HotKeysForm form = Ui.MainWindow();
                List(form).SelectedIndex = 0;

                Ui.Click(form, "btnEdit");
                Type(form, "txtBoxName", "calc");
                Type(form, "txtBoxArgs", "x");
                // Renaming Calc to calc is no clash with itself, so Update is accepted and saved.
                Assert.Empty(Ui.Answering("OK", () => Ui.Click(form, "btnUpdate")));
                Assert.Equal("calc", GlobalVar.ListHotKeys[0].Name);
                Assert.Equal("x", Saved()[0].AppArgs);

                Ui.Click(form, "btnEdit");
                Type(form, "txtBoxName", "MAIL");
                // MAIL clashes with the other hotkey, Mail, so Update is refused.
                Assert.Equal(new[] { "The name is not unique" }, Ui.Answering("OK", () => Ui.Click(form, "btnUpdate")));
                Type(form, "txtBoxArgs", "y");
                Ui.Click(form, "btnCancel");
                // Cancel drops the refused name and the unsaved args y and shows the stored hotkey
                // again.
                Assert.Equal("calc", Ui.Get<TextBox>(form, "txtBoxName").Text);
                Assert.Equal("x", GlobalVar.ListHotKeys[0].AppArgs);
                Assert.Equal("Mail", GlobalVar.ListHotKeys[1].Name);
            });
        }

        [Fact]
        public void RemoveAsksAndKeepsTheSelectionInPlace()
        {
            Ui.Run(() =>
            {
                foreach (string name in new[] { "A", "B", "C" })
                {
                    GlobalVar.ListHotKeys.Add(Ui.HotKey(name, "/bin/true", Keys.F1));
                }
                HotKeysForm form = Ui.MainWindow();
                List(form).SelectedIndex = 1;

                // The question names the hotkey; No leaves all three.
                Assert.Equal(new[] { "Remove B" }, Ui.Answering("No", () => Ui.Click(form, "btnRemove")));
                Assert.Equal(3, GlobalVar.ListHotKeys.Count);
                Ui.Answering("Yes", () => Ui.Click(form, "btnRemove"));
                Assert.Equal(new[] { "A", "C" }, Array.ConvertAll(Saved(), h => h.Name));
                // After B goes, index 1 holds C, so the selection stays in the same place.
                Assert.Equal(1, List(form).SelectedIndex);

                // The Delete key removes too; removing the last item selects the one before.
                Ui.Answering("Yes", () => Ui.Call(typeof(HotKeysForm), form, "chkListBoxHotKeys_KeyDown", null, new KeyEventArgs(Keys.Delete)));
                Assert.Equal(new object[] { GlobalVar.ListHotKeys[0] }, List(form).Items.Cast<object>());
                // C was last, at index 1; with it gone the selection moves back to index 0, the
                // only item left.
                Assert.Equal(0, List(form).SelectedIndex);
            });
        }

        [Fact]
        public void ClosingFollowsTheClosingStyle()
        {
            Ui.Run(() =>
            {
                HotKeysForm form = Ui.MainWindow();
                // With the default Ask style, Cancel keeps the window open.
                Ui.Answering("Cancel", () => form.Close());
                Assert.False(form.IsDisposed);

                GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Hide;
                form.Close();
                // The Hide style minimizes the window instead of closing it.
                Assert.True(Ui.WaitFor(() => form.WindowState == FormWindowState.Minimized));
                Assert.False(form.IsDisposed);

                GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Ask;
                Ui.Answering("No", () => form.Close());
                // No closes the window but keeps the program running, as allowClose stays false
                // below.
                Assert.True(form.IsDisposed);
                // The closed window no longer follows the list.
                GlobalVar.ListHotKeys.Add(Ui.HotKey("Notes", "/bin/true", Keys.F5));
                Assert.Empty(List(form).Items);
                Assert.False(GlobalVar.allowClose);
                // GlobalVar.HotKeysForm replaces a disposed window, so the main window asked for
                // now is a new one.
                Assert.NotSame(form, Ui.MainWindow());

                // Yes in the Ask box exits the program.
                Ui.Answering("Yes", () => GlobalVar.HotKeysForm.Close());
                Assert.True(GlobalVar.allowClose);
                // Yes ran Program.Exit, which sets allowClose and writes the data file.
                Assert.True(File.Exists(Program.DataFile));
            });
        }

        [Fact]
        public void MinimizingWithHideOnMinimizeClosesTheWindow()
        {
            Ui.Run(() =>
            {
                GlobalVar.formMainHideOnMin = true;
                HotKeysForm form = Ui.MainWindow();
                form.WindowState = FormWindowState.Minimized;
                // With formMainHideOnMin set, minimizing is expected to close and dispose the
                // window.
                Assert.True(Ui.WaitFor(() => form.IsDisposed));
            });
        }
    }
}
