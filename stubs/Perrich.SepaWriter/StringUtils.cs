// Replaces the outside SEPA writer library, which cannot be had here: own code written from
// Sepa.cs's calls, with only the members that it calls.

#region

using System.Text.RegularExpressions;

#endregion

namespace Perrich.SepaWriter.Utils
{
    public static class StringUtils
    {
        private static readonly Regex _InvalidChars = new Regex(@"[^a-zA-Z0-9 /\-?:().,'+]");

        /// <summary>
        /// Keeps the characters that SEPA allows and drops every other, so "Žilina" gives "ilina".
        /// </summary>
        public static string RemoveInvalidChar(string value)
        {
            return _InvalidChars.Replace(value, string.Empty);
        }
    }
}
