/*
 * Shows an about dialog built from the application's product name and version plus two lines
 * supplied by the caller. The OK button is both the accept button and returns DialogResult.OK, so
 * Enter or a click closes the dialog when it is shown modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolroVia
{
	/// <summary>
	/// Shows the program's name and version with the company details and one extra line.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		#region Members
		private System.Windows.Forms.Label ProductLabel;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Label CompanyLabel;
		private System.Windows.Forms.Label ExtraLabel;
		private System.Windows.Forms.Button OKButton;
		#endregion

		public AboutBox( string companyInfo, string extraInfo )
		{
			InitializeComponent();

			this.Text = "About " + Application.ProductName;
			ProductLabel.Text = Application.ProductName;
			VersionLabel.Text = "Version " + Application.ProductVersion;
			CompanyLabel.Text = companyInfo;
			ExtraLabel.Text = extraInfo;
		}

		#region Designer code
		private void InitializeComponent()
		{
			this.ProductLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.CompanyLabel = new System.Windows.Forms.Label();
			this.ExtraLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ProductLabel
			// 
			this.ProductLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ProductLabel.Location = new System.Drawing.Point(12, 12);
			this.ProductLabel.Name = "ProductLabel";
			this.ProductLabel.Size = new System.Drawing.Size(356, 24);
			this.ProductLabel.TabIndex = 0;
			// 
			// VersionLabel
			// 
			this.VersionLabel.Location = new System.Drawing.Point(12, 40);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(356, 20);
			this.VersionLabel.TabIndex = 1;
			// 
			// CompanyLabel
			// 
			this.CompanyLabel.Location = new System.Drawing.Point(12, 64);
			this.CompanyLabel.Name = "CompanyLabel";
			this.CompanyLabel.Size = new System.Drawing.Size(356, 100);
			this.CompanyLabel.TabIndex = 2;
			// 
			// ExtraLabel
			// 
			this.ExtraLabel.Location = new System.Drawing.Point(12, 168);
			this.ExtraLabel.Name = "ExtraLabel";
			this.ExtraLabel.Size = new System.Drawing.Size(356, 20);
			this.ExtraLabel.TabIndex = 3;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OKButton.Location = new System.Drawing.Point(293, 196);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 25);
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.OKButton;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(380, 233);
			this.Controls.Add(this.ProductLabel);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.CompanyLabel);
			this.Controls.Add(this.ExtraLabel);
			this.Controls.Add(this.OKButton);
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
