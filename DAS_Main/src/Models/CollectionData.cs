/*
 * Holds one collector reply as eight fixed channels, each spread over three parallel properties: a
 * decimal reading, an int error flag and a UnitDigitStatus giving unit and precision. The class
 * has only plain auto-properties, with no checks or logic.
 */
namespace DAS_Main.Models
{
    /// <summary>
    /// 采集器一次回复的8个通道数据
    /// </summary>
    public class CollectionData
    {
        /// <summary>
        /// PointN pairs with PointN_Err and PointN_Type of the same number.
        /// </summary>
        public decimal Point1 { get; set; }
        public decimal Point2 { get; set; }
        public decimal Point3 { get; set; }
        public decimal Point4 { get; set; }
        public decimal Point5 { get; set; }
        public decimal Point6 { get; set; }
        public decimal Point7 { get; set; }
        public decimal Point8 { get; set; }

        /// <summary>
        /// 通道异常标记，1 异常
        /// </summary>
        public int Point1_Err { get; set; }
        /// <summary>
        /// Each channel's flag works like Point1_Err; an unset flag stays at the int default of 0.
        /// </summary>
        public int Point2_Err { get; set; }
        public int Point3_Err { get; set; }
        public int Point4_Err { get; set; }
        public int Point5_Err { get; set; }
        public int Point6_Err { get; set; }
        public int Point7_Err { get; set; }
        public int Point8_Err { get; set; }

        /// <summary>
        /// 通道的单位和精度
        /// </summary>
        public UnitDigitStatus Point1_Type { get; set; }
        /// <summary>
        /// Point2_Type to Point8_Type carry their own channel's unit and precision, as Point1_Type
        /// does.
        /// </summary>
        public UnitDigitStatus Point2_Type { get; set; }
        public UnitDigitStatus Point3_Type { get; set; }
        public UnitDigitStatus Point4_Type { get; set; }
        public UnitDigitStatus Point5_Type { get; set; }
        public UnitDigitStatus Point6_Type { get; set; }
        public UnitDigitStatus Point7_Type { get; set; }
        public UnitDigitStatus Point8_Type { get; set; }
    }
}
