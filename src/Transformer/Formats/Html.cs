/*
 * Renders a printable HTML batch payment order in Slovak. It has a heading, then a table with the
 * source account, its bank code, the batch total and the date. A second table has one row per
 * invoice with the destination account, bank code, amount and the three payment symbols.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Transformer.Formats
{
	public class Html : AbstractBankFormat
	{
		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			writer.WriteLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");

			writer.WriteLine("<html>");

			writer.WriteLine("<head>");
			// The declared charset is the web name of Encoding.Default, the same encoding as the
			// FileEncoding this class inherits.
			writer.WriteLine("<meta http-equiv='Content-Type' content='text/html; charset={0}'>", Encoding.Default.WebName);
			writer.WriteLine("</head>");

			writer.WriteLine("<body style='width: 1000px; margin: 0 auto; font: 13px Tahoma'>");
			writer.WriteLine("<h1 style='text-align: center'>Hromadný príkaz na úhradu</h1>");

			// Bank is written with its own ToString here, unlike the zero-padded ushort code used
			// in the tables.
			writer.WriteLine("<span>Pobočke {0}</span><br><br>", batch.FromAccount.Bank);

			// -----
			writer.WriteLine("<table border='2' cellpadding='4' cellspacing='0' style='border-collapse: collapse'>");
			writer.WriteLine("<thead>");
			writer.Write("<tr>");

			writer.Write("<th width='175'>Na ťarchu účtu číslo</th>");
			writer.Write("<th width='85'>Kód banky</th>");
			writer.Write("<th width='175'>Zaúčtuje celkom EUR</th>");
			writer.Write("<th width='85'>Dňa</th>");

			writer.WriteLine("</tr>");
			writer.WriteLine("</thead>");

			writer.WriteLine("<tbody>");

			writer.Write("<tr>");

			// The prefix is unpadded and the number is padded to ten digits: prefix 19 and number
			// 123456 give '19-0000123456'.
			writer.Write("<td align='right'>{0:0}-{1:0000000000}</td>", batch.FromAccount.Prefix, batch.FromAccount.Number);
			writer.Write("<td align='right'>{0:0000}</td>", (ushort)batch.FromAccount.Bank);
			// The total uses F2 in the current culture, giving '1234.50' under en-US, while
			// invoice amounts below use Slovak formatting.
			writer.Write("<td align='right'>{0:F2}</td>", batch.Sum);

			writer.Write("<td align='right'>{0:dd.MM.yyyy}</td>", batch.Date);

			writer.WriteLine("</tr>");

			writer.WriteLine("</tbody>");
			writer.WriteLine("</table>");

			// -----
			writer.WriteLine("<br><br>");

			writer.WriteLine("<table border='2' cellpadding='4' cellspacing='0' style='border-collapse: collapse'>");
			writer.WriteLine("<thead>");
			writer.Write("<tr>");

			writer.Write("<th rowspan='2' width='175'>V prospech účtu čislo</th>");
			writer.Write("<th rowspan='2' width='85'>Kód banky</th>");
			writer.Write("<th rowspan='2' width='175'>Čiastky v EUR</th>");
			// The header takes two rows: the first three columns span both, and 'Symbol platieb'
			// spans the three symbol columns of the second row.
			writer.Write("<th colspan='3'>Symbol platieb</th>");

			writer.Write("</tr>");
			writer.Write("<tr>");

			writer.Write("<th width='85'>Variabilný</th>");
			writer.Write("<th width='85'>Konštantný</th>");
			writer.Write("<th width='85'>Špecifický</th>");

			writer.WriteLine("</tr>");
			writer.WriteLine("</thead>");

			writer.WriteLine("<tbody>");

			foreach (var invoice in batch.Invoices)
			{
				writer.Write("<tr>");

				writer.Write("<td align='right'>{0:0}-{1:0000000000}</td>", invoice.PaymentData.Account.Prefix, invoice.PaymentData.Account.Number);
				writer.Write("<td align='right'>{0:0000}</td>", (ushort)invoice.PaymentData.Account.Bank);
				// N2 with sk-SK groups thousands and uses a decimal comma, so 1234.5 shows as 1
				// 234,50 with a space-like group separator.
				writer.Write("<td align='right'>{0}</td>", invoice.PaymentData.Amount.ToString("N2", new CultureInfo("sk-SK").NumberFormat));

				writer.Write("<td align='right'>{0}</td>", invoice.PaymentData.VariableSymbol);
				writer.Write("<td align='right'>{0:0000}</td>", (ushort)invoice.PaymentData.ConstantSymbol);
				writer.Write("<td align='right'>{0}</td>", invoice.PaymentData.SpecificSymbol);

				writer.WriteLine("</tr>");
			}

			writer.WriteLine("</tbody>");
			writer.WriteLine("</table>");

			// --
			writer.WriteLine("</body>");

			writer.WriteLine("</html>");
		}
	}
}
