/*
 * Writes one fixed-width line per invoice with no header or trailer, numbering lines from 0
 * through idx++.
 */
using System;
using System.IO;

namespace Transformer.Formats
{
	public class P01 : AbstractBankFormat
	{
		/// <summary>
		/// Pads on the left with spaces up to length and cuts longer text to its first length
		/// characters: 'ACME' with 6 gives '  ACME', and null gives only spaces.
		/// </summary>
		private static string _FormatString(string s, int length)
		{
			return (s ?? string.Empty).PadLeft(length).Substring(0, length);
		}

		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			var idx = 0;
			foreach (var invoice in batch.Invoices)
			{
				// Field 6 is the current time as yyMMdd, separate from the batch date in field 2;
				// the note appears twice, each as 140 characters.
				writer.WriteLine("{0:000000}{1:00}{2:yyMMdd}{3:0000}   {4:0000}   {5:000000000000000}{6:yyMMdd}{7:0000000000}{8:0000000000}{9:0000000000}{10:000000}{11:0000000000}{12:000000}{13:0000000000}{14}{15}{16}{17}{18}{19}{20}",
					idx++, "11", batch.Date,
					(ushort)batch.FromAccount.Bank,
					(ushort)invoice.PaymentData.Account.Bank,
					this._NormalizeAmount(invoice.PaymentData.Amount),
					DateTime.Now,
					(ushort)invoice.PaymentData.ConstantSymbol,
					invoice.PaymentData.VariableSymbol,
					invoice.PaymentData.SpecificSymbol,
					batch.FromAccount.Prefix,
					batch.FromAccount.Number,
					invoice.PaymentData.Account.Prefix,
					invoice.PaymentData.Account.Number,
					_FormatString(invoice.PaymentData.Note, 140),
					_FormatString(batch.Company, 20),
					_FormatString(invoice.Supplier, 20),
					new string(' ', 10),
					new string(' ', 10),
					_FormatString(invoice.PaymentData.Note, 140),
					_FormatString(string.Empty, 140));
			}
		}
	}
}
