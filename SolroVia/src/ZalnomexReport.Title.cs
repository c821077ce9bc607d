using System;
using System.Drawing;
using System.Drawing.Printing;

namespace SolroVia
{
    public abstract partial class ZalnomexReport
    {
        /// <summary>
        /// Prints the document name as the title, in place of the logo.
        /// </summary>
        /// <param name="printerArgs"></param>
        /// <param name="pageBounds"></param>
        protected virtual void PrintTitle(PrintPageEventArgs printerArgs, Rectangle pageBounds)
        {
            printerArgs.Graphics.DrawString(DocumentName, MainTitle, BlackBrush, new Point(pageBounds.X, pageBounds.Y));
        }
    }
}
