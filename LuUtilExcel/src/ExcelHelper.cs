/*
 * Wraps one NPOI workbook (HSSF for .xls, XSSF for .xlsx) and keeps a current sheet that every
 * row, cell, image and row-count call acts on. A helper either starts from an empty workbook with
 * one sheet named "Sheet1" or loads an existing file and selects its first sheet. After that, only
 * SetCurrentSheet and CreateSheet change the current sheet. Reads turn each cell into a string
 * through GetCellValue, and writes choose a typed setter from the value's runtime type. Nothing is
 * written to disk until Save, which falls back to the path the workbook was opened from.
 */
using System;
using System.IO;
using System.Collections.Generic;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.XSSF.UserModel;

namespace Lu.Util.Excel
{
    public class ExcelHelper : IDisposable
    {
        private IWorkbook _workbook;
        /// <summary>
        /// The target of every row, cell, image and row-count operation; set by each constructor,
        /// SetCurrentSheet and CreateSheet.
        /// </summary>
        public ISheet _currentSheet;
        /// <summary>
        /// Set only by the file constructor, so a helper built from a format has no default path
        /// and must be given one in Save.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Makes Dispose(bool) close the workbook at most once.
        /// </summary>
        private bool _disposed = false;

        public enum ExcelFormat
        {
            XLS,
            XLSX
        }

        // 构造函数 - 创建新工作簿
        public ExcelHelper(ExcelFormat format = ExcelFormat.XLSX)
        {
            // XLSX maps to XSSF and XLS to HSSF, and the new sheet becomes current.
            _workbook = format == ExcelFormat.XLSX ? new XSSFWorkbook() : new HSSFWorkbook();
            _currentSheet = _workbook.CreateSheet("Sheet1");
        }

        // 构造函数 - 打开现有文件
        public ExcelHelper(string filePath)
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Excel文件不存在: {filePath}");

            _filePath = filePath;

            // The stream is read-only and closed as soon as the workbook is built, so the file is
            // not held open between loading and Save.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                string extension = Path.GetExtension(filePath).ToLower();
                // The extension is lowercased first, so ".XLS" also selects HSSF; any other
                // extension, or none, is parsed as XLSX.
                _workbook = extension == ".xls" ? new HSSFWorkbook(fs) : (IWorkbook)new XSSFWorkbook(fs);
            }

            _currentSheet = _workbook.GetSheetAt(0);
        }

        // 设置当前工作表
        public void SetCurrentSheet(int sheetIndex)
        {
            // The valid range is 0 to NumberOfSheets - 1; with 3 sheets, only 0 to 2 are accepted.
            if (sheetIndex < 0 || sheetIndex >= _workbook.NumberOfSheets)
                throw new ArgumentException("工作表索引超出范围");

            _currentSheet = _workbook.GetSheetAt(sheetIndex);
        }

        // 设置当前工作表（如果不存在会报错）
        public void SetCurrentSheet(string sheetName)
        {
            ISheet sheet = _workbook.GetSheet(sheetName);
            if (sheet == null)
                throw new ArgumentException($"未找到工作表: {sheetName}");
            _currentSheet = sheet;
        }

        public void CreateSheet(string sheetName = null)
        {
            // The new sheet becomes current; a null or empty name leaves the choice of name to
            // NPOI.
            _currentSheet = string.IsNullOrEmpty(sheetName) ? _workbook.CreateSheet() : _workbook.CreateSheet(sheetName);
        }

        // 读取单元格数据
        public string[] GetRowData(int rowIndex)
        {
            IRow row = _currentSheet.GetRow(rowIndex);
            // Rows that were never created come back null and yield an empty array, not an
            // exception.
            if (row == null) return new string[0];

            List<string> rowData = new List<string>();
            // LastCellNum is one past the last cell index, and gaps are read as "", so array
            // positions match column indexes; cells only in columns 0 and 3 give 4 entries with
            // two empty ones in the middle.
            for (int i = 0; i < row.LastCellNum; i++)
            {
                ICell cell = row.GetCell(i);
                rowData.Add(GetCellValue(cell));
            }
            return rowData.ToArray();
        }

        // 读取单元格数据（带数据类型信息）
        public List<CellData> GetRowDataWithTypes(int rowIndex)
        {
            IRow row = _currentSheet.GetRow(rowIndex);
            if (row == null) return new List<CellData>();

            List<CellData> cellDataList = new List<CellData>();
            for (int i = 0; i < row.LastCellNum; i++)
            {
                ICell cell = row.GetCell(i);
                cellDataList.Add(new CellData
                {
                    Value = GetCellValue(cell),
                    DataType = cell?.CellType.ToString() ?? "Empty",
                    ColumnIndex = i
                });
            }
            return cellDataList;
        }

        // 写入单元格数据
        public void SetCellValue(int rowIndex, int columnIndex, object value)
        {
            // An existing row and cell are reused, so only the value is replaced.
            IRow row = _currentSheet.GetRow(rowIndex) ?? _currentSheet.CreateRow(rowIndex);
            ICell cell = row.GetCell(columnIndex) ?? row.CreateCell(columnIndex);

            // Only the exact runtime types int, double, bool and DateTime get typed setters; long,
            // float or decimal fall through to text, so 5 is stored as a number but 5L as the
            // string "5".
            if (value is int) cell.SetCellValue(Ext.ToInt(value));
            else if (value is double) cell.SetCellValue(Ext.ToDouble(value));
            else if (value is bool) cell.SetCellValue(Ext.ToBool(value));
            else if (value is DateTime) cell.SetCellValue(Ext.ToDate(value));
            else cell.SetCellValue(value?.ToString() ?? ""); // 默认转换为字符串
        }

        // 插入图片
        public void InsertImage(byte[] pictureData, int rowIndex, int colIndex, int endRowIndex, int endColIndex, int width = 100, int height = 100)
        {
            // The bytes are always registered as PNG, whatever their real format.
            int pictureIdx = _workbook.AddPicture(pictureData, PictureType.PNG);

            IDrawing patriarch = _currentSheet.CreateDrawingPatriarch();
            IClientAnchor anchor = _workbook.GetCreationHelper().CreateClientAnchor();

            anchor.Col1 = colIndex;
            anchor.Row1 = rowIndex;
            // Row2 and Col2 are exclusive ends, so the given end cells are included; rows 2 to 4
            // and columns 1 to 2 give Row1=2, Row2=5, Col1=1, Col2=3.
            anchor.Col2 = endColIndex + 1;
            anchor.Row2 = endRowIndex + 1;

            patriarch.CreatePicture(anchor, pictureIdx);
        }

        // 插入图片
        public void InsertImage(string imagePath, int rowIndex, int colIndex, int width = 100, int height = 100)
        {
            if (!File.Exists(imagePath))
            {
                throw new FileNotFoundException($"图片文件不存在: {imagePath}");
            }


            // 读取图片数据
            byte[] imageData = File.ReadAllBytes(imagePath);
            // The picture type comes from the file extension; unknown extensions are treated as
            // JPEG.
            int pictureIdx = _workbook.AddPicture(imageData, GetPictureType(imagePath));

            // 创建画布
            IDrawing patriarch = _currentSheet.CreateDrawingPatriarch();
            IClientAnchor anchor = _workbook.GetCreationHelper().CreateClientAnchor();

            // 设置图片位置和大小
            anchor.Col1 = colIndex;
            anchor.Row1 = rowIndex;
            // The anchor covers exactly one cell, so the image is stretched or shrunk to that
            // cell.
            anchor.Col2 = colIndex + 1;
            anchor.Row2 = rowIndex + 1;

            // 插入图片
            patriarch.CreatePicture(anchor, pictureIdx);
        }

        // 插入图片
        public void InsertImage(Stream imageStream, PictureType pictureType, int rowIndex, int colIndex, int width = 100, int height = 100)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Copies from the stream's current position to its end; the caller's stream is not
                // disposed here.
                imageStream.CopyTo(memoryStream);
                int pictureIdx = _workbook.AddPicture(memoryStream.ToArray(), pictureType);

                IDrawing patriarch = _currentSheet.CreateDrawingPatriarch();
                IClientAnchor anchor = _workbook.GetCreationHelper().CreateClientAnchor();

                anchor.Col1 = colIndex;
                anchor.Row1 = rowIndex;
                anchor.Col2 = colIndex + 1;
                anchor.Row2 = rowIndex + 1;

                patriarch.CreatePicture(anchor, pictureIdx);
            }
        }

        // 在指定位置插入新行
        public void InsertRow(int rowIndex, int insertCount = 1)
        {
            // 下移后续行并创建新行
            _currentSheet.ShiftRows(rowIndex, _currentSheet.LastRowNum, insertCount, true, false);

            // Rows from rowIndex onward move down by insertCount and keep their heights. Only the
            // first gap row is created: inserting 2 at row 5 moves old row 5 to 7, creates row 5,
            // and leaves row 6 absent until it is written.
            _currentSheet.CreateRow(rowIndex);

        }


        // 创建最后一行

        public IRow CreateLastRow(int rowIndex)
        {
            // The row index is taken as given, not worked out from LastRowNum.
            return _currentSheet.CreateRow(rowIndex);

        }

        // 删除指定行
        public void DeleteRow(int rowIndex)
        {
            // Removing the row empties that slot, and the shift below then closes the gap;
            // deleting row 3 of rows 0 to 10 moves rows 4 to 10 up to 3 to 9.
            IRow row = _currentSheet.GetRow(rowIndex);
            if (row != null)
            {
                _currentSheet.RemoveRow(row);
            }

            // 上移后续行
            if (rowIndex < _currentSheet.LastRowNum)
            {
                _currentSheet.ShiftRows(rowIndex + 1, _currentSheet.LastRowNum, -1);
            }
        }

        // 保存文件
        public void Save(string filePath = null)
        {
            // An explicit path wins over the opened file's path.
            string savePath = filePath ?? _filePath;
            if (string.IsNullOrEmpty(savePath))
                throw new InvalidOperationException("未指定保存路径");

            // FileMode.Create overwrites an existing file, including the one the workbook was
            // loaded from.
            using (FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write))
            {
                _workbook.Write(fs);
            }
        }

        // 获取行数
        public int GetRowCount()
        {
            // This is the zero-based index of the last row, not a count: a sheet with rows 0 to 9
            // returns 9, and an empty sheet and a one-row sheet both return 0.
            return _currentSheet.LastRowNum;
        }

        // 获取工作表数量
        public int GetSheetCount()
        {
            return _workbook.NumberOfSheets;
        }

        // 获取所有工作表名称
        public string[] GetSheetNames()
        {
            string[] names = new string[_workbook.NumberOfSheets];
            for (int i = 0; i < _workbook.NumberOfSheets; i++)
            {
                names[i] = _workbook.GetSheetName(i);
            }
            return names;
        }

        // 辅助方法：获取单元格值
        private string GetCellValue(ICell cell)
        {
            if (cell == null) return string.Empty;

            switch (cell.CellType)
            {
                case CellType.String: return cell.StringCellValue;
                case CellType.Numeric:
                    // Dates and numbers are formatted with the current culture's default ToString.
                    return DateUtil.IsCellDateFormatted(cell) ?
                        cell.DateCellValue.ToString() : cell.NumericCellValue.ToString();
                case CellType.Boolean: return cell.BooleanCellValue.ToString();
                case CellType.Formula:
                    // A cached boolean result is returned as such and a cached error as empty, as
                    // for plain cells. Otherwise the cached numeric result is tried first. When the
                    // formula's result is text, reading it as a number throws and the cached string
                    // is returned.
                    if (cell.CachedFormulaResultType == CellType.Boolean) return cell.BooleanCellValue.ToString();
                    if (cell.CachedFormulaResultType == CellType.Error) return string.Empty;
                    try { return cell.NumericCellValue.ToString(); }
                    catch { return cell.StringCellValue; }
                // Blank and error cells read as empty.
                default: return string.Empty;
            }
        }

        private PictureType GetPictureType(string imagePath)
        {
            string extension = Path.GetExtension(imagePath).ToLower();
            switch (extension)
            {
                case ".png": return PictureType.PNG;
                case ".jpg":
                case ".jpeg": return PictureType.JPEG;
                case ".bmp": return PictureType.BMP;
                case ".gif": return PictureType.GIF;
                default: return PictureType.JPEG;
            }
        }

        // IDisposable实现
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The workbook is closed and released only when called from Dispose(); from the finalizer,
        /// disposing is false and only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _workbook?.Close();
                    _workbook = null;
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// This is a fallback if Dispose is never called; it never closes the workbook.
        /// </summary>
        ~ExcelHelper()
        {
            Dispose(false);
        }
    }
}
