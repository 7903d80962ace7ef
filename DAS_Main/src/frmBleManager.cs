/*
 * Manages the Bluetooth LE devices saved in the ble_device_list table for project 1. It also lets
 * the user scan for nearby devices, request pairing, and edit or delete saved entries. On load the
 * form applies localized texts, binds dgDeviceList to a fresh database read, and then lets init
 * filter the grid columns and wire the bleSearch scanner, whose DeviceFound events add rows to
 * dtSearchList on the UI thread. A pair button in the search grid passes an unsaved BleDeviceList
 * to BleDevicePairHandler; the owner reports success back through BlePairSuccess, which moves to
 * the UI thread and calls DeviceAddNew to insert the row and notify BleDeviceAddNewHandler. Edit
 * and delete buttons in dgDeviceList change the database through editInit with btnSave_Click, or
 * through db.Delete, and report to the modify and delete handlers. On close both shared BleCore
 * instances are disposed and the main form re-initializes its system.
 */
namespace DAS_Main
{
    using DAS_Main.Helper;
    using DAS_Main.Models;
    using DAS_Models;
    using Lu.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using static DAS_Main.frmMain;
    using Action = System.Action;
    using Color = System.Drawing.Color;
    using Control = System.Windows.Forms.Control;
    using MessageBox = Helper.CustomMessageBox;
    using Timer = System.Threading.Timer;

    public partial class frmBleManager : Form
    {
        /// <summary>
        /// Callbacks assigned by the owning form. The add handler receives the inserted model, the
        /// delete handler the removed MAC, and the modify handler the updated model, each after the
        /// matching database write. The pair handler receives an unsaved model before anything is
        /// stored.
        /// </summary>
        public frmMain.BleDeviceAddNewDelegate BleDeviceAddNewHandler;
        public frmMain.BleDeviceDeleteDelegate BleDeviceDeleteHandler;
        public frmMain.BleDeviceModifyDelegate BleDeviceModifyHandler;
        public frmMain.BleDevicePairDelegate BleDevicePairHandler;

        /// <summary>
        /// Replaced by the owning form in the frmMain constructor, which also supplies db; the Load
        /// handler reads the language setting and the database through it.
        /// </summary>
        private frmMain mainForm = new frmMain();

        /// <summary>
        /// Database helper shared with the main form. Every select, insert, update and delete in
        /// this form goes through it, with filters passed as SQL text.
        /// </summary>
        private SQLiteHelper db = null;

        /// <summary>
        /// Set to 1 by the frmMain constructor; it scopes the device-list selects and is written
        /// into inserted rows.
        /// </summary>
        private int projectId = 0;

        /// <summary>
        /// BleCore connections created by ConnectDeviceList, one per saved MAC, and checked so that
        /// a MAC already present is not connected twice.
        /// </summary>
        private List<BleCore> bleList = new List<BleCore>();

        // ble
        private BleCore bleDevice = new BleCore();

        /// <summary>
        /// Rows of ble_device_list for the project, bound to dgDeviceList. RefreshDeviceList and
        /// the delete path replace the whole table, and bleDeviceStatusChanged writes connection
        /// texts into its is_connected column.
        /// </summary>
        private DataTable dtDeviceList = new DataTable();

        /// <summary>
        /// Devices reported by the DeviceFound events of the connections made in ConnectDeviceList.
        /// </summary>
        private List<Windows.Devices.Bluetooth.BluetoothLEDevice> DeviceList = new List<Windows.Devices.Bluetooth.BluetoothLEDevice>();

        /// <summary>
        /// Scanner and pairing object for the search grid; init replaces this instance with a newly
        /// configured one, and FormClosed disposes it.
        /// </summary>
        private BleCore bleSearch = new BleCore();
        /// <summary>
        /// Backing table of dgSearchList. Its four text columns are defined in init, and rows are
        /// removed once a device with the same MAC is saved.
        /// </summary>
        private DataTable dtSearchList = new DataTable();
        /// <summary>
        /// Gets one entry per DeviceFound event with no duplicate check, so a device reported twice
        /// is listed twice here and in the grid.
        /// </summary>
        private List<Windows.Devices.Bluetooth.BluetoothLEDevice> SearchDeviceList = new List<Windows.Devices.Bluetooth.BluetoothLEDevice>();

        //语言字典
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();
        //保存时，判断新增还是修改，新增是0，修改是正值
        private int editDeviceId = 0;



        private Timer _timer;

        /// <summary>
        /// True between a start click and a stop click on btnSearch; it decides whether the next
        /// click starts or stops the scan and which caption the button shows.
        /// </summary>
        private bool isSearching = false;

        public event BlePairSuccessDelegate BlePairSuccessX;  //被调用的实体应该发布的一个事件
        /// <summary>
        /// Called when pairing succeeds, possibly from a non-UI thread. Off the UI thread it
        /// re-enters itself through Invoke so that DeviceAddNew, which touches grids and shows
        /// message boxes, runs on the UI thread.
        /// </summary>
        public void BlePairSuccess(Windows.Devices.Bluetooth.BluetoothLEDevice bluetoothLEDevice)
        {
            //主线程操作
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until DeviceAddNew returns, including while any
                // message box it shows stays open.
                this.Invoke(new BlePairSuccessDelegate(BlePairSuccess), new object[] { bluetoothLEDevice });
            }
            else
            {
                // Passing the device makes DeviceAddNew take the name, MAC, id and address from it
                // instead of from the selected search row.
                DeviceAddNew(bluetoothLEDevice);
            }
        }

        /// <summary>
        /// Leaves mainForm as a fresh frmMain, db null and projectId 0.
        /// </summary>
        public frmBleManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor used by the main form; it shares that form's database helper and
        /// configuration with this dialog.
        /// </summary>
        public frmBleManager(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
            db = mainForm.sqlHelper;
            // Fixed at 1, so every project-scoped query and insert in this form uses project 1.
            projectId = 1;

        }

        private void frmBleManager_Load(object sender, System.EventArgs e)
        {
            //加载多语言
            var lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);
            // Keeps the localized strings for runtime use by the message boxes, headers and status
            // texts.
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);
            // Binding creates one dgDeviceList column per table column, and init then filters
            // these columns.
            RefreshDeviceList();

            init();

        }

        /// <summary>
        /// Appends a log line from any thread. BeginInvoke only posts the update and does not wait,
        /// so BLE callbacks are not held up, and ScrollToCaret keeps the newest text in view.
        /// </summary>
        private void rtbTextAppendText(string text)
        {
            if (rtbText.InvokeRequired)
            {
                rtbText.BeginInvoke(new MethodInvoker(() =>
                {
                    rtbText.AppendText(text);
                    rtbText.ScrollToCaret();
                }));
            }
            else
            {
                rtbText.AppendText(text);
                rtbText.ScrollToCaret();
            }
        }

        /// <summary>
        /// Repaints the search grid, re-entering itself synchronously on the UI thread when called
        /// from another thread.
        /// </summary>
        private void dgSearchListRefresh()
        {
            if (dgSearchList.InvokeRequired)
            {
                dgSearchList.Invoke(new dgSearchListRefreshDelegate(dgSearchListRefresh));
            }
            else
                dgSearchList.Refresh();

        }

        //frm主窗口新设备加入
        private void frmMainDeviceAddNew(Windows.Devices.Bluetooth.BluetoothLEDevice ble)
        {
            //主线程操作
            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread with the same device and waits until
                // DeviceAddNew has finished.
                this.Invoke(new frmMainDeviceAddNewDelegate(frmMainDeviceAddNew), new object[] { ble });
            }
            else
            {
                DeviceAddNew(ble);
            }

        }

        //frm主窗口设备状态改变
        private void bleDeviceStatusChanged(Windows.Devices.Bluetooth.BluetoothLEDevice ble)
        {
            //主线程操作
            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread so the bound DataTable and the grid
                // change only there; the calling thread waits.
                this.Invoke(new bleDeviceStatusChangedDelegate(bleDeviceStatusChanged), new object[] { ble });
            }
            else
            {
                // Updates every row whose device_id equals the device's id. When no row matches,
                // the table stays unchanged but the grid is still repainted.
                foreach (DataRow row in dtDeviceList.Rows)
                {
                    if (row["device_id"].ToString() != ble.DeviceId)
                        continue;

                    if (ble.ConnectionStatus == Windows.Devices.Bluetooth.BluetoothConnectionStatus.Connected)
                    {
                        // The text is localized; with the built-in fallback, Connected shows "已连接"
                        // and any other status shows "已断开".
                        row["is_connected"] =
                            MultiLanguageUtil.GetDicText(languageDictList, "BleDeviceList_Connected", "已连接");

                    }
                    else
                    {
                        row["is_connected"] =
                            MultiLanguageUtil.GetDicText(languageDictList, "BleDeviceList_Disconnected", "已断开");
                    }
                }

                dgDeviceList.Refresh();
            }
        }

        /// <summary>
        /// Delegate BeginInvoke queues the action on a thread-pool thread and returns at once. No
        /// callback is given and EndInvoke is never called, so the caller does not see the result
        /// or any exception.
        /// </summary>
        public static void RunAsync(Action action)
        {
            Action wrapper = () =>
            {
                action();
            };
            wrapper.BeginInvoke(null, null);
        }

        // 界面初始化
        private void init()
        {
            // 设备列表
            var deviceReservedColumns = new string[] { "device_name", "device_mac", "point_list" };
            // Header texts are matched to deviceReservedColumns by index, so the localized entry
            // needs at least 3 comma-separated parts; the fourth default part is not used here.
            var deviceReservedTexts = MultiLanguageUtil.GetDicText(languageDictList, "DeviceListColumns", "设备编号,设备MAC,测点,连接").Split(',');
            for (int i = 0; i < dgDeviceList.Columns.Count; i++)
            {
                var col = dgDeviceList.Columns[i];
                var b = false;
                for (int j = 0; j < deviceReservedColumns.Length; j++)
                {
                    if (col.Name == deviceReservedColumns[j])
                    {
                        b = true;
                        col.HeaderText = deviceReservedTexts[j];
                    }
                }
                // Non-reserved columns such as id and device_id stay bound but hidden, which is
                // why the edit and delete handlers can still read Cells["id"].
                col.Visible = b;
            }
            dgDeviceList.Refresh();

            // 添加列

            dtSearchList.Columns.Clear();
            // All four columns hold strings; device_address stores the numeric Bluetooth address
            // as text, and it is parsed back with Convert.ToUInt64 before pairing.
            dtSearchList.Columns.Add("device_name");
            dtSearchList.Columns.Add("device_mac");
            dtSearchList.Columns.Add("device_id");
            dtSearchList.Columns.Add("device_address");
            var searchReservedColumns = new string[] { "device_name", "device_mac" };
            // Matched by index to searchReservedColumns, so the localized entry needs at least two
            // comma-separated parts.
            var searchReservedTexts = MultiLanguageUtil.GetDicText(languageDictList, "SearchDeviceListColumns", "设备编号,设备MAC").Split(',');
            // Setting DataSource generates one text column per table column. The foreach below
            // casts every column to DataGridViewTextBoxColumn, so it must run before the button
            // column is added to this grid.
            dgSearchList.DataSource = dtSearchList;
            foreach (DataGridViewTextBoxColumn col in dgSearchList.Columns)
            {
                var b = false;
                for (int j = 0; j < searchReservedColumns.Length; j++)
                {
                    if (col.Name == searchReservedColumns[j])
                    {
                        b = true;
                        col.HeaderText = searchReservedTexts[j];
                    }
                }
                col.Visible = b;
            }
            dgSearchList.Refresh();
            //添加编辑button
            DataGridViewButtonColumn btnEditColumn = new DataGridViewButtonColumn();
            // The column is not data-bound, so NullValue is what each row's button shows as its
            // caption, here the same as the header.
            btnEditColumn.Name = "edit";
            btnEditColumn.HeaderText = MultiLanguageUtil.GetDicText(languageDictList, "dgDeviceList_Column_Edit", "编辑");
            btnEditColumn.DefaultCellStyle.NullValue = btnEditColumn.HeaderText;
            // Added after the visibility loop, so it stays visible; dgDeviceList_CellContentClick
            // recognizes it by the name "edit".
            dgDeviceList.Columns.Add(btnEditColumn);
            //添加删除button
            DataGridViewButtonColumn btnDeleteColumn = new DataGridViewButtonColumn();
            btnDeleteColumn.Name = "delete";
            btnDeleteColumn.HeaderText = MultiLanguageUtil.GetDicText(languageDictList, "dgDeviceList_Column_Delete", "删除");
            btnDeleteColumn.DefaultCellStyle.NullValue = MultiLanguageUtil.GetDicText(languageDictList, "dgDeviceList_Column_Delete", "删除");
            dgDeviceList.Columns.Add(btnDeleteColumn);
            //配对button
            DataGridViewButtonColumn btnAddNewColumn = new DataGridViewButtonColumn();
            // dgSearchList_CellContentClick recognizes this column by the name "add_device".
            btnAddNewColumn.Name = "add_device";
            btnAddNewColumn.HeaderText = MultiLanguageUtil.GetDicText(languageDictList, "dgSearchList_Column_AddNew", "配对");
            btnAddNewColumn.DefaultCellStyle.NullValue = MultiLanguageUtil.GetDicText(languageDictList, "dgSearchList_Column_AddNew", "配对");
            dgSearchList.Columns.Add(btnAddNewColumn);

            // Fixed widths for the visible columns; the columns not named here keep the grid's
            // default width.
            for (int i = 0; i < dgDeviceList.Columns.Count; i++)
            {
                if (dgDeviceList.Columns[i].Name == "device_name")
                    dgDeviceList.Columns[i].Width = 130;

                if (dgDeviceList.Columns[i].Name == "device_mac")
                    dgDeviceList.Columns[i].Width = 120;

                if (dgDeviceList.Columns[i].Name == "edit")
                    dgDeviceList.Columns[i].Width = 60;

                if (dgDeviceList.Columns[i].Name == "delete")
                    dgDeviceList.Columns[i].Width = 50;
            }
            for (int i = 0; i < dgSearchList.Columns.Count; i++)
            {
                if (dgSearchList.Columns[i].Name == "device_name")
                    dgSearchList.Columns[i].Width = 130;

                if (dgSearchList.Columns[i].Name == "device_mac")
                    dgSearchList.Columns[i].Width = 120;

                if (dgSearchList.Columns[i].Name == "add_device")
                    dgSearchList.Columns[i].Width = 60;
            }


            // ble
            bleSearch = new BleCore();
            // Every BleCore created in this form gets this same DeviceName.
            bleSearch.DeviceName = "Digital Tools";


            // BleCore may raise this on a background thread. BeginInvoke queues the row addition
            // onto the UI thread, so the table bound to the grid is changed only there.
            bleSearch.DeviceFound += ble =>
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    Console.WriteLine("找到设备：" + ble.DeviceId + "\r\n");
                    SearchDeviceList.Add(ble);

                    DataRow row = dtSearchList.NewRow();
                    row["device_name"] = ble.Name;
                    // The MAC text is for display and duplicate checks, while device_address keeps
                    // the raw address that pairing needs.
                    row["device_mac"] = ble.BluetoothAddress.BluetoothAddressToMacString();
                    row["device_address"] = ble.BluetoothAddress;
                    row["device_id"] = ble.DeviceId;
                    dtSearchList.Rows.Add(row);
                    dgSearchList.DataSource = dtSearchList;
                    dgSearchListRefresh();
                }));
            };

            // Scanner log messages go to the console and to the hidden rtbText through the
            // thread-safe append.
            bleSearch.Log += (logType, msg) =>
            {
                {
                    Console.WriteLine("类型：" + logType + " 信息：" + msg + "\r\n");
                    rtbTextAppendText("类型：" + logType + " 信息：" + msg + "\r\n");
                };
            };

            // Clears the placeholder text set in the designer.
            lblStatus.Text = "";
        }

        // 刷新设备列表
        private void RefreshDeviceList()
        {
            // Replaces the table with a fresh read ordered by id. Any is_connected texts written
            // earlier are discarded in favour of what the table holds.
            dtDeviceList = db.Select("ble_device_list", "*", $"project_id={projectId}", "id asc");
            dgDeviceList.DataSource = this.dtDeviceList;
        }

        // 设备配对
        private void DevicePair(ulong bluetoothAddress)
        {
            // Pairing goes through the scanner instance, the same one that found the device.
            bleSearch.Pairing(bluetoothAddress);
        }

        // 添加设备后保存
        private void DeviceAddNew(Windows.Devices.Bluetooth.BluetoothLEDevice bluetoothLEDevice = null)
        {
            // Saves a newly paired device. The fields come from the given device or, when it is
            // null, from the row of the first selected cell in dgSearchList. The method then
            // checks for an existing MAC, inserts the row, notifies the owner, refreshes the list
            // and removes the matching search rows.
            string deviceName = "";
            string deviceMac = "";
            string deviceId = "";
            ulong deviceAddress = 0;

            if (bluetoothLEDevice == null)
            {
                // When no device is given, a cell must be selected, because SelectedCells[0]
                // throws on an empty selection.
                var rowIndex = dgSearchList.SelectedCells[0].RowIndex;
                deviceName = dgSearchList.Rows[rowIndex].Cells["device_name"].Value.ToString();
                deviceMac = dgSearchList.Rows[rowIndex].Cells["device_mac"].Value.ToString();
                deviceId = dgSearchList.Rows[rowIndex].Cells["device_id"].Value.ToString();
                deviceAddress = Convert.ToUInt64(dgSearchList.Rows[rowIndex].Cells["device_address"].Value.ToString());
            }
            else
            {
                deviceName = bluetoothLEDevice.Name;
                deviceMac = bluetoothLEDevice.BluetoothAddress.BluetoothAddressToMacString();
                deviceId = bluetoothLEDevice.DeviceId;
                deviceAddress = bluetoothLEDevice.BluetoothAddress;
            }

            // 配对完成隐藏取消配对按钮
            btnPairCancel_Click(this, null);

            // 获得设备编号
            var num = db.ExecuteScalar("select count(*) from ble_device_list  where id>0").ToInt();
           
            // The duplicate check filters only on device_mac, across all projects. It runs after
            // the pairing indicators are hidden, so a duplicate still ends the pairing display.
            var existing = db.GetSingle<BleDeviceList>("ble_device_list", "*", $"device_mac='{deviceMac}'");
            if (existing.IsNotEmpty())
            {
                MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg8", "已经存在设备，不需要重复添加"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            BleDeviceList model = new BleDeviceList();
            model.project_id = projectId;
            // The suffix counts every row with id>0 in any project, taken before the insert. For
            // example, the name "Digital Tools" with 3 existing rows is saved as "Digital Tools3".
            model.device_name = deviceName + num.ToString();
            model.device_mac = deviceMac;
            model.device_id = deviceId;
            // The stored address is derived again from the MAC string, not taken from
            // deviceAddress.
            model.device_address = model.device_mac.MacStringToBluetoothAddress().ToString();
            // A new device starts with no measuring points and enabled; points are assigned later
            // through the edit panel.
            model.point_list = "";
            model.status = 1;
            model.create_time = DateTime.Now;
            model.update_time = DateTime.Now;
            var dic = new Dictionary<string, object>();
            dic.Add("project_id", model.project_id);
            dic.Add("device_name", model.device_name);
            dic.Add("device_mac", model.device_mac);
            dic.Add("device_id", model.device_id);
            dic.Add("device_address", model.device_address);
            dic.Add("point_list", model.point_list);
            dic.Add("status", model.status);
            // Timestamps are stored as text in year-month-day hour:minute:second form.
            dic.Add("create_time", model.create_time.ToString("yyyy-MM-dd HH:mm:ss"));
            dic.Add("update_time", model.update_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                // If the insert throws, the owner is not notified, nothing is refreshed and only
                // the error box is shown.
                db.Insert("ble_device_list", dic);

                // 调用后台管理的新增
                BleDeviceAddNewHandler?.Invoke(model);

                // Re-reads the table so the new row and its generated id appear in the grid.
                RefreshDeviceList();

                //删除改行
                var drList = dtSearchList.Select("device_mac='" + model.device_mac + "'");
                // Rows with the same MAC leave the search list so the saved device cannot be
                // paired again from it.
                if (drList.Length > 0)
                {
                    foreach (var dr in drList)
                    {
                        // Select returns a separate array, so removing rows from the table inside
                        // this loop does not disturb the iteration.
                        dtSearchList.Rows.Remove(dr);
                    }
                    dgSearchList.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg9", "新增数据库时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }

        }

        //连接所有已经配对的设备
        private void ConnectDeviceList()
        {
            // Creates and starts a connection for each saved device not yet in bleList; it returns
            // immediately when no devices are saved.
            if (dtDeviceList.Rows.Count == 0)
                return;

            foreach (DataRow dr in dtDeviceList.Rows)
            {
                //已经存在的ble设备跳过

                var isContains = false;
                // Matches by MAC string, so a device keeps its single connection across repeated
                // calls.
                foreach (var b in bleList)
                {
                    if (dr["device_mac"].ToString() == b.DeviceMac)
                    {
                        isContains = true;
                        break;
                    }
                }
                if (isContains)
                    continue;

                var newble = new BleCore();
                newble.DeviceName = "Digital Tools";
                newble.DeviceMac = dr["device_mac"].ToString();
                // Auto-reconnect is enabled on every connection created here.
                newble.IsAutoReconnect = true;
                // Service and characteristic UUIDs used by the connection; notify and read both
                // use the same characteristic.
                newble.GuidService = new Guid("0000FEFE-0000-1000-8000-00805F9B34FB");
                newble.GuidCharacteristicNotify = new Guid("0000F001-0000-1000-8000-00805F9B34FB");
                newble.GuidCharacteristicRead = new Guid("0000F001-0000-1000-8000-00805F9B34FB");
                newble.GuidCharacteristicWrite = new Guid("0000F002-0000-1000-8000-00805F9B34FB");
                newble.DeviceFound += ble =>
                {
                    Console.WriteLine("ble 找到设备：" + ble.DeviceId + "\r\n");
                    DeviceList.Add(ble);
                    rtbTextAppendText("找到设备：" + ble.DeviceId + "\r\n");
                };

                newble.Log += (logType, msg) =>
                {
                    Console.WriteLine("ble 类型：" + logType + " 信息：" + msg + "\r\n");
                    rtbTextAppendText("类型：" + logType + " 信息：" + msg + "\r\n");
                };

                // Runs on the connection's thread. It pauses 500 ms before writing the one-byte
                // command, then updates the grid through bleDeviceStatusChanged, which moves to
                // the UI thread itself.
                newble.DeviceConnected += ble =>
                {
                    Console.WriteLine("ble 信息：设备链接成功\r\n");
                    Thread.Sleep(500);
                    byte[] buffer = new byte[1];
                    buffer[0] = 0xF1;
                    newble.Write(buffer);
                    bleDeviceStatusChanged(ble);
                    rtbTextAppendText("设备：" + ble.DeviceId + " 链接成功\r\n");

                };

                // Data from every connection is parsed by the single shared bleDevice, not by the
                // connection that received it.
                newble.ValueChanged += (bleDev, data) =>
                {
                    Console.WriteLine("ble 信息：获得值\r\n");

                    bleDevice.ParseValue(data);
                };

                // The connection is added to bleList before it connects, so a second call skips
                // this MAC while the connection is still in progress.
                bleList.Add(newble);
                // ConnectByMac runs on the thread pool so the UI thread is not blocked while the
                // device connects.
                RunAsync(() =>
                {
                    newble.ConnectByMac(true);
                });

            }

        }

        /// <summary>
        /// Disposes the shared BleCore objects, then re-initializes the main form for the main
        /// form's own current project id.
        /// </summary>
        private void frmBleManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            //停止读取数据后才能断开链接
            bleDevice.Dispose();
            //搜索设备停止和断开
            bleSearch.Dispose();

            mainForm.InitSystem(mainForm.project.id);
        }

        /// <summary>
        /// The column-header row reports index -1 and is ignored. Selecting the whole row makes
        /// SelectedCells[0] point at the clicked row for later handlers.
        /// </summary>
        private void dgDeviceList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //row index=-1 i,e(消息头)  
            if (e.RowIndex >= 0)
            {
                this.dgDeviceList.Rows[e.RowIndex].Selected = true; //选中
            }
        }

        private void dgDeviceList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        // ble 设备 编辑，删除
        private void dgDeviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row is taken from the first selected cell rather than from e.RowIndex, so it
            // depends on the current selection.
            var rowIndex = dgDeviceList.SelectedCells[0].RowIndex;
            // A positive editDeviceId makes btnSave_Click update this row instead of inserting a
            // new one.
            if (dgDeviceList.Columns[e.ColumnIndex].Name == "edit")
            {
                string id = dgDeviceList.Rows[rowIndex].Cells["id"].Value.ToString();
                
                editDeviceId = id.ToInt();
                editInit();
            }

            // Asks for confirmation, checks that the row still exists, deletes it, rebinds the
            // grid and then notifies the owner by MAC.
            if (dgDeviceList.Columns[e.ColumnIndex].Name == "delete")
            {
                var id = dgDeviceList.Rows[rowIndex].Cells["id"].Value.ToString();
                var confirmText = MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_ConfirmText", "确定要删除么？");
                var result = MessageBox.Show(confirmText, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OKCancel, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnCancelText", "取消"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnYesText", "是"),
                 MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnNoText", "否"));
                if (result == DialogResult.OK)
                {
                    // The row is read before deletion both to confirm that it exists and to get
                    // the MAC passed to the delete handler.
                    var device = db.GetSingle<BleDeviceList>("ble_device_list", "*", $"id={id}");
                    if (device.IsEmpty())
                    {
                        MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg2", "没有找到设备"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                        return;
                    }

                    try
                    {
                        // After deletion the table is re-read without an ORDER BY, unlike
                        // RefreshDeviceList.
                        db.Delete("ble_device_list", $"id={id}");

                        dtDeviceList = db.Select("ble_device_list", "*", $"project_id={projectId}");
                        dgDeviceList.DataSource = dtDeviceList;
                        dgDeviceList.Refresh();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg3", "删除时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }

                    // 调用后台管理的删除


                    try
                    {
                        // Runs after the try block whatever its outcome, receiving the MAC read
                        // before deletion; exceptions thrown by the handler are caught and
                        // ignored.
                        BleDeviceDeleteHandler?.Invoke(device.device_mac);
                    }
                    catch { }

                }

            }
        }

        // ble ble搜索添加新设备
        private void dgSearchList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Selects the clicked row first, so SelectedCells[0] below refers to it.
            if (e.RowIndex >= 0)
            {
                this.dgSearchList.Rows[e.RowIndex].Selected = true; //选中
            }

            // The handler fires for clicks on any cell content, but only the add_device column
            // acts.
            var rowIndex = dgSearchList.SelectedCells[0].RowIndex;
            if (dgSearchList.Columns[e.ColumnIndex].Name == "add_device")
            {
                var name = dgSearchList.Rows[rowIndex].Cells["device_name"].Value.ToString();
                var deviceMac = dgSearchList.Rows[rowIndex].Cells["device_mac"].Value.ToString();
                var deviceId = dgSearchList.Rows[rowIndex].Cells["device_id"].Value.ToString();
                // The raw address is parsed back from the text stored in device_address.
                var bluetoothAddress = Convert.ToUInt64(dgSearchList.Rows[rowIndex].Cells["device_address"].Value.ToString());
                // The visibility of btnPairCancel serves as the pairing-in-progress flag. It is
                // set below and cleared by btnPairCancel_Click, which DeviceAddNew also calls.
                if (btnPairCancel.Visible)//配对中
                {
                    MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "PairingText", "配对中，请等待..."), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }
                else
                {
                    var isContains = false;
                    // A MAC already in the saved list ends the click without any message.
                    foreach (DataRow dr in dtDeviceList.Rows)
                    {
                        if (deviceMac == dr["device_mac"].ToString())
                        {
                            isContains = true;
                            break;
                        }
                    }
                    if (isContains)
                        return;

                    btnPairCancel.Visible = true;
                    lblPairInfo.Visible = true;
                    // The model carries only the id, MAC, name and address; nothing is stored
                    // here, because the row is inserted by DeviceAddNew after the pair succeeds.
                    BleDeviceList device = new BleDeviceList();
                    device.device_id = deviceId;
                    device.device_mac = deviceMac;
                    device.device_name = name;
                    device.device_address = bluetoothAddress.ToString();

                    // Invoked directly, so the owner must assign this handler before any pair
                    // button is clicked.
                    BleDevicePairHandler.Invoke(device);
                }
            }
        }

        /// <summary>
        /// Toggles scanning; the flag and the caption change at once, before the scan actually
        /// starts or stops.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (isSearching)
            {
                isSearching = false;
                btnSearch.Text = MultiLanguageUtil.GetDicText(languageDictList, "btnSearch_Text", "搜索");
                // Stopping runs on the UI thread, while starting is sent to the thread pool.
                bleSearch.StopScan();
            }
            else
            {
                isSearching = true;
                btnSearch.Text = MultiLanguageUtil.GetDicText(languageDictList, "btnSearch_StopText", "停止搜索");
                // isSearching is already true when the scan starts, so a second click goes to the
                // stop branch even while StartScan is still running.
                RunAsync(() =>
                {
                    bleSearch.StartScan();
                    Console.WriteLine("搜索开始...");
                });
            }
        }

        // 添加或修改设备
        private void addNewInit(string deviceName, string deviceMac, string deviceId, Windows.Devices.Bluetooth.BluetoothLEDevice dev)
        {
            // Opens the panel for a new device. A non-null dev overrides the three text arguments.
            // The point list offers 1 to 64 minus every point used by a wired or BLE device of the
            // project; for example, a wired device with "1,2,3" and a BLE device with "5" leave 4
            // and 6 to 64.
            groupBox1.Visible = true;

            txtDeviceName.Text = dev != null ? dev.Name : deviceName;
            lblDeviceMac.Text = dev != null ? dev.BluetoothAddress.BluetoothAddressToMacString() : deviceMac;
            lblDeviceId.Text = dev != null ? dev.DeviceId : deviceId;
            chkStatus.Checked = true;
            lblStatus.Text = "";
            // Re-enables the test button, which btnTest_Click disables while it is connecting.
            btnTest.Enabled = true;

            var rePointList = new List<int>();
            for (int i = 1; i <= 64; i++)
            {
                rePointList.Add(i);
            }

            // 获得已经存在的点位信息，并剔除掉                                                    
            var dtWiredDevices = db.Select("project_device_list", "*", $"project_id={projectId}", "id asc");
            foreach (DataRow row in dtWiredDevices.Rows)
            {
                // List.Remove does nothing for a value that is absent, so a point listed by two
                // devices or a value outside 1 to 64 leaves the list unchanged.
                var val = row["point_list"].ToString().Split(',');
                foreach (var v in val)
                {
                    var point = v.ToInt();
                    rePointList.Remove(point);
                }
            }

            // ble
            var dtBleDevices = db.Select("ble_device_list", "*", $"project_id={projectId}", "id asc");
            foreach (DataRow row in dtBleDevices.Rows)
            {
                var val = row["point_list"].ToString().Split(',');
                foreach (var v in val)
                {
                    var point = v.ToInt();
                    rePointList.Remove(point);
                }
            }

            //重新测点显示
            chklstPointList.Items.Clear();
            foreach (var point in rePointList)
            {
                chklstPointList.Items.Add(point);
            }
        }

        /// <summary>
        /// Opens the panel for the saved device editDeviceId. It works like addNewInit, but the
        /// device's own points are not removed, so they stay listed and are checked; for example,
        /// with "4,7" on this device and "5" on another, 5 disappears and 4 and 7 show as checked.
        /// </summary>
        private void editInit()
        {
            // The fields below are read from the result without an emptiness check.
            var device = db.GetSingle<BleDeviceList>("ble_device_list", "*", $"id={editDeviceId}");

            groupBox1.Visible = true;

            txtDeviceName.Text = device.device_name;
            lblDeviceMac.Text = device.device_mac;
            // A status of 1 is shown as enabled; any other value leaves the box unchecked.
            chkStatus.Checked = device.status == 1;
            lblStatus.Text = "";
            btnTest.Enabled = true;

            var rePointList = new List<int>();
            for (int i = 1; i <= 64; i++)
            {
                rePointList.Add(i);
            }
            // 获得已经存在的点位信息，并剔除掉                                                    
            var dtWiredDevices = db.Select("project_device_list", "*", $"project_id={projectId}", "id asc");
            foreach (DataRow row in dtWiredDevices.Rows)
            {
                var val = row["point_list"].ToString().Split(',');
                foreach (var v in val)
                {
                    var point = v.ToInt();
                    rePointList.Remove(point);
                }
            }

            // ble
            var dtBleDevices = db.Select("ble_device_list", "*", $"project_id={projectId}", "id asc");
            foreach (DataRow row in dtBleDevices.Rows)
            {
                // Skipping this device's own row keeps its points available for re-selection.
                if (row["id"].ToInt() == editDeviceId)
                    continue;
                var val = row["point_list"].ToString().Split(',');
                foreach (var v in val)
                {
                    var point = v.ToInt();
                    rePointList.Remove(point);
                }
            }

            //重新测点显示
            chklstPointList.Items.Clear();
            foreach (var point in rePointList)
            {
                chklstPointList.Items.Add(point);
            }
            //勾选
            var devicePoints = device.point_list.Split(',');
            for (int i = 0; i < chklstPointList.Items.Count; i++)
            {
                // Compares the item text with the saved parts; saved lists are joined with bare
                // commas by btnSave_Click, so "7" matches item 7.
                if (devicePoints.Contains(chklstPointList.Items[i].ToString()))
                {
                    chklstPointList.SetItemChecked(i, true);
                }
            }

        }

        //保存后save（修改或增加
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Validates in order: a non-empty name, at most 100 characters, and at least one
            // checked point. It then updates the row when editDeviceId is positive and inserts a
            // new one otherwise.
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
                var pointList = "";
                foreach (var item in chklstPointList.CheckedItems)
                {
                    // Joins the checked points in list order with commas; for example, checking 3,
                    // 7 and 12 gives "3,7,12".
                    pointList += pointList.IsEmpty() ? item.ToString() : "," + item.ToString();
                }

                // 修改设备
                if (editDeviceId > 0)
                {
                    // Re-reads the row so the modify handler receives the full model with the
                    // edited fields applied.
                    var device = db.GetSingle<BleDeviceList>("ble_device_list", "*", $"id={editDeviceId}");
                    if (device.IsEmpty())
                    {
                        MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg7", "修改时，无法找到设备信息"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                        return;
                    }

                    device.device_name = txtDeviceName.Text;
                    device.point_list = pointList;
                    device.status = chkStatus.Checked ? 1 : 0;
                    device.update_time = DateTime.Now;

                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("device_name", device.device_name);
                    dic.Add("point_list", device.point_list);
                    dic.Add("status", device.status);
                    dic.Add("update_time", device.update_time.ToString("yyyy-MM-dd HH:mm:ss"));

                    try
                    {
                        // Only the name, points, status and update time are written; the MAC, id
                        // and address stay as stored.
                        db.Update("ble_device_list", dic, $"id={editDeviceId}");

                        // 调用后台管理的修改
                        BleDeviceModifyHandler?.Invoke(device);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg10", "修改数据库时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                  MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                }
                else
                {
                    // The insert path takes the MAC and id from the panel labels that addNewInit
                    // filled, and refuses a MAC that is already stored.
                    var existing = db.GetSingle<BleDeviceList>("ble_device_list", "*", $"device_mac='{lblDeviceMac.Text}'");
                    if (existing.IsNotEmpty())
                    {
                        MessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg8", "已经存在设备，不需要重复添加"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                        return;
                    }

                    BleDeviceList model = new BleDeviceList();
                    model.project_id = projectId;
                    model.device_name = txtDeviceName.Text;
                    model.device_mac = lblDeviceMac.Text;
                    model.device_id = lblDeviceId.Text;
                    // The address is derived from the MAC label text.
                    model.device_address = lblDeviceMac.Text.MacStringToBluetoothAddress().ToString();
                    model.point_list = pointList;
                    model.status = chkStatus.Checked ? 1 : 0;
                    model.create_time = DateTime.Now;
                    model.update_time = DateTime.Now;
                    var dic = new Dictionary<string, object>();
                    dic.Add("project_id", model.project_id);
                    dic.Add("device_name", model.device_name);
                    dic.Add("device_mac", model.device_mac);
                    dic.Add("device_id", model.device_id);
                    dic.Add("device_address", model.device_address);
                    dic.Add("point_list", model.point_list);
                    dic.Add("status", model.status);
                    dic.Add("create_time", model.create_time.ToString("yyyy-MM-dd HH:mm:ss"));
                    dic.Add("update_time", model.update_time.ToString("yyyy-MM-dd HH:mm:ss"));
                    try
                    {
                        db.Insert("ble_device_list", dic);


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg9", "新增数据库时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }

                }

                //加载页面
                groupBox1.Visible = false;
                // Runs after either branch, also after a failed write that showed an error. It
                // closes the panel, reloads the grid and resets editDeviceId so the next save
                // inserts; the early returns skip all of this.
                RefreshDeviceList();
                editDeviceId = 0;
                lblStatus.Text = "";
            }
        }

        /// <summary>
        /// Hides the panel without writing anything.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = false;
            lblStatus.Text = "";
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stops a running scan and drops the shared connection, then sets the label's MAC on
        /// bleDevice and shows a connecting status. The button stays disabled until editInit or
        /// addNewInit enables it again.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            if (bleSearch.Status != BleCore.StatusType.Stop)
            {
                //搜索设备中，断开前，停止搜索
                bleSearch.StopScan();
            }
            //断开现在的连接
            bleDevice.Disconnect();

            bleDevice.DeviceMac = lblDeviceMac.Text;
            lblStatus.Text = MultiLanguageUtil.GetDicText(languageDictList, "lblStatus_Connect", "链接设备中...");
            btnTest.Enabled = false;
        }

        /// <summary>
        /// Only hides the pairing indicators, which clears the in-progress flag; no BLE call is
        /// made. DeviceAddNew also calls it, with null event arguments.
        /// </summary>
        private void btnPairCancel_Click(object sender, EventArgs e)
        {
            //  取消配对
            btnPairCancel.Visible = false;
            lblPairInfo.Visible = false;
        }

        #region delegates

        /// <summary>
        /// 配对成功委托
        /// </summary>
        /// <param name="bluetoothLEDevice"></param>
        public delegate void BlePairSuccessDelegate(Windows.Devices.Bluetooth.BluetoothLEDevice bluetoothLEDevice);

        /// <summary>
        /// 设备状态改变委托
        /// </summary>
        /// <param name="ble"></param>
        private delegate void bleDeviceStatusChangedDelegate(Windows.Devices.Bluetooth.BluetoothLEDevice ble);

        /// <summary>
        /// 搜索列表刷新委托
        /// </summary>
        private delegate void dgSearchListRefreshDelegate();

        /// <summary>
        /// frmMain 新设备加入委托
        /// </summary>
        /// <param name="ble"></param>
        private delegate void frmMainDeviceAddNewDelegate(Windows.Devices.Bluetooth.BluetoothLEDevice ble);

        #endregion delegates
    }
}
