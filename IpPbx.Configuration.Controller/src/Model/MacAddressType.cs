/*
 * MAC address kinds, with None as the zero value.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public enum MacAddressType
    {
        None = 0,

        OldVelvodexConnect100 = 1,
    }
}
