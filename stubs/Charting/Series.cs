// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: series, data points, titles and legends.

using System.Collections;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A data series, drawn in the chart area named by <see cref="ChartArea"/>.</summary>
    public class Series : ChartNamedElement
    {
        public Series()
        {
            Points = new DataPointCollection();
            Points.Changed = OnChanged;
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;

        /// <summary>Name of the chart area the series is drawn in.</summary>
        public string ChartArea { get; set; } = "";

        /// <summary>Name of the legend the series is listed in.</summary>
        public string Legend { get; set; } = "";

        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();

        public DataPointCollection Points { get; }
    }

    /// <summary>Label placement settings of a series (kept, not used for drawing).</summary>
    public class SmartLabelStyle
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>One point: an X value and its Y values. An empty point is not drawn.</summary>
    public class DataPoint : ChartElement
    {
        private double xValue;
        private double[] yValues = { 0 };
        private bool isEmpty;

        public DataPoint() { }

        public DataPoint(double xValue, double yValue)
        {
            this.xValue = xValue;
            yValues = new[] { yValue };
        }

        public double XValue
        {
            get { return xValue; }
            set { xValue = value; OnChanged(); }
        }

        public double[] YValues
        {
            get { return yValues; }
            set { yValues = value ?? new double[] { 0 }; OnChanged(); }
        }

        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; OnChanged(); }
        }
    }

    /// <summary>The points of a series.</summary>
    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection() { }

        /// <summary>Adds a point and returns its index.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint();
            double x = ToDouble(xValue, out bool xEmpty);
            point.XValue = xEmpty ? Count + 1 : x;
            FillY(point, yValue);
            Add(point);
            return Count - 1;
        }

        /// <summary>
        /// Replaces the points with one per X value, taking the Y values from the same position of
        /// each Y list. A null, DBNull or blank Y (such as "") gives an empty point with Y 0, as on
        /// Windows.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            if (xValue == null) throw new ArgumentNullException(nameof(xValue));
            if (yValues == null || yValues.Length == 0) throw new ArgumentNullException(nameof(yValues));

            ArrayList xs = new ArrayList();
            foreach (object x in xValue) xs.Add(x);
            ArrayList[] ys = new ArrayList[yValues.Length];
            for (int i = 0; i < yValues.Length; i++)
            {
                ys[i] = new ArrayList();
                foreach (object y in yValues[i]) ys[i].Add(y);
                if (ys[i].Count != xs.Count)
                {
                    throw new ArgumentException("The X and Y value lists have different lengths.", nameof(yValues));
                }
            }

            Clear();
            for (int i = 0; i < xs.Count; i++)
            {
                DataPoint point = new DataPoint();
                double x = ToDouble(xs[i], out bool xEmpty);
                point.XValue = xEmpty ? i + 1 : x;
                object[] row = new object[ys.Length];
                for (int j = 0; j < ys.Length; j++) row[j] = ys[j][i];
                FillY(point, row);
                Add(point);
            }
        }

        private static void FillY(DataPoint point, object[] yValue)
        {
            if (yValue == null || yValue.Length == 0)
            {
                point.YValues = new double[] { 0 };
                point.IsEmpty = true;
                return;
            }
            double[] ys = new double[yValue.Length];
            bool empty = false;
            for (int i = 0; i < yValue.Length; i++)
            {
                ys[i] = ToDouble(yValue[i], out bool e);
                empty |= e;
            }
            point.YValues = ys;
            point.IsEmpty = empty;
        }

        /// <summary>A number, or 0 with <paramref name="empty"/> set for null, DBNull, blank or unreadable text.</summary>
        private static double ToDouble(object value, out bool empty)
        {
            empty = false;
            if (value == null || value is DBNull) { empty = true; return 0; }
            if (value is string s)
            {
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out double d)
                    || double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                empty = true;
                return 0;
            }
            if (value is DateTime dt) return dt.ToOADate();
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                empty = true;
                return 0;
            }
        }
    }

    /// <summary>A title, drawn centred at the top of the chart.</summary>
    public class Title : ChartNamedElement
    {
        public Title() { }

        public Title(string text)
        {
            Text = text;
        }

        public string Text { get; set; } = "";
    }

    /// <summary>A legend (kept, not drawn).</summary>
    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;

        public string Title { get; set; } = "";
    }
}
