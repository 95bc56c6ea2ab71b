/*
 * Uses an Excel instance through COM interop to read a batch payment from the first worksheet of a
 * workbook and to record which invoices were paid. The fields hold one Excel application and the
 * workbook and worksheet that Open sets, so Open must run before Process, MarkAsPaid or Save.
 * Process reads fixed cells for the company, source accounts and title, then parses invoice rows
 * from row 12. MarkAsPaid only changes the open workbook, and Save writes it to the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;

namespace Transformer
{
	public class ExcelProcessor : IComponent
	{
		// Cell definitions
		protected const string _CompanyCell = "C2";
		protected const string _AccNumCol = "C";
		protected const string _AccBankCol = "D";
		/// <summary>
		/// Rows 7 to 8 inclusive may each hold an account number in column C and its bank code in
		/// column D.
		/// </summary>
		protected const int _AccRowStart = 7;
		protected const int _AccRowEnd = 8;
		protected const string _TitleCell = "C9";
		/// <summary>
		/// First sheet row of invoice data; matrix row 1 in ParseInvoices and invoice Id 1 in
		/// MarkAsPaid both land on this row.
		/// </summary>
		protected const int _InvStart = 12;

		// color for marking
		private static readonly int _Yellow = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Yellow);

		protected Excel.Application _ExcelApp;
		protected string _Path;
		protected Excel.Workbook _Workbook;
		protected Excel.Worksheet _Worksheet;

		public event EventHandler Disposed;

		public ExcelProcessor()
		{
			try
			{
				this._ExcelApp = new Excel.Application();
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Unable to initialize Excel.Application.", ex);
			}

			if (this._ExcelApp == null)
			{
				throw new InvalidOperationException("Microsoft Office Excel could not be started. Check that your office installation and project references are correct.");
			}

			// Sets the whole calling thread to en-US, so later culture-sensitive formatting on
			// that thread, such as the F2 amounts in Csv, uses a dot as decimal separator.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			this._ExcelApp.DisplayAlerts = false;
		}

		public ExcelProcessor(IContainer container)
			: this()
		{
			container.Add(this);
		}

		protected void OnDisposed(EventArgs e)
		{
			var handler = this.Disposed;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Releases only real COM objects; any other Excel object is left to the garbage collector.
		/// </summary>
		private static void ReleaseComObject(object o)
		{
			if (Marshal.IsComObject(o)) Marshal.ReleaseComObject(o);
		}

		/// <summary>
		/// Releases the worksheet before closing the workbook. Close(false) discards unsaved
		/// changes, so marks made by MarkAsPaid are lost unless Save ran first, and the finally
		/// releases the workbook even if Close throws.
		/// </summary>
		protected void CloseWorkbook()
		{
			lock (this)
			{
				if (this._Worksheet != null)
				{
					ReleaseComObject(this._Worksheet);
					this._Worksheet = null;
				}

				if (this._Workbook != null)
				{
					try
					{
						this._Workbook.Close(false, Type.Missing, Type.Missing);
					}
					finally
					{
						ReleaseComObject(this._Workbook);
						this._Workbook = null;
					}
				}

			}
		}
		protected void OpenWorkbook(string path)
		{
			if (path == null) throw new ArgumentNullException("path");

			lock (this)
			{
				Trace.TraceInformation("Opening Workbook from file '{0}'.", path);
				// The third argument false asks Excel to open the file for writing; Save still
				// checks ReadOnly because the file can open read-only anyway.
				this._Workbook = this._ExcelApp.Workbooks.Open(path,
					Type.Missing
					, false,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing);
				Trace.TraceInformation("Workbook from file '{0}' open.", path);

				if (this._Workbook.Sheets.Count == 0) throw new InvalidOperationException("Opened file does not contains any Sheets.");

				this._Worksheet = (Excel.Worksheet)this._Workbook.Worksheets[1];
			}
		}

		public void Open(string path)
		{
			if (path == null) throw new ArgumentNullException("path");
			if (path == string.Empty) throw new ArgumentException("Path is empty", "path");

			this._Path = path;

			// Any workbook opened earlier is closed unsaved before the new path is opened.
			this.CloseWorkbook();
			this.OpenWorkbook(path);
		}
		/// <summary>
		/// Date is the current time, not a value read from the sheet. If neither account row
		/// parses, AvailableAccounts stays empty and FromAccount stays null.
		/// </summary>
		public BatchPayment Process()
		{
			var batch = new BatchPayment
			{
				Date = DateTime.Now,
			};

			Excel.Range cell = null;
			try
			{
				cell = this._Worksheet.get_Range(_CompanyCell);
				if (cell != null) batch.Company = string.Format("{0}", cell.Value).Trim();

				for (int i = _AccRowStart; i <= _AccRowEnd; i++)
				{
					AccountNumber account = null;

					var numberCell = this._Worksheet.get_Range(_AccNumCol + i);
					var bankCell = this._Worksheet.get_Range(_AccBankCol + i);
					var number = numberCell.Value;
					var bank = bankCell.Value;
					ReleaseComObject(numberCell);
					ReleaseComObject(bankCell);

					// Number and bank code are joined as 'number/bank' before parsing, and a row
					// with either cell empty is skipped.
					if (number != null && bank != null && AccountNumber.TryParse(string.Format("{0}/{1}", number, bank), out account))
					{
						batch.AvailableAccounts.Add(account);
					}
				}
				if (batch.AvailableAccounts.Count > 0) batch.FromAccount = batch.AvailableAccounts[0];

				ReleaseComObject(cell);
				cell = this._Worksheet.get_Range(_TitleCell);
				batch.Title = string.Format("{0}", cell.Value).Trim();

				// AddRange enumerates the lazy ParseInvoices sequence at once, so its range is
				// read and released inside this try.
				batch.Invoices.AddRange(ParseInvoices(this._Worksheet));
			}
			finally
			{
				// The title range is released here; each earlier range is released once read.
				ReleaseComObject(cell);
				cell = null;
			}

			return batch;
		}

		private static IEnumerable<InvoiceData> ParseInvoices(Excel.Worksheet worksheet)
		{
			var usedRange = worksheet.UsedRange;
			var usedRows = usedRange.Rows;
			// Last used row: a used range starting at row 1 with 40 rows gives 40, making the
			// invoice range A12:N40.
			var maxRow = usedRange.Row + usedRows.Count - 1;
			ReleaseComObject(usedRows);
			ReleaseComObject(usedRange);

			Excel.Range range = null;
			try
			{
				range = worksheet.get_Range(string.Format("A{0}", _InvStart), string.Format("N{0}", maxRow));

				// A multi-cell Value is a 1-based object[,]; for any other value the cast yields
				// null and no invoice is produced.
				var data = (range != null ? range.Value : null) as object[,];
				if (data != null)
				{
					var last = data.GetUpperBound(0);
					for (int row = 1; row <= last; row++)
					{
						// Matrix row 1 is sheet row 12; rows for which the parser returns null are
						// skipped.
						var invoice = InvoiceDataExcelParser.ParseInvoiceFromMatrix(data, row);
						if (invoice != null) yield return invoice;
					}
				}
			}
			finally
			{
				if (range != null)
				{
					ReleaseComObject(range);
					range = null;
				}
			}
		}

		public void MarkAsPaid(ICollection<InvoiceData> invoices)
		{
			if (invoices == null) throw new ArgumentNullException("invoices");

			Excel.Range range = null;
			try
			{
				foreach (var invoice in invoices)
				{
					// Invoice Id 1 maps to sheet row 12, Id 3 to row 14.
					var row = _InvStart + invoice.Id - 1;
					range = this._Worksheet.get_Range(string.Format("A{0}", row), string.Format("IV{0}", row));
					// The paid date column (L) receives the payment timestamp.
					range[Type.Missing, InvoiceDataExcelParser.PaidDateColIndex] = DateTime.Now;
					var interior = range.Interior;
					interior.Color = _Yellow;
					ReleaseComObject(interior);
					ReleaseComObject(range);
					range = null;
				}
			}
			finally
			{
				if (range != null)
				{
					ReleaseComObject(range);
					range = null;
				}
			}
		}

		public void Save()
		{
			Trace.TraceInformation("Saving Workbook.");

			if (this._Workbook.ReadOnly) throw new InvalidOperationException(string.Format("File '{0}' is not writable.", this._Path));

			this._Workbook.Save();

			Trace.TraceInformation("Workbook saved.");
		}

		#region [ IComponent Members ]

		public ISite Site { get; set; }

		/// <summary>
		/// Closes every workbook in the application without saving, not only the one opened here,
		/// then quits Excel and raises Disposed. A second call finds _ExcelApp null and only raises
		/// Disposed again.
		/// </summary>
		public void Dispose()
		{
			if (this._ExcelApp != null)
			{
				// close opened books
				var books = this._ExcelApp.Workbooks;
				foreach (var book in books)
				{
					((Excel.Workbook)book).Close(false, Type.Missing, Type.Missing);
					ReleaseComObject(book);
				}
				ReleaseComObject(books);

				if (this._Workbook != null) ReleaseComObject(this._Workbook);
				this._Workbook = null;

				if (this._Worksheet != null) ReleaseComObject(this._Worksheet);
				this._Worksheet = null;

				this._ExcelApp.Quit();
				ReleaseComObject(this._ExcelApp);
				this._ExcelApp = null;
			}

			this.OnDisposed(EventArgs.Empty);
		}
		#endregion
	}
}
