/*
 * Drives the File menu, the history submenu and the project manager of the main window against a
 * real SQLite data file. The constructor seeds project 1 with device D1 measuring points 1 and 2.
 * It gives both points an upper limit of 12 and a lower limit of 8, then reloads the project.
 * TwoReadings feeds values straight into the unsaved readings table. Each menu test clicks an item
 * while a DialogDriver answers file choosers and message boxes in the order they appear.
 * Afterwards the test reads back the database, the window's tables or the written file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DAS_Main;
using DAS_Main.Helper;
using DAS_Models;
using Lu.Util.Excel;
using NPOI.XSSF.UserModel;
using Xunit;
using static DAS.Tests.AppDriver;

namespace DAS.Tests
{
    public class FileMenuTests : IDisposable
    {
        private readonly string dir = NewTempDir();
        private readonly frmMain form;

        public FileMenuTests()
        {
            form = Start(Path.Combine(dir, "a.db"));
            form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> {
                { "project_id", 1 }, { "device_name", "D1" }, { "com_port", "/dev/ttyDAS0" }, { "channel", 1 }, { "point_list", "1,2" }, { "status", 1 } });
            // Config type 4 holds the upper limit and type 5 the lower, so readings from 8 to 12
            // pass and others fail.
            form.sqlHelper.ExecuteNonQuery("UPDATE project_config SET point1='12', point2='12' WHERE config_type=4");
            form.sqlHelper.ExecuteNonQuery("UPDATE project_config SET point1='8', point2='8' WHERE config_type=5");
            // Reloads project 1 so the new device and its limits are in the window before any test
            // body runs.
            form.InitSystem(1);
        }

        public void Dispose()
        {
            form.Close();
            Pump(50);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Holds readings before they are stored; after a save its ids match the stored rows.
        /// </summary>
        private DataTable Last => Get<DataTable>(form, "dtLast");
        private void Menu(string name) => Get<ToolStripMenuItem>(form, name).PerformClick();

        /// <summary>Two readings of both points, not stored yet.</summary>
        private void TwoReadings()
        {
            // 10 lies within the 8..12 limits and 13 lies above them, so one reading is OK and one
            // NG.
            foreach (decimal v in new[] { 10m, 13m })
            {
                // The save marker is set before each of the two writes, not just once.
                Set(form, "bleSavePoint", "all");
                // The reading is for points 1 and 2 together, so both columns of the row get the
                // same value.
                Call(form, "bleWriteLastValue", new BleCore { PointListStr = "1,2" }, new DAS_Main.Models.TermaValue { Val = v });
            }
        }

        [Fact]
        public void NewCopiesTheTemplateAndShowsTheEmptyFile()
        {
            TwoReadings();
            string file = Path.Combine(dir, "new.db");
            // The target already exists and holds plain text, so New must replace it rather than
            // open it.
            File.WriteAllText(file, "an older file the user agrees to overwrite");
            using (var dialogs = new DialogDriver(DialogDriver.ChooseFile(file), DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
            {
                Menu("mnuFileNew");
                Assert.Equal(2, dialogs.Shown.Count);
            }

            Assert.Equal(file, form.sqlHelper.DataFilePath);
            // The two unsaved readings are dropped, and the window now shows the empty new file.
            Assert.Empty(Last.Rows);
            // The new file comes from the template, which has 15 config rows for project 1.
            Assert.Equal(15, new SQLiteHelper(file).Select("project_config", "*", "project_id=1").Rows.Count);
        }

        [Fact]
        public void OpenAsksToSaveFirstAndRefusesAFileThatIsNoDataFile()
        {
            TwoReadings();
            // The two writes mark the data as changed, which is what makes Open ask about saving
            // first.
            Assert.True(form.IsDataChanged);
            string other = Path.Combine(dir, "b.db");
            string text = Path.Combine(dir, "t.db");
            File.WriteAllText(text, "not a data file at all, just some text that is long enough to be read as a header....");
            // A zero-byte file is accepted, since SQLite treats an empty file as an empty
            // database.
            File.WriteAllBytes(other, new byte[0]);

            // Yes to the save prompt, OK to the box after it, then the file chooser picks b.db.
            using (var dialogs = new DialogDriver(DialogDriver.Answer(DialogResult.Yes), DialogDriver.Answer(DialogResult.OK), DialogDriver.ChooseFile(other)))
            {
                Menu("mnuFileOpen");
                Assert.Contains("是否保存", dialogs.Shown[0]);
            }
            // The Yes answer stored the two readings in a.db before the switch to the other file.
            Assert.Equal(2, new SQLiteHelper(Path.Combine(dir, "a.db")).Select("project_data", "*", "project_id=1").Rows.Count);
            Assert.Equal(other, form.sqlHelper.DataFilePath);
            Assert.Empty(Last.Rows);

            // A text file ends in an error box, and the previous file stays current.
            using (var dialogs = new DialogDriver(DialogDriver.ChooseFile(text), DialogDriver.Answer(DialogResult.OK)))
            {
                Menu("mnuFileOpen");
                Assert.Contains("打开文件时出错", dialogs.Shown[1]);
            }
            Assert.Equal(other, form.sqlHelper.DataFilePath);
        }

        [Fact]
        public void SaveStoresCountersStatisticsAndNewRowsAndReadsTheProjectBack()
        {
            TwoReadings();
            using (var dialogs = new DialogDriver(DialogDriver.Answer(DialogResult.OK)))
            {
                Menu("mnuFileSave");
                Assert.Contains("保存成功", dialogs.Shown.Single());
            }

            var rows = ProjectData.ConvertToModelList(form.sqlHelper.Select("project_data", "*", "project_id=1", "id asc"));
            // The titles count up from the seeded 001. 10 passes the 8..12 limits and 13 fails.
            Assert.Equal(new[] { "001|10|OK", "002|13|NG" }, rows.Select(r => $"{r.title}|{r.point1}|{r.status}"));
            Assert.Equal(2, form.sqlHelper.GetSingle<Project>("project", "*", "id=1").collection_total);
            // Config type 14 stores the pass rate: one of two readings passed, so 50%.
            Assert.Equal("50%", form.sqlHelper.GetSingle<ProjectConfig>("project_config", "*", "config_type=14").point1);
            Assert.False(form.IsDataChanged);
            // After the save, the window's readings carry the ids the database gave them, in the
            // same order.
            Assert.Equal(rows.Select(r => r.id), Last.Rows.Cast<DataRow>().Select(r => (int)r["id"]));
        }

        [Fact]
        public void SaveAsCopiesTheDataFileAndNamesIt()
        {
            string copy = Path.Combine(dir, "copy.db");
            File.WriteAllText(copy, "an older file the user agrees to overwrite");
            // The file choice comes first, then two OK answers. The third shown dialog is the
            // success message naming the copy's path.
            using (var dialogs = new DialogDriver(DialogDriver.ChooseFile(copy), DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
            {
                Menu("mnuFileSaveAs");
                Assert.Contains("文件已成功保存到：" + copy, dialogs.Shown[2]);
            }
            // The copy is a full data file holding project 1's 15 config rows.
            Assert.Equal(15, new SQLiteHelper(copy).Select("project_config", "*", "project_id=1").Rows.Count);
        }

        [Fact]
        public void ExportWritesStatisticsReadingsAndOnePictureAChart()
        {
            TwoReadings();
            string xlsx = Path.Combine(dir, "e.xlsx");
            using (var dialogs = new DialogDriver(DialogDriver.ChooseFile(xlsx), DialogDriver.Answer(DialogResult.OK)))
            {
                Menu("mnuExport2");
                Assert.Contains("导出完成", dialogs.Shown[1]);
            }

            using (var excel = new ExcelHelper(xlsx))
            {
                // Row 0 heads one column per point, plus a cell holding a full-width space.
                Assert.Equal(new[] { "参数\\测点", "测点1", "测点2", "　" }, excel.GetRowData(0));
                // Row 4 is the upper limit, 12, for both points.
                Assert.Equal(new[] { "上限", "12", "12" }, excel.GetRowData(4).Take(3));
                // Row 12 counts the two readings.
                Assert.Equal(new[] { "样本总数", "2" }, excel.GetRowData(12).Take(2));
                // Rows 15 and 16 are blank and separate the statistics from the readings. The
                // readings start with a title in row 17 and headers in row 18.
                Assert.True(excel.GetRowData(15).All(c => c == "") && excel.GetRowData(16).All(c => c == ""));
                Assert.Equal("数据采集", excel.GetRowData(17)[0]);
                Assert.Equal(new[] { "序号", "测点1", "测点2", "OK/NG" }, excel.GetRowData(18));
                // Row 20 is the second reading, 002, with 13 on both points and NG because 13
                // exceeds 12.
                Assert.Equal(new[] { "002", "13", "13", "NG" }, excel.GetRowData(20));
            }
            using (var fs = File.OpenRead(xlsx))
            {
                // Two pictures, one for each point's chart.
                Assert.Equal(2, new XSSFWorkbook(fs).GetAllPictures().Count);
            }
        }

        [Fact]
        public void HistoryKeepsTheLastFilesNewestFirstAndOpensOne()
        {
            string b = Path.Combine(dir, "b.db"), c = Path.Combine(dir, "c.db");
            // Opening b, then c, then b again moves b to the top instead of listing it twice.
            form.OpenDatabaseFile(b);
            form.OpenDatabaseFile(c);
            form.OpenDatabaseFile(b);

            var history = Get<ToolStripMenuItem>(form, "mnuHisotry").DropDownItems;
            // Newest first: b, then c, then the starting a.db.
            Assert.Equal(new[] { b, c, Path.Combine(dir, "a.db") }, history.Cast<ToolStripItem>().Take(3).Select(i => i.Text));
            // Clicking a history entry opens that file.
            history[1].PerformClick();
            Assert.Equal(c, form.sqlHelper.DataFilePath);
            // Closing the window writes the history to config.xml. There c, opened last by the
            // click, now comes before b.
            form.Close();
            // The expected text is built with \r\n and then switched to the platform's newline to
            // match the indented XML.
            Assert.Contains($"<menu>{c}</menu>\r\n    <menu>{b}</menu>".Replace("\r\n", Environment.NewLine), File.ReadAllText(Path.Combine(BaseDir, "config.xml")));
        }

        [Fact]
        public void ProjectManagerCopiesAProjectWithItsSettingsAndKeepsTheLastOne()
        {
            var messages = new List<string>();
            using (new DialogDriver(dlg =>
            {
                var grid = Control<DataGridView>(dlg, "dgProjectList");
                // An inner driver answers the two message boxes raised inside the project dialog:
                // the refused delete and the load notice.
                using (var boxes = new DialogDriver(DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
                {
                    // With only project 1 present, deleting it is refused, and the copy then adds
                    // a second row.
                    grid.Rows[0].Selected = true;
                    Control<Button>(dlg, "btnDelete").PerformClick();
                    Control<Button>(dlg, "btnCopy").PerformClick();
                    // The grid is looked up again after the copy, before its new row is used.
                    grid = Control<DataGridView>(dlg, "dgProjectList");
                    grid.ClearSelection();
                    grid.Rows[1].Cells["op_open"].Selected = true;
                    // Calls the cell-click handler for the open column of row 1, the copy, as a
                    // click on that cell would.
                    Call(dlg, "dgProjectList_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns["op_open"].Index, 1));
                    messages.AddRange(boxes.Shown);
                }
                dlg.Close();
            }))
            {
                Menu("mnuProjectManager");
            }

            // The first box says that one project must remain, and the second reports a successful
            // load.
            Assert.Contains("需要保留一个项目", messages[0]);
            Assert.Contains("加载成功", messages[1]);
            // The copy got id 2 and project 1's name with a _副本 suffix, and it is now the open
            // project.
            Assert.Equal(2, form.project.id);
            Assert.Equal("项目1_副本", form.project.project_name);
            Assert.Equal(15, form.sqlHelper.Select("project_config", "*", "project_id=2").Rows.Count);
            // The settings came with the copy: dtConfig row 4 holds the 12 that the constructor
            // set on project 1.
            Assert.Equal("12", Get<DataTable>(form, "dtConfig").Rows[4]["point1"]);
        }
    }
}
