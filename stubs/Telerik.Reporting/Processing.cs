// Stand-in for Telerik Reporting (a commercial report engine), Telerik.Reporting.Processing: prints a
// report's rendered lines through a PrintDocument, each line of a multi-line value on a line of its own, as
// the viewer shows them.
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        public PrintController PrintController { get; set; }

        public void PrintReport(Report report, PrinterSettings printerSettings)
        {
            // Prints plain text in a 6-point monospace font, one rendered line per printed line,
            // where Telerik prints the report's laid-out pages with their styles.
            var lines = report.Render().SelectMany(l => l.Split(new[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None)).ToList();
            var next = 0;
            using (var document = new PrintDocument())
            using (var font = new System.Drawing.Font(FontFamily.GenericMonospace, 6))
            {
                document.DocumentName = report.Name;
                document.PrinterSettings = printerSettings;
                document.PrintController = PrintController;
                document.DefaultPageSettings.Landscape = report.PageSettings.Landscape;
                var m = report.PageSettings.Margins;
                document.DefaultPageSettings.Margins = new Margins(Inch100(m.Left), Inch100(m.Right), Inch100(m.Top), Inch100(m.Bottom));
                document.PrintPage += (sender, e) =>
                {
                    float y = e.MarginBounds.Top;
                    var height = font.GetHeight(e.Graphics);
                    while (next < lines.Count && y + height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                    e.HasMorePages = next < lines.Count;
                };
                document.Print();
            }
        }

        private static int Inch100(Unit unit)
        {
            return (int)(unit.Points * 100 / 72);
        }
    }
}
