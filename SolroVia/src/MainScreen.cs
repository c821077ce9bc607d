/*
 * Lays out a borderless black window whose controls are protected, so derived screens can fill the
 * menu, main and status panels. The constructor sets the heading and the window text and hides the
 * maximize and minimize buttons when asked. The caption close button and the exit button both go
 * through Exit, and the anchors let only the main panel grow in height when the window is resized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolroVia
{
	/// <summary>
	/// Borderless main window: a heading with the title and caption buttons, a menu strip
	/// panel, the main panel, a bottom panel with the exit button, and a status strip panel.
	/// </summary>
	public class MainScreen : System.Windows.Forms.Form
	{
		#region Members
		protected System.Windows.Forms.Panel HeadingPanel;
		protected System.Windows.Forms.Label TitleLabel;
		protected System.Windows.Forms.Button CloseButton;
		protected System.Windows.Forms.Button MaximizeButton;
		protected System.Windows.Forms.Button MinimizeButton;
		protected System.Windows.Forms.Panel MenuStripPanel;
		protected System.Windows.Forms.Panel MainPanel;
		protected System.Windows.Forms.Panel BottomPanel;
		protected System.Windows.Forms.Panel ExitButtonPanel;
		protected System.Windows.Forms.Button ExitButton;
		protected System.Windows.Forms.Panel StatusStripPanel;
		#endregion

		public MainScreen( string title, string text, bool maximizeBox, bool minimizeBox )
		{
			InitializeComponent();

			TitleLabel.Text = title;
			// A borderless form draws no caption, so TitleLabel carries the visible heading while
			// Text names the window elsewhere.
			Text = text;
			MaximizeButton.Visible = maximizeBox;
			MinimizeButton.Visible = minimizeBox;
		}

		#region Public Methods
		/// <summary>
		/// Closes the window, which ends the program when it is the main window. Close does
		/// nothing while the window is already closing, so a FormClosing handler may call this.
		/// </summary>
		public void Exit()
		{
			Close();
		}
		#endregion

		#region Event Handlers
		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			Exit();
		}

		private void MaximizeButton_Click(object sender, System.EventArgs e)
		{
			// Toggles between maximized and normal; a minimized window goes straight to maximized.
			WindowState = ( WindowState == FormWindowState.Maximized ) ? FormWindowState.Normal : FormWindowState.Maximized;
		}

		private void MinimizeButton_Click(object sender, System.EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}
		#endregion

		#region Designer code
		private void InitializeComponent()
		{
			this.HeadingPanel = new System.Windows.Forms.Panel();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.CloseButton = new System.Windows.Forms.Button();
			this.MaximizeButton = new System.Windows.Forms.Button();
			this.MinimizeButton = new System.Windows.Forms.Button();
			this.MenuStripPanel = new System.Windows.Forms.Panel();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.ExitButtonPanel = new System.Windows.Forms.Panel();
			this.ExitButton = new System.Windows.Forms.Button();
			this.StatusStripPanel = new System.Windows.Forms.Panel();
			this.HeadingPanel.SuspendLayout();
			this.BottomPanel.SuspendLayout();
			this.ExitButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeadingPanel
			// 
			this.HeadingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.HeadingPanel.Controls.Add(this.TitleLabel);
			this.HeadingPanel.Controls.Add(this.CloseButton);
			this.HeadingPanel.Controls.Add(this.MaximizeButton);
			this.HeadingPanel.Controls.Add(this.MinimizeButton);
			this.HeadingPanel.Location = new System.Drawing.Point(3, 3);
			this.HeadingPanel.Name = "HeadingPanel";
			this.HeadingPanel.Size = new System.Drawing.Size(1383, 134);
			this.HeadingPanel.TabIndex = 0;
			// 
			// TitleLabel
			// 
			this.TitleLabel.AutoSize = true;
			this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
			this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TitleLabel.ForeColor = System.Drawing.Color.White;
			this.TitleLabel.Location = new System.Drawing.Point(10, 10);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.TabIndex = 0;
			// 
			// CloseButton
			// 
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CloseButton.ForeColor = System.Drawing.Color.White;
			this.CloseButton.Location = new System.Drawing.Point(1341, 3);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(20, 20);
			this.CloseButton.TabIndex = 3;
			this.CloseButton.Text = "X";
			this.CloseButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// MaximizeButton
			// 
			this.MaximizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MaximizeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeButton.ForeColor = System.Drawing.Color.White;
			this.MaximizeButton.Location = new System.Drawing.Point(1319, 3);
			this.MaximizeButton.Name = "MaximizeButton";
			this.MaximizeButton.Size = new System.Drawing.Size(20, 20);
			this.MaximizeButton.TabIndex = 2;
			this.MaximizeButton.Text = "[]";
			this.MaximizeButton.Click += new System.EventHandler(this.MaximizeButton_Click);
			// 
			// MinimizeButton
			// 
			this.MinimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MinimizeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeButton.ForeColor = System.Drawing.Color.White;
			this.MinimizeButton.Location = new System.Drawing.Point(1297, 3);
			this.MinimizeButton.Name = "MinimizeButton";
			this.MinimizeButton.Size = new System.Drawing.Size(20, 20);
			this.MinimizeButton.TabIndex = 1;
			this.MinimizeButton.Text = "_";
			this.MinimizeButton.Click += new System.EventHandler(this.MinimizeButton_Click);
			// 
			// MenuStripPanel
			// 
			this.MenuStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.MenuStripPanel.Location = new System.Drawing.Point(3, 137);
			this.MenuStripPanel.Name = "MenuStripPanel";
			this.MenuStripPanel.Size = new System.Drawing.Size(1383, 24);
			this.MenuStripPanel.TabIndex = 1;
			// 
			// MainPanel
			// 
			this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.MainPanel.Location = new System.Drawing.Point(3, 161);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(1383, 464);
			this.MainPanel.TabIndex = 2;
			// 
			// BottomPanel
			// 
			this.BottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BottomPanel.Controls.Add(this.ExitButtonPanel);
			this.BottomPanel.Location = new System.Drawing.Point(3, 625);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(1383, 68);
			this.BottomPanel.TabIndex = 3;
			// 
			// ExitButtonPanel
			// 
			this.ExitButtonPanel.Controls.Add(this.ExitButton);
			this.ExitButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ExitButtonPanel.Location = new System.Drawing.Point(901, 0);
			this.ExitButtonPanel.Name = "ExitButtonPanel";
			this.ExitButtonPanel.Size = new System.Drawing.Size(482, 68);
			this.ExitButtonPanel.TabIndex = 0;
			// 
			// ExitButton
			// 
			this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ExitButton.BackColor = System.Drawing.Color.Transparent;
			this.ExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ExitButton.ForeColor = System.Drawing.Color.White;
			this.ExitButton.Location = new System.Drawing.Point(373, 23);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(84, 32);
			this.ExitButton.TabIndex = 0;
			this.ExitButton.Text = "Exit";
			this.ExitButton.UseVisualStyleBackColor = false;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// StatusStripPanel
			// 
			this.StatusStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.StatusStripPanel.Location = new System.Drawing.Point(3, 693);
			this.StatusStripPanel.Name = "StatusStripPanel";
			this.StatusStripPanel.Size = new System.Drawing.Size(1383, 26);
			this.StatusStripPanel.TabIndex = 4;
			// 
			// MainScreen
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(1389, 722);
			this.Controls.Add(this.HeadingPanel);
			this.Controls.Add(this.MenuStripPanel);
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.BottomPanel);
			this.Controls.Add(this.StatusStripPanel);
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MainScreen";
			this.HeadingPanel.ResumeLayout(false);
			this.HeadingPanel.PerformLayout();
			this.BottomPanel.ResumeLayout(false);
			this.ExitButtonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
