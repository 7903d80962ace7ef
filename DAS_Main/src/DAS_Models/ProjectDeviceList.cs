using System;

namespace DAS_Models
{
    /// <summary>
    /// 串口设备（表 project_device_list）
    /// </summary>
    public class ProjectDeviceList : ModelBase<ProjectDeviceList>
    {
        public int id { get; set; }
        public int project_id { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string device_name { get; set; }
        /// <summary>
        /// 串口
        /// </summary>
        public string com_port { get; set; }
        /// <summary>
        /// 波特率
        /// </summary>
        public int baud_rate { get; set; }
        /// <summary>
        /// 通道 1..8
        /// </summary>
        public int channel { get; set; }
        /// <summary>
        /// 测点，逗号分隔
        /// </summary>
        public string point_list { get; set; }
        public string pre_value { get; set; }
        /// <summary>
        /// 启用 1
        /// </summary>
        public int status { get; set; }
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
    }
}
