using System;

namespace DAS_Main.Models
{
    /// <summary>
    /// 对应单位设定弹窗中的表格
    /// </summary>
    public class UnitDigitStatus
    {
        /// <summary>
        /// 通道键
        /// * 交互命令以此为参考
        /// </summary>
        public Byte KeyValue { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 位数
        /// </summary>
        public int Digit { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }
    }
}
