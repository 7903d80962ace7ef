/*
 * Holds the main window's event handlers: start-up and shutdown, timed data collection, grid
 * edits, device dialogs, language switching and database file menus. Load reads config.xml,
 * applies the saved language, opens the database and sizes the window. Closing shuts down serial
 * and BLE devices and then writes the config back. Auto collection runs on timers that share
 * several fields with the collection buttons: the markers savePoint and bleSavePoint ("all" or
 * "pointN"), the counters iAutoNum and bleiAutoNum, and per-port send state in devSendCmd and
 * devWaitTime. timerDeviceNowData polls each serial device with a read command it builds itself,
 * ending in a CRC16.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lu.Util;
using System.IO;

using DAS_Main.Common;
using DAS_Main.Helper;
using static DAS_Main.frmBleManager;

namespace DAS_Main
{
    public partial class frmMain : Form
    {


        #region 主窗口加载、关闭、尺寸调整

        /// <summary>
        /// 加载主窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Load(object sender, EventArgs e)
        {

            //设置程序配置文件
            configHelper.XmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "config.xml"; //获得应用程序所在目录（绝对路径）
            // LoadConfig must run after XmlFilePath is set, because every later step in this
            // method reads configHelper.Config, including the language and the database path.
            configHelper.LoadConfig();
            //读取上次默认语言
            string currentLanguageType = configHelper.Config.DefaultLanguage;
            // The saved language is stored as "Chinese" or "English", but the combo box shows "中文"
            // for Chinese, so each item is compared with the mapped display name. The loop doesn't
            // stop at a match, so the last matching item becomes the selection.
            for (int i = 0; i < cboLanguage.Items.Count; i++)
            {
                string displayName = currentLanguageType == "Chinese" ? "中文" : currentLanguageType;
                if (cboLanguage.Items[i].ToString() == displayName)
                {
                    cboLanguage.SelectedIndex = i;//这里设置ComboBox的选项
                }
            }
            if (cboLanguage.SelectedIndex >= 0)
            {
                // A config holding the display name "中文" is mapped back to "Chinese", the form the
                // language loader takes. If no combo item matched, neither the control texts nor
                // languageDictList are loaded here.
                currentLanguageType = currentLanguageType == "中文" ? "Chinese" : currentLanguageType;
                MultiLanguageUtil.SetTextContentForAllControls(this, currentLanguageType);
                languageDictList = MultiLanguageUtil.ReadXMLTextList(this, currentLanguageType);
            }

            //读取默认文本
            Dictionary<string, string> fromDefaultDict = MultiLanguageUtil.ReadXMLText(this, currentLanguageType);
            // The Dictionary indexer throws KeyNotFoundException if the language file has no
            // "DAS_Main.frmMain" entry, which ends the rest of Load.
            FormDefaultText = fromDefaultDict["DAS_Main.frmMain"];

            //加载数据
            databaseFilePath = configHelper.Config.DatabaseFilePath.IsNotEmpty() ? configHelper.Config.DatabaseFilePath : Path.Combine(Application.StartupPath, "db", "abc.db");
            // databaseFilePath must be set on the line above before this call. A config with no
            // database path falls back to db\abc.db under the startup folder.
            OpenDatabaseFile("");

            // 获取屏幕分辨率
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // The size comes from the primary screen, even if the window opens on another monitor.
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;

            // 设置窗口尺寸为屏幕分辨率的80%
            this.Width = (int)(screenWidth * 0.8);
            // The cast truncates: a 1920×1080 screen gives 1536×864, and a width of 1366 gives
            // 1092 (1366 × 0.8 = 1092.8).
            this.Height = (int)(screenHeight * 0.8);

            //==禁用控件
            btnClose.Enabled = false;
            // These buttons start disabled. In this file only btnAutoStart and btnAutoStop are
            // switched back on, by the auto start/stop handlers and by the error path of the
            // polling timer.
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


            picLogo.SizeMode = PictureBoxSizeMode.StretchImage;//自动拉伸图片以适应控件大小
            // Image.FromFile throws if images\logo.png is missing under the startup folder. It
            // also keeps the file open for as long as the Image lives.
            picLogo.Image = Image.FromFile(Path.Combine(Application.StartupPath, "images", "logo.png"));

            //dgLast_Scroll 滚轮时执行的操作 初始化
            dgLast.Scroll += dgLast_Scroll;
            //捕获鼠标滚轮事件
            dgLast.MouseWheel += dgLast_MouseWheel;
            //初始化 更新开关状态 计时器
            autoScrollResumeTimer = new System.Windows.Forms.Timer();
            // The timer stops itself in its own Tick, so it fires once per Start. Its 2000 ms is
            // the delay before userIsScrolling is cleared.
            autoScrollResumeTimer.Interval = 2000; // 2秒后恢复自动滚动
            autoScrollResumeTimer.Tick += (s, args) =>
            {
                userIsScrolling = false; // 2秒后恢复自动滚动
                autoScrollResumeTimer.Stop(); // 停止计时器
            };

        }


        /// <summary>
        /// 关闭主窗口的过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 关闭主窗口的过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Devices are closed before the config is written. WriteConfig persists values changed
            // during the session, such as DefaultLanguage set by the language combo box.
            CloseDevice();
            CloseBleDevice();
            configHelper.WriteConfig();
        }

        /// <summary>
        /// 主窗口尺寸调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            // windowResize is also called after full screen is toggled in btnWinMax_Click.
            windowResize();
        }

        #endregion


        /// <summary>
        /// 蓝牙-新建窗口
        /// </summary>
        private void btnShowBleManagerWindows_Click(object sender, EventArgs e)
        {
            // The dialog gets four delegates pointing back at this form, so adding, deleting,
            // modifying or pairing in it runs BleDeviceAddNew, BleDeviceDelete, BleDeviceModify or
            // BleDevicePair here.
            frmBleManager frm = new frmBleManager(this);

            frm.BleDeviceAddNewHandler = new BleDeviceAddNewDelegate(BleDeviceAddNew);
            frm.BleDeviceDeleteHandler = new BleDeviceDeleteDelegate(BleDeviceDelete);
            frm.BleDeviceModifyHandler = new BleDeviceModifyDelegate(BleDeviceModify);
            frm.BleDevicePairHandler = new BleDevicePairDelegate(BleDevicePair);

            // frmBleManagerCache refers to the dialog only while it is shown. It is set to null after
            // Dispose so that no caller reaches a disposed form.
            frmBleManagerCache = frm;

            // ShowDialog blocks until the dialog closes, so Dispose and the cache reset below run
            // only after the user is done with it.
            frm.ShowDialog();
            frm.Dispose();

            frmBleManagerCache = null;
        }


        #region "调试按钮"



        private void btnOpen_Click(object sender, EventArgs e)
        {
           OpenDevice();
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseDevice();
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
        }

        private void btnGetData_Click(object sender, EventArgs e)
        {
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
             //1.读取数据 多通道

             byte[] buf = CommonHelper.StringToByteArray("0103303F81EB8501F2FFFFFFFF02FFFFFFFFFF03FFFFFFFFFF04FFFFFFFFFF05FFFFFFFFFF06FFFFFFFFFF07FFFFFFFFFF08FF8C3E");
             // Needs at least one entry in devList. The fixed test frame is passed to the first
             // device's ExplainData, and the returned text is appended to the box.
             string result = devList[0].ExplainData(buf);

            rtbText.AppendText(result);

            //2.单个通道
            byte[] buf2 = CommonHelper.StringToByteArray("66 A6 16 C3".Replace(" ", ""));
            // BitConverter.ToSingle reads the four bytes in the machine's byte order, which is
            // little-endian on x86/x64. The bytes are used as written, with no swap.
            float num = BitConverter.ToSingle(buf2, 0);
            rtbText.AppendText(num.ToString());

        }

        #endregion


        #region 采集 && 定时器

        private void btnAutoStart_Click(object sender, EventArgs e)
        {
            // Both global counters and every device's own auto-collection count are reset, so a
            // new run counts toward the limit from zero.
            iAutoNum = 0 ;
            bleiAutoNum = 0;

            foreach(DeviceHelper dev in devList)
            {
                dev.ClearAutoCollectionNum();
            }

            foreach (BleCore ble in bleDevHelperList)
            {
                ble.ClearAutoCollectionNum();
            }
            // The interval box is in seconds: "3" gives 3000 ms. A result of zero or less falls
            // back to 5000 ms.
            int t = Ext.ToInt(txtTimer1Interval.Text) * 1000;
            timer1.Interval = t  >0 ? t : 5000;
            timer1.Enabled = true;

            // Only one of the two auto buttons is enabled at a time. btnAutoStop_Click reverses
            // this pair.
            btnAutoStart.Enabled = false;
            btnAutoStop.Enabled = true;
        }

        private void btnAutoStop_Click(object sender, EventArgs e)
        {
            // Clearing the markers and counters, and each device's count below, makes the next
            // start begin from zero. timer1_Tick and timerBleCollect_Tick also call this handler
            // to end a run once limits are reached.
            savePoint = "";
            iAutoNum = 0;

            bleSavePoint = "";
            bleiAutoNum = 0;

            timer1.Enabled = false;
            btnAutoStart.Enabled = true;
            btnAutoStop.Enabled = false;

            foreach (DeviceHelper dev in devList)
            {
                dev.ClearAutoCollectionNum();
            }

            foreach (BleCore ble in bleDevHelperList)
            {
                ble.ClearAutoCollectionNum();
            }

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // One open serial device is enough to count as connected. This handler sends no serial
            // command itself; it only sets savePoint to "all" while under the limit.
            bool bHasConn = false;
            //1. 发送无线数据采集指令
            foreach (DeviceHelper dev in devList)
            {
                if (dev.IsOpen)
                {
                    bHasConn = true;
                    break;
                }
            }

            if (bHasConn)
            {
               // With "no limit" checked the limit box is ignored. Otherwise, for example, a limit
               // of 10 keeps savePoint at "all" while iAutoNum is 0 to 9. iAutoNum is not advanced
               // in this handler.
               if(chkAutoNoLimit.Checked || iAutoNum < Ext.ToInt(txtAutoLimit.Text))
                {
                    savePoint = "all";
                }
            }

            //2. 发送蓝牙采集指令
            bool bNeedSendBle = false;
            // BLE sending is needed if "no limit" is checked, or if at least one connected
            // device's own AutoCollectionNum is below the limit. The BLE side counts per device,
            // unlike the single iAutoNum used for serial.
            if (chkAutoNoLimit.Checked)
            {
                bNeedSendBle = true;
            }
            else
            {
                foreach(BleCore ble in bleDevHelperList)
                {
                    if(ble.Status == BleCore.StatusType.Connected && ble.AutoCollectionNum < Ext.ToInt(txtAutoLimit.Text))
                    {
                        bNeedSendBle = true;
                        break;
                    }
                }
            }

            if (bNeedSendBle)
            {
                bleSavePoint = "all";

                //改为循环写入
                if (bleDevHelperList!=null)
                {
                    //一轮采集 多个设备，每个设备下采集多个点位
                    foreach (BleCore bleCore in bleDevHelperList)
                    {
                        // Devices with no configured points are skipped, and so are devices with
                        // IsSync set, which dgBleDeviceList_CellContentClick sets when sync_status
                        // is switched on.
                        if (bleCore.PointListStr.IsEmpty())
                        {
                            continue;
                        }
                        if (bleCore.IsSync)
                        {
                            continue;
                        }
                        // In "no limit" mode this condition doesn't look at Status, so
                        // disconnected devices are written to as well. Otherwise only connected
                        // devices below the limit are written to.
                        if (chkAutoNoLimit.Checked || (bleCore.Status == BleCore.StatusType.Connected && bleCore.AutoCollectionNum < Ext.ToInt(txtAutoLimit.Text)))
                        {
                            string[] arrPoint = bleCore.PointListStr.Split(',');
                            // Each comma-separated entry produces one identical single-byte 0xF2
                            // write. A PointListStr of "1,2,3" gives three writes; the point value
                            // is not part of the buffer.
                            foreach (string point in arrPoint)
                            {
                                byte[] buf = { 0xF2 };
                                bleCore.Write(buf);
                            }
                        }
                    }
                }
            }

            // Logs both counters to the console on every tick.
            Console.WriteLine($"iAutoNum={iAutoNum} bleiAutoNum={bleiAutoNum}\n");


            // bStop1 starts true only when a limit applies. It turns false while a serial device
            // is open and iAutoNum is below the limit.
            bool bStop1 = chkAutoNoLimit.Checked ? false : true;
            if (chkAutoNoLimit.Checked)
            {

            }
            else
            {
                if (bHasConn)
                {
                    if (iAutoNum < Ext.ToInt(txtAutoLimit.Text))
                    {
                        bStop1 = false;
                    }
                }
            }

            // bStop2 follows the same pattern for BLE: it turns false if any connected device's
            // AutoCollectionNum is still below the limit.
            bool bStop2 = chkAutoNoLimit.Checked ? false : true;
            if (chkAutoNoLimit.Checked)
            {

            }
            else
            {
                foreach (BleCore ble in bleDevHelperList)
                {
                    if (ble.Status == BleCore.StatusType.Connected && ble.AutoCollectionNum < Ext.ToInt(txtAutoLimit.Text))
                    {
                        bStop2 = false;
                    }
                }
            }

            // Once no connected BLE device is under its limit, bleSavePoint is cleared, even while
            // the serial side keeps running.
            if (bStop2)
            {
                bleSavePoint = "";
            }
            
            // The run stops only when both sides are done. Example: limit 5, iAutoNum 5, and every
            // connected BLE device at 5 makes both flags true, and btnAutoStop_Click disables
            // timer1 and resets everything.
            if (bStop1 && bStop2)
            {
                btnAutoStop_Click(btnAutoStop, e);
            }
            
            if (chkAutoNoLimit.Checked)
            {
                return;
            }
            // In limited mode savePoint is cleared once iAutoNum reaches the limit. This runs
            // after the stop check, so on a stopping tick btnAutoStop_Click has already cleared
            // it.
            if (iAutoNum >= Ext.ToInt(txtAutoLimit.Text))
            {
                savePoint = "";
            }
        }

        private void timerBleCollect_Tick(object sender, EventArgs e)
        {
            bool bNeedSendBle = false;
            if (chkAutoNoLimit.Checked)
            {
                bNeedSendBle = true;
            }

            // Uses the shared bleiAutoNum instead of per-device counts. With a limit of 10, the
            // tick sends while bleiAutoNum is 0 to 9. The counter is not advanced here.
            if (bNeedSendBle || bleiAutoNum < Ext.ToInt(txtAutoLimit.Text))
            {
                List<int> arrPointId = new List<int>();
                bleSavePoint = "all";
                arrPointId.Add(999999);
                if (bleDevHelperList != null)
                {
                    foreach (BleCore ble in bleDevHelperList)
                    {
                        if (ble.PointListStr.IsEmpty())
                        {
                            continue;
                        }
                        //=处理每一个点
                        string[] arrPoint = ble.PointListStr.Split(',');
                        foreach (string pid in arrPoint)
                        {
                            int point = Ext.ToInt(pid);
                            // bleSavePoint is set to "all" and 999999 is added just above, so this
                            // test holds for every point. Each entry of every device's
                            // PointListStr gets one 0xF2 write, whether or not the device is
                            // connected.
                            if ((bleSavePoint == "all" || arrPointId.IndexOf(999999) >= 0) || arrPointId.IndexOf(point) >= 0)
                            {
                                byte[] buf = { 0xF2 };
                                ble.Write(buf);
                            }
                        }
                    }

                }
            }

            if (chkAutoNoLimit.Checked)
            {
                return;
            }
            // Stops the whole run through btnAutoStop_Click once bleiAutoNum reaches the limit,
            // unless "no limit" is checked.
            if (bleiAutoNum >= Ext.ToInt(txtAutoLimit.Text))
            {
                btnAutoStop_Click(btnAutoStop, e);
            }
        }

        private void timerDeviceNowData_Tick(object sender, EventArgs e)
        {
            try
            {
                //发送读取数据指令
                foreach (DeviceHelper dev in devList)
                {
                    // Worked example: minChannel 1 and maxChannel 8 give allCn 8. regAddress is
                    // (1−1)×3 = 0, giving "0000"; regValue is 8×3 = 24, giving "0018". Hex text is
                    // padded to four digits, so minChannel 3 would give an address of "0006".
                    int minCn = dev.minChannel;
                    int allCn = dev.maxChannel - dev.minChannel + 1;
                    string regAddress = ((minCn - 1) * 3).ToString("X").PadLeft(4, '0');
                    string regValue = (allCn * 3).ToString("X").PadLeft(4, '0');

                    // The command text is the device number, "03", the start address and the
                    // count. Its bytes go into CalcCRC16, and the CRC, as four hex digits, is
                    // appended.
                    string newCmd = dev.GetDeviceNo() + "03" + regAddress + regValue;
                    byte[] buf = CommonHelper.StringToByteArray(newCmd);
                    string resultStr = CommonHelper.CalcCRC16(buf).ToString("X").PadLeft(4, '0');
                    string cmd = newCmd + resultStr;
                    // devSendCmd holds the command still waiting per port. A new read is sent only
                    // while nothing is waiting for that port.
                    if (devSendCmd[dev.PortName].IsEmpty())
                    {
                        dev.SendCmd(cmd);
                        devSendCmd[dev.PortName] = cmd;
                        devWaitTime[dev.PortName] = 0;
                    }
                    else
                    {
                        // After a send the wait counter is 0. The next seven ticks raise it to 7,
                        // and the eighth tick after the send resends the command and resets the
                        // counter.
                        if (devWaitTime[dev.PortName] > 6)
                        {
                            dev.SendCmd(cmd);
                            devSendCmd[dev.PortName] = cmd;
                            devWaitTime[dev.PortName] = 0;
                        }
                        else
                        {
                            devWaitTime[dev.PortName] = devWaitTime[dev.PortName] + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or sending stops polling, closes the devices and
                // returns auto collection to its stopped state before the message appears. The
                // user has to start again.
                timerDeviceNowData.Enabled = false;
                //= 关闭连接
                CloseDevice();

                //=重置按钮
                savePoint = "";
                bleSavePoint = "";
                timer1.Enabled = false;
                btnAutoStart.Enabled = true;
                btnAutoStop.Enabled = false;
                CustomMessageBox.Show(ex.Message,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定")
                    );
            }
            finally
            {

            }
        }

        #endregion

        #region 表格事件


        #region "页面上的按钮"

        /// <summary>
        /// 蓝牙采集指令
        /// </summary>
        private void btnCollection_Click(object sender, EventArgs e)
        {
            // One handler serves all the collection buttons; the target is taken from the clicked
            // button's Name.
            System.Windows.Forms.Button button = ((System.Windows.Forms.Button)(sender));
            List<int> arrPointId = new List<int>();
            if (button.Name == "btnCollectionAll")
            {
                //全部
                savePoint = bleSavePoint = "all";
                arrPointId.Add(999999);
            }
            else
            {
                // "btnCollection3" gives 3, which looks up "cboPoint3" in all nested controls. If
                // no positive number results or no combo is found, arrPointId stays empty and both
                // markers keep their previous values.
                int pointIndex = Ext.ToInt(button.Name.Replace("btnCollection", ""));
                if (pointIndex > 0)
                {
                    //单点 
                    var items = this.Controls.Find("cboPoint" + pointIndex.ToString(), true);
                    if (items.Length > 0)
                    {
                        System.Windows.Forms.ComboBox cboPoint = (System.Windows.Forms.ComboBox)items[0];
                        int selectedIndex = cboPoint.SelectedIndex;
                        // A combo box with no selection (SelectedIndex −1) has no point to collect.
                        if (selectedIndex < 0) return;
                        // The selected item is the point number: item 12 sets both markers to
                        // "point12" and makes arrPointId [12].
                        int pointValue = Ext.ToInt(cboPoint.Items[selectedIndex]);
                        savePoint = bleSavePoint = "point" + pointValue.ToString();

                        arrPointId.Add(pointValue);
                    }
                }
            }
            if (bleDevHelperList != null)
            {
                foreach (BleCore ble in bleDevHelperList)
                {
                    if (ble.PointListStr.IsEmpty())
                    {
                        continue;
                    }
                    string[] arrPoint = ble.PointListStr.Split(',');
                    foreach (string pid in arrPoint)
                    {
                        int point = Ext.ToInt(pid);
                        // A BLE point is written to when bleSavePoint is "all" (999999 is only
                        // added on that branch) or when its number is in arrPointId. With
                        // "point12", only entries equal to 12 in each device's list get the write.
                        if ((bleSavePoint == "all" || arrPointId.IndexOf(999999) >= 0) || arrPointId.IndexOf(point) >= 0)
                        {
                            byte[] buf = { 0xF2 };
                            ble.Write(buf);
                        }
                    }
                }
            }
        }


        #endregion


        private void dgConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips events raised while the grid is empty and for the header row, whose RowIndex
            // is −1.
            if (dgConfig.Rows.Count <= 0 || dgConfig.Columns.Count <= 0) return;
            if (e.RowIndex < 0) return;
            //把修改后的值回写到数据库
            try
            {
                // The value is read from the bound dtConfig, not from the grid cell. The grid row
                // index is used as the table row index, so both must be in the same order. The
                // grid value o and s are only logged.
                DataRow dr = dtConfig.Rows[e.RowIndex];
                string colName = dtConfig.Columns[e.ColumnIndex].ColumnName;
                string s = dtConfig.Rows[e.RowIndex][e.ColumnIndex].ToString();
                Object o = dgConfig.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                string log = String.Format("RowIndex={0} ColumnIndex={1} Value={2} s={3}", e.RowIndex, e.ColumnIndex, o, s);
                Console.WriteLine(log);

                var id = Ext.ToInt(dr["id"]);
                Dictionary<string, Object> updates = new Dictionary<string, Object>();
                // Rows without a positive id are not saved. Only the changed column is written, in
                // string form, to the project_config row with this id, and then ChartInit redraws
                // from the updated config.
                if (id > 0)
                {
                    updates.Add(colName, (dr[colName].ToString()));
                    sqlHelper.Update("project_config", updates, $"id={id}");

                    this.ChartInit();
                }
            }
            catch(Exception ex)
            {
                System.Console.WriteLine("dgConfig_CellValueChanged => " + ex.Message);
                // The error is logged and shown with localized texts. The edited value stays in
                // the grid and the table.
                CustomMessageBox.Show(String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg2", "保存时出错：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }

        #endregion


        /// <summary>
        /// 清除采集数据
        /// </summary>
        private void btnClearData_Click(object sender, EventArgs e)
        {
            //1. 重置 采集次数
            dataIndex = 0;
            // All collection counters go back to zero so the next reading starts a fresh sequence.
            collection_total = 0;
            collection_repeat_count = 0;
            collection_serial_number = 0;

            //2. 清除表格中的数据
            dtLast.Rows.Clear();

            // 循环遍历配置表的行和列，清空每个单元格的值
            for (int row = 6; row < dtConfig.Rows.Count; row++)
            {
                // Only rows from index 6 and columns from index 3 are blanked. A 10×8 table has
                // rows 6–9 and columns 3–7 cleared, while the first six rows and first three
                // columns keep their values.
                for (int col = 3; col < dtConfig.Columns.Count; col++)
                {
                    dtConfig.Rows[row][col] = "";
                }
            }

            // The blanked config is saved first. saveListData(false) runs after resetSerialNumber,
            // on the list that Rows.Clear has already emptied.
            saveConfigData();

            //3. 重置序号
            resetSerialNumber();
            saveListData(false);

            //5. 更新曲线
            ChartInit();

        }


        /// <summary>
        /// 设置
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            frmSetup frm = new frmSetup(this);
            frm.ShowDialog();
            frm.Dispose();

            // The project record is read again after the dialog closes, so anything saved there is
            // used from now on.
            project = sqlHelper.GetSingle<DAS_Models.Project>("project", "*", $"id={projectId}");
        }


        private void btnShowManagerWindows_Click(object sender, EventArgs e)
        {
            // Devices are closed before the device manager opens and are not reopened here
            // afterward.
            CloseDevice();

            frmDeviceManager frm = new frmDeviceManager(this);
            frm.ShowDialog();
            frm.Dispose();
        }




        private void timer2Now_Tick(object sender, EventArgs e)
        {
            // Refreshes the clock label on each tick, in 24-hour format.
            lblTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }


        #region "实时数据表格事件"

        /// <summary>
        /// 修改铂电阻0位置调零
        /// </summary>
        private void dgDeviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only on set_zero cells of data rows. The row used is that of the first selected
            // cell, and the command goes to every device whose PortName matches that row's
            // com_port.
            if (e.ColumnIndex == dgDeviceList.Columns["set_zero"].Index && e.RowIndex >= 0)
            {
                int r = dgDeviceList.SelectedCells[0].RowIndex;
                int channel = Ext.ToInt(dgDeviceList.Rows[r].Cells["channel"].Value);
                string portName = dgDeviceList.Rows[r].Cells["com_port"].Value.ToString();
                foreach (DeviceHelper dev in devList)
                {
                    if (dev.PortName != portName)
                    {
                        continue;
                    }

                    // Polling is disabled before the send and enabled again after it, once for
                    // each matching device.
                    timerDeviceNowData.Enabled = false;

                    string cmd = "";


                    // Each channel from 1 to 8 has its own fixed command appended to the device
                    // number. Any other channel leaves cmd empty, so nothing is sent, though the
                    // timer is still toggled.
                    switch (channel)
                    {
                        case 1:
                            cmd = dev.GetDeviceNo() + "10001800010200016448";
                            break;
                        case 2:
                            cmd = dev.GetDeviceNo() + "10001900010200016599";
                            break;
                        case 3:
                            cmd = dev.GetDeviceNo() + "10001A000102000165AA";
                            break;
                        case 4:
                            cmd = dev.GetDeviceNo() + "10001B0001020001647B";
                            break;
                        case 5:
                            cmd = dev.GetDeviceNo() + "10001C000102000165CC";
                            break;
                        case 6:
                            cmd = dev.GetDeviceNo() + "10001D0001020001641D";
                            break;
                        case 7:
                            cmd = dev.GetDeviceNo() + "10001E0001020001642E";
                            break;
                        case 8:
                            cmd = dev.GetDeviceNo() + "10001F000102000165FF";
                            break;
                    }
                    if (cmd.IsNotEmpty())
                    {
                        dev.SendCmd(cmd);
                    }

                    timerDeviceNowData.Enabled = true;
                }
            }
        }


        /// <summary>
        /// 修改铂电阻0位置  全调零
        /// </summary>
        private void btnSetupZero_Click(object sender, EventArgs e)
        {
            // Sends the same fixed command to every device with polling switched off. If SendCmd
            // throws, the loop ends and the timer stays disabled.
            timerDeviceNowData.Enabled = false;
            foreach (DeviceHelper dev in devList)
            {
                dev.SendCmd(dev.GetDeviceNo() + "100018000810000100010001000100010001000100014DFA");
            }
            timerDeviceNowData.Enabled = true;
        }


        /// <summary>
        /// 修改铂电阻0位置  清零为1
        /// </summary>
        private void btnChannelReset_Click(object sender, EventArgs e)
        {
            // Same pattern as btnSetupZero_Click, with a different fixed command for all devices.
            timerDeviceNowData.Enabled = false;
            foreach (DeviceHelper dev in devList)
            {
                dev.SendCmd(dev.GetDeviceNo() + "10001800081000020002000200020002000200020002D78D");
            }
            timerDeviceNowData.Enabled = true;
        }


        #endregion


        #region 蓝牙表格事件

        private void dgBleDeviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // r1 is the clicked row; both branches below also require it to be non-negative.
            int r1 = e.RowIndex;

            //1. 是否保存至库中 数据上传至服务器平台
            if (e.ColumnIndex == dgBleDeviceList.Columns["op_sync_status"].Index && e.RowIndex >= 0)
            {
                var cell = (dgBleDeviceList.Rows[e.RowIndex].Cells["op_sync_status"]) as DataGridViewCheckBoxCell;
                if (cell != null)
                {
                    byte[] ch;
                    // Switching on (false to true) needs Yes in the confirmation box. Switching
                    // off goes ahead without asking.
                    bool isOld = Convert.ToBoolean(cell.Value);
                    if (!isOld)
                    {
                        // 如果是开启功能，则要给予提示
                        // 获取DialogResult
                        DialogResult result = CustomMessageBox.Show(
                            MultiLanguageUtil.GetDicText(languageDictList, "BleDeviceList_Sync_ConfirmMessage", "注意：开启后蓝牙设备功耗可能增加。请确认此操作。"),
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), 
                            MessageBoxButtons.YesNo,
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"),
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnCancelText", "取消"),
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnYesText", "是"),
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnNoText", "否")
                        );
                        if (result == DialogResult.Yes)
                        {
                            //如果选择"Yes"，继续操作
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The new state goes to the cell and to the bound dtBleDeviceList row, and
                    // EndEdit commits the grid edit.
                    cell.Value = !isOld;
                    this.dtBleDeviceList.Rows[r1]["sync_status"] = cell.Value;
                    dgBleDeviceList.EndEdit();

                    bool isNew = Convert.ToBoolean(cell.Value);

                    // 0xF3 is sent when switching on and 0xF1 when switching off. Only connected
                    // devices whose DeviceMac matches receive it, and only those get IsSync
                    // updated.
                    if (isNew)
                    {
                        ch = new byte[] { 0xF3 };
                    }
                    else
                    {
                        ch = new byte[] { 0xF1 };
                    }

                    // The device id comes from the first column. A null device_mac value would
                    // make ToString throw.
                    int deviceId = Ext.ToInt(dgBleDeviceList.Rows[r1].Cells[0].Value);
                    string deviceMac = dgBleDeviceList.Rows[r1].Cells["device_mac"].Value.ToString();

                    foreach (BleCore dev in bleDevHelperList)
                    {
                        if (dev.DeviceMac != deviceMac)
                        {
                            continue;
                        }

                        if (dev.IsConnected)
                        {                       
                            dev.Write(ch);
                            dev.IsSync = isNew;
                        } 
                    }

                    Dictionary<string, Object> updates = new Dictionary<string, Object>();
                    updates.Add("sync_status", isNew);
                    // The database row is updated whether or not a device was connected.
                    sqlHelper.Update("ble_device_list", updates, $"id={deviceId}");


                }
            }

            //2. 是否连接设备
            if (e.ColumnIndex == dgBleDeviceList.Columns["is_connected"].Index && e.RowIndex >= 0)
            {
                var row = dgBleDeviceList.Rows[e.RowIndex];
                string deviceMac = row.Cells["device_mac"].Value?.ToString();

                foreach (BleCore dev in bleDevHelperList)
                {
                    if (dev.DeviceMac != deviceMac)
                    {
                        continue;
                    }

                    // An already connected device is left alone. Otherwise scanning is stopped and
                    // the link dropped before Connect is handed to RunAsync with the stored MAC,
                    // id and address. Only the first matching device is handled.
                    if (dev.IsConnected)
                    {
                        break;
                    }

                    dev.StopScan();
                    dev.Disconnect();

                    RunAsync(() =>
                    {
                        dev.Connect(dev.DeviceMac, dev.DeviceId, dev.DeviceBluetoothAddress);
                    });

                    break;
                }
            }
        }


        #endregion

        /// <summary>
        /// 全屏
        /// </summary>
        private void btnWinMax_Click(object sender, EventArgs e)
        {
            // bWindowsMax being true means the next click goes to full screen. The border is
            // removed before the window is maximized, and the flag and button text are flipped on
            // each click.
            if (this.bWindowsMax)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;

                btnWinMax.Text = MultiLanguageUtil.GetDicText(languageDictList, "btnWinMaxText2", "取消全屏");
                this.bWindowsMax = false;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.WindowState = FormWindowState.Normal;

                btnWinMax.Text = MultiLanguageUtil.GetDicText(languageDictList, "btnWinMaxText1", "全屏");
                this.bWindowsMax = true;
            }

            windowResize();
        }

        #region "表格点击事件"

        private void dgLast_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            // Clicking any cell selects the whole row, which is what btnListRowDelete_Click
            // checks.
            dgLast.Rows[e.RowIndex].Selected = true;
        }


        /// <summary>
        /// 删除表格的选中行
        /// </summary>
        private void btnListRowDelete_Click(object sender, EventArgs e)
        {
            // 循环删除所有选中的行
            for (int i = dgLast.Rows.Count - 1; i >= 0; i--)
            {
                // Runs backwards so RemoveAt doesn't shift rows not yet visited. The same index i
                // is used for the grid and for dtLast, so both must be in the same order.
                if (dgLast.Rows[i].Selected)
                {
                    dtLast.Rows.RemoveAt(i);
                }
            }

            // 重置序号
            this.resetSerialNumber();

            // 从内存中读取数据刷新界面
            CalcStatistics();
            // After the rows are renumbered, statistics and the chart are rebuilt from the data in
            // memory.
            ChartInit();
        }


        #endregion

        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            string currentLanguageType = string.Empty;
            // Index 0 is mapped to "中文" and then to "Chinese"; index 1 is mapped to "English".
            if (cboLanguage.SelectedIndex == 0)
            {
                currentLanguageType = "中文";
            }
            else if(cboLanguage.SelectedIndex == 1)
            {
                currentLanguageType = "English";
            }
            if (cboLanguage.SelectedIndex >= 0)
            {
                currentLanguageType = currentLanguageType == "中文" ? "Chinese" : currentLanguageType;
                MultiLanguageUtil.SetTextContentForAllControls(this, currentLanguageType);
                languageDictList = MultiLanguageUtil.ReadXMLTextList(this, currentLanguageType);
                // The choice is kept in the config that FormClosing writes. InitSystem then
                // reloads the project with the new texts.
                this.configHelper.Config.DefaultLanguage = currentLanguageType; //将最新的语言帮助类型保存到默认语言设置中
                //3. 重新读入系统配置(chart控件要是显示一条直线什么的，可能和马上读取设备数据有关系，要注意)
                InitSystem(projectId);
             }
            
        }

        private void btnTest1000_Click(object sender, EventArgs e)
        {
            //取
            List<int> arrPointId = new List<int>();
            // Collects point ids from every device row's point_list. dtLast needs a "point{id}"
            // column for each one, or the DataRow indexer throws ArgumentException.
            foreach (DataRow dr in dtDeviceList.Rows)
            {
                string[] arrPoint = dr["point_list"].ToString().Split(',');
                for (int index = 0; index < arrPoint.Length; index++)
                {
                    arrPointId.Add(Ext.ToInt(arrPoint[index]));
                }
            }

            // Titles continue from the current row count: 5 existing rows give titles 6 to 1005.
            // Random.Next(1, 100) returns values from 1 to 99.
            int titleNumber = dtLast.Rows.Count;
            Random random = new Random();
            for (int i = 0; i < 1000; i++)
            {
                System.Data.DataRow newRow = dtLast.NewRow();
                newRow["title"] = (titleNumber += 1);
                newRow["status"] = "OK";

                foreach (var point in arrPointId)
                {
                    string columnName = $"point{point}";
                    newRow[columnName] = random.Next(1, 100);
                }

                dtLast.Rows.Add(newRow);
            }
        }

        private void mnuFileNew_Click(object sender, EventArgs e)
        {
            // The template is db\db.dll under the application's base directory. It is copied to
            // the chosen path as the new database.
            string sourcePath = AppDomain.CurrentDomain.BaseDirectory + @"db\db.dll";
            string defaultFileName = "my.db";
            string filter = "数据文件 (*.db)|*.db|所有文件 (*.*)|*.*";

            try
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.FileName = defaultFileName; // 设置默认文件名
                    saveFileDialog.Filter = filter; // 设置文件过滤器
                    saveFileDialog.Title = "新建文件"; // 设置对话框标题
                    saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // 设置默认保存位置
                    saveFileDialog.AddExtension = true; // 自动为文件添加扩展名
                    // AddExtension appends the filter's ".db" when the user types a name without
                    // one.
                    saveFileDialog.OverwritePrompt = true; // 提示用户是否覆盖现有文件

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string destinationPath = saveFileDialog.FileName; // 获取用户选择的保存路径
                        // The template file is copied to the chosen path, replacing a file the user
                        // agreed to overwrite, and then the new file is opened.
                        File.Copy(sourcePath, destinationPath, true); // 拷贝文件到目标位置
                        OpenDatabaseFile(destinationPath);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show(
                    $"保存文件时出错：{ex.Message}",
                     MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定")
                );
            }
        }

        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            string filter = "数据文件 (*.db)|*.db|所有文件 (*.*)|*.*";

            // Asks before switching files only when IsDataChanged is set. Yes saves through
            // mnuFileSave_Click; No goes on to open without saving.
            if (this.IsDataChanged)
            {
                DialogResult result = CustomMessageBox.Show(
                    "是否保存？",
                     MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.YesNo,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnCancelText", "取消"),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnYesText", "是"),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnNoText", "否")
                );
                if (result == DialogResult.Yes)
                {
                    //如果选择"Yes"，执行相关操作
                    Console.WriteLine("用户确认执行操作。");
                    this.mnuFileSave_Click(sender, e);
                }
            }

            try
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = "请选择要打开的文件";
                    openFileDialog.Filter = filter;
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    openFileDialog.CheckPathExists = true;
                    // The dialog accepts only an existing file on an existing path.
                    openFileDialog.CheckFileExists = true;

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string selectedFile = openFileDialog.FileName;
                        // Errors from OpenDatabaseFile are shown here. The outer catch drops
                        // errors from the dialog itself without any message.
                        try
                        {
                            // 读取并显示文件内容
                            OpenDatabaseFile(selectedFile);
                        }
                        catch (Exception ex)
                        {
                            CustomMessageBox.Show(
                                $"打开文件时出错: {ex.Message}",
                                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                                MessageBoxButtons.OK,
                                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定")
                            );
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region 数据保存 字段、方法

        /// <summary>
        /// 加载历史数据到菜单项
        /// </summary>
        private void LoadHistoryMenu()
        {
                // Clearing first lets the menu be rebuilt without duplicates: one item per entry
                // of MenuHisotryList, in config order.
                mnuHisotry.DropDownItems.Clear();
            foreach (string historyPath in configHelper.Config.MenuHisotryList)
            {
                System.Windows.Forms.ToolStripMenuItem historyItem = new System.Windows.Forms.ToolStripMenuItem(historyPath);
                historyItem.Tag = "HistoryItem";
                historyItem.Click += this.HistoryItem_Click;
                mnuHisotry.DropDownItems.Add(historyItem);
            }

        }

        private void HistoryItem_Click(object sender, EventArgs e)
        {
            var menu =(System.Windows.Forms.ToolStripMenuItem)sender;

            // The item's text is the stored path itself, so OpenDatabaseFile receives exactly that
            // path.
            string filePath = menu.Text;
            OpenDatabaseFile(filePath);
        }



        #endregion
    }
}
