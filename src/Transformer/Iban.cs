/*
 * Holds an IBAN string. It is either built from the SK country code and a 20-character BBAN with
 * computed mod-97 check digits, or read from text by Parse with spaces removed. The check value
 * moves the country code and "00" behind the BBAN, turns letters into numbers and subtracts the
 * remainder from 98.
 */
#region

using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace Transformer
{
    [DebuggerDisplay("{Value}")]
    public class Iban : IEquatable<Iban>
    {
        private readonly string _Value;

        public string Value
        {
            get { return _Value; }
        }

        public string PrintableFormValue
        {
            get { return GetPrintableIban(); }
        }

        /// <summary>
        /// Stores the text as given and checks only for null. The public constructor reaches this
        /// after CalculateIban.
        /// </summary>
        private Iban(string iban)
        {
            if (iban == null)
            {
                throw new ArgumentNullException("iban");
            }

            _Value = iban;
        }

        public Iban(string countryCode, string bban)
            : this(CalculateIban(countryCode, bban)) { }

        private static string CalculateIban(string countryCode, string bban)
        {
            if ("SK" != countryCode)
            {
                throw new NotSupportedException(string.Format("Creating of IBAN from country code '{0}' is not supported.", countryCode));
            }

            if (bban == null)
            {
                throw new ArgumentNullException("bban");
            }

            // BBAN must be exactly 20 chars long.
            if (bban.Length != 20)
            {
                throw new ArgumentOutOfRangeException("bban");
            }

            var check = bban + countryCode + "00";

            // Each letter maps to its alphabet position plus 9, so "SK00" becomes "282000" (S=28,
            // K=20).
            check = CharsToAscii(check);
            // Leading zeros do not change the remainder and shorten the digits Mod97 must process.
            check = check.TrimStart('0');

            var mod = Mod97(check);
            // Mod is 0 to 96, so the check digits range from 02 to 98 and always take two
            // characters.
            var checkSum = (98 - mod).ToString("00");

            return string.Format("{0}{1}{2}", countryCode, checkSum, bban);
        }

        private static string CharsToAscii(string s)
        {
            var sb = new StringBuilder();

            foreach (var c in s)
            {
                if (Char.IsLetter(c))
                {
                    sb.AppendFormat("{0:00}", c.ToString().ToUpper()[0] - 65 + 10);
                }
                else
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        private static int Mod97(string s)
        {
            var ret = 0;

            // Works through the digits 7 at a time and puts the previous remainder in front of
            // each chunk. That remainder is below 97, so each parsed value has at most 9 digits
            // and fits in an int.
            while (s.Length >= 7)
            {
                ret = int.Parse(ret + s.Substring(0, 7)) % 97;
                s = s.Substring(7);
            }

            ret = int.Parse(ret + s) % 97;

            return ret;
        }

        public static Iban Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            return new Iban(s.Replace(" ", string.Empty));
        }

        /// <summary>
        ///     Returns a representation of this IBAN suitable for printing form forms. (meaning groups of 4 characters separated by
        ///     space)
        /// </summary>
        /// <returns>A representation of this IBAN suitable for printing form forms.</returns>
        private string GetPrintableIban()
        {
            // Inserts a space before each run of four non-space characters and trims the leading
            // space, so "ABCD1234EF" becomes "ABCD 1234EF".
            return _PrintableFormatterRegex.Replace(Value, " $1").TrimStart();
        }

        // ReSharper disable InconsistentNaming
        private static readonly Regex _PrintableFormatterRegex = new Regex(@"(\S{4})", RegexOptions.Compiled);
        // ReSharper restore InconsistentNaming

        public override string ToString()
        {
            return PrintableFormValue;
        }

        public bool Equals(Iban other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Compares the stored strings ordinally, so lowercase and uppercase letters differ.
            return other.Value.Equals(Value);
        }
    }
}
