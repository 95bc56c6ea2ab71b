namespace Transformer
{
    /// <summary>
    /// Constant symbol of a payment, a code of up to four digits; the formats write it padded to
    /// four.
    /// </summary>
    public enum ConstantSymbol : ushort
    {
        None = 0,
    }
}
