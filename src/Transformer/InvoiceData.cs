/*
 * Holds one invoice row: its row index as Id, supplier text, the payment details and four nullable
 * dates, which stay null when their cells held no usable value.
 */
#region

using System;
using System.Diagnostics;

#endregion

namespace Transformer
{
    [DebuggerDisplay("Id={Id}, Account={PaymentData.Account}, Amount={PaymentData.Amount}, DueDate={DueDate?.ToString(\"yyyy-MM-dd\")}, PaidDate={PaidDate?.ToString(\"yyyy-MM-dd\")}")]
    public class InvoiceData
    {
        public int Id { get; set; }
        public string Supplier { get; set; }

        public PaymentData PaymentData { get; set; }

        public DateTime? CreateDate { get; set; }
        public DateTime? ReceiptDate { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? PaidDate { get; set; }
    }
}
