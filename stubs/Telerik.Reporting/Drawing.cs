// Stand-in for Telerik Reporting (a commercial report engine), Telerik.Reporting.Drawing: the sizes and
// styles the program's reports set. They are kept; the text rendering uses only positions and visibility.
using System.Collections.Generic;

namespace Telerik.Reporting.Drawing
{
    public struct Unit
    {
        public double Points { get; private set; }

        /// <summary>
        /// Every Unit is held as points here (2.54 cm gives 72), so the unit a value was given in
        /// is lost; Telerik's Unit keeps its value together with its unit type.
        /// </summary>
        public static Unit Cm(double value) { return new Unit { Points = value * 72 / 2.54 }; }
        public static Unit Mm(double value) { return new Unit { Points = value * 72 / 25.4 }; }
        public static Unit Point(double value) { return new Unit { Points = value }; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y) { X = x; Y = y; }
        public Unit X { get; }
        public Unit Y { get; }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height) { Width = width; Height = height; }
        public Unit Width { get; }
        public Unit Height { get; }
    }

    public enum VerticalAlign { Middle }

    public class Font
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public string Name { get; set; }
        public Unit Size { get; set; }
        public bool Strikeout { get; set; }
        public bool Underline { get; set; }
    }

    public class Style
    {
        public System.Drawing.Color BackgroundColor { get; set; }
        public System.Drawing.Color Color { get; set; }
        public Font Font { get; } = new Font();
        public VerticalAlign VerticalAlign { get; set; }
        public bool Visible { get; set; } = true;
    }

    public interface ISelector { }

    public class StyleSelector : ISelector
    {
        public StyleSelector(string styleName) { StyleName = styleName; }
        public string StyleName { get; }
    }

    public class StyleRule
    {
        public List<ISelector> Selectors { get; } = new List<ISelector>();
        public Style Style { get; } = new Style();
    }

    public class FormattingRule
    {
        public List<Filter> Filters { get; } = new List<Filter>();
        public Style Style { get; } = new Style();
    }
}
