/*
 * A modal message dialog built on OptionWindow that stands in for MessageBox.Show. A static Show
 * overload creates a private instance and puts the message into the label. It then turns the
 * MessageBoxButtons value into bit flags, labels and shows up to three buttons, and centres the
 * visible ones on the panel before showing the form modally. Each button's click handler sets the
 * form's DialogResult from the value stored for its slot during setup, and that value is what Show
 * returns. The inherited OK and Cancel buttons are hidden and disabled and play no part.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolroVia
{
	/// <summary>
	/// Summary description for MsgBox.
	/// </summary>
	public class MsgBox : SolroVia.OptionWindow
	{
		#region Enums
		/// <summary>
		/// Each value is a distinct bit, so a set of buttons is built with | and tested with &amp;.
		/// </summary>
		[FlagsAttribute]
			private enum ButtonFlags
		{
			Yes = 1,
			OK = 2,
			No = 4,
			Cancel = 8,
			Abort = 16,
			Retry = 32,
			Ignore = 64
		}
		#endregion

		#region Constants
		/// <summary>
		/// Vertical position of every button inside OptionPanel, used by both the constructor and
		/// SetupButtonPositions. BUTTON_WIDTH matches the designer's 75-pixel button width.
		/// </summary>
		private const int BUTTON_Y_POS = 147;
		private const int BUTTON_SPACING = 6;
		private const int BUTTON_WIDTH = 75;
		#endregion

		#region Members
		/// <summary>
		/// Written by SetupButtonNames and read by the click handlers. A slot that is hidden keeps
		/// whatever value it had.
		/// </summary>
		System.Windows.Forms.DialogResult _leftButtonResult;
		System.Windows.Forms.DialogResult _middleButtonResult;
		System.Windows.Forms.DialogResult _rightButtonResult;

		System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.Button LeftButton;
		private System.Windows.Forms.Button RightButton;
		private System.Windows.Forms.Button MiddleButton;
		#endregion

		#region Private Methods
		/// <summary>
		/// Fills the three slots by priority: the left slot takes Yes, else OK, else Retry; the
		/// middle takes No; the right takes Cancel. Enabled also marks a slot as in use, and
		/// SetupButtonPositions reads it.
		/// </summary>
		private void SetupButtonNames( ButtonFlags flags )
		{
			// Left button gets Yes, OK or Retry
			if( (flags & ButtonFlags.Yes) == ButtonFlags.Yes )
			{
				LeftButton.Enabled = true;
				LeftButton.Visible = true;
				LeftButton.Text = "Yes";
				_leftButtonResult = DialogResult.Yes;
			}
			else if( (flags & ButtonFlags.OK) == ButtonFlags.OK )
			{
				LeftButton.Visible = true;
				LeftButton.Enabled = true;
				LeftButton.Text = "OK";
				_leftButtonResult = DialogResult.OK;
			}
			else if( (flags & ButtonFlags.Retry) == ButtonFlags.Retry )
			{
				LeftButton.Visible = true;
				LeftButton.Enabled = true;
				LeftButton.Text = "Retry";
				_leftButtonResult = DialogResult.Retry;
			}
			else
			{
				LeftButton.Visible = false;
				LeftButton.Enabled = false;
			}

			// Right button always gets Cancel
			if( (flags & ButtonFlags.Cancel) == ButtonFlags.Cancel )
			{
				RightButton.Visible = true;
				RightButton.Enabled = true;
				RightButton.Text = "Cancel";
				_rightButtonResult = DialogResult.Cancel;
				// Makes the Esc key act like the Cancel button.
				this.CancelButton = RightButton;
			}
			else
			{
				RightButton.Visible = false;
				RightButton.Enabled = false;
			}

			// Middle Button Always gets No
			if( (flags & ButtonFlags.No) == ButtonFlags.No )
			{
				MiddleButton.Visible = true;
				MiddleButton.Enabled = true;
				MiddleButton.Text = "No";
				_middleButtonResult = DialogResult.No;
			}
			else
			{
				MiddleButton.Visible = false;
				MiddleButton.Enabled = false;
			}

		}

		/// <summary>
		/// Must equal the number of buttons SetupButtonNames enables for the same value, or the row
		/// is centred off. For example, YesNoCancel gives 3.
		/// </summary>
		private int GetButtonCount( MessageBoxButtons buttons )
		{
			switch( buttons )
			{
				case MessageBoxButtons.OK:
					return 1;
				case MessageBoxButtons.OKCancel:
					return 2;
				case MessageBoxButtons.RetryCancel:
					return 2;
				case MessageBoxButtons.YesNo:
					return 2;
				case MessageBoxButtons.YesNoCancel:
					return 3;
				default:
					throw new ArgumentException( "GetButtonCount: Unknown button value - "+buttons );
			}
		}

		private void SetupButtonPositions( MessageBoxButtons buttons )
		{
			int buttonWidth = BUTTON_WIDTH;
			int panelWidth = OptionPanel.Width;

			int numButtons = GetButtonCount( buttons );
			// Centres the row on the panel. For a 376-pixel panel and 3 buttons: 188 - 225/2 = 188
			// - 112 = 76, then minus (2*6)/2 = 6 gives 70. The buttons land at 70, 151 and 232.
			// With 2 buttons the start is 188 - 75 - 3 = 110.
			int buttonLoc = ((panelWidth/2)-((numButtons*buttonWidth)/2));
			buttonLoc -= ((numButtons-1)*BUTTON_SPACING)/2;

			// Lays out only the enabled slots, from left to right, so for OKCancel the Cancel
			// button sits right beside OK with no gap.
			if( LeftButton.Enabled )
			{
				LeftButton.Location = new System.Drawing.Point( buttonLoc, BUTTON_Y_POS );
				buttonLoc += BUTTON_WIDTH+BUTTON_SPACING;
			}
			if( MiddleButton.Enabled )
			{
				MiddleButton.Location = new System.Drawing.Point( buttonLoc, BUTTON_Y_POS );
				buttonLoc += BUTTON_WIDTH+BUTTON_SPACING;
			}
			if( RightButton.Enabled )
			{
				RightButton.Location = new System.Drawing.Point( buttonLoc, BUTTON_Y_POS );
			}
		}

		private ButtonFlags GetButtonFlags( MessageBoxButtons buttons )
		{
			switch( buttons )
			{
				case MessageBoxButtons.OK:
					return ButtonFlags.OK;
				case MessageBoxButtons.OKCancel:
					return ButtonFlags.OK|ButtonFlags.Cancel;
				case MessageBoxButtons.RetryCancel:
					return ButtonFlags.Cancel|ButtonFlags.Retry;
				case MessageBoxButtons.YesNo:
					return ButtonFlags.Yes|ButtonFlags.No;
				case MessageBoxButtons.YesNoCancel:
					return ButtonFlags.Yes|ButtonFlags.No|ButtonFlags.Cancel;
				default:
					throw new ArgumentException( "GetButtonFlags: Unknown button value - "+buttons );
			}
		}

		private void SetupButtons( MessageBoxButtons buttons )
		{
			// Cleared first, so only a set that contains Cancel assigns a cancel button.
			this.CancelButton = null;
			ButtonFlags flags = GetButtonFlags( buttons );
			SetupButtonNames( flags );
			SetupButtonPositions( buttons );
		}
		#endregion

		#region Public Methods
		public static System.Windows.Forms.DialogResult Show( System.Windows.Forms.IWin32Window owner, string message, MessageBoxButtons buttons )
		{
			// The form is disposed when ShowDialog returns; the result is returned from inside the
			// using block.
			using( MsgBox prompt = new MsgBox() )
			{
				prompt.MessageLabel.Text = message;
				prompt.SetupButtons( buttons );

				// A null owner uses the parameterless ShowDialog.
				if( owner != null )
				{
					return prompt.ShowDialog( owner );
				}
				else
				{
					return prompt.ShowDialog();
				}
			}
		}
		public static System.Windows.Forms.DialogResult Show( string message, MessageBoxButtons buttons )
		{
			return MsgBox.Show( null, message, buttons );
		}
		public static System.Windows.Forms.DialogResult Show( System.Windows.Forms.IWin32Window owner, string message )
		{
			return MsgBox.Show( owner, message, MessageBoxButtons.OK );
		}
		public static System.Windows.Forms.DialogResult Show( string message )
		{
			return MsgBox.Show( null, message, MessageBoxButtons.OK );
		}
		#endregion

		/// <summary>
		/// Moves the buttons to BUTTON_Y_POS and enlarges the label after the designer setup. Show
		/// later replaces these X positions through SetupButtonPositions.
		/// </summary>
		private MsgBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MessageLabel.Size = new Size( 316, 120 );
			MiddleButton.Location = new System.Drawing.Point( 138, BUTTON_Y_POS );
			RightButton.Location = new System.Drawing.Point( 219, BUTTON_Y_POS );
			LeftButton.Location = new System.Drawing.Point( 57, BUTTON_Y_POS );
		}

		#region Event Handlers
		/// <summary>
		/// Setting DialogResult on a modal form closes it, and ShowDialog returns this value.
		/// </summary>
		private void LeftButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = _leftButtonResult;
		}

		private void MiddleButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = _middleButtonResult;
		}

		private void RightButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = _rightButtonResult;
		}

		/// <summary>
		/// Passes presses on the label, which covers much of the panel, to the inherited
		/// MouseDownEvent.
		/// </summary>
		private void MessageLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.MouseDownEvent( sender, e );
		}

		private void MessageLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.MouseUpEvent( sender, e );
		}
		#endregion

		#region Designer code
		/// <summary>
		/// The components container is disposed only on an explicit Dispose. The base call then
		/// disposes the rest of the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgBox));
			this.MessageLabel = new System.Windows.Forms.Label();
			this.RightButton = new System.Windows.Forms.Button();
			this.MiddleButton = new System.Windows.Forms.Button();
			this.LeftButton = new System.Windows.Forms.Button();
			this.OptionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// OptionPanel
			// 
			this.OptionPanel.Controls.Add(this.LeftButton);
			this.OptionPanel.Controls.Add(this.RightButton);
			this.OptionPanel.Controls.Add(this.MiddleButton);
			this.OptionPanel.Controls.Add(this.MessageLabel);
			this.OptionPanel.Location = new System.Drawing.Point(0, 0);
			this.OptionPanel.Size = new System.Drawing.Size(376, 185);
			this.OptionPanel.Controls.SetChildIndex(this.MessageLabel, 0);
			this.OptionPanel.Controls.SetChildIndex(this.MiddleButton, 0);
			this.OptionPanel.Controls.SetChildIndex(this.RightButton, 0);
			this.OptionPanel.Controls.SetChildIndex(this.LeftButton, 0);
			this.OptionPanel.Controls.SetChildIndex(this.MyCancelButton, 0);
			this.OptionPanel.Controls.SetChildIndex(this.MyOKButton, 0);
			// 
			// MyOKButton
			// 
			this.MyOKButton.Enabled = false;
			this.MyOKButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.MyOKButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
			this.MyOKButton.Location = new System.Drawing.Point(175, -17);
			this.MyOKButton.Text = "NOT USED";
			this.MyOKButton.Visible = false;
			// 
			// MyCancelButton
			// 
			this.MyCancelButton.Enabled = false;
			this.MyCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.MyCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
			this.MyCancelButton.Location = new System.Drawing.Point(-68, -17);
			this.MyCancelButton.Text = "NOT USED";
			this.MyCancelButton.Visible = false;
			// 
			// WindowTitlePanel
			// 
			this.WindowTitlePanel.Size = new System.Drawing.Size(376, 0);
			// 
			// MessageLabel
			// 
			this.MessageLabel.BackColor = System.Drawing.Color.Transparent;
			this.MessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MessageLabel.ForeColor = System.Drawing.Color.White;
			this.MessageLabel.Location = new System.Drawing.Point(27, 14);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(296, 80);
			this.MessageLabel.TabIndex = 41;
			this.MessageLabel.Text = "Message Goes Here";
			this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MessageLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MessageLabel_MouseDown);
			this.MessageLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MessageLabel_MouseUp);
			// 
			// RightButton
			// 
			this.RightButton.BackColor = System.Drawing.Color.Transparent;
			this.RightButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.RightButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
			this.RightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RightButton.ForeColor = System.Drawing.Color.White;
			this.RightButton.Location = new System.Drawing.Point(219, 87);
			this.RightButton.Name = "RightButton";
			this.RightButton.Size = new System.Drawing.Size(75, 25);
			this.RightButton.TabIndex = 42;
			this.RightButton.Text = "R";
			this.RightButton.UseVisualStyleBackColor = false;
			this.RightButton.Click += new System.EventHandler(this.RightButton_Click);
			// 
			// MiddleButton
			// 
			this.MiddleButton.BackColor = System.Drawing.Color.Transparent;
			this.MiddleButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.MiddleButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
			this.MiddleButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MiddleButton.ForeColor = System.Drawing.Color.White;
			this.MiddleButton.Location = new System.Drawing.Point(138, 87);
			this.MiddleButton.Name = "MiddleButton";
			this.MiddleButton.Size = new System.Drawing.Size(75, 25);
			this.MiddleButton.TabIndex = 40;
			this.MiddleButton.Text = "M";
			this.MiddleButton.UseVisualStyleBackColor = false;
			this.MiddleButton.Click += new System.EventHandler(this.MiddleButton_Click);
			// 
			// LeftButton
			// 
			this.LeftButton.BackColor = System.Drawing.Color.Transparent;
			this.LeftButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.LeftButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
			this.LeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LeftButton.ForeColor = System.Drawing.Color.White;
			this.LeftButton.Location = new System.Drawing.Point(57, 87);
			this.LeftButton.Name = "LeftButton";
			this.LeftButton.Size = new System.Drawing.Size(75, 25);
			this.LeftButton.TabIndex = 43;
			this.LeftButton.Text = "L";
			this.LeftButton.UseVisualStyleBackColor = false;
			this.LeftButton.Click += new System.EventHandler(this.LeftButton_Click);
			// 
			// MsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(376, 185);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MsgBox";
			this.Text = "Message";
			this.Title = "";
			this.OptionPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
