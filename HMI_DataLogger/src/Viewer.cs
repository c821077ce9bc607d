/*
 * Shows a Telerik report in a 1000 by 600 window centred on the screen. Callers construct the
 * window, then call initialise to set its title and hand over the report.
 */
using System.Windows.Forms;

namespace HMI_DataLogger
{
    /// <summary>
    /// Shows a log report on screen, titled with the log file name.
    /// </summary>
    public class Viewer : Form
    {
        public Viewer()
        {
            InitializeComponent();
        }

        public void initialise(LogReport report, string title)
        {
            this.Text = title;
            this.reportViewer1.Report = report;
        }

        private void InitializeComponent()
        {
            this.reportViewer1 = new Telerik.Reporting.ReportViewer();
            this.SuspendLayout();
            //
            // reportViewer1
            //
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Name = "reportViewer1";
            //
            // Viewer
            //
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Viewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private Telerik.Reporting.ReportViewer reportViewer1;
    }
}
