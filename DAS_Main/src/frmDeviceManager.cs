/*
 * Lists the serial devices of project 1 in a grid and edits them in one side panel (groupBox1)
 * that serves both new and existing rows. editDeviceId is the shared state: the add button and the
 * grid's edit button set it before editInit runs. editInit uses it to leave the edited device's
 * own points free, and Save uses it to choose between update and insert. Each action that closes
 * the panel resets it to 0, and after a change the grid is reloaded from the table. Closing the
 * form passes the main window's project id to its InitSystem.
 */
namespace DAS_Main
{
    using DAS_Main.Helper;
    using DAS_Models;
    using Lu.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO.Ports;
    using System.Linq;
    using System.Windows.Forms;
    using MessageBox = Helper.CustomMessageBox;

    /// <summary>
    /// 串口设备管理：project_device_list 的列表、新增、编辑和删除
    /// </summary>
    public partial class frmDeviceManager : Form
    {
        /// <summary>
        /// Owner window; it supplies the database helper, the language setting, and the InitSystem
        /// call made on close.
        /// </summary>
        private frmMain mainForm = null;

        /// <summary>
        /// Taken from the main window, so this dialog uses the same helper instance the main window
        /// holds.
        /// </summary>
        private SQLiteHelper db = null;

        private int projectId = 0;

        /// <summary>
        /// Replaced on every refresh, and the grid is bound to the newest table.
        /// </summary>
        private DataTable dtDeviceList = new DataTable();

        //语言字典
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();
        //保存时，判断新增还是修改，新增是0，修改是正值
        private int editDeviceId = 0;

        public frmDeviceManager(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
            db = mainForm.sqlHelper;
            // Every query in this dialog filters by this project id, the same rule as
            // frmBleManager.
            projectId = 1;
        }

        private void frmDeviceManager_Load(object sender, EventArgs e)
        {
            //加载多语言
            var lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);
            // The dictionary serves the texts set in code below: column headers, button captions
            // and message boxes. Each lookup also passes a Chinese default text.
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);

            // The grid keeps the designer's columns; header texts are matched to them by index,
            // so the localized entry needs these six comma-separated parts.
            var reservedColumns = new string[] { "device_name", "com_port", "baud_rate", "channel", "point_list", "status" };
            var reservedTexts = MultiLanguageUtil.GetDicText(languageDictList, "DeviceListColumns", "设备编号,串口,波特率,通道,测点,启用").Split(',');
            for (int i = 0; i < reservedColumns.Length; i++)
            {
                dgDeviceList.Columns[reservedColumns[i]].HeaderText = reservedTexts[i];
            }
            // The button columns are unbound; their column text is the button caption.
            edit.HeaderText = edit.Text = MultiLanguageUtil.GetDicText(languageDictList, "dgDeviceList_Column_Edit", "编辑");
            delete.HeaderText = delete.Text = MultiLanguageUtil.GetDicText(languageDictList, "dgDeviceList_Column_Delete", "删除");
            // Set before RefreshDeviceList binds the table, so the grid shows only the designer's
            // columns and not one column per table column.
            dgDeviceList.AutoGenerateColumns = false;

            // 本机的串口，也可以直接输入
            cboComPort.Items.AddRange(SerialPort.GetPortNames());

            RefreshDeviceList();
        }

        // 刷新设备列表
        private void RefreshDeviceList()
        {
            // All columns are read, including id, which the edit and delete handlers take from the
            // grid's id cell. Rows come in id order.
            dtDeviceList = db.Select("project_device_list", "*", "project_id=@project_id", "id asc", new Dictionary<string, object> { { "project_id", projectId } });
            dgDeviceList.DataSource = dtDeviceList;
        }

        /// <summary>
        /// Shows the add/edit panel for the device; its points are 1..64 less the points other wired
        /// devices (the edited one excepted) and the Bluetooth devices use.
        /// </summary>
        private void editInit(ProjectDeviceList device)
        {
            groupBox1.Visible = true;

            txtDeviceName.Text = device.device_name;
            cboComPort.Text = device.com_port;
            cboBaudRate.SelectedItem = device.baud_rate.ToString();
            cboChannel.SelectedItem = device.channel.ToString();
            chkStatus.Checked = device.status == 1;

            // Example: if other wired devices use "1,2" and a Bluetooth device uses "5", the free
            // list is 3, 4, 6 … 64. The query below reads editDeviceId, so callers set it before
            // calling; for a new device it is 0.
            var rePointList = Enumerable.Range(1, 64).ToList();
            // 获得已经存在的点位信息，并剔除掉
            var dtWiredDevices = db.Select("project_device_list", "point_list", "project_id=@project_id and id<>@id", "", new Dictionary<string, object> { { "project_id", projectId }, { "id", editDeviceId } });
            var dtBleDevices = db.Select("ble_device_list", "point_list", "project_id=@project_id", "", new Dictionary<string, object> { { "project_id", projectId } });
            foreach (DataRow row in dtWiredDevices.Rows.Cast<DataRow>().Concat(dtBleDevices.Rows.Cast<DataRow>()))
            {
                // Each stored list is split on commas, and every number in it is taken out of the
                // free list. Removing a number that is already gone does nothing, so a point
                // listed in several rows causes no error.
                foreach (var v in row["point_list"].ToString().Split(','))
                {
                    rePointList.Remove(v.ToInt());
                }
            }

            //重新测点显示，勾选设备自己的测点
            var devicePoints = (device.point_list ?? "").Split(',');
            chklstPointList.Items.Clear();
            foreach (var point in rePointList)
            {
                // The device's own points are compared as text with whole entries of its stored
                // list, so 3 matches the entry "3" but not part of "13".
                chklstPointList.Items.Add(point, devicePoints.Contains(point.ToString()));
            }
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
            // 0 tells both editInit and btnSave_Click that the panel holds a new device.
            editDeviceId = 0;
            var ports = SerialPort.GetPortNames();
            // Defaults: the first port found on this machine (an empty port box when there is
            // none), 9600 baud, channel 1, no points, enabled.
            editInit(new ProjectDeviceList { device_name = "", com_port = ports.Length > 0 ? ports[0] : "", baud_rate = 9600, channel = 1, point_list = "", status = 1 });
        }

        // 设备 编辑，删除
        private void dgDeviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row arrive with row index -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            // Both buttons act on the row's id, read from the bound id column.
            var id = dgDeviceList.Rows[e.RowIndex].Cells["id"].Value.ToInt();

            if (dgDeviceList.Columns[e.ColumnIndex].Name == "edit")
            {
                editDeviceId = id;
                // The stored row is loaded again here instead of being read from the grid cells.
                // editDeviceId is set first so that the device's own points stay free.
                editInit(db.GetSingle<ProjectDeviceList>("project_device_list", "*", "id=@id", new Dictionary<string, object> { { "id", id } }));
            }

            if (dgDeviceList.Columns[e.ColumnIndex].Name == "delete")
            {
                var confirmText = MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_ConfirmText", "确定要删除么？");
                var result = MessageBox.Show(confirmText, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OKCancel, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnCancelText", "取消"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnYesText", "是"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnNoText", "否"));
                // Only OK deletes; Cancel leaves the list and the panel as they were.
                if (result == DialogResult.OK)
                {
                    try
                    {
                        db.Delete("project_device_list", "id=@id", new Dictionary<string, object> { { "id", id } });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg3", "删除时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                    // These steps run whether or not the delete failed. The panel closes, since it
                    // may show the deleted device, and the list is reloaded to show what the table
                    // now holds.
                    groupBox1.Visible = false;
                    editDeviceId = 0;
                    RefreshDeviceList();
                }
            }
        }

        //保存（修改或增加）
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Checks run in order, as in frmBleManager: an empty name, then a name over 100
            // characters, then no points checked. Only the first failing check shows a message.
            if (txtDeviceName.Text.IsEmpty())
            {
                MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg1", "请输入设备编号"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
            else if (txtDeviceName.Text.Length > 100)
            {
                MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg2", "设备编号太长了"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
            else if (chklstPointList.CheckedItems.Count == 0)
            {
                MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg6", "请选择测点"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
            else
            {
                // CheckedItems follows list order, which is ascending, so the list is stored as
                // "3,7,12" with no spaces.
                var pointList = string.Join(",", chklstPointList.CheckedItems.Cast<object>());

                var dic = new Dictionary<string, object>();
                dic.Add("device_name", txtDeviceName.Text);
                dic.Add("com_port", cboComPort.Text);
                // Baud rate and channel are stored as integers parsed from the combo text.
                dic.Add("baud_rate", cboBaudRate.Text.ToInt());
                dic.Add("channel", cboChannel.Text.ToInt());
                dic.Add("point_list", pointList);
                dic.Add("status", chkStatus.Checked ? 1 : 0);
                // Local time as text. On insert the same string also becomes create_time, so a new
                // row's two times match.
                dic.Add("update_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // 修改设备
                if (editDeviceId > 0)
                {
                    try
                    {
                        // Changes only the row named by editDeviceId; project_id and create_time
                        // keep their stored values.
                        db.Update("project_device_list", dic, "id=@id", new Dictionary<string, object> { { "id", editDeviceId } });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg10", "修改数据库时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                  MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                }
                else
                {
                    // Only new rows get project_id, which ties them to the project this dialog
                    // filters on.
                    dic.Add("project_id", projectId);
                    dic.Add("create_time", dic["update_time"]);
                    try
                    {
                        db.Insert("project_device_list", dic);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg9", "新增数据库时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                }

                //加载页面
                groupBox1.Visible = false;
                // These three steps also run after a failed save, once its message is closed, so
                // the panel's input is dropped.
                RefreshDeviceList();
                editDeviceId = 0;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = false;
            // Cancel writes nothing; it only closes the panel and clears the edit mode.
            editDeviceId = 0;
        }

        private void frmDeviceManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after all of this dialog's writes have finished, passing the main window's own
            // project id.
            mainForm.InitSystem(mainForm.project.id);
        }
    }
}
