/*
 * Lets the user view, create, edit and remove the hotkey entries held in GlobalVar.ListHotKeys,
 * and start or stop the HotKeyManager listener. Selecting a list item loads it into the detail
 * boxes through the HotKeyDetails setter. Create and Edit modes unlock those boxes and lock the
 * list. Add and Update read a fresh HotKey from the getter, validate it, check the name is unique
 * and save through Program.SaveData, while the list box is kept in step by the DataAdded and
 * DataRemoved handlers attached in Load. While the keys box has focus, keystrokes arrive from
 * KeyStrokeFilter.KeysDown and the listener is paused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Hotkeys
{
    public partial class HotKeysForm : Form
    {
        /// <summary>
        /// Chooses what FormClosing does when AllowClose is false: Ask shows a Yes/No/Cancel box,
        /// Hide minimizes and cancels the close, and Exit calls Program.Exit.
        /// </summary>
        public enum ClosingStyle { Ask, Hide, Exit }

        /// <summary>
        /// Norm shows the selected item read-only; Create and Edit enable the detail inputs and
        /// disable the list.
        /// </summary>
        private enum InputMode { Norm, Create, Edit }

        /// <summary>
        /// Reads true if either this form's own flag or the global flag is set, so setting it false
        /// does not stop a close the global flag allows; when true, FormClosing skips the closing
        /// style entirely.
        /// </summary>
        public bool AllowClose
        {
            get { return allowCloseInner || GlobalVar.allowClose; }
            set { allowCloseInner = value; }
        }

        /// <summary>
        /// Carries the Enabled value of the item loaded into the details through to the HotKey the
        /// getter builds, because the detail panel has no control for it.
        /// </summary>
        bool hotKeyDetailsEnabled = true;
        /// <summary>
        /// Set by the minimize handler so that its own Close call bypasses the closing style.
        /// </summary>
        bool allowCloseInner;

        public HotKeysForm()
        {
            InitializeComponent();
            Icon = GlobalVar.IconMain;
            this.Text = GlobalVar.appTitle;
        }

        #region Mode Data

        /// <summary>
        /// The getter builds a new HotKey on every read, so typing never changes a list item until
        /// Update copies the result into it. The working directory is kept only when the program
        /// text is not an existing folder; for example, a program text of an existing folder such
        /// as C:\Tools yields an empty WorkingDir.
        /// </summary>
        private HotKey HotKeyDetails
        {
            get
            {
                HotKey hotKey = new HotKey();

                hotKey.AppArgs = txtBoxArgs.Text;
                hotKey.FilePathApp = txtBoxProgram.Text;
                hotKey.KeyStrokes = txtBoxKeys.KeyStrokes;
                hotKey.Name = txtBoxName.Text;
                if (!Directory.Exists(txtBoxProgram.Text))
                {
                    hotKey.WorkingDir = txtBoxWorkingDir.Text;
                }
                else
                {
                    hotKey.WorkingDir = string.Empty;
                }

                hotKey.Enabled = hotKeyDetailsEnabled;

                return hotKey;
            }
            set
            {
                if (value != null)
                {
                    txtBoxArgs.Text = value.AppArgs;
                    txtBoxKeys.KeyStrokes = value.KeyStrokes;
                    txtBoxName.Text = value.Name;
                    // The program text is set before the working directory so that the stored
                    // working directory overrides the parent folder that txtBoxProgram_TextChanged
                    // writes when the box is enabled.
                    txtBoxProgram.Text = value.FilePathApp;
                    if (!Directory.Exists(value.FilePathApp))
                    {
                        txtBoxWorkingDir.Text = value.WorkingDir;
                    }
                    else
                    {
                        txtBoxWorkingDir.Text = string.Empty;
                    }
                    hotKeyDetailsEnabled = value.Enabled;
                }
                else
                {
                    // A null value means no selection; the details are reset from a new HotKey
                    // rather than left showing the previous item.
                    HotKeyDetailsClear();
                }
            }
        }

        /// <summary>
        /// The Start and Stop buttons share one location, so exactly one of them is visible at a
        /// time.
        /// </summary>
        private void SetHKManagerMode(bool started)
        {
            if (started)
            {
                btnStopManager.Show();
                btnStartManager.Hide();
            }
            else
            {
                btnStartManager.Show();
                btnStopManager.Hide();
            }
        }

        /// <summary>
        /// The order of steps keeps txtBoxProgram_TextChanged from overwriting a loaded working
        /// directory: Edit and Norm load the selection while the inputs are disabled, and Create
        /// clears the inputs before enabling them. Norm reloads the selection, discarding anything
        /// typed but not saved. Create and Edit point AcceptButton and CancelButton at their
        /// buttons, so Enter and Escape trigger them.
        /// </summary>
        private void SetMode(InputMode mode)
        {
            if (mode == InputMode.Create)
            {
                btnAdd.Visible = true;
                btnCancel.Visible = true;
                btnEdit.Visible = false;
                btnUpdate.Visible = false;
                btnRemove.Enabled = false;
                btnCreate.Visible = false;
                AcceptButton = btnAdd;
                CancelButton = btnCancel;
                HotKeyDetailsClear();
                SetInputEnabled(true);
                txtBoxName.Focus();
            }
            else if (mode == InputMode.Edit)
            {
                btnUpdate.Visible = true;
                btnCancel.Visible = true;
                btnAdd.Visible = false;
                btnEdit.Visible = false;
                btnRemove.Enabled = false;
                btnCreate.Visible = false;
                AcceptButton = btnUpdate;
                CancelButton = btnCancel;
                SetHotKeyDetailsSelIdx();
                SetInputEnabled(true);
                txtBoxName.Focus();
            }
            else if (mode == InputMode.Norm)
            {
                btnCreate.Visible = true;
                btnEdit.Visible = true;
                btnRemove.Enabled = chkListBoxHotKeys.SelectedIndex >= 0;
                btnCancel.Visible = false;
                btnUpdate.Visible = false;
                btnAdd.Visible = false;
                SetInputEnabled(false);
                SetHotKeyDetailsSelIdx();
            }
        }

        /// <summary>
        /// Edit and Remove both act on the selected item, so they follow whether one exists.
        /// </summary>
        private void SetItemDepBtnEnabled(bool enabled)
        {
            btnEdit.Enabled = enabled;
            btnRemove.Enabled = enabled;
        }

        /// <summary>
        /// The list is disabled while inputs are enabled, so the selection cannot change mid-edit;
        /// Update writes into whatever item is selected.
        /// </summary>
        private void SetInputEnabled(bool enabled)
        {
            chkListBoxHotKeys.Enabled = !enabled;
            txtBoxArgs.Enabled = enabled;
            txtBoxKeys.Enabled = enabled;
            txtBoxName.Enabled = enabled;
            txtBoxProgram.Enabled = enabled;
            txtBoxWorkingDir.Enabled = enabled;
            btnBrowse.Enabled = enabled;
            btnWorkingDir.Enabled = enabled;
        }

        private void SetHotKeyDetailsSelIdx()
        {
            HotKeyDetails = (HotKey)chkListBoxHotKeys.SelectedItem;
        }

        private void HotKeyDetailsClear()
        {
            HotKeyDetails = new HotKey();
        }

        /// <summary>
        /// Checks the name, then the keys, then the program, stopping at the first empty one with a
        /// message and focus on that field; arguments and working directory may be empty.
        /// </summary>
        private bool RunHotKeyDetailsCheck(HotKey hotKey)
        {

            if (string.IsNullOrEmpty(hotKey.Name))
            {
                MessageBox.Show("Please enter a name", GlobalVar.appTitle);
                txtBoxName.Focus();
                return false;
            }

            if (hotKey.KeyStrokes.Length == 0)
            {
                MessageBox.Show("Please enter keys", GlobalVar.appTitle);
                txtBoxKeys.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(hotKey.FilePathApp))
            {
                MessageBox.Show("Please enter a program to execute", GlobalVar.appTitle);
                txtBoxProgram.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the list from the global collection, with each check box mirroring the item's
        /// Enabled value; BeginUpdate and EndUpdate hold off repainting until all items are in.
        /// </summary>
        private void RefreshChkListHotKeys()
        {
            chkListBoxHotKeys.BeginUpdate();

            chkListBoxHotKeys.Items.Clear();

            foreach (var item in GlobalVar.ListHotKeys.HotKeys)
            {
                chkListBoxHotKeys
                    .Items
                    .Add(item, item.Enabled);
            }

            chkListBoxHotKeys.EndUpdate();
        }

        #endregion
        #region Events

        /// <summary>
        /// Attached to HotKeyManager.OperationChanged in Load, so the Start/Stop buttons follow the
        /// listener's state.
        /// </summary>
        public void HotKeyManager_OperationChanged(bool started)
        {
            SetHKManagerMode(started);
        }

        /// <summary>
        /// Stores the size so Load can restore it the next time the form is built.
        /// </summary>
        private void HotKeysForm_ResizeEnd(object sender, System.EventArgs e)
        {
            GlobalVar.formMainSizeHeight = Size.Height;
            GlobalVar.formMainSizeWidth = Size.Width;
        }

        /// <summary>
        /// Attached to both Move and Resize. When minimized with hide-on-minimize set, it sets
        /// allowCloseInner so the Close call skips the closing style; position is stored only when
        /// not minimized, so a minimized position is never recorded.
        /// </summary>
        private void HotKeysForm_Move(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                if (GlobalVar.formMainHideOnMin)
                {
                    allowCloseInner = true;
                    Close();
                }
            }
            else
            {
                GlobalVar.formMainLocX = Location.X;
                GlobalVar.formMainLocY = Location.Y;
            }
        }

        private void btnStartManager_Click(object sender, EventArgs e)
        {
            HotKeyManager.Start();
        }

        private void btnStopManager_Click(object sender, EventArgs e)
        {
            HotKeyManager.Stop();
        }

        private void btnConsole_Click(object sender, EventArgs e)
        {
            GlobalVar.console.Show();
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            // Shown modally and centred on this form, then disposed once the dialog returns.
            Options op = new Options();
            op.StartPosition = FormStartPosition.CenterParent;
            op.ShowDialog();
            op.Dispose();
        }

        /// <summary>
        /// Derives the dialog's starting folder and file name from the current program text. An
        /// empty or malformed path makes FileInfo throw, and the catch falls back to the Desktop
        /// folder. For example, C:\Apps\tool.exe with the folder present but the file missing opens
        /// in C:\Apps with no file name preset.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            bool fileDirExists = false;
            bool fileExists = false;
            string dirFilePath = "";
            string fileName = "";
            FileInfo fileInfo = null;

            try
            {
                fileInfo = new FileInfo(txtBoxProgram.Text);
                dirFilePath = fileInfo.DirectoryName;
                fileName = fileInfo.Name;
                fileExists = fileInfo.Exists;
                fileDirExists = fileInfo.Directory.Exists;
            }
            catch
            {
                fileExists = false;
                fileDirExists = false;
            }

            try
            {
                if (!fileDirExists)
                {
                    string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    DirectoryInfo desktopDirInfo = new DirectoryInfo(desktopPath);

                    if (desktopDirInfo.Exists)
                    {
                        dirFilePath = desktopDirInfo.FullName;
                        fileDirExists = true;
                    }
                }
            }
            catch
            {
                fileExists = false;
                fileDirExists = false;
            }

            OpenFileDialog openFD = new OpenFileDialog();

            openFD.Multiselect = false;
            openFD.CheckFileExists = true;
            openFD.CheckPathExists = true;
            openFD.AddExtension = true;

            if (fileDirExists)
            {
                openFD.InitialDirectory = dirFilePath;
            }
            if (fileExists)
            {
                openFD.FileName = fileName;
            }

            DialogResult dr = openFD.ShowDialog();

            if (dr == DialogResult.OK)
            {
                txtBoxProgram.Text = openFD.FileName;
            }
            openFD.Dispose();
        }

        /// <summary>
        /// Only while the box is enabled, meaning the user is editing, the working directory
        /// follows the typed program: C:\Apps\tool.exe gives C:\Apps, and an existing folder clears
        /// it. Exceptions from partial or invalid paths are swallowed, leaving the working
        /// directory as it was.
        /// </summary>
        private void txtBoxProgram_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtBoxProgram.Enabled)
                {
                    if (!Directory.Exists(txtBoxProgram.Text))
                    {
                        txtBoxWorkingDir.Text = Directory.GetParent(txtBoxProgram.Text).FullName;
                    }
                    else
                    {
                        txtBoxWorkingDir.Text = string.Empty;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The dialog starts at the current working directory only when that folder exists.
        /// </summary>
        private void btnWorkingDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            try
            {
                if (Directory.Exists(txtBoxWorkingDir.Text))
                {
                    dialog.SelectedPath = txtBoxWorkingDir.Text;
                }
            }
            catch
            {
            }

            DialogResult dr = dialog.ShowDialog();

            if (dr == DialogResult.OK)
            {
                txtBoxWorkingDir.Text = dialog.SelectedPath;
            }
            dialog.Dispose();
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so NewValue is the state being applied;
        /// it is written straight into the list item.
        /// </summary>
        private void chkListBoxHotKeys_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ((HotKey)chkListBoxHotKeys.Items[e.Index]).Enabled = e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Loads the selected item's details and enables Edit and Remove only while something is
        /// selected.
        /// </summary>
        private void chkListBoxHotKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetHotKeyDetailsSelIdx();
            SetItemDepBtnEnabled(chkListBoxHotKeys.SelectedIndex >= 0);
        }

        /// <summary>
        /// Delete routes through btnRemove.PerformClick, so it gets the same confirmation and
        /// removal path as the button.
        /// </summary>
        private void chkListBoxHotKeys_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                object item = chkListBoxHotKeys.SelectedItem;

                if (item != null)
                {
                    btnRemove.PerformClick();
                }
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            SetMode(InputMode.Create);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            SetMode(InputMode.Edit);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SetMode(InputMode.Norm);
        }

        /// <summary>
        /// Names must be unique ignoring case under the current culture; for example, Notepad is
        /// rejected when notepad exists. This method does not touch the list box;
        /// listHotKeys_DataAdded, attached in Load, is the path that inserts new entries into it,
        /// before SetMode(Norm) loads the selection.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            HotKey hotKey = HotKeyDetails;

            if (RunHotKeyDetailsCheck(hotKey))
            {
                bool unique = true;
                foreach (var item in GlobalVar.ListHotKeys.HotKeys)
                {
                    if (hotKey.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        unique = false;
                        break;
                    }
                }
                if (unique)
                {
                    GlobalVar.ListHotKeys.Add(hotKey);

                    Program.SaveData(true);
                    SetMode(InputMode.Norm);
                }
                else
                {
                    MessageBox.Show("The name is not unique", GlobalVar.appTitle);
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            HotKey hotKey = HotKeyDetails;

            if (RunHotKeyDetailsCheck(hotKey))
            {
                HotKey selected = (HotKey)chkListBoxHotKeys.SelectedItem;
                // The selected item is itself in the list, so keeping its own name is allowed one
                // match. Renaming Editor to EDITOR gives allowedCount 1 and nameUseCount 1, which
                // passes. Renaming to Term while another term exists gives allowedCount 0 and
                // nameUseCount 1, which is rejected.
                int allowedCount = selected != null && hotKey.Name.Equals(selected.Name, StringComparison.CurrentCultureIgnoreCase) ? 1 : 0;
                int nameUseCount = 0;
                foreach (var item in GlobalVar.ListHotKeys.HotKeys)
                {
                    if (hotKey.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        nameUseCount++;

                        if (nameUseCount > allowedCount)
                        {
                            break;
                        }
                    }
                }

                if (nameUseCount > allowedCount)
                {
                    MessageBox.Show("The name is not unique", GlobalVar.appTitle);
                    return;
                }

                // The values are copied into the existing object, so the list keeps the same item
                // instance.
                hotKey.CopyTo(selected);

                Program.SaveData(true);
                SetMode(InputMode.Norm);
            }
        }

        /// <summary>
        /// After the user confirms, the item is removed and saved, and the old index is then
        /// reselected, which now holds the following item, or the previous one if the last was
        /// removed. For example, with three items, removing index 2 leaves two, and index 1 is
        /// selected. SetMode(Norm) then loads that item, or clears the details if the list is
        /// empty.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            object item = chkListBoxHotKeys.SelectedItem;

            if (item != null)
            {
                HotKey hotKey = (HotKey)item;

                DialogResult dr = MessageBox.Show("Remove " + hotKey.ToString(), GlobalVar.appTitle, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    //save sel index before delete

                    int selIdx = chkListBoxHotKeys.SelectedIndex;

                    //remove

                    GlobalVar.ListHotKeys.Remove(hotKey);

                    //data removed, refeash

                    Program.SaveData(true);

                    //restore sel index befor delete

                    if (chkListBoxHotKeys.Items.Count > 0)
                    {
                        if (selIdx < chkListBoxHotKeys.Items.Count)
                        {
                            chkListBoxHotKeys.SelectedIndex = selIdx;
                        }
                        else
                        {
                            chkListBoxHotKeys.SelectedIndex = selIdx - 1;
                        }
                    }

                    SetMode(InputMode.Norm);
                }
            }
        }

        /// <summary>
        /// Inserts at idx when it falls inside the list and otherwise appends, using the index Add
        /// returns. Setting the check state and the selection loads the new item into the details.
        /// </summary>
        private void listHotKeys_DataAdded(HotKey hotKeyAdded, int idx)
        {
            if (idx < chkListBoxHotKeys.Items.Count)
            {
                chkListBoxHotKeys.Items.Insert(idx, hotKeyAdded);
            }
            else
            {
                idx = chkListBoxHotKeys.Items.Add(hotKeyAdded);
            }

            chkListBoxHotKeys.SetItemChecked(idx, hotKeyAdded.Enabled);

            chkListBoxHotKeys.SelectedIndex = idx;
        }

        /// <summary>
        /// Removes by object reference rather than by the index passed in.
        /// </summary>
        private void listHotKeys_DataRemoved(HotKey hotKeyRemoved, int idx)
        {
            chkListBoxHotKeys.Items.Remove(hotKeyRemoved);
        }

        /// <summary>
        /// Strips quotes and looks the name up in the application folder and PATH, replacing the
        /// text with the full path when found; for example, notepad tries notepad and then
        /// notepad.exe in each folder. Setting Text raises TextChanged, which updates the working
        /// directory.
        /// </summary>
        private void txtBoxProgram_Leave(object sender, EventArgs e)
        {
            string fileName = txtBoxProgram.Text;

            fileName = fileName.Replace("\"", "");

            string path = GetFilePath(fileName);

            if (!string.IsNullOrEmpty(path))
            {
                txtBoxProgram.Text = path;
            }
        }

        /// <summary>
        /// The handler is attached first and removed again, with a warning, if no keyboard hook is
        /// registered. Otherwise the manager is paused, so pressed combinations are recorded
        /// instead of firing existing hotkeys.
        /// </summary>
        private void txtBoxKeys_Enter(object sender, EventArgs e)
        {
            KeyStrokeFilter.KeysDown += KeyStrokeFilter_KeysDown;

            if (!KeyStrokeFilter.KbHookRegistered)
            {
                KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
                MessageBox.Show("Unable to aquire keyboard hook.", GlobalVar.appTitle);
            }
            else
            {
                HotKeyManager.Pause();
            }
        }

        /// <summary>
        /// Continue is called whether or not Enter paused the manager.
        /// </summary>
        private void txtBoxKeys_Leave(object sender, EventArgs e)
        {
            KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
            HotKeyManager.Continue();
        }

        /// <summary>
        /// Tab alone, and Tab with either Shift key in either order, are ignored, so moving focus
        /// out of the box does not overwrite the recorded keys. Any other set replaces the keys:
        /// for example, LShiftKey with Tab is skipped, while LControlKey with Tab is recorded.
        /// </summary>
        private void KeyStrokeFilter_KeysDown(KeyStroke[] keys)
        {
            bool skipKeys = keys.Length == 1 && keys[0].Key == Keys.Tab;

            if (!skipKeys && keys.Length == 2)
            {
                if (keys[0].Key == Keys.Tab)
                {
                    skipKeys = keys[1].Key == Keys.LShiftKey || keys[1].Key == Keys.RShiftKey;
                }
                else if (keys[1].Key == Keys.Tab)
                {
                    skipKeys = keys[0].Key == Keys.LShiftKey || keys[0].Key == Keys.RShiftKey;
                }
            }

            if (!skipKeys)
            {
                txtBoxKeys.KeyStrokes = keys;
            }
        }

        #endregion

        /// <summary>
        /// Restores stored position and size when both parts are non-negative. Move is attached
        /// after the restore, so the restore itself does not write the position back.
        /// </summary>
        private void HotKeysForm_Load(object sender, EventArgs e)
        {
            //Form

            if (GlobalVar.formMainLocX > -1 && GlobalVar.formMainLocY > -1)
            {
                Location = new System.Drawing.Point(GlobalVar.formMainLocX, GlobalVar.formMainLocY);
            }

            if (GlobalVar.formMainSizeWidth > -1 && GlobalVar.formMainSizeHeight > -1)
            {
                Size = new System.Drawing.Size(GlobalVar.formMainSizeWidth, GlobalVar.formMainSizeHeight);
            }

            Move += HotKeysForm_Move;
            // Mono raises Resize, not Move, when the window is minimized.
            Resize += HotKeysForm_Move;

            //Data

            GlobalVar.ListHotKeys.DataAdded += listHotKeys_DataAdded;
            GlobalVar.ListHotKeys.DataRemoved += listHotKeys_DataRemoved;

            //HotKeyManager

            HotKeyManager.OperationChanged += HotKeyManager_OperationChanged;
            // The event reports only later changes, so the buttons are synced here with the
            // current state.
            SetHKManagerMode(HotKeyManager.Started);

            //State

            SetMode(InputMode.Norm);

            //Collection

            RefreshChkListHotKeys();
            SetItemDepBtnEnabled(chkListBoxHotKeys.SelectedIndex >= 0);
        }

        /// <summary>
        /// With the Ask style, Yes exits the whole program, No lets only this form close, and
        /// Cancel keeps it open. Hide minimizes instead of closing, and the minimize reaches
        /// HotKeysForm_Move, which closes the form for real when hide-on-minimize is set.
        /// </summary>
        private void HotKeysForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!AllowClose)
            {
                if (GlobalVar.formMainClosingStyle == ClosingStyle.Ask)
                {
                    DialogResult dr = MessageBox.Show("Close all other windows and the HotKey listener.",
                        GlobalVar.appTitle,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button2);

                    if (dr == DialogResult.Yes)
                    {
                        Program.Exit();
                        return;
                    }
                    else if (dr == DialogResult.No)
                    {
                        e.Cancel = false;
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
                else if (GlobalVar.formMainClosingStyle == ClosingStyle.Exit)
                {
                    Program.Exit();
                }
                else if (GlobalVar.formMainClosingStyle == ClosingStyle.Hide)
                {
                    WindowState = FormWindowState.Minimized;
                    e.Cancel = true;
                }
            }

            // The handlers are detached only when the close goes ahead, so a cancelled close
            // keeps recording active and the list and listener state shown.
            if (!e.Cancel)
            {
                KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
                GlobalVar.ListHotKeys.DataAdded -= listHotKeys_DataAdded;
                GlobalVar.ListHotKeys.DataRemoved -= listHotKeys_DataRemoved;
                HotKeyManager.OperationChanged -= HotKeyManager_OperationChanged;
            }
        }

        /// <summary>
        /// The name is tried exactly first, then with .exe appended.
        /// </summary>
        private static string GetFilePath(string fileName)
        {

            fileName = fileName.Replace("\"", "");

            string[] dirs = GetEnvPath();

            string path = FindFile(dirs, fileName);

            if (string.IsNullOrEmpty(path))
            {
                path = FindFile(dirs, fileName + ".exe");
            }

            return path;
        }

        /// <summary>
        /// Folders are searched in order and the first existing match wins; entries that make
        /// FileInfo throw are skipped, and null means no match.
        /// </summary>
        private static string FindFile(string[] dirs, string fileName)
        {
            for (int i = 0; i < dirs.Length; i++)
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(dirs[i] + "\\" + fileName);
                    if (fileInfo.Exists)
                    {
                        return fileInfo.FullName;
                    }
                }
                catch (Exception)
                {
                    //eat
                }
            }

            return null;
        }

        /// <summary>
        /// The application folder comes first, so a program beside it is found before any PATH
        /// entry.
        /// </summary>
        private static string[] GetEnvPath()
        {
            string paths =
                Application.StartupPath + Path.PathSeparator +
                System.Environment.GetEnvironmentVariable("PATH");

            if (string.IsNullOrEmpty(paths))
            {
                return new string[0];
            }

            return paths.Split(Path.PathSeparator);
        }

        protected override void WndProc(ref Message m)
        {
            // Windows sends this message when the session is ending; Program.Exit runs before the
            // base class handles the message.
            const int WM_QUERYENDSESSION = 0x0011;

            if (m.Msg == WM_QUERYENDSESSION)
            {
                Program.Exit();
            }

            // allow the base
            base.WndProc(ref m);
        }

    }
}
