using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace DAS_Main.Helper
{
    /// <summary>
    /// 图表辅助类
    /// </summary>
    public class ChartHelper
    {
        /// <summary>
        /// 在图表区域中添加一条水平线（上限、下限等）
        /// </summary>
        /// <param name="chartArea">图表区域</param>
        /// <param name="value">水平线所在的Y值</param>
        /// <param name="text">水平线的标签文字，为空时不添加标签</param>
        /// <param name="color">线条和标签的颜色</param>
        /// <param name="dashStyle">线条样式</param>
        /// <param name="offset">标签相对水平线向上的偏移量（Y轴单位）</param>
        public static void AddHorizontalLine(ChartArea chartArea, double value, string text, Color color, ChartDashStyle dashStyle, double offset)
        {
            // A strip line of width 0 is drawn as a line at IntervalOffset, in BorderColor.
            StripLine line = new StripLine()
            {
                IntervalOffset = value,     // 所在Y值
                StripWidth = 0,             // 宽度为0即为一条线
                BorderColor = color,
                BorderWidth = 1,
                BorderDashStyle = dashStyle,
                BackColor = Color.Transparent
            };
            chartArea.AxisY.StripLines.Add(line);

            // The label is a second strip line without a border, lifted by offset so the text
            // sits clear of the line. A blank text adds no label at all.
            if (String.IsNullOrWhiteSpace(text))
            {
                return;
            }
            StripLine label = new StripLine()
            {
                IntervalOffset = value + offset,    // 标签所在Y值
                StripWidth = 0,
                BorderColor = Color.Empty,          // 不画线，只显示文字
                BorderWidth = 0,
                BackColor = Color.Transparent,
                Text = text,
                ForeColor = color,
                TextAlignment = StringAlignment.Far,        // 靠右
                TextLineAlignment = StringAlignment.Near    // 位于线的上方
            };
            chartArea.AxisY.StripLines.Add(label);
        }
    }
}
