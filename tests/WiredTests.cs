/*
 * Tests the wired collection path. Collector replies are built as byte frames, appended to a
 * DeviceHelper's receive list and passed to the main window's private receive handler. The tests
 * then check the device list, the row table dtLast, the statistics table dtConfig and the stored
 * project_config rows. The constructor sets two devices on one port with limits 9.5 to 10.5 and
 * joins dev to the form as an opened port would. The field savePoint chooses which points the next
 * reply saves, and a handled reply clears it. DeviceProtocolTests checks framing, decoding, units,
 * CRC and hex conversion on a bare DeviceHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DAS_Main;
using DAS_Main.Common;
using DAS_Main.Helper;
using DAS_Models;
using Xunit;
using static DAS.Tests.AppDriver;

namespace DAS.Tests
{
    /// <summary>
    /// The wired path from the bytes a collector sent, as they sit in a DeviceHelper's receive list.
    /// </summary>
    public class WiredTests : IDisposable
    {
        /// <summary>
        /// Both devices share this port, so one reply carries the records of both channels.
        /// </summary>
        private const string Port = "/dev/ttyDAS0";
        private readonly string dir = NewTempDir();
        private readonly frmMain form;
        private readonly DeviceHelper dev = new DeviceHelper { PortName = Port };

        public WiredTests()
        {
            form = Start(Path.Combine(dir, "w.db"));
            // Channel n is stored with point_list n, so channel 1 feeds point1 and channel 2 feeds
            // point2.
            foreach (int channel in new[] { 1, 2 })
            {
                form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> {
                    { "project_id", 1 }, { "device_name", "D" + channel }, { "com_port", Port }, { "baud_rate", 9600 },
                    { "channel", channel }, { "point_list", channel.ToString() }, { "status", 1 } });
            }
            // config_type 4 and 5 are the upper and lower limits; they make 10.5 and 9.5 the
            // bounds that the status, colour and alert checks use.
            form.sqlHelper.ExecuteNonQuery("UPDATE project_config SET point1='10.5', point2='10.5' WHERE config_type=4");
            form.sqlHelper.ExecuteNonQuery("UPDATE project_config SET point1='9.5', point2='9.5' WHERE config_type=5");
            form.InitSystem(1);
            // as OpenDevice joins an opened port
            dev.ReceiveDataTimerEvent += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "DataReceivedTimerHandler");
            Get<List<DeviceHelper>>(form, "devList").Add(dev);
            // devSendCmd and devWaitTime are keyed by port name; a handled reply resets the
            // command to an empty string, as the first test checks.
            Get<Dictionary<string, string>>(form, "devSendCmd")[Port] = "01030000000645C8";
            Get<Dictionary<string, int>>(form, "devWaitTime")[Port] = 3;
        }

        public void Dispose()
        {
            Get<List<DeviceHelper>>(form, "devList").Clear();
            form.Close();
            Pump(50);
            Directory.Delete(dir, true);
        }

        /// <summary>A collector reply: 01 03 n, then per channel a big-endian float, the channel, the unit byte; then the CRC.</summary>
        public static byte[] Reply(params (int channel, float value, byte unit)[] records)
        {
            // The third byte counts data bytes, six per record; for example, one record gives n =
            // 6 and an eleven-byte frame once the two CRC bytes are added.
            var frame = new List<byte> { 1, 3, (byte)(records.Length * 6) };
            foreach (var r in records)
            {
                // GetBytes yields machine byte order; reversing it gives big-endian on a
                // little-endian machine, so 1.0f becomes 3F 80 00 00.
                frame.AddRange(Enumerable.Reverse(BitConverter.GetBytes(r.value)));
                frame.Add((byte)r.channel);
                frame.Add(r.unit);
            }
            // The CRC covers the header and all records and is appended high byte first.
            uint crc = CommonHelper.CalcCRC16(frame.ToArray());
            frame.Add((byte)(crc >> 8));
            frame.Add((byte)crc);
            return frame.ToArray();
        }

        private void Receive(params (int channel, float value, byte unit)[] records)
        {
            // Receive skips the timer and calls the handler at once, so the asserts can follow
            // directly.
            dev.receiveDataList.AddRange(Reply(records));
            Call(form, "DataReceivedTimerHandler", dev, EventArgs.Empty);
        }

        private DataTable Last => Get<DataTable>(form, "dtLast");
        private DataTable Config => Get<DataTable>(form, "dtConfig");
        private string Titles => string.Join(",", Last.Rows.Cast<DataRow>().Select(r => r["title"]));

        [Fact]
        public void ReplyInTheReceiveListBecomesNowValueUnitAndARowWithStatistics()
        {
            // Here the handler runs from dev's own timer rather than from Receive, so the test
            // waits for the row to appear.
            Set(form, "savePoint", "all");
            dev.receiveDataList.AddRange(Reply((1, 10.0f, 2), (2, 9.85f, 2)));
            dev.StartTimer(70, 70);

            Assert.True(WaitFor(() => Last.Rows.Count == 1));
            DataTable devices = Get<DataTable>(form, "dtDeviceList");
            Assert.Equal("10", devices.Rows[0]["now_value"]);
            Assert.Equal("9.85", devices.Rows[1]["now_value"]);
            // Unit byte 2 yields three digits and the unit mm, shown in settings rows 0 and 1.
            Assert.Equal("3", Config.Rows[0]["point1"].ToString());
            Assert.Equal("mm", Config.Rows[1]["point2"]);
            // The row is numbered 001, holds both values, and is OK because both lie within 9.5 to
            // 10.5.
            Assert.Equal(new object[] { "001", "10", "9.85", "OK" }, Last.Rows[0].ItemArray.Skip(1));
            Assert.Equal("", Get<Dictionary<string, string>>(form, "devSendCmd")[Port]);
            Assert.Equal("", Get<string>(form, "savePoint"));
            var stored = form.sqlHelper.GetSingle<ProjectConfig>("project_config", "*", "config_type=9");
            // config_type 9 is the average, which with a single row equals point2's only value.
            Assert.Equal("9.85", stored.point2);
        }

        [Fact]
        public void WithoutASaveTargetOnlyTheNowValueChangesAndAnEchoIsDropped()
        {
            // Without savePoint, the reply updates now_value only and adds no row.
            Receive((1, 10.0f, 2), (2, 10.1f, 2));
            Assert.Empty(Last.Rows);
            Assert.Equal("10.1", Get<DataTable>(form, "dtDeviceList").Rows[1]["now_value"]);

            Set(form, "savePoint", "point2");
            // This frame is fed while savePoint names point2. It adds no row and leaves the target
            // in place, because the next reply still saves point2 alone and leaves point1 empty.
            dev.receiveDataList.AddRange(CommonHelper.StringToByteArray("00030020000305D0"));
            Call(form, "DataReceivedTimerHandler", dev, EventArgs.Empty);
            Assert.Empty(Last.Rows);

            Receive((1, 10.2f, 2), (2, 10.3f, 2));
            Assert.Equal(new object[] { "001", DBNull.Value, "10.3" }, Last.Rows[0].ItemArray.Skip(1).Take(3));
        }

        [Fact]
        public void OneShotReadingsOfTwoDevicesOnThePortKeepTheirOwnCells()
        {
            // Unit byte 242 marks a recorded reading (status 1), which adds a row even without
            // savePoint. The first reply carries only channel 2, so its row has no point1, and the
            // second reply makes a new row rather than filling that gap.
            Receive((2, 10f, 242));
            Receive((1, 9.9f, 242), (2, 10.1f, 242));

            Assert.Equal(new[] { "|10", "9.9|10.1" }, Last.Rows.Cast<DataRow>().Select(r => $"{r["point1"]}|{r["point2"]}"));
        }

        [Fact]
        public void ADeviceWithoutPointsOnThePortAddsNoColumnAndStopsNoReading()
        {
            // D3 has no points; its channel 3 record in the reply must add no column and must not
            // keep the row from being saved.
            form.sqlHelper.Insert("project_device_list", new Dictionary<string, object> {
                { "project_id", 1 }, { "device_name", "D3" }, { "com_port", Port }, { "channel", 3 }, { "point_list", "" }, { "status", 1 } });
            form.InitSystem(1);
            Set(form, "savePoint", "all");

            Receive((1, 10f, 2), (2, 10.1f, 2), (3, 10.2f, 2));

            Assert.Equal(new[] { "id", "title", "point1", "point2", "status" }, Last.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "001", "10", "10.1" }, Last.Rows[0].ItemArray.Skip(1).Take(3));
        }

        [Fact]
        public void OpeningAPortThatDoesNotExistShowsTheMessageAndLeavesCollectionOff()
        {
            Get<List<DeviceHelper>>(form, "devList").Clear();
            // The DialogDriver answers the message box with OK and keeps the texts shown.
            using (var dialogs = new DialogDriver(DialogDriver.Answer(DialogResult.OK)))
            {
                // Opening fails on the port, so the form must show one error message, leave only
                // btnOpen enabled and keep the polling timer off.
                Control<Button>(form, "btnOpen").PerformClick();
                Assert.Contains("打开串口时出错", dialogs.Shown.Single());
            }
            Assert.Empty(Get<List<DeviceHelper>>(form, "devList"));
            Assert.True(Control<Button>(form, "btnOpen").Enabled);
            Assert.False(Control<Button>(form, "btnAutoStart").Enabled);
            Assert.False(Control<Button>(form, "btnCollectionAll").Enabled);
            Assert.False(Get<System.Windows.Forms.Timer>(form, "timerDeviceNowData").Enabled);
        }

        [Fact]
        public void TitlesFollowTheStartNumberWidthAndRepeatCount()
        {
            // Start number 0098 with repeat count 2 gives two titles per number and keeps the
            // four-digit width: 0098-1, 0098-2, 0099-1, 0099-2, 0100-1.
            form.sqlHelper.ExecuteNonQuery("UPDATE project SET serial_number='0098', repeat_count=2");
            form.InitSystem(1);
            for (int i = 0; i < 5; i++)
            {
                Set(form, "savePoint", "all");
                Receive((1, 10f, 2), (2, 10f, 2));
            }
            Assert.Equal("0098-1,0098-2,0099-1,0099-2,0100-1", Titles);

            // After resetSerialNumber, numbering continues from the rows already listed, so the
            // sixth reading is 0100-2.
            Call(form, "resetSerialNumber");
            Set(form, "savePoint", "all");
            Receive((1, 10f, 2), (2, 10f, 2));
            Assert.EndsWith(",0100-1,0100-2", Titles);
        }

        [Fact]
        public void StatisticsOverRowsMarkTheOneOutOfLimitsAndAreStored()
        {
            // Point1 gets 10.0, 10.2 and 10.8 against limits of 9.5 to 10.5.
            foreach (float v in new[] { 10.0f, 10.2f, 10.8f })
            {
                Set(form, "savePoint", "all");
                Receive((1, v, 2), (2, 10.0f, 2));
            }

            Func<int, object> row = r => Config.Rows[r]["point1"].ToString();
            // Rows 6 to 11 give max 10.8, min 10 and band 0.8 (max minus min), then mean 10.333.
            // The sample standard deviation is 0.416: squared deviations sum to about 0.347,
            // divided by n−1 = 2 and rooted. Two of three readings lie within limits, giving
            // 66.67%.
            Assert.Equal(new object[] { "10.8", "10", "0.8", "10.333", "0.416", "66.67%" }, new[] { 6, 7, 8, 9, 10, 11 }.Select(row));
            // Rows 12 to 14 count samples, passes and the pass rate over whole rows: 3, 2 and
            // 66.67%.
            Assert.Equal("3", Config.Rows[12][3].ToString());
            Assert.Equal("2", Config.Rows[13][3].ToString());
            Assert.Equal("66.67%", Config.Rows[14][3].ToString());
            Assert.Equal(new[] { "OK", "OK", "NG" }, Last.Rows.Cast<DataRow>().Select(r => r["status"].ToString()));
            var grid = Control<DataGridView>(form, "dgLast");
            // Only the out-of-limit cell, 10.8 above 10.5, is painted red.
            Assert.Equal(Color.Red, grid.Rows[2].Cells["point1"].Style.BackColor);
            Assert.Equal(Color.White, grid.Rows[1].Cells["point1"].Style.BackColor);
            var stored = form.sqlHelper.GetSingle<ProjectConfig>("project_config", "*", "config_type=14");
            Assert.Equal("66.67%", stored.point1);
        }

        [Fact]
        public void DeletingRowsAndClearingRecomputeAndStoreStatisticsAndNumbering()
        {
            foreach (float v in new[] { 10.0f, 10.2f, 10.8f })
            {
                Set(form, "savePoint", "all");
                Receive((1, v, 2), (2, 10.0f, 2));
            }
            var grid = Control<DataGridView>(form, "dgLast");
            grid.ClearSelection();
            // Deleting the 10.8 row triggers a full recompute. Max falls to 10.2, the stored pass
            // rate becomes 100%, the titles are renumbered, and the next reading gets 003.
            grid.Rows[2].Selected = true;

            Control<Button>(form, "btnListRowDelete").PerformClick();

            Assert.Equal("001,002", Titles);
            Assert.Equal("10.2", Config.Rows[6]["point1"].ToString());
            Assert.Equal("100%", form.sqlHelper.GetSingle<ProjectConfig>("project_config", "*", "config_type=14").point1);
            Set(form, "savePoint", "all");
            Receive((1, 10f, 2), (2, 10f, 2));
            Assert.Equal("001,002,003", Titles);

            // Clearing empties the rows and the statistics, both in the table and in the file, and
            // numbering restarts at 001.
            Control<Button>(form, "btnClearData").PerformClick();

            Assert.Empty(Last.Rows);
            Assert.Equal("", Config.Rows[6]["point1"].ToString());
            Assert.Equal("", form.sqlHelper.GetSingle<ProjectConfig>("project_config", "*", "config_type=6").point1);
            Set(form, "savePoint", "all");
            Receive((1, 10f, 2), (2, 10f, 2));
            Assert.Equal("001", Titles);
        }

        [Fact]
        public void MonitorTurnsTheAlertRedWithSoundAndGreenAgain()
        {
            // Readings of 11.0 and 9.0 lie outside 9.5 to 10.5, which turns the alert red and
            // keeps a player; 10.0 turns it green and drops the player, as unchecking chkAlert
            // does.
            Control<CheckBox>(form, "chkMonitor").Checked = true;
            Control<CheckBox>(form, "chkAlert").Checked = true;
            var alert = Control<Label>(form, "lblAlert");

            Receive((1, 11.0f, 2), (2, 11.0f, 2));
            Assert.Equal(Color.Red, alert.BackColor);
            Assert.NotNull(Get<frmPlayer>(form, "frmPlayerCache"));

            Receive((1, 10.0f, 2), (2, 10.0f, 2));
            Assert.Equal(Color.Green, alert.BackColor);
            Assert.Null(Get<frmPlayer>(form, "frmPlayerCache"));

            Receive((1, 9.0f, 2), (2, 9.0f, 2));
            Assert.NotNull(Get<frmPlayer>(form, "frmPlayerCache"));
            Control<CheckBox>(form, "chkAlert").Checked = false;
            Assert.Null(Get<frmPlayer>(form, "frmPlayerCache"));
        }
    }

    public class DeviceProtocolTests
    {
        private readonly DeviceHelper dev = new DeviceHelper();

        [Fact]
        public void GetCmdListSplitsTwoFramesAndKeepsOneCutShort()
        {
            byte[] a = WiredTests.Reply((1, 1f, 2));
            byte[] b = WiredTests.Reply((2, 2f, 2));
            // The third frame announces 12 data bytes (0x0C), but only two follow.
            byte[] buffer = a.Concat(b).Concat(new byte[] { 1, 3, 12, 0x3F, 0x80 }).ToArray();

            // Each whole frame comes back as its hex text without spaces, and the short tail is
            // kept as a third entry rather than dropped.
            List<string> cmds = dev.GetCmdList(buffer);

            Assert.Equal(new[] { CommonHelper.byteToHexStr(a, false), CommonHelper.byteToHexStr(b, false), "01030C3F80" }, cmds);
        }

        [Fact]
        public void ExplainDataToModelRoundsToTheUnitDigitsAndFlagsMissingOrUnknownChannels()
        {
            // Unit 1 rounds to two digits, so 1.0150001 gives 1.02, while unit 7 means inches and
            // keeps 3.14159. Unit 0x99 is unknown, so point 3 reads 0 with its error flag set.
            // Channel 8, absent from the reply, is flagged too.
            var data = dev.ExplainDataToModel(WiredTests.Reply((1, 1.0150001f, 1), (2, 3.14159f, 7), (3, 5f, 0x99)));

            Assert.Equal(1.02m, data.Point1);
            Assert.Equal(0, data.Point1_Err);
            Assert.Equal(3.14159m, data.Point2);
            Assert.Equal("in", data.Point2_Type.Unit);
            Assert.Equal(0m, data.Point3);
            Assert.Equal(1, data.Point3_Err);
            Assert.Equal(1, data.Point8_Err);
            Assert.Null(dev.ExplainDataToModel(null));
            // A frame whose record lacks its unit byte and CRC also flags point 1.
            Assert.Equal(1, dev.ExplainDataToModel(new byte[] { 1, 3, 6, 0x3F, 0x80, 0, 0, 1 }).Point1_Err);
        }

        [Fact]
        public void ExplainDataDescribesAChannelAndSkipsARecordOfSixFF()
        {
            // Channel 255 must not appear in the text, because the record of six FF bytes is
            // skipped.
            string text = dev.ExplainData(CommonHelper.StringToByteArray("01030C3F81EB8501F2FFFFFFFFFFFF0000"));

            Assert.Contains("通道：1", text);
            Assert.Contains("记录", text);
            Assert.DoesNotContain("通道：255", text);
        }

        [Fact]
        public void GetUnitBitKnowsLiveAndRecordedBytesOnly()
        {
            // Unit byte 2 is a live reading (status 0) and 242 a recorded one (status 1, three
            // digits); 9 and 239 give null.
            Assert.Equal(0, dev.GetUnitBit(2).Status);
            Assert.Equal(1, dev.GetUnitBit(242).Status);
            Assert.Equal(3, dev.GetUnitBit(242).Digit);
            Assert.Null(dev.GetUnitBit(9));
            Assert.Null(dev.GetUnitBit(239));
        }

        [Fact]
        public void CrcOfThePollingRequestIsTheOneTheCollectorExpects()
        {
            // timerDeviceNowData_Tick for channels 1..8 of device 01: 01 03 0000 0018, CRC bytes 45 C0
            Assert.Equal("45C0", CommonHelper.CalcCRC16(CommonHelper.StringToByteArray("010300000018")).ToString("X").PadLeft(4, '0'));
        }

        [Fact]
        public void HexTextAndBytesConvertBothWays()
        {
            // Bytes are written as upper-case hex pairs, separated by spaces by default and joined
            // when the second argument is false, and null gives an empty string. Parsing accepts
            // either case and throws on an odd number of digits.
            Assert.Equal("1A 2C 0F", CommonHelper.byteToHexStr(new byte[] { 0x1A, 0x2C, 0x0F }));
            Assert.Equal("1A2C", CommonHelper.byteToHexStr(new byte[] { 0x1A, 0x2C }, false));
            Assert.Equal("", CommonHelper.byteToHexStr(null));
            Assert.Equal(new byte[] { 0x1A, 0x2C }, CommonHelper.StringToByteArray("1a2C"));
            Assert.ThrowsAny<Exception>(() => CommonHelper.StringToByteArray("1A2"));
        }
    }
}
