/*
 * Drives the main window and its helpers end to end. Each test starts a form on a data file in its
 * own temporary directory. It then changes the form through controls or public methods, pumps
 * messages, and checks tables, charts, control texts and the files written. Private tables and
 * controls are reached by name through the AppDriver helpers. Several tests read or write
 * config.xml and the language folder under BaseDir, which all tests share rather than each test's
 * own directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DAS_Main;
using DAS_Main.Helper;
using DAS_Models;
using Xunit;
using static DAS.Tests.AppDriver;

namespace DAS.Tests
{
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own directory;
        /// Dispose deletes it with everything inside.
        /// </summary>
        private readonly string dir = NewTempDir();
        /// <summary>
        /// Set by whichever test opens a window; it stays null in tests that only use helpers,
        /// which is why Dispose checks it.
        /// </summary>
        private frmMain form;

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Close();
            // Pumping lets the close run before the directory holding the data file is deleted.
            Pump(50);
            Directory.Delete(dir, true);
        }

        /// <summary>A data file with one wired device on points 1 and 2.</summary>
        private string DataFileWithDevice()
        {
            string db = Path.Combine(dir, "a.db");
            form = Start(db);
            // Status 1 and point_list "1,2" make this one device own two measuring points, so
            // InitSystem below builds two charts and two point columns.
            form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> {
                { "project_id", 1 }, { "device_name", "D1" }, { "com_port", "/dev/ttyNONE" }, { "baud_rate", 9600 },
                { "channel", 1 }, { "point_list", "1,2" }, { "status", 1 } });
            // InitSystem rereads the project after the insert; without it the new device would not
            // reach the charts or tables.
            form.InitSystem(form.projectId);
            Pump();
            return db;
        }

        [Fact]
        public void StartsOnANewDataFileWithItsTablesProjectAndStatistics()
        {
            string db = DataFileWithDevice();

            Assert.True(File.Exists(db));
            Assert.Equal(1, form.project.id);
            // A new data file holds fifteen settings rows for project 1, one per config_type 0 to
            // 14, and dtConfig lists their titles in the order checked below.
            Assert.Equal(15, form.sqlHelper.Select("project_config", "*", "project_id=1").Rows.Count);
            DataTable dtConfig = Get<DataTable>(form, "dtConfig");
            Assert.Equal("位数,单位,测点名称,标准值,上限,下限,最大值,最小值,公差带,平均值,标准偏差,单项合格率,样本总数,合格数,合格率",
                string.Join(",", dtConfig.Rows.Cast<DataRow>().Select(r => r["title"])));
            // The clock label is filled by a timer, so the test waits up to three seconds for
            // today's date.
            Assert.True(WaitFor(() => Control<Label>(form, "lblTime").Text.StartsWith(DateTime.Now.ToString("yyyy-MM-dd")), 3000));

            var charts = Control<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Chart>().ToList();
            Assert.Equal(new[] { "chart_1", "chart_2" }, charts.Select(c => c.Name));
            Assert.Equal(new[] { "id", "title", "point1", "point2", "status" }, Get<DataTable>(form, "dtLast").Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("测点1", Control<DataGridView>(form, "dgLast").Columns["point1"].HeaderText);
            Assert.Equal("D1", Get<DataTable>(form, "dtDeviceList").Rows[0]["device_name"]);
        }

        [Fact]
        public void LanguageSwitchesToEnglishAndBackAndIsKeptInConfig()
        {
            DataFileWithDevice();
            var language = Control<ComboBox>(form, "cboLanguage");

            language.SelectedIndex = 1;
            Pump();
            Assert.Equal("Open Devices", Control<Button>(form, "btnOpen").Text);
            Assert.Equal("Point1", Control<DataGridView>(form, "dgLast").Columns["point1"].HeaderText);
            // Row 4 is config_type 4, the upper limit, which the later tests set through point1.
            Assert.Equal("Upper Limit", Get<DataTable>(form, "dtConfig").Rows[4]["title"]);

            language.SelectedIndex = 0;
            Pump();
            Assert.Equal("打开设备", Control<Button>(form, "btnOpen").Text);

            // Choosing English just before closing checks that the choice is written to config.xml
            // on close, not only applied to the controls.
            language.SelectedIndex = 1;
            form.Close();
            Assert.Contains("<DefaultLanguage>English</DefaultLanguage>", File.ReadAllText(Path.Combine(BaseDir, "config.xml")));
        }

        [Fact]
        public void StatisticsSettingEditIsStoredAndRedrawsTheCharts()
        {
            string db = DataFileWithDevice();
            var grid = Control<DataGridView>(form, "dgConfig");

            // Rows 4 and 5 are the upper and lower limits; with 12 and 8 the chart's Y axis runs
            // from 7 to 13, one beyond each limit in this case.
            grid.Rows[4].Cells["point1"].Value = "12";
            grid.Rows[5].Cells["point1"].Value = "8";
            Pump();

            // A separate SQLiteHelper reads the file to show that the edit was stored, not just
            // kept in the grid.
            var upper = new SQLiteHelper(db).GetSingle<ProjectConfig>("project_config", "*", "project_id=1 and config_type=4");
            Assert.Equal("12", upper.point1);
            Chart chart = Control<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Chart>().First();
            Assert.Equal(7, chart.ChartAreas[0].AxisY.Minimum);
            Assert.Equal(13, chart.ChartAreas[0].AxisY.Maximum);
        }

        [Fact]
        public void InitDatabaseGivesAProjectWithoutSettingsItsFifteenRows()
        {
            form = Start(Path.Combine(dir, "a.db"));
            int id = form.sqlHelper.Insert("project", new Dictionary<string, object> { { "project_name", "P2" } });
            form.sqlHelper.Insert("project_config", new Dictionary<string, object> { { "project_id", id }, { "config_type", 4 }, { "point1", "7" } });

            // Calling InitDatabase twice must neither duplicate rows nor overwrite the stored
            // upper limit of 7; the result is config_type 0 to 14, exactly once each.
            form.InitDatabase(id);
            form.InitDatabase(id);

            var rows = ProjectConfig.ConvertToModelList(form.sqlHelper.Select("project_config", "*", $"project_id={id}", "config_type asc"));
            Assert.Equal(Enumerable.Range(0, 15), rows.Select(r => r.config_type));
            Assert.Equal("7", rows[4].point1);
            // The default project created by Start is still there, and only once, after both
            // calls.
            Assert.Single(form.sqlHelper.Select("project", "*", "project_name='项目1'").Rows.Cast<DataRow>());
        }

        [Fact]
        public void StartsWithoutAConfigFileOrItsHistoryAndWritesThemOnClosing()
        {
            string config = Path.Combine(BaseDir, "config.xml"), db = Path.Combine(BaseDir, "db", "abc.db");
            // With config.xml gone, the form falls back to db/abc.db under BaseDir and records it
            // in the menu history on closing; the finally block removes that data file.
            File.Delete(config);
            try
            {
                form = new frmMain();
                form.Show();
                form.Close();
                Assert.Contains($"<menu>{db}</menu>", File.ReadAllText(config));

                // A config naming English and a data file in the temp directory must take effect
                // at start and put that path into the history on close.
                File.WriteAllText(config, $"<Config><DefaultLanguage>English</DefaultLanguage><DatabaseFilePath>{Path.Combine(dir, "a.db")}</DatabaseFilePath></Config>");
                form = new frmMain();
                form.Show();
                Assert.Equal("Open Devices", Control<Button>(form, "btnOpen").Text);
                form.Close();
                Assert.Contains($"<menu>{Path.Combine(dir, "a.db")}</menu>", File.ReadAllText(config));
            }
            finally
            {
                File.Delete(db);
            }
        }

        [Fact]
        public void LanguageFileControlWithoutTextIsSkippedAndOfATwiceNamedOneTheLastCounts()
        {
            string file = Path.Combine(BaseDir, "Language", "Partial.xml");
            // Control a has no Text attribute and keeps its own text A; b is named twice and gets
            // the last text, 2; TextItem m has no Text, so GetDicText returns the default it is
            // given.
            File.WriteAllText(file, "<Language><Form><FormName Name=\"System.Windows.Forms.Form\" Text=\"T\" /><Controls><Control Name=\"a\" /><Control Name=\"b\" Text=\"1\" /><Control Name=\"b\" Text=\"2\" /></Controls>"
                + "<TextList><TextItem Name=\"m\" /><TextItem Name=\"n\" Text=\"x\" /><TextItem Name=\"n\" Text=\"y\" /></TextList></Form></Language>");
            var a = new Button { Name = "a", Text = "A" };
            var b = new Button { Name = "b" };
            var owner = new Form();
            owner.Controls.AddRange(new Control[] { a, b });

            MultiLanguageUtil.SetTextContentForAllControls(owner, "Partial");
            Dictionary<string, string> texts = MultiLanguageUtil.ReadXMLTextList(owner, "Partial");
            // The language file is removed before the asserts, so a failing assert does not leave
            // it behind.
            File.Delete(file);

            Assert.Equal(new[] { "T", "A", "2" }, new[] { owner.Text, a.Text, b.Text });
            Assert.Equal("y", MultiLanguageUtil.GetDicText(texts, "n"));
            Assert.Equal("-", MultiLanguageUtil.GetDicText(texts, "m", "-"));
        }

        [Fact]
        public void AppConfigHelperLoadsInsertsAndWritesTheHistoryInOrder()
        {
            string file = Path.Combine(dir, "config.xml");
            // Inserting B again, then twelve new names, then B once more shows the rules: a
            // repeated entry moves to the front instead of being added twice, and the newest
            // entries come first. The list is also cut to ten, while the language and data file
            // path survive the write.
            File.WriteAllText(file, "<Config><DefaultLanguage>English</DefaultLanguage><DatabaseFilePath>x.db</DatabaseFilePath><MenuHisotryList><menu>A</menu><menu>B</menu><menu>C</menu></MenuHisotryList></Config>");
            var config = new AppConfigHelper { XmlFilePath = file };

            config.LoadConfig();
            Assert.Equal(new[] { "A", "B", "C" }, config.Config.MenuHisotryList);
            config.InsertMenuHistoryList("B");
            for (int i = 0; i < 12; i++) config.InsertMenuHistoryList("N" + i);
            config.InsertMenuHistoryList("B");
            config.WriteConfig();

            var again = new AppConfigHelper { XmlFilePath = file };
            again.LoadConfig();
            Assert.Equal(10, again.Config.MenuHisotryList.Count);
            Assert.Equal(new[] { "B", "N11", "N10" }, again.Config.MenuHisotryList.Take(3));
            Assert.Equal("English", again.Config.DefaultLanguage);
            Assert.Equal("x.db", again.Config.DatabaseFilePath);
        }
    }
}
