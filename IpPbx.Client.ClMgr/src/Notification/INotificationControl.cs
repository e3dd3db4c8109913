/*
 * Declares change events for the incoming call list and the redial list.
 */
using System;

namespace IpPbx.Client.ClMgr.Notification
{
    public interface INotificationControl
    {
        event EventHandler IncomingCallListChanged;

        event EventHandler RedialListChanged;
    }
}
