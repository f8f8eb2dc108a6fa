namespace Hotkeys
{
    partial class HotKeysForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.tableDetails = new System.Windows.Forms.TableLayoutPanel();
            this.btnWorkingDir = new System.Windows.Forms.Button();
            this.panelAllButtons = new System.Windows.Forms.Panel();
            this.panelEdit = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.panelCreate = new System.Windows.Forms.Panel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBoxArgs = new Hotkeys.TextBoxExtended();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBoxName = new Hotkeys.TextBoxExtended();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBoxProgram = new Hotkeys.TextBoxExtended();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBoxKeys = new Hotkeys.TextBoxKeyStrokes();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBoxWorkingDir = new System.Windows.Forms.TextBox();
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.chkListBoxHotKeys = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnConsole = new System.Windows.Forms.Button();
            this.btnStopManager = new System.Windows.Forms.Button();
            this.btnStartManager = new System.Windows.Forms.Button();
            this.groupBoxDetails.SuspendLayout();
            this.tableDetails.SuspendLayout();
            this.panelAllButtons.SuspendLayout();
            this.panelEdit.SuspendLayout();
            this.panelCreate.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.tableDetails);
            this.groupBoxDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDetails.Location = new System.Drawing.Point(3, 280);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(377, 213);
            this.groupBoxDetails.TabIndex = 2;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Hotkey Details";
            // 
            // tableDetails
            // 
            this.tableDetails.ColumnCount = 2;
            this.tableDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableDetails.Controls.Add(this.btnWorkingDir, 1, 9);
            this.tableDetails.Controls.Add(this.panelAllButtons, 0, 10);
            this.tableDetails.Controls.Add(this.btnBrowse, 1, 5);
            this.tableDetails.Controls.Add(this.label1, 0, 0);
            this.tableDetails.Controls.Add(this.txtBoxArgs, 0, 7);
            this.tableDetails.Controls.Add(this.label4, 0, 6);
            this.tableDetails.Controls.Add(this.txtBoxName, 0, 1);
            this.tableDetails.Controls.Add(this.label2, 0, 2);
            this.tableDetails.Controls.Add(this.txtBoxProgram, 0, 5);
            this.tableDetails.Controls.Add(this.label3, 0, 4);
            this.tableDetails.Controls.Add(this.txtBoxKeys, 0, 3);
            this.tableDetails.Controls.Add(this.label5, 0, 8);
            this.tableDetails.Controls.Add(this.txtBoxWorkingDir, 0, 9);
            this.tableDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableDetails.Location = new System.Drawing.Point(3, 16);
            this.tableDetails.Margin = new System.Windows.Forms.Padding(0);
            this.tableDetails.Name = "tableDetails";
            this.tableDetails.RowCount = 11;
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableDetails.Size = new System.Drawing.Size(371, 194);
            this.tableDetails.TabIndex = 0;
            // 
            // btnWorkingDir
            // 
            this.btnWorkingDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnWorkingDir.Location = new System.Drawing.Point(346, 145);
            this.btnWorkingDir.Margin = new System.Windows.Forms.Padding(0);
            this.btnWorkingDir.Name = "btnWorkingDir";
            this.btnWorkingDir.Size = new System.Drawing.Size(25, 20);
            this.btnWorkingDir.TabIndex = 15;
            this.btnWorkingDir.Text = "...";
            this.btnWorkingDir.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnWorkingDir.UseVisualStyleBackColor = true;
            this.btnWorkingDir.Click += new System.EventHandler(this.btnWorkingDir_Click);
            // 
            // panelAllButtons
            // 
            this.panelAllButtons.Controls.Add(this.panelEdit);
            this.panelAllButtons.Controls.Add(this.btnRemove);
            this.panelAllButtons.Controls.Add(this.panelCreate);
            this.panelAllButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAllButtons.Location = new System.Drawing.Point(0, 168);
            this.panelAllButtons.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panelAllButtons.Name = "panelAllButtons";
            this.panelAllButtons.Size = new System.Drawing.Size(346, 26);
            this.panelAllButtons.TabIndex = 12;
            // 
            // panelEdit
            // 
            this.panelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEdit.Controls.Add(this.btnCancel);
            this.panelEdit.Controls.Add(this.btnEdit);
            this.panelEdit.Location = new System.Drawing.Point(190, 0);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(75, 23);
            this.panelEdit.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(0, 0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 6;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(109, 0);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 10;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // panelCreate
            // 
            this.panelCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCreate.Controls.Add(this.btnUpdate);
            this.panelCreate.Controls.Add(this.btnAdd);
            this.panelCreate.Controls.Add(this.btnCreate);
            this.panelCreate.Location = new System.Drawing.Point(271, 0);
            this.panelCreate.Name = "panelCreate";
            this.panelCreate.Size = new System.Drawing.Size(75, 23);
            this.panelCreate.TabIndex = 5;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(0, 0);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(0, 0);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(0, 0);
            this.btnCreate.Margin = new System.Windows.Forms.Padding(0);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBrowse.Location = new System.Drawing.Point(346, 79);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 20);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name";
            // 
            // txtBoxArgs
            // 
            this.txtBoxArgs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxArgs.Location = new System.Drawing.Point(0, 112);
            this.txtBoxArgs.Margin = new System.Windows.Forms.Padding(0);
            this.txtBoxArgs.Name = "txtBoxArgs";
            this.txtBoxArgs.Size = new System.Drawing.Size(346, 20);
            this.txtBoxArgs.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(0, 99);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(346, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Arguments";
            // 
            // txtBoxName
            // 
            this.txtBoxName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxName.Location = new System.Drawing.Point(0, 13);
            this.txtBoxName.Margin = new System.Windows.Forms.Padding(0);
            this.txtBoxName.Name = "txtBoxName";
            this.txtBoxName.Size = new System.Drawing.Size(346, 20);
            this.txtBoxName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 33);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Keys";
            // 
            // txtBoxProgram
            // 
            this.txtBoxProgram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxProgram.Location = new System.Drawing.Point(0, 79);
            this.txtBoxProgram.Margin = new System.Windows.Forms.Padding(0);
            this.txtBoxProgram.Name = "txtBoxProgram";
            this.txtBoxProgram.Size = new System.Drawing.Size(346, 20);
            this.txtBoxProgram.TabIndex = 2;
            this.txtBoxProgram.TextChanged += new System.EventHandler(this.txtBoxProgram_TextChanged);
            this.txtBoxProgram.Leave += new System.EventHandler(this.txtBoxProgram_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(346, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Program";
            // 
            // txtBoxKeys
            // 
            this.txtBoxKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxKeys.Enabled = false;
            this.txtBoxKeys.KeyStrokes = new Hotkeys.KeyStroke[0];
            this.txtBoxKeys.Location = new System.Drawing.Point(0, 46);
            this.txtBoxKeys.Margin = new System.Windows.Forms.Padding(0);
            this.txtBoxKeys.Name = "txtBoxKeys";
            this.txtBoxKeys.ReadOnly = true;
            this.txtBoxKeys.Size = new System.Drawing.Size(346, 20);
            this.txtBoxKeys.TabIndex = 1;
            this.txtBoxKeys.Text = "rgrg";
            this.txtBoxKeys.Leave += new System.EventHandler(this.txtBoxKeys_Leave);
            this.txtBoxKeys.Enter += new System.EventHandler(this.txtBoxKeys_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 132);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Start In";
            // 
            // txtBoxWorkingDir
            // 
            this.txtBoxWorkingDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxWorkingDir.Location = new System.Drawing.Point(0, 145);
            this.txtBoxWorkingDir.Margin = new System.Windows.Forms.Padding(0);
            this.txtBoxWorkingDir.Name = "txtBoxWorkingDir";
            this.txtBoxWorkingDir.Size = new System.Drawing.Size(346, 20);
            this.txtBoxWorkingDir.TabIndex = 14;
            // 
            // tableMain
            // 
            this.tableMain.ColumnCount = 1;
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableMain.Controls.Add(this.groupBoxDetails, 0, 2);
            this.tableMain.Controls.Add(this.chkListBoxHotKeys, 0, 1);
            this.tableMain.Controls.Add(this.panel1, 0, 0);
            this.tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableMain.Location = new System.Drawing.Point(0, 0);
            this.tableMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableMain.Name = "tableMain";
            this.tableMain.RowCount = 3;
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 219F));
            this.tableMain.Size = new System.Drawing.Size(383, 496);
            this.tableMain.TabIndex = 4;
            // 
            // chkListBoxHotKeys
            // 
            this.chkListBoxHotKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkListBoxHotKeys.FormattingEnabled = true;
            this.chkListBoxHotKeys.Location = new System.Drawing.Point(3, 29);
            this.chkListBoxHotKeys.Name = "chkListBoxHotKeys";
            this.chkListBoxHotKeys.Size = new System.Drawing.Size(377, 244);
            this.chkListBoxHotKeys.TabIndex = 1;
            this.chkListBoxHotKeys.SelectedIndexChanged += new System.EventHandler(this.chkListBoxHotKeys_SelectedIndexChanged);
            this.chkListBoxHotKeys.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkListBoxHotKeys_ItemCheck);
            this.chkListBoxHotKeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkListBoxHotKeys_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOptions);
            this.panel1.Controls.Add(this.btnConsole);
            this.panel1.Controls.Add(this.btnStopManager);
            this.panel1.Controls.Add(this.btnStartManager);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(383, 26);
            this.panel1.TabIndex = 0;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(84, 3);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(75, 23);
            this.btnOptions.TabIndex = 1;
            this.btnOptions.Text = "Options";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnConsole
            // 
            this.btnConsole.Location = new System.Drawing.Point(165, 3);
            this.btnConsole.Name = "btnConsole";
            this.btnConsole.Size = new System.Drawing.Size(75, 23);
            this.btnConsole.TabIndex = 2;
            this.btnConsole.Text = "Console";
            this.btnConsole.UseVisualStyleBackColor = true;
            this.btnConsole.Click += new System.EventHandler(this.btnConsole_Click);
            // 
            // btnStopManager
            // 
            this.btnStopManager.Location = new System.Drawing.Point(3, 3);
            this.btnStopManager.Name = "btnStopManager";
            this.btnStopManager.Size = new System.Drawing.Size(75, 23);
            this.btnStopManager.TabIndex = 0;
            this.btnStopManager.Text = "Stop";
            this.btnStopManager.UseVisualStyleBackColor = true;
            this.btnStopManager.Click += new System.EventHandler(this.btnStopManager_Click);
            // 
            // btnStartManager
            // 
            this.btnStartManager.Location = new System.Drawing.Point(3, 3);
            this.btnStartManager.Name = "btnStartManager";
            this.btnStartManager.Size = new System.Drawing.Size(75, 23);
            this.btnStartManager.TabIndex = 0;
            this.btnStartManager.Text = "Start";
            this.btnStartManager.UseVisualStyleBackColor = true;
            this.btnStartManager.Click += new System.EventHandler(this.btnStartManager_Click);
            // 
            // HotKeysForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 496);
            this.Controls.Add(this.tableMain);
            this.MinimumSize = new System.Drawing.Size(282, 270);
            this.Name = "HotKeysForm";
            this.Text = "HotKeysForm";
            this.Load += new System.EventHandler(this.HotKeysForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HotKeysForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.HotKeysForm_ResizeEnd);
            this.groupBoxDetails.ResumeLayout(false);
            this.tableDetails.ResumeLayout(false);
            this.tableDetails.PerformLayout();
            this.panelAllButtons.ResumeLayout(false);
            this.panelEdit.ResumeLayout(false);
            this.panelCreate.ResumeLayout(false);
            this.tableMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxDetails;
        private System.Windows.Forms.Label label4;
        private TextBoxExtended txtBoxArgs;
        private System.Windows.Forms.Label label3;
        private TextBoxExtended txtBoxProgram;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private TextBoxKeyStrokes txtBoxKeys;
        private TextBoxExtended txtBoxName;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TableLayoutPanel tableDetails;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Panel panelAllButtons;
        private System.Windows.Forms.TableLayoutPanel tableMain;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.CheckedListBox chkListBoxHotKeys;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Panel panelCreate;
        private System.Windows.Forms.Panel panelEdit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnConsole;
        private System.Windows.Forms.Button btnStopManager;
        private System.Windows.Forms.Button btnStartManager;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnWorkingDir;
        private System.Windows.Forms.TextBox txtBoxWorkingDir;

    }
}
