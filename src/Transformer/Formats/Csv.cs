/*
 * Writes a semicolon-separated table: one header row of Slovak column titles, then one row per
 * invoice, flushing after each row.
 */
using System.IO;
using System.Collections.Generic;

namespace Transformer.Formats
{
	public class Csv : AbstractBankFormat
	{
		private const string Separator = ";";

		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			List<string> parts = new List<string>();

			// header
			parts.Add("P.č. Špecif.  symbol");
			parts.Add("Konšt.  symbol");
			parts.Add("Dodávateľ");
			parts.Add("Predčíslie");
			parts.Add("Číslo účtu");
			parts.Add("Kód banky");
			parts.Add("Číslo faktúry-Variabilný symbol");
			parts.Add("Cena s DPH");
			parts.Add("Dátum prijatia faktúry");
			parts.Add("Dátum splatnosti");
			parts.Add("Uhradená dňa");
			parts.Add("Poznámka");

			// The header has twelve entries, and each body row below adds twelve in the same
			// order.
			writer.Write(string.Join(Separator, parts.ToArray()));
			writer.WriteLine();

			writer.Flush();

			foreach (var invoice in batch.Invoices)
			{
				parts.Clear();

				// body
				parts.Add(invoice.PaymentData.SpecificSymbol.ToString());
				// Constant symbol and bank code are cast to ushort and printed without padding.
				parts.Add(((ushort)invoice.PaymentData.ConstantSymbol).ToString());
				parts.Add(invoice.Supplier ?? string.Empty);
				parts.Add(invoice.PaymentData.Account.Prefix.ToString());
				parts.Add(invoice.PaymentData.Account.Number.ToString());
				parts.Add(((ushort)invoice.PaymentData.Account.Bank).ToString());
				parts.Add(invoice.PaymentData.VariableSymbol.ToString());
				// F2 follows the current culture, which is en-US on a thread that created an
				// ExcelProcessor, giving for example '1234.50'.
				parts.Add(string.Format("{0:F2}", invoice.PaymentData.Amount));
				// The quoted slashes keep the dd/MM/yyyy separators fixed whatever the culture's
				// date separator is.
				parts.Add(string.Format("{0:dd'/'MM'/'yyyy}", invoice.ReceiptDate));
				parts.Add(string.Format("{0:dd'/'MM'/'yyyy}", invoice.DueDate));
				parts.Add(string.Format("{0:dd'/'MM'/'yyyy}", invoice.PaidDate));
				parts.Add(invoice.PaymentData.Note ?? string.Empty);

				writer.Write(string.Join(Separator, parts.ToArray()));
				writer.WriteLine();

				writer.Flush();
			}
		}
	}
}
