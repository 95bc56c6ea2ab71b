/*
 * Runs the form end to end on a sheet of three invoices. It shows the form, checks which formats
 * are offered for the sheet's debit account, ticks the first and third rows and exports as CSV. It
 * then checks the status text, the grid's paid dates, the written file and the saved workbook.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Transformer.Formats;
using Transformer.Forms;
using Xunit;

namespace Transformer.Tests
{
	public class MainFormTests
	{
		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		[Fact]
		public void ExportWritesTheCheckedInvoicesAndMarksThemPaid()
		{
			var path = ExcelProcessorTests.WriteSheet(
				new object[] { 1, "First", 1234567890, 200, 111, 10.5 },
				new object[] { 2, "Second", 1234567890, 200, 222, 20 },
				new object[] { 3, "Third", 1234567890, 200, 333, 30 });

			string exported;
			// Show raises Load, which opens the workbook because CurrentFileName is already set.
			using (var form = new MainForm { CurrentFileName = path })
			{
				form.Show();
				var formats = Find<ComboBox>(form, "_formatComboBox");
				Assert.Equal(new[] { "CLR", "CSV", "HTML", "SEPA" }, formats.Items.Cast<IBankFormat>().Select(f => f.Name));

				var grid = Find<DataGridView>(form, "_invoicesGridView");
				grid.Rows[0].Cells[0].Value = true;
				grid.Rows[2].Cells[0].Value = true;
				formats.SelectedIndex = 1;
				Find<Button>(form, "_exportButton").PerformClick();

				exported = Path.Combine(Path.GetDirectoryName(path), new Csv().GetFileName(new BatchPayment { Date = DateTime.Now }));
				Assert.Contains(exported, form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
				// Column 8 is the paid date. After the reload it is filled only for exported rows.
				Assert.NotNull(grid.Rows[0].Cells[8].Value);
				Assert.Null(grid.Rows[1].Cells[8].Value);
			}

			// Skips the first line of the file. The third semicolon-separated field of each
			// remaining line is the supplier.
			var lines = File.ReadAllLines(exported).Skip(1).Select(line => line.Split(';')[2]);
			Assert.Equal(new[] { "First", "Third" }, lines);
			using (var book = new XLWorkbook(path))
			{
				var paid = Enumerable.Range(12, 3).Where(row => book.Worksheet(1).Cell(row, 12).Value.IsDateTime);
				Assert.Equal(new[] { 12, 14 }, paid);
			}
		}
	}
}
