/*
 * Declares presence handling: attaching to and detaching from line manager events, loading the
 * initial presence, and events for busy-state and manual changes.
 */
using System;
using NLog;
using IpPbx.Client.ViewModel.Enums;

namespace IpPbx.Client.ClMgr.Presence
{
    public interface IPresenceControl
    {
        event EventHandler<PresEventArgs> IpPbxBusyStateChanged;

        event EventHandler ManualIpPbxStateChanged;

        void AttachToLineMgrEvents();

        void DetachFromLineMgrEvents();

        void GetInitialIpPbxPresence();
    }
}
