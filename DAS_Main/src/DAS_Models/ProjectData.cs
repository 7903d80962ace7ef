/*
 * Model for one row of collected data, inheriting ModelBase<ProjectData>. Each row carries a
 * title, up to 64 point readings stored as text, and a status string. The pointN names are the
 * same as in ProjectConfig, so a point's statistics row and its readings line up by property name.
 * Rows are built by ConvertToModelList and flattened back by ObjectToDictionary, and leaveOut can
 * drop columns such as id before the flattening.
 */
using System;

namespace DAS_Models
{
    /// <summary>
    /// 采集数据（表 project_data），每行一个产品
    /// </summary>
    public class ProjectData : ModelBase<ProjectData>
    {
        /// <summary>
        /// id and project_id take the int branch of ConvertToModelList.
        /// </summary>
        public int id { get; set; }
        public int project_id { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// A reading is kept as text. A point with no column in the source table stays null instead
        /// of becoming zero.
        /// </summary>
        public string point1 { get; set; }
        public string point2 { get; set; }
        public string point3 { get; set; }
        public string point4 { get; set; }
        public string point5 { get; set; }
        public string point6 { get; set; }
        public string point7 { get; set; }
        public string point8 { get; set; }
        public string point9 { get; set; }
        public string point10 { get; set; }
        public string point11 { get; set; }
        public string point12 { get; set; }
        public string point13 { get; set; }
        public string point14 { get; set; }
        public string point15 { get; set; }
        public string point16 { get; set; }
        public string point17 { get; set; }
        public string point18 { get; set; }
        public string point19 { get; set; }
        public string point20 { get; set; }
        public string point21 { get; set; }
        public string point22 { get; set; }
        public string point23 { get; set; }
        public string point24 { get; set; }
        public string point25 { get; set; }
        public string point26 { get; set; }
        public string point27 { get; set; }
        public string point28 { get; set; }
        public string point29 { get; set; }
        public string point30 { get; set; }
        public string point31 { get; set; }
        public string point32 { get; set; }
        public string point33 { get; set; }
        public string point34 { get; set; }
        public string point35 { get; set; }
        public string point36 { get; set; }
        public string point37 { get; set; }
        public string point38 { get; set; }
        public string point39 { get; set; }
        public string point40 { get; set; }
        public string point41 { get; set; }
        public string point42 { get; set; }
        public string point43 { get; set; }
        public string point44 { get; set; }
        public string point45 { get; set; }
        public string point46 { get; set; }
        public string point47 { get; set; }
        public string point48 { get; set; }
        public string point49 { get; set; }
        public string point50 { get; set; }
        public string point51 { get; set; }
        public string point52 { get; set; }
        public string point53 { get; set; }
        public string point54 { get; set; }
        public string point55 { get; set; }
        public string point56 { get; set; }
        public string point57 { get; set; }
        public string point58 { get; set; }
        public string point59 { get; set; }
        public string point60 { get; set; }
        public string point61 { get; set; }
        public string point62 { get; set; }
        public string point63 { get; set; }
        public string point64 { get; set; }
        /// <summary>
        /// OK/NG
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// These two timestamps are filled through ToDate, and ObjectToDictionary writes them as
        /// formatted text rather than as DateTime values.
        /// </summary>
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
    }
}
