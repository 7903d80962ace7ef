/*
 * Handles the main form's menu, toolbar and picture-box events. Saving writes the collection
 * counters to the current project's row in the database, then calls saveConfigData and
 * saveListData, and reopens the project only when the Save menu item itself was clicked. Exporting
 * builds one DataTable from the point grid (dtConfig) and the recent-data grid (dtLast), writes it
 * to an .xlsx file, then reopens that file with ExcelHelper to add an image of each chart below
 * the data. Every picture-loading trigger goes through OpenImageFile. All of these share the
 * form's sqlHelper, projectId, languageDictList and grids, and every message is localized through
 * MultiLanguageUtil with a built-in Chinese default.
 */
using DAS_Main.Helper;
using DAS_Models;
using Lu.Util;
using Lu.Util.Excel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DAS_Main {
    public partial class frmMain : Form {

        #region 数据菜单命令
        /// <summary>
        /// 保存数据菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuFileSave_Click(object sender, EventArgs e) {
            // Loads the project row whose id matches projectId. If no row is found (IsEmpty), a
            // message is shown and nothing is saved, not even config or list data.
            Project project = sqlHelper.GetSingle<Project>("project", "*", string.Format("id={0}", projectId));
            if (project.IsEmpty()) {
                CustomMessageBox.Show(
                MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg1", "保存时，找不到项目"),//保存时，找不到项目
                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                MessageBoxButtons.OK,
                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            // Copies the counters into the loaded object. The database update below builds its
            // values from the form fields directly, not from this object.
            project.collection_total = collection_total;
            project.collection_serial_number = collection_serial_number;
            //保存参数
            try {
                // Only the two counter columns are updated, and only for this project's id. If the
                // update fails, the error is shown but the method still goes on to save config and
                // list data.
                Dictionary<string, object> updates = new Dictionary<string, object>();
                updates.Add("collection_total", collection_total);
                updates.Add("collection_serial_number", collection_serial_number);
                sqlHelper.Update("project", updates, string.Format("id={0}", project.id));
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg2", "保存时出错：{0}"), ex.Message),//保存时出错
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }

            // Config data is saved first, then list data; both run after the counter update,
            // whether or not that update succeeded.
            saveConfigData();
            saveListData(true);
            // sender must be a ToolStripMenuItem. Its Name decides whether the project is
            // reloaded, so callers that forward their own sender get the save without the reload.
            ToolStripMenuItem tsi = (sender as ToolStripMenuItem);
            string senderName = tsi.Name;
            if (senderName == "mnuFileSave") {
                // InitSystem runs only for mnuFileSave, after all three saves have finished.
                InitSystem(projectId); //保存后再打开一次当前项目
            }
        }
        /// <summary>
        /// 保存（最近采集数据）选项卡的Save命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuSave2_Click(object sender, EventArgs e) {
            // Passes on its own sender, so the Name check in mnuFileSave_Click does not match and
            // the project is not reloaded after saving.
            mnuFileSave_Click(sender, e);
        }
        /// <summary>
        /// 数据库文件另存菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuFileSaveAs_Click(object sender, EventArgs e) {
            // The dialog suggests the current database file name. It opens in the user's Personal
            // (Documents) folder and asks before overwriting.
            string initialFileName = Path.GetFileName(databaseFilePath);
            string initialFilter = "数据文件 (*.db)|*.db|所有文件 (*.*)|*.*";
            try {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog()) {
                    saveFileDialog.FileName = initialFileName;
                    saveFileDialog.Filter = initialFilter;
                    saveFileDialog.Title = "保存文件";
                    saveFileDialog.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    saveFileDialog.AddExtension = true;
                    saveFileDialog.OverwritePrompt = true;

                    if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                        string fileName = saveFileDialog.FileName;
                        // The database file is copied as it is on disk, replacing a file the user
                        // agreed to overwrite. Any failure, from the dialog or the copy, is reported
                        // by the catch below.
                        File.Copy(databaseFilePath, fileName, true);
                        CustomMessageBox.Show(String.Format("文件已成功保存到：{0}", fileName),
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                }
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format("保存文件时出错：{0}", ex.Message),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }

        }
        #endregion


        #region 菜单命令

        /// <summary>
        /// 导出菜单命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuExport_Click(object sender, EventArgs e) {
            // The export sheet is laid out as follows: the point table (its header row comes from
            // the DataTable column names), two blank rows, a caption row, a header row for recent
            // data, the recent-data rows, and then the chart images.
            DataTable dt = new DataTable();
            string[] exportNames = new string[] { "title", "status" };
            List<string> colNames = new List<string>();

            //表头准备
            try {
                // A grid column is exported when it is named title or status, or when its name
                // contains "point". Its HeaderText becomes the DataTable column name, so two
                // exported columns with the same header text make Add throw, and that is reported
                // by the catch.
                foreach (DataGridViewColumn column in dgConfig.Columns) {
                    bool isExported = false;
                    if (exportNames.Contains(column.Name)) {
                        isExported = true;
                    }
                    if (column.Name.IndexOf("point") > -1) {
                        isExported = true;
                    }
                    if (!isExported) continue;
                    dt.Columns.Add(column.HeaderText, typeof(string));
                    colNames.Add(column.Name);
                }
                // Adds a trailing column named with a full-width space and pairs it with "status"
                // in colNames. For example, grid columns title, point1, status give colNames
                // [title, point1, status, status].
                dt.Columns.Add("　", typeof(string));
                colNames.Add("status");
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg1", "获取测点统计分析数据时出错，信息：{0}"), ex.Message),//获取测点统计分析数据时出错，信息
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            //表内容准备
            try {
                // Starts at row 1, so the first row of dtConfig is not exported.
                for (int r = 1; r < dtConfig.Rows.Count; r++) {
                    DataRow row = dtConfig.Rows[r];
                    DataRow newRow = dt.NewRow();
                    for (int i = 0; i < colNames.Count; i++) {
                        string colName = colNames[i];
                        // Status cells stay empty in the point section. This covers both the
                        // grid's status column and the trailing extra column.
                        if (colName == "status") continue;
                        newRow[i] = row[colName];
                    }
                    dt.Rows.Add(newRow);
                }
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg2", "填充测点统计分析数据时出错，信息：{0}"), ex.Message),//填充测点统计分析数据时出错，信息
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            //加2行空数据
            DataRow dataRow = dt.NewRow();
            dt.Rows.Add(dataRow);
            dataRow = dt.NewRow();
            dt.Rows.Add(dataRow);
            dataRow = dt.NewRow();
            dataRow[0] = MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Text1", "数据采集");
            dt.Rows.Add(dataRow);

            //采集数据表头
            try {
                // Builds the recent-data header row from dgLast columns whose Name is in colNames,
                // placed in dgLast's column order. These headers line up with the data below only
                // when dgLast lists those columns in the same relative order as dgConfig.
                int colIndex = 0;
                DataRow drLast = dt.NewRow();
                for (int i = 0; i < dgLast.Columns.Count; i++) {
                    DataGridViewColumn column = dgLast.Columns[i];
                    bool isExported = false;
                    if (colNames.Contains(column.Name)) {
                        isExported = true;
                    }
                    if (!isExported) continue;
                    drLast[colIndex] = column.HeaderText;
                    colIndex++;
                }
                dt.Rows.Add(drLast);

                //采集数据记录
                for (int r = 0; r < dtLast.Rows.Count; r++) {
                    // Copies every colNames entry, status included, from dtLast. If a name is
                    // missing from dtLast, the row indexer throws and the export stops with the
                    // Msg3 message.
                    DataRow row = dtLast.Rows[r];
                    DataRow newRow = dt.NewRow();
                    for (int i = 0; i < colNames.Count; i++) {
                        string colName = colNames[i];
                        newRow[i] = row[colName];
                    }
                    dt.Rows.Add(newRow);
                }
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg3", "获取测点数据时出错，信息：{0}"), ex.Message),//获取测点数据时出错，信息
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            // If the dialog is cancelled, nothing is written.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel file (*.xlsx)|*.xlsx"; // Set the filter to include only .xlsx files
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            //保存数据到excel，从第0个单元格开始写
            try {
                // The whole table is written to a sheet named Sheet1. ExcelHelper then reopens
                // this same file, so this write must succeed first.
                ExcelUtils.DataTableToExcel(dt, saveFileDialog.FileName, "Sheet1");
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg4", "保存文件错误，信息：{0}"), ex.Message),//保存文件错误，信息
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            //加上接收数据图像
            ExcelHelper excelHelper = null;
            try {
                //读取数据表最大行数
                excelHelper = new ExcelHelper(saveFileDialog.FileName);
                excelHelper.SetCurrentSheet(0);
                int rowCount = excelHelper.GetRowCount();
                //向后加图片
                int colCount = flowLayoutPanel1.Controls.Count;//有多少列
                int pos = 0;
                foreach (var control in flowLayoutPanel1.Controls) {
                    // Every control in flowLayoutPanel1 is treated as a Chart and rendered to PNG
                    // in memory.
                    Chart chart = control as Chart;
                    MemoryStream msImage = new MemoryStream();
                    chart.SaveImage(msImage, ChartImageFormat.Png);
                    msImage.Position = 0;
                    Image img = Image.FromStream(msImage);
                    // Creates rows rowCount+1 to rowCount+11 with empty cells. For each chart this
                    // loop runs again over the same row numbers.
                    for (int ri = 1; ri <= 11; ri++) {
                        IRow row = excelHelper.CreateLastRow(rowCount + ri);
                        for (int ci = 0; ci < colCount * 5; ci++) //5列宽
                        {
                            ICell cell = row.CreateCell(ci);
                            cell.SetCellValue("");
                        }
                    }
                    // Places chart pos from row rowCount+2 to rowCount+10 and from column pos*5 to
                    // pos*5+4. For example, with rowCount 30 and three charts, they cover columns
                    // 0–4, 5–9 and 10–14 on rows 32–40.
                    excelHelper.InsertImage(msImage.ToArray(), rowCount + 2, pos * 5, rowCount + 10, pos * 5 + 4, 640, 480);
                    img.Dispose();
                    msImage.Dispose();
                    pos++;
                }

                // Overwrites the exported file with the images added. The helper is disposed here
                // on success and in the catch on failure.
                excelHelper.Save(saveFileDialog.FileName);
                excelHelper.Dispose();
                CustomMessageBox.Show(
                    MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg5", "导出完成"),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            } catch (Exception ex) {
                excelHelper?.Dispose();
                CustomMessageBox.Show(
                   String.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnExport_Click_Msg4", "保存文件错误，信息：{0}"), ex.Message),//保存文件错误，信息
                   MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                   MessageBoxButtons.OK,
                   MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }
        /// <summary>
        /// （最近采集数据）选项卡的导出命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuExport2_Click(object sender, EventArgs e) {
            mnuExport_Click(sender, e);
        }
        /// <summary>
        /// 退出菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuExit_Click(object sender, EventArgs e) {
            // Closes the device connection and then the BLE connection before the application
            // exits.
            CloseDevice();
            CloseBleDevice();
            Application.Exit();
        }

        /// <summary>
        /// 工具命令｜项目管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuProjectManager_Click(object sender, EventArgs e) {
            // Opens the project manager as a modal dialog and disposes it once it is closed.
            frmProjectManager frm = new frmProjectManager(this);
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// 工具命令｜显示图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuToolsLoadImage_Click(object sender, EventArgs e) {
            //显示图形调用图形编辑
            frmImageBox box = new frmImageBox(this);
            // Opens the image window modelessly; it is not disposed here.
            box.Show();
        }
        /// <summary>
        /// 质量报告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuQualityReport_Click(object sender, EventArgs e) {
            // Opens the quality report modelessly, owned by no form.
            frmQualityReport frm = new frmQualityReport(this);
            frm.Show();
        }
        /// <summary>
        /// 帮助菜单显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuHelp_Click(object sender, EventArgs e) {
            var helpFilePath = Path.Combine(Application.StartupPath, "help", "doc.pdf");
            // UseShellExecute lets Windows open the file with the program associated with .pdf;
            // on Unix the desktop's xdg-open does that. The document is expected in the help folder
            // under the startup directory.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + helpFilePath + "\"") { UseShellExecute = false });
            else
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(helpFilePath) { UseShellExecute = true });
        }
        #endregion


        #region 图片显示相关


        public void OpenImageFile() {
            // The filter text comes from the language dictionary, with a built-in default, so
            // translations must keep the description|pattern pairs format.
            string strFilter = MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_filter", "图片文件 (jpg/png/gif/tiff/bmp)|*.jpg;*.jpeg;*.png;*.gif;*.tiff;*.bmp|所有文件 (*.*)|*.*");
            try {
                using (OpenFileDialog ofd = new OpenFileDialog()) {
                    ofd.Title = MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Title", "请选择要打开的图片");
                    ofd.Filter = strFilter;
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);//对话框中初始显示的目录。
                    ofd.CheckPathExists = true; //如果用户输入无效路径时显示错误信息
                    ofd.CheckFileExists = true; //如果用户输入无效名称时显示错误信息
                    // The dialog checks that the path and file exist before returning OK. If it is
                    // cancelled, nothing changes.
                    if (ofd.ShowDialog() == DialogResult.OK) {
                        string fileName = ofd.FileName;
                        try {
                            // The link label is hidden only after the image loads successfully. A
                            // load failure is reported by the inner catch, a dialog failure by the
                            // outer catch, and both use the same message.
                            picBox.Load(fileName);
                            lblPicBoxLink.Visible = false;//载入图片后隐藏可单击链接
                        } catch (Exception ex) {
                            CustomMessageBox.Show(
                                MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Msg", "打开文件时出错") + String.Format(": {0}", ex.Message),
                                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                                MessageBoxButtons.OK,
                                MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                        }
                    }
                }
            } catch (Exception ex) {
                CustomMessageBox.Show(
                    MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Msg", "打开文件时出错") + String.Format(": {0}", ex.Message),
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                    MessageBoxButtons.OK,
                    MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }
        /// <summary>
        /// 如果picBox没内容，则弹出窗口提醒，如果有内容，则跳转到图像编辑窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picBox_Click(object sender, EventArgs e) {
            // With no image loaded, a click only shows the localized prompt text and returns; it
            // does not open a file dialog.
            if (picBox.Image == null) {
                string openMsg = MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Title", "请选择要打开的图片");
                CustomMessageBox.Show(openMsg,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                        MessageBoxButtons.OK,
                        MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            // Passes the current image to the editor, which opens as a modal dialog owned by the
            // main form.
            frmImageBox frm = new frmImageBox(this);
            frm.LoadImage(picBox.Image);
            frm.ShowDialog(this);
        }
        /// <summary>
        /// 双击图片打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picBox_DoubleClick(object sender, EventArgs e) {
            // A double-click, the link label and the load button all use the same OpenImageFile
            // path.
            OpenImageFile();
        }
        /// <summary>
        /// 双击链接加载图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblPicBoxLink_DoubleClick(object sender, EventArgs e) {
            OpenImageFile();
        }
        /// <summary>
        /// 按钮加载图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPicLoad_Click(object sender, EventArgs e) {
            OpenImageFile();
        }
        #endregion


        #region 配对相关
        /// <summary>
        /// 蓝牙定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerBle_Tick(object sender, EventArgs e) {
            // Each timer tick refreshes the status of the BLE device list.
            BleDeviceListUpdateStatus();
        }
        #endregion


        #region 图形控件相关
        private void numBox1_ValueChanged(object sender, EventArgs e) {
            // A change in either numeric box rebuilds the chart through ChartInit.
            ChartInit();
        }

        private void numBox2_ValueChanged(object sender, EventArgs e) {
            ChartInit();
        }
        #endregion


        #region 工具条相关
        /// <summary>
        /// 监测开始和停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkMonitor_CheckedChanged(object sender, EventArgs e) {
            // Unchecking Monitor turns the alert label gray. Checking it does nothing in this
            // handler.
            if (!chkMonitor.Checked) {
                lblAlert.BackColor = Color.Gray;
            }
        }
        /// <summary>
        /// 声光报警开始或停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAlert_CheckedChanged(object sender, EventArgs e) {
            // Unchecking Alert stops the sound by closing the player window. Checking it does
            // nothing here.
            if (!chkAlert.Checked) {
                //止音
                ClosePlayerWindow();
            }
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // Releases the designer components only when called with disposing set to true, then
            // lets the base Form finish disposal.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
