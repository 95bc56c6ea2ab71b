/*
 * Holds one batch of payments read from a workbook: header values, the source account chosen from
 * the parsed accounts, and the invoices, whose amounts Sum adds up.
 */
using System;
using System.Collections.Generic;

namespace Transformer
{
	public class BatchPayment
	{
		private readonly List<AccountNumber> _AvailableAccounts = new List<AccountNumber>(2);

		private readonly List<InvoiceData> _Invoices = new List<InvoiceData>(50);

		public string Title { get; set; }

		public string Company { get; set; }

		public AccountNumber FromAccount { get; set; }

		public List<AccountNumber> AvailableAccounts { get { return _AvailableAccounts; } }

		public DateTime Date { get; set; }

		public List<InvoiceData> Invoices { get { return _Invoices; } }

		/// <summary>
		/// Adds every invoice's PaymentData.Amount; with no invoices the result is zero, and
		/// amounts 10.50 and 4.25 give 14.75.
		/// </summary>
		public decimal Sum
		{
			get
			{
				if (Invoices == null) return decimal.Zero;

				decimal result = default(decimal);
				foreach (var inv in Invoices)
				{
					result += inv.PaymentData.Amount;
				}

				return result;
			}
		}
	}
}
