/*
 * Writes a fixed-layout text file: three header lines with the batch date, source bank, source
 * account and total in cents, then one line per invoice and two closing lines.
 */
using System.IO;

namespace Transformer.Formats
{
	public class Kpc : AbstractBankFormat
	{
		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			writer.WriteLine("UHL1{0:ddMMyy}                    0000000000000000000000000000", batch.Date, batch.FromAccount.Number);
			writer.WriteLine("1 1501 000000 {0:0000}", (ushort)batch.FromAccount.Bank);
			// The batch total is written as 14-digit cents, so 1550 becomes '00000000001550'.
			writer.WriteLine("2 {0:000000}-{1:0000000000} {2:00000000000000} {3:ddMMyy}", batch.FromAccount.Prefix, batch.FromAccount.Number, this._NormalizeAmount(batch.Sum), batch.Date);
			writer.Flush();

			foreach (var invoice in batch.Invoices)
			{
				var account = string.Format("{0:000000}-{1:0000000000}", invoice.PaymentData.Account.Prefix, invoice.PaymentData.Account.Number);
				var amount = string.Format("{0:0000000000}", this._NormalizeAmount(invoice.PaymentData.Amount));
				var vs = string.Format("{0:0000000000}", invoice.PaymentData.VariableSymbol);
				// Joins the destination bank code and the constant symbol into eight digits: bank
				// 1100 and constant symbol 308 give '11000308'.
				var ks = string.Format("{0:0000}{1:0000}", (ushort)invoice.PaymentData.Account.Bank, (ushort)invoice.PaymentData.ConstantSymbol);
				var ss = string.Format("{0:0000000000}", invoice.PaymentData.SpecificSymbol);

				writer.WriteLine("{0} {1} {2} {3} {4} AV:{5}", account, amount, vs, ks, ss, _TrimTo(invoice.Supplier, 35));
				writer.Flush();
			}

			writer.WriteLine("3 +");
			writer.WriteLine("5 +");
			writer.Flush();
		}
	}
}
