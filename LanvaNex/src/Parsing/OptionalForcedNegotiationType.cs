namespace LanvaNex.Parsing
{
    /// <summary>
    /// A global security mode that is off, negotiated when the peer offers it, or forced (the SIP
    /// TLS mode; stored as a short). The change log shows a value by its name.
    /// </summary>
    public enum OptionalForcedNegotiationType : short
    {
        Off = 0,
        Optional = 1,
        Forced = 2
    }
}
