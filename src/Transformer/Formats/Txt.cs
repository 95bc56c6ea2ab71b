/*
 * Writes one pipe-separated line per invoice with the amount, the source account number, today's
 * date twice, the destination account, the supplier and the symbols.
 */
using System;
using System.Globalization;
using System.IO;

namespace Transformer.Formats
{
	public class Txt : AbstractBankFormat
	{
		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			foreach (var invoice in batch.Invoices)
			{
				// The amount is formatted beforehand with the invariant culture, so it always uses
				// a dot; F2 has no effect on a string argument.
				writer.WriteLine("EUR|{0:F2}|{1:0000000000}|{2:yyyyMMdd}|{2:yyyyMMdd}|{3:0000000000}|{4}|{5:0000}|{6}|{7:0000}|{8}|{9}|1||||",
					invoice.PaymentData.Amount.ToString("F2", CultureInfo.InvariantCulture), batch.FromAccount.Number, DateTime.Now,
					invoice.PaymentData.Account.Number, invoice.PaymentData.Account.Prefix, (ushort)invoice.PaymentData.Account.Bank, _TrimTo(invoice.Supplier, 20), (ushort)invoice.PaymentData.ConstantSymbol,
					invoice.PaymentData.VariableSymbol,
					invoice.PaymentData.SpecificSymbol);
			}
		}
	}
}
