namespace HMI_DataLogger
{
    internal partial class ApplicationsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SavedAppsLB = new System.Windows.Forms.ListBox();
            this.AppsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.duplicateAppToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadedAppsLB = new System.Windows.Forms.ListBox();
            this.CopyLeftButton = new System.Windows.Forms.Button();
            this.CopyRightButton = new System.Windows.Forms.Button();
            this.AppDeleteButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AppTreeViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnImportAppFromPC = new System.Windows.Forms.Button();
            this.btnBrowseFOlder = new System.Windows.Forms.Button();
            this.tbPCPath = new System.Windows.Forms.TextBox();
            this.btnBrowsePC = new System.Windows.Forms.Button();
            this.btnSaveToPC = new System.Windows.Forms.Button();
            this.DelPresetButton = new System.Windows.Forms.Button();
            this.AddPresetButton = new System.Windows.Forms.Button();
            this.UndoButton = new System.Windows.Forms.Button();
            this.SavePresetButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.ToolStatusBar = new System.Windows.Forms.StatusStrip();
            this.ToolStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.UploadButton = new System.Windows.Forms.Button();
            this.AppAddButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlDivider = new System.Windows.Forms.Panel();
            this.AppTreeView = new TreeEx.TreeLE();
            this.OptionPanel.SuspendLayout();
            this.AppsContextMenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.AppTreeViewContextMenu.SuspendLayout();
            this.panel5.SuspendLayout();
            this.ToolStatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // OptionPanel
            // 
            this.OptionPanel.Controls.Add(this.AppAddButton);
            this.OptionPanel.Controls.Add(this.UploadButton);
            this.OptionPanel.Controls.Add(this.ToolStatusBar);
            this.OptionPanel.Controls.Add(this.RefreshButton);
            this.OptionPanel.Controls.Add(this.groupBox1);
            this.OptionPanel.Controls.Add(this.label2);
            this.OptionPanel.Controls.Add(this.label1);
            this.OptionPanel.Controls.Add(this.AppDeleteButton);
            this.OptionPanel.Controls.Add(this.CopyRightButton);
            this.OptionPanel.Controls.Add(this.SavedAppsLB);
            this.OptionPanel.Controls.Add(this.LoadedAppsLB);
            this.OptionPanel.Controls.Add(this.CopyLeftButton);
            this.OptionPanel.Location = new System.Drawing.Point(0, 30);
            this.OptionPanel.Size = new System.Drawing.Size(660, 625);
            this.OptionPanel.Controls.SetChildIndex(this.CopyLeftButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.LoadedAppsLB, 0);
            this.OptionPanel.Controls.SetChildIndex(this.SavedAppsLB, 0);
            this.OptionPanel.Controls.SetChildIndex(this.MyCancelButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.MyOKButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.CopyRightButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.AppDeleteButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.label1, 0);
            this.OptionPanel.Controls.SetChildIndex(this.label2, 0);
            this.OptionPanel.Controls.SetChildIndex(this.groupBox1, 0);
            this.OptionPanel.Controls.SetChildIndex(this.RefreshButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.ToolStatusBar, 0);
            this.OptionPanel.Controls.SetChildIndex(this.UploadButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.AppAddButton, 0);
            // 
            // MyOKButton
            // 
            this.MyOKButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.MyOKButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.MyOKButton.Location = new System.Drawing.Point(6430, 10070);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.MyCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.MyCancelButton.Location = new System.Drawing.Point(6349, 10070);
            // 
            // WindowTitlePanel
            // 
            this.WindowTitlePanel.Size = new System.Drawing.Size(660, 30);
            // 
            // SavedAppsLB
            // 
            this.SavedAppsLB.ContextMenuStrip = this.AppsContextMenuStrip;
            this.SavedAppsLB.FormattingEnabled = true;
            this.SavedAppsLB.Location = new System.Drawing.Point(12, 36);
            this.SavedAppsLB.Name = "SavedAppsLB";
            this.SavedAppsLB.Size = new System.Drawing.Size(295, 121);
            this.SavedAppsLB.TabIndex = 7;
            this.SavedAppsLB.SelectedIndexChanged += new System.EventHandler(this.LB_SelectedIndexChanged);
            this.SavedAppsLB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LB_KeyDown);
            // 
            // AppsContextMenuStrip
            // 
            this.AppsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicateAppToolStripMenuItem});
            this.AppsContextMenuStrip.Name = "AppsContextMenuStrip";
            this.AppsContextMenuStrip.Size = new System.Drawing.Size(189, 26);
            // 
            // duplicateAppToolStripMenuItem
            // 
            this.duplicateAppToolStripMenuItem.Name = "duplicateAppToolStripMenuItem";
            this.duplicateAppToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.duplicateAppToolStripMenuItem.Text = "Duplicate Application";
            this.duplicateAppToolStripMenuItem.Click += new System.EventHandler(this.duplicateAppToolStripMenuItem_Click);
            // 
            // LoadedAppsLB
            // 
            this.LoadedAppsLB.ContextMenuStrip = this.AppsContextMenuStrip;
            this.LoadedAppsLB.FormattingEnabled = true;
            this.LoadedAppsLB.Location = new System.Drawing.Point(353, 36);
            this.LoadedAppsLB.Name = "LoadedAppsLB";
            this.LoadedAppsLB.Size = new System.Drawing.Size(295, 121);
            this.LoadedAppsLB.TabIndex = 8;
            this.LoadedAppsLB.SelectedIndexChanged += new System.EventHandler(this.LB_SelectedIndexChanged);
            this.LoadedAppsLB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LB_KeyDown);
            // 
            // CopyLeftButton
            // 
            this.CopyLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CopyLeftButton.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
            this.CopyLeftButton.ForeColor = System.Drawing.Color.White;
            this.CopyLeftButton.Location = new System.Drawing.Point(312, 36);
            this.CopyLeftButton.Name = "CopyLeftButton";
            this.CopyLeftButton.Size = new System.Drawing.Size(36, 24);
            this.CopyLeftButton.TabIndex = 9;
            this.CopyLeftButton.Text = "¬";
            this.CopyLeftButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.CopyLeftButton.UseVisualStyleBackColor = true;
            this.CopyLeftButton.Click += new System.EventHandler(this.CopyLeftButton_Click);
            // 
            // CopyRightButton
            // 
            this.CopyRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CopyRightButton.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
            this.CopyRightButton.ForeColor = System.Drawing.Color.White;
            this.CopyRightButton.Location = new System.Drawing.Point(312, 68);
            this.CopyRightButton.Name = "CopyRightButton";
            this.CopyRightButton.Size = new System.Drawing.Size(36, 24);
            this.CopyRightButton.TabIndex = 10;
            this.CopyRightButton.Text = "®";
            this.CopyRightButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.CopyRightButton.UseVisualStyleBackColor = true;
            this.CopyRightButton.Click += new System.EventHandler(this.CopyRightButton_Click);
            // 
            // AppDeleteButton
            // 
            this.AppDeleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AppDeleteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.AppDeleteButton.ForeColor = System.Drawing.Color.White;
            this.AppDeleteButton.Location = new System.Drawing.Point(312, 100);
            this.AppDeleteButton.Name = "AppDeleteButton";
            this.AppDeleteButton.Size = new System.Drawing.Size(36, 24);
            this.AppDeleteButton.TabIndex = 12;
            this.AppDeleteButton.Text = "Del";
            this.AppDeleteButton.UseVisualStyleBackColor = true;
            this.AppDeleteButton.Click += new System.EventHandler(this.AppDeleteButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "PC Saved Applications";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(350, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Tool Saved Applications";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.AppTreeView);
            this.groupBox1.Controls.Add(this.panel5);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(12, 165);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.groupBox1.Size = new System.Drawing.Size(636, 385);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Application Details";
            // 
            // AppTreeViewContextMenu
            // 
            this.AppTreeViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addPresetToolStripMenuItem,
            this.deletePresetToolStripMenuItem});
            this.AppTreeViewContextMenu.Name = "contextMenuStrip1";
            this.AppTreeViewContextMenu.Size = new System.Drawing.Size(143, 48);
            // 
            // addPresetToolStripMenuItem
            // 
            this.addPresetToolStripMenuItem.Name = "addPresetToolStripMenuItem";
            this.addPresetToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.addPresetToolStripMenuItem.Text = "Add Preset";
            this.addPresetToolStripMenuItem.Click += new System.EventHandler(this.addPreset_Click);
            // 
            // deletePresetToolStripMenuItem
            // 
            this.deletePresetToolStripMenuItem.Name = "deletePresetToolStripMenuItem";
            this.deletePresetToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.deletePresetToolStripMenuItem.Text = "Delete Preset";
            this.deletePresetToolStripMenuItem.Click += new System.EventHandler(this.DelPresetButton_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pnlDivider);
            this.panel5.Controls.Add(this.btnImportAppFromPC);
            this.panel5.Controls.Add(this.btnBrowseFOlder);
            this.panel5.Controls.Add(this.tbPCPath);
            this.panel5.Controls.Add(this.btnBrowsePC);
            this.panel5.Controls.Add(this.btnSaveToPC);
            this.panel5.Controls.Add(this.DelPresetButton);
            this.panel5.Controls.Add(this.AddPresetButton);
            this.panel5.Controls.Add(this.UndoButton);
            this.panel5.Controls.Add(this.SavePresetButton);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(10, 296);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(616, 86);
            this.panel5.TabIndex = 24;
            // 
            // btnImportAppFromPC
            // 
            this.btnImportAppFromPC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportAppFromPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnImportAppFromPC.ForeColor = System.Drawing.Color.White;
            this.btnImportAppFromPC.Location = new System.Drawing.Point(508, 49);
            this.btnImportAppFromPC.Name = "btnImportAppFromPC";
            this.btnImportAppFromPC.Size = new System.Drawing.Size(108, 25);
            this.btnImportAppFromPC.TabIndex = 30;
            this.btnImportAppFromPC.Text = "Import App from PC";
            this.btnImportAppFromPC.UseVisualStyleBackColor = true;
            this.btnImportAppFromPC.Click += new System.EventHandler(this.btnImportAppFromPC_click);
            // 
            // btnBrowseFOlder
            // 
            this.btnBrowseFOlder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseFOlder.Location = new System.Drawing.Point(92, 52);
            this.btnBrowseFOlder.Name = "btnBrowseFOlder";
            this.btnBrowseFOlder.Size = new System.Drawing.Size(84, 23);
            this.btnBrowseFOlder.TabIndex = 31;
            this.btnBrowseFOlder.Text = "Browse Folder";
            this.btnBrowseFOlder.Click += new System.EventHandler(this.btnBrowsePC_click);
            // 
            // tbPCPath
            // 
            this.tbPCPath.Location = new System.Drawing.Point(181, 54);
            this.tbPCPath.Name = "tbPCPath";
            this.tbPCPath.ReadOnly = true;
            this.tbPCPath.Size = new System.Drawing.Size(216, 20);
            this.tbPCPath.TabIndex = 28;
            // 
            // btnBrowsePC
            // 
            this.btnBrowsePC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowsePC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnBrowsePC.ForeColor = System.Drawing.Color.White;
            this.btnBrowsePC.Location = new System.Drawing.Point(1, 50);
            this.btnBrowsePC.Name = "btnBrowsePC";
            this.btnBrowsePC.Size = new System.Drawing.Size(85, 25);
            this.btnBrowsePC.TabIndex = 27;
            this.btnBrowsePC.Text = "Set PC Folder";
            this.btnBrowsePC.UseVisualStyleBackColor = true;
            this.btnBrowsePC.Click += new System.EventHandler(this.btnSetPCFolder_click);
            // 
            // btnSaveToPC
            // 
            this.btnSaveToPC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveToPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSaveToPC.ForeColor = System.Drawing.Color.White;
            this.btnSaveToPC.Location = new System.Drawing.Point(403, 49);
            this.btnSaveToPC.Name = "btnSaveToPC";
            this.btnSaveToPC.Size = new System.Drawing.Size(98, 25);
            this.btnSaveToPC.TabIndex = 26;
            this.btnSaveToPC.Text = "Export App to PC";
            this.btnSaveToPC.UseVisualStyleBackColor = true;
            this.btnSaveToPC.Click += new System.EventHandler(this.btnSaveToPC_click);
            // 
            // DelPresetButton
            // 
            this.DelPresetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DelPresetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.DelPresetButton.ForeColor = System.Drawing.Color.White;
            this.DelPresetButton.Location = new System.Drawing.Point(92, 12);
            this.DelPresetButton.Name = "DelPresetButton";
            this.DelPresetButton.Size = new System.Drawing.Size(84, 25);
            this.DelPresetButton.TabIndex = 19;
            this.DelPresetButton.Text = "Del Preset";
            this.DelPresetButton.UseVisualStyleBackColor = true;
            this.DelPresetButton.Click += new System.EventHandler(this.DelPresetButton_Click);
            // 
            // AddPresetButton
            // 
            this.AddPresetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddPresetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.AddPresetButton.ForeColor = System.Drawing.Color.White;
            this.AddPresetButton.Location = new System.Drawing.Point(0, 12);
            this.AddPresetButton.Name = "AddPresetButton";
            this.AddPresetButton.Size = new System.Drawing.Size(86, 25);
            this.AddPresetButton.TabIndex = 18;
            this.AddPresetButton.Text = "Add Preset";
            this.AddPresetButton.UseVisualStyleBackColor = true;
            this.AddPresetButton.Click += new System.EventHandler(this.addPreset_Click);
            // 
            // UndoButton
            // 
            this.UndoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UndoButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.UndoButton.ForeColor = System.Drawing.Color.White;
            this.UndoButton.Location = new System.Drawing.Point(508, 12);
            this.UndoButton.Name = "UndoButton";
            this.UndoButton.Size = new System.Drawing.Size(105, 25);
            this.UndoButton.TabIndex = 17;
            this.UndoButton.Text = "Undo";
            this.UndoButton.UseVisualStyleBackColor = true;
            this.UndoButton.Click += new System.EventHandler(this.UndoButton_Click);
            // 
            // SavePresetButton
            // 
            this.SavePresetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SavePresetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SavePresetButton.ForeColor = System.Drawing.Color.White;
            this.SavePresetButton.Location = new System.Drawing.Point(403, 12);
            this.SavePresetButton.Name = "SavePresetButton";
            this.SavePresetButton.Size = new System.Drawing.Size(98, 25);
            this.SavePresetButton.TabIndex = 16;
            this.SavePresetButton.Text = "Save Preset";
            this.SavePresetButton.UseVisualStyleBackColor = true;
            this.SavePresetButton.Click += new System.EventHandler(this.SavePreset_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RefreshButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.RefreshButton.ForeColor = System.Drawing.Color.White;
            this.RefreshButton.Location = new System.Drawing.Point(200, 560);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(148, 25);
            this.RefreshButton.TabIndex = 20;
            this.RefreshButton.Text = "Refresh Tool's Applications";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // ToolStatusBar
            // 
            this.ToolStatusBar.AutoSize = false;
            this.ToolStatusBar.BackColor = System.Drawing.Color.Maroon;
            this.ToolStatusBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStatusLabel,
            this.ToolProgressBar});
            this.ToolStatusBar.Location = new System.Drawing.Point(3, 596);
            this.ToolStatusBar.Name = "ToolStatusBar";
            this.ToolStatusBar.Size = new System.Drawing.Size(654, 26);
            this.ToolStatusBar.SizingGrip = false;
            this.ToolStatusBar.TabIndex = 21;
            // 
            // ToolStatusLabel
            // 
            this.ToolStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.ToolStatusLabel.ForeColor = System.Drawing.Color.White;
            this.ToolStatusLabel.Name = "ToolStatusLabel";
            this.ToolStatusLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.ToolStatusLabel.Size = new System.Drawing.Size(406, 21);
            this.ToolStatusLabel.Spring = true;
            this.ToolStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ToolProgressBar
            // 
            this.ToolProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ToolProgressBar.BackColor = System.Drawing.Color.Black;
            this.ToolProgressBar.ForeColor = System.Drawing.Color.Red;
            this.ToolProgressBar.Name = "ToolProgressBar";
            this.ToolProgressBar.Size = new System.Drawing.Size(200, 20);
            this.ToolProgressBar.Visible = false;
            // 
            // StatusTimer
            // 
            this.StatusTimer.Enabled = true;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // UploadButton
            // 
            this.UploadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UploadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.UploadButton.ForeColor = System.Drawing.Color.White;
            this.UploadButton.Location = new System.Drawing.Point(21, 560);
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(168, 25);
            this.UploadButton.TabIndex = 22;
            this.UploadButton.Text = "Update Applications on Tool";
            this.UploadButton.UseVisualStyleBackColor = true;
            this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // AppAddButton
            // 
            this.AppAddButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AppAddButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.AppAddButton.ForeColor = System.Drawing.Color.White;
            this.AppAddButton.Location = new System.Drawing.Point(312, 132);
            this.AppAddButton.Name = "AppAddButton";
            this.AppAddButton.Size = new System.Drawing.Size(36, 25);
            this.AppAddButton.TabIndex = 23;
            this.AppAddButton.Text = "Add";
            this.AppAddButton.UseVisualStyleBackColor = true;
            this.AppAddButton.Click += new System.EventHandler(this.AppAddButton_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // pnlDivider
            // 
            this.pnlDivider.BackColor = System.Drawing.Color.White;
            this.pnlDivider.Location = new System.Drawing.Point(0, 42);
            this.pnlDivider.Name = "pnlDivider";
            this.pnlDivider.Size = new System.Drawing.Size(614, 2);
            this.pnlDivider.TabIndex = 32;
            // 
            // AppTreeView
            // 
            this.AppTreeView.ContextMenuStrip = this.AppTreeViewContextMenu;
            this.AppTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppTreeView.HideSelection = false;
            this.AppTreeView.LabelEdit = true;
            this.AppTreeView.Location = new System.Drawing.Point(10, 16);
            this.AppTreeView.Name = "AppTreeView";
            this.AppTreeView.ShowLines = false;
            this.AppTreeView.Size = new System.Drawing.Size(616, 280);
            this.AppTreeView.TabIndex = 23;
            this.AppTreeView.ValidateLabelEdit += new TreeEx.TreeLE.ValidateLabelEditEventHandler(this.treeLE1_ValidateLabelEdit);
            this.AppTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeLE1_AfterLabelEdit);
            this.AppTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AppTreeView_NodeMouseClick);
            this.AppTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeLE1_BeforeLabelEdit);
            this.AppTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AppTreeView_KeyDown);
            // 
            // ApplicationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 655);
            this.Name = "ApplicationsForm";
            this.Text = "ApplicationsForm";
            this.Load += new System.EventHandler(this.ApplicationsForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApplicationsForm_FormClosing);
            this.Controls.SetChildIndex(this.WindowTitlePanel, 0);
            this.Controls.SetChildIndex(this.OptionPanel, 0);
            this.OptionPanel.ResumeLayout(false);
            this.OptionPanel.PerformLayout();
            this.AppsContextMenuStrip.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.AppTreeViewContextMenu.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ToolStatusBar.ResumeLayout(false);
            this.ToolStatusBar.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox SavedAppsLB;
        private System.Windows.Forms.Button CopyLeftButton;
        private System.Windows.Forms.ListBox LoadedAppsLB;
        private System.Windows.Forms.Button CopyRightButton;
        private System.Windows.Forms.Button AppDeleteButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SavePresetButton;
        private TreeEx.TreeLE AppTreeView;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button UndoButton;
        private System.Windows.Forms.Button DelPresetButton;
        private System.Windows.Forms.Button AddPresetButton;
        private System.Windows.Forms.ContextMenuStrip AppTreeViewContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addPresetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletePresetToolStripMenuItem;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.StatusStrip ToolStatusBar;
        private System.Windows.Forms.ToolStripStatusLabel ToolStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar ToolProgressBar;
        private System.Windows.Forms.Timer StatusTimer;
        private System.Windows.Forms.Button UploadButton;
        private System.Windows.Forms.Button AppAddButton;
        private System.Windows.Forms.ContextMenuStrip AppsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem duplicateAppToolStripMenuItem;
        private System.Windows.Forms.Button btnSaveToPC;
        private System.Windows.Forms.TextBox tbPCPath;
        private System.Windows.Forms.Button btnBrowsePC;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnBrowseFOlder;
        private System.Windows.Forms.Button btnImportAppFromPC;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel pnlDivider;
    }
}
