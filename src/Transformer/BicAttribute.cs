/*
 * Declares bank codes as a ushort enum whose values are the four-digit codes shown in account
 * numbers. Each member is tagged with reflection-readable metadata: a BIC through BicAttribute and
 * one or more import formats through SupportedFormatAttribute. AccountNumber.GetBic finds the BIC
 * by looking up the field that has the member's name. Format names come from the string constants
 * in KnownBankImportFormats, so every attribute uses the same spelling.
 */
#region

using System;

#endregion

namespace Transformer
{
    /// <summary>
    /// This attribute is allowed only on fields, such as enum members. Without AllowMultiple a
    /// member holds at most one BIC, which GetBic takes with FirstOrDefault.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BicAttribute : Attribute
    {
        public string Bic { get; private set; }

        public BicAttribute(string bic)
        {
            Bic = bic;
        }
    }

    /// <summary>
    /// The underlying ushort matches AccountNumber, which casts codes to and from ushort and prints
    /// them padded to four digits, so 200 appears as "0200".
    /// </summary>
    public enum Bank : ushort
    {
        /// <summary>
        /// Zero is the default for an AccountNumber built without a bank. It has no BIC, so reading
        /// Bic for it throws NotSupportedException.
        /// </summary>
        None = 0,

        /// <summary>
        /// Each member below carries exactly one Bic and a Sepa format, and some also carry one
        /// more import format. A new member needs a Bic, or reading Bic for it throws.
        /// </summary>
        [SupportedFormat(KnownBankImportFormats.Kpc)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("SUBASKBX")]
        VUB = 200,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("NBSBSKBX")]
        NBS = 720,

        [SupportedFormat(KnownBankImportFormats.Clr)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("GIBASKBX")]
        SLSP = 900,

        [SupportedFormat(KnownBankImportFormats.P01)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("TATRSKBX")]
        TB = 1100,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("UNCRSKBX")]
        UCB = 1111,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("SLZBSKBA")]
        SZRB = 3000,

        [SupportedFormat(KnownBankImportFormats.Txt)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("LUBASKBX")]
        Sberbank = 3100,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("OTPVSKBX")]
        OTP = 5200,

        [SupportedFormat(KnownBankImportFormats.P01)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("KOMASK2X")]
        Prima = 5600,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("PRVASKBA")]
        PSS = 5900,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("POBNSKBA")]
        PABK = 6500,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("INGBSKBX")]
        ING = 7300,

        [SupportedFormat(KnownBankImportFormats.Kpc)]
        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("CEKOSKBX")]
        CSOB = 7500,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("WUSTSKBA")]
        Wustenrot = 7930,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("COBASKBX")]
        Commerzbank = 8050,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("KOMBSKBA")]
        Komercni = 8100,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("BSLOSK22")]
        Privatbanka = 8120,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("CITISKBA")]
        Citibank = 8130,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("EXSKSKBX")]
        Eximbanka = 8160,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("KBSPSKBX")]
        CSOBSS = 8170,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("SPSRSKBA")]
        StatnaPokladnica = 8180,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("JTBPSKBA")]
        JAndT = 8320,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("FIOZSKBA")]
        Fio = 8330,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("ABNASKBX")]
        Royal = 8350,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("BREXSKBX")]
        Bre = 8360,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("OBKLSKBA")]
        Ober = 8370,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("AXABSA")]
        AXA = 8380,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("RIDBSKBX")]
        ZUNO = 8410,

        [SupportedFormat(KnownBankImportFormats.Sepa)]
        [Bic("BFKKSKBB")]
        BKS = 8420,
    }

    internal static class KnownBankImportFormats
    {
        public const string Clr = "Clr";
        public const string P01 = "P01";
        public const string Kpc = "Kpc";
        public const string Txt = "Txt";
        public const string Sepa = "Sepa";
    }

    /// <summary>
    /// AllowMultiple lets one member list several formats, as several members above do with Sepa
    /// plus another.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SupportedFormatAttribute : Attribute
    {
        public string FormatType { get; protected set; }

        public SupportedFormatAttribute(string formatType)
        {
            // A null format name is rejected, so FormatType is never null.
            if (formatType == null)
            {
                throw new ArgumentNullException("formatType");
            }

            FormatType = formatType;
        }
    }
}
