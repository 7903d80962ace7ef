/*
 * Model for one row of per-project statistics, inheriting ModelBase<ProjectConfig>. config_type
 * picks which statistic the row holds, and point1..point64 hold that statistic for each measuring
 * point as text. Rows are filled by ConvertToModelList, which matches column names to these
 * property names and sets only the int, DateTime and string ones. zm_project_config adds no
 * members and has the same shape under another type name. Its static ConvertToModelList still
 * comes from ModelBase<ProjectConfig>, so it returns List<ProjectConfig>, not a list of
 * zm_project_config.
 */
using System;

namespace DAS_Models
{
    /// <summary>
    /// 项目统计参数（表 project_config），每个项目15行，按 config_type 0..14
    /// </summary>
    public class ProjectConfig : ModelBase<ProjectConfig>
    {
        /// <summary>
        /// Like status, project_id and config_type, this goes through the int branch of
        /// ConvertToModelList.
        /// </summary>
        public int id { get; set; }
        public int status { get; set; }
        public int project_id { get; set; }
        /// <summary>
        /// 参数类型：0 位数,1 单位,2 测点名称,3 标准值,4 上限,5 下限,6 最大值,7 最小值,8 公差带,9 平均值,10 标准偏差,11 单项合格率,12 样本总数,13 合格数,14 合格率
        /// </summary>
        public int config_type { get; set; }
        /// <summary>
        /// Free text for the row, read from the string branch. DBNull becomes null.
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// Every point column is a string, so a number, a unit or a name can share one column type.
        /// A point column missing from the table leaves its property null.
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
        /// The two timestamps are read through ToDate and written back by ObjectToDictionary as
        /// yyyy-MM-dd HH:mm:ss text.
        /// </summary>
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
    }

    /// <summary>
    /// 以表名命名的 ProjectConfig
    /// </summary>
    public class zm_project_config : ProjectConfig
    {
    }
}
