namespace RVServer
{
    /// <summary>
    /// Month names as in the report screens' month lists; 1 is Januar.
    /// </summary>
    public enum Months
    {
        Januar = 1,
        Februar,
        Mart,
        April,
        Maj,
        Jun,
        Jul,
        Avgust,
        Septembar,
        Oktobar,
        Novembar,
        Decembar
    }
}
