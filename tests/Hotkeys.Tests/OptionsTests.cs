/*
 * Ticks the Options window's boxes and checks that each choice lands in GlobalVar at once, and
 * that auto start writes and removes the current user's Run entry.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Hotkeys.Tests
{
    public class OptionsTests
    {
        static object RunEntry()
        {
            // The Run key may be absent; then there is no entry and null is returned.
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
            {
                return run == null ? null : run.GetValue(GlobalVar.appTitle);
            }
        }

        [Fact]
        public void ChoicesReachTheSettingsAndTheRunEntry()
        {
            Ui.Run(() =>
            {
                Options options = new Options();
                options.Show();
                Ui.Pump(50);

                Ui.Get<CheckBox>(options, "chkBoxAutoStart").Checked = true;
                Assert.True(GlobalVar.autoRun);
                // The entry quotes the executable's path, which may hold spaces, and adds /silent
                // so the program starts without its main window.
                Assert.Equal("\"" + Application.ExecutablePath + "\" " + GlobalVar.cmdLineSilent, RunEntry());

                Ui.Get<RadioButton>(options, "rBtnExit").Checked = true;
                Ui.Get<CheckBox>(options, "chkBoxSysTray").Checked = true;
                Ui.Get<CheckBox>(options, "chkBoxNotifyOnErrors").Checked = true;
                Ui.Get<CheckBox>(options, "chkBoxHideOnMin").Checked = true;
                Assert.Equal(HotKeysForm.ClosingStyle.Exit, GlobalVar.formMainClosingStyle);
                Assert.True(GlobalVar.ShowInSysTray);
                Assert.True(GlobalVar.notifyOnErrors);
                Assert.True(GlobalVar.formMainHideOnMin);

                Ui.Get<CheckBox>(options, "chkBoxAutoStart").Checked = false;
                Assert.False(GlobalVar.autoRun);
                // Unticking auto start removes the value again.
                Assert.Null(RunEntry());
            });
        }
    }
}
