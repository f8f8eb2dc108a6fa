/*
 * Runs Program.Main for real, with a timer that inspects the running program and then calls Exit,
 * and checks what the start reads and what Exit saves. It also checks the end-of-session message
 * and that SaveData tells of failures only when asked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Hotkeys.Tests
{
    /// <summary>
    /// The start, Exit and the data file.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Runs Program.Main as the user starts it; once it runs its loop, looks at the program
        /// and then exits it as the tray's Exit does.
        /// </summary>
        static void Start(string[] args, Action whileRunning)
        {
            // Main does not return until Exit, so the checks must run inside its message loop;
            // this timer fires once the loop is going.
            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += (sender, e) =>
            {
                // Disposing at the first tick keeps the checks and Exit from running twice.
                timer.Dispose();
                try
                {
                    whileRunning();
                }
                finally
                {
                    // Exit runs even when a check throws; otherwise the loop would never end and
                    // Main never return.
                    Program.Exit();
                }
            };
            timer.Start();
            Program.Main(args);
        }

        /// <summary>
        /// Writes two hotkeys and some settings, then empties the list and resets those settings,
        /// so any value seen after a start can only have come from the file.
        /// </summary>
        static void SaveTwoHotKeysAndSettings()
        {
            GlobalVar.ListHotKeys.Add(Ui.HotKey("Notes", "/bin/true", Keys.LControlKey, Keys.N));
            HotKey off = Ui.HotKey("Off", "/bin/true", Keys.F3);
            // A disabled hotkey checks that Enabled survives the file.
            off.Enabled = false;
            GlobalVar.ListHotKeys.Add(off);
            GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Hide;
            GlobalVar.notifyOnErrors = true;
            GlobalVar.formMainLocX = 30;
            GlobalVar.formMainLocY = 40;
            Program.SaveData(true);
            foreach (HotKey hotKey in GlobalVar.ListHotKeys.HotKeys)
            {
                GlobalVar.ListHotKeys.Remove(hotKey);
            }
            GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Ask;
            GlobalVar.notifyOnErrors = false;
            GlobalVar.formMainLocX = GlobalVar.formMainLocY = -1;
        }

        [Fact]
        public void StartReadsTheDataShowsTheListAndListensThenExitSaves()
        {
            Ui.Run(() =>
            {
                SaveTwoHotKeysAndSettings();
                string[] items = null;
                bool[] checks = null;
                bool listening = false;
                Start(new string[0], () =>
                {
                    HotKeysForm form = Ui.OpenForms().OfType<HotKeysForm>().Single();
                    CheckedListBox list = Ui.Get<CheckedListBox>(form, "chkListBoxHotKeys");
                    items = list.Items.Cast<HotKey>().Select(h => h.Name).ToArray();
                    checks = new[] { list.GetItemChecked(0), list.GetItemChecked(1) };
                    // Main starts the listener, and the form shows Stop rather than Start while it
                    // listens.
                    listening = HotKeyManager.Started && Ui.Get<Button>(form, "btnStopManager").Visible;
                    // A change made while running must reach the file through Exit's save.
                    GlobalVar.ListHotKeys[0].AppArgs = "changed";
                });

                Assert.Equal(new[] { "Notes", "Off" }, items);
                Assert.Equal(new[] { true, false }, checks);
                Assert.True(listening);
                Assert.Equal(HotKeysForm.ClosingStyle.Hide, GlobalVar.formMainClosingStyle);
                Assert.True(GlobalVar.notifyOnErrors);
                Assert.False(HotKeyManager.Started);
                // Exit closed the Console with allowClose set, so it was disposed, not hidden.
                Assert.True(GlobalVar.console.IsDisposed);

                // What Exit saved is read back by the next start.
                foreach (HotKey hotKey in GlobalVar.ListHotKeys.HotKeys)
                {
                    GlobalVar.ListHotKeys.Remove(hotKey);
                }
                // ReadData appends to the list, so the list was emptied first to keep the hotkeys
                // at indexes 0 and 1.
                Program.ReadData();
                Assert.Equal("changed", GlobalVar.ListHotKeys[0].AppArgs);
                Assert.Equal(new[] { Keys.LControlKey, Keys.N }, GlobalVar.ListHotKeys[0].KeyStrokes.Select(k => k.Key).ToArray());
                Assert.False(GlobalVar.ListHotKeys[1].Enabled);
                Assert.Equal(30, GlobalVar.formMainLocX);
            });
        }

        [Fact]
        public void SilentStartShowsNoMainWindowButListens()
        {
            Ui.Run(() =>
            {
                bool mainWindow = true;
                bool listening = false;
                Start(new[] { GlobalVar.cmdLineSilent }, () =>
                {
                    // The main window may exist yet stay hidden, so only a visible one counts.
                    mainWindow = Ui.OpenForms().OfType<HotKeysForm>().Any(f => f.Visible);
                    listening = HotKeyManager.Started;
                });
                Assert.False(mainWindow);
                Assert.True(listening);
            });
        }

        [Fact]
        public void EndOfTheWindowsSessionExits()
        {
            Ui.Run(() =>
            {
                HotKeysForm form = Ui.MainWindow();
                HotKeyManager.Start();
                Message message = Message.Create(form.Handle, 0x0011, IntPtr.Zero, IntPtr.Zero);
                // The message goes straight to WndProc; the window is expected to close, the
                // listener to stop and the data to be saved, as Exit does.
                Ui.Call(typeof(HotKeysForm), form, "WndProc", message);
                Assert.True(form.IsDisposed);
                Assert.False(HotKeyManager.Started);
                Assert.True(File.Exists(Program.DataFile));
            });
        }

        [Fact]
        public void SaveFailureIsToldOnlyWhenAsked()
        {
            Ui.Run(() =>
            {
                // A folder in the data file's place makes writing it fail.
                Directory.CreateDirectory(Program.DataFile);
                try
                {
                    // With showErrors false the failure is swallowed and no message appears.
                    Assert.Empty(Ui.Answering("OK", () => Program.SaveData(false)));
                    Assert.StartsWith("Failed to save data", Ui.Answering("OK", () => Program.SaveData(true)).Single());
                }
                finally
                {
                    // The folder is removed so later tests can create the data file.
                    Directory.Delete(Program.DataFile);
                }
            });
        }
    }
}
