/*
 * One cell value held as text, together with a type name and its column index.
 */
namespace Lu.Util.Excel
{
    /// <summary>
    /// 单元格数据（带数据类型信息）
    /// </summary>
    public class CellData
    {
        public string Value { get; set; }
        public string DataType { get; set; }
        public int ColumnIndex { get; set; }
    }
}
