/*
 * Drives the SolroVia dialogs, main window and report the way a user or printer would, and checks
 * what they return or draw. A modal dialog blocks the test thread, so a WinForms timer finds the
 * open box and clicks the wanted button; its ticks arrive through the dialog's own message loop.
 * Small subclasses expose protected mouse handlers, buttons and print events to the tests. The
 * report prints page by page into bitmaps, and Inked checks which regions of each page were drawn
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SolroVia;
using Xunit;

namespace JalreVel.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these window tests never overlap
    /// other classes marked the same way.
    /// </summary>
    [Collection("Windows")]
    public class SolroViaTests
    {
        // Shows a MsgBox and presses the button with the given text once the box is open.
        static DialogResult ShowAndPress(MessageBoxButtons buttons, string press)
        {
            // The timer must be created on this thread, because its ticks come through the message
            // loop that MsgBox.Show runs while it blocks. It retries every 50 ms until the box and
            // button exist.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Buttons are looked for two levels down, among the children of the form's direct
                // controls, and must be visible with exactly the given text.
                foreach (Form f in Application.OpenForms)
                    if (f is MsgBox)
                        foreach (Control c in f.Controls)
                            foreach (Control b in c.Controls)
                                if (b is Button && b.Visible && b.Text == press)
                                {
                                    // Stopping the timer first keeps a later tick from clicking
                                    // again.
                                    timer.Stop();
                                    ((Button)b).PerformClick();
                                    return;
                                }
            };
            timer.Start();
            // Disposing in finally also stops the timer if Show throws, so it cannot click into a
            // later box.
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
            // No timer is set up here, because AbortRetryIgnore is expected to be rejected with
            // ArgumentException before any box would need pressing.
            Assert.Throws<ArgumentException>(() => MsgBox.Show("Question?", MessageBoxButtons.AbortRetryIgnore));
        }

        /// <summary>
        /// Calls the label's protected mouse handlers directly, so a drag can be simulated without
        /// a real mouse. Press and release report one click, and move reports none.
        /// </summary>
        class PressLabel : Label
        {
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Move(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        // A derived window whose text forwards its presses to the base, as MsgBox's does.
        class TestOptionWindow : OptionWindow
        {
            public readonly PressLabel Text1 = new PressLabel();

            public TestOptionWindow() : base("Options")
            {
                // Only MouseDown and MouseUp are routed to the base's handlers, yet the test
                // expects moves over the label to drag the window.
                OptionPanel.Controls.Add(Text1);
                Text1.MouseDown += new MouseEventHandler(MouseDownEvent);
                Text1.MouseUp += new MouseEventHandler(MouseUpEvent);
            }

            /// <summary>
            /// Exposes the base's protected OK and Cancel buttons so the timer can click them.
            /// </summary>
            public Button Button(bool ok) { return ok ? MyOKButton : MyCancelButton; }
        }

        static DialogResult ShowAndPress(TestOptionWindow window, bool ok)
        {
            var timer = new Timer { Interval = 50 };
            // One tick is enough here because the buttons exist before ShowDialog starts its loop.
            timer.Tick += (s, e) => { timer.Stop(); window.Button(ok).PerformClick(); };
            timer.Start();
            try { return window.ShowDialog(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void OptionWindowButtonsCloseWithTheirResultAndTextDragsTheWindow()
        {
            Assert.Equal(DialogResult.OK, ShowAndPress(new TestOptionWindow(), true));
            Assert.Equal(DialogResult.Cancel, ShowAndPress(new TestOptionWindow(), false));

            using (var window = new TestOptionWindow())
            {
                // Pressing at (10,10) and moving to (25,12) shifts the window by (15,2), from
                // (100,100) to (115,102). After release, a move to (40,40) must leave it there.
                window.Location = new Point(100, 100);
                window.Text1.Press(10, 10);
                window.Text1.Move(25, 12);
                Assert.Equal(new Point(115, 102), window.Location);
                window.Text1.Release(25, 12);
                window.Text1.Move(40, 40);
                Assert.Equal(new Point(115, 102), window.Location);
            }
        }

        // Like the program's main window, whose FormClosing handler calls Exit.
        class TestMainScreen : MainScreen
        {
            /// <summary>
            /// Counts FormClosing events, so the test can check that calling Exit from inside the
            /// closing handler does not start a second close.
            /// </summary>
            public int Closings;

            public TestMainScreen() : base("", "", true, true)
            {
                FormClosing += (s, e) => { Closings++; Exit(); };
            }

            public void PressExit() { ExitButton.PerformClick(); }
        }

        [Fact]
        public void MainScreenExitButtonClosesOnce()
        {
            var window = new TestMainScreen();
            window.Show();
            window.PressExit();
            Assert.True(window.IsDisposed);
            Assert.Equal(1, window.Closings);
        }

        class TestReport : ZalnomexReport
        {
            /// <summary>
            /// Print asks for another page while the base's Page is below this count. The
            /// assertions need exactly one page for 1 and two for 2, so Page must read 1 on the
            /// first call.
            /// </summary>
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
                // Nothing is drawn here, so any ink on the bitmaps comes from the base report's
                // own page drawing.
                printerArgs.HasMorePages = Page < _pages;
            }

            // PrintDocument.Print's page loop, drawing Letter pages with the report's half-inch
            // margins to bitmaps (under Mono, Print and the margins need an installed printer).
            public List<Bitmap> PrintToBitmaps()
            {
                var pages = new List<Bitmap>();
                // Events follow the order PrintDocument uses: begin once, then page settings and
                // the page for each page, then end once.
                OnBeginPrint(new PrintEventArgs());
                PrintPageEventArgs args;
                do
                {
                    var query = new QueryPageSettingsEventArgs(new PageSettings());
                    OnQueryPageSettings(query);
                    // 850 by 1100 is a Letter page in the hundredths of an inch that
                    // PrintPageEventArgs uses. The margin rectangle (50,50,750,1000) leaves half
                    // an inch on each side.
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
            // Scans column by column and returns at the first match. A null colour accepts any
            // pixel that is not transparent.
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    Color c = page.GetPixel(x, y);
                    // Colours are compared by ToArgb because Color equality also compares names,
                    // so a drawn white pixel would not equal Color.White.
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
            // A one-page report with a logo shows white in the logo box and ink in the address
            // block and below the heading, but no footer.
            Assert.Single(one);
            Assert.True(Inked(one[0], logo, Color.White));
            Assert.True(Inked(one[0], address));
            Assert.True(Inked(one[0], new Rectangle(350, 180, 150, 50)));
            Assert.False(Inked(one[0], footer));

            List<Bitmap> two = new TestReport(2, false).PrintToBitmaps();
            Assert.Equal(2, two.Count);
            // Without a logo, the box holds black and no white. Each page of a multi-page report
            // gets a footer, and the second page repeats the heading but not the address.
            Assert.False(Inked(two[0], logo, Color.White));
            Assert.True(Inked(two[0], logo, Color.Black));
            Assert.True(Inked(two[0], footer));
            Assert.True(Inked(two[1], footer));
            Assert.False(Inked(two[1], address));
            Assert.True(Inked(two[1], heading));
        }
    }
}
