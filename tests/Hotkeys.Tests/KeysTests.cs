/*
 * Checks key-stroke sequences and the listener: equality and save/read round trips of KeyStroke
 * arrays, recording in the Keys box while the listener is paused, starting programs and reporting
 * failures in the Console, and retrying the hook. The UI tests change GlobalVar's shared list and
 * settings and start HotKeyManager, the same static state the program uses.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Hotkeys.Tests
{
    /// <summary>
    /// Key strokes, the Keys box and the listener, with keys typed into the X display.
    /// </summary>
    public class KeysTests
    {
        /// <summary>
        /// Builds one KeyStroke per key in the given order, so order-sensitive sequences can be
        /// written inline.
        /// </summary>
        static KeyStroke[] Strokes(params Keys[] keys)
        {
            return Array.ConvertAll(keys, key => new KeyStroke(key));
        }

        [Fact]
        public void SequencesMatchKeyByKeyInOrderAndSurviveSaveAndRead()
        {
            Assert.True(KeyStroke.Equals(Strokes(Keys.LControlKey, Keys.N), Strokes(Keys.LControlKey, Keys.N)));
            Assert.False(KeyStroke.Equals(Strokes(Keys.N, Keys.LControlKey), Strokes(Keys.LControlKey, Keys.N)));
            Assert.False(KeyStroke.Equals(Strokes(Keys.LControlKey), Strokes(Keys.LControlKey, Keys.N)));
            // Left and right keys are distinct Keys values, so LShiftKey never matches RShiftKey.
            Assert.False(KeyStroke.Equals(Strokes(Keys.LShiftKey), Strokes(Keys.RShiftKey)));
            // With one side null, KeyStroke.Equals returns whether both are null, which is false
            // here.
            Assert.False(KeyStroke.Equals(null, Strokes(Keys.N)));

            MemoryStream stream = new MemoryStream();
            Ui.HotKey("Notes", "/bin/true", Keys.LControlKey, Keys.LMenu, Keys.N).Save(new BinaryWriter(stream));
            // Writing leaves the stream at its end; reading must start again from the first byte.
            stream.Position = 0;
            HotKey read = HotKey.Read(new BinaryReader(stream));
            Assert.True(read.KeyStrokesEquals(Strokes(Keys.LControlKey, Keys.LMenu, Keys.N)));
            Assert.Equal("LControlKey + LMenu + N", KeyStroke.ToString(read.KeyStrokes));
        }

        [Fact]
        public void KeysBoxRecordsKeysWhileTheListenerIsPausedButNotALoneTab()
        {
            Ui.Run(() =>
            {
                string output = Path.Combine(Path.GetTempPath(), "hotkeys-paused.txt");
                // A file left by an earlier run would make the final check fail for the wrong
                // reason.
                File.Delete(output);
                HotKey existing = Ui.HotKey("Existing", "/bin/sh", Keys.LControlKey, Keys.LMenu, Keys.K);
                // Creating this file is the hotkey's only effect, so its absence later proves it
                // never ran.
                existing.AppArgs = "-c 'touch " + output + "'";
                GlobalVar.ListHotKeys.Add(existing);
                HotKeyManager.Start();
                HotKeysForm form = Ui.MainWindow();
                Ui.Click(form, "btnCreate");
                TextBoxKeyStrokes box = Ui.Get<TextBoxKeyStrokes>(form, "txtBoxKeys");
                box.Focus();
                // Focusing the Keys box is expected to pause the listener, so listed hotkeys do
                // not fire while keys are recorded.
                Assert.True(Ui.WaitFor(() => HotKeyManager.Paused));

                Ui.Press("ctrl+alt+k");
                // Each key down is shown at once, so after Ctrl, Alt and K the held keys read
                // LControlKey + LMenu + K, left-hand names as the hook reports them.
                Assert.True(Ui.WaitFor(() => box.Text == "LControlKey + LMenu + K"));
                Ui.Press("Tab");
                Assert.Equal("LControlKey + LMenu + K", box.Text);
                // Shift alone is a key like any other; Shift with Tab is not recorded.
                Ui.Press("shift+Tab");
                // Shift goes down first and is recorded alone as LShiftKey; the following Shift +
                // Tab pair is not recorded, so the box keeps LShiftKey.
                Assert.Equal("LShiftKey", box.Text);
                // Ctrl+Alt+K matches Existing, yet nothing ran while the listener was paused.
                Assert.False(File.Exists(output));

                Ui.Get<TextBox>(form, "txtBoxArgs").Focus();
                Assert.True(Ui.WaitFor(() => !HotKeyManager.Paused));
            });
        }

        [Fact]
        public void PressedHotKeysOpenTheirTargetOrAreReportedInTheConsole()
        {
            Ui.Run(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "hotkeys-start-in");
                Directory.CreateDirectory(folder);
                string script = Path.Combine(Path.GetTempPath(), "hotkeys-run.sh");
                // The script writes its arguments, then its current folder, into out.txt by a
                // relative path, so the file lands in the hotkey's working folder.
                File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > out.txt\npwd >> out.txt\n");
                File.Delete(Path.Combine(folder, "out.txt"));
                // The script is started directly as the program, so it needs the execute bit.
                System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
                HotKey run = Ui.HotKey("Run", script, Keys.LControlKey, Keys.LMenu, Keys.H);
                run.AppArgs = "one two";
                run.WorkingDir = folder;
                GlobalVar.ListHotKeys.Add(run);
                HotKey off = Ui.HotKey("Off", script, Keys.LControlKey, Keys.LMenu, Keys.J);
                off.Enabled = false;
                GlobalVar.ListHotKeys.Add(off);
                GlobalVar.ListHotKeys.Add(Ui.HotKey("Gone", "/no/such/file", Keys.LControlKey, Keys.LMenu, Keys.G));

                HotKeysForm form = Ui.MainWindow();
                Ui.Click(form, "btnConsole");
                Ui.Click(form, "btnStartManager");
                Assert.True(Ui.Get<Button>(form, "btnStopManager").Visible);
                Assert.False(Ui.Get<Button>(form, "btnStartManager").Visible);

                Ui.Press("ctrl+alt+h");
                Assert.True(Ui.WaitFor(() => File.Exists(Path.Combine(folder, "out.txt"))));
                // out.txt exists once the first line is written; the pause lets the second line
                // arrive before the file is read.
                Ui.Pump(300);
                // Line one shows AppArgs reached the script; line two shows it ran in WorkingDir.
                Assert.Equal(new[] { "one two", folder }, File.ReadAllLines(Path.Combine(folder, "out.txt")));
                Ui.Press("ctrl+alt+j");
                GlobalVar.notifyOnErrors = true;
                TextBox log = Ui.Get<TextBox>(GlobalVar.console, "textBox1");
                // With notifyOnErrors on, the missing program is expected to raise exactly one
                // message as well as a line in the Console's log.
                Assert.Equal(new[] { "File does not exist." }, Ui.Answering("OK", () =>
                {
                    Ui.Press("ctrl+alt+g");
                    Assert.True(Ui.WaitFor(() => log.Text.Contains("Reason:File does not exist.")));
                    Ui.Pump(500);
                }));
                Assert.Contains("HotKey:  LControlKey + LMenu + H", log.Text);
                Assert.Contains("Started program sucessfully", log.Text);
                Assert.Contains("Reason:HotKey Disabled", log.Text);

                Ui.Click(form, "btnStopManager");
                Assert.True(Ui.Get<Button>(form, "btnStartManager").Visible);
                Assert.Contains("Stopped listening", log.Text);

                // Closing the Console only hides it.
                GlobalVar.console.Close();
                Assert.False(GlobalVar.console.Visible);
                // Closing only hides the Console, so Exit can still close it later.
                Assert.False(GlobalVar.console.IsDisposed);
            });
        }

        [Fact]
        public void NoHookIsToldAndTheReapplyRetriesSoonUntilItWorksAgain()
        {
            Ui.Run(() =>
            {
                string display = Environment.GetEnvironmentVariable("DISPLAY");
                try
                {
                    // With DISPLAY pointing at ':4242' applying the hook is expected to fail;
                    // Start reports it and stays stopped.
                    Environment.SetEnvironmentVariable("DISPLAY", ":4242");
                    Assert.Equal(new[] { "Failed to apply keyboard hook." }, Ui.Answering("OK", () => HotKeyManager.Start()));
                    Assert.False(HotKeyManager.Started);

                    Environment.SetEnvironmentVariable("DISPLAY", display);
                    HotKeyManager.Start();
                    // The reapply timer is private and static, so it is read by reflection to
                    // check its interval.
                    Timer timer = (Timer)typeof(HotKeyManager).GetField("timerReapplyHook", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    Environment.SetEnvironmentVariable("DISPLAY", ":4242");
                    Ui.Call(typeof(HotKeyManager), null, "timerReapplyHook_Tick", timer, EventArgs.Empty);
                    // A failed SetWindowsHookEx leaves hookHandle at zero, so KbHookRegistered
                    // reads false.
                    Assert.False(KeyStrokeFilter.KbHookRegistered);
                    // After a failure the next try comes in 5000 ms, five seconds.
                    Assert.Equal(5000, timer.Interval);

                    Environment.SetEnvironmentVariable("DISPLAY", display);
                    Ui.Call(typeof(HotKeyManager), null, "timerReapplyHook_Tick", timer, EventArgs.Empty);
                    Assert.True(KeyStrokeFilter.KbHookRegistered);
                    // Once the hook is back, the interval returns to 180000 ms, three minutes.
                    Assert.Equal(180000, timer.Interval);
                }
                finally
                {
                    // DISPLAY is restored even when an assertion fails, so later tests keep a
                    // working display.
                    Environment.SetEnvironmentVariable("DISPLAY", display);
                }
            });
        }
    }
}
