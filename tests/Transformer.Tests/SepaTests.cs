/*
 * Checks that Sepa.Write renders a BatchPayment as pain.001.001.03 credit-transfer XML, and that
 * AccountNumber parses "prefix-number/bank" text, builds IBANs and maps bank codes to BICs. The
 * writer test writes a two-invoice batch to a StringWriter and parses it back with XDocument to
 * check the payment block and each transfer in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Transformer.Formats;
using Xunit;

namespace Transformer.Tests
{
	public class SepaTests
	{
		/// <summary>
		/// Every element lookup must be qualified with this namespace, or Element and Descendants
		/// find nothing.
		/// </summary>
		private static readonly XNamespace Ns = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";

		/// <summary>
		/// Specific symbol 7 and constant symbol 308 are fixed, so only supplier, account, amount
		/// and variable symbol vary per invoice.
		/// </summary>
		private static InvoiceData Invoice(string supplier, string account, decimal amount, ulong variableSymbol)
		{
			return new InvoiceData
			{
				Supplier = supplier,
				PaymentData = new PaymentData
				{
					Account = AccountNumber.Parse(account),
					Amount = amount,
					VariableSymbol = variableSymbol,
					SpecificSymbol = 7,
					ConstantSymbol = (ConstantSymbol)308,
					Note = "Invoice " + variableSymbol,
				},
			};
		}

		[Fact]
		public void WriteGivesACreditTransferOfTheBatch()
		{
			var batch = new BatchPayment { Company = "Acme s.r.o.", Date = new DateTime(2026, 6, 1), FromAccount = AccountNumber.Parse("19-8742637541/0900") };
			batch.Invoices.Add(Invoice("Žilinská a.s.", "1234567890/0200", 10.5m, 1234));
			batch.Invoices.Add(Invoice("Beta", "2-1111111111/1100", 20m, 5678));

			var writer = new StringWriter();
			new Sepa().Write(batch, writer);
			var xml = XDocument.Parse(writer.ToString());

			Assert.Equal("UTF-8", xml.Declaration.Encoding);
			var payment = xml.Descendants(Ns + "PmtInf").Single();
			Assert.Equal("2", payment.Element(Ns + "NbOfTxs").Value);
			// The control sum is 10.5 + 20 = 30.50, written with two decimals.
			Assert.Equal("30.50", payment.Element(Ns + "CtrlSum").Value);
			// For 19-8742637541/0900 the IBAN is SK, check digits 62, bank 0900, prefix padded to
			// 000019, then the ten-digit number.
			Assert.Equal("SK6209000000198742637541", payment.Element(Ns + "DbtrAcct").Value);
			Assert.Equal("GIBASKBX", payment.Element(Ns + "DbtrAgt").Value);

			var transfers = payment.Elements(Ns + "CdtTrfTxInf").ToList();
			Assert.Equal(new[] { "10.50", "20.00" }, transfers.Select(t => t.Descendants(Ns + "InstdAmt").Single().Value));
			Assert.Equal(new[] { "SUBASKBX", "TATRSKBX" }, transfers.Select(t => t.Element(Ns + "CdtrAgt").Value));
			Assert.Equal(batch.Invoices[1].PaymentData.Account.ToIban().Value, transfers[1].Element(Ns + "CdtrAcct").Value);
			// Variable symbol 1234 and specific symbol 7 are padded to ten digits, and constant
			// symbol 308 to four.
			Assert.Equal("/VS0000001234/SS0000000007/KS0308", transfers[0].Descendants(Ns + "EndToEndId").Single().Value);
			// The expected creditor name is "Žilinská a.s." with its non-ASCII letters removed.
			Assert.Equal("ilinsk a.s.", transfers[0].Element(Ns + "Cdtr").Value);
		}

		[Fact]
		public void AccountNumberParseAndIbanRules()
		{
			var account = AccountNumber.Parse("19-8742637541/1200");
			Assert.Equal(19UL, account.Prefix);
			Assert.Equal(8742637541UL, account.Number);
			Assert.Equal((Bank)1200, account.Bank);
			Assert.Equal("SK3112000000198742637541", account.ToIban().Value);
			Assert.Equal("SK31 1200 0000 1987 4263 7541", account.ToIban().PrintableFormValue);

			var withoutPrefix = AccountNumber.Parse("1234567890/0200");
			Assert.Equal(0UL, withoutPrefix.Prefix);
			Assert.Equal(Bank.VUB, withoutPrefix.Bank);
			Assert.Equal("COBASKBX", AccountNumber.Parse("1234567890/8050").Bic);
			Assert.Equal("KOMBSKBA", AccountNumber.Parse("1234567890/8100").Bic);

			// Empty text, "1/2", and a number with no bank code must each fail with
			// FormatException.
			foreach (var wrong in new[] { "", "1/2", "1234567890" })
				Assert.Throws<FormatException>(() => AccountNumber.Parse(wrong));
		}

		[Fact]
		public void BicIsNotSupportedForBanksWithoutOne()
		{
			Assert.Throws<NotSupportedException>(() => new AccountNumber(1, Bank.None).Bic);
			// Bank 1200 parses and yields an IBAN, yet reading Bic throws, as it does for
			// Bank.None.
			Assert.Throws<NotSupportedException>(() => AccountNumber.Parse("19-8742637541/1200").Bic);
		}
	}
}
