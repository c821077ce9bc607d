using System;
using System.Drawing;
using System.Windows.Forms;

namespace HMI_DataLogger {
  public partial class DescriptionForm : Form {
    // Default Dialog Box Value
    private const string DescriptionText = "Please enter a short description (300 characters) for the {0}.\nThe description you enter will be used to identify this {1} at a later date.";
    private bool MovingWindow;
    private Point InitialCoords;

    // Return property to allow retrieving the data entered in the textbox.
    public string Description { get; set; }

    // Initialization method
    public DescriptionForm() {
      InitializeComponent();
    }

    // Method to show the description entry window with optional fields.
    public DialogResult ShowDialog(string objectName, string objectType, string descriptionPurpose) {
      return ShowDialog(objectName, objectType, descriptionPurpose, "", true, false);
    }

    // Method to show the description entry window with optional fields.
    public DialogResult ShowDialog(string objectName, string objectType, string descriptionPurpose, string existingDescription, bool fOptional) {
      return ShowDialog(objectName, objectType, descriptionPurpose, existingDescription, fOptional, false);
    }

    // Method to show the description entry window with optional fields.
    public DialogResult ShowDialog(string objectName, string objectType, string descriptionPurpose, string existingDescription, bool fOptional, bool fShowSkip) {
      // Clear movement indicator
      MovingWindow = false;
      // Set the default label values
      DescriptionLabel.Text = string.Format(DescriptionText, objectName, objectType);
      PurposeLabel.Text = descriptionPurpose;
      // Set the default description value.
      Description = existingDescription;
      DescriptionTextBox.Text = Description;
      // Caret starts at the end of any existing text.
      DescriptionTextBox.SelectionStart = DescriptionTextBox.Text.Length;
      DescriptionTextBox.SelectionLength = 0;
      DialogResult fResult;
      bool fDone = false;
      // Initialize the skip button
      if (!fShowSkip) {
        SkipButton.Visible = false;
      } else {
        SkipButton.Visible = true;
      }
      // Re-shows the same form until OK passes the check or a non-OK result is returned; the form
      // is only hidden between passes, so the typed text stays in the box.
      do {
        // Show the dialog box
        fResult = base.ShowDialog();
        // If the OK button was pressed
        if (fResult == DialogResult.OK) {
          // If the text box isn't empty OR it's an optional description box
          if ((DescriptionTextBox.Text.Length > 0) || fOptional) {
            // Get the description text entered.
            Description = DescriptionTextBox.Text;
            fDone = true;
          } else {
            // Otherwise, display an error message and continue to loop
            SolroVia.MsgBox.Show("You must enter a description", MessageBoxButtons.OK);
          }
        } else {
          // Cancel and Ignore leave Description at existingDescription, since only an accepted OK
          // copies the text back.
          fDone = true;
        }
      } while (!fDone);
      return fResult;
    }

    // OK button handler - Simply sets the result to OK.  The actual result will be calculated
    //    after the dialog box is removed and the user can't enter text anymore.
    private void MyOKButton_Click(object sender, EventArgs e) {
      // The designer gives this button no DialogResult, so it is set here to close the modal form.
      DialogResult = DialogResult.OK;
    }

    // Handle moving the window by dragging the title bar
    private void PurposeLabel_MouseDown(object sender, MouseEventArgs e) {
      InitialCoords = new Point(e.X, e.Y);
      MovingWindow = true;
    }

    // Handle moving the window by dragging the title bar
    private void PurposeLabel_MouseMove(object sender, MouseEventArgs e) {
      if (MovingWindow) {
        Point pt = Location;
        // New location is old location plus the mouse's shift from its grab point, both in label
        // coordinates. Grab at (10,5) and move to (15,8): the form moves by (5,3).
        pt.X -= InitialCoords.X;
        pt.Y -= InitialCoords.Y;
        pt.X += e.X;
        pt.Y += e.Y;
        Location = pt;
      }
    }

    private void PurposeLabel_MouseUp(object sender, MouseEventArgs e) {
      MovingWindow = false;
    }

    // Force no result to be returned
    private void SkipButton_Click(object sender, EventArgs e) {
      if (SolroVia.MsgBox.Show("Are you sure you wish to skip all description entry?", MessageBoxButtons.YesNo) == DialogResult.Yes) {
        // Ignore lets callers tell "skip all" apart from Cancel. Answering No leaves the dialog
        // open.
        DialogResult = DialogResult.Ignore;
      }
    }
  }
}
