namespace DAS_Main.Models
{
    /// <summary>
    /// 蓝牙量具的一次读数
    /// </summary>
    public class TermaValue
    {
        /// <summary>
        /// 数值
        /// </summary>
        public decimal Val { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 小数位数
        /// </summary>
        public int Digit { get; set; }
        /// <summary>
        /// 是否为记录值（量具上按数据键保存的读数），1 是，0 实时值
        /// </summary>
        public int Saved { get; set; }
    }
}
