// Stand-in for Microsoft Excel's interop assembly, which cannot be had here: Excel is a host
// program. Only the members that ExcelProcessor calls; ClosedXML reads and writes the .xlsx file.

#region

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

#endregion

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks _Workbooks = new Workbooks();

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks
        {
            get { return _Workbooks; }
        }

        /// <summary>
        /// Closes every open workbook without saving it.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook book in _Workbooks)
            {
                book.Close(false, null, null);
            }
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> _Open = new List<Workbook>();

        /// <summary>
        /// Opens the file; of Excel's optional arguments only the second, ReadOnly, is read.
        /// </summary>
        public Workbook Open(string filename, object updateLinks, object readOnly, params object[] options)
        {
            var book = new Workbook(this, filename, new XLWorkbook(filename), true.Equals(readOnly));
            _Open.Add(book);
            return book;
        }

        internal void Remove(Workbook book)
        {
            _Open.Remove(book);
        }

        /// <summary>
        /// Enumerates a copy, so that a workbook can be closed while enumerating.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _Open.ToList().GetEnumerator();
        }
    }
}
