// Replaces the outside SEPA writer library, which cannot be had here: own code written from
// Sepa.cs's calls, with only the members that it calls.

#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

#endregion

namespace Perrich.SepaWriter
{
    public class SepaIbanData
    {
        public string Name { get; set; }
        public string Iban { get; set; }
        public string Bic { get; set; }
    }

    public class SepaCreditTransferTransaction
    {
        public decimal Amount { get; set; }
        public string RemittanceInformation { get; set; }
        public string EndToEndId { get; set; }
        public SepaIbanData Creditor { get; set; }
    }

    /// <summary>
    /// A credit transfer initiation, ISO 20022 pain.001.001.03, with one payment information block.
    /// </summary>
    public class SepaCreditTransfer
    {
        private static readonly XNamespace _Ns = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";

        private readonly List<SepaCreditTransferTransaction> _Transactions = new List<SepaCreditTransferTransaction>();

        public string MessageIdentification { get; set; }
        public DateTime CreationDate { get; set; }
        public string InitiatingPartyName { get; set; }
        public SepaIbanData Debtor { get; set; }

        public void AddCreditTransfer(SepaCreditTransferTransaction transfer)
        {
            _Transactions.Add(transfer);
        }

        /// <summary>
        /// Nothing is checked before writing, so a transfer with no transactions still gives XML.
        /// The SepaWriter library throws SepaRuleException in that case.
        /// </summary>
        public string AsXmlString()
        {
            var count = _Transactions.Count.ToString(CultureInfo.InvariantCulture);
            var sum = ToAmount(_Transactions.Sum(t => t.Amount));

            var document = new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement(_Ns + "Document",
                    new XElement(_Ns + "CstmrCdtTrfInitn",
                        new XElement(_Ns + "GrpHdr",
                            new XElement(_Ns + "MsgId", MessageIdentification),
                            new XElement(_Ns + "CreDtTm", CreationDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)),
                            new XElement(_Ns + "NbOfTxs", count),
                            new XElement(_Ns + "CtrlSum", sum),
                            new XElement(_Ns + "InitgPty", new XElement(_Ns + "Nm", InitiatingPartyName))),
                        new XElement(_Ns + "PmtInf",
                            new XElement(_Ns + "PmtInfId", MessageIdentification),
                            new XElement(_Ns + "PmtMtd", "TRF"),
                            new XElement(_Ns + "NbOfTxs", count),
                            new XElement(_Ns + "CtrlSum", sum),
                            new XElement(_Ns + "PmtTpInf", new XElement(_Ns + "SvcLvl", new XElement(_Ns + "Cd", "SEPA"))),
                            new XElement(_Ns + "ReqdExctnDt", CreationDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                            new XElement(_Ns + "Dbtr", new XElement(_Ns + "Nm", Debtor.Name)),
                            Account("DbtrAcct", Debtor),
                            Agent("DbtrAgt", Debtor),
                            new XElement(_Ns + "ChrgBr", "SLEV"),
                            _Transactions.Select(ToXml)))));

            return document.Declaration + Environment.NewLine + document;
        }

        private static XElement ToXml(SepaCreditTransferTransaction transfer)
        {
            return new XElement(_Ns + "CdtTrfTxInf",
                new XElement(_Ns + "PmtId", new XElement(_Ns + "EndToEndId", transfer.EndToEndId)),
                new XElement(_Ns + "Amt", new XElement(_Ns + "InstdAmt", new XAttribute("Ccy", "EUR"), ToAmount(transfer.Amount))),
                Agent("CdtrAgt", transfer.Creditor),
                new XElement(_Ns + "Cdtr", new XElement(_Ns + "Nm", transfer.Creditor.Name)),
                Account("CdtrAcct", transfer.Creditor),
                new XElement(_Ns + "RmtInf", new XElement(_Ns + "Ustrd", transfer.RemittanceInformation)));
        }

        private static XElement Account(string name, SepaIbanData party)
        {
            return new XElement(_Ns + name, new XElement(_Ns + "Id", new XElement(_Ns + "IBAN", party.Iban)));
        }

        private static XElement Agent(string name, SepaIbanData party)
        {
            return new XElement(_Ns + name, new XElement(_Ns + "FinInstnId", new XElement(_Ns + "BIC", party.Bic)));
        }

        private static string ToAmount(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
