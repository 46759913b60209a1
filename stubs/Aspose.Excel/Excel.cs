// Replacement for Aspose.Excel with the members the pages call, handing the work to EPPlus. A
// workbook is read and written as an Office Open XML spreadsheet, whatever its file name and the
// FileFormatType asked for: spreadsheet programs open it, and the templates the pages open must be
// such files. Rows and columns are counted from 0, as in Aspose.Excel.
using System;
using System.Data;
using System.IO;
using OfficeOpenXml;

namespace Aspose.Excel
{
    public enum FileFormatType
    {
        Excel2000,
        Excel2003
    }

    public class ExcelException : Exception
    {
        public ExcelException(string message)
            : base(message)
        {
        }
    }

    // The replacement has no evaluation mode: a licence stream, or none, changes nothing.
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }

    public class Excel
    {
        private ExcelPackage package;

        public Excel()
        {
            package = new ExcelPackage();
            package.Workbook.Worksheets.Add("Sheet1");
        }

        public Worksheets Worksheets
        {
            get { return new Worksheets(package.Workbook.Worksheets); }
        }

        public void Open(string fileName)
        {
            ExcelPackage opened = new ExcelPackage();
            using (FileStream stream = File.OpenRead(fileName))
            {
                opened.Load(stream);
            }
            if (opened.Workbook.Worksheets.Count == 0)
            {
                throw new ExcelException("The file has no worksheet: " + fileName);
            }
            package.Dispose();
            package = opened;
        }

        public void Save(Stream stream, FileFormatType saveFormat)
        {
            package.SaveAs(stream);
        }
    }

    public class Worksheets
    {
        private readonly ExcelWorksheets sheets;

        internal Worksheets(ExcelWorksheets sheets)
        {
            this.sheets = sheets;
        }

        public int Count
        {
            get { return sheets.Count; }
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(sheets[index + 1]); }
        }
    }

    public class Worksheet
    {
        private readonly ExcelWorksheet sheet;

        internal Worksheet(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
        }

        public Cells Cells
        {
            get { return new Cells(sheet); }
        }
    }

    public class Cells
    {
        private readonly ExcelWorksheet sheet;

        internal Cells(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(sheet.Cells[row + 1, column + 1]); }
        }

        // Writes the table's values over the cells from (firstRow, firstColumn) on, with a row of
        // column names first when isFieldNameShown.
        public void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn)
        {
            sheet.Cells[firstRow + 1, firstColumn + 1].LoadFromDataTable(dataTable, isFieldNameShown);
        }

        public void DeleteRows(int rowIndex, int totalRows)
        {
            if (totalRows > 0)
            {
                sheet.DeleteRow(rowIndex + 1, totalRows, true);
            }
        }
    }

    public class Cell
    {
        private readonly ExcelRange range;

        internal Cell(ExcelRange range)
        {
            this.range = range;
        }

        public void PutValue(string stringValue)
        {
            range.Value = stringValue;
        }
    }
}
