using System.Collections.Generic;
using IpPbx.Client.ViewModel.Interfaces;

namespace IpPbx.Client.ClMgr.Cti
{
    /// <summary>
    /// The constructor of the CTI control: the line manager, the device list with its default entry, and the
    /// line manager notifications.
    /// </summary>
    public partial class CtiControl
    {
        public CtiControl()
        {
            Trace.Info(string.Empty);
            clientLineManager = new CLMgrLib.ClientLineMgrClass();
            ctiLock = new object();
            CtiDeviceList = new List<Device>();
            ResetCtiDeviceList();
            clientLineManager.DispOnLineMgrNotification += OnLineMgrNotification;
        }
    }
}
