namespace IpPbx.Win32
{
    /// <summary>
    /// Data type of a registry value; the numbers are those of Microsoft.Win32.RegistryValueKind.
    /// </summary>
    public enum RegistryValueKind
    {
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 7,
        QWord = 11,
        None = -1
    }
}
