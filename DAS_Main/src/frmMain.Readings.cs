/*
 * Handles the readings side of the main form: serial bytes are gathered per device, decoded values
 * go into the device table and are checked against each point's limits, and the measurement table
 * dtLast is summed up into the statistic rows of dtConfig. Several methods call themselves again
 * on the UI thread through Invoke, so serial and timer threads can call them. dtConfig is shared
 * by all of them: row 0 holds decimal places, rows 4 and 5 the limits, and rows 6 to 14 are filled
 * by CalcStatistics and written to project_config by saveConfigData. createSerialNumber and
 * resetSerialNumber share the serial counters. saveListData makes project_data match dtLast by
 * deleting records no longer listed and inserting rows that have no id yet.
 */
using DAS_Main.Common;
using DAS_Main.Helper;
using DAS_Main.Models;
using DAS_Models;
using Lu.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DAS_Main
{
    public partial class frmMain : Form
    {
        #region 数据处理

        /// <summary>
        /// 向图表追加数据点
        /// </summary>
        /// <param name="point">位置</param>
        /// <param name="val">数值</param>
        private void ChartPointAddValue(int point, decimal val)
        {
            // Called from non-UI threads, so the call is replayed on the UI thread with the same
            // arguments, and this invocation does nothing else.
            if (this.InvokeRequired)
            {
                this.Invoke(new ChartPointAddValueDelegate(ChartPointAddValue), new object[] { point, val });
            }
            else
            {
                bool chartInitFlag = false;
                #region 检测配置信息是否设置完全

                // A rebuild is needed when row 4 or row 5 of the config column "point" plus the
                // point number is empty. The check runs once per entry of pointList, so an empty
                // pointList skips it. ChartInit then rebuilds the charts and this value is not
                // added.
                foreach (int p in pointList)
                {
                    string pointName = "point" + point.ToString();
                    int decPlace = Ext.ToInt(dtConfig.Rows[0][pointName]);
                    double maxVal = Math.Round(Ext.ToDouble(dtConfig.Rows[5][pointName]), decPlace);
                    double minVal = Math.Round(Ext.ToDouble(dtConfig.Rows[4][pointName]), decPlace);
                    double targetVal = Math.Round(Ext.ToDouble(dtConfig.Rows[3][pointName]), decPlace);

                    if (Ext.IsEmpty(dtConfig.Rows[5][pointName]) ||
                        Ext.IsEmpty(dtConfig.Rows[4][pointName]))
                    {
                        chartInitFlag = true;
                        break;
                    }
                }

                if (chartInitFlag)
                {
                    ChartInit();
                    return;
                }

                #endregion

                #region 检测Chart是否存在数据值未达到限定值

                // Second reason to rebuild: the chart for this point holds exactly one point. An
                // empty chart passes this check but gets no value below either.
                chartInitFlag = false;
                foreach (Control ctl in flowLayoutPanel1.Controls)
                {
                    // Every child of flowLayoutPanel1 must be a Chart, or this cast throws
                    // InvalidCastException.
                    Chart chart = (Chart)ctl;
                    if (chart.Name != "chart_" + point.ToString())
                    {
                        continue;
                    }

                    if (chart.Series[0].Points.Count > 0)
                    {
                        if (chart.Series[0].Points.Count < 2)
                        {
                            chartInitFlag = true;
                            break;
                        }
                    }
                }

                if (chartInitFlag)
                {
                    ChartInit();
                    return;
                }

                #endregion

                foreach (Control ctl in flowLayoutPanel1.Controls)
                {
                    Chart chart = (Chart)ctl;
                    if (chart.Name != "chart_" + point.ToString())
                    {
                        continue;
                    }

                    if (chart.Series[0].Points.Count > 0)
                    {
                        // Sliding window whose capacity is AxisX.Maximum. Below it, a point is
                        // added at the last X plus 1. At capacity, each Y value moves one slot
                        // left and the new value fills the last slot, so the X values stay fixed.
                        // Example with Maximum 3 and Y values 5, 6, 7: adding 8 gives 6, 7, 8.
                        int totalCount = Ext.ToInt(chart.ChartAreas[0].AxisX.Maximum);
                        if (chart.Series[0].Points.Count < totalCount)
                        {
                            DataPoint lastPoint = chart.Series[0].Points[chart.Series[0].Points.Count - 1];
                            chart.Series[0].Points.AddXY(lastPoint.XValue + 1, val);
                        }
                        else
                        {
                            // Each point takes its right neighbour's YValues array. The last point
                            // then gets a new array, so no two points end up sharing one.
                            for (int i = 0; i < chart.Series[0].Points.Count; i++)
                            {
                                if ((i + 1) < chart.Series[0].Points.Count)
                                {
                                    chart.Series[0].Points[i].YValues = chart.Series[0].Points[i + 1].YValues;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            chart.Series[0].Points[chart.Series[0].Points.Count - 1].YValues = new double[] { (double)val };
                        }
                    }
                }
            }
        }

        private void DynamicChart_Click(object sender, EventArgs e)
        {
            // Each number box is clamped to at least 1, and the product is the grid size. Example:
            // 0 rows and 4 columns give 1 x 4 = 4, passed to the report with the clicked chart.
            int flowRows = Ext.ToInt(numBox1.Value);
            int flowCols = Ext.ToInt(numBox2.Value);
            flowRows = flowRows > 0 ? flowRows : 1;
            flowCols = flowCols > 0 ? flowCols : 1;
            int flowTotalNum = flowRows * flowCols;

            // The sender must be one of the charts. The report opens modally and is disposed once
            // it closes.
            frmQualityReport frm = new frmQualityReport(this);
            Chart chart = (Chart)sender;
            frm.SetChart(chart, flowTotalNum);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Only the on-screen order changes. The column keeps its index in dgv.Columns and in the
        /// bound data.
        /// </summary>
        private void FixColumnLeft(DataGridView dgv, int columnIndex)
        {
            dgv.Columns[columnIndex].DisplayIndex = 0;
        }

        private void FixColumnRight(DataGridView dgv, int columnIndex)
        {
            dgv.Columns[columnIndex].DisplayIndex = dgv.ColumnCount - 1;
        }
        
        /// <summary>
        /// Returns the next product number and moves the counters on. Each call counts one reading
        /// in dataIndex and collection_total. The number is zero-padded to the length of
        /// project.serial_number and is not cut when it is longer.
        /// </summary>
        private string createSerialNumber()
        {
            string serial_number = "";
            // With repeats, repeat_count readings share one number, told apart by a -1, -2 and so
            // on suffix. The number only moves on at the first repeat. Example: repeat_count 3,
            // pattern "0001", step 1, counter 0: calls give 0001-1, 0001-2, 0001-3, then 0002-1.
            if (project.repeat_count > 1)
            {
                if ((collection_repeat_count + 1) > project.repeat_count)
                {
                    collection_repeat_count = 0;
                }
                collection_repeat_count += 1;
                if (collection_repeat_count == 1)
                {
                    collection_serial_number += Ext.ToInt(project.auto_increment);
                }

                dataIndex += 1;
                collection_total += 1;
                int serial_num_len = project.serial_number.Length;
                serial_number = collection_serial_number.ToString().PadLeft(serial_num_len, '0');
                serial_number += "-" + collection_repeat_count.ToString();
            }
            else
            {
                // Without repeats, each call adds auto_increment and no suffix is used. Example:
                // counter 7, step 2, pattern "000" gives "009".
                dataIndex += 1;
                collection_total += 1;
                int serial_num_len = project.serial_number.Length;
                collection_serial_number += Ext.ToInt(project.auto_increment);
                serial_number = collection_serial_number.ToString().PadLeft(serial_num_len, '0');
            }

            return serial_number;
        }

        /// <summary>
        /// 重置产品流水号
        /// </summary>
        public void resetSerialNumber()
        {
            // With no rows, the counter is set one step below the project's start number, so the
            // next createSerialNumber returns that start number. Example: start "0100" with step 1
            // gives 99, then "0100".
            if (dtLast.Rows.Count == 0)
            {
                collection_total = 0;
                collection_serial_number = Ext.ToInt(project.serial_number) - Ext.ToInt(project.auto_increment);
                return;
            }

            // The last row is found by the grid's row count, so dgLast must show exactly the rows
            // of dtLast.
            DataRow drLast = dtLast.Rows[dgLast.Rows.Count - 1];
            string stitle = drLast["title"].ToString();
            if (Ext.IsEmpty(stitle))
            {
                return;
            }

            // Only the part before the first '-' is the number: title "0005-2" gives 5. Both
            // counters resume from it, so without repeats the next number is 5 plus
            // auto_increment. A result of zero or less becomes 1.
            string[] sNo = stitle.Split('-');
            if (sNo.Length == 0)
            {
                return;
            }

            int serialNo = Ext.ToInt(sNo[0]);

            collection_total = collection_serial_number = serialNo > 0 ? serialNo : 1;
        }

        /// <summary>
        /// 统计结果数据
        /// </summary>
        private void CalcStatistics()
        {
            // Reads grid cells and sets their colours, so it must run on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new CalcStatisticsDelegate(CalcStatistics));
            }
            else
            {
                #region 最大值 最小值 公差带 平均值 标准偏差

                // With no readings, the method returns before touching rows 6 to 14, so they keep
                // their earlier values and nothing is saved.
                if (dtLast.Rows.Count == 0)
                {
                    return;
                }

                // Point columns start at index 3 of dgConfig, and their names key both dtConfig
                // and dtLast. This pass puts each point's maximum into row 6.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    decimal maxValue = 0;
                    string maxValueText = "";

                    for (int j = 0; j < dtLast.Rows.Count; j++)
                    {
                        DataRow dr = dtLast.Rows[j];
                        decimal drValue = Ext.ToDecimal(dr[pointName]);
                        // Blank cells are skipped. The first reading seeds the maximum, so a set
                        // of only negative values still yields its largest. A point whose
                        // readings are all blank leaves row 6 unchanged.
                        if (Ext.IsNotEmpty(dr[pointName]) && (drValue > maxValue || Ext.IsEmpty(maxValueText)))
                        {
                            maxValue = drValue;
                            maxValueText = dr[pointName].ToString();
                        }
                    }

                    if (Ext.IsNotEmpty(maxValueText))
                    {
                        dtConfig.Rows[6][pointName] = maxValue.ToString();
                    }
                }

                // This pass puts each point's minimum into row 7.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    decimal minValue = 0;
                    string minValueText = "";

                    for (int j = 0; j < dtLast.Rows.Count; j++)
                    {
                        DataRow dr = dtLast.Rows[j];
                        decimal drValue = Ext.ToDecimal(dr[pointName]);
                        // Mirrors the maximum: blank cells are skipped and the first reading seeds
                        // the minimum.
                        if (Ext.IsNotEmpty(dr[pointName]) && (drValue < minValue || Ext.IsEmpty(minValueText)))
                        {
                            minValue = drValue;
                            minValueText = dr[pointName].ToString();
                        }
                    }

                    if (Ext.IsNotEmpty(minValueText))
                    {
                        dtConfig.Rows[7][pointName] = minValue.ToString();
                    }
                }

                // Row 8 is the spread, maximum minus minimum, rounded to row 0's decimal places,
                // with a negative count treated as 0. Example: 10.25 and 10.05 with 2 places give
                // 0.20.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    decimal maxValue = Ext.ToDecimal(dtConfig.Rows[6][pointName]);
                    decimal minValue = Ext.ToDecimal(dtConfig.Rows[7][pointName]);
                    if (Ext.IsNotEmpty(dtConfig.Rows[6][pointName].ToString()) && Ext.IsNotEmpty(Ext.ToDecimal(dtConfig.Rows[7][pointName])))
                    {
                        int decPlace = Ext.ToInt(dtConfig.Rows[0][pointName]);
                        decPlace = decPlace > 0 ? decPlace : 0;
                        dtConfig.Rows[8][pointName] = Math.Round((maxValue - minValue), decPlace);
                    }
                }

                // Row 9 is the mean of the non-blank readings. The avgCount guard matters because
                // Average throws InvalidOperationException on an empty list. With no readings, row
                // 9 stays as it was.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    int avgCount = 0;
                    List<double> avgList = new List<double>();

                    for (int j = 0; j < dtLast.Rows.Count; j++)
                    {
                        if (Ext.IsEmpty(dtLast.Rows[j][pointName].ToString()))
                        {
                            continue;
                        }
                        avgCount += 1;

                        avgList.Add(Ext.ToDouble(dtLast.Rows[j][pointName]));
                    }
                    if (avgCount > 0)
                    {
                        int decPlace = Ext.ToInt(dtConfig.Rows[0][pointName]);
                        decPlace = decPlace > 0 ? decPlace : 0;
                        dtConfig.Rows[9][pointName] = Math.Round(avgList.Average(), decPlace);
                    }
                }

                // Row 10 is the standard deviation from CommonHelper, rounded like the mean, and
                // blank when the point has no readings.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    List<double> sigmaList = new List<double>();

                    for (int j = 0; j < dtLast.Rows.Count; j++)
                    {
                        if (Ext.IsEmpty(dtLast.Rows[j][pointName].ToString()))
                        {
                            continue;
                        }

                        sigmaList.Add(Ext.ToDouble(dtLast.Rows[j][pointName]));
                    }

                    int decPlace = Ext.ToInt(dtConfig.Rows[0][pointName]);
                    decPlace = decPlace > 0 ? decPlace : 0;
                    double sigmaValue = Math.Round(Ext.ToDouble(CommonHelper.CalculateStandardDeviation(sigmaList.ToArray())), decPlace);
                    dtConfig.Rows[10][pointName] = sigmaList.Count > 0 ? sigmaValue.ToString() : "";
                }

                #endregion

                #region PRR

                // Pass rate for row 11. A reading above row 4 or below row 5 fails and its cell
                // turns red. Any other reading passes and turns white. Blank cells are never
                // recoloured.
                for (int i = 3; i < dgConfig.Columns.Count; i++)
                {
                    string pointName = dgConfig.Columns[i].Name;
                    int totalCount = 0;
                    int passCount = 0;

                    for (int j = 0; j < dtLast.Rows.Count; j++)
                    {
                        decimal pointValue = Ext.ToDecimal(dtLast.Rows[j][pointName]);
                        decimal maxValue = Ext.ToDecimal(dtConfig.Rows[4][pointName]);
                        decimal minValue = Ext.ToDecimal(dtConfig.Rows[5][pointName]);
                        // A zero reading with both limits zero is left out of both the pass and
                        // the total count.
                        if (pointValue == 0 && maxValue == 0 && minValue == 0)
                        {
                            continue;
                        }

                        if (pointValue > maxValue || (pointValue < minValue))
                        {
                            if (Ext.IsNotEmpty(dtLast.Rows[j][pointName]))
                            {
                                dgLast.Rows[j].Cells[pointName].Style.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            passCount += 1;
                            if (Ext.IsNotEmpty(dtLast.Rows[j][pointName]))
                            {
                                dgLast.Rows[j].Cells[pointName].Style.BackColor = Color.White;
                            }
                        }

                        totalCount += 1;
                    }
                    if (passCount > 0)
                    {
                        // The share of counted readings that passed, to two decimals: 9 of 12
                        // gives "75%".
                        dtConfig.Rows[11][pointName] = Math.Round((double)passCount / (double)totalCount * 100, 2) + "%";
                    }
                    else
                    {
                        // With no passes, the rate is "0%" only when the point has a mean in row
                        // 9, and blank otherwise.
                        if (Ext.IsNotEmpty(dtConfig.Rows[9][pointName].ToString()))
                        {
                            dtConfig.Rows[11][pointName] = "0%";
                        }
                        else
                        {
                            dtConfig.Rows[11][pointName] = "";
                        }
                    }
                }

                #endregion

                #region Verify Result

                // Rows 12 to 14 keep their totals in column 3: the number of readings, the rows
                // within limits, and that share as a percentage.
                dtConfig.Rows[12][3] = dtLast.Rows.Count;

                int countOk = 0;
                for (int i = 0; i < dtLast.Rows.Count; i++)
                {
                    bool rowResult = true;

                    // dtConfig column j lines up with dtLast column j - 1, so the two tables must
                    // keep that one-column offset. A row fails when any point is outside its
                    // limits. Zero readings with zero limits are skipped.
                    for (int j = 3; j < dtConfig.Columns.Count; j++)
                    {
                        decimal pointValue = Ext.ToDecimal(dtLast.Rows[i][j - 1]);
                        decimal maxValue = Ext.ToDecimal(dtConfig.Rows[4][j]);
                        decimal minValue = Ext.ToDecimal(dtConfig.Rows[5][j]);
                        if (pointValue == 0 && maxValue == 0 && minValue == 0)
                        {
                            continue;
                        }

                        if (pointValue > maxValue || pointValue < minValue)
                        {
                            rowResult = false;
                        }
                    }

                    #region 计算当前数据是否已经采集完成

                    // A row is complete only when every column point0 to point(n-1) is filled,
                    // where n is the size of pointList. A column that does not exist counts as
                    // filled.
                    bool collectionFlag = true;
                    for (int j = 0; j < pointList.Count; j++)
                    {
                        string point = "point" + j.ToString();
                        for (int k = 0; k < dtLast.Columns.Count; k++)
                        {
                            if (dtLast.Columns[k].ColumnName != point)
                            {
                                continue;
                            }

                            string val = dtLast.Rows[i][k].ToString();
                            if (Ext.IsEmpty(val))
                            {
                                collectionFlag = false;
                                break;
                            }
                        }
                        if (!collectionFlag)
                        {
                            break;
                        }
                    }

                    #endregion

                    // markResultFlag needs every column from index 2 up to, but not including, the
                    // last column to be non-blank. The last column is the result column.
                    bool markResultFlag = true;
                    for (int j = 2; j < dtLast.Columns.Count - 1; j++)
                    {
                        if (Ext.IsEmpty(dtLast.Rows[i][j]))
                        {
                            markResultFlag = false;
                        }
                    }

                    // countOk counts every row within limits, complete or not. When markResultFlag
                    // holds, the result cell is coloured, and its text is "OK" or "NG" only if the
                    // row is also complete, otherwise blank. Without markResultFlag, the text is
                    // blanked and the colour left alone.
                    if (rowResult)
                    {
                        countOk += 1;
                        if (markResultFlag)
                        {
                            dtLast.Rows[i][dtLast.Columns.Count - 1] = collectionFlag ? "OK" : "";
                            if (dgLast.Rows[i].Cells[dtLast.Columns.Count - 1].Style.BackColor != Color.Green)
                            {
                                dgLast.Rows[i].Cells[dtLast.Columns.Count - 1].Style.BackColor = Color.Green;
                            }
                        }
                        else
                        {
                            dtLast.Rows[i][dtLast.Columns.Count - 1] = "";
                        }

                    }
                    else
                    {
                        if (markResultFlag)
                        {
                            dtLast.Rows[i][dtLast.Columns.Count - 1] = collectionFlag ? "NG" : "";
                            if (dgLast.Rows[i].Cells[dtLast.Columns.Count - 1].Style.BackColor != Color.Red)
                            {
                                dgLast.Rows[i].Cells[dtLast.Columns.Count - 1].Style.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            dtLast.Rows[i][dtLast.Columns.Count - 1] = "";
                        }
                    }
                }

                dtConfig.Rows[13][3] = countOk;
                // dtLast has at least one row here because of the early return, so the divisor is
                // never zero: 8 OK of 10 gives "80%".
                dtConfig.Rows[14][3] = Math.Round((double)countOk / (double)dtLast.Rows.Count * 100, 2) + "%";

                // The statistics are written to project_config on every recalculation.
                saveConfigData();
                #endregion
            }
        }

        /// <summary>
        /// 检测采集数据并且控制响警	
        /// </summary>
        /// <param name="pointName"></param>
        /// <param name="pointVal"></param>
        private void checkDataAlert(string pointName, decimal pointVal)
        {
            // Replays the call on the UI thread, since it reads check boxes and shows messages.
            if (this.InvokeRequired)
            {
                this.Invoke(new checkDataAlertDelegate(checkDataAlert), new object[] { pointName, pointVal });
            }
            else
            {
                // Unticking chkAlert turns this check off entirely, including the in-range branch
                // that stops the sound.
                if (!chkAlert.Checked)
                {
                    return;
                }

                // Finds the dtConfig column index by name. If no column matches, the loop ends
                // with the index on the last column.
                int configColIndex = -1;
                foreach (DataColumn dc in dtConfig.Columns)
                {
                    configColIndex += 1;
                    if (dc.ColumnName != pointName)
                    {
                        continue;
                    }

                    break;
                }

                // A value above row 4 or below row 5 is out of limits, the same rule as in
                // CalcStatistics.
                decimal maxVal = Ext.ToDecimal(dtConfig.Rows[4][configColIndex]);
                decimal minVal = Ext.ToDecimal(dtConfig.Rows[5][configColIndex]);

                // Out of limits shows the message with -1 and starts the looping sound. In range
                // shows it with 1 and stops any sound that is running.
                if (pointVal > maxVal)
                {
                    ShowAlertMessage("", -1);
                    if (chkAlert.Checked)
                    {
                        PlayAlertWavOnce(Application.StartupPath + "\\wav\\alert.wav");
                    }
                }
                else
                {
                    if (pointVal < minVal)
                    {
                        ShowAlertMessage("", -1);
                        if (chkAlert.Checked)
                        {
                            PlayAlertWavOnce(Application.StartupPath + "\\wav\\alert.wav");
                        }
                    }
                    else
                    {
                        ShowAlertMessage("", 1);
                        ClosePlayerWindow();
                    }
                }
            }
        }

        /// <summary>
        /// 检测采集数据并且控制响警	
        /// </summary>
        /// <param name="pointName"></param>
        /// <param name="pointVal"></param>
        private void checkDataMonitor(string pointName, decimal pointVal)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new checkDataMonitorDelegate(checkDataMonitor), new object[] { pointName, pointVal });
            }
            else
            {
                // Gated by chkMonitor, but the sound still needs chkAlert. With only monitoring
                // ticked, an out-of-limit reading shows the message without sound.
                if (!chkMonitor.Checked)
                {
                    return;
                }

                // Same name lookup as in checkDataAlert, with the same fallback to the last
                // column.
                int configColIndex = -1;
                foreach (DataColumn dc in dtConfig.Columns)
                {
                    configColIndex += 1;
                    if (dc.ColumnName != pointName)
                    {
                        continue;
                    }

                    break;
                }

                decimal maxVal = Ext.ToDecimal(dtConfig.Rows[4][configColIndex]);
                decimal minVal = Ext.ToDecimal(dtConfig.Rows[5][configColIndex]);

                if (pointVal > maxVal)
                {
                    ShowAlertMessage("", -1);
                    if (chkAlert.Checked)
                    {
                        PlayAlertWavOnce(Application.StartupPath + "\\wav\\alert.wav");
                    }
                }
                else
                {
                    if (pointVal < minVal)
                    {
                        ShowAlertMessage("", -1);
                        if (chkAlert.Checked)
                        {
                            PlayAlertWavOnce(Application.StartupPath + "\\wav\\alert.wav");
                        }
                    }
                    else
                    {
                        ShowAlertMessage("", 1);
                        ClosePlayerWindow();
                    }
                }
            }
        }

        /// <summary>
        /// frmPlayerCache holds at most one player. A new one is created and set looping only when
        /// the cache is empty, so repeated out-of-limit readings keep one sound going until
        /// ClosePlayerWindow.
        /// </summary>
        private void PlayAlertWavOnce(string wavPath)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new PlayAlertWavOnceDelegate(PlayAlertWavOnce), new object[] { wavPath });
            }
            else
            {
                if (Ext.IsEmpty(frmPlayerCache))
                {
                    frmPlayerCache = new frmPlayer();
                    frmPlayerCache.PlayAlertWavLooping();
                }
            }
        }

        /// <summary>
        /// Stops, closes and clears the cached player, so the next alert creates a new one. With no
        /// player this does nothing.
        /// </summary>
        private void ClosePlayerWindow()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ClosePlayerWindowDelegate(ClosePlayerWindow));
            }
            else
            {
                if (Ext.IsNotEmpty(frmPlayerCache))
                {
                    frmPlayerCache.PlayStop();
                    frmPlayerCache.Close();
                    frmPlayerCache = null;
                }
            }
        }

        /// <summary>
        /// 把当前的统计数据实时存储到数据库
        /// </summary>
        private void saveConfigData()
        {
            // Replays on the UI thread so dtConfig is read where CalcStatistics writes it.
            if (this.InvokeRequired)
            {
                this.Invoke(new saveConfigDataDelegate(saveConfigData));
            }
            else
            {
                // Each project_config record is matched to the dtConfig row with the same
                // config_type. Its properties named like the point columns, from index 3, take the
                // cell text.
                List<ProjectConfig> list = ProjectConfig.ConvertToModelList(sqlHelper.Select("project_config", "*", string.Format("project_id={0}", project.id), "config_type asc"));

                foreach (ProjectConfig pc in list)
                {
                    for (int i = 0; i < dtConfig.Rows.Count; i++)
                    {
                        if (pc.config_type != Ext.ToInt(dtConfig.Rows[i]["config_type"]))
                        {
                            continue;
                        }

                        for (int j = 3; j < dtConfig.Columns.Count; j++)
                        {
                            string pointName = dtConfig.Columns[j].ColumnName;
                            // Properties are found by column name through reflection. Columns
                            // without a property are skipped, and matching properties must accept
                            // a string or SetValue throws.
                            PropertyInfo p = pc.GetType().GetProperty(pointName);
                            if (p == null)
                            {
                                continue;
                            }

                            p.SetValue(pc, dtConfig.Rows[i][pointName].ToString());
                            // The whole record, minus id, is written with one UPDATE per matched
                            // column, so each change is stored as soon as it is set.
                            var dic = ProjectConfig.ObjectToDictionary(pc, new List<string>() { "id" });
                            sqlHelper.Update("project_config", dic, string.Format("id={0}", pc.id));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 保存列表数据
        /// </summary>
        /// <param name="showMessageBox"></param>
        private void saveListData(bool showMessageBox = true)
        {
            // Timing for the log in rtbText starts here and covers both the delete and the insert
            // phase.
            DateTime dtMs = DateTime.Now;
            // Step one deletes, in a single statement, every project_data record of this project
            // whose id is not in dtLast. Example: records 1, 2 and 3 in the database with only 1
            // and 3 listed deletes id 2.
            List<ProjectData> list = ProjectData.ConvertToModelList(sqlHelper.Select("project_data", "*", string.Format("project_id={0}", project.id), "id asc"));
            //删除本地数据库 在当前的展示列表中 不存在的数据
            int index = 0;
            if (list.Count > 0)
            {
                try
                {
                    List<int> idList = new List<int>();
                    foreach (ProjectData pd in list)
                    {
                        DataRow[] drLast1 = dtLast.Select("ID=" + pd.id + "");
                        if (drLast1.Length > 0)
                        {
                            continue;
                        }

                        idList.Add(pd.id);
                        index += 1;
                    }
                    if (idList.Count > 0)
                    {
                        string idStr = CommonHelper.IntList2String(idList);

                        sqlHelper.Delete("project_data", $"id in ({idStr})");
                    }
                }
                catch (Exception ex)
                {
                    // A failed delete is reported but does not stop the insert phase.
                    CustomMessageBox.Show(ex.Message, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }
            }

            DateTime dtMs1 = DateTime.Now;
            TimeSpan ts = dtMs1 - dtMs;
            // Log lines are put in front, so the newest result is at the top.
            rtbText.Text = "删除数量: " + index + " 消耗时间: " + (ts).TotalSeconds + "秒\r\n" + rtbText.Text;

            // With an empty list, the delete has already removed every record, and there is
            // nothing to insert.
            if (dtLast.Rows.Count == 0)
            {
                if (showMessageBox)
                {
                    CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "SaveSuccess", "保存成功"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }
                return;
            }

            int count = 0;
            string sFields = string.Empty;
            // The field list follows dtLast's column order without id. The values below are title
            // followed by the columns from index 2, so they line up only when id and title are the
            // first two columns.
            for (int i = 0; i < dtLast.Columns.Count; i++)
            {
                string fName = dtLast.Columns[i].ColumnName;
                if (fName == "id")
                {
                    continue;
                }

                sFields += Ext.IsEmpty(sFields) ? fName : "," + fName;
            }
            string sqlPrefix = $"INSERT INTO project_data ( project_id, create_time, update_time, {sFields} )";

            try
            {
                ArrayList strSQLList = new ArrayList();
                for (int i = 0; i < dtLast.Rows.Count; i++)
                {
                    // Rows with a positive id already exist in the database and are skipped, so
                    // only new rows are inserted.
                    if (Ext.ToInt(dtLast.Rows[i]["id"]) > 0)
                    {
                        continue;
                    }

                    StringBuilder sSql = new StringBuilder();
                    // Single quotes are doubled so cell text cannot end the SQL string literal.
                    // Both time fields get the current date without a time.
                    sSql.AppendFormat("( {0}, '{1}', '{2}', '{3}'", project.id, DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd"), dtLast.Rows[i]["title"].ToString().Replace("'", "''"));
                    for (int j = 2; j < dtLast.Columns.Count; j++)
                    {
                        string fName = dtLast.Columns[j].ColumnName;
                        if (fName.IndexOf("point") < 0)
                        {
                            sSql.AppendFormat(", '{0}'", dtLast.Rows[i][fName].ToString().Replace("'", "''"));
                        }
                        else
                        {
                            sSql.AppendFormat(", '{0}'", dtLast.Rows[i][fName].ToString().Replace("'", "''"));
                        }

                    }
                    sSql.Append(" ),");
                    count += 1;
                    // Each row becomes its own INSERT statement, with the trailing comma removed.
                    string strSQL = sqlPrefix + " VALUES " + sSql.ToString().TrimEnd(',') + "";
                    strSQLList.Add(strSQL);
                    // Statements run in batches of 500 per ExecuteSqlTran call, and the rest runs
                    // after the loop. Example: 1230 new rows give batches of 500, 500 and 230.
                    if (count % 500 == 0 && strSQLList.Count > 0)
                    {
                        sqlHelper.ExecuteSqlTran(strSQLList);
                        strSQLList.Clear();
                    }
                }
                if (strSQLList.Count > 0)
                {
                    sqlHelper.ExecuteSqlTran(strSQLList);
                    strSQLList.Clear();
                }
            }
            catch (Exception ex)
            {
                // On an insert error, the method reports it and returns without the success
                // message or the log line.
                CustomMessageBox.Show(ex.Message, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }


            DateTime dtMs2 = DateTime.Now;
            TimeSpan ts1 = dtMs2 - dtMs;
            // The time logged here runs from the start of the method, so it includes the delete
            // phase.
            rtbText.Text = "保存数量: " + count + " 消耗时间: " + (ts1).TotalSeconds + "秒\r\n\r\n-------------------------------------------\r\n\r\n" + rtbText.Text;

            if (showMessageBox)
            {
                CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "SaveSuccess", "保存成功"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }

        /// <summary>
        /// 接收到串口返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            //设备串口名称
            SerialPort serialPort = (SerialPort)sender;

            // SerialPort raises DataReceived on a secondary thread, and this handler touches no
            // controls. It reads whatever bytes are waiting; one reply can arrive spread over
            // several events and is gathered in each device's receiveDataList.
            int n = serialPort.BytesToRead;
            byte[] buf = new byte[n];
            int bytesRead = serialPort.Read(buf, 0, n);
            if (bytesRead == 0)
            {
                return;
            }

            // Several devices can share one port, and each device registered on it gets the same
            // bytes.
            foreach (DeviceHelper dev in devList)
            {
                if (dev.PortName != serialPort.PortName)
                {
                    continue;
                }

                dev.StartTimer(-1, -1);
                if (n > 0)
                {
                    dev.receiveDataList.AddRange(buf);
                }
                dev.StartTimer(70, 70);

                if (Ext.IsNotEmpty(dev.deviceNo))
                {
                    continue;
                }

                // The device number is taken once, from the first byte of the first chunk seen, as
                // two digits: byte 7 gives "07" and deviceId 7. Later chunks leave it unchanged.
                dev.deviceNo = buf[0].ToString().PadLeft(2, '0');
                dev.deviceId = Ext.ToInt(dev.deviceNo);
            }
        }

        /// <summary>
        /// 修改设备数据表
        /// </summary>
        /// <param name="nowPortName">串口名称</param>
        /// <param name="data">实体</param>
        private void UpdateDeviceDataTable(string nowPortName, CollectionData data)
        {
            try
            {
                // Invoke passes exceptions from the UI thread back to this caller. So errors from
                // any of the three steps land in the catch, are printed to the console and go no
                // further.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateDeviceDataTableDelegate(UpdateDeviceDataTable), new object[] { nowPortName, data });
                }
                else
                {
                    #region 写入当前值

                    writeDeviceNowValue(nowPortName, data);

                    #endregion

                    #region 写入设备范围
                    updateDeviceUnit(nowPortName, data);
                    #endregion

                    #region 写入设备最大值和最小值

                    writeLastValue(nowPortName, data);

                    #endregion

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("UpdateDeviceDataTable 时出错，" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// 写入设备当前值
        /// </summary>
        /// <param name="nowPortName"></param>
        /// <param name="data"></param>
        private void writeDeviceNowValue(string nowPortName, CollectionData data)
        {

            // Each device row on this port reads its channel's value from the matching PointN
            // property of data. Channels without such a property are skipped.
            foreach (DataRow dr in dtDeviceList.Rows)
            {
                if (dr["com_port"].ToString() != nowPortName)
                {
                    continue;
                }
                int channel = Ext.ToInt(dr["channel"]);

                PropertyInfo pi = data.GetType().GetProperty("Point" + channel);
                if (Ext.IsEmpty(pi))
                {
                    continue;
                }
                PropertyInfo errPi = data.GetType().GetProperty("Point" + channel + "_Err");
                // An error flag of 1 in PointN_Err blanks now_value and skips both the command
                // release and the limit checks. CollectionData must have a PointN_Err for every
                // PointN it has.
                if (Ext.ToInt(errPi.GetValue(data)) == 1)
                {
                    dr["now_value"] = "";
                }
                else
                {
                    dr["now_value"] = pi.GetValue(data).ToString();

                    #region 告知 发送指令 可以发送下一条指令

                    // A good reading frees the port for its next command by clearing the pending
                    // command and wait time. Ports without an entry are left alone.
                    if (devSendCmd.ContainsKey(nowPortName))
                    {
                        devSendCmd[nowPortName] = "";
                        devWaitTime[nowPortName] = 0;
                    }

                    #endregion

                    // One channel can feed several points, given as a comma-separated list. Each
                    // one is checked against its own limits; a device with no points checks none.
                    string[] pArray = dr["point_list"].ToString().Split(',');
                    foreach (string p in pArray)
                    {
                        if (Ext.IsEmpty(p)) continue;
                        // Example: channel 2 with point_list "3,5" checks point3 and point5 with
                        // the same value through checkDataMonitor.
                        checkDataMonitor("point" + p, Ext.ToDecimal(dr["now_value"]));
                    }
                }
            }
        }
        #endregion
    }
}
