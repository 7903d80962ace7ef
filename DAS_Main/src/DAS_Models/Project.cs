using System;

namespace DAS_Models
{
    /// <summary>
    /// 项目（表 project）
    /// </summary>
    public class Project : ModelBase<Project>
    {
        public int id { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string project_name { get; set; }
        /// <summary>
        /// 批次编号
        /// </summary>
        public string batch_number { get; set; }
        /// <summary>
        /// 起始序号（文本，保留前导0，其长度为序号宽度）
        /// </summary>
        public string serial_number { get; set; }
        /// <summary>
        /// 自增量
        /// </summary>
        public int auto_increment { get; set; }
        /// <summary>
        /// 重复测试次数
        /// </summary>
        public int repeat_count { get; set; }
        /// <summary>
        /// 采集总数
        /// </summary>
        public int collection_total { get; set; }
        /// <summary>
        /// 当前序号
        /// </summary>
        public int collection_serial_number { get; set; }
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
    }
}
