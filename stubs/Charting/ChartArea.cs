// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: the chart area, its axes and their strip lines.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A plotting area with an X and a Y axis.</summary>
    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisX.Changed = OnChanged;
            AxisY.Changed = OnChanged;
        }

        public ChartArea(string name) : this()
        {
            Name = name;
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }
    }

    /// <summary>An axis. Minimum, Maximum and Interval are NaN or 0 when automatic.</summary>
    public class Axis : ChartElement
    {
        public Axis()
        {
            StripLines.Changed = OnChanged;
        }

        /// <summary>Lowest value shown; NaN = taken from the data.</summary>
        public double Minimum { get; set; } = double.NaN;

        /// <summary>Highest value shown; NaN = taken from the data.</summary>
        public double Maximum { get; set; } = double.NaN;

        /// <summary>Distance between labels; 0 or NaN = automatic.</summary>
        public double Interval { get; set; }

        public IntervalAutoMode IntervalAutoMode { get; set; } = IntervalAutoMode.FixedCount;

        public bool IsMarginVisible { get; set; } = true;

        public bool IsStartedFromZero { get; set; } = true;

        public Grid MajorGrid { get; } = new Grid();

        public LabelStyle LabelStyle { get; } = new LabelStyle();

        public StripLinesCollection StripLines { get; } = new StripLinesCollection();
    }

    /// <summary>Grid lines of an axis.</summary>
    public class Grid
    {
        public bool Enabled { get; set; } = true;

        /// <summary>Distance between grid lines; 0 or NaN = the axis interval.</summary>
        public double Interval { get; set; }
    }

    /// <summary>Labels of an axis.</summary>
    public class LabelStyle
    {
        /// <summary>Whether the labels at the two ends of the axis are drawn.</summary>
        public bool IsEndLabelVisible { get; set; } = true;
    }

    /// <summary>
    /// A band across the chart area from IntervalOffset to IntervalOffset + StripWidth. With a
    /// width of 0 it is a line drawn in BorderColor (nothing when BorderColor is empty).
    /// </summary>
    public class StripLine : ChartElement
    {
        public double IntervalOffset { get; set; }

        public double StripWidth { get; set; }

        public Color BorderColor { get; set; } = Color.Empty;

        public int BorderWidth { get; set; } = 1;

        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;

        public Color BackColor { get; set; } = Color.Empty;

        public string Text { get; set; } = "";

        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>Along the line: Near = left, Center, Far = right.</summary>
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;

        /// <summary>Across the line: Near = above it, Center = on it, Far = below it.</summary>
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
    }
}
