/*
 * Settings dialog that loads the values from GlobalVar into its controls on Load and writes every
 * change straight back to GlobalVar. The auto-start option goes through SetAutoRun. It removes the
 * program's value from both the current-user and the local-machine Run keys, then writes it again
 * at the chosen location if the option is on. Its result becomes the stored state. The auto-start
 * handlers detach themselves while they correct control state, so their own changes don't run them
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Hotkeys
{
    public class Options : Form
    {
        public Options()
        {
            InitializeComponent();
            this.Icon = GlobalVar.IconMain;
        }
        /// <summary>
        /// The Checked assignments raise the CheckedChanged handlers wherever a value differs from
        /// the designer default. For example, loading with auto-start on calls SetAutoRun and
        /// rewrites the registry entry.
        /// </summary>
        private void Options_Load(object sender, EventArgs e)
        {
            this.Text = GlobalVar.appTitle;
            this.chkBoxSysTray.Checked = GlobalVar.ShowInSysTray;
            this.chkBoxNotifyOnErrors.Checked = GlobalVar.notifyOnErrors;
            this.chkBoxAutoStart.Checked = GlobalVar.autoRun;
            this.chkBoxHideOnMin.Checked = GlobalVar.formMainHideOnMin;

            // At most one closing-style button ends up selected. If the style matches none of the
            // three, none is selected.
            rBtnAsk.Checked = GlobalVar.formMainClosingStyle == HotKeysForm.ClosingStyle.Ask;
            rBtnHide.Checked = GlobalVar.formMainClosingStyle == HotKeysForm.ClosingStyle.Hide;
            rBtnExit.Checked = GlobalVar.formMainClosingStyle == HotKeysForm.ClosingStyle.Exit;

            rBtnHKCU.Checked = GlobalVar.autoRunLoc == AutoRunLoc.HKCU;
            rBtnHKLM.Checked = GlobalVar.autoRunLoc == AutoRunLoc.HKLM;
        }
        private void chkBoxAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            // SetAutoRun returns true only when a Run entry was written, so the stored flag, the
            // enabled state of the location buttons and the check box all follow the real outcome.
            // For example, a failed write leaves the box unticked.
            GlobalVar.autoRun = this.SetAutoRun(chkBoxAutoStart.Checked);
            rBtnHKCU.Enabled = GlobalVar.autoRun;
            rBtnHKLM.Enabled = GlobalVar.autoRun;

            // Detaching around the assignment keeps the corrective change of Checked from running
            // this handler again.
            this.chkBoxAutoStart.CheckedChanged -= new System.EventHandler(this.chkBoxAutoStart_CheckedChanged);
            chkBoxAutoStart.Checked = GlobalVar.autoRun;
            this.chkBoxAutoStart.CheckedChanged += new System.EventHandler(this.chkBoxAutoStart_CheckedChanged);
        }
        private void radioBtnLoc_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the selection raises CheckedChanged on both buttons. Both handlers stay
            // detached while this method may move the selection itself.
            rBtnHKCU.CheckedChanged -= new System.EventHandler(this.radioBtnLoc_CheckedChanged);
            rBtnHKLM.CheckedChanged -= new System.EventHandler(this.radioBtnLoc_CheckedChanged);
            
            GlobalVar.autoRunLoc = rBtnHKCU.Checked ? AutoRunLoc.HKCU : AutoRunLoc.HKLM;
            bool success = SetAutoRun(chkBoxAutoStart.Checked);
            // When writing for all users fails, the choice falls back to the current user, where
            // the check box's handler writes the entry again and shows what that achieved; the
            // selection is moved without this handler.
            if (!success && GlobalVar.autoRunLoc == AutoRunLoc.HKLM)
            {
                GlobalVar.autoRunLoc = AutoRunLoc.HKCU;
                rBtnHKLM.Checked = false;
                rBtnHKCU.Checked = true;
                chkBoxAutoStart_CheckedChanged(chkBoxAutoStart, EventArgs.Empty);
            }

            rBtnHKLM.CheckedChanged += new System.EventHandler(this.radioBtnLoc_CheckedChanged);
            rBtnHKCU.CheckedChanged += new System.EventHandler(this.radioBtnLoc_CheckedChanged);

        }
        private void chkBoxSysTray_CheckedChanged(object sender, EventArgs e)
        {
            GlobalVar.ShowInSysTray = this.chkBoxSysTray.Checked;
        }
        private void chkBoxNotifyOnErrors_CheckedChanged(object sender, EventArgs e)
        {
            GlobalVar.notifyOnErrors = chkBoxNotifyOnErrors.Checked;
        }
        private void rBtnClosingMainWindow_CheckedChanged(object sender, EventArgs e)
        {            
            if (rBtnAsk.Checked)
            {
                GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Ask;             
            }
            else if (rBtnHide.Checked)
            {
                GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Hide;
            }
            else if (rBtnExit.Checked)
            {
                GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Exit; 
            }

        }
        private void chkBoxHideOnMin_CheckedChanged(object sender, EventArgs e)
        {
            GlobalVar.formMainHideOnMin = chkBoxHideOnMin.Checked;
        }
        /// <summary>
        /// Deleting from both Run keys first leaves at most one entry. Errors during deletion are
        /// ignored, such as a key that can't be opened or missing rights for the local-machine key.
        /// Returns false when auto-run is off (after removal), when the location is unknown, or on
        /// any exception.
        /// </summary>
        public bool SetAutoRun(bool autoRun)
        {
            try
            {
                RegistryKey reg;

                //Deletes the entry from HKCU
                try
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    // Passing false makes DeleteValue do nothing instead of throwing when the
                    // value doesn't exist.
                    reg.DeleteValue(GlobalVar.appTitle, false);
                    reg.Close();
                }
                catch (Exception) { }
                //Deletes entry from HKLM
                try
                {
                    reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    reg.DeleteValue(GlobalVar.appTitle, false);
                    reg.Close();
                }
                catch (Exception) { }

                if (autoRun)
                {
                    reg = null;
                    if (GlobalVar.autoRunLoc == AutoRunLoc.HKCU)
                    {
                        reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
                    }
                    else if (GlobalVar.autoRunLoc == AutoRunLoc.HKLM)
                    {
                        // Writing to the local-machine hive usually needs administrator rights.
                        // Without them the call throws, and the handler below reports it as a
                        // permission problem.
                        reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                    }
                    else
                    {
                        return false;
                    }

                    if (reg != null)
                    {
                        // Quoting the executable path keeps a path with spaces as one token.
                        // GlobalVar.cmdLineSilent follows it as an argument.
                        reg.SetValue(GlobalVar.appTitle, "\"" + Application.ExecutablePath + "\" "+GlobalVar.cmdLineSilent);
                        reg.Close();
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                bool isPrivilegeIssue = false;
                string message;
                // Permission errors get a hint to run with administrator rights. Other errors
                // write their full exception text to the console. The message box shows only the
                // short message in either case.
                if (ex is System.UnauthorizedAccessException ||
                    ex is System.Security.SecurityException)
                {
                    isPrivilegeIssue = true;
                    message = "You don't have permission for this action";
                }
                else if (ex is System.IO.IOException)
                {
                    message = "An IO error as occured";
                }
                else
                {
                    message = "Unknowen error has ocurred";
                }
                GlobalVar.console.AddLine(message);
                if (isPrivilegeIssue)
                {
                    GlobalVar.console.AddLine("You need to run this program under administration privlages");
                }
                else
                {
                    GlobalVar.console.AddLine(ex.ToString());
                }
                MessageBox.Show(message, GlobalVar.appTitle);
                return false;
            }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            int WM_QUERYENDSESSION = 0x0011;
            // Same session-end handling as the console window: Program.Exit runs before the base
            // handler.
            if (m.Msg == WM_QUERYENDSESSION)
            {
                Program.Exit();
            }
            base.WndProc(ref m);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each CheckedChanged handler is attached after the control's initial Checked value is
        /// set, so the designer default for rBtnHKCU does not run radioBtnLoc_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBoxAutoStart = new System.Windows.Forms.CheckBox();
            this.chkBoxSysTray = new System.Windows.Forms.CheckBox();
            this.chkBoxNotifyOnErrors = new System.Windows.Forms.CheckBox();
            this.rBtnHKCU = new System.Windows.Forms.RadioButton();
            this.rBtnHKLM = new System.Windows.Forms.RadioButton();
            this.grpBoxAutoStart = new System.Windows.Forms.GroupBox();
            this.grpBoxClosing = new System.Windows.Forms.GroupBox();
            this.rBtnExit = new System.Windows.Forms.RadioButton();
            this.rBtnHide = new System.Windows.Forms.RadioButton();
            this.rBtnAsk = new System.Windows.Forms.RadioButton();
            this.chkBoxHideOnMin = new System.Windows.Forms.CheckBox();
            this.grpBoxAutoStart.SuspendLayout();
            this.grpBoxClosing.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkBoxAutoStart
            // 
            this.chkBoxAutoStart.AutoSize = true;
            this.chkBoxAutoStart.Location = new System.Drawing.Point(6, 19);
            this.chkBoxAutoStart.Name = "chkBoxAutoStart";
            this.chkBoxAutoStart.Size = new System.Drawing.Size(114, 17);
            this.chkBoxAutoStart.TabIndex = 0;
            this.chkBoxAutoStart.Text = "Start with windows";
            this.chkBoxAutoStart.UseVisualStyleBackColor = true;
            this.chkBoxAutoStart.CheckedChanged += new System.EventHandler(this.chkBoxAutoStart_CheckedChanged);
            // 
            // chkBoxSysTray
            // 
            this.chkBoxSysTray.AutoSize = true;
            this.chkBoxSysTray.Location = new System.Drawing.Point(12, 226);
            this.chkBoxSysTray.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.chkBoxSysTray.Name = "chkBoxSysTray";
            this.chkBoxSysTray.Size = new System.Drawing.Size(119, 17);
            this.chkBoxSysTray.TabIndex = 3;
            this.chkBoxSysTray.Text = "Show in system tray";
            this.chkBoxSysTray.UseVisualStyleBackColor = true;
            this.chkBoxSysTray.CheckedChanged += new System.EventHandler(this.chkBoxSysTray_CheckedChanged);
            // 
            // chkBoxNotifyOnErrors
            // 
            this.chkBoxNotifyOnErrors.AutoSize = true;
            this.chkBoxNotifyOnErrors.Location = new System.Drawing.Point(12, 251);
            this.chkBoxNotifyOnErrors.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.chkBoxNotifyOnErrors.Name = "chkBoxNotifyOnErrors";
            this.chkBoxNotifyOnErrors.Size = new System.Drawing.Size(97, 17);
            this.chkBoxNotifyOnErrors.TabIndex = 4;
            this.chkBoxNotifyOnErrors.Text = "Notify on errors";
            this.chkBoxNotifyOnErrors.UseVisualStyleBackColor = true;
            this.chkBoxNotifyOnErrors.CheckedChanged += new System.EventHandler(this.chkBoxNotifyOnErrors_CheckedChanged);
            // 
            // rBtnHKCU
            // 
            this.rBtnHKCU.AutoSize = true;
            this.rBtnHKCU.Checked = true;
            this.rBtnHKCU.Location = new System.Drawing.Point(18, 42);
            this.rBtnHKCU.Name = "rBtnHKCU";
            this.rBtnHKCU.Size = new System.Drawing.Size(84, 17);
            this.rBtnHKCU.TabIndex = 1;
            this.rBtnHKCU.TabStop = true;
            this.rBtnHKCU.Text = "Current User";
            this.rBtnHKCU.UseVisualStyleBackColor = true;
            this.rBtnHKCU.CheckedChanged += new System.EventHandler(this.radioBtnLoc_CheckedChanged);
            // 
            // rBtnHKLM
            // 
            this.rBtnHKLM.AutoSize = true;
            this.rBtnHKLM.Location = new System.Drawing.Point(18, 65);
            this.rBtnHKLM.Name = "rBtnHKLM";
            this.rBtnHKLM.Size = new System.Drawing.Size(66, 17);
            this.rBtnHKLM.TabIndex = 2;
            this.rBtnHKLM.Text = "All Users";
            this.rBtnHKLM.UseVisualStyleBackColor = true;
            this.rBtnHKLM.CheckedChanged += new System.EventHandler(this.radioBtnLoc_CheckedChanged);
            // 
            // grpBoxAutoStart
            // 
            this.grpBoxAutoStart.Controls.Add(this.chkBoxAutoStart);
            this.grpBoxAutoStart.Controls.Add(this.rBtnHKLM);
            this.grpBoxAutoStart.Controls.Add(this.rBtnHKCU);
            this.grpBoxAutoStart.Location = new System.Drawing.Point(12, 12);
            this.grpBoxAutoStart.Name = "grpBoxAutoStart";
            this.grpBoxAutoStart.Size = new System.Drawing.Size(171, 87);
            this.grpBoxAutoStart.TabIndex = 5;
            this.grpBoxAutoStart.TabStop = false;
            this.grpBoxAutoStart.Text = "AutoStart";
            // 
            // grpBoxClosing
            // 
            this.grpBoxClosing.Controls.Add(this.rBtnExit);
            this.grpBoxClosing.Controls.Add(this.rBtnHide);
            this.grpBoxClosing.Controls.Add(this.rBtnAsk);
            this.grpBoxClosing.Location = new System.Drawing.Point(12, 107);
            this.grpBoxClosing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.grpBoxClosing.Name = "grpBoxClosing";
            this.grpBoxClosing.Size = new System.Drawing.Size(171, 86);
            this.grpBoxClosing.TabIndex = 6;
            this.grpBoxClosing.TabStop = false;
            this.grpBoxClosing.Text = "When closing main window";
            // 
            // rBtnExit
            // 
            this.rBtnExit.AutoSize = true;
            this.rBtnExit.Location = new System.Drawing.Point(6, 64);
            this.rBtnExit.Name = "rBtnExit";
            this.rBtnExit.Size = new System.Drawing.Size(42, 17);
            this.rBtnExit.TabIndex = 2;
            this.rBtnExit.TabStop = true;
            this.rBtnExit.Text = "Exit";
            this.rBtnExit.UseVisualStyleBackColor = true;
            this.rBtnExit.CheckedChanged += new System.EventHandler(this.rBtnClosingMainWindow_CheckedChanged);
            // 
            // rBtnHide
            // 
            this.rBtnHide.AutoSize = true;
            this.rBtnHide.Location = new System.Drawing.Point(6, 41);
            this.rBtnHide.Name = "rBtnHide";
            this.rBtnHide.Size = new System.Drawing.Size(47, 17);
            this.rBtnHide.TabIndex = 1;
            this.rBtnHide.TabStop = true;
            this.rBtnHide.Text = "Hide";
            this.rBtnHide.UseVisualStyleBackColor = true;
            this.rBtnHide.CheckedChanged += new System.EventHandler(this.rBtnClosingMainWindow_CheckedChanged);
            // 
            // rBtnAsk
            // 
            this.rBtnAsk.AutoSize = true;
            this.rBtnAsk.Location = new System.Drawing.Point(6, 19);
            this.rBtnAsk.Name = "rBtnAsk";
            this.rBtnAsk.Size = new System.Drawing.Size(43, 17);
            this.rBtnAsk.TabIndex = 0;
            this.rBtnAsk.TabStop = true;
            this.rBtnAsk.Text = "Ask";
            this.rBtnAsk.UseVisualStyleBackColor = true;
            this.rBtnAsk.CheckedChanged += new System.EventHandler(this.rBtnClosingMainWindow_CheckedChanged);
            // 
            // chkBoxHideOnMin
            // 
            this.chkBoxHideOnMin.AutoSize = true;
            this.chkBoxHideOnMin.Location = new System.Drawing.Point(12, 201);
            this.chkBoxHideOnMin.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.chkBoxHideOnMin.Name = "chkBoxHideOnMin";
            this.chkBoxHideOnMin.Size = new System.Drawing.Size(127, 17);
            this.chkBoxHideOnMin.TabIndex = 7;
            this.chkBoxHideOnMin.Text = "Hide when minimizing";
            this.chkBoxHideOnMin.UseVisualStyleBackColor = true;
            this.chkBoxHideOnMin.CheckedChanged += new System.EventHandler(this.chkBoxHideOnMin_CheckedChanged);
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(195, 278);
            this.Controls.Add(this.chkBoxHideOnMin);
            this.Controls.Add(this.grpBoxClosing);
            this.Controls.Add(this.grpBoxAutoStart);
            this.Controls.Add(this.chkBoxNotifyOnErrors);
            this.Controls.Add(this.chkBoxSysTray);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.grpBoxAutoStart.ResumeLayout(false);
            this.grpBoxAutoStart.PerformLayout();
            this.grpBoxClosing.ResumeLayout(false);
            this.grpBoxClosing.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null, and the null check in Dispose
        /// skips it.
        /// </summary>
        private IContainer components;
        private CheckBox chkBoxAutoStart;
        private CheckBox chkBoxSysTray;
        private CheckBox chkBoxNotifyOnErrors;
        private RadioButton rBtnHKCU;
        private RadioButton rBtnHKLM;
        private GroupBox grpBoxAutoStart;
        private GroupBox grpBoxClosing;
        private RadioButton rBtnHide;
        private RadioButton rBtnAsk;
        private RadioButton rBtnExit;
        private CheckBox chkBoxHideOnMin;
    }
}
