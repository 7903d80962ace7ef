/*
 * Converts Bluetooth addresses both ways between colon-separated hex text and a ulong, as
 * extension methods on string and ulong; colons are stripped before parsing as base 16.
 */
using System;

namespace DAS_Main.Helper
{
    /// <summary>
    /// 蓝牙地址转换："AA:BB:CC:DD:EE:FF" 与 0xAABBCCDDEEFF 互转
    /// </summary>
    public static class BluetoothAddressConvert
    {
        /// <summary>
        /// MAC字符串转整型地址
        /// </summary>
        public static ulong MacStringToBluetoothAddress(this string mac)
        {
            return Convert.ToUInt64(mac.Replace(":", ""), 16);
        }

        /// <summary>
        /// 整型地址转MAC字符串
        /// </summary>
        public static string BluetoothAddressToMacString(this ulong address)
        {
            // X12 pads to twelve uppercase digits, so 0x0A1B2C3D4E5F gives 0A1B2C3D4E5F, then
            // 0A:1B:2C:3D:4E:5F.
            string hex = address.ToString("X12");
            string[] parts = new string[6];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = hex.Substring(i * 2, 2);
            }
            return string.Join(":", parts);
        }
    }
}
