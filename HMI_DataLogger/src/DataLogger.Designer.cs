namespace HMI_DataLogger
{
    partial class DataLogger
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label serialNumberLabel;
            System.Windows.Forms.Label descriptionLabel;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            this.StatusUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.UploadFilesDialog = new System.Windows.Forms.OpenFileDialog();
            this.DataGridPanel = new System.Windows.Forms.Panel();
            this.LogDataView = new System.Windows.Forms.DataGridView();
            this.Record = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.boltNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.resultDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SetTorque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActualTorque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MotorTorque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unitsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SetAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActualAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActualAngleTorque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Worker = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HandleSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PullDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TorqueSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.X2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.X3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.torque_ResultBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.jalreVelDataSet = new HMI_DataLogger.Database.JalreVelDataSet();
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.BatchCompleteLabel = new System.Windows.Forms.Label();
            this.serialNumberLabel2 = new System.Windows.Forms.Label();
            this.toolTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.descriptionLabel2 = new System.Windows.Forms.Label();
            this.LogDescriptionTextBox = new System.Windows.Forms.Label();
            this.boltLogCollectionComboBox = new System.Windows.Forms.ComboBox();
            this.boltLogCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTableComboBox = new System.Windows.Forms.ComboBox();
            this.LogUpdateButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.FileMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFilesToPCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadLogsToDatabasetoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseAllLogsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setRTCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.editApplicationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ClearDeviceCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jalreVelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sepJalreVelScan = new System.Windows.Forms.ToolStripSeparator();
            this.scanAllDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sepJALREVELManual = new System.Windows.Forms.ToolStripSeparator();
            this.selectJALREVELManuallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tcpIpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbIPAddr = new System.Windows.Forms.ToolStripTextBox();
            this.sepGraphs = new System.Windows.Forms.ToolStripSeparator();
            this.torqueGraphsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataLoggerStatusBar = new System.Windows.Forms.StatusStrip();
            this.DataLoggerStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.DataLoggerProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.lblConnected = new System.Windows.Forms.Label();
            this.boltLogCollectionTableAdapter = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.BoltLogCollectionTableAdapter();
            this.torque_ResultTableAdapter = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.Torque_ResultTableAdapter();
            this.toolTableTableAdapter = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.ToolTableTableAdapter();
            this.tableAdapterManager = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.TableAdapterManager();
            serialNumberLabel = new System.Windows.Forms.Label();
            descriptionLabel = new System.Windows.Forms.Label();
            this.HeadingPanel.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.MenuStripPanel.SuspendLayout();
            this.StatusStripPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.ExitButtonPanel.SuspendLayout();
            this.DataGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogDataView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.torque_ResultBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalreVelDataSet)).BeginInit();
            this.InfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boltLogCollectionBindingSource)).BeginInit();
            this.FileMenu.SuspendLayout();
            this.DataLoggerStatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeadingPanel
            // 
            this.HeadingPanel.Size = new System.Drawing.Size(1383, 134);
            // 
            // TitleLabel
            // 
            this.TitleLabel.Location = new System.Drawing.Point(540, 10);
            this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.TitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.TitleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.DataGridPanel);
            this.MainPanel.Controls.Add(this.InfoPanel);
            this.MainPanel.Location = new System.Drawing.Point(3, 161);
            this.MainPanel.Size = new System.Drawing.Size(1383, 464);
            // 
            // MenuStripPanel
            // 
            this.MenuStripPanel.Controls.Add(this.lblConnected);
            this.MenuStripPanel.Controls.Add(this.FileMenu);
            this.MenuStripPanel.Location = new System.Drawing.Point(3, 137);
            this.MenuStripPanel.Size = new System.Drawing.Size(1383, 24);
            // 
            // StatusStripPanel
            // 
            this.StatusStripPanel.Controls.Add(this.DataLoggerStatusBar);
            this.StatusStripPanel.Location = new System.Drawing.Point(3, 693);
            this.StatusStripPanel.Size = new System.Drawing.Size(1383, 26);
            // 
            // ExitButton
            // 
            this.ExitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.ExitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            // 
            // BottomPanel
            // 
            this.BottomPanel.Location = new System.Drawing.Point(3, 625);
            this.BottomPanel.Size = new System.Drawing.Size(1383, 68);
            // 
            // ExitButtonPanel
            // 
            this.ExitButtonPanel.Controls.Add(this.StopButton);
            this.ExitButtonPanel.Controls.Add(this.LogUpdateButton);
            this.ExitButtonPanel.Location = new System.Drawing.Point(901, 0);
            this.ExitButtonPanel.MinimumSize = new System.Drawing.Size(350, 68);
            this.ExitButtonPanel.Controls.SetChildIndex(this.LogUpdateButton, 0);
            this.ExitButtonPanel.Controls.SetChildIndex(this.StopButton, 0);
            this.ExitButtonPanel.Controls.SetChildIndex(this.ExitButton, 0);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(7192, 3);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(3603, 3);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(3581, 3);
            // 
            // serialNumberLabel
            // 
            serialNumberLabel.AutoSize = true;
            serialNumberLabel.BackColor = System.Drawing.Color.Transparent;
            serialNumberLabel.ForeColor = System.Drawing.Color.White;
            serialNumberLabel.Location = new System.Drawing.Point(9, 37);
            serialNumberLabel.Name = "serialNumberLabel";
            serialNumberLabel.Size = new System.Drawing.Size(76, 13);
            serialNumberLabel.TabIndex = 50;
            serialNumberLabel.Text = "Serial Number:";
            // 
            // descriptionLabel
            // 
            descriptionLabel.AutoSize = true;
            descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            descriptionLabel.ForeColor = System.Drawing.Color.White;
            descriptionLabel.Location = new System.Drawing.Point(9, 56);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new System.Drawing.Size(63, 13);
            descriptionLabel.TabIndex = 53;
            descriptionLabel.Text = "Description:";
            // 
            // StatusUpdateTimer
            // 
            this.StatusUpdateTimer.Interval = 10;
            this.StatusUpdateTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UploadFilesDialog
            // 
            this.UploadFilesDialog.Multiselect = true;
            this.UploadFilesDialog.Title = "Select Files to Upload to Device";
            // 
            // DataGridPanel
            // 
            this.DataGridPanel.BackColor = System.Drawing.Color.Transparent;
            this.DataGridPanel.Controls.Add(this.LogDataView);
            this.DataGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridPanel.Location = new System.Drawing.Point(0, 118);
            this.DataGridPanel.Name = "DataGridPanel";
            this.DataGridPanel.Padding = new System.Windows.Forms.Padding(10);
            this.DataGridPanel.Size = new System.Drawing.Size(1383, 346);
            this.DataGridPanel.TabIndex = 40;
            // 
            // LogDataView
            // 
            this.LogDataView.AllowUserToAddRows = false;
            this.LogDataView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle28.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle28.SelectionBackColor = System.Drawing.Color.Maroon;
            this.LogDataView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle28;
            this.LogDataView.AutoGenerateColumns = false;
            this.LogDataView.BackgroundColor = System.Drawing.Color.Black;
            this.LogDataView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle29.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle29.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle29.SelectionBackColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle29.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.LogDataView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle29;
            this.LogDataView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LogDataView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Record,
            this.Timestamp,
            this.boltNum,
            this.resultDataGridViewTextBoxColumn,
            this.SetTorque,
            this.ActualTorque,
            this.MotorTorque,
            this.unitsDataGridViewTextBoxColumn,
            this.SetAngle,
            this.ActualAngle,
            this.ActualAngleTorque,
            this.Worker,
            this.HandleSerialNumber,
            this.PullDuration,
            this.TorqueSource,
            this.X2,
            this.X3});
            this.LogDataView.DataSource = this.torque_ResultBindingSource;
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle30.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle30.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle30.SelectionBackColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle30.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.LogDataView.DefaultCellStyle = dataGridViewCellStyle30;
            this.LogDataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogDataView.Location = new System.Drawing.Point(10, 10);
            this.LogDataView.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.LogDataView.Name = "LogDataView";
            this.LogDataView.ReadOnly = true;
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle31.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.LogDataView.RowHeadersDefaultCellStyle = dataGridViewCellStyle31;
            this.LogDataView.RowHeadersVisible = false;
            dataGridViewCellStyle32.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle32.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle32.SelectionBackColor = System.Drawing.Color.Maroon;
            this.LogDataView.RowsDefaultCellStyle = dataGridViewCellStyle32;
            this.LogDataView.ShowEditingIcon = false;
            this.LogDataView.Size = new System.Drawing.Size(1363, 326);
            this.LogDataView.TabIndex = 39;
            // 
            // Record
            // 
            this.Record.DataPropertyName = "BoltNum";
            this.Record.HeaderText = "Record";
            this.Record.Name = "Record";
            this.Record.ReadOnly = true;
            this.Record.Width = 45;
            // 
            // Timestamp
            // 
            this.Timestamp.DataPropertyName = "Timestamp";
            dataGridViewCellStyle33.Format = "G";
            dataGridViewCellStyle33.NullValue = null;
            this.Timestamp.DefaultCellStyle = dataGridViewCellStyle33;
            this.Timestamp.HeaderText = "Timestamp";
            this.Timestamp.Name = "Timestamp";
            this.Timestamp.ReadOnly = true;
            this.Timestamp.Width = 125;
            // 
            // boltNum
            // 
            this.boltNum.DataPropertyName = "ActualBoltNum";
            this.boltNum.HeaderText = "Bolt";
            this.boltNum.MinimumWidth = 40;
            this.boltNum.Name = "boltNum";
            this.boltNum.ReadOnly = true;
            this.boltNum.Width = 40;
            // 
            // resultDataGridViewTextBoxColumn
            // 
            this.resultDataGridViewTextBoxColumn.DataPropertyName = "Result";
            this.resultDataGridViewTextBoxColumn.HeaderText = "Result";
            this.resultDataGridViewTextBoxColumn.MinimumWidth = 50;
            this.resultDataGridViewTextBoxColumn.Name = "resultDataGridViewTextBoxColumn";
            this.resultDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // SetTorque
            // 
            this.SetTorque.DataPropertyName = "SetTorque";
            this.SetTorque.HeaderText = "Set Torque";
            this.SetTorque.MinimumWidth = 50;
            this.SetTorque.Name = "SetTorque";
            this.SetTorque.ReadOnly = true;
            this.SetTorque.Width = 83;
            // 
            // ActualTorque
            // 
            this.ActualTorque.DataPropertyName = "ActualTorque";
            this.ActualTorque.HeaderText = "Actual Torque";
            this.ActualTorque.MinimumWidth = 50;
            this.ActualTorque.Name = "ActualTorque";
            this.ActualTorque.ReadOnly = true;
            this.ActualTorque.Width = 97;
            // 
            // MotorTorque
            // 
            this.MotorTorque.DataPropertyName = "MotorTorque";
            this.MotorTorque.HeaderText = "dbg";
            this.MotorTorque.Name = "MotorTorque";
            this.MotorTorque.ReadOnly = true;
            // 
            // unitsDataGridViewTextBoxColumn
            // 
            this.unitsDataGridViewTextBoxColumn.DataPropertyName = "Units";
            this.unitsDataGridViewTextBoxColumn.HeaderText = "Units";
            this.unitsDataGridViewTextBoxColumn.MinimumWidth = 40;
            this.unitsDataGridViewTextBoxColumn.Name = "unitsDataGridViewTextBoxColumn";
            this.unitsDataGridViewTextBoxColumn.ReadOnly = true;
            this.unitsDataGridViewTextBoxColumn.Width = 47;
            // 
            // SetAngle
            // 
            this.SetAngle.DataPropertyName = "SetAngle";
            this.SetAngle.HeaderText = "Set Angle";
            this.SetAngle.MinimumWidth = 50;
            this.SetAngle.Name = "SetAngle";
            this.SetAngle.ReadOnly = true;
            this.SetAngle.Width = 77;
            // 
            // ActualAngle
            // 
            this.ActualAngle.DataPropertyName = "ActualAngle";
            this.ActualAngle.HeaderText = "Actual Angle";
            this.ActualAngle.MinimumWidth = 50;
            this.ActualAngle.Name = "ActualAngle";
            this.ActualAngle.ReadOnly = true;
            this.ActualAngle.Width = 90;
            // 
            // ActualAngleTorque
            // 
            this.ActualAngleTorque.DataPropertyName = "ActualAngleTorque";
            this.ActualAngleTorque.HeaderText = "Actual Angle Torque";
            this.ActualAngleTorque.Name = "ActualAngleTorque";
            this.ActualAngleTorque.ReadOnly = true;
            this.ActualAngleTorque.Width = 127;
            // 
            // Worker
            // 
            this.Worker.DataPropertyName = "Worker";
            dataGridViewCellStyle34.NullValue = null;
            this.Worker.DefaultCellStyle = dataGridViewCellStyle34;
            this.Worker.HeaderText = "Operator";
            this.Worker.MaxInputLength = 30;
            this.Worker.Name = "Worker";
            this.Worker.ReadOnly = true;
            this.Worker.Width = 126;
            // 
            // HandleSerialNumber
            // 
            this.HandleSerialNumber.DataPropertyName = "HandleSerialNumber";
            this.HandleSerialNumber.HeaderText = "Handle Serial Number";
            this.HandleSerialNumber.MaxInputLength = 10;
            this.HandleSerialNumber.Name = "HandleSerialNumber";
            this.HandleSerialNumber.ReadOnly = true;
            this.HandleSerialNumber.Width = 127;
            // 
            // PullDuration
            // 
            this.PullDuration.DataPropertyName = "PullDuration";
            this.PullDuration.HeaderText = "Pull Duration";
            this.PullDuration.MaxInputLength = 10;
            this.PullDuration.Name = "PullDuration";
            this.PullDuration.ReadOnly = true;
            // 
            // TorqueSource
            // 
            this.TorqueSource.DataPropertyName = "TorqueSource";
            this.TorqueSource.HeaderText = "Torque Source";
            this.TorqueSource.MaxInputLength = 5;
            this.TorqueSource.Name = "TorqueSource";
            this.TorqueSource.ReadOnly = true;
            // 
            // X2
            // 
            this.X2.DataPropertyName = "X2";
            this.X2.HeaderText = "X2";
            this.X2.Name = "X2";
            this.X2.ReadOnly = true;
            this.X2.Visible = false;
            // 
            // X3
            // 
            this.X3.DataPropertyName = "X3";
            this.X3.HeaderText = "X3";
            this.X3.Name = "X3";
            this.X3.ReadOnly = true;
            this.X3.Visible = false;
            // 
            // torque_ResultBindingSource
            // 
            this.torque_ResultBindingSource.DataMember = "Torque Result";
            this.torque_ResultBindingSource.DataSource = this.jalreVelDataSet;
            // 
            // jalreVelDataSet
            // 
            this.jalreVelDataSet.DataSetName = "JalreVelDataSet";
            this.jalreVelDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // InfoPanel
            // 
            this.InfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.InfoPanel.Controls.Add(this.BatchCompleteLabel);
            this.InfoPanel.Controls.Add(this.serialNumberLabel2);
            this.InfoPanel.Controls.Add(this.descriptionLabel2);
            this.InfoPanel.Controls.Add(this.LogDescriptionTextBox);
            this.InfoPanel.Controls.Add(serialNumberLabel);
            this.InfoPanel.Controls.Add(descriptionLabel);
            this.InfoPanel.Controls.Add(this.boltLogCollectionComboBox);
            this.InfoPanel.Controls.Add(this.toolTableComboBox);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.InfoPanel.Location = new System.Drawing.Point(0, 0);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new System.Drawing.Size(1383, 118);
            this.InfoPanel.TabIndex = 38;
            // 
            // BatchCompleteLabel
            // 
            this.BatchCompleteLabel.AutoSize = true;
            this.BatchCompleteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BatchCompleteLabel.ForeColor = System.Drawing.Color.White;
            this.BatchCompleteLabel.Location = new System.Drawing.Point(736, 45);
            this.BatchCompleteLabel.Name = "BatchCompleteLabel";
            this.BatchCompleteLabel.Size = new System.Drawing.Size(143, 24);
            this.BatchCompleteLabel.TabIndex = 57;
            this.BatchCompleteLabel.Text = "Batch Complete";
            this.BatchCompleteLabel.Visible = false;
            // 
            // serialNumberLabel2
            // 
            this.serialNumberLabel2.AutoSize = true;
            this.serialNumberLabel2.BackColor = System.Drawing.Color.Transparent;
            this.serialNumberLabel2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.toolTableBindingSource, "SerialNumber", true));
            this.serialNumberLabel2.ForeColor = System.Drawing.Color.White;
            this.serialNumberLabel2.Location = new System.Drawing.Point(91, 37);
            this.serialNumberLabel2.Name = "serialNumberLabel2";
            this.serialNumberLabel2.Size = new System.Drawing.Size(25, 13);
            this.serialNumberLabel2.TabIndex = 56;
            this.serialNumberLabel2.Text = "abc";
            // 
            // toolTableBindingSource
            // 
            this.toolTableBindingSource.DataMember = "ToolTable";
            this.toolTableBindingSource.DataSource = this.jalreVelDataSet;
            // 
            // descriptionLabel2
            // 
            this.descriptionLabel2.BackColor = System.Drawing.Color.Transparent;
            this.descriptionLabel2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.toolTableBindingSource, "Description", true));
            this.descriptionLabel2.ForeColor = System.Drawing.Color.White;
            this.descriptionLabel2.Location = new System.Drawing.Point(91, 56);
            this.descriptionLabel2.Name = "descriptionLabel2";
            this.descriptionLabel2.Size = new System.Drawing.Size(209, 57);
            this.descriptionLabel2.TabIndex = 55;
            this.descriptionLabel2.Text = "1234";
            // 
            // LogDescriptionTextBox
            // 
            this.LogDescriptionTextBox.BackColor = System.Drawing.Color.Transparent;
            this.LogDescriptionTextBox.ForeColor = System.Drawing.Color.White;
            this.LogDescriptionTextBox.Location = new System.Drawing.Point(326, 40);
            this.LogDescriptionTextBox.Name = "LogDescriptionTextBox";
            this.LogDescriptionTextBox.Size = new System.Drawing.Size(323, 78);
            this.LogDescriptionTextBox.TabIndex = 54;
            // 
            // boltLogCollectionComboBox
            // 
            this.boltLogCollectionComboBox.DataSource = this.boltLogCollectionBindingSource;
            this.boltLogCollectionComboBox.DisplayMember = "LogFileName";
            this.boltLogCollectionComboBox.FormattingEnabled = true;
            this.boltLogCollectionComboBox.Location = new System.Drawing.Point(326, 8);
            this.boltLogCollectionComboBox.Margin = new System.Windows.Forms.Padding(8);
            this.boltLogCollectionComboBox.Name = "boltLogCollectionComboBox";
            this.boltLogCollectionComboBox.Size = new System.Drawing.Size(323, 21);
            this.boltLogCollectionComboBox.TabIndex = 49;
            this.boltLogCollectionComboBox.ValueMember = "LogFileName";
            this.boltLogCollectionComboBox.SelectedIndexChanged += new System.EventHandler(this.boltLogCollectionComboBox_SelectedIndexChanged);
            // 
            // boltLogCollectionBindingSource
            // 
            this.boltLogCollectionBindingSource.DataMember = "BoltLogCollection";
            this.boltLogCollectionBindingSource.DataSource = this.jalreVelDataSet;
            // 
            // toolTableComboBox
            // 
            this.toolTableComboBox.DataSource = this.toolTableBindingSource;
            this.toolTableComboBox.DisplayMember = "Description";
            this.toolTableComboBox.FormattingEnabled = true;
            this.toolTableComboBox.Location = new System.Drawing.Point(10, 8);
            this.toolTableComboBox.Margin = new System.Windows.Forms.Padding(8);
            this.toolTableComboBox.Name = "toolTableComboBox";
            this.toolTableComboBox.Size = new System.Drawing.Size(300, 21);
            this.toolTableComboBox.TabIndex = 48;
            this.toolTableComboBox.ValueMember = "Description";
            this.toolTableComboBox.SelectedIndexChanged += new System.EventHandler(this.toolTableComboBox_SelectedIndexChanged);
            // 
            // LogUpdateButton
            // 
            this.LogUpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LogUpdateButton.BackColor = System.Drawing.Color.Transparent;
            this.LogUpdateButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.LogUpdateButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.LogUpdateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LogUpdateButton.ForeColor = System.Drawing.Color.White;
            this.LogUpdateButton.Location = new System.Drawing.Point(118, 23);
            this.LogUpdateButton.Name = "LogUpdateButton";
            this.LogUpdateButton.Size = new System.Drawing.Size(159, 32);
            this.LogUpdateButton.TabIndex = 36;
            this.LogUpdateButton.Text = "Download Logs to Database";
            this.LogUpdateButton.UseVisualStyleBackColor = false;
            this.LogUpdateButton.Click += new System.EventHandler(this.LogUpdateButton_Click);
            // 
            // StopButton
            // 
            this.StopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StopButton.BackColor = System.Drawing.Color.Transparent;
            this.StopButton.Enabled = false;
            this.StopButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.StopButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.StopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StopButton.ForeColor = System.Drawing.Color.White;
            this.StopButton.Location = new System.Drawing.Point(283, 23);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(84, 32);
            this.StopButton.TabIndex = 37;
            this.StopButton.Text = "Cancel";
            this.StopButton.UseVisualStyleBackColor = false;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // FileMenu
            // 
            this.FileMenu.AutoSize = false;
            this.FileMenu.BackColor = System.Drawing.Color.Transparent;
            this.FileMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.FileMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.jalreVelToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.FileMenu.Location = new System.Drawing.Point(0, 0);
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(1383, 24);
            this.FileMenu.TabIndex = 7;
            this.FileMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadFilesToolStripMenuItem,
            this.downloadFilesToPCToolStripMenuItem,
            this.toolStripSeparator3,
            this.printToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownClosed += new System.EventHandler(this.ToolStripMenuItem_DropDownClosing);
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ToolStripMenuItem_DropDownOpening);
            // 
            // uploadFilesToolStripMenuItem
            // 
            this.uploadFilesToolStripMenuItem.Name = "uploadFilesToolStripMenuItem";
            this.uploadFilesToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.uploadFilesToolStripMenuItem.Text = "Upload &Files to JALREVEL";
            this.uploadFilesToolStripMenuItem.Click += new System.EventHandler(this.uploadFilesToolStripMenuItem_Click);
            // 
            // downloadFilesToPCToolStripMenuItem
            // 
            this.downloadFilesToPCToolStripMenuItem.Name = "downloadFilesToPCToolStripMenuItem";
            this.downloadFilesToPCToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.downloadFilesToPCToolStripMenuItem.Text = "Download Files To PC";
            this.downloadFilesToPCToolStripMenuItem.Click += new System.EventHandler(this.downloadFilesToPCToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.exportToolStripMenuItem.Text = "&Export DataLog";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(175, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadLogsToDatabasetoolStripMenuItem,
            this.closeLogToolStripMenuItem,
            this.CloseAllLogsMenuItem,
            this.toolStripSeparator1,
            this.setRTCToolStripMenuItem,
            this.toolStripSeparator2,
            this.editApplicationsToolStripMenuItem,
            this.toolStripSeparator4,
            this.ClearDeviceCacheToolStripMenuItem});
            this.optionsToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionsToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.DropDownClosed += new System.EventHandler(this.ToolStripMenuItem_DropDownClosing);
            this.optionsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ToolStripMenuItem_DropDownOpening);
            // 
            // downloadLogsToDatabasetoolStripMenuItem
            // 
            this.downloadLogsToDatabasetoolStripMenuItem.Name = "downloadLogsToDatabasetoolStripMenuItem";
            this.downloadLogsToDatabasetoolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.downloadLogsToDatabasetoolStripMenuItem.Text = "Download Logs to Database";
            this.downloadLogsToDatabasetoolStripMenuItem.Click += new System.EventHandler(this.LogUpdateButton_Click);
            // 
            // closeLogToolStripMenuItem
            // 
            this.closeLogToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.closeLogToolStripMenuItem.Name = "closeLogToolStripMenuItem";
            this.closeLogToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.closeLogToolStripMenuItem.Text = "&Close Log";
            this.closeLogToolStripMenuItem.Click += new System.EventHandler(this.closeLogToolStripMenuItem_Click);
            // 
            // CloseAllLogsMenuItem
            // 
            this.CloseAllLogsMenuItem.Name = "CloseAllLogsMenuItem";
            this.CloseAllLogsMenuItem.Size = new System.Drawing.Size(208, 22);
            this.CloseAllLogsMenuItem.Text = "Close All &Logs";
            this.CloseAllLogsMenuItem.Click += new System.EventHandler(this.CloseAllLogs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            // 
            // setRTCToolStripMenuItem
            // 
            this.setRTCToolStripMenuItem.Name = "setRTCToolStripMenuItem";
            this.setRTCToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.setRTCToolStripMenuItem.Text = "Set &RTC";
            this.setRTCToolStripMenuItem.Click += new System.EventHandler(this.setRTCToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // editApplicationsToolStripMenuItem
            // 
            this.editApplicationsToolStripMenuItem.Name = "editApplicationsToolStripMenuItem";
            this.editApplicationsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.editApplicationsToolStripMenuItem.Text = "Edit &Applications...";
            this.editApplicationsToolStripMenuItem.Click += new System.EventHandler(this.editApplicationsToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
            // 
            // ClearDeviceCacheToolStripMenuItem
            // 
            this.ClearDeviceCacheToolStripMenuItem.Name = "ClearDeviceCacheToolStripMenuItem";
            this.ClearDeviceCacheToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.ClearDeviceCacheToolStripMenuItem.Text = "Clear Device Cache";
            this.ClearDeviceCacheToolStripMenuItem.Click += new System.EventHandler(this.ClearDeviceCacheToolStripMenuItem_click);
            // 
            // jalreVelToolStripMenuItem
            // 
            this.jalreVelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sepJalreVelScan,
            this.scanAllDevicesToolStripMenuItem,
            this.sepJALREVELManual,
            this.selectJALREVELManuallyToolStripMenuItem,
            this.sepGraphs,
            this.torqueGraphsToolStripMenuItem});
            this.jalreVelToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.jalreVelToolStripMenuItem.Name = "jalreVelToolStripMenuItem";
            this.jalreVelToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.jalreVelToolStripMenuItem.Text = "&JALREVEL";
            this.jalreVelToolStripMenuItem.DropDownClosed += new System.EventHandler(this.ToolStripMenuItem_DropDownClosing);
            this.jalreVelToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ToolStripMenuItem_DropDownOpening);
            // 
            // sepJalreVelScan
            // 
            this.sepJalreVelScan.Name = "sepJalreVelScan";
            this.sepJalreVelScan.Size = new System.Drawing.Size(186, 6);
            // 
            // scanAllDevicesToolStripMenuItem
            // 
            this.scanAllDevicesToolStripMenuItem.Name = "scanAllDevicesToolStripMenuItem";
            this.scanAllDevicesToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.scanAllDevicesToolStripMenuItem.Text = "&Scan for more ERADs";
            this.scanAllDevicesToolStripMenuItem.Click += new System.EventHandler(this.scanAllDevicesToolStripMenuItem_Click);
            // 
            // sepJALREVELManual
            // 
            this.sepJALREVELManual.Name = "sepJALREVELManual";
            this.sepJALREVELManual.Size = new System.Drawing.Size(186, 6);
            // 
            // selectJALREVELManuallyToolStripMenuItem
            // 
            this.selectJALREVELManuallyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comPortToolStripMenuItem,
            this.tcpIpToolStripMenuItem});
            this.selectJALREVELManuallyToolStripMenuItem.Name = "selectJALREVELManuallyToolStripMenuItem";
            this.selectJALREVELManuallyToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.selectJALREVELManuallyToolStripMenuItem.Text = "Select JALREVEL Manually";
            // 
            // comPortToolStripMenuItem
            // 
            this.comPortToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.comPortToolStripMenuItem.Name = "comPortToolStripMenuItem";
            this.comPortToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.comPortToolStripMenuItem.Text = "Com &Port";
            this.comPortToolStripMenuItem.DropDownOpening += new System.EventHandler(this.comPortToolStripMenuItem_DropDownOpening);
            // 
            // tcpIpToolStripMenuItem
            // 
            this.tcpIpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbIPAddr});
            this.tcpIpToolStripMenuItem.Name = "tcpIpToolStripMenuItem";
            this.tcpIpToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.tcpIpToolStripMenuItem.Text = "&TcpIp";
            this.tcpIpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.tcpIpPortToolStripMenuItem_DropDownOpening);
            // 
            // tbIPAddr
            // 
            this.tbIPAddr.Name = "tbIPAddr";
            this.tbIPAddr.Size = new System.Drawing.Size(100, 23);
            this.tbIPAddr.Text = "Enter IP Address";
            this.tbIPAddr.ToolTipText = "Enter IP Address";
            this.tbIPAddr.Leave += new System.EventHandler(this.tbIPAddr_Click);
            this.tbIPAddr.DoubleClick += new System.EventHandler(this.tbIPAddr_dblClick);
            this.tbIPAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIPAddr_KeyPress);
            this.tbIPAddr.Click += new System.EventHandler(this.tbIPAddr_Click);
            // 
            // sepGraphs
            // 
            this.sepGraphs.Name = "sepGraphs";
            this.sepGraphs.Size = new System.Drawing.Size(186, 6);
            this.sepGraphs.Visible = false;
            // 
            // torqueGraphsToolStripMenuItem
            // 
            this.torqueGraphsToolStripMenuItem.Name = "torqueGraphsToolStripMenuItem";
            this.torqueGraphsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.torqueGraphsToolStripMenuItem.Text = "&Torque Graphs...";
            this.torqueGraphsToolStripMenuItem.Visible = false;
            this.torqueGraphsToolStripMenuItem.Click += new System.EventHandler(this.torqueGraphsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.manualToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpToolStripMenuItem.DropDownClosed += new System.EventHandler(this.ToolStripMenuItem_DropDownClosing);
            this.helpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ToolStripMenuItem_DropDownOpening);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.manualToolStripMenuItem.Text = "&Manual...";
            this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // DataLoggerStatusBar
            // 
            this.DataLoggerStatusBar.AutoSize = false;
            this.DataLoggerStatusBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.DataLoggerStatusBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DataLoggerStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataLoggerStatusLabel,
            this.DataLoggerProgressBar});
            this.DataLoggerStatusBar.Location = new System.Drawing.Point(0, 0);
            this.DataLoggerStatusBar.Name = "DataLoggerStatusBar";
            this.DataLoggerStatusBar.Size = new System.Drawing.Size(1383, 26);
            this.DataLoggerStatusBar.SizingGrip = false;
            this.DataLoggerStatusBar.TabIndex = 6;
            // 
            // DataLoggerStatusLabel
            // 
            this.DataLoggerStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.DataLoggerStatusLabel.ForeColor = System.Drawing.Color.White;
            this.DataLoggerStatusLabel.Name = "DataLoggerStatusLabel";
            this.DataLoggerStatusLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.DataLoggerStatusLabel.Size = new System.Drawing.Size(1368, 21);
            this.DataLoggerStatusLabel.Spring = true;
            this.DataLoggerStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DataLoggerProgressBar
            // 
            this.DataLoggerProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DataLoggerProgressBar.BackColor = System.Drawing.Color.Black;
            this.DataLoggerProgressBar.ForeColor = System.Drawing.Color.Red;
            this.DataLoggerProgressBar.Name = "DataLoggerProgressBar";
            this.DataLoggerProgressBar.Size = new System.Drawing.Size(200, 20);
            this.DataLoggerProgressBar.Visible = false;
            // 
            // lblConnected
            // 
            this.lblConnected.BackColor = System.Drawing.Color.Transparent;
            this.lblConnected.ForeColor = System.Drawing.Color.White;
            this.lblConnected.Location = new System.Drawing.Point(607, 1);
            this.lblConnected.Name = "lblConnected";
            this.lblConnected.Size = new System.Drawing.Size(377, 23);
            this.lblConnected.TabIndex = 8;
            this.lblConnected.Text = "Not Connected";
            this.lblConnected.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // boltLogCollectionTableAdapter
            // 
            this.boltLogCollectionTableAdapter.ClearBeforeFill = true;
            // 
            // torque_ResultTableAdapter
            // 
            this.torque_ResultTableAdapter.ClearBeforeFill = true;
            // 
            // toolTableTableAdapter
            // 
            this.toolTableTableAdapter.ClearBeforeFill = true;
            // 
            // tableAdapterManager
            // 
            this.tableAdapterManager.BackupDataSetBeforeUpdate = false;
            this.tableAdapterManager.BoltLogCollectionTableAdapter = this.boltLogCollectionTableAdapter;
            this.tableAdapterManager.BoltLogsTableAdapter = null;
            this.tableAdapterManager.ResultStringsTableAdapter = null;
            this.tableAdapterManager.SetValuesTableAdapter = null;
            this.tableAdapterManager.ToolTableTableAdapter = this.toolTableTableAdapter;
            this.tableAdapterManager.UnitStringsTableAdapter = null;
            this.tableAdapterManager.UpdateOrder = HMI_DataLogger.Database.JalreVelDataSetTableAdapters.TableAdapterManager.UpdateOrderOption.InsertUpdateDelete;
            // 
            // DataLogger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1389, 722);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "DataLogger";
            this.Load += new System.EventHandler(this.DataLogger_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataLogger_FormClosing);
            this.Resize += new System.EventHandler(this.DataLogger_Resize);
            this.HeadingPanel.ResumeLayout(false);
            this.HeadingPanel.PerformLayout();
            this.MainPanel.ResumeLayout(false);
            this.MenuStripPanel.ResumeLayout(false);
            this.StatusStripPanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.ExitButtonPanel.ResumeLayout(false);
            this.DataGridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogDataView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.torque_ResultBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalreVelDataSet)).EndInit();
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boltLogCollectionBindingSource)).EndInit();
            this.FileMenu.ResumeLayout(false);
            this.FileMenu.PerformLayout();
            this.DataLoggerStatusBar.ResumeLayout(false);
            this.DataLoggerStatusBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Handles updating the Status Screen
        /// </summary>
        private System.Windows.Forms.Timer StatusUpdateTimer;
        private Database.JalreVelDataSet jalreVelDataSet;
        private System.Windows.Forms.BindingSource toolTableBindingSource;
        private Database.JalreVelDataSetTableAdapters.BoltLogCollectionTableAdapter boltLogCollectionTableAdapter;
        private System.Windows.Forms.BindingSource boltLogCollectionBindingSource;
        private Database.JalreVelDataSetTableAdapters.Torque_ResultTableAdapter torque_ResultTableAdapter;
        private System.Windows.Forms.BindingSource torque_ResultBindingSource;
        private System.Windows.Forms.OpenFileDialog UploadFilesDialog;
        private HMI_DataLogger.Database.JalreVelDataSetTableAdapters.ToolTableTableAdapter toolTableTableAdapter;
        private HMI_DataLogger.Database.JalreVelDataSetTableAdapters.TableAdapterManager tableAdapterManager;

        #region Controls
        private System.Windows.Forms.Button LogUpdateButton;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Panel InfoPanel;
        private System.Windows.Forms.Label descriptionLabel2;
        private System.Windows.Forms.ComboBox boltLogCollectionComboBox;
        private System.Windows.Forms.ComboBox toolTableComboBox;
        private System.Windows.Forms.Panel DataGridPanel;
        private System.Windows.Forms.DataGridView LogDataView;
        private System.Windows.Forms.MenuStrip FileMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setRTCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.StatusStrip DataLoggerStatusBar;
        private System.Windows.Forms.ToolStripStatusLabel DataLoggerStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar DataLoggerProgressBar;
        private System.Windows.Forms.Label serialNumberLabel2;
        private System.Windows.Forms.Label LogDescriptionTextBox;
        private System.Windows.Forms.Label BatchCompleteLabel;
        private System.Windows.Forms.ToolStripMenuItem editApplicationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseAllLogsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem jalreVelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator sepJalreVelScan;
        private System.Windows.Forms.ToolStripMenuItem scanAllDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator sepJALREVELManual;
        private System.Windows.Forms.ToolStripMenuItem selectJALREVELManuallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tcpIpToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox tbIPAddr;
        private System.Windows.Forms.ToolStripMenuItem comPortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.Label lblConnected;
        private System.Windows.Forms.ToolStripSeparator sepGraphs;
        private System.Windows.Forms.ToolStripMenuItem torqueGraphsToolStripMenuItem;
        #endregion


        #region Window Setup
        private JALREVELThreadedWrapper JalreVelDataRetriever;
        #endregion
        private System.Windows.Forms.ToolStripMenuItem downloadFilesToPCToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem downloadLogsToDatabasetoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem ClearDeviceCacheToolStripMenuItem;
    private System.Windows.Forms.DataGridViewTextBoxColumn Record;
    private System.Windows.Forms.DataGridViewTextBoxColumn Timestamp;
    private System.Windows.Forms.DataGridViewTextBoxColumn boltNum;
    private System.Windows.Forms.DataGridViewTextBoxColumn resultDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn SetTorque;
    private System.Windows.Forms.DataGridViewTextBoxColumn ActualTorque;
    private System.Windows.Forms.DataGridViewTextBoxColumn MotorTorque;
    private System.Windows.Forms.DataGridViewTextBoxColumn unitsDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn SetAngle;
    private System.Windows.Forms.DataGridViewTextBoxColumn ActualAngle;
    private System.Windows.Forms.DataGridViewTextBoxColumn ActualAngleTorque;
    private System.Windows.Forms.DataGridViewTextBoxColumn Worker;
    private System.Windows.Forms.DataGridViewTextBoxColumn HandleSerialNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn PullDuration;
    private System.Windows.Forms.DataGridViewTextBoxColumn TorqueSource;
    private System.Windows.Forms.DataGridViewTextBoxColumn X2;
    private System.Windows.Forms.DataGridViewTextBoxColumn X3;



    }
}
