namespace LanvaNex.Parsing
{
    /// <summary>
    /// A global security mode that is either off or negotiated when the peer offers it (the SIP
    /// mode; stored as an int). The change log shows a value by its name.
    /// </summary>
    public enum OptionalNegotiationType
    {
        Off = 0,
        Optional = 1
    }
}
