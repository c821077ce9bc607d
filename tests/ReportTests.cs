/*
 * Checks the bolt-log report in three ways: through DataLogger's File menu on the test database,
 * by its page layout, and by comparing what the print path draws with the viewer's text. StoreLogs
 * puts two logs of one tool into the database. The first test drives the main window by setting
 * its private combo boxes through reflection, closes message boxes from a WinForms timer while
 * recording their text, and restores XDG_DATA_HOME afterwards. The print test captures pages with
 * BitmapPrintController and redraws the viewer's lines into fresh bitmaps to compare them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HMI_DataLogger;
using HMI_DataLogger.Database;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using Telerik.Reporting.Processing;
using Xunit;

namespace JalreVel.Tests
{
    [Collection("Windows")]
    public class ReportTests
    {
        // Two logs of one tool, stored as the program stores downloads; returns the first log's ID.
        static int StoreLogs(string serial)
        {
            TestDatabase.Use();
            // Log001 gets two records and a tool description, and Log002 gets one record and no
            // description. The export test expects only Log001's two records.
            Assert.True(DatabaseTests.Store(string.Join("\r\n", "Log001.log", serial, "400",
                DatabaseTests.Record(126, "BID:00000", "UNITS:3", "ST:120", "APT:121", "SA:30", "AA:31", "AAT:118", "STAT:A", "TS:143015061524", "W:Ann", "SN:H1", "PD:123", "TS:M"),
                DatabaseTests.Record(103, "BID:00000", "UNITS:0", "ST:100", "APT:99", "SA:0", "AA:0", "AAT:0", "STAT:U", "TS:143010061524", "W:Bob")), "Bench tool"));
            Assert.True(DatabaseTests.Store(string.Join("\r\n", "Log002.log", serial, "200",
                DatabaseTests.Record(103, "BID:00000", "UNITS:3", "ST:100", "APT:777", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:150000061524", "W:Cy")), null));
            // LogExists returns a boxed long, which must be unboxed as long before it is narrowed;
            // casting it straight to int would throw InvalidCastException.
            return (int)(long)new BoltLogCollectionTableAdapter().LogExists(serial, "Log001.log");
        }

        // File > Export and File > Print on the log chosen in the main window, on the test database.
        [Fact]
        public void ExportShowsALinePerBoltOfTheChosenLogAndPrintPrintsIt()
        {
            // A fresh serial, so the combo lookups below match only this run's tool.
            string serial = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = StoreLogs(serial);
            string logDescription = new BoltLogCollectionTableAdapter().GetDataById(id)[0].Description;
            // DataLogger finds the database under LocalApplicationData, the test database's home.
            string dataDir = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
            string oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // Cuts the folder name and its separator off DataDirectory. For example, with
            // DataDirectory /tmp/d/X and AppDataFolder X, this sets /tmp/d, which Mono uses for
            // LocalApplicationData.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataDir.Substring(0, dataDir.Length - HMI_DataLogger.Properties.Settings.Default.AppDataFolder.Length - 1));
            var boxes = new List<string>();
            // A WinForms Timer ticks on the UI thread, so it still runs while a message box is
            // shown modally, and setting DialogResult closes the box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<SolroVia.MsgBox>().Where(f => f.Visible).ToList())
                {
                    boxes.Add(box.Controls.Find("MessageLabel", true)[0].Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            var main = new DataLogger();
            try
            {
                main.Show();
                timer.Start();
                // Reads private fields by name; if one is renamed, GetField returns null and the
                // call throws.
                Func<string, object> field = name => typeof(DataLogger).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                var tools = (ComboBox)field("toolTableComboBox");
                // FindIndex gives -1 if the tool is missing, which clears the selection instead of
                // picking another tool.
                tools.SelectedIndex = tools.Items.Cast<DataRowView>().ToList().FindIndex(r => (string)r["SerialNumber"] == serial);
                var logs = (ComboBox)field("boltLogCollectionComboBox");
                logs.SelectedIndex = logs.Items.Cast<DataRowView>().ToList().FindIndex(r => (int)r["BoltLogCollectionID"] == id);

                ((ToolStripMenuItem)field("exportToolStripMenuItem")).PerformClick();
                // Single fails unless exactly one Viewer is open.
                var rv = Application.OpenForms.OfType<Viewer>().Single();
                Assert.Equal("Log001.log", rv.Text);
                string[] lines = rv.Controls.OfType<Telerik.Reporting.ReportViewer>().Single().Lines;
                rv.Close();
                Assert.Contains(lines, l => l.Contains("Bench tool") && l.Contains(serial));
                Assert.Contains(lines, l => l.Contains(logDescription) && l.Contains("Log001.log"));
                // Only this log's bolts (not Log002's), each with its values.
                string[] bolts = lines.SkipWhile(l => !l.StartsWith("ID ")).Skip(1).ToArray();
                // bolts holds the rows after the "ID " header line, which should be exactly
                // Log001's two records.
                Assert.Equal(2, bolts.Length);
                // The row shows TS:143015061524 as this time in the current culture's full
                // pattern. The fields after it are compared as space-separated tokens.
                string time = new DateTime(2024, 6, 15, 14, 30, 15).ToString("F");
                Assert.StartsWith("1 ", bolts[0]);
                // UNITS:3 shows as Nm, STAT:A as Accept and PD:123 as 12.3.
                Assert.Equal(new[] { "Nm", "Accept", "120", "121", "0", "30", "31", "118", "Ann", "H1", "12.3", "M" },
                    bolts[0].Substring(bolts[0].IndexOf(time) + time.Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.StartsWith("2 ", bolts[1]);
                // The second record's UNITS:0 and STAT:U show as in-oz and Unknown.
                Assert.Contains("in-oz", bolts[1]);
                Assert.Contains("Unknown", bolts[1]);

                // To the default printer (a CUPS queue: see the README); then with no result rows loaded.
                // "No printers defined" is not reached here: Mono keeps the default printer it first found
                // for the whole process, so a test cannot take it away again.
                ((ToolStripMenuItem)field("printToolStripMenuItem")).PerformClick();
                ((JalreVelDataSet)field("jalreVelDataSet")).Torque_Result.Clear();
                ((ToolStripMenuItem)field("printToolStripMenuItem")).PerformClick();
                // The two print clicks, first with result rows and then after clearing them, must
                // show these two boxes in this order, and the first one names the default printer.
                string printer = new PrinterSettings().PrinterName;
                Assert.NotEqual("", printer);
                Assert.Equal(new[] { "Log printed to " + printer, "Nothing to print.  Please select a log and try again." }, boxes);
            }
            finally
            {
                timer.Dispose();
                main.Close();
                // Setting null removes the variable again if it was unset before.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
            }
        }

        // Landscape Letter is 11 in (792 points) wide: the printed report and its bolts' sub-report fit between
        // the margins, so no column goes onto a page of its own.
        [Fact]
        public void ReportsFitBetweenTheMarginsOfALandscapeLetterPage()
        {
            foreach (Telerik.Reporting.Report report in new Telerik.Reporting.Report[] { new LogReport(), new LogDetail() })
            {
                Assert.True(report.PageSettings.Landscape && report.PageSettings.PaperKind == PaperKind.Letter, report.Name);
                var margins = report.PageSettings.Margins;
                // Points are 1/72 inch. For example, half-inch margins take 36 points each, which
                // leaves 720 for the report width.
                Assert.True(margins.Left.Points + report.Width.Points + margins.Right.Points <= 792, report.Name);
            }
        }

        // Draws each page to a bitmap instead of a printer.
        class BitmapPrintController : PrintController
        {
            public List<Bitmap> Pages = new List<Bitmap>();
            public List<Rectangle> Margins = new List<Rectangle>();

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                // Each page is a new bitmap the size of PageBounds, and its MarginBounds are kept
                // at the same index for the redraw in the test.
                Pages.Add(new Bitmap(e.PageBounds.Width, e.PageBounds.Height));
                Margins.Add(e.MarginBounds);
                return Graphics.FromImage(Pages[Pages.Count - 1]);
            }

            public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
            {
                // Disposes the Graphics made in OnStartPage; the bitmap itself stays in Pages.
                e.Graphics.Dispose();
            }
        }

        /// <summary>
        /// Encodes the page as PNG so that two pages can be compared as byte arrays.
        /// </summary>
        static byte[] Png(Bitmap page)
        {
            var png = new MemoryStream();
            page.Save(png, ImageFormat.Png);
            return png.ToArray();
        }

        // The report the program prints, built as File > Print builds it, goes to the given PrintController
        // as the viewer's lines, one under another from the top margin: a multi-line description too.
        [Fact]
        public void PrintSendsTheViewersLinesThroughTheGivenPrintController()
        {
            int id = StoreLogs("P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var report = new LogReport();
            // Data and parameters are set as File > Print sets them, and the two-line description
            // must become two viewer lines.
            report.DataSource = new BoltLogCollectionTableAdapter().GetDataById(id);
            report.ReportParameters["ToolDescription"].Value = "Bench tool";
            report.ReportParameters["LogDescription"].Value = "App 7\r\nPreset 2";
            string[] lines;
            using (var rv = new Viewer())
            {
                rv.initialise(report, "Log001.log");
                lines = rv.Controls.OfType<Telerik.Reporting.ReportViewer>().Single().Lines;
            }
            Assert.Contains(lines, l => l.StartsWith("2 "));
            Assert.Contains(lines, l => l.StartsWith("Preset 2"));

            var printer = new BitmapPrintController();
            // PrintReport sends each page through the controller instead of to a printer.
            new ReportProcessor { PrintController = printer }.PrintReport(report, new PrinterSettings());
            int next = 0;
            using (var font = new Font(FontFamily.GenericMonospace, 6))
                for (int i = 0; i < printer.Pages.Count; i++)
                    using (var page = new Bitmap(printer.Pages[i].Width, printer.Pages[i].Height))
                    {
                        // Lines are drawn down from the top margin, one font height apart, while
                        // the next one still fits above the bottom margin, and next carries over
                        // to the following page. For example, with margins of 100 to 795 and a
                        // height of 10, y runs from 100 to 780, giving 69 lines per page.
                        using (var g = Graphics.FromImage(page))
                            for (float y = printer.Margins[i].Top; next < lines.Length && y + font.GetHeight(g) <= printer.Margins[i].Bottom; y += font.GetHeight(g))
                                g.DrawString(lines[next++], font, Brushes.Black, printer.Margins[i].Left, y);
                        // Pages must be pixel-identical, compared through their PNG encodings.
                        Assert.True(Png(page).SequenceEqual(Png(printer.Pages[i])), "page " + (i + 1));
                    }
            // Every viewer line must have been placed on some page.
            Assert.Equal(lines.Length, next);
        }
    }
}
