/*
 * Moves readings from serial (COM) devices and BLE devices into the form's tables. dtConfig rows 0
 * and 1 hold each point column's decimal digits and unit, dtLast holds readings as rows of
 * "point"+id columns, and every stored reading then goes to the grid, the statistics and the
 * charts. Serial bytes come through DataReceivedTimerHandler, which splits and decodes frames for
 * UpdateDeviceDataTable. BLE values come through the ValueChanged handler wired in AddBleDevice,
 * which calls bleUpdateDeviceUnit, bleWriteLastValue and bleUpdateDeviceListNowValue in that
 * order, each marshalled onto the UI thread. OpenDevice/CloseDevice and
 * OpenBleDevice/CloseBleDevice build and empty devList and bleDevHelperList and switch the
 * collection buttons to match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DAS_Main.Common;
using DAS_Main.Helper;
using DAS_Main.Models;
using DAS_Models;
using Lu.Util;
using static DAS_Main.frmBleManager;

namespace DAS_Main
{
    public partial class frmMain : Form
    {
        #region 更新设备配置内的数值

        /// <summary> 更新设备配置内的数值 </summary>
        /// <param name="nowPortName">当前COM口</param>
        /// <param name="data">接收的数据</param>
        private void updateDeviceUnit(string nowPortName, CollectionData data)
        {
            // Several device rows can share one COM port, each on its own channel, so every row
            // whose com_port matches is processed, not just the first one.
            foreach (DataRow dr in dtDeviceList.Rows) //循环设备列表
            {
                if (dr["com_port"].ToString() != nowPortName) //列表当前行的COM口不是设备的当前com口
                {
                    continue;
                }

                string strPointList = dr["point_list"].ToString();
                // A device with no configured points has no point columns to update.
                if (Ext.IsEmpty(strPointList))
                {
                    continue;
                }
                // The channel picks which reflected property to read. For example, channel 3 reads
                // "Point3_Type". A channel with no such property on CollectionData gives a null
                // PropertyInfo, and the row is skipped below.
                int nChannel = Ext.ToInt(dr["channel"]);

                //获取属性名
                PropertyInfo typePi = data.GetType().GetProperty("Point" + nChannel.ToString() + "_Type");
                if (Ext.IsEmpty(typePi))
                {
                    continue;
                }

                //获取属性当前的值
                UnitDigitStatus
                    unitDigitStatus = (UnitDigitStatus)typePi.GetValue(data); //获取当前值的小数点位数和单位
                // A null UnitDigitStatus means this reading carries no type information for the
                // channel, so dtConfig keeps the digits and unit it already had for these points.
                if (Ext.IsEmpty(unitDigitStatus))
                {
                    continue;
                }

                // A point_list such as "1,4" gives the columns point1 and point4, and both get the
                // same channel's digit and unit. dtConfig must have row 0 (digits) and row 1
                // (unit) and a column for each point name.
                string[] pointList = strPointList.Split(',');
                foreach (string pointId in pointList) //循环更新点数的后缀位数
                {
                    string pointName = "point" + pointId;

                    //后缀小数点的位数赋值
                    if (Ext.ToInt(dtConfig.Rows[0][pointName]) != unitDigitStatus.Digit)
                    {
                        dtConfig.Rows[0][pointName] = unitDigitStatus.Digit;
                    }

                    //测量单位赋值
                    if (dtConfig.Rows[1][pointName].ToString() != unitDigitStatus.Unit)
                    {
                        dtConfig.Rows[1][pointName] = unitDigitStatus.Unit;
                    }
                }
            }
        }

        #endregion

        #region 把当前数值写入到DataTable中

        /// <summary> 把当前数值写入到DataTable中 </summary>
        /// <param name="nowPortName"></param>
        /// <param name="data"></param>
        private void writeLastValue(string nowPortName, CollectionData data)
        {
            // timelyPoints collects the column names this reading fills. It decides whether
            // anything is written at all, which cells are copied into dtLast, and which charts get
            // a value at the end.
            List<string> timelyPoints = new List<string>();

            //查找可以补充的行的位置，从第一行往下查找，如果发现有空的，就可以补进去
            int findRow = -1;
            // findRow and findCol are set only by the one-shot search below, afresh for each
            // device. Later, findRow >= 0 redirects the overwrite to that row instead of the last
            // one.
            string findCol = "";

            //创建一个新的DataRow
            DataRow newRow = dtLast.NewRow();

            // One newRow gathers values from every device row on this port, so several channels of
            // one port end up in the same dtLast row.
            foreach (DataRow dr in dtDeviceList.Rows) //循环设备列表
            {
                if (dr["com_port"].ToString() != nowPortName) //列表当前行的COM口不是设备的当前com口
                {
                    continue;
                }

                string strPointList = dr["point_list"].ToString();
                if (Ext.IsEmpty(strPointList))
                {
                    continue;
                }

                int nChannel = Ext.ToInt(dr["channel"]);

                //获取属性名
                PropertyInfo typePi = data.GetType().GetProperty("Point" + nChannel.ToString() + "_Type");
                if (Ext.IsEmpty(typePi))
                {
                    continue;
                }

                //获取属性异常状态
                int nErr = Ext.ToInt(
                    data.GetType().GetProperty("Point" + nChannel.ToString() + "_Err").GetValue(data)); //判断错误状态

                //获取属性当前的值
                string
                    strValue = data.GetType().GetProperty("Point" + nChannel.ToString())
                        .GetValue(data)
                        .ToString(); // 当前数值

                //获取属性当前的值
                UnitDigitStatus
                    unitDigitStatus = (UnitDigitStatus)typePi.GetValue(data); //获取当前值的小数点位数和单位
                if (Ext.IsEmpty(unitDigitStatus))
                {
                    continue;
                }

                // Each id in the list becomes a "point"+id column of newRow and dtLast.
                string[] pointList = strPointList.Split(',');

                //如果是触发模式，就先找第一个点是否有空的，如果没有空的就找第二个，等等
                if (unitDigitStatus.Status == 1 && !timer1.Enabled) //必须是一次性采集模式才进行轮找
                {
                    // Status 1 while timer1 is stopped is the one-shot trigger case. The value
                    // goes into the first empty point cell found when scanning dtLast upward from
                    // the last row, trying the points in list order. For example, with points
                    // "1,2" and a last row holding point1=5.0 and an empty point2, findRow becomes
                    // the last index and findCol becomes "point2".
                    findRow = -1;
                    //从最后一行往前，找第一个空的位置
                    for (int i = dtLast.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow drLast = dtLast.Rows[i];
                        bool findFlag = false;
                        foreach (string pointId in pointList)
                        {
                            string pointField = "point" + pointId;
                            if (Ext.IsEmpty(drLast[pointField]))
                            {
                                findFlag = true;
                                findRow = i;
                                findCol = pointField;
                                break;
                            }
                        }

                        if (findFlag)
                        {
                            break;
                        }
                    }

                    // When findRow is the last row, findCol is empty there, so the append test
                    // below does not fire and the value fills that cell in place.
                    if (findRow >= 0)
                    {
                        newRow[findCol] = Ext.ToDecimal(strValue);
                        timelyPoints.Add(findCol);

                        //检查是否达到上下阀值，是就发出警告信息
                        checkDataAlert(findCol, Ext.ToDecimal(strValue));
                    }
                    else
                    {
                        // No empty cell exists, or dtLast has no rows. The value goes to the first
                        // listed point. Because that cell is filled in the last row, or there is
                        // no row at all, the append test below starts a new row with it.
                        findCol = "point" + pointList[0];
                        newRow[findCol] = Ext.ToDecimal(strValue);
                        timelyPoints.Add(findCol);

                        //检查是否达到上下阀值，是就发出警告信息
                        checkDataAlert(findCol, Ext.ToDecimal(strValue));
                    }
                }
                else
                {
                    //把最新数据写入 newRow 中
                    foreach (string pointId in pointList)
                    {
                        // This is the continuous or non-trigger case. A point is written when
                        // Status is 1, when savePoint is "all", or when savePoint names exactly
                        // this column. For example, savePoint "point2" with list "1,2" writes only
                        // point2. When Status is 1, every listed point gets the same value.
                        if ((unitDigitStatus.Status == 1 ||
                             savePoint == "all") ||
                            (savePoint == "point" + pointId))
                        {
                            // A non-zero error flag stores an empty string. That cell then counts
                            // as empty for later trigger searches and append checks.
                            newRow["point" + pointId] = nErr == 0 ? strValue : "";
                            timelyPoints.Add("point" + pointId);

                            //检查是否达到上下阀值，是就发出警告信息
                            checkDataAlert("point" + pointId, Ext.ToDecimal(strValue));
                        }
                    }
                }
            }

            // No column was filled, for example when no device row is on this port or savePoint
            // selects none of its points. dtLast, savePoint and iAutoNum are left unchanged.
            if (timelyPoints.Count <= 0) //确认是否有点数被选择使用时时图表
            {
                return;
            }


            //选择数据表格判断数据是追加，还是覆盖
            savePoint = "";
            // savePoint was cleared just above, so a request for "all" or for one column covers
            // only this single reading. iAutoNum counts every reading that gets this far, whether
            // it is appended or overwrites cells.
            iAutoNum++; //迭代+1

            bool appendFlag = false; //记录追加标记

            // A new row is appended when the table is empty, or when any column filled now already
            // holds a value in the last row. Otherwise the reading fills gaps in the last row. For
            // example, if the last row has point1=3.2 and an empty point2, a reading for point2
            // overwrites in place, while a reading for point1 starts a new row.
            if (dtLast.Rows.Count == 0) //最后一行是空白的，直接追加一行新数据
            {
                appendFlag = true;
            }
            else
            {
                //从最后一行的list中找到同名的点数，删除掉，然后把新数据重新添加进去
                DataRow dataRow = dtLast.Rows[dtLast.Rows.Count - 1];
                if (Ext.IsNotEmpty(dataRow))
                {
                    foreach (string pointName in timelyPoints) //循环即时点数
                    {
                        if (Ext.IsNotEmpty(dataRow[pointName]))
                        {
                            appendFlag = true;
                        }
                    }
                }
            }


            if (appendFlag) //是否判断标记为追加数据
            {
                // The row is added from newRow's values through ItemArray, so dtLast gets a fresh
                // row and newRow itself stays detached. The title serial number is set first so it
                // is copied too.
                newRow["title"] = createSerialNumber();
                dtLast.Rows.Add(newRow.ItemArray);

                // This scrolls the grid to the new last row, unless the user is scrolling (see
                // dgListAutoMoveDown).
                dgListAutoMoveDown(true);
            }
            else
            {
                // Only the timelyPoints columns are copied, so the target row's other cells and
                // its title keep their values. A findRow from the trigger search, which holds the
                // last matching device's result, redirects the copy to that row.
                int pos = dtLast.Rows.Count - 1;
                //寻找指定的替换行
                DataRow replaceRow = dtLast.Rows[pos];
                if (Ext.IsNotEmpty(replaceRow))
                {
                    foreach (string pointName in timelyPoints) //循环即时点数
                    {
                        if (findRow >= 0)
                        {
                            dtLast.Rows[findRow][pointName] = newRow[pointName];
                        }
                        else
                        {
                            dtLast.Rows[pos][pointName] = newRow[pointName];
                        }
                    }
                }
            }

            // The grid and the statistics are refreshed after dtLast changes and before the charts
            // receive the new values.
            dgListAutoRefresh();
            CalcStatistics();

            //循环设备列表,增加图表数值
            foreach (DataRow dr in dtDeviceList.Rows) //循环设备列表
            {
                if (dr["com_port"].ToString() != nowPortName) //列表当前行的COM口不是设备的当前com口
                {
                    continue;
                }

                string strPointList = dr["point_list"].ToString();
                if (Ext.IsEmpty(strPointList))
                {
                    continue;
                }

                string[] pointList = strPointList.Split(',');
                foreach (string pointId in pointList)
                {
                    string pointName = "point" + pointId;
                    // Each point of this port filled by this reading is pushed to its chart from
                    // newRow. A point not filled this time is left off its chart.
                    if (!timelyPoints.Contains(pointName)) continue;
                    ChartPointAddValue(Ext.ToInt(pointId), Ext.ToDecimal(newRow[pointName]));
                }
            }
        }

        #endregion

        #region 把BLE的数值写入LAST

        /// <summary>
        /// This delegate lets bleWriteLastValue call itself again through Invoke on the UI thread.
        /// </summary>
        private delegate void bleWriteLastValueDelegate(BleCore bleDev, TermaValue data);

        /// <summary> 把BLE的数值写入LAST </summary>
        /// <param name="bleDev"></param>
        /// <param name="data"></param>
        private void bleWriteLastValue(BleCore bleDev, TermaValue data)
        {
            // BLE value events can arrive on a non-UI thread. Invoke blocks the caller until the
            // UI thread has run this method, and that call takes the else branch.
            if (this.InvokeRequired) // 是否跨线程调用
            {
                this.Invoke(new bleWriteLastValueDelegate(bleWriteLastValue), bleDev, data);
            }
            else
            {
                List<string> timelyPoints = new List<string>();

                // A BLE device delivers a single value, data.Val, and every point in its list is a
                // candidate column for it.
                string[] pointList = bleDev.PointListStr.Split(',');
                // bleAppendRecord marks readings that count toward bleDev.AutoCollectionNum:
                // trigger saves, and saves while bleSavePoint is "all".
                bool bleAppendRecord = false;
                DataRow newRow = dtLast.NewRow();
                int findRow = -1;
                string findCol = "";
                // This is the same one-shot trigger search as the serial path, with data.Saved ==
                // 1 taking the place of Status == 1. The first empty point cell, scanning upward
                // from the last row, receives the value.
                if (data.Saved == 1 && !timer1.Enabled)
                {
                    //从最后一行往前，找第一个空的位置
                    for (int i = dtLast.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow drLast = dtLast.Rows[i];
                        bool findFlag = false;
                        foreach (string pointId in pointList)
                        {
                            string pointField = "point" + pointId;
                            if (Ext.IsEmpty(drLast[pointField]))
                            {
                                findFlag = true;
                                findRow = i;
                                findCol = pointField;
                                break;
                            }
                        }

                        if (findFlag)
                        {
                            break;
                        }
                    }

                    if (findRow >= 0)
                    {
                        newRow[findCol] = data.Val;
                        timelyPoints.Add(findCol);
                        bleAppendRecord = true;

                        //检查是否达到上下阀值，是就发出警告信息
                        checkDataAlert(findCol, data.Val);
                    }
                    else
                    {
                        // With no empty cell, or no rows at all, the value goes to the first
                        // listed point and the append test below adds a new row for it.
                        findCol = "point" + pointList[0];
                        newRow[findCol] = data.Val;
                        timelyPoints.Add(findCol);
                        bleAppendRecord = true;

                        //检查是否达到上下阀值，是就发出警告信息
                        checkDataAlert(findCol, data.Val);
                    }
                }
                else
                {
                    //把最新数据写入 newRow 中
                    foreach (string pointId in pointList)
                    {
                        // The selection rule matches the serial path. Saved == 1 writes every
                        // listed point, and otherwise bleSavePoint "all" or one exact column name
                        // selects the points.
                        if ((data.Saved == 1 ||
                             bleSavePoint == "all") ||
                            (bleSavePoint == "point" + pointId))
                        {
                            newRow["point" + pointId] = data.Val;
                            timelyPoints.Add("point" + pointId);

                            //检查是否达到上下阀值，是就发出警告信息
                            checkDataAlert("point" + pointId, data.Val);

                            // Only an "all" save counts here. A single-column save does not
                            // increase AutoCollectionNum, and neither does Saved == 1 while timer1
                            // is running.
                            if (bleSavePoint == "all")
                            {
                                bleAppendRecord = true;
                            }
                        }
                    }
                }

                if (bleAppendRecord)
                {
                    bleDev.AutoCollectionNum++; //触发时记录数增加
                }

                // When no column was selected, the method returns before bleSavePoint is cleared,
                // so a pending single-column request waits for a later reading.
                if (timelyPoints.Count <= 0) //确认是否有点数被选择使用时时图表
                {
                    return;
                }


                //选择数据表格判断数据是追加，还是覆盖
                bleSavePoint = "";

                // Unlike the serial path, the overwrite target replacePos is computed from
                // timelyPoints here rather than taken from the trigger search's findRow.
                bool appendFlag = false; //记录追加标记
                int replacePos = -1;

                if (dtLast.Rows.Count == 0) //最后一行是空白的，直接追加一行新数据
                {
                    appendFlag = true;
                }
                else
                {
                    //从最后一行的list中找到同名的点数，删除掉，然后把新数据重新添加进去
                    DataRow dataRow = dtLast.Rows[dtLast.Rows.Count - 1];
                    // If any filled column already has a value in the last row, the reading is
                    // appended. Otherwise the last row becomes the tentative replacement target.
                    foreach (string pointName in timelyPoints) //循环即时点数
                    {
                        if (Ext.IsNotEmpty(dataRow[pointName]))
                        {
                            appendFlag = true;
                        }
                        else
                        {
                            replacePos = dtLast.Rows.Count - 1;
                        }
                    }

                    // Reaching this point means every timelyPoints cell of the last row is empty.
                    // This scan therefore stops at i = Rows.Count - 1, and replacePos ends as the
                    // last row's index.
                    if (!appendFlag)
                    {
                        //从最后一行往前，排除完整的行
                        for (int i = dtLast.Rows.Count - 1; i >= 0; i--)
                        {
                            DataRow drLast = dtLast.Rows[i];
                            bool findFlag = false;
                            foreach (string pointName in timelyPoints)
                            {
                                if (Ext.IsEmpty(drLast[pointName].ToString()))
                                {
                                    findFlag = true;
                                    replacePos = i;
                                    break;
                                }
                            }

                            if (findFlag)
                            {
                                break;
                            }
                        }
                    }
                }

                if (appendFlag) //是否判断标记为追加数据
                {
                    newRow["title"] = createSerialNumber();
                    dtLast.Rows.Add(newRow.ItemArray);
                    dgListAutoMoveDown(true);

                    // bleiAutoNum increases only when a row is appended, whereas the serial
                    // iAutoNum also counts readings that overwrite cells.
                    bleiAutoNum++;
                }
                else
                {
                    //寻找指定的替换行
                    foreach (string pointName in timelyPoints) //循环即时点数
                    {
                        dtLast.Rows[replacePos][pointName] = newRow[pointName];
                    }
                }

                dgListAutoRefresh();
                CalcStatistics();

                //Ble图表准备数组
                foreach (string pointId in pointList)
                {
                    // Every listed point gets data.Val on its chart, not only the columns in
                    // timelyPoints, unlike the serial path, which skips points this reading did
                    // not fill.
                    ChartPointAddValue(Ext.ToInt(pointId), data.Val);
                }
            }
        }

        #endregion

        #region 更新ble设备列表里的数值

        private delegate void
            bleUpdateDeviceListNowValueDelegate(BleCore bleDev, TermaValue data);

        /// <summary> 更新ble设备列表里的数值 </summary>
        /// <param name="bleDev"></param>
        /// <param name="data"></param>
        private void bleUpdateDeviceListNowValue(BleCore bleDev, TermaValue data)
        {
            if (this.InvokeRequired) // 是否跨线程调用
            {
                this.Invoke(new bleUpdateDeviceListNowValueDelegate(bleUpdateDeviceListNowValue), bleDev, data);
            }
            else
            {
                //循环设备列表
                foreach (DataRow dr in dtBleDeviceList.Rows)
                {
                    // BLE rows are matched by MAC string. Each matching row gets the latest value
                    // in now_value, and checkDataMonitor is run once for each of that device's
                    // points.
                    if (dr["device_mac"].ToString() != bleDev.DeviceMac) //设备mac一致
                    {
                        continue;
                    }

                    dr["now_value"] = data.Val;

                    string[] pointList = bleDev.PointListStr.Split(',');
                    foreach (string pointId in pointList)
                    {
                        checkDataMonitor("point" + pointId, data.Val);
                    }
                }

                // DataSource is reassigned to the same table after the loop, once the now_value
                // cells have been changed.
                dgBleDeviceList.DataSource = dtBleDeviceList;
            }
        }

        #endregion

        #region 更新ble后缀单位内的数值

        private delegate void bleUpdateDeviceUnitDelegate(BleCore bleDev, TermaValue data);

        /// <summary> 更新ble后缀单位内的数值 </summary>
        /// <param name="bleDev"></param>
        /// <param name="data"></param>
        private void bleUpdateDeviceUnit(BleCore bleDev, TermaValue data)
        {
            if (this.InvokeRequired) // 是否跨线程调用
            {
                this.Invoke(new bleUpdateDeviceUnitDelegate(bleUpdateDeviceUnit), bleDev, data);
            }
            else
            {
                // dtConfig row 0 (digits) and row 1 (unit) are updated for each point of this BLE
                // device, taken from the parsed TermaValue. This mirrors updateDeviceUnit on the
                // serial side.
                string[] pointList = bleDev.PointListStr.Split(',');
                foreach (string pointId in pointList)
                {
                    string pointName = "point" + pointId;

                    //后缀小数点的位数赋值
                    if (Ext.ToInt(dtConfig.Rows[0][pointName]) != data.Digit)
                    {
                        dtConfig.Rows[0][pointName] = data.Digit;
                    }

                    //测量单位赋值
                    if (dtConfig.Rows[1][pointName].ToString() != data.Unit)
                    {
                        dtConfig.Rows[1][pointName] = data.Unit;
                    }
                }
            }
        }

        #endregion

        #region dgLast滚动条开始滚动和结束滚动事件

        private void dgLast_Scroll(object sender, ScrollEventArgs e)
        {
            UserStartedScrolling();
        }

        private void dgLast_MouseWheel(object sender, MouseEventArgs e)
        {
            UserStartedScrolling();
        }

        private void UserStartedScrolling()
        {
            // Each scroll or wheel event stops and restarts autoScrollResumeTimer, so the resume
            // delay always counts from the most recent user scroll. While userIsScrolling is true,
            // dgListAutoMoveDown does not move the grid.
            userIsScrolling = true;
            autoScrollResumeTimer.Stop();
            autoScrollResumeTimer.Start();
        }

        #endregion

        #region 列表自动滚动

        private delegate void dgListAutoMoveDownDelegate(bool enabled); //datagridview行尾事件委托

        /// <summary> 列表自动滚动 </summary>
        private void dgListAutoMoveDown(bool enabled)
        {
            if (dgLast.InvokeRequired) // 是否跨线程调用
            {
                this.Invoke(new dgListAutoMoveDownDelegate(dgListAutoMoveDown), enabled);
            }
            else
            {
                try
                {
                    // The grid only jumps to its last row when the user is not scrolling and rows
                    // exist. Any exception from setting the scroll position is swallowed, so a
                    // failed scroll never stops the data write that called this method.
                    if (!userIsScrolling && dgLast.Rows.Count > 0)
                    {
                        if (dgLast.FirstDisplayedScrollingRowIndex != dgLast.Rows.Count - 1)
                        {
                            dgLast.FirstDisplayedScrollingRowIndex = dgLast.Rows.Count - 1;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region 文本框自动写入并且滚动

        private delegate void rtbTextInsertDelegate(string msg); //文本框自动写入并且滚动

        /// <summary> 文本框自动写入并且滚动 </summary>
        private void rtbTextInsert(string msg)
        {
            if (dgLast.InvokeRequired) // 是否跨线程调用
            {
                this.Invoke(new rtbTextInsertDelegate(rtbTextInsert), msg);
            }
            else
            {
                // AppendText adds msg to the end of rtbText exactly as given; no line break is
                // added.
                rtbText.AppendText(msg);
            }
        }

        #endregion

        #region 接收数据的时间处理函数

        /// <summary> 接收数据的时间处理函数 </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataReceivedTimerHandler(Object sender, EventArgs e)
        {
            // sender is the DeviceHelper that raised ReceiveDataTimerEvent, which OpenDevice
            // registers for each opened port.
            if (Ext.IsEmpty(sender)) //确认串口有效
            {
                return;
            }

            DeviceHelper deviceHelper = (DeviceHelper)sender;

            deviceHelper.StartTimer(-1, -1);

            if (deviceHelper.receiveDataList.Count > 0) //接收列表里有数据时
            {
                // The buffer is copied and then cleared, so bytes that arrive afterwards start a
                // fresh buffer instead of being parsed twice.
                byte[] rb = deviceHelper.receiveDataList.ToArray(); //列表数据转发byte
                deviceHelper.receiveDataList.Clear(); //清空接收列表

                Console.WriteLine(" > > 接收到数据： " + CommonHelper.byteToHexStr(rb, true));

                //如果是回发命令
                if (rb.Length > 4 && Ext.ToInt(rb[4]) == Ext.ToInt(rb[0]))
                {
                    // The whole buffer is dropped here, including any other frames it may contain.
                    return;
                }
                
                //根据命令来选择相应的动作
                if (rb.Length > 2 && Ext.ToInt(rb[1]) == 0x03)
                {
                    // A buffer whose byte 1 is 0x03 is split by GetCmdList into hex strings, one
                    // per frame. Each frame is decoded by the first entry of devList and stored
                    // under this handler's port name, so rows are matched by port inside
                    // UpdateDeviceDataTable.
                    List<string> dataList = new DeviceHelper().GetCmdList(rb);
                    foreach (String dataStr in dataList)
                    {
                        byte[] rb1 = CommonHelper.StringToByteArray(dataStr); //列表数据转发byte
                        var rbModel = devList[0].ExplainDataToModel(rb1);

                        UpdateDeviceDataTable(deviceHelper.PortName, rbModel);
                    }
                }
            }
        }

        #endregion

        #region 打开设备

        private void OpenDevice()
        {
            // Opening with an empty device table only shows a message; no port is touched and the
            // buttons stay as they are.
            if (dtDeviceList.Rows.Count == 0)
            {
                CustomMessageBox.Show(
                    MultiLanguageUtil.GetDicText(languageDictList, "OpenDevice_Msg1", "请添加设备"),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            bool openResultTotal = true;

            // devList is rebuilt from scratch from dtDeviceList on every open.
            devList.Clear();

            foreach (DataRow dr in dtDeviceList.Rows)
            {
                // Only one DeviceHelper is created per distinct COM port. A later row on a port
                // already in devList is skipped, because its channel was already included in that
                // port's range.
                bool existFlag = false;
                foreach (DeviceHelper deviceHelper in devList)
                {
                    if (deviceHelper.PortName == dr["com_port"].ToString())
                    {
                        existFlag = true;
                        break;
                    }
                }

                if (existFlag)
                {
                    continue;
                }

                // The range starts inverted (8, 1) so the first matching channel sets both ends.
                // For example, rows on one port with channels 2 and 5 give min 2 and max 5, which
                // are later sent as "AT+USCR=2,5".
                int nMinChannel = 8;
                int nMaxChannel = 1;
                foreach (DataRow dr1 in dtDeviceList.Rows)
                {
                    if (dr["com_port"].ToString() != dr1["com_port"].ToString())
                    {
                        continue;
                    }

                    if (Ext.ToInt(dr1["channel"]) < nMinChannel)
                    {
                        nMinChannel = Ext.ToInt(dr1["channel"]);
                    }

                    if (Ext.ToInt(dr1["channel"]) > nMaxChannel)
                    {
                        nMaxChannel = Ext.ToInt(dr1["channel"]);
                    }
                }

                //加入设备列表中
                DeviceHelper createDevice = new DeviceHelper();
                createDevice.deviceId = 0;
                createDevice.deviceNo = "";
                createDevice.PortName = dr["com_port"].ToString();
                createDevice.BaudRate = Ext.ToInt(dr["baud_rate"]);
                // DataReceivedHandler receives the raw serial events, while
                // DataReceivedTimerHandler later processes the collected bytes from
                // receiveDataList.
                createDevice.serialPort.DataReceived += DataReceivedHandler; // 注册接收数据的委托事件
                createDevice.ReceiveDataTimerEvent += DataReceivedTimerHandler; // 注册返回数据值的事件驱动器
                createDevice.minChannel = nMinChannel;
                createDevice.maxChannel = nMaxChannel;

                bool openResult = false;
                try
                {
                    openResult = createDevice.Open();
                }
                catch (Exception ex)
                {
                    // If any port throws on Open, every port opened so far is closed through
                    // CloseDevice and the method stops, leaving the buttons in their closed state.
                    CustomMessageBox.Show(
                        string.Format(MultiLanguageUtil.GetDicText(languageDictList, "OpenDevice_Msg2", "{0},{1}"),
                            dr["com_port"].ToString(),
                            ex.Message),
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    CloseDevice();
                    return;
                }

                if (openResult)
                {
                    // The device joins devList before its commands are sent, so a failure on a
                    // later port also closes this one through CloseDevice.
                    devList.Add(createDevice);

                    //查询端口是否为9路设备 00030020000305D0
                    createDevice.SendCmd("00030020000305D0");
                    // The half-second sleep runs on the calling thread between the two commands
                    // sent to the device.
                    Thread.Sleep(500);

                    //告知设备采集端口信息    AT+USCR=      8, 8
                    string channelCmdStrHex = CommonHelper.StringToHexString($"AT+USCR={nMinChannel},{nMaxChannel}",
                        Encoding.UTF8);

                    createDevice.SendCmd(channelCmdStrHex);


                    // These per-port entries are keyed by port name, and CloseDevice removes them
                    // again.
                    devSendCmd.Add(createDevice.PortName, "");
                    devWaitTime.Add(createDevice.PortName, 0);
                }
                else
                {
                    openResultTotal = false;
                    CustomMessageBox.Show(
                        createDevice.msg,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    CloseDevice();
                    return;
                }
            }

            // The collection buttons are enabled only if every port opened; any failure has
            // already returned through CloseDevice.
            if (openResultTotal && devList.Count > 0)
            {
                timerDeviceNowData.Enabled = true;

                //按钮操作
                btnOpen.Enabled = false;
                btnClose.Enabled = true;
                btnAutoStart.Enabled = true;
                btnAutoStop.Enabled = false;
                btnCollection1.Enabled = true;
                btnCollection2.Enabled = true;
                btnCollection3.Enabled = true;
                btnCollection4.Enabled = true;
                btnCollection5.Enabled = true;
                btnCollection6.Enabled = true;
                btnCollection7.Enabled = true;
                btnCollection8.Enabled = true;
                btnCollectionAll.Enabled = true;
            }
        }

        #endregion

        #region 打开蓝牙设备

        private void OpenBleDevice()
        {
            // timerBle stays off unless at least one BLE device remains after reconciling with
            // dtBleDeviceList.
            timerBle.Enabled = false;

            if (dtBleDeviceList.Rows.Count == 0)
            {
                // With no BLE rows, every existing BleCore is released. Auto-reconnect is turned
                // off and the disconnect is marked manual before Dispose.
                foreach (BleCore bleCore in bleDevHelperList) //释放掉列表中没有添加的项目
                {
                    bleCore.IsAutoReconnect = false;
                    bleCore.IsManualDisconnect = true;
                    bleCore.Dispose();
                }

                bleDevHelperList.Clear();
            }
            else
            {
                //检查之前已存在而现在已不在的项目
                List<BleCore> tmpBleDevHelperList = new List<BleCore>();
                foreach (BleCore bleCore in bleDevHelperList) //释放掉列表中没有添加的项目
                {
                    bool existFlag = false;
                    foreach (DataRow dr in dtBleDeviceList.Rows) //循环数据表
                    {
                        if (bleCore.DeviceMac == dr["device_mac"].ToString())
                        {
                            existFlag = true;
                            break;
                        }
                    }

                    if (existFlag)
                    {
                        tmpBleDevHelperList.Add(bleCore);
                    }
                    else
                    {
                        bleCore.IsAutoReconnect = false;
                        bleCore.IsManualDisconnect = true;
                        bleCore.Dispose();
                    }
                }

                // The list is replaced by the devices whose MAC still has a row. Devices without a
                // row were disposed in the loop above.
                bleDevHelperList = tmpBleDevHelperList;


                foreach (DataRow dr in dtBleDeviceList.Rows) //循环数据表
                {
                    bool existFlag = false;
                    foreach (BleCore bleCore in bleDevHelperList)
                    {
                        if (bleCore.DeviceMac == dr["device_mac"].ToString())
                        {
                            // A device that already exists only gets its point_list refreshed from
                            // the table; it is not recreated.
                            bleCore.PointListStr = dr["point_list"].ToString();
                            existFlag = true;
                            break;
                        }
                    }

                    if (existFlag)
                    {
                        continue;
                    }

                    // A row with no BleCore yet gets a new device, which is started with
                    // scan-connect and without pairing.
                    BleDeviceList devRow = new BleDeviceList();
                    devRow.device_mac = dr["device_mac"].ToString();
                    devRow.device_id = dr["device_id"].ToString();
                    devRow.device_name = "Digital Tools";
                    devRow.device_address = "";
                    devRow.point_list = dr["point_list"].ToString();
                    devRow.sync_status = Ext.ToInt(dr["sync_status"]);
                    AddBleDevice(devRow, true, false);
                }

                if (bleDevHelperList.Count > 0)
                {
                    timerBle.Enabled = true;
                }
            }
        }

        #endregion

        #region 添加一个BLE设备

        //添加一个BLE设备
        public void AddBleDevice(BleDeviceList bleRow, bool connectFlag, bool pairFlag)
        {
            //临时处理,把:替换掉转成16位数字
            ulong bluetoothAddress = BluetoothAddressConvert.MacStringToBluetoothAddress(bleRow.device_mac);

            // Each call creates a new BleCore and adds it to bleDevHelperList; a duplicate MAC is
            // not checked here (see BleDeviceAddNew).
            BleCore device = new BleCore();

            //手动注入蓝牙设备信息
            device.DeviceName = "Digital Tools"; //设备的名称
            device.DeviceMac = bleRow.device_mac;
            device.DeviceAddress = bleRow.device_address; //pc端的地址
            device.DeviceBluetoothAddress = bluetoothAddress; //整型的地址
            device.DeviceId = bleRow.device_id;
            // IsSync is true only when sync_status is exactly 1.
            device.IsSync = bleRow.sync_status == 1;

            device.IsAutoReconnect = true; //断线后自动重连
            device.MaxReConnect = 9999999; //最大重连次数
            device.IsConnectedCloseScan = false; //链接后关闭扫描
            device.PointListStr = bleRow.point_list; //设备有效的通道列表

            // Notify and Read use the same characteristic, while writes go to a separate one.
            device.GuidService = new Guid("0000FEFE-0000-1000-8000-00805F9B34FB"); //服务
            device.GuidCharacteristicNotify =
                new Guid("0000F001-0000-1000-8000-00805F9B34FB"); //用来接收数据 具备订阅值触发recive事件
            device.GuidCharacteristicRead =
                new Guid("0000F001-0000-1000-8000-00805F9B34FB"); //用来接收数据 Read值需要用ReadValueAsync才触发recive事件
            device.GuidCharacteristicWrite = new Guid("0000F002-0000-1000-8000-00805F9B34FB"); //用来发送 write

            device.DeviceFound += ble => { Console.WriteLine("ble 找到设备：" + ble.DeviceId + "\r\n"); };
            device.Log += (logType, msg) => { Console.WriteLine("ble 信息：" + logType + " " + msg + "\r\n"); };
            // After connecting, this handler sleeps half a second on the event's thread and then
            // finds the table row for the connected device's MAC. It writes a single byte, 0xF3
            // when sync_status is true and 0xF1 otherwise, to the first BleCore with that MAC. It
            // iterates over a copy of the list, and finally updates the status display.
            device.DeviceConnected += ble =>
            {
                Console.WriteLine("ble 信息：设备链接成功\r\n");
                Thread.Sleep(500);

                string deviceMac = BluetoothAddressConvert.BluetoothAddressToMacString(ble.BluetoothAddress);
                foreach (DataRow dr in dtBleDeviceList.Rows) //循环数据表
                {
                    if (dr["device_mac"].ToString() != deviceMac) //设备mac一致
                    {
                        continue;
                    }

                    //激活设备
                    byte[] buffer = new byte[1];
                    buffer[0] = 0xF1; //11110001

                    if (Ext.ToBool(dr["sync_status"]))
                    {
                        buffer[0] = 0xF3; //11110011
                    }

                    foreach (var dev in bleDevHelperList.ToList())
                    {
                        if (dev.DeviceMac != deviceMac)
                        {
                            continue;
                        }

                        dev.Write(buffer);
                        break;
                    }

                    break;
                }

                bleDeviceStatusChanged(ble);
            };
            // Each value is parsed once, and then dtConfig's unit and digits, dtLast and the
            // device list's now_value are updated in that order, each call marshalled onto the UI
            // thread.
            device.ValueChanged += (bleDev, data) =>
            {
                Console.WriteLine("ble 信息：获得值\r\n");
                TermaValue outputData = bleDev.ParseValue(data);

                bleUpdateDeviceUnit(bleDev, outputData);
                bleWriteLastValue(bleDev, outputData);

                bleUpdateDeviceListNowValue(bleDev, outputData);
            };
            //设备配对成功事件，系统会弹窗处理输入pin码流程。可以在此方法中刷新设备状态到ui界面，可以尝试设备连接。
            device.PairSucceeded += ble =>
            {
                // Without a cached manager window, the pairing result is not reported and no
                // connection is attempted.
                if (frmBleManagerCache == null)
                {
                    return;
                }

                this.frmBleManagerCache.BlePairSuccess(ble);

                //连接设备
                foreach (var dev in bleDevHelperList.ToList())
                {
                    if (dev.DeviceId != ble.DeviceId)
                    {
                        continue;
                    }

                    // Connect is called on the device this closure created, once an entry with the
                    // paired DeviceId is found in the list.
                    device.Connect("", ble.DeviceId, ble.BluetoothAddress);
                    break;
                }
            };

            // The device is added to the list before connecting or pairing starts, so the event
            // handlers above can find it by MAC or DeviceId.
            bleDevHelperList.Add(device);

            try
            {
                if (connectFlag)
                {
                    RunAsync(() => { device.StartScanConnect(false, true); });
                }

                if (pairFlag)
                {
                    RunAsync(() => { device.Pairing(bluetoothAddress); });
                }
            }
            catch (Exception e)
            {
                CustomMessageBox.Show(
                    string.Format(MultiLanguageUtil.GetDicText(languageDictList, "OpenDevice_Msg2", "{0},{1}"),
                        bleRow.device_mac,
                        e.Message),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }

        #endregion

        #region 蓝牙设备管理窗口的回调

        /// <summary>
        /// 新增蓝牙设备：不在列表中的设备加入并连接
        /// </summary>
        public void BleDeviceAddNew(BleDeviceList row)
        {
            // A MAC that is already present is treated as a modification, so it never gets a
            // second BleCore.
            if (bleDevHelperList.Any(b => b.DeviceMac == row.device_mac))
            {
                BleDeviceModify(row);
                return;
            }

            AddBleDevice(row, true, false);
        }

        /// <summary>
        /// 修改蓝牙设备：更新设备的测点
        /// </summary>
        public void BleDeviceModify(BleDeviceList row)
        {
            // Every BleCore with this MAC gets the new point list, which is used by later
            // readings.
            foreach (BleCore dev in bleDevHelperList)
            {
                if (dev.DeviceMac == row.device_mac)
                {
                    dev.PointListStr = row.point_list;
                }
            }
        }

        /// <summary>
        /// 删除蓝牙设备：断开并移出列表
        /// </summary>
        public void BleDeviceDelete(string deviceMac)
        {
            // The matches are copied with ToList, so removing them from bleDevHelperList inside
            // the loop is allowed.
            foreach (BleCore dev in bleDevHelperList.Where(b => b.DeviceMac == deviceMac).ToList())
            {
                dev.IsAutoReconnect = false;
                dev.IsManualDisconnect = true;
                dev.Dispose();
                bleDevHelperList.Remove(dev);
            }
        }

        /// <summary>
        /// 配对蓝牙设备
        /// </summary>
        public void BleDevicePair(BleDeviceList row)
        {
            AddBleDevice(row, false, true);
        }

        /// <summary>
        /// 蓝牙设备连接状态改变
        /// </summary>
        private void bleDeviceStatusChanged(Windows.Devices.Bluetooth.BluetoothLEDevice ble)
        {
            if (this.InvokeRequired)
            {
                // Connection events arrive off the UI thread, so the status refresh is re-run
                // through Invoke.
                this.Invoke(new bleDeviceStatusChangedDelegate(bleDeviceStatusChanged), ble);
            }
            else
            {
                BleDeviceListUpdateStatus();
            }
        }

        /// <summary>
        /// 刷新蓝牙设备的连接状态；有设备连接时采集按钮可用
        /// </summary>
        private void BleDeviceListUpdateStatus()
        {
            foreach (DataRow dr in dtBleDeviceList.Rows)
            {
                // A table row with no matching BleCore shows as disconnected. A cell is written
                // only when its text changes.
                BleCore dev = bleDevHelperList.FirstOrDefault(b => b.DeviceMac == dr["device_mac"].ToString());
                string text = dev != null && dev.IsConnected
                    ? MultiLanguageUtil.GetDicText(languageDictList, "BleDeviceList_Connected", "已连接")
                    : MultiLanguageUtil.GetDicText(languageDictList, "BleDeviceList_Disconnected", "已断开");
                if (dr["is_connected"].ToString() != text)
                {
                    dr["is_connected"] = text;
                }
            }

            // The collection buttons are usable while any serial port is open or any BLE device is
            // connected. Start and stop follow timer1, so only one of them is enabled when
            // collection is possible.
            bool enabled = devList.Count > 0 || bleDevHelperList.Any(b => b.IsConnected);
            btnAutoStart.Enabled = enabled && !timer1.Enabled;
            btnAutoStop.Enabled = timer1.Enabled;
            btnCollection1.Enabled = enabled;
            btnCollection2.Enabled = enabled;
            btnCollection3.Enabled = enabled;
            btnCollection4.Enabled = enabled;
            btnCollection5.Enabled = enabled;
            btnCollection6.Enabled = enabled;
            btnCollection7.Enabled = enabled;
            btnCollection8.Enabled = enabled;
            btnCollectionAll.Enabled = enabled;
        }

        #endregion

        #region 关闭设备

        private void CloseDevice()
        {
            // Both timers stop before the ports close, and then the thread waits half a second
            // before closing.
            timerDeviceNowData.Enabled = false;
            timer1.Enabled = false;

            Thread.Sleep(500);
            foreach (DeviceHelper deviceHelper in devList)
            {
                bool closeResult = false;
                try
                {
                    // A port's command and wait entries are removed before Close is tried, so they
                    // are gone even when closing fails.
                    devSendCmd.Remove(deviceHelper.PortName);
                    devWaitTime.Remove(deviceHelper.PortName);

                    closeResult = deviceHelper.Close();
                }
                catch (Exception e)
                {
                    CustomMessageBox.Show(
                        string.Format(MultiLanguageUtil.GetDicText(languageDictList, "CloseDevice_Msg1", "{0}, {1}"),
                            deviceHelper.PortName,
                            e.Message),
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    // A port that throws is reported and skipped, and devList is still cleared
                    // after the loop.
                    continue;
                }

                if (!closeResult)
                {
                    CustomMessageBox.Show(
                        deviceHelper.msg,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }
            }

            devList.Clear();

            //按钮操作
            btnOpen.Enabled = true;
            btnClose.Enabled = false;

            // The collection buttons stay enabled while any BLE device is still connected, because
            // BLE readings do not depend on the serial ports.
            bool bleConnectedFlag = false;
            foreach (BleCore bleCore in bleDevHelperList)
            {
                if (bleCore.IsConnected)
                {
                    bleConnectedFlag = true;
                    break;
                }
            }

            if (!bleConnectedFlag)
            {
                btnAutoStart.Enabled = false;
                btnAutoStop.Enabled = false;
                btnCollection1.Enabled = false;
                btnCollection2.Enabled = false;
                btnCollection3.Enabled = false;
                btnCollection4.Enabled = false;
                btnCollection5.Enabled = false;
                btnCollection6.Enabled = false;
                btnCollection7.Enabled = false;
                btnCollection8.Enabled = false;
                btnCollectionAll.Enabled = false;
            }
        }

        #endregion

        #region 关闭所有设备

        /// <summary>
        /// Every BLE device is disconnected with auto-reconnect off. A device that throws is
        /// reported, and the list is cleared whatever happened.
        /// </summary>
        public void CloseBleDevice()
        {
            foreach (BleCore bleCore in bleDevHelperList)
            {
                try
                {
                    bleCore.IsAutoReconnect = false;
                    bleCore.IsManualDisconnect = true;
                    bleCore.Disconnect();
                }
                catch (Exception e)
                {
                    CustomMessageBox.Show(
                        string.Format(MultiLanguageUtil.GetDicText(languageDictList, "CloseDevice_Msg1", "{0}, {1}"),
                            bleCore.DeviceMac,
                            e.Message),
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    continue;
                }
            }

            bleDevHelperList.Clear();
        }

        #endregion

        /// <summary>
        /// Sizes the panels as fractions of the form's size, then rebuilds the charts through
        /// ChartInit. For a form 1000 by 800, gbStatistics is 252 high, pnlDevice is 480,
        /// gbComDevice is 0.6 of 480 minus 10, which is 278, gbBleDeviceList is 182 and placed 10
        /// below it, and pnlChart is 200. dgConfig takes 70 percent of the statistics width and
        /// picBox 30 percent, each minus 10.
        /// </summary>
        void windowResize()
        {
            //更新面板尺寸比例
            gbStatistics.Width = this.Width - pnlDevice.Width - 30;
            gbStatistics.Height = (int)(this.Height * 0.315);

            pnlDevice.Height = (int)(this.Height * 0.6);
            pnlDevice.Location = new Point(this.Width - pnlDevice.Width - 20, gbStatistics.Location.Y);

            gbComDevice.Height = (int)(pnlDevice.Height * 0.6) - 10;
            gbBleDeviceList.Height = (int)(pnlDevice.Height * 0.4) - 10;
            gbBleDeviceList.Location = new Point(gbBleDeviceList.Location.X, gbComDevice.Location.Y + gbComDevice.Height + 10);

            pnlButtonGroup.Height = (int)((this.Height * 0.4) - (pnlDevice.Location.Y) - 50);
            pnlButtonGroup.Location = new Point(this.Width - pnlButtonGroup.Width - 20, pnlDevice.Height + pnlDevice.Location.Y);

            pnlChart.Width = gbStatistics.Width;
            pnlChart.Height = (int)(this.Height * 0.25);
            pnlChart.Location = new Point(gbStatistics.Location.X, gbStatistics.Location.Y + gbStatistics.Height + 5);
            flowLayoutPanel1.Width = pnlChart.Width - 5;
            flowLayoutPanel1.Height = pnlChart.Height - 35;

            gbData.Width = gbStatistics.Width;
            gbData.Height = gbStatistics.Height;
            gbData.Location = new Point(gbStatistics.Location.X, pnlChart.Location.Y + pnlChart.Height + 5);

            lblAlert.Width = gbData.Width - lblAlert.Location.X - 50;

            dgDeviceList.Width = gbComDevice.Width - 12;
            dgDeviceList.Height = gbComDevice.Height - 40;

            dgBleDeviceList.Width = gbBleDeviceList.Width - 12;
            dgBleDeviceList.Height = gbBleDeviceList.Height - 25;

            dgConfig.Width = (int)(gbStatistics.Width * 0.7) - 10;
            dgConfig.Height = gbStatistics.Height - 25;

            btnPicLoad.Left = dgConfig.Width + 10;
            label4.Left = dgConfig.Width + 10 + btnPicLoad.Width + 15;

            picBox.Left = dgConfig.Width + 10;
            picBox.Width = (int)(gbStatistics.Width * 0.3) - 10;
            picBox.Height = gbStatistics.Height - 25 - 21;

            lblPicBoxLink.Location = new Point(picBox.Location.X + picBox.Width / 2 - lblPicBoxLink.Width / 2,
                picBox.Location.Y + picBox.Height / 2);

            dgLast.Width = gbData.Width - 10;
            dgLast.Height = gbData.Height - 60;

            ChartInit();
        }

    }
}
