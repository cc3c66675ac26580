// Stand-in for Microsoft.Office.Interop.Excel: no Excel is started. The workbook is read and
// written as a real .xlsx/.xls file through NPOI; only the members ExcelHelper calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> m_books = new List<Workbook>();

        public Workbook this[object index]
        {
            get { return m_books[Convert.ToInt32(index) - 1]; }
        }

        public Workbook Open(string fileName)
        {
            IWorkbook book;
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            {
                book = WorkbookFactory.Create(stream);
            }
            var workbook = new Workbook(book);
            m_books.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            m_books.Clear();
        }
    }

    public class Workbook
    {
        private readonly IWorkbook m_book;

        internal Workbook(IWorkbook book)
        {
            m_book = book;
            Sheets = new Sheets(book);
        }

        public Sheets Sheets { get; }

        public void SaveAs(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                m_book.Write(stream, false);
            }
        }

        /// <summary>
        /// Does nothing in this stub, and the book stays in Workbooks; in Excel, Close closes the
        /// workbook.
        /// </summary>
        public void Close()
        {
        }
    }

    public class Sheets
    {
        private readonly IWorkbook m_book;

        internal Sheets(IWorkbook book)
        {
            m_book = book;
        }

        public object this[object index]
        {
            get { return new Worksheet(m_book.GetSheetAt(Convert.ToInt32(index) - 1)); }
        }
    }

    public class Worksheet
    {
        private readonly ISheet m_sheet;

        internal Worksheet(ISheet sheet)
        {
            m_sheet = sheet;
        }

        /// <summary>
        /// From the first used row to the last, and from column 1 to the last used column.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int lastCol = 1;
                for (int i = m_sheet.FirstRowNum; i <= m_sheet.LastRowNum; i++)
                {
                    IRow row = m_sheet.GetRow(i);
                    if (row != null && row.LastCellNum > lastCol) lastCol = row.LastCellNum;
                }
                int firstRow = Math.Max(m_sheet.FirstRowNum, 0);
                return new Range(m_sheet, firstRow + 1, 1, Math.Max(m_sheet.LastRowNum - firstRow + 1, 1), lastCol);
            }
        }

        public Range Cells
        {
            get { return new Range(m_sheet, 1, 1, int.MaxValue, int.MaxValue); }
        }
    }

    /// <summary>
    /// A block of cells; rows and columns are counted from 1 within the block.
    /// </summary>
    public class Range : IEnumerable
    {
        private readonly ISheet m_sheet;
        private readonly int m_row, m_col, m_rowCount, m_colCount;

        internal Range(ISheet sheet, int row, int col, int rowCount, int colCount)
        {
            m_sheet = sheet;
            m_row = row;
            m_col = col;
            m_rowCount = rowCount;
            m_colCount = colCount;
        }

        /// <summary>
        /// Enumerating a block, and its Count, go by rows.
        /// </summary>
        public Range Rows
        {
            get { return this; }
        }

        public Range Cells
        {
            get { return new Range(m_sheet, m_row, m_col, m_rowCount, m_colCount); }
        }

        /// <summary>
        /// Gives the row count for every block, unlike Excel, whose Range.Count counts cells.
        /// </summary>
        public int Count
        {
            get { return m_rowCount; }
        }

        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                int col = columnIndex == null || columnIndex == Type.Missing ? 1 : Convert.ToInt32(columnIndex);
                return new Range(m_sheet, m_row + Convert.ToInt32(rowIndex) - 1, m_col + col - 1, 1, 1);
            }
            set
            {
                int rowNum = m_row + Convert.ToInt32(rowIndex) - 2;
                IRow row = m_sheet.GetRow(rowNum) ?? m_sheet.CreateRow(rowNum);
                int colNum = m_col + Convert.ToInt32(columnIndex) - 2;
                ICell cell = row.GetCell(colNum) ?? row.CreateCell(colNum);
                // Only a double stays numeric here; integers and booleans are written as text,
                // unlike Excel, which stores them as numbers and booleans.
                if (value is double) cell.SetCellValue((double)value);
                else cell.SetCellValue(value == null ? "" : value.ToString());
            }
        }

        /// <summary>
        /// One cell gives its value; a block gives object[1..rows, 1..columns].
        /// </summary>
        public object Value2
        {
            get
            {
                if (m_rowCount == 1 && m_colCount == 1)
                {
                    return GetValue(m_row - 1, m_col - 1);
                }
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { m_rowCount, m_colCount }, new[] { 1, 1 });
                for (int r = 1; r <= m_rowCount; r++)
                {
                    for (int c = 1; c <= m_colCount; c++)
                    {
                        values[r, c] = GetValue(m_row + r - 2, m_col + c - 2);
                    }
                }
                return values;
            }
        }

        private object GetValue(int rowNum, int colNum)
        {
            ICell cell = m_sheet.GetRow(rowNum)?.GetCell(colNum);
            if (cell == null) return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Enumerating any block yields rows in this stub, while Excel enumerates a Range cell by
        /// cell.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int r = 0; r < m_rowCount; r++)
            {
                yield return new Range(m_sheet, m_row + r, m_col, 1, m_colCount);
            }
        }
    }
}
