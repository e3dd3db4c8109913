/*
 * Event data for a CTI device list change; it carries no values.
 */
using System;

namespace IpPbx.Client.ClMgr.Cti
{
    public class CtiDeviceListChangedFromControlEventArgs : EventArgs
    {
        public CtiDeviceListChangedFromControlEventArgs()
        {
        }
    }
}
