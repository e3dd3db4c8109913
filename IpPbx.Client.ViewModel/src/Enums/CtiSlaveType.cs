/*
 * Numbers CTI slave kinds 0 to 4; MaxCtiSlaveType, 5, follows the last kind.
 */
namespace IpPbx.Client.ViewModel.Enums
{
    public enum CtiSlaveType
    {
        CtiSlaveTypeNotSpecified = 0,
        CtiSlaveVelvodexIt = 1,
        CtiSlaveVelvodexPhone = 2,
        CtiSlaveControlledDevice = 3,
        CtiSlaveControlledNumber = 4,
        MaxCtiSlaveType = 5
    }
}
