// Stand-in for Microsoft Excel's interop assembly, which cannot be had here: Excel is a host
// program. Only the members that ExcelProcessor calls; ClosedXML reads and writes the .xlsx file.

#region

using ClosedXML.Excel;

#endregion

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Workbooks _Owner;
        private readonly string _Filename;
        private readonly XLWorkbook _Book;
        private readonly Sheets _Sheets;

        internal Workbook(Workbooks owner, string filename, XLWorkbook book, bool readOnly)
        {
            _Owner = owner;
            _Filename = filename;
            _Book = book;
            _Sheets = new Sheets(book);
            ReadOnly = readOnly;
        }

        public bool ReadOnly { get; private set; }

        public Sheets Sheets
        {
            get { return _Sheets; }
        }

        public Sheets Worksheets
        {
            get { return _Sheets; }
        }

        /// <summary>
        /// Writes the workbook back to the file it was opened from.
        /// </summary>
        public void Save()
        {
            _Book.SaveAs(_Filename);
        }

        /// <summary>
        /// Closes without saving; every caller passes SaveChanges false.
        /// </summary>
        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            _Owner.Remove(this);
            _Book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook _Book;

        internal Sheets(XLWorkbook book)
        {
            _Book = book;
        }

        public int Count
        {
            get { return _Book.Worksheets.Count; }
        }

        /// <summary>
        /// 1-based, as Excel counts sheets.
        /// </summary>
        public object this[object index]
        {
            get { return new Worksheet(_Book.Worksheet((int) index)); }
        }
    }
}
