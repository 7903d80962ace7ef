// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: the Chart control. It paints plainly: white background, the titles at the top, the
// Y range of the first chart area with its labels, that axis' strip lines, the first series as a
// polyline with small markers, and the annotations' text. SaveImage writes the same drawing.

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A chart control: chart areas, series, titles, legends and annotations.</summary>
    public class Chart : Control, ISupportInitialize
    {
        // The first colour of the Windows control's default palette.
        private static readonly Color SeriesColor = Color.FromArgb(65, 140, 240);

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;

            ChartAreas.Changed = InvalidateChart;
            Series.Changed = InvalidateChart;
            Titles.Changed = InvalidateChart;
            Legends.Changed = InvalidateChart;
            Annotations.Changed = InvalidateChart;
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();

        public SeriesCollection Series { get; } = new SeriesCollection();

        public TitleCollection Titles { get; } = new TitleCollection();

        public LegendCollection Legends { get; } = new LegendCollection();

        public AnnotationCollection Annotations { get; } = new AnnotationCollection();

        protected override Size DefaultSize => new Size(300, 300);

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Writes the chart, at its current size, to <paramref name="imageStream"/> as PNG.</summary>
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            if (imageStream == null) throw new ArgumentNullException(nameof(imageStream));
            int w = Math.Max(1, Width);
            int h = Math.Max(1, Height);
            using (Bitmap bitmap = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Render(g, new Rectangle(0, 0, w, h));
                }
                // The format argument is ignored and the image is always PNG, whereas Windows
                // writes it in the requested ChartImageFormat.
                bitmap.Save(imageStream, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        private void InvalidateChart()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired) BeginInvoke(new Action(Invalidate));
            else Invalidate();
        }

        /// <summary>Draws the whole chart into <paramref name="bounds"/>.</summary>
        private void Render(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The background is always cleared to white, so BackColor (set white in the
            // constructor) has no effect on the drawing; Windows paints the chart's BackColor.
            g.Clear(Color.White);
            Font font = Font;

            // Titles, centred, one under the other.
            float top = bounds.Top + 4;
            using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center })
            {
                // Titles always go at the top, centred, in the control's Font and in black;
                // Windows places each title by its Docking and draws it with the title's own Font
                // and ForeColor.
                foreach (Title title in Titles)
                {
                    if (string.IsNullOrEmpty(title.Text)) continue;
                    SizeF size = g.MeasureString(title.Text, font, bounds.Width);
                    g.DrawString(title.Text, font, Brushes.Black,
                        new RectangleF(bounds.Left, top, bounds.Width, size.Height), centred);
                    top += size.Height + 2;
                }
            }

            Rectangle plot = Rectangle.Empty;
            // Only the first chart area is drawn, filling the room under the titles, and Legends
            // are never drawn; Windows lays out and draws every area and legend.
            if (ChartAreas.Count > 0)
            {
                plot = RenderArea(g, ChartAreas[0], Rectangle.FromLTRB(bounds.Left, (int)Math.Ceiling(top) + 4,
                    bounds.Right, bounds.Bottom), font);
            }

            foreach (Annotation annotation in Annotations)
            {
                RenderAnnotation(g, annotation, bounds, plot, PointF.Empty, font);
            }
        }

        /// <summary>Draws a chart area (axes, labels, strip lines, first series); returns its plot rectangle.</summary>
        private Rectangle RenderArea(Graphics g, ChartArea area, Rectangle room, Font font)
        {
            // Only the first series is drawn, and always as a polyline with markers; Windows draws
            // every series, each by its ChartType.
            Series series = Series.Count > 0 ? Series[0] : null;
            List<DataPoint> points = new List<DataPoint>();
            if (series != null)
            {
                foreach (DataPoint p in series.Points)
                {
                    if (!p.IsEmpty && p.YValues.Length > 0) points.Add(p);
                }
            }

            Range(area.AxisX, points, p => p.XValue, out double xMin, out double xMax);
            Range(area.AxisY, points, p => p.YValues[0], out double yMin, out double yMax);

            // Y labels decide the left margin.
            List<double> yLabels = Labels(area.AxisY, yMin, yMax);
            float labelWidth = 0;
            foreach (double v in yLabels)
            {
                labelWidth = Math.Max(labelWidth, g.MeasureString(Format(v), font).Width);
            }
            int fontHeight = (int)Math.Ceiling(font.GetHeight(g));
            Rectangle plot = Rectangle.FromLTRB(room.Left + (int)labelWidth + 8, room.Top + fontHeight / 2,
                room.Right - 12, room.Bottom - fontHeight - 8);
            if (plot.Width < 4 || plot.Height < 4) return plot;

            Func<double, float> px = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);

            // Grid lines.
            using (Pen gridPen = new Pen(Color.LightGray))
            {
                if (area.AxisX.MajorGrid.Enabled)
                {
                    foreach (double v in Steps(area.AxisX, area.AxisX.MajorGrid.Interval, xMin, xMax))
                        g.DrawLine(gridPen, px(v), plot.Top, px(v), plot.Bottom);
                }
                if (area.AxisY.MajorGrid.Enabled)
                {
                    foreach (double v in Steps(area.AxisY, area.AxisY.MajorGrid.Interval, yMin, yMax))
                        g.DrawLine(gridPen, plot.Left, py(v), plot.Right, py(v));
                }
            }

            // Strip lines of the Y axis: bands, lines and their texts.
            GraphicsState state = g.Save();
            g.SetClip(plot);
            // Only the Y axis' strip lines are drawn, each once at IntervalOffset; Windows also
            // draws the X axis' strip lines and repeats a strip every Interval when Interval is
            // set.
            foreach (StripLine strip in area.AxisY.StripLines)
            {
                float y = py(strip.IntervalOffset);
                if (strip.StripWidth > 0 && !strip.BackColor.IsEmpty && strip.BackColor.A > 0)
                {
                    float y2 = py(strip.IntervalOffset + strip.StripWidth);
                    using (Brush band = new SolidBrush(strip.BackColor))
                        g.FillRectangle(band, plot.Left, Math.Min(y, y2), plot.Width, Math.Abs(y - y2));
                }
                else if (strip.StripWidth <= 0 && !strip.BorderColor.IsEmpty && strip.BorderWidth > 0)
                {
                    using (Pen pen = new Pen(strip.BorderColor, strip.BorderWidth))
                    {
                        pen.DashStyle = ToDashStyle(strip.BorderDashStyle);
                        g.DrawLine(pen, plot.Left, y, plot.Right, y);
                    }
                }
                if (!string.IsNullOrEmpty(strip.Text))
                {
                    SizeF size = g.MeasureString(strip.Text, font);
                    float tx = strip.TextAlignment == StringAlignment.Near ? plot.Left + 2
                        : strip.TextAlignment == StringAlignment.Center ? plot.Left + (plot.Width - size.Width) / 2
                        : plot.Right - size.Width - 2;
                    float ty = strip.TextLineAlignment == StringAlignment.Near ? y - size.Height
                        : strip.TextLineAlignment == StringAlignment.Center ? y - size.Height / 2
                        : y;
                    using (Brush brush = new SolidBrush(strip.ForeColor))
                        g.DrawString(strip.Text, font, brush, tx, ty);
                }
            }
            g.Restore(state);

            // Axis lines and labels.
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                foreach (double v in yLabels)
                {
                    g.DrawLine(Pens.Gray, plot.Left - 3, py(v), plot.Left, py(v));
                    g.DrawString(Format(v), font, Brushes.Black, plot.Left - 4, py(v), right);
                }
            }
            using (StringFormat below = new StringFormat { Alignment = StringAlignment.Center })
            {
                foreach (double v in Labels(area.AxisX, xMin, xMax))
                {
                    g.DrawLine(Pens.Gray, px(v), plot.Bottom, px(v), plot.Bottom + 3);
                    g.DrawString(Format(v), font, Brushes.Black, px(v), plot.Bottom + 4, below);
                }
            }

            // The first series: a polyline through its points (broken at empty points), with markers.
            if (series != null)
            {
                state = g.Save();
                g.SetClip(Rectangle.Inflate(plot, 3, 3));
                using (Pen line = new Pen(SeriesColor, 2))
                using (Brush marker = new SolidBrush(SeriesColor))
                {
                    PointF? previous = null;
                    foreach (DataPoint p in series.Points)
                    {
                        if (p.IsEmpty || p.YValues.Length == 0)
                        {
                            previous = null;
                            continue;
                        }
                        PointF current = new PointF(px(p.XValue), py(p.YValues[0]));
                        if (previous.HasValue) g.DrawLine(line, previous.Value, current);
                        g.FillEllipse(marker, current.X - 2.5f, current.Y - 2.5f, 5, 5);
                        previous = current;
                    }
                }
                g.Restore(state);
            }
            return plot;
        }

        /// <summary>
        /// Draws an annotation's text. Attached to axes, X and Y are axis values (NaN = the plot's
        /// left/top); otherwise percentages of the chart (NaN = 0). The box is kept inside the plot
        /// (or the chart) so the text stays readable.
        /// </summary>
        private void RenderAnnotation(Graphics g, Annotation annotation, Rectangle bounds, Rectangle plot,
            PointF offset, Font font)
        {
            if (!annotation.Visible) return;
            bool onAxes = annotation.AxisX != null && annotation.AxisY != null && !plot.IsEmpty && ChartAreas.Count > 0;
            Rectangle room = onAxes ? plot : bounds;
            float x, y;
            if (onAxes)
            {
                // Anchored annotations use the first area's axes, not the annotation's AxisX and
                // AxisY, and only those axes' explicit Minimum and Maximum; with an automatic
                // range the text goes to the plot's left or top edge, where Windows places it at
                // its value on the computed range.
                Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
                x = double.IsNaN(annotation.X) || double.IsNaN(ax.Minimum) || double.IsNaN(ax.Maximum) || ax.Maximum <= ax.Minimum
                    ? plot.Left
                    : (float)(plot.Left + (annotation.X - ax.Minimum) / (ax.Maximum - ax.Minimum) * plot.Width);
                y = double.IsNaN(annotation.Y) || double.IsNaN(ay.Minimum) || double.IsNaN(ay.Maximum) || ay.Maximum <= ay.Minimum
                    ? plot.Top
                    : (float)(plot.Bottom - (annotation.Y - ay.Minimum) / (ay.Maximum - ay.Minimum) * plot.Height);
            }
            else
            {
                x = bounds.Left + offset.X + (float)((double.IsNaN(annotation.X) ? 0 : annotation.X) * bounds.Width / 100);
                y = bounds.Top + offset.Y + (float)((double.IsNaN(annotation.Y) ? 0 : annotation.Y) * bounds.Height / 100);
            }

            if (annotation is AnnotationGroup group)
            {
                PointF inner = new PointF(x - bounds.Left, y - bounds.Top);
                foreach (Annotation child in group.Annotations)
                {
                    RenderAnnotation(g, child, bounds, plot, inner, font);
                }
                return;
            }

            TextAnnotation text = annotation as TextAnnotation;
            if (text == null || string.IsNullOrEmpty(text.Text)) return;
            Font textFont = annotation.Font ?? font;
            SizeF size = g.MeasureString(text.Text, textFont);
            RectangleF box = new RectangleF(x, y, size.Width + 4, size.Height + 2);
            if (box.Right > room.Right) box.X = room.Right - box.Width;
            if (box.Bottom > room.Bottom) box.Y = room.Bottom - box.Height;
            if (box.X < room.Left) box.X = room.Left;
            if (box.Y < room.Top) box.Y = room.Top;

            if (!annotation.BackColor.IsEmpty)
            {
                using (Brush back = new SolidBrush(annotation.BackColor)) g.FillRectangle(back, box);
            }
            if (!annotation.LineColor.IsEmpty)
            {
                using (Pen border = new Pen(annotation.LineColor)) g.DrawRectangle(border, box.X, box.Y, box.Width, box.Height);
            }
            using (StringFormat format = ToStringFormat(annotation.Alignment))
            using (Brush fore = new SolidBrush(annotation.ForeColor))
            {
                g.DrawString(text.Text, textFont, fore, box, format);
            }
        }

        /// <summary>The axis range: Minimum/Maximum when set, else the extent of the points.</summary>
        private static void Range(Axis axis, List<DataPoint> points, Func<DataPoint, double> value,
            out double min, out double max)
        {
            double dataMin = double.NaN, dataMax = double.NaN;
            foreach (DataPoint p in points)
            {
                double v = value(p);
                if (double.IsNaN(dataMin) || v < dataMin) dataMin = v;
                if (double.IsNaN(dataMax) || v > dataMax) dataMax = v;
            }
            // An unset Minimum or Maximum takes the exact data extent; Windows by default starts
            // the Y axis at zero and rounds the range out to its interval.
            min = !double.IsNaN(axis.Minimum) ? axis.Minimum : !double.IsNaN(dataMin) ? dataMin : 0;
            max = !double.IsNaN(axis.Maximum) ? axis.Maximum : !double.IsNaN(dataMax) ? dataMax : min + 1;
            if (max <= min)
            {
                if (double.IsNaN(axis.Minimum)) min = max - 1;
                else max = min + 1;
            }
        }

        /// <summary>The axis interval: Interval when set, else about five steps across the range.</summary>
        private static double StepOf(double interval, double min, double max)
        {
            if (interval > 0 && !double.IsNaN(interval) && (max - min) / interval <= 200) return interval;
            double raw = (max - min) / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / magnitude;
            return (n < 1.5 ? 1 : n < 3 ? 2 : n < 7 ? 5 : 10) * magnitude;
        }

        /// <summary>Values from the first multiple of the step at or above min, up to max.</summary>
        private static List<double> Steps(Axis axis, double interval, double min, double max)
        {
            double step = StepOf(interval > 0 ? interval : axis.Interval, min, max);
            List<double> values = new List<double>();
            // An explicit Minimum is where the steps start, as on Windows.
            double first = !double.IsNaN(axis.Minimum) ? min : Math.Ceiling(min / step - 1e-9) * step;
            for (int k = 0; ; k++)
            {
                double v = first + k * step;
                if (v > max + step * 1e-9) break;
                values.Add(v);
            }
            return values;
        }

        private static List<double> Labels(Axis axis, double min, double max)
        {
            List<double> values = Steps(axis, axis.Interval, min, max);
            if (!axis.LabelStyle.IsEndLabelVisible)
            {
                double eps = (max - min) * 1e-9;
                values.RemoveAll(v => Math.Abs(v - min) <= eps || Math.Abs(v - max) <= eps);
            }
            return values;
        }

        private static string Format(double v)
        {
            // Labels always use the general format in the current culture; Windows formats them by
            // the axis' LabelStyle.Format.
            return Math.Round(v, 10).ToString("G", CultureInfo.CurrentCulture);
        }

        private static DashStyle ToDashStyle(ChartDashStyle style)
        {
            switch (style)
            {
                case ChartDashStyle.DashDot: return DashStyle.DashDot;
                case ChartDashStyle.DashDotDot: return DashStyle.DashDotDot;
                // Dash and Dot fall through to Solid here; Windows draws them dashed and dotted.
                default: return DashStyle.Solid;
            }
        }

        private static StringFormat ToStringFormat(ContentAlignment alignment)
        {
            StringFormat format = new StringFormat();
            int a = (int)alignment;
            // ContentAlignment: 1/2/4 top, 16/32/64 middle, 256/512/1024 bottom; left/center/right within each.
            format.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
            format.LineAlignment = a < 16 ? StringAlignment.Near : a < 256 ? StringAlignment.Center : StringAlignment.Far;
            return format;
        }
    }
}
