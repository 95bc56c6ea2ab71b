/*
 * Writes a block of tagged lines for each invoice, numbered from 1, then a summary with the
 * invoice count and total in cents.
 */
using System.IO;

namespace Transformer.Formats
{
	public class Clr : AbstractBankFormat
	{
		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			var idx = 0;
			foreach (var invoice in batch.Invoices)
			{
				// idx is incremented before use, so the first invoice is record 1.
				idx++;

				// header
				writer.WriteLine("HD:11 {0:yyyyMMdd} {1:0000} {2} {3:0000}", batch.Date, (ushort)batch.FromAccount.Bank, idx, (ushort)invoice.PaymentData.Account.Bank);

				// amount
				writer.WriteLine("KC:{0} {1:yyyyMMdd} EUR", this._NormalizeAmount(invoice.PaymentData.Amount), batch.Date);
				writer.WriteLine("ID:{0:yyyyMMdd} {1}", batch.Date, idx);

				// source account
				writer.WriteLine("UD:{0:000000} {1:0000000000}", batch.FromAccount.Prefix, batch.FromAccount.Number);
				writer.WriteLine("AD:{0}", invoice.PaymentData.SpecificSymbol);
				writer.WriteLine("DI:{0}", _TrimTo(batch.Company, 35));

				// destination account
				writer.WriteLine("UK:{0:000000} {1:0000000000}", invoice.PaymentData.Account.Prefix, invoice.PaymentData.Account.Number);
				// AK pads the variable symbol to ten digits, while ZD and ZK below pad it to
				// eight.
				writer.WriteLine("AK:{0:0000000000}", invoice.PaymentData.VariableSymbol);
				writer.WriteLine("KI:{0}", _TrimTo(invoice.Supplier, 35));
				writer.WriteLine("EC:{0:0000}", (ushort)invoice.PaymentData.ConstantSymbol);

				// symbols
				writer.WriteLine("ZD:{0:00000000}", invoice.PaymentData.VariableSymbol);
				writer.WriteLine("ZK:{0:00000000}", invoice.PaymentData.VariableSymbol);
			}

			// summary
			// sum
			writer.WriteLine("HD:51 {0:yyyyMMdd} {1:0000} 0 {1:0000}", batch.Date, (ushort)batch.FromAccount.Bank);
			writer.WriteLine("IN:1 {0}", idx);
			// The total is Sum in cents: invoices of 10.00 and 5.50 give 'S1:2 1550'.
			writer.WriteLine("S1:{0} {1}", idx, this._NormalizeAmount(batch.Sum));
		}
	}
}
