/*
 * Draws torque readings from Comms as a line chart onto a bitmap through one Graphics object, with
 * axes, a red cross at the shutoff point, and a green line with large text for the peak. The
 * caller calls Draw repeatedly with its own index of the last drawn point, so only new points are
 * added. Limits only grow: a point or peak outside them widens the scale, which wipes the image
 * and redraws the axes, and then the curve is drawn again. Clear(true) resets the limits to their
 * initial range, and Redraw rebinds to a resized bitmap.
 */
using System.Collections.Generic;
using System.Drawing;


namespace TorqueGraph
{
	public class Graph
	{
		private const int PenWidth = 1;

		private Pen StdPen;
		private Pen RedPen;
		private Pen AxisPen;
		private Font AxisFont;
		private Brush AxisBrush;
		private Brush PeakBrush;
		private Font PeakFont;

		private Graphics G;
		private int iMaxX;
		private int iMaxY;
		private int iMinY;

		private float ySpacing;
		private float xSpacing;

		private float Width;
		private float Height;
		private float OffsetX;
		private float OffsetY;

		private bool DrawnShutoff;
		private bool DrawnPeak;

		public string Units { get; set; }
		/// <summary>
		/// The offsets reserve room for four-digit axis labels at the left and bottom, and the plot
		/// height excludes the bottom strip.
		/// </summary>
		public Graph(ref Bitmap bm)
		{
			StdPen = new Pen(Color.BlueViolet, 2f);
			RedPen = new Pen(Color.Red, 1f);
			AxisPen = new Pen(Color.White, 1f);
			AxisBrush = Brushes.White;
			AxisFont = new Font("Microsoft Sans Serif", 8.25f);
			PeakBrush = Brushes.Red;
			PeakFont = new Font("Microsoft Sans Serif", 48f);
			G = Graphics.FromImage(bm);

			OffsetX = G.MeasureString("9999", AxisFont).Width + 3;
			OffsetY = G.MeasureString("9999", AxisFont).Height + 3;
			Width = bm.Width;
			Height = bm.Height - OffsetY;

			Units = "";

			UpdateGraphLimits(100, 250);
			Clear(true);
		}
		/// <summary>
		/// Only widens each limit, just far enough to leave a 5-unit margin around the given torque
		/// and count; torque 120 with iMaxY 105 gives 125. Every call wipes the image through
		/// Clear(false).
		/// </summary>
		private void UpdateGraphLimits(int torque, int count)
		{
			if (iMaxY < torque + 5)
				iMaxY = torque + 5;
            if (iMinY > torque - 5)
                iMinY = torque - 5;
			if (iMaxX < count + 5)
				iMaxX = count + 5;

			// With the initial limits of 0 to 105, a 400-pixel height gives about 3.8 pixels per
			// unit.
			ySpacing = Height / (iMaxY - iMinY);
			xSpacing = ((Width - OffsetX) / (iMaxX));

			Clear(false);
		}
		private float GetYValue(short torque)
		{
			// Maps iMinY to the bottom of the plot and iMaxY to the top; with limits of 0 to 105
			// and Height 400, torque 105 gives y 0.
			return Height - (torque * ySpacing) + (iMinY * ySpacing);
		}
		private float GetXValue(int idx)
		{
			return OffsetX + (idx * xSpacing);
		}
		private void DrawAxes()
		{
			//First the Axis
			G.DrawLine(AxisPen, OffsetX, Height, Width, Height);
			G.DrawLine(AxisPen, OffsetX, 0, OffsetX, Height);

			//Next the ticks depending on the max it may need
			int iTemp = (iMaxY - iMinY) / 100;
			iTemp = (iTemp + 1) * 10;
			for (int i = 0; i < 10; i++)
			{
				float fTemp = GetYValue((short)(iTemp * i));
				if (fTemp > 0)
				{
					G.DrawString((iTemp * i).ToString(), AxisFont, AxisBrush, 0, fTemp);
					G.DrawLine(AxisPen, OffsetX/2, fTemp, OffsetX, fTemp);
				}
			}

			for (int i = 0; i < 10; i++)
			{
				// Negative ticks are drawn only where they fall above the x axis, which needs
				// iMinY below zero.
				float fTemp = GetYValue((short)(iTemp * i * -1));
				if (fTemp < Height)
				{
					G.DrawString((iTemp * i * -1).ToString(), AxisFont, AxisBrush, 0, fTemp);
					G.DrawLine(AxisPen, OffsetX / 2, fTemp, OffsetX, fTemp);
				}
			}

			//Now for the X axis
			float fIdx = (iMaxX / 15666.667f);
			fIdx *= 10;
			for (int i = 1; i < 10; i++)
			{
				float fTemp = OffsetX + (xSpacing * fIdx * i * 156.66667f);
				G.DrawString((fIdx*i).ToString("N3"),AxisFont, AxisBrush,
					fTemp + 1, Height);

				G.DrawLine(AxisPen, fTemp, (Height + (OffsetY / 2)), fTemp, Height);
			}
		}
		public void Clear(bool fNew)
		{
			G.Clear(Color.Transparent);
			DrawnShutoff = false;
			DrawnPeak = false;
			if (fNew)
			{
				iMaxX = 0;
				iMaxY = 0;
				iMinY = 0;
				UpdateGraphLimits(100, 250);
			}
			DrawAxes();

		}
		public void Redraw(Bitmap bm)
		{
			if (G != null)
				G.Dispose();
			G = Graphics.FromImage(bm);
			OffsetX = G.MeasureString("9999", AxisFont).Width + 3;
			OffsetY = G.MeasureString("9999", AxisFont).Height + 3;
			Width = bm.Width;
			Height = bm.Height - OffsetY;
			// Passing the current maxima minus the 5-unit margin keeps the maximum limits as they
			// were while recomputing the spacing for the new size.
			UpdateGraphLimits(iMaxY - 5, iMaxX - 5);
		}
		public void Draw(Comms comms, ref int iLastDraw)
		{
			List<short> torques = new List<short>();
			short peak;
			short shutoff;
			int shutoffIdx;
			string unitsText;
			comms.GetDetails(ref torques, out peak, out shutoff, out shutoffIdx, out unitsText);

			// A list shorter than what was already drawn means Comms started a new run, so drawing
			// restarts.
			if (iLastDraw > torques.Count)
				iLastDraw = 0;

			if ((torques.Count > 0) && (iLastDraw == 0))
				Clear(true);

			// Each pass draws the segment from the previous point to the new one. A point that
			// leaves the limits widens them with room to spare (1.2 times the torque, 1.5 times
			// the index), which wipes the image, and resetting iLastDraw redraws the curve from
			// the start.
			while (iLastDraw < torques.Count -1)
			{
				iLastDraw++;
				if ((torques[iLastDraw] * 1.1 > iMaxY) || (iLastDraw > iMaxX) || (torques[iLastDraw] * 1.1 < iMinY))
				{
					UpdateGraphLimits((int)(torques[iLastDraw] * 1.2), (int)(iLastDraw * 1.5));
					iLastDraw = 0;
				}
				else
					G.DrawLine(StdPen, GetXValue(iLastDraw), GetYValue(torques[iLastDraw]), GetXValue(iLastDraw - 1), GetYValue(torques[iLastDraw - 1]));
			}

			// Drawn once per clear; a later widening resets the flag, so the next Draw marks it
			// again.
			if ((!DrawnShutoff) && (shutoff != 0))
			{
				G.DrawLine(RedPen, GetXValue(shutoffIdx) - 5, GetYValue(shutoff) + 5, GetXValue(shutoffIdx) + 5, GetYValue(shutoff) - 5);
				G.DrawLine(RedPen, GetXValue(shutoffIdx) - 5 , GetYValue(shutoff) - 5, GetXValue(shutoffIdx) + 5, GetYValue(shutoff) + 5);
				DrawnShutoff = true;
			}

			if ((!DrawnPeak) && (peak != 0))
			{
				// A peak off the chart widens the scale and the curve is redrawn at once.
				if ((peak > iMaxY) || (peak < iMinY))
				{
					// Passing a count of 0 leaves the x limit as it is.
					UpdateGraphLimits(peak, 0);
					for (int i = 1; i < torques.Count; i++)
						G.DrawLine(StdPen, GetXValue(i), GetYValue(torques[i]), GetXValue(i - 1), GetYValue(torques[i - 1]));
				}
				G.DrawLine(Pens.Green, OffsetX, GetYValue(peak), Width, GetYValue(peak));
				string strPeak = peak.ToString();
				if (unitsText != "")
					strPeak = strPeak + " " + unitsText;
				// Centred horizontally at mid-height of the plot.
				G.DrawString( strPeak, PeakFont, PeakBrush,
					(Width / 2) - G.MeasureString(strPeak, PeakFont).Width / 2, Height / 2);
				DrawnPeak = true;
			}
        }
	}
}
