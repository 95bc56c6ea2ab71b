/*
 * Turns one row of a two-dimensional cell array into an InvoiceData, reading the fixed column
 * positions given by the constants. Optional cells that are missing or fail to parse leave
 * defaults in place. A missing or zero account number, or a non-positive amount, makes the whole
 * row return null. Numbers are parsed from each cell's ToString text, and dates come only from
 * cells that already hold DateTime.
 */
#region

using System;
using System.Globalization;
using System.Linq;

#endregion

namespace Transformer
{
    public class InvoiceDataExcelParser
    {
        /// <summary>
        /// These index the second dimension of the matrix; column 13 is not read.
        /// </summary>
        public const int SpecificSymbolColIndex = 1;
        public const int ConstantSymbolColIndex = 2;
        public const int SupplierColIndex = 3;
        public const int AccountPrefixColIndex = 4;
        public const int AccountNumberColIndex = 5;
        public const int AccountBankColIndex = 6;
        public const int VariableSymbolColIndex = 7;
        public const int AmountColIndex = 8;
        public const int CreateDateColIndex = 9;
        public const int ReceiptDateColIndex = 10;
        public const int DueDateColIndex = 11;
        public const int PaidDateColIndex = 12;
        public const int NoteColIndex = 14;

        /// <summary>
        /// The row index i is both the first array index and the invoice Id. An out-of-range index
        /// throws from the array access.
        /// </summary>
        public static InvoiceData ParseInvoiceFromMatrix(object[,] matrix, int i)
        {
            var invoice = new InvoiceData
                {PaymentData = new PaymentData {Account = new AccountNumber()}, Id = i};

            // Reading individual cells from row.
            object obj = null;

            ulong ulval;

            obj = matrix[i, SpecificSymbolColIndex];
            if (null != obj && ulong.TryParse(obj.ToString(), out ulval))
            {
                invoice.PaymentData.SpecificSymbol = ulval;
            }

            uint uintval;
            obj = matrix[i, ConstantSymbolColIndex];
            if (null != obj && uint.TryParse(obj.ToString(), out uintval))
            {
                // Any uint is cast, whether or not ConstantSymbol names it.
                invoice.PaymentData.ConstantSymbol = (ConstantSymbol) uintval;
            }

            obj = matrix[i, SupplierColIndex];
            invoice.Supplier = null != obj ? obj.ToString() : null;

            // Parsing account prefix with inval checking.
            obj = matrix[i, AccountPrefixColIndex];
            if (null != obj && uint.TryParse(obj.ToString(), out uintval))
            {
                invoice.PaymentData.Account.Prefix = uintval;
            }

            // Parsing account number with inval checking.
            obj = matrix[i, AccountNumberColIndex];
            if (null == obj)
            {
                return null;
            }
            // An account number of 0 counts as missing, so a row with "0" is skipped like an empty
            // one.
            if (!ulong.TryParse(obj.ToString(), out ulval) || ulval == 0)
            {
                return null;
            }
            invoice.PaymentData.Account.Number = ulval;

            ushort ushortval;
            obj = matrix[i, AccountBankColIndex];
            if (null != obj && ushort.TryParse(obj.ToString(), out ushortval))
            {
                // A missing or unparsable bank leaves Bank.None.
                invoice.PaymentData.Account.Bank = (Bank) ushortval;
            }

            obj = matrix[i, VariableSymbolColIndex];
            if (null != obj && ulong.TryParse(obj.ToString(), out ulval))
            {
                invoice.PaymentData.VariableSymbol = ulval;
            }

            // Parsing amount with inval checking.
            obj = matrix[i, AmountColIndex];
            var nullableAmount = ParseDecimal(obj);
            if (!nullableAmount.HasValue)
            {
                return null;
            }
            invoice.PaymentData.Amount = nullableAmount.Value;

            obj = matrix[i, CreateDateColIndex];
            // The as cast yields null for text or numeric cells, so only real DateTime values are
            // kept.
            invoice.CreateDate = obj as DateTime?;

            obj = matrix[i, ReceiptDateColIndex];
            invoice.ReceiptDate = obj as DateTime?;

            obj = matrix[i, DueDateColIndex];
            invoice.DueDate = obj as DateTime?;

            obj = matrix[i, PaidDateColIndex];
            if (obj is DateTime)
            {
                invoice.PaidDate = (DateTime?) obj;
            }
            else if (obj is string)
            {
                invoice.PaidDate = DateTime.Now.Date;
            }

            obj = matrix[i, NoteColIndex];
            invoice.PaymentData.Note = null != obj ? obj.ToString() : null;
            return invoice;
        }

        private static decimal? ParseDecimal(object obj)
        {
            // Starts at -1 so that a null cell ends non-positive and returns null. A failed
            // TryParse sets value to 0, which is also rejected.
            var value = decimal.MinusOne;
            if (obj is decimal)
            {
                value = (decimal) obj;
            }
            else if (obj is double)
            {
                value = Convert.ToDecimal((double) obj);
            }
            else if (null != obj)
            {
                // Commas become dots, so "12,50" reads as 12.50, while "1.234,50" becomes
                // "1.234.50" and fails.
                decimal.TryParse(obj.ToString().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
            }

            // Rounds half away from zero, so 10.005 becomes 10.01. A value of 0.004 rounds to 0
            // and is rejected.
            value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
            return value > 0 ? value : (decimal?) null;
        }
    }
}
