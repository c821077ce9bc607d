/*
 * Draws a label's text rotated to read bottom to top, centered in the control, and can size the
 * control to fit that rotated text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TorqueGraph
{
    /// <summary>
    /// A label with text rotated by 90 degrees 
    /// </summary>
    public partial class VerticalLabel : Label
    {
        private bool mAutoSize = false;

        /// <summary>
        /// base.OnPaint is not called, so the normal horizontal text never appears. For example,
        /// Width 23, Height 427 and text measuring 100 by 18 give an origin of (2, 264); after the
        /// 270 degree turn the text runs upward from y 264 to 164 and spans x 2 to 20, so it is
        /// centered both ways.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF dim = e.Graphics.MeasureString(Text, Font);
            e.Graphics.TranslateTransform(Width / 2 - dim.Height / 2, (dim.Width / 2) + 1 +  (Height / 2));
            e.Graphics.RotateTransform(270);
            using (Brush brush = new SolidBrush(this.ForeColor))
                e.Graphics.DrawString(Text, Font, brush, 0, 0);
            e.Graphics.ResetTransform();
        }

        /// <summary>
        /// Hides Label.AutoSize, which the constructor keeps false, and sizes the control from the
        /// rotated text instead.
        /// </summary>
        public new bool AutoSize
        {
            set
            {
                mAutoSize = value;
                VerticalLabel_Resize(null, null);
            }
            get
            {
                return mAutoSize;
            }
        }

        private void VerticalLabel_Resize(object sender, EventArgs e)
        {
            if (mAutoSize)
            {
                Graphics g = CreateGraphics();
                int w = (int)g.MeasureString(Text, Font).Width;
                g.Dispose();
                // The measured text width becomes the height and the font height becomes the
                // width, each with margins added.
                Height = Margin.Top + w + Margin.Bottom + 3;
                Width = Margin.Left + FontHeight + Margin.Right;                      
            }
        }

        private void VerticalLabel_TextChanged(object sender, EventArgs e)
        {
            VerticalLabel_Resize(null, null);
        }

        private void VerticalLabel_FontChanged(object sender, EventArgs e)
        {
            VerticalLabel_Resize(null, null);
        }

        private void VerticalLabel_AutoSizeChanged(object sender, EventArgs e)
        {
            VerticalLabel_Resize(null, null);
        }

        public VerticalLabel() {
            base.AutoSize = false;
            Resize += new EventHandler(VerticalLabel_Resize);
            TextChanged += new EventHandler(VerticalLabel_TextChanged);
            FontChanged += new EventHandler(VerticalLabel_FontChanged);
            AutoSizeChanged += new EventHandler(VerticalLabel_AutoSizeChanged);

        }
    }
}
