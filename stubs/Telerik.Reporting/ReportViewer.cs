// Stand-in for Telerik Reporting's Windows Forms report viewer (a commercial report engine): shows the
// rendered lines of a report as read-only text.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.Reporting
{
    public class ReportViewer : System.Windows.Forms.TextBox
    {
        private Report report;

        public ReportViewer()
        {
            Multiline = true;
            ReadOnly = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            Font = new System.Drawing.Font(FontFamily.GenericMonospace, 9);
        }

        public Report Report
        {
            get { return report; }
            set
            {
                report = value;
                Lines = report.Render().ToArray();
            }
        }
    }
}
