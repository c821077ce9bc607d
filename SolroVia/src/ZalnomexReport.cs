using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using SolroVia.Properties;

// This code is based off an example (circa 2002) from the MS .NET documentation: HowTo: Create a "Real World" Word/Excel-like Printing Application



namespace SolroVia
{
    /// <summary>
    /// Derived from PrintDocument, designed to centralize styles/methods related to printing
    /// documents
    /// </summary>
    public abstract partial class ZalnomexReport : PrintDocument
    {
        /// <summary>
        /// This method is inherited by a derived class and is called when a printout is initiated.
        /// 
        /// Add any preparatory code here, such as initializing fonts or opening a database.
        /// </summary>
        protected abstract void BeforePrint(PrintEventArgs printerArgs);

        /// <summary>
        /// This method is inherited by a derived class, and is called when the host class
        /// is ready to print a page.
        /// 
        /// Add any page preparatory code here. Use the Graphics property of e, and the fields defined
        /// on this class, to format the actual drawing. e.HasMorePages should be set to indicate there
        /// is still a page left to print.
        /// </summary>
        protected abstract void Print(PrintPageEventArgs printerArgs, Rectangle pageBounds);
        
        /// <summary>
        /// Logo display flag
        /// </summary>
        protected bool DisplayLogo { get; set; }

        /// <summary>
        /// Address display flag
        /// </summary>
        protected bool DisplayAddress { get; set; }

        /// <summary>
        /// Header display flag
        /// </summary>
        protected bool DisplayHeading { get; set; }

        /// <summary>
        /// Page number display flag
        /// </summary>
        protected bool DisplayPageNumbers { get; set; }

        /// <summary>
        /// Title on subsequent pages display flag
        /// </summary>
        protected bool DisplayTitleOnSubsequentPages { get; set; }

        #region Fields
        /// <summary>
        /// Used for determining a title (logo and address) on the first page.
        /// </summary>
        protected Font MainTitle { get; set; }
        /// <summary>
        /// Used for determining the report heading. ie: "Loan Statement"
        /// </summary>
        protected Font MainHeading { get; set; }
        /// <summary>
        /// Used for determining the address details on the page (company name line).
        /// </summary>
        protected Font AddressHeading { get; set; }
        /// <summary>
        /// Used for determining the address details on the page (street, city, phone lines).
        /// </summary>
        protected Font AddressText { get; set; }
        /// <summary>
        /// Used for determining loan details on the page. ie: "LOAN INFORMATION"
        /// </summary>
        protected Font InfoHeading { get; set; }
        /// <summary>
        /// Used for determining loan details on the page. ie: "Loan Number", "05-22"
        /// </summary>
        protected Font InfoText { get; set; }
        /// <summary>
        /// Used for determining the headings for the details (ie: "Transaction Date", "Description"...)
        /// </summary>
        protected Font DetailsHeading { get; set; }
        /// <summary>
        /// Used for determining the details (ie: "Withdrawn", "Deposited"...)
        /// </summary>
        protected Font DetailsFont { get; set; }
        /// <summary>
        /// Brush for staging/layout purposes
        /// </summary>
        protected Brush BlackBrush { get; set; }
        /// <summary>
        /// Brush for staging/layout purposes
        /// </summary>
        protected Brush RedBrush { get; set; }
        /// <summary>
        /// Horizontal dividing lines
        /// </summary>
        protected Pen LinePen { get; set; }
        /// <summary>
        /// Left-side bound of horizontal lines
        /// </summary>
        protected float LineStartX { get; set; }
        /// <summary>
        /// Right-side bound (outer margin) of horizontal lines
        /// </summary>
        protected float LineEndX { get; set; }
        /// <summary>
        /// Keeps track of current page
        /// </summary>
        protected int Page { get; set; }
        /// <summary>
        /// Height of the horizontal red line
        /// </summary>
        protected int HzLineHeight
        {
            // A fixed band height in page units, whatever the page or margin size.
            get { return 40; }
        }

        public string Heading { get; set; }
        #endregion

        /// <summary>
        /// Constructor -- sets up printDoc default details.
        /// </summary>
        public ZalnomexReport()
            : base()
        {
            // First page defaults
            DisplayLogo = true;
            DisplayAddress = true;
            DisplayHeading = true;
            DisplayPageNumbers = true;
            DisplayTitleOnSubsequentPages = true;
            


            // BeginPrint fires before any PrintPage, so fonts, brushes and Page are ready before
            // the first page is drawn.
            BeginPrint += new PrintEventHandler(ZalnomexReport_BeginPrint);
            PrintPage += new PrintPageEventHandler(ZalnomexReport_PrintPage);
            QueryPageSettings += new QueryPageSettingsEventHandler(ZalnomexReport_QueryPageSettings);
        }

        /// <summary>
        /// ZalnomexReport default fonts.
        /// </summary>
        private void SetupFonts()
        {
            MainTitle = new Font(FontFamily.GenericSerif, 20f, FontStyle.Bold, GraphicsUnit.Point);
            MainHeading = new Font(FontFamily.GenericSerif, 14f, FontStyle.Bold, GraphicsUnit.Point);
            AddressHeading = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold, GraphicsUnit.Point);
            AddressText = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Regular, GraphicsUnit.Point);
            InfoHeading = new Font(FontFamily.GenericSerif, 10f, FontStyle.Bold, GraphicsUnit.Point);
            InfoText = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Regular, GraphicsUnit.Point);
            DetailsHeading = new Font(FontFamily.GenericSerif, 9f, FontStyle.Bold, GraphicsUnit.Point);
            DetailsFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Sets up default brushes
        /// </summary>
        private void SetupBrushes()
        {
            // These are shared stock brushes from Brushes and must not be disposed.
            BlackBrush = Brushes.Black;
            RedBrush = Brushes.Maroon;
        }

        /// <summary>
        /// Sets up the horizontal dividing line, for "staging" purposes
        /// </summary>
        private void SetupLine(Rectangle marginBounds)
        {
            LinePen = new Pen(RedBrush, 1f);
            int width = (int)(marginBounds.Width * 0.9);
            LineStartX = (int)(marginBounds.X + marginBounds.Width * 0.05);
            LineEndX = LineStartX + width;
        }

        #region Event Handlers
        private void ZalnomexReport_BeginPrint (object sender, PrintEventArgs printerArgs)
        {
            SetupFonts();
            SetupBrushes();
            // Reset on every BeginPrint so that printing the same document again starts from page
            // 1 with fresh fonts and brushes.
            Page = 1;

            // Called after the defaults are set, so a derived class can replace fonts or brushes
            // here. SetupLine builds LinePen from RedBrush later, on the first page, so a replaced
            // RedBrush is picked up.
            BeforePrint(printerArgs);
        }

        /// <summary>
        /// Prints a red horizontal dividing line across the page.
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="bounds">Current page bounds</param>
        /// <returns>Rectangle of remaining page bounds</returns>
        protected Rectangle PrintHzLine(PrintPageEventArgs printerArgs, Rectangle bounds)
        {
            // HzLineHeight / 2 is integer division, so the line sits 20 units down and the whole
            // 40-unit band is removed from the remaining bounds.
            printerArgs.Graphics.DrawLine(LinePen, new PointF(LineStartX, bounds.Top + HzLineHeight / 2), new PointF(LineEndX, bounds.Top + HzLineHeight / 2));
            return new Rectangle(bounds.X, bounds.Y + HzLineHeight, bounds.Width, bounds.Height - HzLineHeight);
        }

        private void ZalnomexReport_PrintPage (object sender, PrintPageEventArgs printerArgs)
        {
            Rectangle remainingPageBounds;

            // Determine if this is first page (the "HomePage")
            if (Page == 1)
            {
                // Line bounds are computed once, from the first page's margins, and reused on
                // later pages. With a 750-wide margin at X 50: width 675, LineStartX (int)(50 +
                // 37.5) = 87, LineEndX 762, so about 5% is left free on each side.
                SetupLine(printerArgs.MarginBounds);
                remainingPageBounds = PrintTitlePageHeader(printerArgs);
            }
            else
            {
                // Print report header, unless the heading is off or kept to the first page
                remainingPageBounds = DisplayHeading && DisplayTitleOnSubsequentPages ? PrintHeader(printerArgs, printerArgs.MarginBounds) : printerArgs.MarginBounds;
            }

            // Print main body
            Print(printerArgs, remainingPageBounds);

            // Don't display page number if they are off or we only have one page
            if (DisplayPageNumbers && (printerArgs.HasMorePages || Page != 1))
            {
                // Runs after Print, so the derived Print must set HasMorePages before returning. A
                // one-page report gets no number; every page of a longer report does, including
                // the first.
                PrintFooter (printerArgs);
            }
            // Incremented only after the footer is drawn, so the footer shows the number of the
            // page just printed.
            Page++;
        }

        private void ZalnomexReport_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Raised before each page, so every page gets half-inch margins (Margins are in
            // hundredths of an inch), whatever the user chose. MarginBounds in PrintPage reflects
            // this.
            e.PageSettings.Margins = new Margins(50, 50, 50, 50);
        }
        #endregion

        #region Printing Methods
        /// <summary>
        /// Prints a logo on the top of the page.
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="pageBounds"></param>
        protected virtual void PrintLogo(PrintPageEventArgs printerArgs, Rectangle pageBounds)
        {
            // The logo is drawn at a fixed size in page units, however large the image is.
            Rectangle logoBounds = new Rectangle(pageBounds.X, pageBounds.Y, 238, 61);
            printerArgs.Graphics.DrawImage(Resources.ZALNOMEXLogo, logoBounds);
        }

        /// <summary>
        /// Prints out the report heading, one centered line per line of the heading text.
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="pageBounds"></param>
        /// <returns>Remaining bounds to print</returns>
        protected virtual Rectangle PrintHeading(PrintPageEventArgs printerArgs, Rectangle pageBounds)
        {
            // Heading must be set before printing; Split on a null Heading throws. Each '\n'
            // starts a new centered line.
            string[] headings = this.Heading.Split(new char[] { '\n'});
            int x = pageBounds.Width / 2;
            int y = pageBounds.Y;

            foreach (string s in headings)
            {
                x = (int)(printerArgs.MarginBounds.Width / 2 - printerArgs.Graphics.MeasureString(s, MainHeading).Width / 2 + printerArgs.MarginBounds.X);
                printerArgs.Graphics.DrawString(s, MainHeading, BlackBrush, new PointF(x, y));
                y += (int)printerArgs.Graphics.MeasureString(s, MainHeading).Height;
            }
            
            // The body starts just below the last heading line, and the height is measured to the
            // same bottom edge, so the bottom of the area is unchanged.
            return new Rectangle(pageBounds.X, y, pageBounds.Width, pageBounds.Bottom - y);
        }

        /// <summary>
        /// Prints out the report header (the heading).
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="pageBounds"></param>
        /// <returns>Remaining bounds to print</returns>
        protected virtual Rectangle PrintHeader(PrintPageEventArgs printerArgs, Rectangle pageBounds)
        {
            return PrintHeading(printerArgs, pageBounds);
        }

        /// <summary>
        /// Prints out the address, returning the remaining page bounds to start printing.
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="pageBounds"></param>
        /// <returns>Remaining bounds to print</returns>
        protected virtual Rectangle PrintAddress(PrintPageEventArgs printerArgs, Rectangle pageBounds)
        {
            // The address is drawn 400 units right of the left margin, so it sits beside the
            // 238-wide logo.
            int x = pageBounds.X + 400;
            int y = pageBounds.Y + 4;
            printerArgs.Graphics.DrawString("EXAMPLE COMPANY INC.", AddressHeading, BlackBrush, new Point(x, y));
            // Measuring "A" gives one line height for the font, whatever the text on the line.
            y += (int)printerArgs.Graphics.MeasureString("A", AddressHeading).Height;

            int height = (int)printerArgs.Graphics.MeasureString("A", AddressText).Height;
            printerArgs.Graphics.DrawString("100 Sample Street", AddressText, BlackBrush, new Point(x, y));
            y += height;
            printerArgs.Graphics.DrawString("Sampletown, Example Province", AddressText, BlackBrush, new Point(x, y));
            y += height;
            printerArgs.Graphics.DrawString("X0X 0X0, Canada", AddressText, BlackBrush, new Point(x, y));
            y += height;
            printerArgs.Graphics.DrawString("Tel: 555-555-0100", AddressText, BlackBrush, new Point(x, y));
            y += height;
            printerArgs.Graphics.DrawString("Fax: 555-555-0101", AddressText, BlackBrush, new Point(x, y));
            y += height;
            
            // Return remaining bounds
            return new Rectangle(pageBounds.X, y, pageBounds.Width, pageBounds.Bottom - y);
        }

        /// <summary>
        /// Prints "Page x"
        /// </summary>
        /// <param name="printerArgs"></param>
        protected virtual void PrintFooter(PrintPageEventArgs printerArgs)
        {
            SizeF textSize = printerArgs.Graphics.MeasureString("Page " + Page.ToString(), InfoHeading);
            // Anchored to the bottom-right corner of the margin. Body drawing must leave room
            // there or it will overlap the page number.
            Point textStart = new Point(printerArgs.MarginBounds.Right - (int)textSize.Width,printerArgs.MarginBounds.Bottom - (int)textSize.Height);
            printerArgs.Graphics.DrawString("Page " + Page.ToString(), InfoHeading, BlackBrush, textStart);
        }

        /// <summary>
        /// Prints a full title page header, including the logo, title, and remaining report
        /// sections
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <returns>Remaining bounds to print</returns>
        protected virtual Rectangle PrintTitlePageHeader(PrintPageEventArgs printerArgs)
        {
            Rectangle remainingBounds = printerArgs.MarginBounds;
            // Neither the logo nor the title moves remainingBounds; only the address block pushes
            // the top down. The logo and the address share the same top edge.
            if (DisplayLogo)
            {
                PrintLogo(printerArgs, remainingBounds);
            }
            else
            {
                PrintTitle(printerArgs, remainingBounds);
            }

            if (DisplayAddress)
            {
                remainingBounds = PrintAddress(printerArgs, remainingBounds);
            }

            // Print line
            remainingBounds = PrintHzLine(printerArgs, remainingBounds);

            // Print header
            if (DisplayHeading)
            {
                remainingBounds = PrintHeader(printerArgs, remainingBounds);
            }

            return remainingBounds;
           
        }
        #endregion
        
    }
}
