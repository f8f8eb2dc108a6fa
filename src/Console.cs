/*
 * Shows a read-only log window and owns the tray icon and its menu. On Load it restores the saved
 * geometry from GlobalVar and subscribes to the HotKeyManager events, and each handler writes
 * lines through AddLine and AddText, which move the call onto the UI thread when needed. Closing
 * only hides the window unless GlobalVar.allowClose is set. In that case it saves the geometry
 * back to GlobalVar and removes the tray icon. The tray menu starts and stops HotKeyManager and
 * opens the hotkeys form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Hotkeys
{
    public class Console : Form
    {
        /// <summary>
        /// The container that owns the tray icon and its context menu, both created with it in
        /// InitializeComponent, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cmdsNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem cmdNotifyIconOpen;
        private System.Windows.Forms.ToolStripMenuItem cmdNotifyIconStart;
        private System.Windows.Forms.ToolStripMenuItem cmdNotifyIconStop;
        private System.Windows.Forms.ToolStripMenuItem cmdNotifyIconExit;
        private System.Windows.Forms.ToolStripMenuItem cmdNotifyIconConsole;

        public Console()
        {
            // InitializeComponent sets placeholder texts for the form and the tray icon, so the
            // values from GlobalVar must be assigned after it to take effect.
            InitializeComponent();
            this.Text = GlobalVar.appTitle;
            this.Icon = GlobalVar.IconMain;
            notifyIcon.Icon = GlobalVar.IconMain;
            notifyIcon.Text = GlobalVar.appTitle;
            // The tray icon starts out matching the setting, and GlobalVar_ShowInSysTrayChanged
            // keeps it in step afterwards.
            notifyIcon.Visible = GlobalVar.ShowInSysTray;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the log box and the tray menu. Stop starts hidden, but cmdsNotifyIcon_Opening
        /// sets the visibility of Start and Stop each time the menu opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmdsNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdNotifyIconOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdNotifyIconConsole = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdNotifyIconStart = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdNotifyIconStop = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdNotifyIconExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdsNotifyIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(292, 266);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.cmdsNotifyIcon;
            this.notifyIcon.Text = "notifyIcon1";
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // cmdsNotifyIcon
            // 
            this.cmdsNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdNotifyIconOpen,
            this.cmdNotifyIconConsole,
            this.cmdNotifyIconStart,
            this.cmdNotifyIconStop,
            this.cmdNotifyIconExit});
            this.cmdsNotifyIcon.Name = "cmdsNotifyIcon";
            this.cmdsNotifyIcon.ShowImageMargin = false;
            this.cmdsNotifyIcon.Size = new System.Drawing.Size(99, 114);
            this.cmdsNotifyIcon.Opening += new System.ComponentModel.CancelEventHandler(this.cmdsNotifyIcon_Opening);
            // 
            // cmdNotifyIconOpen
            // 
            this.cmdNotifyIconOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmdNotifyIconOpen.Name = "cmdNotifyIconOpen";
            this.cmdNotifyIconOpen.Size = new System.Drawing.Size(98, 22);
            this.cmdNotifyIconOpen.Text = "Open";
            this.cmdNotifyIconOpen.Click += new System.EventHandler(this.cmdNotifyIconOpen_Click);
            // 
            // cmdNotifyIconConsole
            // 
            this.cmdNotifyIconConsole.Name = "cmdNotifyIconConsole";
            this.cmdNotifyIconConsole.Size = new System.Drawing.Size(98, 22);
            this.cmdNotifyIconConsole.Text = "Console";
            this.cmdNotifyIconConsole.Click += new System.EventHandler(this.cmdNotifyIconConsole_Click);
            // 
            // cmdNotifyIconStart
            // 
            this.cmdNotifyIconStart.Name = "cmdNotifyIconStart";
            this.cmdNotifyIconStart.Size = new System.Drawing.Size(98, 22);
            this.cmdNotifyIconStart.Text = "Start";
            this.cmdNotifyIconStart.Click += new System.EventHandler(this.cmdNotifyIconStart_Click);
            // 
            // cmdNotifyIconStop
            // 
            this.cmdNotifyIconStop.Name = "cmdNotifyIconStop";
            this.cmdNotifyIconStop.Size = new System.Drawing.Size(98, 22);
            this.cmdNotifyIconStop.Text = "Stop";
            this.cmdNotifyIconStop.Visible = false;
            this.cmdNotifyIconStop.Click += new System.EventHandler(this.cmdNotifyIconStop_Click);
            // 
            // cmdNotifyIconExit
            // 
            this.cmdNotifyIconExit.Name = "cmdNotifyIconExit";
            this.cmdNotifyIconExit.Size = new System.Drawing.Size(98, 22);
            this.cmdNotifyIconExit.Text = "Exit";
            this.cmdNotifyIconExit.Click += new System.EventHandler(this.cmdNotifyIconExit_Click);
            // 
            // Console
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.textBox1);
            this.Name = "Console";
            this.Text = "Console";
            this.Load += new System.EventHandler(this.Console_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Console_FormClosing);
            this.cmdsNotifyIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private delegate void addTextCallBack(String text);
        /// <summary>
        /// When called from a thread other than the one that owns the text box, Invoke runs this
        /// same method again on the owning thread and blocks the caller until the text is appended.
        /// On the owning thread the text is appended directly.
        /// </summary>
        public void AddText(String text)
        {
            if (this.textBox1.InvokeRequired)
            {
                addTextCallBack d = new addTextCallBack(this.AddText);
                textBox1.Invoke(d, text);
            }
            else
            {
                textBox1.AppendText(text);
            }
        }
        public void AddLine(String text)
        {
            // With the Windows newline, AddLine("x") appends "x\r\n", so successive calls each
            // begin on a new line.
            this.AddText(text + System.Environment.NewLine);
        }
        private void Console_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling and hiding keeps the form and its log text alive, so the tray's Console
            // item can show it again with the earlier output intact.
            if (!GlobalVar.allowClose)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                GlobalVar.formConsoleLocX = this.Location.X;
                GlobalVar.formConsoleLocY = this.Location.Y;
                GlobalVar.formConsoleSizeHeight = this.Size.Height;
                GlobalVar.formConsoleSizeWidth = this.Size.Width;
                // Hiding the icon on a real close stops it from staying in the tray once the form
                // is gone.
                this.notifyIcon.Visible = false;
            }
        }
        private void Console_Load(object sender, EventArgs e)
        {
            // A value of -1 means nothing is saved. Position and size are checked separately, so
            // for example X=100 with Y=-1 keeps the default location but can still restore a saved
            // size.
            if (GlobalVar.formConsoleLocX > -1 && GlobalVar.formConsoleLocY > -1)
            {
                this.Location = new Point(GlobalVar.formConsoleLocX, GlobalVar.formConsoleLocY);
            }
            if (GlobalVar.formConsoleSizeWidth > -1 && GlobalVar.formConsoleSizeHeight > -1)
            {
                this.Size = new Size(GlobalVar.formConsoleSizeWidth, GlobalVar.formConsoleSizeHeight);
            }
            // The subscriptions happen on Load, so HotKeyManager events raised before the form
            // first loads are not logged here.
            HotKeyManager.Message += new MessageEvent(HotKeyManager_Message);
            HotKeyManager.HotKeyDownStart += new HotKeyEvent(HotKeyManager_HotKeyDownStart);
            HotKeyManager.HotKeyAppNotStarting += new HotKeyEventMes(HotKeyManager_HotKeyAppNotStarting);
            HotKeyManager.HotKeyAppStarting += new HotKeyEvent(HotKeyManager_HotKeyAppStarting);
            HotKeyManager.HotKeyAppStartSuccess += new HotKeyEvent(HotKeyManager_HotKeyAppStartSuccess);
            HotKeyManager.HotKeyAppStartFailed += new HotKeyEventMes(HotKeyManager_HotKeyAppStartFailed);
            HotKeyManager.HotKeyDownEnd += new HotKeyEvent(HotKeyManager_HotKeyDownEnd);
            GlobalVar.ShowInSysTrayChanged += new Event(GlobalVar_ShowInSysTrayChanged);
        }

        private void cmdsNotifyIcon_Opening(object sender, CancelEventArgs e)
        {
            // Computed each time the menu opens, so exactly one of Start and Stop is shown,
            // matching the current state of HotKeyManager.
            cmdNotifyIconStart.Visible = !HotKeyManager.Started;
            cmdNotifyIconStop.Visible = HotKeyManager.Started;
        }
        private void cmdNotifyIconStart_Click(object sender, EventArgs e)
        {
            HotKeyManager.Start();
        }
        private void cmdNotifyIconStop_Click(object sender, EventArgs e)
        {
            HotKeyManager.Stop();
        }
        private void cmdNotifyIconExit_Click(object sender, EventArgs e)
        {
            // Only a Yes answer calls Program.Exit. No leaves everything running.
            DialogResult result = MessageBox.Show("Close all windows and the HotKey listener.", 
                GlobalVar.appTitle, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                Program.Exit();
            }   
        }
        private void cmdNotifyIconConsole_Click(object sender, EventArgs e)
        {
            // Reverses the Hide done in Console_FormClosing and raises the window above the
            // others.
            this.Show();
            this.BringToFront();
        }
        private void cmdNotifyIconOpen_Click(object sender, EventArgs e)
        {
            Program.ShowForm(GlobalVar.HotKeysForm);
        }
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Program.ShowForm(GlobalVar.HotKeysForm);
        }
        private void GlobalVar_ShowInSysTrayChanged()
        {
            this.notifyIcon.Visible = GlobalVar.ShowInSysTray;
        } 
        public void HotKeyManager_Message(string mes)
        {
            this.AddLine(mes);
        }
        private void HotKeyManager_HotKeyDownStart(HotKey hotKey)
        {
            // Writes a header block for one activation: the hotkey name between rules of equals
            // signs, the current date and time, and the hotkey's settings, followed by a blank
            // line. HotKeyManager_HotKeyDownEnd writes the matching closing rule.
            this.AddLine("==================" + hotKey.Name + "==================");
            this.AddLine("Date:    " + DateTime.Now.ToShortDateString());
            this.AddLine("Time:    " + DateTime.Now.ToShortTimeString());
            this.AddLine("Enabled: " + hotKey.Enabled);
            this.AddLine("HotKey:  " + KeyStroke.ToString(hotKey.KeyStrokes));
            this.AddLine("Program: " + hotKey.FilePathApp);
            this.AddLine("Args:    " + hotKey.AppArgs);
            this.AddLine("Start In:" + hotKey.WorkingDir);
            this.AddLine("");
        }
        private void HotKeyManager_HotKeyAppNotStarting(HotKey hotKey, string mes)
        {
            this.AddLine("Not stating program.");
            this.AddLine("Reason:" + mes);
        }
        private void HotKeyManager_HotKeyAppStarting(HotKey hotKey)
        {
            this.AddLine("Starting program");
        }
        private void HotKeyManager_HotKeyAppStartSuccess(HotKey hotKey)
        {
            this.AddLine("Started program sucessfully");
        }
        private void HotKeyManager_HotKeyAppStartFailed(HotKey hotKey, string mes)
        {
            this.AddLine("Failed to start program");
            this.AddLine("Reason:" + mes);
        }
        private void HotKeyManager_HotKeyDownEnd(HotKey hotKey)
        {
            // Repeats the name line from the header, so each activation's log is framed by
            // identical rules.
            this.AddLine("==================" + hotKey.Name + "==================");
            this.AddLine("");
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            int WM_QUERYENDSESSION = 0x0011;
            // WM_QUERYENDSESSION is the Windows message sent when the user session is ending.
            // Program.Exit runs first, and the message is then still passed to the base handler.
            if (m.Msg == WM_QUERYENDSESSION)
            {
                Program.Exit();
            }
            base.WndProc(ref m);
        }
    }
}
