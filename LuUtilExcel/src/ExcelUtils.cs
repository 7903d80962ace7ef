/*
 * Writes a DataTable to a new .xlsx file with NPOI. The file gets one sheet with a header row of
 * column names, then one row per data row. Every value is stored as a string.
 */
using System.Data;
using System.IO;

using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Lu.Util.Excel
{
    /// <summary>
    /// Excel导出工具
    /// </summary>
    public class ExcelUtils
    {
        /// <summary>
        /// DataTable写入Excel文件：第一行为列名，其后为数据行，从第0个单元格开始写
        /// </summary>
        public static void DataTableToExcel(DataTable dt, string file, string sheetName)
        {
            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);

            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
            }

            for (int r = 0; r < dt.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    // DBNull.ToString() gives "", so null fields become empty cells; numbers and
                    // dates are also written as text, not as numeric cells.
                    row.CreateCell(c).SetCellValue(dt.Rows[r][c]?.ToString() ?? "");
                }
            }

            // FileMode.Create overwrites an existing file; the stream is closed before
            // workbook.Close runs.
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
            workbook.Close();
        }
    }
}
