/*
 * Sends hex command strings to a measuring instrument through the inherited WriteData and ReadData
 * calls, and decodes its replies. A reply frame starts with bytes 0x01 and 0x03 and then a byte
 * count, followed by 6-byte channel records: a big-endian float, a channel number, and a
 * unit/precision code. ExplainDataToModel writes these records into the matching Point properties
 * of CollectionData by reflection, and ExplainData turns the same records into readable text.
 * GetCmdList splits a raw buffer into hex strings, one per frame. A thread timer starts stopped,
 * and once StartTimer arms it, it raises ReceiveDataTimerEvent.
 */
using DAS_Main.Helper;
using DAS_Main.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace DAS_Main.Common
{
    public class DeviceHelper : SerialCommunicationHelper
    {
        /// <summary>
        /// Raised from the timer callback, which runs on a thread-pool thread rather than the
        /// caller's thread, so handlers must not assume UI or caller context.
        /// </summary>
        public event EventHandler ReceiveDataTimerEvent;
        /// <summary>
        /// 仪表编号
        /// </summary>
        public string deviceNo = "";
        /// <summary>
        /// 仪表Id
        /// </summary>
        public int deviceId = 0;
        /// <summary>
        /// 采集设备最小通道
        /// </summary>
        public int minChannel = 0;
        /// <summary>
        /// 采集设备最大通道
        /// </summary>
        public int maxChannel = 0;
        /// <summary>
        /// 自动采集的次数
        /// </summary>
        public int AutoCollectionNum = 0;
        /// <summary>
        /// 记录接收到的数据
        /// </summary>
        public List<byte> receiveDataList = new List<byte>();

        private Timer receiveDataTimer = null;

        public DeviceHelper()
        {
            // Infinite due time and period create the timer disarmed; nothing fires until
            // StartTimer is called.
            receiveDataTimer = new Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        public string GetDeviceNo()
        {
            // A null or empty deviceNo falls back to "01".
            return !string.IsNullOrEmpty(this.deviceNo) ? this.deviceNo : "01";
        }

        private void TimerCallback(object state)
        {
            ReceiveDataTimerEvent?.Invoke(this, EventArgs.Empty);
        }

        public void StartTimer(int dueTime, int period)
        {
            // Both values are milliseconds; Timeout.Infinite as period gives a single shot, and
            // Timeout.Infinite as dueTime stops the timer again.
            receiveDataTimer.Change(dueTime, period);
        }

        public float ByteArraysToSingle(byte[] cBytes, int index)
        {
            // The four bytes are copied in reverse, so a big-endian float on the wire reads
            // correctly through BitConverter on a little-endian host; bytes A B C D at index
            // become D C B A.
            byte[] temp = new byte[4];
            temp[0] = cBytes[(index + 3)];
            temp[1] = cBytes[(index + 2)];
            temp[2] = cBytes[(index + 1)];
            temp[3] = cBytes[(index)];
            return BitConverter.ToSingle(temp, 0);
        }

        /// <summary>
        /// 截取指令
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public List<string> GetCmdList(byte[] buffer)
        {
            List<string> listStr = new List<string>();
            for (int i = 0; i < buffer.Length; i++)
            {
                int start = i;
                int end = i;
                // A frame is recognised only where 0x01 is followed by 0x03 and a count byte still
                // lies inside the buffer.
                if (i + 2 < buffer.Length && buffer[i] == 1 && buffer[i + 1] == 3)
                {
                    byte n = buffer[i + 2];//帧内数据域字节数，不包括CRC校验
                    // The frame spans address, function and count bytes, n data bytes and 2 CRC
                    // bytes. For example, start 10 and n 4 give end 18 and a 9-byte frame, and the
                    // loop's i++ resumes scanning at 19.
                    i = end = (start + 2 + n + 2);//计算这一个指令的结尾
                    if (end > start)
                    {
                        //获取指令
                        List<byte> listByte = new List<byte>();
                        // Copying stops at end inclusive or at the buffer's end, so a frame cut
                        // short by the buffer is still added, just shorter.
                        for (int k = start; k < buffer.Length; k++)
                        {
                            if (k > end)
                            {
                                break;
                            }
                            listByte.Add(buffer[k]);
                        }
                        byte[] bytes = listByte.ToArray();
                        //记录指令
                        string frame = CommonHelper.byteToHexStr(bytes, true).Replace(" ", "").Trim();
                        listStr.Add(frame);
                    }
                }
            }

            return listStr;
        }

        /// <summary>
        /// 获取单位和精度
        /// </summary>
        /// <param name="byteValue"></param>
        /// <returns></returns>
        public UnitDigitStatus GetUnitBit(byte byteValue)
        {
            // Codes 0 to 8 carry Status 0 and the same codes with 0xF0 added (240 to 248) carry
            // Status 1; for example 0xF2 gives mm, 3 digits, Status 1.
            List<UnitDigitStatus> list = new List<UnitDigitStatus>();
            list.Add(new UnitDigitStatus() { KeyValue = 0, Unit = "mm", Digit = 1, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 1, Unit = "mm", Digit = 2, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 2, Unit = "mm", Digit = 3, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 3, Unit = "mm", Digit = 4, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 4, Unit = "in", Digit = 2, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 5, Unit = "in", Digit = 3, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 6, Unit = "in", Digit = 4, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 7, Unit = "in", Digit = 5, Status = 0 });
            list.Add(new UnitDigitStatus() { KeyValue = 8, Unit = "in", Digit = 6, Status = 0 });

            list.Add(new UnitDigitStatus() { KeyValue = 240, Unit = "mm", Digit = 1, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 241, Unit = "mm", Digit = 2, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 242, Unit = "mm", Digit = 3, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 243, Unit = "mm", Digit = 4, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 244, Unit = "in", Digit = 2, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 245, Unit = "in", Digit = 3, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 246, Unit = "in", Digit = 4, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 247, Unit = "in", Digit = 5, Status = 1 });
            list.Add(new UnitDigitStatus() { KeyValue = 248, Unit = "in", Digit = 6, Status = 1 });

            // The first entry whose KeyValue equals the byte is returned; any other code yields
            // null, which both parsers treat as a bad reading.
            foreach (var item in list)
            {
                if (item.KeyValue == byteValue)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        public void Write(string hexStr)
        {
            var sendStr = hexStr.Replace(" ", "").Trim();
            // A string that is empty once spaces are removed sends nothing.
            if (string.IsNullOrEmpty(sendStr))
            {
                return;
            }

            byte[] byteArray = CommonHelper.StringToByteArray(sendStr);
            WriteData(byteArray);
        }

        /// <summary>
        /// 读取到的数据
        /// </summary>
        /// <returns></returns>
        public string ReadToString()
        {
            byte[] input = ReadData();
            string hexStr = CommonHelper.byteToHexStr(input, true);
            return hexStr;
        }

        /// <summary>
        /// 发送16进制指令
        /// </summary>
        /// <param name="cmdStr"></param>
        public void SendCmd(string cmdStr)
        {
            Write(cmdStr);
        }

        /// <summary>
        /// 发送指令返回设备数据
        /// </summary>
        /// <param name="cmdStr">指令</param>
        /// <returns></returns>
        public CollectionData GetData(string cmdStr)
        {
            Write(cmdStr);
            // The reply is read once after a fixed 300 ms wait, and only what ReadData returns at
            // that point is parsed.
            System.Threading.Thread.Sleep(300);
            byte[] input = ReadData();
            return ExplainDataToModel(input);
        }

        /// <summary>
        /// 测试
        /// </summary>
        /// <returns></returns>
        public CollectionData GetDataTest()
        {
            // Runs a fixed reply frame through the same parser without using the port.
            byte[] input = CommonHelper.StringToByteArray("0103303F81EB8501F2FFFFFFFF02FFFFFFFFFF03FFFFFFFFFF04FFFFFFFFFF05FFFFFFFFFF06FFFFFFFFFF07FFFFFFFFFF08FF8C3E");

            return ExplainDataToModel(input);
        }

        /// <summary>
        /// 解析数据为字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public string ExplainData(byte[] byteArray)
        {
            CollectionData data = new CollectionData();
            StringBuilder sb = new StringBuilder();
            // This uses the same 6-byte record layout as ExplainDataToModel, but without the
            // length guard. A channel byte with no PointN property, as in a record of six 0xFF
            // bytes, is skipped, so the 异常 branch below is not reached for such a record, as in
            // ExplainDataToModel; a short frame throws here.
            for (int i = 3; i < byteArray.Length - 2; i += 6)
            {
                // The fifth byte of each record names its channel and selects the PointN property.
                int channel = byteArray[i + 4];
                int index = channel;
                if (data.GetType().GetProperty("Point" + index.ToString()) == null) continue;
                sb.Append(" 通道：" + channel.ToString() + ", ");

                if (byteArray[i] == 0xFF && byteArray[i + 1] == 0xFF && byteArray[i + 2] == 0xFF
                    && byteArray[i + 3] == 0xFF && byteArray[i + 4] == 0xFF && byteArray[i + 5] == 0xFF)
                {
                    sb.Append(" 异常！");
                    data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, decimal.Zero);
                    data.GetType().GetProperty("Point" + index.ToString() + "_Err").SetValue(data, 1);
                }
                else
                {
                    var unit_digit = GetUnitBit(byteArray[i + 5]);
                    if (unit_digit != null)
                    {
                        // Here the float is rounded as a double before conversion, while the text
                        // below prints the unrounded float.
                        decimal value = Convert.ToDecimal(Math.Round(ByteArraysToSingle(byteArray, i), unit_digit.Digit));
                        data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, value);

                        sb.AppendFormat("数据：{0} {1} ", ByteArraysToSingle(byteArray, i), unit_digit.Unit);
                        // Status 1 prints as 记录, and any other status prints as 无要求.
                        sb.AppendFormat("状态 = {0} \r\n", unit_digit.Status == 1 ? "记录" : "无要求");
                    }
                    else
                    {
                        sb.Append("数据：异常！\r\n");
                        data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, decimal.Zero);
                        data.GetType().GetProperty("Point" + index.ToString() + "_Err").SetValue(data, 1);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 解析数据为模型
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public CollectionData ExplainDataToModel(byte[] byteArray)
        {
            // A null read gives a null result rather than an all-error model.
            if (byteArray == null) return null;
            CollectionData data = new CollectionData();
            // Every point starts at zero with its error flag set; only a record that decodes
            // cleanly clears a flag, so channels absent from the reply stay marked as errors.
            data.Point1 = 0;
            data.Point2 = 0;
            data.Point3 = 0;
            data.Point4 = 0;
            data.Point5 = 0;
            data.Point6 = 0;
            data.Point7 = 0;
            data.Point8 = 0;
            data.Point1_Err = 1;
            data.Point2_Err = 1;
            data.Point3_Err = 1;
            data.Point4_Err = 1;
            data.Point5_Err = 1;
            data.Point6_Err = 1;
            data.Point7_Err = 1;
            data.Point8_Err = 1;
            // Any exception, such as an index past the end of a short frame, ends parsing early,
            // and the partly filled model is still returned.
            try
            {
                // Records start after the 3 header bytes, and the bound keeps the 2 trailing CRC
                // bytes out; a 53-byte frame gives i = 3, 9, …, 45, which is eight records.
                for (int i = 3; i < byteArray.Length - 2; i += 6)
                {
                    int channel = byteArray[i + 4];
                    int index = channel;
                    var prop = data.GetType().GetProperty("Point" + index.ToString());
                    // A channel number with no matching PointN property on CollectionData is
                    // ignored, leaving its defaults untouched.
                    if (prop == null) continue;
                    if (byteArray[i] == 0xFF && byteArray[i + 1] == 0xFF && byteArray[i + 2] == 0xFF
                   && byteArray[i + 3] == 0xFF && byteArray[i + 4] == 0xFF && byteArray[i + 5] == 0xFF)
                    {
                        data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, decimal.Zero);
                        data.GetType().GetProperty("Point" + index.ToString() + "_Err").SetValue(data, 1);
                    }
                    else
                    {
                        // Stops once the unit byte would lie past the array's end.
                        if (byteArray.Length <= i + 5) break;
                        var unit_digit = GetUnitBit(byteArray[i + 5]);
                        if (unit_digit != null)
                        {
                            int digit = unit_digit.Digit;
                            // The float goes to decimal first and is then rounded to the code's
                            // digit count; a reading of 1.23456 with code 2 (mm, 3 digits) stores
                            // 1.235.
                            decimal value = Math.Round(Convert.ToDecimal(ByteArraysToSingle(byteArray, i)), digit);
                            data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, value);
                            // The matched UnitDigitStatus is kept in PointN_Type so callers can
                            // show the unit and status next to the value.
                            data.GetType().GetProperty("Point" + index.ToString() + "_Type").SetValue(data, unit_digit);
                            data.GetType().GetProperty("Point" + index.ToString() + "_Err").SetValue(data, 0);
                        }
                        else
                        {
                            data.GetType().GetProperty("Point" + index.ToString()).SetValue(data, decimal.Zero);
                            data.GetType().GetProperty("Point" + index.ToString() + "_Err").SetValue(data, 1);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// 清除自动采集次数
        /// </summary>
        public void ClearAutoCollectionNum()
        {
            // Only the counter is reset; the timer and the device fields keep their state.
            AutoCollectionNum = 0;
        }
    }
}
