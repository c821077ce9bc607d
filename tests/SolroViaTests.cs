using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SolroVia;
using Xunit;

namespace JalreVel.Tests
{
    [Collection("Windows")]
    public class SolroViaTests
    {
        // Shows a MsgBox and presses the button with the given text once the box is open.
        static DialogResult ShowAndPress(MessageBoxButtons buttons, string press)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is MsgBox)
                        foreach (Control c in f.Controls)
                            foreach (Control b in c.Controls)
                                if (b is Button && b.Visible && b.Text == press)
                                {
                                    timer.Stop();
                                    ((Button)b).PerformClick();
                                    return;
                                }
            };
            timer.Start();
            try { return MsgBox.Show("Question?", buttons); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void MsgBoxReturnsTheButtonPressed()
        {
            Assert.Equal(DialogResult.OK, ShowAndPress(MessageBoxButtons.OK, "OK"));
            Assert.Equal(DialogResult.Cancel, ShowAndPress(MessageBoxButtons.OKCancel, "Cancel"));
            Assert.Equal(DialogResult.Retry, ShowAndPress(MessageBoxButtons.RetryCancel, "Retry"));
            Assert.Equal(DialogResult.No, ShowAndPress(MessageBoxButtons.YesNo, "No"));
            Assert.Equal(DialogResult.Yes, ShowAndPress(MessageBoxButtons.YesNoCancel, "Yes"));
            Assert.Throws<ArgumentException>(() => MsgBox.Show("Question?", MessageBoxButtons.AbortRetryIgnore));
        }

        class TestReport : ZalnomexReport
        {
            readonly int _pages;

            public TestReport(int pages, bool logo)
            {
                _pages = pages;
                DisplayLogo = logo;
                Heading = "Bolt Log";
                DocumentName = "Title";
            }

            protected override void BeforePrint(PrintEventArgs printerArgs) { }

            protected override void Print(PrintPageEventArgs printerArgs, Rectangle pageBounds)
            {
                printerArgs.HasMorePages = Page < _pages;
            }

            // PrintDocument.Print's page loop, drawing Letter pages with the report's half-inch
            // margins to bitmaps (under Mono, Print and the margins need an installed printer).
            public List<Bitmap> PrintToBitmaps()
            {
                var pages = new List<Bitmap>();
                OnBeginPrint(new PrintEventArgs());
                PrintPageEventArgs args;
                do
                {
                    var query = new QueryPageSettingsEventArgs(new PageSettings());
                    OnQueryPageSettings(query);
                    var page = new Bitmap(850, 1100);
                    pages.Add(page);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        args = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000),
                            new Rectangle(0, 0, 850, 1100), query.PageSettings);
                        OnPrintPage(args);
                    }
                } while (args.HasMorePages);
                OnEndPrint(new PrintEventArgs());
                return pages;
            }
        }

        // True when any pixel in the area was drawn on (a fresh bitmap is transparent).
        static bool Inked(Bitmap page, Rectangle area, Color? colour = null)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    Color c = page.GetPixel(x, y);
                    if (c.A != 0 && (colour == null || c.ToArgb() == colour.Value.ToArgb()))
                        return true;
                }
            return false;
        }

        [Fact]
        public void ReportPrintsTitlePageAndNumbersOnlyLongReports()
        {
            Rectangle logo = new Rectangle(60, 60, 200, 40);
            Rectangle address = new Rectangle(500, 50, 300, 100);
            Rectangle heading = new Rectangle(350, 50, 150, 30);
            Rectangle footer = new Rectangle(700, 1000, 100, 50);

            List<Bitmap> one = new TestReport(1, true).PrintToBitmaps();
            Assert.Single(one);
            Assert.True(Inked(one[0], logo, Color.White));
            Assert.True(Inked(one[0], address));
            Assert.True(Inked(one[0], new Rectangle(350, 180, 150, 50)));
            Assert.False(Inked(one[0], footer));

            List<Bitmap> two = new TestReport(2, false).PrintToBitmaps();
            Assert.Equal(2, two.Count);
            Assert.False(Inked(two[0], logo, Color.White));
            Assert.True(Inked(two[0], logo, Color.Black));
            Assert.True(Inked(two[0], footer));
            Assert.True(Inked(two[1], footer));
            Assert.False(Inked(two[1], address));
            Assert.True(Inked(two[1], heading));
        }
    }
}
