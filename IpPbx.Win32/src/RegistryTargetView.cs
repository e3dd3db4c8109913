namespace IpPbx.Win32
{
    /// <summary>
    /// Which registry view of a 64-bit Windows a key is opened in. Default is the view of the
    /// running process; the 32-bit names open the WOW6432Node view, Target64Bit the native one.
    /// </summary>
    public enum RegistryTargetView
    {
        Default,
        Target32Bit,
        Target64Bit,
        Only32Bit
    }
}
