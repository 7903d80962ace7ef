/*
 * Builds a quality report for one measuring point from a chart in the main window: a copy of its
 * curve and limit lines, plus a table of eleven figures. The chart comes either from a caller
 * through SetChart, which also hides the point picker, or from the picker. A choice in the picker
 * finds the chart by its Tag and takes the sample count from the main window's numBox1 and
 * numBox2. ShowReport rebuilds everything from reportChart on each call, reading the point's
 * target and limits from project_config.
 */
namespace DAS_Main
{
    using DAS_Main.Helper;
    using Lu.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// 质量报告：一个测点的曲线和统计
    /// </summary>
    public partial class frmQualityReport : Form
    {
        private frmMain mainForm = null;

        private SQLiteHelper db = null;

        //语言字典
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();

        // 报告的图表（主窗口的测点图表）和样本数（组数 × 子组大小）
        private Chart reportChart = null;
        /// <summary>
        /// The report shows this count as given; it is not counted from the readings.
        /// </summary>
        private int reportSampleCount = 0;

        public frmQualityReport(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
            db = mainForm.sqlHelper;
        }

        private void frmQualityReport_Load(object sender, EventArgs e)
        {
            //加载多语言
            var lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);

            // Opened without a chart, the report offers the points of the main window's charts.
            lblPoint.Visible = cboPoint.Visible = reportChart == null;
            // The picker lists each chart's Tag, which is the point it shows. It is filled even
            // when hidden.
            foreach (Control ctl in MainCharts())
            {
                cboPoint.Items.Add(ctl.Tag);
            }
            // Does nothing until a chart has been set.
            ShowReport();
        }

        /// <summary>
        /// 设置报告的图表，sampleCount 为组数 × 子组大小
        /// </summary>
        public void SetChart(Chart chart, int sampleCount)
        {
            reportChart = chart;
            reportSampleCount = sampleCount;
            // Before the window shows, Load draws the report once the language texts are read.
            if (IsHandleCreated)
                ShowReport();
        }

        // 主窗口的测点图表
        private Control.ControlCollection MainCharts()
        {
            // Searches the main window's whole control tree by name and takes the first match. Its
            // children are the point charts, each tagged with its point.
            return mainForm.Controls.Find("flowLayoutPanel1", true)[0].Controls;
        }

        private void cboPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: 25 in numBox1 and 5 in numBox2 give a sample count of 125.
            var numRow = ((NumericUpDown)mainForm.Controls.Find("numBox1", true)[0]).Value.ToInt();
            var numCol = ((NumericUpDown)mainForm.Controls.Find("numBox2", true)[0]).Value.ToInt();
            foreach (Control ctl in MainCharts())
            {
                // The combo items are the Tags themselves, so Equals finds the chart the chosen
                // item came from.
                if (ctl.Tag.Equals(cboPoint.SelectedItem))
                    SetChart((Chart)ctl, numRow * numCol);
            }
        }

        // 画出图表的读数和上下限线，列出统计
        private void ShowReport()
        {
            if (reportChart == null)
                return;

            // Cleared first so that each call replaces the report instead of adding to it.
            chartReport.Titles.Clear();
            chartReport.ChartAreas.Clear();
            chartReport.Series.Clear();
            foreach (Title title in reportChart.Titles)
            {
                // Only the title text is copied; fonts and colours keep the report chart's
                // defaults.
                chartReport.Titles.Add(title.Text);
            }

            // The axes and the strip lines (grid and limit lines) are copied, not shared, so the
            // main window's chart keeps its own.
            ChartArea chartArea = new ChartArea();
            if (reportChart.ChartAreas.Count > 0)
            {
                CopyAxis(reportChart.ChartAreas[0].AxisX, chartArea.AxisX);
                CopyAxis(reportChart.ChartAreas[0].AxisY, chartArea.AxisY);
                foreach (StripLine line in reportChart.ChartAreas[0].AxisY.StripLines)
                {
                    chartArea.AxisY.StripLines.Add(new StripLine()
                    {
                        IntervalOffset = line.IntervalOffset,
                        StripWidth = line.StripWidth,
                        BorderColor = line.BorderColor,
                        BorderWidth = line.BorderWidth,
                        BorderDashStyle = line.BorderDashStyle,
                        BackColor = line.BackColor,
                        Text = line.Text,
                        ForeColor = line.ForeColor
                    });
                }
            }
            chartReport.ChartAreas.Add(chartArea);

            // A chart without limits has no series; an empty point is a point without a reading.
            Series series = new Series();
            series.ChartArea = chartArea.Name;
            List<double> values = new List<double>();
            if (reportChart.Series.Count > 0)
            {
                series.ChartType = reportChart.Series[0].ChartType;
                foreach (DataPoint p in reportChart.Series[0].Points)
                {
                    // Empty points are skipped, so they neither appear in the curve nor count in
                    // the figures.
                    if (p.IsEmpty)
                        continue;
                    values.Add(p.YValues[0]);
                    // Only the X value and the first Y value of each point are copied.
                    series.Points.AddXY(p.XValue, p.YValues[0]);
                }
            }
            chartReport.Series.Add(series);

            // 测点的标准值、上限、下限（config_type 3、4、5）
            string columnName = "point" + reportChart.Tag.ToInt();
            // Each point has its own column, so Tag 7 reads column point7. A missing row leaves
            // its figure blank.
            string target = "", upper = "", lower = "";
            DataTable dt = db.Select("project_config", "config_type," + columnName, "project_id=@project_id and config_type in (3,4,5)", "", new Dictionary<string, object> { { "project_id", mainForm.projectId } });
            foreach (DataRow row in dt.Rows)
            {
                if (row["config_type"].ToInt() == 3) target = row[columnName].ToString();
                if (row["config_type"].ToInt() == 4) upper = row[columnName].ToString();
                // If a type has more than one row, the last one read wins.
                if (row["config_type"].ToInt() == 5) lower = row[columnName].ToString();
            }

            // Item names are matched to the figures by index, so the localized entry needs these
            // eleven comma-separated parts.
            string[] items = MultiLanguageUtil.GetDicText(languageDictList, "ReportItems", "样本数,最大值,最小值,极差,平均值,标准偏差,总体标准偏差,上限,下限,标准值,合格率").Split(',');
            // The statistics start blank, so a chart without readings still lists the sample count
            // and the limits.
            object[] figures = new object[] { reportSampleCount, "", "", "", "", "", "", upper, lower, target, "" };
            if (values.Count > 0)
            {
                figures[1] = Math.Round(values.Max(), 4);
                figures[2] = Math.Round(values.Min(), 4);
                // Example: readings 9.8, 10.1 and 10.3 give a range of 0.5. Each figure is rounded
                // to four places.
                figures[3] = Math.Round(values.Max() - values.Min(), 4);
                figures[4] = Math.Round(values.Average(), 4);
                figures[5] = Math.Round(CommonHelper.CalculateStandardDeviation(values.ToArray()), 4);
                figures[6] = Math.Round(CommonHelper.CalculateStandardDeviationP(values), 4);
                // Values equal to either limit pass, as in the main window's pass rate.
                if (upper.IsNotEmpty() && lower.IsNotEmpty())
                {
                    // Example: with lower 9.9 and upper 10.2, the readings above give 1 pass out
                    // of 3, shown as 33.33%.
                    int passCount = values.Count(v => v >= lower.ToDouble() && v <= upper.ToDouble());
                    figures[10] = Math.Round((double)passCount / values.Count * 100, 2) + "%";
                }
            }
            dgReport.Rows.Clear();
            for (int i = 0; i < items.Length; i++)
            {
                // Row i pairs item i with figure i, giving eleven rows in label order.
                dgReport.Rows.Add(items[i], figures[i]);
            }
        }

        private static void CopyAxis(Axis from, Axis to)
        {
            // Only the range, interval and major grid setting are copied; all other axis settings
            // keep their defaults.
            to.Minimum = from.Minimum;
            to.Maximum = from.Maximum;
            to.Interval = from.Interval;
            to.MajorGrid.Enabled = from.MajorGrid.Enabled;
        }
    }
}
