/*
 * Carries the payment fields of one invoice: account, amount, the numeric symbols and a note.
 * InvoiceDataExcelParser fills them from spreadsheet cells and sets the amount only to a positive
 * value.
 */
#region

using System.Diagnostics;

#endregion

namespace Transformer
{
    [DebuggerDisplay("Account={Account}, Amount={Amount}, VS={VariableSymbol}, CS={ConstantSymbol}")]
    public class PaymentData
    {
        public ulong SpecificSymbol { get; set; }
        public ConstantSymbol ConstantSymbol { get; set; }
        public AccountNumber Account { get; set; }
        public ulong VariableSymbol { get; set; }
        public decimal Amount { get; set; }
        public string Note { get; set; }
    }
}
