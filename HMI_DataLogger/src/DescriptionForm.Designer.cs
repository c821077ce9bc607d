namespace HMI_DataLogger {
  partial class DescriptionForm {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label PurposeLabel;
    private System.Windows.Forms.Button MyOKButton;
    private System.Windows.Forms.TextBox DescriptionTextBox;
    private System.Windows.Forms.Button MyCancelButton;
    private System.Windows.Forms.Label DescriptionLabel;
    private System.Windows.Forms.Button SkipButton;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.MyCancelButton = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.PurposeLabel = new System.Windows.Forms.Label();
      this.MyOKButton = new System.Windows.Forms.Button();
      this.DescriptionTextBox = new System.Windows.Forms.TextBox();
      this.DescriptionLabel = new System.Windows.Forms.Label();
      this.SkipButton = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // MyCancelButton
      // 
      this.MyCancelButton.BackColor = System.Drawing.Color.Transparent;
      this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.MyCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
      this.MyCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
      this.MyCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.MyCancelButton.ForeColor = System.Drawing.Color.White;
      this.MyCancelButton.Location = new System.Drawing.Point(353, 199);
      this.MyCancelButton.Name = "MyCancelButton";
      this.MyCancelButton.Size = new System.Drawing.Size(75, 25);
      this.MyCancelButton.TabIndex = 2;
      this.MyCancelButton.Text = "Cancel";
      this.MyCancelButton.UseVisualStyleBackColor = false;
      // 
      // panel1
      // 
      this.panel1.BackgroundImage = global::HMI_DataLogger.Properties.Resources.DescriptionBG;
      this.panel1.Controls.Add(this.SkipButton);
      this.panel1.Controls.Add(this.PurposeLabel);
      this.panel1.Controls.Add(this.MyOKButton);
      this.panel1.Controls.Add(this.DescriptionTextBox);
      this.panel1.Controls.Add(this.MyCancelButton);
      this.panel1.Controls.Add(this.DescriptionLabel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(3, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(436, 233);
      this.panel1.TabIndex = 3;
      // 
      // PurposeLabel
      // 
      this.PurposeLabel.BackColor = System.Drawing.Color.Transparent;
      this.PurposeLabel.ForeColor = System.Drawing.Color.White;
      this.PurposeLabel.Location = new System.Drawing.Point(8, 6);
      this.PurposeLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
      this.PurposeLabel.Name = "PurposeLabel";
      this.PurposeLabel.Size = new System.Drawing.Size(420, 32);
      this.PurposeLabel.TabIndex = 1;
      this.PurposeLabel.Text = "Enter the purpose \r\nof the description here";
      this.PurposeLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PurposeLabel_MouseMove);
      this.PurposeLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PurposeLabel_MouseDown);
      this.PurposeLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PurposeLabel_MouseUp);
      // 
      // MyOKButton
      // 
      this.MyOKButton.BackColor = System.Drawing.Color.Transparent;
      this.MyOKButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
      this.MyOKButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
      this.MyOKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.MyOKButton.ForeColor = System.Drawing.Color.White;
      this.MyOKButton.Location = new System.Drawing.Point(272, 199);
      this.MyOKButton.Name = "MyOKButton";
      this.MyOKButton.Size = new System.Drawing.Size(75, 25);
      this.MyOKButton.TabIndex = 1;
      this.MyOKButton.Text = "OK";
      this.MyOKButton.UseVisualStyleBackColor = false;
      this.MyOKButton.Click += new System.EventHandler(this.MyOKButton_Click);
      // 
      // DescriptionTextBox
      // 
      this.DescriptionTextBox.BackColor = System.Drawing.Color.Black;
      this.DescriptionTextBox.ForeColor = System.Drawing.Color.White;
      this.DescriptionTextBox.Location = new System.Drawing.Point(8, 70);
      this.DescriptionTextBox.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
      this.DescriptionTextBox.MaxLength = 300;
      this.DescriptionTextBox.Multiline = true;
      this.DescriptionTextBox.Name = "DescriptionTextBox";
      this.DescriptionTextBox.Size = new System.Drawing.Size(420, 123);
      this.DescriptionTextBox.TabIndex = 0;
      // 
      // DescriptionLabel
      // 
      this.DescriptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.DescriptionLabel.ForeColor = System.Drawing.Color.White;
      this.DescriptionLabel.Location = new System.Drawing.Point(8, 38);
      this.DescriptionLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
      this.DescriptionLabel.Name = "DescriptionLabel";
      this.DescriptionLabel.Size = new System.Drawing.Size(420, 39);
      this.DescriptionLabel.TabIndex = 2;
      this.DescriptionLabel.Text = "Please enter a short description for XXXX.\r\nThe description you enter will be used to identify this XXXX at a later date.";
      // 
      // SkipButton
      // 
      this.SkipButton.BackColor = System.Drawing.Color.Transparent;
      this.SkipButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
      this.SkipButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
      this.SkipButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.SkipButton.ForeColor = System.Drawing.Color.White;
      this.SkipButton.Location = new System.Drawing.Point(191, 199);
      this.SkipButton.Name = "SkipButton";
      this.SkipButton.Size = new System.Drawing.Size(75, 25);
      this.SkipButton.TabIndex = 3;
      this.SkipButton.Text = "Skip All";
      this.SkipButton.UseVisualStyleBackColor = false;
      this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
      // 
      // DescriptionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Maroon;
      this.CancelButton = this.MyCancelButton;
      this.ClientSize = new System.Drawing.Size(442, 239);
      this.ControlBox = false;
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DescriptionForm";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Enter Description";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
