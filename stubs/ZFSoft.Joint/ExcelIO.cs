// Stand-in for the ZFSoft.Joint Excel helper of the MIB screen: the three calls it makes, reading and
// writing .xls workbooks through NPOI. A sheet's first row holds the column names.
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ZFSoft.Joint
{
    public class ExcelIO
    {
        /// <summary>
        /// The first sheet of the workbook as a table, every cell as text; null when the file
        /// cannot be read.
        /// </summary>
        public DataTable ImportExcel(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            using (var stream = File.OpenRead(fileName))
            {
                ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                var table = new DataTable(sheet.SheetName);
                var formatter = new DataFormatter();
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                for (int i = 0; header != null && i < header.LastCellNum; i++)
                {
                    string name = formatter.FormatCellValue(header.GetCell(i));
                    table.Columns.Add(name == "" || table.Columns.Contains(name) ? "Column" + i : name);
                }
                for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    table.Rows.Add(Enumerable.Range(0, table.Columns.Count).Select(i => (object)formatter.FormatCellValue(row.GetCell(i))).ToArray());
                }
                return table;
            }
        }

        /// <summary>
        /// fileName.txt, a line per row with tab-separated cells in GB2312, as fileName.xls.
        /// </summary>
        public void ConvertTxtToExel(string fileName)
        {
            var table = new DataTable(Path.GetFileName(fileName));
            foreach (var column in new[] { "名称", "OID", "类型", "对象", "值" })
            {
                table.Columns.Add(column);
            }
            if (File.Exists(fileName + ".txt"))
            {
                foreach (var line in File.ReadAllLines(fileName + ".txt", Encoding.GetEncoding("GB2312")).Where(l => l.Trim() != ""))
                {
                    table.Rows.Add(line.Split('\t').Take(table.Columns.Count).ToArray());
                }
            }
            ExportExcel(table.TableName, table, fileName + ".xls");
        }

        /// <summary>
        /// The table as the one sheet of a new .xls workbook, column names in its first row.
        /// </summary>
        public void ExportExcel(string sheetName, DataTable table, string fileName)
        {
            var workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < table.Columns.Count; i++)
            {
                header.CreateCell(i).SetCellValue(table.Columns[i].ColumnName);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    row.CreateCell(i).SetCellValue(table.Rows[r][i].ToString());
                }
            }
            using (var stream = File.Create(fileName))
            {
                workbook.Write(stream);
            }
        }
    }
}
