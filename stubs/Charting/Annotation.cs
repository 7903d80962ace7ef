// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: annotations (text drawn over the chart).

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Base of the annotations. X and Y are read here as percentages of the chart's size
    /// (NaN = 0); the attached axes are kept but not used for placing.
    /// </summary>
    public abstract class Annotation : ChartNamedElement
    {
        public double X { get; set; } = double.NaN;

        public double Y { get; set; } = double.NaN;

        /// <summary>Width in percent of the chart; NaN = as wide as the text.</summary>
        public double Width { get; set; } = double.NaN;

        /// <summary>Height in percent of the chart; NaN = as high as the text.</summary>
        public double Height { get; set; } = double.NaN;

        public bool Visible { get; set; } = true;

        public Axis AxisX { get; set; }

        public Axis AxisY { get; set; }

        public string AxisXName { get; set; } = "";

        public string YAxisName { get; set; } = "";

        public bool IsSizeAlwaysRelative { get; set; } = true;

        public Color ForeColor { get; set; } = Color.Black;

        public Color BackColor { get; set; } = Color.Empty;

        public Color LineColor { get; set; } = Color.Empty;

        public Font Font { get; set; }

        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    /// <summary>An annotation showing a text.</summary>
    public class TextAnnotation : Annotation
    {
        public string Text { get; set; } = "";
    }

    /// <summary>A group of annotations, placed relative to the group's own X and Y.</summary>
    public class AnnotationGroup : Annotation
    {
        public AnnotationGroup()
        {
            Annotations.Changed = OnChanged;
        }

        public AnnotationCollection Annotations { get; } = new AnnotationCollection();
    }
}
