using System;

namespace DAS_Models
{
    /// <summary>
    /// 蓝牙设备（表 ble_device_list）
    /// </summary>
    public class BleDeviceList : ModelBase<BleDeviceList>
    {
        public int id { get; set; }
        public int project_id { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string device_name { get; set; }
        /// <summary>
        /// 设备MAC
        /// </summary>
        public string device_mac { get; set; }
        public string device_id { get; set; }
        public string device_address { get; set; }
        /// <summary>
        /// 测点，逗号分隔
        /// </summary>
        public string point_list { get; set; }
        /// <summary>
        /// 启用 1
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 同步 1
        /// </summary>
        public int sync_status { get; set; }
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
    }
}
