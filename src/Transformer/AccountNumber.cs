/*
 * Holds a domestic account as prefix, number and numeric bank code. Parse cleans and matches the
 * "prefix-number/bank" text, then builds an instance through the three-argument constructor.
 * ToIban pads the three parts into a 20-digit BBAN. Bic looks the code up from the attribute on
 * the Bank member. Equality and hashing use all three parts.
 */
#region

using System;
using System.Linq;
using System.Text.RegularExpressions;

#endregion

namespace Transformer
{
    public class AccountNumber : IEquatable<AccountNumber>
    {
        /// <summary>
        ///     Voliteľný prefix účtu. V tlačených formulároch sa vypĺňa do 6-timiestneho poľa. Ak prefix nie je k dispozícii, nasleduje typicky '000000'.
        /// </summary>
        public ulong Prefix { get; set; }

        /// <summary>
        ///     Číslo účtu. V tlačených formulároch sa vypĺňa do desaticiferneho poľa.
        /// </summary>
        public ulong Number { get; set; }

        /// <summary>
        ///     Kód banky.
        /// </summary>
        public Bank Bank { get; set; }

        public string Bic
        {
            get { return GetBic(); }
        }


        public AccountNumber() { }

        public AccountNumber(ulong number, Bank bank)
            : this()
        {
            Number = number;
            Bank = bank;
        }

        public AccountNumber(uint prefix, ulong number, Bank bank)
            : this(number, bank)
        {
            Prefix = prefix;
        }

        public static AccountNumber Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            if (s == string.Empty)
            {
                throw new FormatException("Value is empty.");
            }

            if (s.Length < 6)
            {
                throw new FormatException("Value is too short.");
            }

            // Keeps only digits, '-' and '/', so "19 - 123456 / 0200" becomes "19-123456/0200" and
            // yields prefix 19, number 123456, bank 200.
            var sanitized = Regex.Replace(s, @"[^0-9\-/]", string.Empty);

            if (!sanitized.Contains("/"))
            {
                throw new FormatException("Value does not contains / character.");
            }

            // The pattern is not anchored, so only the first prefix-number/bank match counts and
            // any remaining characters are ignored.
            var match = Regex.Match(sanitized, @"((?<prefix>\d+)-)?(?<number>\d+)/(?<bank>\d+)");

            if (!match.Success)
            {
                throw new FormatException("Value is in incorrect format.");
            }

            var prefix = match.Groups["prefix"].Value;
            var number = match.Groups["number"].Value;
            var bank = match.Groups["bank"].Value;

            try
            {
                // A missing prefix becomes 0. Digit strings too large for their type overflow and
                // are rewrapped below as FormatException. Any bank code that fits in ushort is
                // cast, whether or not a member has that value.
                var pre = prefix.Length > 0 ? uint.Parse(prefix) : 0;
                var num = ulong.Parse(number);
                var ban = (Bank) ushort.Parse(bank);

                return new AccountNumber(pre, num, ban);
            }
            catch (OverflowException ex)
            {
                throw new FormatException("Number is in incorrect format.", ex);
            }
        }

        /// <summary>
        /// Returns false with result null for null, empty or malformed text, because Parse reports
        /// all of these with the two caught exception types.
        /// </summary>
        public static bool TryParse(string s, out AccountNumber result)
        {
            result = null;
            try
            {
                result = Parse(s);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the BicAttribute on the enum field named by Bank.ToString(). Bank.None has no
        /// attribute, and an unnamed value's ToString is just a number, so GetMember finds no
        /// field. Both cases throw.
        /// </summary>
        private string GetBic()
        {
            var bicAttributes =
                typeof (Bank).GetMember(Bank.ToString())
                    .SelectMany(member => member.GetCustomAttributes(typeof (BicAttribute), false))
                    .OfType<BicAttribute>();

            BicAttribute bicAttribute = bicAttributes.FirstOrDefault();

            if (bicAttribute != null)
            {
                return bicAttribute.Bic;
            }

            throw new NotSupportedException(string.Format("{0} bank does not have BIC defined.", Bank));
        }

        public Iban ToIban()
        {
            // Bank 200, no prefix and number 123456789 give "0200" + "000000" + "0123456789", the
            // 20 characters Iban requires.
            var bban = string.Format("{0:0000}{1:000000}{2:0000000000}", (ushort) Bank, Prefix, Number);
            return new Iban("SK", bban);
        }

        public override string ToString()
        {
            // The prefix is left out when it is 0. Number 123 at bank 200 prints "123/0200", and
            // with prefix 19 it prints "19-123/0200", a form Parse reads back.
            return string.Format(Prefix > 0 ? "{0}-{1}/{2:0000}" : "{1}/{2:0000}", Prefix, Number, (ushort) Bank);
        }

        public bool Equals(AccountNumber other)
        {
            if (ReferenceEquals(null, other)) return false;
            return Bank == other.Bank && Number == other.Number && Prefix == other.Prefix;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AccountNumber);
        }

        public override int GetHashCode()
        {
            return ((ushort) Bank).GetHashCode() ^ Number.GetHashCode() ^ Prefix.GetHashCode();
        }
    }
}
