/*
 * Lets the user pick one file from a supplied list and a destination folder on the PC. The folder
 * box starts with the given directory, or the user's desktop if that directory does not exist.
 * Clicking OK copies the selected file name and the folder box text into the public Filename and
 * DestinationFolder fields for the caller to read.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using SolroVia;

namespace HMI_DataLogger
{
    public partial class FilePicker : OptionWindow 
    {
        /// <summary>
        /// Holds the starting folder until OK is clicked, then the folder box text.
        /// </summary>
        public string DestinationFolder;
        public string Filename;
        public FilePicker(System.Collections.Specialized.StringCollection files, string destinationDirectory)
        {
            InitializeComponent();          

            if (!System.IO.Directory.Exists(destinationDirectory))
            {
                DestinationFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                tbDestinationFolder.Text = DestinationFolder;
            }
            else
            {
                DestinationFolder = destinationDirectory;
                tbDestinationFolder.Text = DestinationFolder;
            }

            LBFilePicker.DataSource = files;
            // Preselects the first file in the list.
            LBFilePicker.SelectedIndex = 0;
        } 

        private void cbBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = "Select the directory that you want to save files.";
            folderBrowserDialog.ShowNewFolderButton = true;
            // The browser opens at DestinationFolder, not the box text, so typed edits do not
            // change where browsing starts.
            folderBrowserDialog.SelectedPath = DestinationFolder;
            folderBrowserDialog.ShowDialog();
            tbDestinationFolder.Text = folderBrowserDialog.SelectedPath; 
       }


        private void LBFilePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void LBFilePicker_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void MyOKButton_Click_1(object sender, EventArgs e)
        {
            Filename = LBFilePicker.SelectedItem.ToString();
            // The box text is taken as it stands, so typed edits override the browsed folder.
            DestinationFolder = tbDestinationFolder.Text;
        }

    }
}
