// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: the enums the project uses, with the member names and values of the Windows ones.

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Chart type of a series. Every type is drawn here as a polyline with markers.</summary>
    public enum SeriesChartType
    {
        Line = 3,
        Spline = 4,
    }

    /// <summary>How an axis interval is chosen when it is automatic.</summary>
    public enum IntervalAutoMode
    {
        FixedCount = 0,
    }

    /// <summary>Line dash style.</summary>
    public enum ChartDashStyle
    {
        DashDot = 2,
        DashDotDot = 3,
        Solid = 5,
    }

    /// <summary>Image format for <see cref="Chart.SaveImage(System.IO.Stream, ChartImageFormat)"/>.</summary>
    public enum ChartImageFormat
    {
        Png = 1,
    }
}
