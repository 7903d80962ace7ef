/*
 * Loads a SQLite data file into the main measurement form and turns its contents into four grids
 * and a row of charts. OpenDatabaseFile checks the file, calls InitDatabase to create missing
 * tables, a first project and that project's fifteen parameter rows, and then calls InitSystem.
 * InitSystem loads one project and rebuilds the wired-device table, the measurement table dtLast,
 * the parameter table dtConfig and the Bluetooth-device table, each with one column per measuring
 * point. It ends with ChartInit, which draws one chart per point. ChartInit reads pointList,
 * dtConfig and dtLast, so it only gives current results after InitSystem has refilled all three.
 */
using DAS_Main.Common;
using DAS_Main.Helper;
using DAS_Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static Lu.Util.Ext;

namespace DAS_Main
{
    public partial class frmMain : Form
    {
        #region 字段

        /// <summary>
        /// 数据文件操作
        /// </summary>
        public SQLiteHelper sqlHelper = null;
        /// <summary>
        /// 程序配置 config.xml
        /// </summary>
        public AppConfigHelper configHelper = new AppConfigHelper();
        /// <summary>
        /// 当前项目
        /// </summary>
        public Project project = null;
        /// <summary>
        /// Id of the project InitSystem loaded last; the projectId parameters of InitDatabase and
        /// InitSystem hide this field, so it changes only through this.projectId.
        /// </summary>
        public int projectId = 0;
        /// <summary>
        /// 语言字典
        /// </summary>
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();
        /// <summary>
        /// 窗口默认标题
        /// </summary>
        private string FormDefaultText = "";
        /// <summary>
        /// 当前数据文件路径
        /// </summary>
        private string databaseFilePath = "";

        /// <summary>
        /// Grid sources, each cleared and rebuilt by InitSystem: wired devices, measurement rows,
        /// parameter rows ordered by config_type, and Bluetooth devices.
        /// </summary>
        private DataTable dtDeviceList = new DataTable();
        private DataTable dtLast = new DataTable();
        private DataTable dtConfig = new DataTable();
        private DataTable dtBleDeviceList = new DataTable();
        /// <summary>
        /// 所有测点，升序
        /// </summary>
        private List<int> pointList = new List<int>();

        /// <summary>
        /// 已打开的串口设备
        /// </summary>
        private List<DeviceHelper> devList = new List<DeviceHelper>();
        /// <summary>
        /// 蓝牙设备
        /// </summary>
        private List<BleCore> bleDevHelperList = new List<BleCore>();
        /// <summary>
        /// 每个串口等待回复的指令，空表示可以发送下一条
        /// </summary>
        private Dictionary<string, string> devSendCmd = new Dictionary<string, string>();
        /// <summary>
        /// 每个串口等待回复的次数
        /// </summary>
        private Dictionary<string, int> devWaitTime = new Dictionary<string, int>();

        /// <summary>
        /// 保存目标："all" 或 "pointN"，空表示不保存
        /// </summary>
        private string savePoint = "";
        private string bleSavePoint = "";
        /// <summary>
        /// 自动采集次数
        /// </summary>
        private int iAutoNum = 0;
        private int bleiAutoNum = 0;

        /// <summary>
        /// InitSystem copies the first two from the current project each time it runs.
        /// </summary>
        private int collection_total = 0;
        private int collection_serial_number = 0;
        private int collection_repeat_count = 0;
        private int dataIndex = 0;

        /// <summary>
        /// 报警声音播放窗口
        /// </summary>
        private frmPlayer frmPlayerCache = null;
        /// <summary>
        /// 打开中的蓝牙设备管理窗口
        /// </summary>
        private frmBleManager frmBleManagerCache = null;

        private bool userIsScrolling = false;
        private System.Windows.Forms.Timer autoScrollResumeTimer;
        /// <summary>
        /// 为true时，下次点击全屏
        /// </summary>
        private bool bWindowsMax = true;

        /// <summary>
        /// 采集数据中有未保存的行（没有id）
        /// </summary>
        public bool IsDataChanged
        {
            // A deleted row must be skipped before its id is read, because reading a field of a
            // deleted DataRow throws; the && test does this. A row counts as unsaved when its id
            // converts to zero or less, as a row holding a saved project_data id does not.
            get { return dtLast.Rows.Cast<DataRow>().Any(r => r.RowState != DataRowState.Deleted && r["id"].ToInt() <= 0); }
        }

        #endregion

        public frmMain()
        {
            // Only the designer controls are built here; nothing is loaded until OpenDatabaseFile
            // or InitSystem is called.
            InitializeComponent();
        }

        #region 数据文件

        /// <summary>
        /// 打开数据文件：空字符串打开 databaseFilePath；相对路径相对于程序目录
        /// </summary>
        public void OpenDatabaseFile(string filePath)
        {
            // An empty argument reopens the current file. Path.Combine keeps a rooted path as it
            // is and puts a relative one under the program folder, so "data\a.db" becomes
            // BaseDirectory\data\a.db.
            string path = filePath.IsNotEmpty() ? filePath : databaseFilePath;
            SQLiteHelper helper = new SQLiteHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
            // 不是数据文件时这里抛出异常，当前文件保持不变
            helper.ExecuteScalar("SELECT count(*) FROM sqlite_master");
            // The form only takes the new helper once the probe query has succeeded, and every
            // later step uses sqlHelper.
            sqlHelper = helper;
            // The path the helper reports is the one written to the config and to the history
            // menu, not the raw argument.
            databaseFilePath = helper.DataFilePath;
            // Passing 0 makes sure the file has every table and at least one project before
            // InitSystem reads from it.
            InitDatabase(0);

            // The opened file becomes the default in the config and goes into the recent-files
            // menu, which is then rebuilt.
            configHelper.Config.DatabaseFilePath = databaseFilePath;
            configHelper.InsertMenuHistoryList(databaseFilePath);
            LoadHistoryMenu();

            // With 0, InitSystem shows the first project with id>0 and not the one shown before.
            InitSystem(0);
        }

        /// <summary>
        /// 初始化数据文件：缺少的表，第一个项目，项目缺少的统计参数行
        /// </summary>
        /// <param name="projectId">项目id，0 为第一个项目</param>
        public void InitDatabase(int projectId)
        {
            // Builds "point1 TEXT, point2 TEXT, …, point64 TEXT", so project_config and
            // project_data each get one text column for every point number from 1 to 64.
            string points = string.Join(", ", Enumerable.Range(1, 64).Select(i => $"point{i} TEXT"));
            // CREATE TABLE IF NOT EXISTS leaves existing tables and their data as they are, so
            // this can run on every open; a table that already exists is not altered to add
            // columns.
            sqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS project (id INTEGER PRIMARY KEY AUTOINCREMENT, project_name TEXT, batch_number TEXT, serial_number TEXT, auto_increment INTEGER, repeat_count INTEGER, collection_total INTEGER, collection_serial_number INTEGER, create_time TEXT, update_time TEXT)");
            sqlHelper.ExecuteNonQuery($"CREATE TABLE IF NOT EXISTS project_config (id INTEGER PRIMARY KEY AUTOINCREMENT, status INTEGER, project_id INTEGER, config_type INTEGER, title TEXT, {points}, create_time TEXT, update_time TEXT)");
            sqlHelper.ExecuteNonQuery($"CREATE TABLE IF NOT EXISTS project_data (id INTEGER PRIMARY KEY AUTOINCREMENT, project_id INTEGER, title TEXT, {points}, status TEXT, create_time TEXT, update_time TEXT)");
            sqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS project_device_list (id INTEGER PRIMARY KEY AUTOINCREMENT, project_id INTEGER, device_name TEXT, com_port TEXT, baud_rate INTEGER, channel INTEGER, point_list TEXT, pre_value TEXT, status INTEGER, create_time TEXT, update_time TEXT)");
            sqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS ble_device_list (id INTEGER PRIMARY KEY AUTOINCREMENT, project_id INTEGER, device_name TEXT, device_mac TEXT, device_id TEXT, device_address TEXT, point_list TEXT, status INTEGER, sync_status INTEGER, create_time TEXT, update_time TEXT)");

            // One timestamp is shared by every row this call inserts, in the form year-month-day
            // hour:minute:second.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // With no project id given, the first project with id>0 is used; if there is none, a
            // default project is inserted whose batch number is today's date as eight digits and
            // whose serial number is 001.
            if (projectId <= 0)
            {
                Project first = sqlHelper.GetSingle<Project>("project", "*", "id>0");
                if (first.IsEmpty())
                {
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("project_name", MultiLanguageUtil.GetDicText(languageDictList, "DefaultProjectName", "项目1"));
                    dic.Add("batch_number", DateTime.Now.ToString("yyyyMMdd"));
                    dic.Add("serial_number", "001");
                    dic.Add("auto_increment", 1);
                    dic.Add("repeat_count", 1);
                    dic.Add("collection_total", 0);
                    dic.Add("collection_serial_number", 0);
                    dic.Add("create_time", now);
                    dic.Add("update_time", now);
                    // The value returned by Insert is used as the new project's id for the
                    // parameter rows below.
                    projectId = sqlHelper.Insert("project", dic);
                }
                else
                {
                    projectId = first.id;
                }
            }

            // 项目缺少的参数行按 config_type 补齐
            string[] titles = "位数,单位,测点名称,标准值,上限,下限,最大值,最小值,公差带,平均值,标准偏差,单项合格率,样本总数,合格数,合格率".Split(',');
            // Each title's index is its config_type, from 0 to 14. Only the config types this
            // project already has are read, so that the loop below adds just the missing ones.
            List<int> types = ProjectConfig.ConvertToModelList(sqlHelper.Select("project_config", "config_type", "project_id=@project_id", "", new Dictionary<string, object> { { "project_id", projectId } })).Select(c => c.config_type).ToList();
            for (int i = 0; i < titles.Length; i++)
            {
                // A project that already has types 0 to 11 gets rows only for 12, 13 and 14, so
                // after this call it has a row for every type from 0 to 14.
                if (types.Contains(i)) continue;
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("status", 1);
                dic.Add("project_id", projectId);
                dic.Add("config_type", i);
                dic.Add("title", titles[i]);
                dic.Add("create_time", now);
                dic.Add("update_time", now);
                sqlHelper.Insert("project_config", dic);
            }
        }

        #endregion

        #region 界面通知

        /// <summary>
        /// 刷新采集数据表格
        /// </summary>
        private void dgListAutoRefresh()
        {
            // May be called off the UI thread; it then calls itself again through Invoke, which
            // waits until the grid has been refreshed on the UI thread.
            if (dgLast.InvokeRequired)
            {
                this.Invoke(new dgListAutoRefreshDelegate(dgListAutoRefresh));
            }
            else
            {
                dgLast.Refresh();
            }
        }

        /// <summary>
        /// 显示报警信息：-1 超出上下限（红色），1 在上下限内（绿色）
        /// </summary>
        private void ShowAlertMessage(string deviceMac, int errStatus)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowAlertMessageDelegate(ShowAlertMessage), new object[] { deviceMac, errStatus });
            }
            else
            {
                // Any status other than -1 or 1 leaves the label's colour and text as they were.
                if (errStatus == -1)
                {
                    lblAlert.BackColor = Color.Red;
                    lblAlert.Text = MultiLanguageUtil.GetDicText(languageDictList, "AlertOutOfLimits", "测量值超出上下限！");
                }
                else if (errStatus == 1)
                {
                    lblAlert.BackColor = Color.Green;
                    lblAlert.Text = MultiLanguageUtil.GetDicText(languageDictList, "AlertInLimits", "测量值在上下限范围内");
                }
            }
        }

        #endregion

        public void InitSystem(int projectId)
        {
            // Does nothing until a data file has been opened.
            if (sqlHelper == null) return;
            string[] dataListKeys = { "device_name", "now_value", "point_list" };
            string tDataList = "设备编号,最新数据,测点";
            // Titles are matched to keys by position, so the translated text needs at least as
            // many comma-separated entries as there are keys, or the header loop indexes past the
            // end.
            string[] dataListTitles = MultiLanguageUtil.GetDicText(this.languageDictList, "DeviceListColumns", tDataList).Split(',');

            // Point keys and headers are inserted later at index 1+i, between title and status.
            // For points 1 and 3 the keys become title, point1, point3, status, and the headers
            // become 序号, 测点1, 测点3, OK/NG.
            List<string> dataGridKeys = new List<string>() { "title", "status" };
            string tDataGrid = "序号,OK/NG";      
            List<string> dataGridValues = MultiLanguageUtil.GetDicText(this.languageDictList, "DataListColumns", tDataGrid).Split(',').ToList();

            List<string> configKeys = new List<string>() { "title", "status" };
            string tConfig = "参数\\测点,OK/NG";             
            List<string> configValues = MultiLanguageUtil.GetDicText(this.languageDictList, "ConfigListColumns", tConfig).Split(',').ToList();

            #region 获取工程信息
            // A positive id selects that project; otherwise the first project with id>0 is used.
            if (projectId > 0)
            {
                project = sqlHelper.GetSingle<Project>("project", "*", $"id={projectId}");
            }
            else
            {
                project = sqlHelper.GetSingle<Project>("project", "*", "id>0");
            }
            // If the requested id was not found, InitDatabase(0) selects or creates a first
            // project, and the lookup below loads it. For a missing id 7 the form falls back to
            // the first project.
            InitDatabase(project.IsNotEmpty() ? project.id : 0);
            if (project.IsEmpty())
            {
                project = sqlHelper.GetSingle<Project>("project", "*", "id>0");
            }
            // From here on project is the project being shown, and all project_data and
            // project_config queries filter on its id.
            this.projectId = project.id;

            collection_total = project.collection_total;
            collection_serial_number = project.collection_serial_number;

            // These defaults only fill the in-memory project and are not written to the file here.
            if (project.batch_number.IsEmpty())
            {
                project.batch_number = DateTime.Now.ToString("yyyyMMdd");
                project.serial_number = "001";
                project.auto_increment = 1;
                project.repeat_count = 1;
                project.collection_serial_number = 0;
                project.collection_total = 0;
            }

            // Every device row with status 1 is loaded, whatever its project_id.
            List<ProjectDeviceList> projectDeviceList = ProjectDeviceList.ConvertToModelList(sqlHelper.Select("project_device_list", "*", "status=1"));
            dgDeviceList.Columns.Clear();
            dtDeviceList.Columns.Clear();
            dtDeviceList.Rows.Clear();
            // Columns added without a type hold strings. id, pre_value, channel, com_port and
            // baud_rate are kept for later lookups but are hidden by the loop below.
            dtDeviceList.Columns.Add("id");
            dtDeviceList.Columns.Add("device_name");
            dtDeviceList.Columns.Add("now_value");
            dtDeviceList.Columns.Add("point_list");
            dtDeviceList.Columns.Add("pre_value");
            dtDeviceList.Columns.Add("channel");
            dtDeviceList.Columns.Add("com_port");
            dtDeviceList.Columns.Add("baud_rate");
            foreach (var item in projectDeviceList)
            {
                DataRow dr = dtDeviceList.NewRow();
                dr["id"] = item.id;
                dr["device_name"] = item.device_name;
                dr["now_value"] = "";
                dr["point_list"] = item.point_list;
                dr["pre_value"] = item.pre_value;
                dr["channel"] = item.channel;
                dr["com_port"] = item.com_port;
                dr["baud_rate"] = item.baud_rate;
                dtDeviceList.Rows.Add(dr);
            }
            dgDeviceList.DataSource = null; // 表的列已重建，重新绑定才会重新生成表格列
            dgDeviceList.DataSource = dtDeviceList;
            // A column is shown only if its name is in dataListKeys, and it takes the header at
            // the same index.
            foreach (DataGridViewColumn column in dgDeviceList.Columns)
            {
                bool show = false;
                for (int i = 0; i < dataListKeys.Length; i++)
                {
                    if (column.Name == dataListKeys[i])
                    {
                        show = true;
                        column.HeaderText = dataListTitles[i];
                    }
                    if (column.Name == "device_name")
                    {
                        column.Width = 80;
                    }
                    if (column.Name == "now_value")
                    {
                        column.Width = 80;
                    }
                    if (column.Name == "point_list")
                    {
                        column.Width = 80;
                    }
                    if (column.Name == "pre_value")
                    {
                        column.Width = 60;
                    }
                }
                column.Visible = show;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgDeviceList.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgDeviceList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // 按钮按钮 [置零]
            DataGridViewButtonColumn btnSetZeroColumn = new DataGridViewButtonColumn();
            // The button column is added after binding, so it sits to the right of the bound
            // columns and is not part of dtDeviceList. The Columns.Clear above removes it again
            // before each rebuild, so the grid has only one. NullValue puts "SET 0" on every row's
            // button.
            btnSetZeroColumn.Name = "set_zero";
            btnSetZeroColumn.HeaderText = "SET 0";
            btnSetZeroColumn.DefaultCellStyle.NullValue = "SET 0";
            btnSetZeroColumn.ReadOnly = true;
            btnSetZeroColumn.Width = 50;
            dgDeviceList.Columns.Add(btnSetZeroColumn);



            // This local list hides the field of the same name until it is copied into the field
            // below.
            List<int> pointList = new List<int>();
            foreach (DataRow dr in dtDeviceList.Rows)
            {
                // Point numbers come from comma-separated point_list text. Each number must be
                // unique across wired and Bluetooth devices, because one DataTable column is added
                // per entry and a repeated name throws. Devices with no point list add no points.
                if (dr["point_list"].ToString().IsEmpty()) continue;
                string[] items = dr["point_list"].ToString().Split(',');
                for (int i = 0; i < items.Length; i++)
                {
                    pointList.Add(items[i].ToInt());
                }
            }
            List<BleDeviceList> bleDeviceLists = BleDeviceList.ConvertToModelList(sqlHelper.Select("ble_device_list", "*", "status=1"));
            foreach (BleDeviceList bleDevice in bleDeviceLists)
            {
                if (bleDevice.point_list.IsEmpty()) continue;
                string[] items = bleDevice.point_list.Split(',');
                for (int i = 0; i < items.Length; i++)
                {
                    pointList.Add(items[i].ToInt());
                }
            }
            // Wired and Bluetooth points are sorted together, so wired "3,1" with Bluetooth "2"
            // gives 1, 2, 3. This order sets the point columns of dtLast and dtConfig and the
            // order of the charts.
            if (pointList.Count > 0)
                pointList.Sort();
            // The field is refilled rather than replaced, so ChartInit reads the same sorted list.
            this.pointList.Clear();
            if (pointList.Count > 0)
                this.pointList.AddRange(pointList);

            cboPoint1.Items.Clear();
            cboPoint2.Items.Clear();
            cboPoint3.Items.Clear();
            cboPoint4.Items.Clear();
            cboPoint5.Items.Clear();
            cboPoint6.Items.Clear();
            cboPoint7.Items.Clear();
            cboPoint8.Items.Clear();

            // All eight point boxes list every point.
            for (int i = 0; i < pointList.Count; i++)
            {
                cboPoint1.Items.Add(pointList[i]);
                cboPoint2.Items.Add(pointList[i]);
                cboPoint3.Items.Add(pointList[i]);
                cboPoint4.Items.Add(pointList[i]);
                cboPoint5.Items.Add(pointList[i]);
                cboPoint6.Items.Add(pointList[i]);
                cboPoint7.Items.Add(pointList[i]);
                cboPoint8.Items.Add(pointList[i]);
            }
            // Controls.Find searches nested containers too, and a box that is not found is
            // skipped.
            for (int i = 1; i <= 8; i++)
            {
                var ctl = this.Controls.Find($"cboPoint{i}", true);
                if (ctl.Length == 0) continue;
                ComboBox tb = ctl[0] as ComboBox;
                if (tb.Items.Count > 0)
                {
                    tb.SelectedIndex = 0;
                    int itemIndex = 0;
                    foreach (int item in tb.Items)
                    {
                        // Box i selects the point whose number is i, or else the first point. With
                        // points 2, 5 and 9, cboPoint2 shows 2, cboPoint5 shows 5, and the other
                        // boxes show 2.
                        if (item == i) { tb.SelectedIndex = itemIndex; break; }
                        itemIndex++;
                    }
                }
            }

            #endregion



            #region 最后一次构造DataTable 构造Table以及动态表头
            // Measurement rows for the current project only.
            List<ProjectData> projectDataList = ProjectData.ConvertToModelList(sqlHelper.Select("project_data", "*", $"project_id={project.id}"));

            string columnPointText = MultiLanguageUtil.GetDicText(this.languageDictList, "ColumnsPointText", "测点");
            dgLast.Columns.Clear();
            dtLast.Rows.Clear();
            dtLast.Columns.Clear();
            // Column order is id, title, one column per point in sorted order, then status.
            dtLast.Columns.Add("id", typeof(int));
            dtLast.Columns.Add("title", typeof(string));
            for (int i = 0; i < pointList.Count; i++)
            {
                string column = $"point{pointList[i]}";
                dtLast.Columns.Add(column, typeof(string));
                dataGridKeys.Insert(1 + i, "point" + pointList[i]);
                dataGridValues.Insert(1 + i, $"{columnPointText}{pointList[i]}");
            }
            dtLast.Columns.Add("status", typeof(string));

            foreach (ProjectData d in projectDataList)
            {
                DataRow dr = dtLast.NewRow();
                dr["id"] = d.id;
                dr["title"] = d.title;
                dr["status"] = d.status;
                foreach (int point in pointList)
                {
                    string pointName = "point" + point.ToString();
                    // Each point value is read from the ProjectData property named after the
                    // point. If there is no such property the cell stays empty, and a null value
                    // is stored as "".
                    var property = d.GetType().GetProperty(pointName);
                    if (property.IsEmpty()) continue;
                    dr[pointName] = property.GetValue(d).IsNotEmpty() ? (property.GetValue(d).ToString()) : "";
                }
                dtLast.Rows.Add(dr);
            }
            dgLast.DataSource = null; // 表的列已重建，重新绑定才会重新生成表格列
            dgLast.DataSource = dtLast;
            foreach (DataGridViewColumn column in dgLast.Columns)
            {
                bool show = false;
                for (int i = 0; i < dataGridKeys.Count; i++)
                {
                    if (column.Name == dataGridKeys[i])
                    {
                        show = true;
                        column.HeaderText = dataGridValues[i];
                    }
                }
                // Every column gets width 80, and only keys from dataGridKeys are shown, so id
                // stays hidden.
                column.Width = 80;
                column.Visible = show;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgLast.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgLast.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            #endregion



            #region 构造自定义配置参数
            // Sorting by config_type puts row 0 at type 0 and so on. Because InitDatabase has
            // added any missing types, the fixed row numbers used below, in dgConfig_CellPainting
            // and in ChartInit, match types 0 to 14.
            List<ProjectConfig> projectConfigList = ProjectConfig.ConvertToModelList(sqlHelper.Select("project_config", "*", $"project_id={project.id}", "config_type asc"));
            // The lambda gives the values for each row of the temporary table, in the order
            // listed.
            DataTable dtConfigTmp = projectConfigList.ToDataTable((pc) => {
                return new object[]{           
                    pc.id,
                    pc.status,
                    pc.project_id,
                    pc.config_type,
                    pc.title,
                    pc.point1,
                    pc.point2,
                    pc.point3,
                    pc.point4,
                    pc.point5,
                    pc.point6,
                    pc.point7,
                    pc.point8,
                    pc.point9,
                    pc.point10,
            }; });

            string tConfigs = "位数,单位,测点名称,标准值,上限,下限,最大值,最小值,公差带,平均值,标准偏差,单项合格率,样本总数,合格数,合格率";
            // Row titles are looked up by config_type in this translated list, so it needs fifteen
            // comma-separated entries.
            string[] configData = MultiLanguageUtil.GetDicText(this.languageDictList, "ConfigListRowKeys", tConfigs).Split(',');

            dtConfig.Columns.Clear();
            dtConfig.Rows.Clear();          

            dtConfig.Columns.Add("id");
            dtConfig.Columns.Add("config_type");
            dtConfig.Columns.Add("title");
            for (int i = 0; i < pointList.Count; i++)
            {
                dtConfig.Columns.Add($"point{pointList[i]}", typeof(string));
                configKeys.Insert(1 + i, "point" + pointList[i]);
                configValues.Insert(1 + i, $"{columnPointText}{pointList[i]}");
            }

            foreach (DataRow dr in dtConfigTmp.Rows)
            {
                DataRow newRow = dtConfig.NewRow();
                newRow["id"] = dr["id"];
                newRow["config_type"] = dr["config_type"];
                // The grid shows the translated title for the row's type, not the title text
                // stored in the file.
                newRow["title"] = configData[(dr["config_type"].ToInt())];

                foreach (int point in pointList)
                {
                    string pointName = "point" + point.ToString();
                    newRow[pointName] = dr[pointName];
                }
                dtConfig.Rows.Add(newRow);
            }
            // Draws the point cells of rows 12 to 14 as one merged cell.
            dgConfig.CellPainting += dgConfig_CellPainting;
            dgConfig.DataSource = null; // 表的列已重建，重新绑定才会重新生成表格列
            dgConfig.DataSource = dtConfig;
            foreach (DataGridViewTextBoxColumn column in dgConfig.Columns)
            {
                bool show = false;
                for (int i = 0; i < configKeys.Count; i++)
                {
                    if (column.Name == configKeys[i])
                    {
                        show = true;
                        column.HeaderText = configValues[i];
                    }
                }
                column.Width = 80;
                column.Visible = show;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            dgConfig.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgConfig.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // The first three cells of every row (id, config_type, title) are read-only.
            for (int i = 0; i < dgConfig.Rows.Count; i++)
            {
                dgConfig.Rows[i].Cells[0].ReadOnly = true;
                dgConfig.Rows[i].Cells[1].ReadOnly = true;
                dgConfig.Rows[i].Cells[2].ReadOnly = true;
                // Point cells can be edited only in rows 2 to 5, the point name, standard value,
                // upper limit and lower limit. All other rows are read-only and shaded grey.
                switch (i)
                {
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        {
                            for (int j = 3; j < dgConfig.Columns.Count; j++)
                            {
                                dgConfig.Rows[i].Cells[j].ReadOnly = false;
                            }
                        }
                        break;
                    default:
                        {
                            for (int j = 3; j < dgConfig.Columns.Count; j++)
                            {
                                dgConfig.Rows[i].Cells[j].ReadOnly = true;
                                dgConfig.Rows[i].Cells[j].Style.BackColor = Color.LightGray;
                            }
                        }
                        break;
                }
            }
            // The current row is moved to row 1 first, because a DataGridView cannot hide the row
            // that holds the binding's current position and throws if asked to. Row 0, the decimal
            // places, is then hidden.
            BindingContext[dtConfig].Position = 1;
            dgConfig.Rows[0].Visible = false;
            #endregion


            #region 构造蓝牙设备
            // The translated list has a fifth entry, which these keys leave unused.
            string[] bleDeviceKeys = { "device_name", "now_value", "point_list", "is_connected" };
            string tBleDeviceList = "设备编号,最新数据,测点,状态,同步";
            string[] bleDeviceListTitles = MultiLanguageUtil.GetDicText(this.languageDictList, "BleDeviceListColumns", tBleDeviceList).Split(',');

            dgBleDeviceList.Columns.Clear();
            dtBleDeviceList.Columns.Clear();
            dtBleDeviceList.Rows.Clear();
            dtBleDeviceList.Columns.Add("id");
            dtBleDeviceList.Columns.Add("device_name");
            dtBleDeviceList.Columns.Add("device_mac");
            dtBleDeviceList.Columns.Add("device_address");
            dtBleDeviceList.Columns.Add("device_id");
            dtBleDeviceList.Columns.Add("now_value");
            dtBleDeviceList.Columns.Add("point_list");
            dtBleDeviceList.Columns.Add("status");
            dtBleDeviceList.Columns.Add("sync_status");
            dtBleDeviceList.Columns.Add("is_connected");

            // One grid row per Bluetooth device loaded above. now_value and is_connected start
            // empty, and sync_status keeps its stored value.
            foreach (BleDeviceList bleDevice in bleDeviceLists)
            {
                DataRow dr = dtBleDeviceList.NewRow();
                dr["id"] = bleDevice.id;
                dr["device_name"] = bleDevice.device_name;
                dr["device_mac"] = bleDevice.device_mac;
                dr["device_address"] = bleDevice.device_address;
                dr["device_id"] = bleDevice.device_id;
                dr["now_value"] = "";
                dr["point_list"] = bleDevice.point_list;
                dr["status"] = bleDevice.status;
                dr["sync_status"] = bleDevice.sync_status;
                dr["is_connected"] = "";
                dtBleDeviceList.Rows.Add(dr);
            }
            dgBleDeviceList.DataSource = null; // 表的列已重建，重新绑定才会重新生成表格列
            dgBleDeviceList.DataSource = dtBleDeviceList;

            // Only the four keyed columns are shown, so sync_status stays hidden and is shown
            // through the checkbox column added below.
            foreach (DataGridViewColumn column in dgBleDeviceList.Columns)
            {
                bool show = false;
                for (int i = 0; i < bleDeviceKeys.Length; i++)
                {
                    if (column.Name == bleDeviceKeys[i])
                    {
                        show = true;
                        column.HeaderText = bleDeviceListTitles[i];
                    }
                    if (column.Name == "device_name")
                    {
                        column.Width = 70;
                    }
                    if (column.Name == "now_value")
                    {
                        column.Width = 70;
                    }
                    if (column.Name == "point_list")
                    {
                        column.Width = 50;
                    }
                    if (column.Name == "is_connected")
                    {
                        column.Width = 50;
                    }
                    if (column.Name == "sync_status")
                    {
                        column.Width = 30;
                    }
                }
                column.Visible = show;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgBleDeviceList.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgBleDeviceList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // 加入一个 "蓝牙同步" 的列, 能让用户选择是否启用蓝牙写入
            DataGridViewCheckBoxColumn chkSyncColumn = new DataGridViewCheckBoxColumn();
            // An unbound column appended after binding. Its checked state is copied from the
            // hidden sync_status cell, where 1 is checked and any other value is unchecked.
            chkSyncColumn.Name = "op_sync_status";
            chkSyncColumn.HeaderText = MultiLanguageUtil.GetDicText(this.languageDictList, "BleDeviceListColumns_Sync", "同步");
            chkSyncColumn.TrueValue = true;
            chkSyncColumn.FalseValue = false;
            chkSyncColumn.Width = 40;
            chkSyncColumn.ToolTipText = MultiLanguageUtil.GetDicText(this.languageDictList, "BleDeviceListColumns_Sync_Tooltip", "开启同步后，会增加蓝牙功耗");

            dgBleDeviceList.Columns.Add(chkSyncColumn);

            // This runs after the checkbox column has been added, because the cell
            // "op_sync_status" has to exist before it can be set.
            foreach (DataGridViewRow row in dgBleDeviceList.Rows)
            {
                if (row.IsNewRow) continue; // 跳过新行占位

                // 从DataGridView Cells中拿 [sync_status] 字段值
                int sync_status = row.Cells["sync_status"].Value.ToInt();
                //从数据库设置CheckBox的状态
                row.Cells["op_sync_status"].Value = (sync_status == 1);
            }

            #endregion

            #region 重置序列号
            // Runs after the project and its batch defaults are loaded; the alert label is then
            // cleared for the new project.
            resetSerialNumber();
            lblAlert.Text = "";//清空通知
            #endregion

            // Bluetooth work starts only after dtBleDeviceList has been rebuilt, and the charts
            // are built last, when pointList, dtConfig and dtLast are all current.
            OpenBleDevice();
            BleDeviceListUpdateStatus();
            ChartInit();
        }

        /// <summary>
        /// In rows 12 to 14 (sample count, pass count, pass rate) all point columns, from column 3
        /// to the last, are painted as one cell showing the value of column 3. Every other cell
        /// keeps its default painting.
        /// </summary>
        private void dgConfig_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            List<int> rowIndexList = new List<int>() { 12, 13, 14 };
            // The check below makes this always equal to e.RowIndex when painting goes ahead.
            int rowIndex = rowIndexList.Contains(e.RowIndex) ? e.RowIndex : -1;
            int colIndex = 3;
            // Grid column indexes match dtConfig's because every grid column is generated from
            // that table.
            int lastColIndex = dtConfig.Columns.Count - 1;

            if (!rowIndexList.Contains(e.RowIndex) || !(e.ColumnIndex >= colIndex && e.ColumnIndex <= lastColIndex)) return;

            // Only the first point column paints the merged area. The later point columns reach
            // the e.Handled line without drawing, so their own content is hidden under the merged
            // cell. With three point columns 80 wide, the merged area is 240 wide.
            if (e.ColumnIndex == colIndex)
            {
                int totalWidth = 0;
                for (int i = colIndex; i <= lastColIndex; i++)
                {
                    totalWidth += dgConfig.Columns[i].Width;
                }

                var mergedBounds = new Rectangle(e.CellBounds.X, e.CellBounds.Y, totalWidth, e.CellBounds.Height);

                Brush backgroundBrush;
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    backgroundBrush = new SolidBrush(e.CellStyle.SelectionBackColor);
                }
                else
                {
                    backgroundBrush = new SolidBrush(e.CellStyle.BackColor);
                }

                e.Graphics.FillRectangle(backgroundBrush, mergedBounds);
                backgroundBrush.Dispose();
                // The text is always taken from column 3, whatever the later point cells hold.
                string val = dgConfig.Rows[rowIndex].Cells[colIndex].Value?.ToString() ?? "";

                var sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                var foreBrush = new SolidBrush(e.CellStyle.ForeColor);
                e.Graphics.DrawString(val, e.CellStyle.Font,
                    foreBrush,
                    mergedBounds, sf);
                foreBrush.Dispose();
                sf.Dispose();

                using (Pen p = new Pen(dgConfig.GridColor))
                {
                    e.Graphics.DrawRectangle(p, mergedBounds);
                }
            }
            // Setting Handled stops the grid's default drawing for every point cell in these rows.
            e.Handled = true;
        }

        /// <summary>
        /// Rebuilds the chart panel with one chart per point in pointList. It uses parameter rows
        /// 0, 2, 4 and 5 of dtConfig and the last values of that point in dtLast.
        /// </summary>
        private void ChartInit( )
        {

            #region 获取组合行列
            // The two spin boxes give the rows and columns of a group, and each is at least 1.
            // With 3 and 4, each chart shows up to 12 values.
            int numRow = numBox1.Value.ToInt();
            int numCol = numBox2.Value.ToInt();
            if (numRow <= 0) numRow = 1;
            if (numCol <= 0) numCol = 1;
            int countChart = numRow * numCol;
            #endregion

            // The old charts are released once they are off the panel.
            List<Control> oldCharts = flowLayoutPanel1.Controls.Cast<Control>().ToList();
            flowLayoutPanel1.Controls.Clear();
            oldCharts.ForEach(c => c.Dispose());

            #region 计算每个图表的尺寸
            // Each chart is as tall as the panel and twice as wide.
            int chartHeight = flowLayoutPanel1.Height;
            #endregion

            #region 图表初始化

            int chartAreaIndex = 0;
            // The charts follow pointList's ascending order and so match the point columns of
            // dtConfig and dtLast.
            foreach(int point in pointList)
            {
                string columnName = "point" + point.ToString();
                // Row indexes are config types: 0 decimal places, 2 point name, 4 upper limit, 5
                // lower limit. Math.Round throws for a digit count below 0 or above 15, so the
                // decimal-places value has to stay within that range.
                var decimals = dtConfig.Rows[0][columnName].ToInt(); // 小数点位数
                var limitMax = Math.Round(dtConfig.Rows[4][columnName].ToDouble(), decimals);    // 设定的上限
                var limitMin = Math.Round(dtConfig.Rows[5][columnName].ToDouble(), decimals);    // 设定的下限
                var title = dtConfig.Rows[2][columnName].ToString();    // 设定的标题值

                Chart chart = new Chart();
                chart.Name = "chart_" + point.ToString();
                chart.Tag = point;
                chart.Text = title;
                chart.Size = new Size(chartHeight *2, chartHeight);


                // 构造标题
                string pointName = MultiLanguageUtil.GetDicText(this.languageDictList, "ChartPointName", "测点");
                chart.Titles.Add(string.Format(pointName + "{0}：{1}", point, title));

                // 上下限数据不存在情况
                if (dtConfig.Rows[5][columnName].IsEmpty() || dtConfig.Rows[4][columnName].IsEmpty())
                {
                    // A point that lacks either limit gets a chart with only a title, with no
                    // area, series or lines.
                    flowLayoutPanel1.Controls.Add(chart);
                    continue;
                }

                ChartArea chartArea = new ChartArea();
                // Area and series names only need to be unique within one chart, and each chart
                // has one of each.
                chartArea.Name = "ChartArea_" + chartAreaIndex;
                // 共同设置
                // 隐藏坐标系网格
                chartArea.AxisX.MajorGrid.Enabled = false;
                chartArea.AxisY.MajorGrid.Enabled = false;

                // 根据上下限动态计算中线和网格倍数
                double gridInterval = (limitMax - limitMin) / 4;
                {
                    // X轴
                    chartArea.AxisX.Minimum = 0;
                    // Values are placed at x = 1 to n, so the axis runs from 0 to n+0.6 and leaves
                    // a little room after the last point.
                    chartArea.AxisX.Maximum = countChart + 0.6;
                    chartArea.AxisX.IsMarginVisible = false;
                    chartArea.AxisX.IsStartedFromZero = false;
                    chartArea.AxisX.Interval = numCol;
                    chartArea.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;

                    // Y轴
                    chartArea.AxisY.Minimum = limitMin - gridInterval;
                    // The Y axis has one grid step of margin on each side. With limits 9 and 10
                    // the step is 0.25 and the axis runs from 8.75 to 10.25.
                    chartArea.AxisY.Maximum = limitMax + gridInterval;

                    chartArea.AxisY.MajorGrid.Interval = gridInterval;
                    chartArea.AxisY.Interval = gridInterval;
                    chartArea.AxisY.MajorGrid.Enabled = false;
                    chartArea.AxisY.LabelStyle.IsEndLabelVisible = false;

                    // 添加 Y轴网格线（中间值 + 四条等分线）
                    for (double y = chartArea.AxisY.Minimum; gridInterval > 0 && y < chartArea.AxisY.Maximum; y += chartArea.AxisY.Interval)
                    {
                        // One grey line is drawn for each step from the minimum up to, but not
                        // including, the maximum: 8.75, 9.0 … 10.0 gives six lines. The
                        // gridInterval > 0 test stops the loop from running forever when the upper
                        // limit is not above the lower one.
                        StripLine stripLine = new StripLine()
                        {
                            IntervalOffset = y,     // 横向偏移
                            StripWidth = 0,          // 横向宽度
                            BorderColor = Color.LightGray,
                            BorderWidth = 1,
                            BackColor = Color.Transparent
                        };
                        chartArea.AxisY.StripLines.Add(stripLine);
                    }

                }

                chart.ChartAreas.Add(chartArea);

                // 创建 Series 并显示数据点
                Series series = new Series();
                series.Name = "Series_" + chartAreaIndex;
                series.ChartType = SeriesChartType.Spline;
                series.ChartArea = chartArea.Name;

                List<int> seriesIndex = new List<int>();
                List<string> seriesData = new List<string>();

                List<string> dataList = new List<string>();

                // Trimmed, non-empty values of this point are collected in row order. Rows without
                // a value are skipped, so the x positions count values, not rows.
                foreach (DataRow dataRow in dtLast.Rows)
                {
                    var dataRowValue = dataRow[columnName].ToString().Trim();
                    if (dataRowValue.IsEmpty() || dataRowValue == "") continue;
                    dataList.Add(dataRowValue);
                }
                // With no values, one empty point is bound so that the series still has something
                // to plot.
                if (dataList.Count == 0)
                {
                    dataList.Add("");
                }

                // Only the last countChart values are kept. With 20 values and 12 per chart,
                // values 8 to 19 are drawn at x = 1 to 12.
                int start = dataList.Count > countChart ? dataList.Count - countChart : 0;
                for (int i = start; i < dataList.Count; i++)
                {
                    string rowValue = dataList[i];
                    seriesData.Add(rowValue);
                }
                for (int i = 1; i <= (seriesData.Count); i++)
                {
                    seriesIndex.Add(i);
                }

                // 绘制X轴距
                series.Points.DataBindXY(seriesIndex, seriesData);

                // 添加系列到 Chart
                chart.Series.Add(series);

                // 添加上限线
                // The label offset is a sixteenth of a grid step, so a step of 0.25 gives
                // 0.015625.
                double labelOffset = (gridInterval / 16);

                string columnLineUpper = MultiLanguageUtil.GetDicText(this.languageDictList, "ChartUpperLimit", "上限");
                columnLineUpper = "";
                ChartHelper.AddHorizontalLine(chartArea, limitMax, columnLineUpper, Color.Red, ChartDashStyle.DashDot, labelOffset);

                // 添加下限线
                string columnLineLower = MultiLanguageUtil.GetDicText(this.languageDictList, "ChartLowerLimit", "下限");
                columnLineLower = "";
                ChartHelper.AddHorizontalLine(chartArea,limitMin , columnLineLower, Color.Red, ChartDashStyle.DashDotDot, labelOffset);


                // 添加Max Min标识
                TextAnnotation annotation = new TextAnnotation();
                // The annotation is tied to this area's axes. The text always shows two decimals,
                // whatever the decimal-places setting, so a limit of 10 shows as "Max: 10.00".
                annotation.AxisX = chartArea.AxisX;
                annotation.AxisY = chartArea.AxisY;
                annotation.IsSizeAlwaysRelative = true;
                annotation.Text = $"Max: {limitMax:F2}\nMin: {limitMin:F2}";
                annotation.ForeColor = Color.Black;
                annotation.Font = new Font("Arial", 8, FontStyle.Bold);
                annotation.X = 50;
                annotation.Alignment = ContentAlignment.MiddleCenter;
                annotation.BackColor = Color.FromArgb(150, 255, 255, 255);
                annotation.LineColor = Color.Gray;
                annotation.Visible = true;
                annotation.Height = 30;
                annotation.Width = 100;
                chart.Annotations.Add(annotation);

                // Only charts that have limits get the click handler; the title-only charts added
                // above do not.
                chart.Click += DynamicChart_Click;
                flowLayoutPanel1.Controls.Add(chart);
            }

            #endregion
        }




    }
}
