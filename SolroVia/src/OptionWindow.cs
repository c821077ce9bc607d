/*
 * Gives a borderless dialog a maroon title strip that the user drags to move the window, plus OK
 * and Cancel buttons that set the dialog result. Derived dialogs can reach the panels and buttons,
 * and can hook other controls to MouseDownEvent and MouseUpEvent to make them drag handles too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolroVia
{
	/// <summary>
	/// Borderless dialog with a title strip and an option panel holding OK and Cancel buttons.
	/// </summary>
	public class OptionWindow : System.Windows.Forms.Form
	{
		#region Members
		private Point _dragStart;
		private System.Windows.Forms.Label TitleLabel;

		protected System.Windows.Forms.Panel WindowTitlePanel;
		protected System.Windows.Forms.Panel OptionPanel;
		protected System.Windows.Forms.Button MyOKButton;
		protected System.Windows.Forms.Button MyCancelButton;
		#endregion

		#region Properties
		/// <summary>
		/// Text shown in the title strip.
		/// </summary>
		public string Title
		{
			get { return TitleLabel.Text; }
			set { TitleLabel.Text = value; }
		}
		#endregion

		public OptionWindow()
		{
			InitializeComponent();
		}

		public OptionWindow( string title ) : this()
		{
			Title = title;
		}

		#region Event Handlers
		/// <summary>
		/// A press on a control starts dragging the window: until the button is released, the
		/// control's mouse moves shift the window by the movement since the press.
		/// </summary>
		protected void MouseDownEvent(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The press point is in the control's coordinates, and DragMove adds the pointer's
			// offset from it to the window location. For example, a press at (10,5) followed by a
			// move to (14,3) shifts the window by (4,-2).
			_dragStart = e.Location;
			((Control)sender).MouseMove += new MouseEventHandler(DragMove);
		}

		protected void MouseUpEvent(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			((Control)sender).MouseMove -= new MouseEventHandler(DragMove);
		}

		private void DragMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Location = new Point( this.Location.X + e.X - _dragStart.X, this.Location.Y + e.Y - _dragStart.Y );
		}
		#endregion

		#region Designer code
		private void InitializeComponent()
		{
			this.WindowTitlePanel = new System.Windows.Forms.Panel();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.OptionPanel = new System.Windows.Forms.Panel();
			this.MyOKButton = new System.Windows.Forms.Button();
			this.MyCancelButton = new System.Windows.Forms.Button();
			this.WindowTitlePanel.SuspendLayout();
			this.OptionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// WindowTitlePanel
			// 
			this.WindowTitlePanel.BackColor = System.Drawing.Color.Maroon;
			this.WindowTitlePanel.Controls.Add(this.TitleLabel);
			this.WindowTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.WindowTitlePanel.Name = "WindowTitlePanel";
			this.WindowTitlePanel.Size = new System.Drawing.Size(300, 30);
			this.WindowTitlePanel.TabIndex = 0;
			// 
			// TitleLabel
			// 
			this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TitleLabel.ForeColor = System.Drawing.Color.White;
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownEvent);
			this.TitleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpEvent);
			// 
			// OptionPanel
			// 
			this.OptionPanel.Controls.Add(this.MyOKButton);
			this.OptionPanel.Controls.Add(this.MyCancelButton);
			this.OptionPanel.Location = new System.Drawing.Point(0, 30);
			this.OptionPanel.Name = "OptionPanel";
			this.OptionPanel.Size = new System.Drawing.Size(300, 100);
			this.OptionPanel.TabIndex = 1;
			// 
			// MyOKButton
			// 
			this.MyOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.MyOKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MyOKButton.ForeColor = System.Drawing.Color.White;
			this.MyOKButton.Location = new System.Drawing.Point(138, 65);
			this.MyOKButton.Name = "MyOKButton";
			this.MyOKButton.Size = new System.Drawing.Size(75, 25);
			this.MyOKButton.TabIndex = 0;
			this.MyOKButton.Text = "OK";
			// 
			// MyCancelButton
			// 
			this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.MyCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MyCancelButton.ForeColor = System.Drawing.Color.White;
			this.MyCancelButton.Location = new System.Drawing.Point(219, 65);
			this.MyCancelButton.Name = "MyCancelButton";
			this.MyCancelButton.Size = new System.Drawing.Size(75, 25);
			this.MyCancelButton.TabIndex = 1;
			this.MyCancelButton.Text = "Cancel";
			// 
			// OptionWindow
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(300, 130);
			this.Controls.Add(this.OptionPanel);
			this.Controls.Add(this.WindowTitlePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "OptionWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowTitlePanel.ResumeLayout(false);
			this.OptionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
