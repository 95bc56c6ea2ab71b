// Stand-in for Microsoft Excel's interop assembly, which cannot be had here: Excel is a host
// program. Only the members that ExcelProcessor calls; ClosedXML reads and writes the .xlsx file.

#region

using System;
using ClosedXML.Excel;

#endregion

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly IXLWorksheet _Sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            _Sheet = sheet;
        }

        /// <summary>
        /// From the first used cell to the last; A1 on an empty sheet, as in Excel.
        /// </summary>
        public Range UsedRange
        {
            get { return new Range(_Sheet.RangeUsed() ?? _Sheet.Range("A1")); }
        }

        public Range get_Range(object cell1, object cell2 = null)
        {
            return new Range(cell2 == null ? _Sheet.Range((string) cell1) : _Sheet.Range((string) cell1, (string) cell2));
        }
    }

    public class Range
    {
        private readonly IXLRange _Range;

        internal Range(IXLRange range)
        {
            _Range = range;
        }

        public int Row
        {
            get { return _Range.RangeAddress.FirstAddress.RowNumber; }
        }

        public Rows Rows
        {
            get { return new Rows(_Range.RowCount()); }
        }

        public Interior Interior
        {
            get { return new Interior(_Range); }
        }

        /// <summary>
        /// A single cell gives its value; a block gives a 1-based object[rows, columns].
        /// </summary>
        public object Value
        {
            get
            {
                var rows = _Range.RowCount();
                var columns = _Range.ColumnCount();
                if (rows == 1 && columns == 1) return ToValue(_Range.FirstCell().Value);

                var data = (object[,]) Array.CreateInstance(typeof (object), new[] {rows, columns}, new[] {1, 1});
                for (var row = 1; row <= rows; row++)
                {
                    for (var column = 1; column <= columns; column++)
                    {
                        data[row, column] = ToValue(_Range.Cell(row, column).Value);
                    }
                }

                return data;
            }
        }

        /// <summary>
        /// Counted from the range's first cell; a missing row is the range's first row.
        /// </summary>
        public object this[object row, object column]
        {
            set
            {
                var first = _Range.RangeAddress.FirstAddress;
                var rowOffset = row == Type.Missing ? 0 : (int) row - 1;
                _Range.Worksheet.Cell(first.RowNumber + rowOffset, first.ColumnNumber + (int) column - 1).Value = XLCellValue.FromObject(value);
            }
        }

        /// <summary>
        /// Empty gives null, numbers double, dates DateTime, text string, as Excel's Value.
        /// </summary>
        private static object ToValue(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Blank:
                    return null;
                case XLDataType.Number:
                case XLDataType.TimeSpan:
                    return value.GetUnifiedNumber();
                case XLDataType.DateTime:
                    return value.GetDateTime();
                default:
                    return value.ToString();
            }
        }
    }

    public class Rows
    {
        internal Rows(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class Interior
    {
        private readonly IXLRange _Range;

        internal Interior(IXLRange range)
        {
            _Range = range;
        }

        /// <summary>
        /// Takes an OLE colour (0x00BBGGRR) and fills the range with it.
        /// </summary>
        public object Color
        {
            set
            {
                var ole = Convert.ToInt32(value);
                _Range.Style.Fill.BackgroundColor = XLColor.FromArgb(ole & 0xFF, (ole >> 8) & 0xFF, (ole >> 16) & 0xFF);
            }
        }
    }
}
