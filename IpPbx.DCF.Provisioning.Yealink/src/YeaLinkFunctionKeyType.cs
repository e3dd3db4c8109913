/*
 * Names function key kinds with fixed integer values that skip many numbers between members.
 */
namespace IpPbx.DCF.Provisioning.Yealink
{
    public enum YeaLinkFunctionKeyType
    {
        /// <summary>
        /// Zero is also the default for an uninitialized field of this enum.
        /// </summary>
        NotAvailable = 0,
        Conference = 1,
        Forward = 2,
        Transfer = 3, 
        Hold = 4, 
        DND = 5, 
        SpeedDial = 13, 
        Line = 15, 
        BLF = 16, 
        HotDesking = 34, 
        Custom = 73
    }
}
