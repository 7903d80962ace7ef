/*
 * Exercises the main window's dialogs end to end. Each test starts frmMain on its own data file
 * and clicks the control that opens a modal dialog. A DialogDriver then works inside that dialog,
 * and inside any message box it raises, while the click is still running. What the delegates see
 * is kept in locals and asserted only after the using block ends and the dialog has closed.
 * Results are read back from the database through form.sqlHelper and from the main window's tables
 * and grids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DAS_Main;
using DAS_Models;
using Xunit;
using static DAS.Tests.AppDriver;

namespace DAS.Tests
{
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this folder and the a.db inside it are set
        /// up again for every test.
        /// </summary>
        private readonly string dir = NewTempDir();
        private readonly frmMain form;

        public DialogTests()
        {
            form = Start(Path.Combine(dir, "a.db"));
        }

        public void Dispose()
        {
            if (!form.IsDisposed) form.Close();
            // Pending window messages are run before the folder holding the data file is deleted.
            Pump(50);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WiredDeviceAddedInTheDialogIsStoredAndListedAfterClosing()
        {
            // The delegate acts on the dialog opened by the click below. It closes that dialog
            // itself, so the modal click returns and the using block can end.
            using (new DialogDriver(f =>
            {
                Control<Button>(f, "btnAddNew").PerformClick();
                Control<TextBox>(f, "txtDeviceName").Text = "W1";
                Control<ComboBox>(f, "cboComPort").Text = "/dev/ttyUSB7";
                Control<ComboBox>(f, "cboChannel").SelectedItem = "2";
                var points = Control<CheckedListBox>(f, "chklstPointList");
                // The items are point numbers, so IndexOf(3) finds the entry for point 3; checking
                // it is why the stored point_list is "3".
                points.SetItemChecked(points.Items.IndexOf(3), true);
                Control<Button>(f, "btnSave").PerformClick();
                f.Close();
            }))
            {
                Control<Button>(form, "btnShowManagerWindows").PerformClick();
            }

            var device = form.sqlHelper.GetSingle<ProjectDeviceList>("project_device_list", "*", "device_name='W1'");
            // The baud rate is never set in the dialog, so 9600 is the value saved without input;
            // project_id 1 is the project of the fresh data file.
            Assert.Equal(new object[] { 1, "/dev/ttyUSB7", 9600, 2, "3", 1 },
                new object[] { device.project_id, device.com_port, device.baud_rate, device.channel, device.point_list, device.status });
            // After the dialog closes, the device table holds W1 as its first row, and the
            // readings grid has a point3 column headed 测点3 for the checked point.
            Assert.Equal("W1", Get<System.Data.DataTable>(form, "dtDeviceList").Rows[0]["device_name"]);
            Assert.Equal("测点3", Control<DataGridView>(form, "dgLast").Columns["point3"].HeaderText);
        }

        [Fact]
        public void SetupRefusesABlankStartNumberThenSavesAndTheNextTitlesFollowIt()
        {
            // Filled in by the message-box delegate, so it holds what the database had while the
            // blank-number error was on screen.
            string storedAfterBlank = null;
            // Kept so that the message-box delegate, which only receives the box, can still reach
            // the setup form.
            Form setup = null;
            // The save clicks are posted, so that the driver can answer the message box they open.
            var driver = new DialogDriver(f =>
            {
                setup = f;
                Control<TextBox>(f, "txtSerialNumber").Text = "";
                f.BeginInvoke(new Action(() => Control<Button>(f, "btnSave").PerformClick()));
            }, box =>
            {
                // OK closes the error box. The blank start number must not have reached the
                // project row, which still holds its seeded 001.
                box.DialogResult = DialogResult.OK;
                storedAfterBlank = form.sqlHelper.GetSingle<Project>("project", "*", "id=1").serial_number;
                // The corrected values are posted back onto the setup form, so they are entered
                // after the error box has returned.
                setup.BeginInvoke(new Action(() =>
                {
                    Control<TextBox>(setup, "txtSerialNumber").Text = "0100";
                    Control<TextBox>(setup, "txtAutoIncrement").Text = "5";
                    Control<Button>(setup, "btnSave").PerformClick();
                }));
            });
            using (driver)
            {
                Control<Button>(form, "btnSetup").PerformClick();
            }

            // The second shown dialog is the error box, which reports that the start number may
            // only be digits.
            Assert.Contains("起始序号只能是数字", driver.Shown[1]);
            Assert.Equal("001", storedAfterBlank);
            Project project = form.sqlHelper.GetSingle<Project>("project", "*", "id=1");
            Assert.Equal(new object[] { "0100", 5 }, new object[] { project.serial_number, project.auto_increment });
            // createSerialNumber hands out the start number, then adds the increment and keeps the
            // width: first 0100, then 0100 + 5 = 0105.
            Assert.Equal("0100", Call(form, "createSerialNumber"));
            Assert.Equal("0105", Call(form, "createSerialNumber"));
        }

        [Fact]
        public void QualityReportOfAClickedChartShowsTheFiguresOfItsReadings()
        {
            form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> {
                { "project_id", 1 }, { "device_name", "D1" }, { "com_port", "/dev/ttyNONE" }, { "baud_rate", 9600 },
                { "channel", 1 }, { "point_list", "1" }, { "status", 1 } });
            // Config types 3, 4 and 5 give point 1 a standard value of 10, an upper limit of 12
            // and a lower limit of 8, as the report figures below confirm.
            var limits = new Dictionary<int, string> { { 3, "10" }, { 4, "12" }, { 5, "8" } };
            foreach (var limit in limits)
                form.sqlHelper.Update("project_config", new Dictionary<string, object> { { "point1", limit.Value } }, $"project_id=1 and config_type={limit.Key}");
            // Four readings, each stored with its own value as its title.
            foreach (string reading in new[] { "9", "10", "11", "13" })
                form.sqlHelper.Insert("project_data", new Dictionary<string, object> { { "project_id", 1 }, { "title", reading }, { "point1", reading } });
            form.InitSystem(form.projectId);
            // Single() requires exactly one chart after the reload: the one for D1's point 1.
            Chart chart = Control<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Chart>().Single();

            List<string> figures = null;
            using (new DialogDriver(f =>
            {
                figures = Control<DataGridView>(f, "dgReport").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToList();
                f.Close();
            }))
            {
                // Invokes the chart's protected OnClick as a user click would, which opens the
                // report dialog handled above.
                Call(chart, "OnClick", EventArgs.Empty);
            }

            // Mean is 43/4 = 10.75. The squared deviations sum to 8.75, so sqrt(8.75/3) ≈ 1.7078
            // and sqrt(8.75/4) ≈ 1.479. 9, 10 and 11 lie within 8..12 but 13 does not, giving 3/4
            // = 75%.
            Assert.Equal(new[] { "样本数=25", "最大值=13", "最小值=9", "极差=4", "平均值=10.75", "标准偏差=1.7078", "总体标准偏差=1.479",
                "上限=12", "下限=8", "标准值=10", "合格率=75%" }, figures);
        }

        [Fact]
        public void ClickedPictureIsShownWholeScaledToTheWindow()
        {
            var picture = new Bitmap(64, 32);
            // The image set on the main window's picture box is the one the viewer must show.
            Control<PictureBox>(form, "picBox").Image = picture;
            PictureBox shown = null;
            bool offersOpen = true;
            using (new DialogDriver(f =>
            {
                shown = Control<PictureBox>(f, "picImage");
                offersOpen = Control<Button>(f, "btnOpen").Visible;
                f.Close();
            }))
            {
                // The click handler is called directly with a null sender, so it must not depend
                // on which control raised it.
                Call(form, "picBox_Click", null, EventArgs.Empty);
            }

            // The viewer shows the very same bitmap instance, and its open button stays hidden in
            // this mode.
            Assert.Same(picture, shown.Image);
            Assert.False(offersOpen);
        }
    }
}
