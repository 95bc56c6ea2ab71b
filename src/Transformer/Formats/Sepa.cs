/*
 * Builds a SEPA credit transfer with the SepaWriter library, with the company and source account
 * as debtor and one transaction per invoice. It writes the result as a UTF-8 XML string with the
 * extension 'xml'.
 */
using System;
using System.IO;
using System.Text;
using Perrich.SepaWriter;
using Perrich.SepaWriter.Utils;

namespace Transformer.Formats
{
	public class Sepa : AbstractBankFormat
	{
		public override Encoding FileEncoding { get { return Encoding.UTF8; } }
		public override string FileExtension { get { return "xml"; } }

		protected override void _Write(BatchPayment batch, TextWriter writer)
		{
			writer.Write(this.CreateTransfer(batch).AsXmlString());
		}

		/// <summary>
		/// Uses the first five characters of the company with invalid characters and spaces
		/// removed, then the date as yyMMdd and the batch's hash code in hex. So 'ACME Trading'
		/// gives 'ACME/yyMMdd/' followed by at least two hex digits.
		/// </summary>
		private string GetMessageID(BatchPayment batch)
		{
			var company = StringUtils.RemoveInvalidChar(_TrimTo(batch.Company, 5)).Replace(" ", string.Empty);
			return string.Format("{0}/{1:yyMMdd}/{2:X2}", company, batch.Date, batch.GetHashCode());
		}

		/// <summary>
		/// Packs the symbols into the end-to-end ID: variable symbol 1234, specific symbol 0 and
		/// constant symbol 308 give '/VS0000001234/SS0000000000/KS0308'.
		/// </summary>
		private string GetEndToEndID(InvoiceData invoice)
		{
			var data = invoice.PaymentData;
			return string.Format("/VS{0:0000000000}/SS{1:0000000000}/KS{2:0000}", data.VariableSymbol, data.SpecificSymbol, (ushort)data.ConstantSymbol);
		}

		private SepaCreditTransfer CreateTransfer(BatchPayment batch)
		{
			var result = new SepaCreditTransfer
			{
				MessageIdentification = this.GetMessageID(batch),
				CreationDate = batch.Date,
				InitiatingPartyName = StringUtils.RemoveInvalidChar(_TrimTo(batch.Company, 140)),
				Debtor = new SepaIbanData
				{
					Name = StringUtils.RemoveInvalidChar(_TrimTo(batch.Company, 140)),
					Iban = batch.FromAccount.ToIban().Value,
					Bic = batch.FromAccount.Bic,
				},
			};

			foreach (var invoice in batch.Invoices)
			{
				result.AddCreditTransfer(this.CreateTransaction(invoice));
			}

			return result;
		}

		private SepaCreditTransferTransaction CreateTransaction(InvoiceData invoice)
		{
			return new SepaCreditTransferTransaction
			{
				Amount = invoice.PaymentData.Amount,
				RemittanceInformation = StringUtils.RemoveInvalidChar(_TrimTo(invoice.PaymentData.Note, 140)),
				EndToEndId = this.GetEndToEndID(invoice),
				Creditor = new SepaIbanData
				{
					Name = StringUtils.RemoveInvalidChar(_TrimTo(invoice.Supplier, 140)),
					Iban = invoice.PaymentData.Account.ToIban().Value,
					Bic = invoice.PaymentData.Account.Bic,
				},
			};
		}
	}
}
