using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DAS.Stubs.Bluetooth;
using DAS_Main;
using DAS_Main.Helper;
using DAS_Main.Models;
using DAS_Models;
using Windows.Devices.Bluetooth;
using Xunit;
using static DAS.Tests.AppDriver;

namespace DAS.Tests
{
    /// <summary>
    /// The Bluetooth side with the stand-in's gauges of stubs/ble-devices.txt (AA:BB:CC:DD:EE:01 and :02).
    /// </summary>
    public class BluetoothTests : IDisposable
    {
        private const string Mac = "AA:BB:CC:DD:EE:01";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory and
        /// database file.
        /// </summary>
        private readonly string dir = NewTempDir();
        private readonly frmMain form;

        public BluetoothTests()
        {
            // Start writes config.xml naming b.db in that directory, then shows the window and
            // pumps events.
            form = Start(Path.Combine(dir, "b.db"));
        }

        public void Dispose()
        {
            // The order matters: timer1 is stopped first so no collection tick runs while the
            // gauges close, and the directory is deleted only after the form has closed and its
            // events have been pumped.
            Get<System.Windows.Forms.Timer>(form, "timer1").Enabled = false;
            form.CloseBleDevice();
            Pump(500);
            form.Close();
            Pump(50);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// These read the private fields on every access, so they always see the current tables;
        /// Gauge uses Single and throws unless exactly one BleCore is held.
        /// </summary>
        private DataTable Last => Get<DataTable>(form, "dtLast");
        private DataTable BleRows => Get<DataTable>(form, "dtBleDeviceList");
        private BleCore Gauge => Get<List<BleCore>>(form, "bleDevHelperList").Single();

        /// <summary>A gauge stored on point 3, taken up as at start.</summary>
        private void StoredGaugeConnects()
        {
            // Stores a gauge for project 1 on point 3, then loads it through InitSystem as at
            // start; the wait fails after the default 10 s if its status never reaches the
            // connected text.
            form.sqlHelper.Insert("ble_device_list", new Dictionary<string, object> {
                { "project_id", 1 }, { "device_name", "G1" }, { "device_mac", Mac }, { "device_id", "" }, { "point_list", "3" }, { "status", 1 } });
            form.InitSystem(1);
            Assert.True(WaitFor(() => BleRows.Rows[0]["is_connected"].ToString() == "已连接"));
        }

        private static void ClickCell(Form owner, string gridName, string column, int row)
        {
            // The clicked cell is left as the only selected one, as a real click would leave it,
            // and the grid's private _CellContentClick handler is then called directly with that
            // column's index.
            var grid = Control<DataGridView>(owner, gridName);
            grid.ClearSelection();
            grid.Rows[row].Cells[column].Selected = true;
            Call(owner, gridName + "_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        [Fact]
        public void ManagerSearchesPairsAndEditsAGaugeWithItsChecks()
        {
            var messages = new List<string>();
            // The only handler receives the manager dialog, which the button click opens after the
            // project row gives points 1 and 3; the whole edit runs inside it, and dlg.Close ends
            // the dialog so the click returns.
            using (var driver = new DialogDriver(dlg =>
            {
                Control<Button>(dlg, "btnSearch").PerformClick();
                Assert.True(WaitFor(() => Get<DataTable>(dlg, "dtSearchList").Rows.Count == 2));
                Assert.Equal("停止搜索", Control<Button>(dlg, "btnSearch").Text);
                int row = Get<DataTable>(dlg, "dtSearchList").Rows.Cast<DataRow>().ToList().FindIndex(r => r["device_mac"].ToString() == Mac);
                ClickCell(dlg, "dgSearchList", "add_device", row);
                Assert.True(WaitFor(() => Get<DataTable>(dlg, "dtDeviceList").Rows.Count == 1));

                ClickCell(dlg, "dgDeviceList", "edit", 0);
                // Point 3 is expected to be absent from the checklist even though the project
                // lists points 1 and 3.
                Assert.DoesNotContain(3, Control<CheckedListBox>(dlg, "chklstPointList").Items.Cast<int>());
                // Two OK answers: the first save (blank name) and the second (name, but no point
                // checked) are each expected to raise one message box, whose texts are kept in
                // order.
                using (var boxes = new DialogDriver(DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
                {
                    Control<TextBox>(dlg, "txtDeviceName").Text = "";
                    Control<Button>(dlg, "btnSave").PerformClick();
                    Control<TextBox>(dlg, "txtDeviceName").Text = "G1";
                    Control<Button>(dlg, "btnSave").PerformClick();
                    messages.AddRange(boxes.Shown);
                }
                // Checking the item at index 1 is expected to store point list "4" in the database
                // and in the BleCore.
                Control<CheckedListBox>(dlg, "chklstPointList").SetItemChecked(1, true);
                Control<CheckBox>(dlg, "chkStatus").Checked = true;
                Control<Button>(dlg, "btnSave").PerformClick();
                dlg.Close();
            }))
            {
                form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> { { "project_id", 1 }, { "point_list", "1,3" }, { "status", 1 } });
                Control<Button>(form, "btnShowBleManagerWindows").PerformClick();
            }

            Assert.Contains("请输入设备编号", messages[0]);
            Assert.Contains("请选择测点", messages[1]);
            var stored = form.sqlHelper.GetSingle<BleDeviceList>("ble_device_list", "*", "id=1");
            Assert.Equal(new[] { "G1", Mac, "4", "1" }, new[] { stored.device_name, stored.device_mac, stored.point_list, stored.status.ToString() });
            Assert.Equal("4", Gauge.PointListStr);
            Assert.True(WaitFor(() => BleRows.Rows.Count == 1 && BleRows.Rows[0]["is_connected"].ToString() == "已连接"));
            Assert.True(Control<Button>(form, "btnCollectionAll").Enabled);
        }

        [Fact]
        public void ManagerRefusesAStoredMacAndDeletesAfterAsking()
        {
            StoredGaugeConnects();
            using (var driver = new DialogDriver(dlg =>
            {
                Control<Button>(dlg, "btnSearch").PerformClick();
                Assert.True(WaitFor(() => Get<List<BluetoothLEDevice>>(dlg, "SearchDeviceList").Count == 2));
                BluetoothLEDevice stored = Get<List<BluetoothLEDevice>>(dlg, "SearchDeviceList").First(d => d.BluetoothAddress.BluetoothAddressToMacString() == Mac);
                using (var boxes = new DialogDriver(DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
                {
                    // Adding the already stored device directly is expected to be refused with one
                    // box; the delete click then asks, and the second OK confirms it.
                    Call(dlg, "DeviceAddNew", stored);
                    Assert.Contains("已经存在设备", boxes.Shown.Single());
                    ClickCell(dlg, "dgDeviceList", "delete", 0);
                    Assert.Contains("确定要删除么", boxes.Shown.Last());
                }
                Assert.Empty(Get<DataTable>(dlg, "dtDeviceList").Rows);
                dlg.Close();
            }))
            {
                Control<Button>(form, "btnShowBleManagerWindows").PerformClick();
            }

            // Deleting is expected to remove the database row, the BleCore and the main window's
            // grid row.
            Assert.Empty(form.sqlHelper.Select("ble_device_list", "*", "").Rows);
            Assert.Empty(Get<List<BleCore>>(form, "bleDevHelperList"));
            Assert.Empty(BleRows.Rows);
        }

        [Fact]
        public void ClickingTheStatusOfADroppedGaugeReconnectsIt()
        {
            StoredGaugeConnects();
            // With auto reconnect off, only the click on the status cell can bring the link back.
            Gauge.IsAutoReconnect = false;

            GaugeSimulator.DropLink(Mac);
            Assert.True(WaitFor(() => BleRows.Rows[0]["is_connected"].ToString() == "已断开"));
            ClickCell(form, "dgBleDeviceList", "is_connected", 0);

            Assert.True(WaitFor(() => BleRows.Rows[0]["is_connected"].ToString() == "已连接"));
        }

        [Fact]
        public void ADroppedGaugeReconnectsByItself()
        {
            StoredGaugeConnects();
            Assert.True(Gauge.IsAutoReconnect);

            GaugeSimulator.DropLink(Mac, 4000);
            Assert.True(WaitFor(() => BleRows.Rows[0]["is_connected"].ToString() == "已断开"));

            // With auto reconnect left on, the link is expected to return by itself within 15 s
            // after the drop.
            Assert.True(WaitFor(() => Gauge.IsConnected && BleRows.Rows[0]["is_connected"].ToString() == "已连接", 15000));
        }

        [Fact]
        public void ContinuousCollectionStopsByItselfAtTheSampleCount()
        {
            StoredGaugeConnects();
            // An interval of 1 and a limit of 3 samples; the start button is expected to be
            // disabled while collecting and enabled again once the limit stops it.
            Control<TextBox>(form, "txtTimer1Interval").Text = "1";
            Control<CheckBox>(form, "chkAutoNoLimit").Checked = false;
            Control<TextBox>(form, "txtAutoLimit").Text = "3";

            Control<Button>(form, "btnAutoStart").PerformClick();
            Assert.True(WaitFor(() => Control<Button>(form, "btnAutoStart").Enabled, 15000));

            // The extra 1.5 s shows that no further rows are added after the stop.
            Pump(1500);
            Assert.Equal("001,002,003", string.Join(",", Last.Rows.Cast<DataRow>().Select(r => r["title"])));
            Assert.True(Last.Rows.Cast<DataRow>().All(r => r["point3"].ToString() != ""));
            Assert.Equal(Last.Rows[2]["point3"].ToString(), BleRows.Rows[0]["now_value"].ToString());
            Assert.False(Get<System.Windows.Forms.Timer>(form, "timer1").Enabled);
        }

        [Fact]
        public void CollectOnePointOrAllGivesOneReadingWithItsUnitAndDigits()
        {
            // without points the combo box has no selection, so there is nothing to collect
            Call(form, "btnCollection_Click", Control<Button>(form, "btnCollection1"), EventArgs.Empty);
            // No point is selected, so no save point is recorded.
            Assert.Equal("", Get<string>(form, "savePoint"));

            StoredGaugeConnects();
            Control<ComboBox>(form, "cboPoint2").SelectedItem = 3;

            Control<Button>(form, "btnCollection2").PerformClick();
            Assert.True(WaitFor(() => Last.Rows.Count == 1));
            Control<Button>(form, "btnCollectionAll").PerformClick();
            Assert.True(WaitFor(() => Last.Rows.Count == 2));

            // dtConfig row 0 is expected to hold the point number and row 1 the unit, for each
            // point column.
            DataTable config = Get<DataTable>(form, "dtConfig");
            Assert.Equal("3", config.Rows[0]["point3"].ToString());
            Assert.Equal("mm", config.Rows[1]["point3"].ToString());
            // The reading is expected to keep 1 to 3 decimal digits.
            Assert.InRange(Last.Rows[1]["point3"].ToString().Split('.').Last().Length, 1, 3);
        }

        [Fact]
        public void SyncAsksStoresAndFillsTheNextEmptyCellWithRecordedReadings()
        {
            StoredGaugeConnects();
            // The Yes answer accepts the question box, which is expected to mention power use.
            using (var boxes = new DialogDriver(DialogDriver.Answer(DialogResult.Yes)))
            {
                ClickCell(form, "dgBleDeviceList", "op_sync_status", 0);
                Assert.Contains("功耗", boxes.Shown.Single());
            }
            Assert.Equal(1, form.sqlHelper.GetSingle<BleDeviceList>("ble_device_list", "*", "id=1").sync_status);
            Assert.True(Gauge.IsSync);

            // With sync on, recorded readings are expected to add two rows within 12 s.
            Assert.True(WaitFor(() => Last.Rows.Count == 2, 12000));

            // This second click has no DialogDriver, so it is expected to switch sync off without
            // any modal box.
            ClickCell(form, "dgBleDeviceList", "op_sync_status", 0);
            Assert.Equal(0, form.sqlHelper.GetSingle<BleDeviceList>("ble_device_list", "*", "id=1").sync_status);
            Assert.False(Gauge.IsSync);
        }

        [Fact]
        public void RecordedReadingFillsTheEmptyCellFoundFromTheBottomThenAppends()
        {
            form.sqlHelper.Insert("ble_device_list", new Dictionary<string, object> { { "project_id", 1 }, { "device_mac", "AA:BB:CC:DD:EE:09" }, { "point_list", "3,4" }, { "status", 1 } });
            form.InitSystem(1);
            // Row 001 has point3 set to "1" and point4 empty; resetSerialNumber runs after the row
            // is added by hand.
            Last.Rows.Add(null, "001", "1", "", "");
            Call(form, "resetSerialNumber");
            // The gauge is never connected; only its point list "3,4" decides which columns a
            // reading can fill.
            var gauge = new BleCore { PointListStr = "3,4" };

            foreach (decimal v in new[] { 5m, 6m, 7m })
            {
                Call(form, "bleWriteLastValue", gauge, new TermaValue { Val = v, Saved = 1 });
            }

            // Traced: 5 fills the empty point4 of 001; 6 finds no empty cell and appends row 002
            // with point3 6; 7 fills 002's empty point4.
            Assert.Equal(new[] { "001|1|5", "002|6|7" }, Last.Rows.Cast<DataRow>().Select(r => $"{r["title"]}|{r["point3"]}|{r["point4"]}"));
            Assert.Equal(3, gauge.AutoCollectionNum);
        }
    }

    public class BluetoothRuleTests
    {
        [Fact]
        public void ParseValueReadsLiveAndRecordedReadingsAndRefusesOthers()
        {
            var core = new BleCore();
            var logs = new List<string>();
            core.Log += (type, msg) => logs.Add(msg);

            // The same first four bytes are expected to give a live reading for a last byte of 2
            // and a recorded one (Saved 1, in inches, 2 digits) for 244.
            TermaValue live = core.ParseValue(new byte[] { 0x41, 0x20, 0x3D, 0x71, 2 });
            TermaValue recorded = core.ParseValue(new byte[] { 0x41, 0x20, 0x3D, 0x71, 244 });

            Assert.Equal(new object[] { 10.015m, "mm", 3, 0 }, new object[] { live.Val, live.Unit, live.Digit, live.Saved });
            Assert.Equal(new object[] { 10.02m, "in", 2, 1 }, new object[] { recorded.Val, recorded.Unit, recorded.Digit, recorded.Saved });
            // A three-byte input and a last byte of 9 are both refused with null; two log messages
            // are expected across all four calls.
            Assert.Null(core.ParseValue(new byte[] { 0x41, 0x20, 2 }));
            Assert.Null(core.ParseValue(new byte[] { 0x41, 0x20, 0x3D, 0x71, 9 }));
            Assert.Equal(2, logs.Count);
        }

        [Fact]
        public void MacAndAddressConvertBothWays()
        {
            // Each MAC pair is one byte, the first pair the highest, and leading zeros are kept as
            // two uppercase digits per pair.
            Assert.Equal(0xAABBCCDDEE01UL, "AA:BB:CC:DD:EE:01".MacStringToBluetoothAddress());
            Assert.Equal("00:1A:2B:3C:4D:5E", 0x001A2B3C4D5EUL.BluetoothAddressToMacString());
        }
    }
}
