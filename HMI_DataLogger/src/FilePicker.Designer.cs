namespace HMI_DataLogger
{
    partial class FilePicker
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePicker));
            this.LBFilePicker = new System.Windows.Forms.ListBox();
            this.cbBrowse = new System.Windows.Forms.Button();
            this.tbDestinationFolder = new System.Windows.Forms.TextBox();
            this.tbInstructions = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.OptionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OptionPanel
            // 
            this.OptionPanel.Controls.Add(this.label2);
            this.OptionPanel.Controls.Add(this.label1);
            this.OptionPanel.Controls.Add(this.tbInstructions);
            this.OptionPanel.Controls.Add(this.tbDestinationFolder);
            this.OptionPanel.Controls.Add(this.cbBrowse);
            this.OptionPanel.Controls.Add(this.LBFilePicker);
            this.OptionPanel.Location = new System.Drawing.Point(0, 30);
            this.OptionPanel.Size = new System.Drawing.Size(300, 445);
            this.OptionPanel.Controls.SetChildIndex(this.MyCancelButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.MyOKButton, 0);
            this.OptionPanel.Controls.SetChildIndex(this.LBFilePicker, 0);
            this.OptionPanel.Controls.SetChildIndex(this.cbBrowse, 0);
            this.OptionPanel.Controls.SetChildIndex(this.tbDestinationFolder, 0);
            this.OptionPanel.Controls.SetChildIndex(this.tbInstructions, 0);
            this.OptionPanel.Controls.SetChildIndex(this.label1, 0);
            this.OptionPanel.Controls.SetChildIndex(this.label2, 0);
            // 
            // MyOKButton
            // 
            this.MyOKButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.MyOKButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.MyOKButton.Location = new System.Drawing.Point(36, 410);
            this.MyOKButton.Size = new System.Drawing.Size(140, 25);
            this.MyOKButton.Text = "Begin File Transfer to PC";
            this.MyOKButton.Click += new System.EventHandler(this.MyOKButton_Click_1);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.MyCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.MyCancelButton.Location = new System.Drawing.Point(182, 410);
            // 
            // WindowTitlePanel
            // 
            this.WindowTitlePanel.Size = new System.Drawing.Size(300, 30);
            // 
            // LBFilePicker
            // 
            this.LBFilePicker.FormattingEnabled = true;
            this.LBFilePicker.Location = new System.Drawing.Point(10, 208);
            this.LBFilePicker.Name = "LBFilePicker";
            this.LBFilePicker.Size = new System.Drawing.Size(279, 82);
            this.LBFilePicker.TabIndex = 8;
            this.LBFilePicker.SelectedIndexChanged += new System.EventHandler(this.LBFilePicker_SelectedIndexChanged);
            this.LBFilePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LBFilePicker_KeyDown);
            // 
            // cbBrowse
            // 
            this.cbBrowse.BackColor = System.Drawing.Color.Black;
            this.cbBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbBrowse.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.cbBrowse.Location = new System.Drawing.Point(10, 370);
            this.cbBrowse.Name = "cbBrowse";
            this.cbBrowse.Size = new System.Drawing.Size(281, 25);
            this.cbBrowse.TabIndex = 11;
            this.cbBrowse.Text = "Browse and Pick a Destination Folder in PC";
            this.cbBrowse.UseVisualStyleBackColor = false;
            this.cbBrowse.Click += new System.EventHandler(this.cbBrowse_Click);
            // 
            // tbDestinationFolder
            // 
            this.tbDestinationFolder.Location = new System.Drawing.Point(9, 323);
            this.tbDestinationFolder.Multiline = true;
            this.tbDestinationFolder.Name = "tbDestinationFolder";
            this.tbDestinationFolder.Size = new System.Drawing.Size(281, 29);
            this.tbDestinationFolder.TabIndex = 12;
            // 
            // tbInstructions
            // 
            this.tbInstructions.Location = new System.Drawing.Point(9, 15);
            this.tbInstructions.Multiline = true;
            this.tbInstructions.Name = "tbInstructions";
            this.tbInstructions.ReadOnly = true;
            this.tbInstructions.Size = new System.Drawing.Size(279, 155);
            this.tbInstructions.TabIndex = 13;
            this.tbInstructions.Text = resources.GetString("tbInstructions.Text");
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 188);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "File List";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 303);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Destination Folder on PC";
            // 
            // FilePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 475);
            this.Name = "FilePicker";
            this.Text = "File Picker and Destination Browser";
            this.Title = "File Transfer to PC";
            this.OptionPanel.ResumeLayout(false);
            this.OptionPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox LBFilePicker;
        private System.Windows.Forms.TextBox tbDestinationFolder;
        private System.Windows.Forms.Button cbBrowse;
        private System.Windows.Forms.TextBox tbInstructions;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
