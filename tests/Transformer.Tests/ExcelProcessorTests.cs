/*
 * Tests ExcelProcessor on workbooks that ClosedXML builds. WriteSheet lays out a payment sheet in
 * a fresh temporary folder, and MainFormTests reuses it. One test reads the sheet through Open and
 * Process, checks which rows become invoices and how their amounts parse, then marks every invoice
 * paid and looks for dates in column 12 of the saved file. The other test checks that an empty
 * path is rejected.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace Transformer.Tests
{
	public class ExcelProcessorTests
	{
		/// <summary>
		/// Writes a payment sheet with row 1 empty: company C2, an invalid and a valid debit account,
		/// title C9, and invoice rows from 12 as given (specific symbol, supplier, account number,
		/// bank, variable symbol, amount).
		/// </summary>
		internal static string WriteSheet(params object[][] invoices)
		{
			// A new GUID-named folder per call keeps the workbook, and any file exported beside
			// it, apart from other runs.
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.DirectorySeparatorChar.ToString());
			Directory.CreateDirectory(path);
			path = Path.Combine(path, "payments.xlsx");

			using (var book = new XLWorkbook())
			{
				var sheet = book.AddWorksheet("Payments");
				sheet.Cell("C2").Value = "Acme s.r.o.";
				// Row 7 holds an account that cannot be read. Row 8 holds the valid one, whose
				// bank 900 reads back padded as 0900.
				sheet.Cell("C7").Value = "none";
				sheet.Cell("D7").Value = "x";
				sheet.Cell("C8").Value = "19-8742637541";
				sheet.Cell("D8").Value = 900;
				sheet.Cell("C9").Value = "June payments";
				for (var i = 0; i < invoices.Length; i++)
				{
					var row = sheet.Row(12 + i);
					row.Cell(1).Value = XLCellValue.FromObject(invoices[i][0]);
					row.Cell(2).Value = 308;
					row.Cell(3).Value = XLCellValue.FromObject(invoices[i][1]);
					row.Cell(5).Value = XLCellValue.FromObject(invoices[i][2]);
					row.Cell(6).Value = XLCellValue.FromObject(invoices[i][3]);
					row.Cell(7).Value = XLCellValue.FromObject(invoices[i][4]);
					row.Cell(8).Value = XLCellValue.FromObject(invoices[i][5]);
					row.Cell(11).Value = new DateTime(2026, 6, 30);
				}
				book.SaveAs(path);
			}

			return path;
		}

		[Fact]
		public void ProcessReadsTheBatchAndMarkAsPaidSavesTimestamps()
		{
			// The "Total" row has no account and "Zero" has amount 0, and neither becomes an
			// invoice. The text "12,50" parses to 12.50. The invoices therefore sit in sheet rows
			// 12, 15 and 16.
			var path = WriteSheet(
				new object[] { 1, "First", 1234567890, 200, 111, 10.5 },
				new object[] { 2, "Total", null, null, null, 99 },
				new object[] { 3, "Zero", 1234567890, 200, 333, 0 },
				new object[] { 4, "Text amount", 1234567890, 1100, 444, "12,50" },
				new object[] { 5, "Last", 1234567890, 900, 555, 7 });

			using (var processor = new ExcelProcessor())
			{
				processor.Open(path);
				var batch = processor.Process();

				Assert.Equal("Acme s.r.o.", batch.Company);
				Assert.Equal("June payments", batch.Title);
				Assert.Equal("19-8742637541/0900", batch.AvailableAccounts.Single().ToString());
				// With one valid account, Process preselects it as the debit account.
				Assert.Same(batch.AvailableAccounts[0], batch.FromAccount);
				Assert.Equal(new[] { "First", "Text amount", "Last" }, batch.Invoices.Select(i => i.Supplier));
				Assert.Equal(12.50m, batch.Invoices[1].PaymentData.Amount);
				Assert.Equal(new DateTime(2026, 6, 30), batch.Invoices[2].DueDate);

				processor.MarkAsPaid(batch.Invoices);
				processor.Save();
			}

			using (var book = new XLWorkbook(path))
			{
				// Scans sheet rows 12 to 16. Only the rows of marked invoices should hold a date
				// in column 12.
				var paid = Enumerable.Range(12, 5).Where(row => book.Worksheet(1).Cell(row, 12).Value.IsDateTime);
				Assert.Equal(new[] { 12, 15, 16 }, paid);
			}
		}

		[Fact]
		public void OpenRejectsAnEmptyPath()
		{
			using (var processor = new ExcelProcessor())
			{
				Assert.Throws<ArgumentException>(() => processor.Open(""));
			}
		}
	}
}
