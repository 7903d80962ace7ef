/*
 * Tests the Lu.Util helpers without the main window: ExcelHelper reading and writing xlsx files
 * through NPOI, ExcelUtils.DataTableToExcel, the object conversion extensions, ToDataTable and
 * XmlHelper. The Excel tests share a per-instance temporary folder that the constructor creates
 * and Dispose removes; the other classes need no setup. Files are written with one helper instance
 * and read back with a new one, so the assertions check what was actually saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Lu.Util;
using Lu.Util.Excel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace DAS.Tests
{
    public class ExcelTests : IDisposable
    {
        /// <summary>
        /// A fresh Guid per instance keeps folders apart, and xUnit makes one instance per test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "das-excel-" + Guid.NewGuid().ToString("N"));

        public ExcelTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void WorkbookWrittenSavedAndReadBackKeepsValuesAndTypes()
        {
            string file = Path.Combine(dir, "a.xlsx");
            var date = new DateTime(2024, 5, 6);
            using (var excel = new ExcelHelper())
            {
                excel.SetCellValue(0, 0, 5);
                excel.SetCellValue(0, 1, 2.5);
                excel.SetCellValue(0, 2, true);
                excel.SetCellValue(0, 3, date);
                excel.SetCellValue(0, 4, "text");
                // Column 5 is left unset to see how a gap reads back.
                excel.SetCellValue(0, 6, 7L);
                excel.Save(file);
            }

            using (var excel = new ExcelHelper(file))
            {
                List<CellData> row = excel.GetRowDataWithTypes(0);
                // Every value comes back as text: the date as its OLE Automation number, the gap
                // as "" and the long 7L as "7".
                Assert.Equal(new[] { "5", "2.5", "True", date.ToOADate().ToString(), "text", "", "7" }, row.ConvertAll(c => c.Value));
                // The date is stored as a number, while the long is written as a string cell,
                // unlike the int and the double.
                Assert.Equal(new[] { "Numeric", "Numeric", "Boolean", "Numeric", "String", "Empty", "String" }, row.ConvertAll(c => c.DataType));
                // The gap is listed too, so list position and sheet column agree.
                Assert.Equal(6, row[6].ColumnIndex);
                // A row that was never written gives an empty list, not an error.
                Assert.Empty(excel.GetRowData(3));
            }
        }

        [Fact]
        public void InsertAndDeleteRowShiftTheRowsBelow()
        {
            using (var excel = new ExcelHelper())
            {
                for (int r = 0; r < 3; r++) excel.SetCellValue(r, 0, "r" + r);

                // Inserting at 1 pushes r1 and r2 down to rows 2 and 3 and leaves row 1 without
                // cells.
                excel.InsertRow(1);
                Assert.Equal(new[] { "r0" }, excel.GetRowData(0));
                Assert.Empty(excel.GetRowData(1));
                Assert.Equal(new[] { "r1" }, excel.GetRowData(2));
                // GetRowCount gives the last row index rather than a count: rows reach index 3
                // after the insert, so 3 here, and 2 after the delete.
                Assert.Equal(3, excel.GetRowCount());

                // Deleting row 1 removes the blank row and pulls r1 and r2 back up.
                excel.DeleteRow(1);
                Assert.Equal(new[] { "r1" }, excel.GetRowData(1));
                Assert.Equal(new[] { "r2" }, excel.GetRowData(2));
                Assert.Equal(2, excel.GetRowCount());
            }
        }

        [Fact]
        public void PictureInsertedIsInTheSavedFile()
        {
            string png = Path.Combine(dir, "p.png");
            using (var bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            string file = Path.Combine(dir, "p.xlsx");
            using (var excel = new ExcelHelper())
            {
                // One picture is placed from a file path with one coordinate pair, the other from
                // raw bytes with two more coordinates.
                excel.InsertImage(png, 1, 1);
                excel.InsertImage(File.ReadAllBytes(png), 3, 0, 5, 2);
                excel.Save(file);
            }
            using (var fs = File.OpenRead(file))
            {
                var wb = new XSSFWorkbook(fs);
                // Both overloads put a picture into the saved workbook.
                Assert.Equal(2, wb.GetAllPictures().Count);
            }
        }

        [Fact]
        public void FormulaCellsGiveTheirCachedNumberTextBooleanOrEmptyForAnError()
        {
            string file = Path.Combine(dir, "f.xlsx");
            var wb = new XSSFWorkbook();
            NPOI.SS.UserModel.IRow row = wb.CreateSheet("Sheet1").CreateRow(0);
            // A number, a text, a boolean and a division by zero that evaluates to an error.
            string[] formulas = { "1+1", "\"a\"&\"b\"", "1=1", "1/0" };
            for (int i = 0; i < formulas.Length; i++) row.CreateCell(i).SetCellFormula(formulas[i]);
            // Evaluating stores cached results in the file, which is what the helper reads back.
            XSSFFormulaEvaluator.EvaluateAllFormulaCells(wb);
            using (var fs = File.Create(file)) wb.Write(fs);

            using (var excel = new ExcelHelper(file))
            {
                // The error cell reads as empty rather than as an error code.
                Assert.Equal(new[] { "2", "ab", "True", "" }, excel.GetRowData(0));
            }
        }

        [Fact]
        public void ErrorPaths()
        {
            // A missing path fails already at construction.
            Assert.Throws<FileNotFoundException>(() => new ExcelHelper(Path.Combine(dir, "missing.xlsx")));
            using (var excel = new ExcelHelper())
            {
                Assert.Throws<ArgumentException>(() => excel.SetCurrentSheet(1));
                Assert.Throws<ArgumentException>(() => excel.SetCurrentSheet("nope"));
                // Save without a path fails, because a workbook made in memory has no file to save
                // to.
                Assert.Throws<InvalidOperationException>(() => excel.Save());
                Assert.Throws<FileNotFoundException>(() => excel.InsertImage(Path.Combine(dir, "missing.png"), 0, 0));
            }
        }

        [Fact]
        public void DataTableToExcelWritesHeaderThenRows()
        {
            var dt = new DataTable();
            dt.Columns.Add("名称");
            dt.Columns.Add("值");
            dt.Rows.Add("a", "1.5");
            // The DBNull cell is written as an empty string.
            dt.Rows.Add("b", DBNull.Value);
            string file = Path.Combine(dir, "t.xlsx");

            ExcelUtils.DataTableToExcel(dt, file, "Sheet1");

            using (var excel = new ExcelHelper(file))
            {
                // The sheet gets the given name and is the only one.
                Assert.Equal(new[] { "Sheet1" }, excel.GetSheetNames());
                Assert.Equal(new[] { "名称", "值" }, excel.GetRowData(0));
                Assert.Equal(new[] { "a", "1.5" }, excel.GetRowData(1));
                Assert.Equal(new[] { "b", "" }, excel.GetRowData(2));
                // As above, the count is the last index: a header at 0 and two rows, so 2.
                Assert.Equal(2, excel.GetRowCount());
            }
        }
    }

    public class ExtTests
    {
        private class Item
        {
            public int id { get; set; }
            public string name { get; set; }
            public DateTime? time { get; set; }
        }

        [Fact]
        public void ConversionsGiveDefaultsOnEmptyOrUnparsableInput()
        {
            // Null, DBNull, empty, blank and non-numeric text all give the type's default instead
            // of throwing; dates fall back to MinValue.
            foreach (object o in new object[] { null, DBNull.Value, "", "  ", "abc" })
            {
                Assert.Equal(0, o.ToInt());
                Assert.Equal(0d, o.ToDouble());
                Assert.Equal(0m, o.ToDecimal());
                Assert.False(o.ToBool());
                Assert.Equal(DateTime.MinValue, o.ToDate());
            }
            // Whitespace-only strings count as empty, while 0 does not.
            Assert.True(new object[] { null, DBNull.Value, "", " " }.AsEnumerable().All(o => o.IsEmpty()));
            Assert.True(0.IsNotEmpty());
            Assert.True("x".IsNotEmpty());
        }

        [Fact]
        public void ConversionsOfValidInput()
        {
            Assert.Equal(12, "12".ToInt());
            // Fractions are cut toward zero, not rounded: 6.6 gives 6 and "-3.9" gives -3.
            Assert.Equal(6, 6.6.ToInt());
            Assert.Equal(-3, "-3.9".ToInt());
            Assert.Equal(1.25, "1.25".ToDouble());
            Assert.Equal(1.25m, "1.25".ToDecimal());
            Assert.Equal(2.5m, 2.5f.ToDecimal());
            // The texts 1 and TRUE are true, as is a non-zero number such as 2.
            Assert.True("1".ToBool());
            Assert.True("TRUE".ToBool());
            Assert.True(2.ToBool());
            Assert.False("0".ToBool());
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), "2024-01-02 03:04:05".ToDate());
        }

        [Fact]
        public void ToDataTableMakesOneTypedColumnPerPropertyAndOneRowPerItem()
        {
            var list = new List<Item> { new Item { id = 1, name = "a", time = new DateTime(2024, 1, 1) }, new Item { id = 2 } };

            DataTable dt = list.ToDataTable(d => new object[] { list });

            Assert.Equal(new[] { "id", "name", "time" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(int), dt.Columns["id"].DataType);
            // The nullable DateTime property gets a plain DateTime column, since DataTable columns
            // can't hold nullable types.
            Assert.Equal(typeof(DateTime), dt.Columns["time"].DataType);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("a", dt.Rows[0]["name"]);
            Assert.Equal(2, dt.Rows[1]["id"]);
            // A null time is stored as DBNull.
            Assert.Equal(DBNull.Value, dt.Rows[1]["time"]);
        }
    }

    public class XmlHelperTests
    {
        [Fact]
        public void ReadsDocumentChildTextAndChildrenAndGivesNullForMissingFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Config><A>x</A><L><menu>1</menu><menu>2</menu></L></Config>");
            try
            {
                XmlDocument doc = XmlHelper.GetXmlDoc(file);
                XmlNode root = doc.SelectSingleNode("/Config");
                // A missing child gives an empty string, not null, while a missing file gives a
                // null document.
                Assert.Equal("x", XmlHelper.GetFirstChildNodeText(root, "A"));
                Assert.Equal("", XmlHelper.GetFirstChildNodeText(root, "B"));
                // Children are matched by name under the given node, in document order.
                XmlNodeList menus = XmlHelper.GetChildNodesByName(doc.SelectSingleNode("/Config/L"), "menu");
                Assert.Equal(new[] { "1", "2" }, menus.Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Null(XmlHelper.GetXmlDoc(file + ".missing"));
            }
            finally
            {
                // The temporary file is removed even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
