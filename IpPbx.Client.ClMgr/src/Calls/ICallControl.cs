/*
 * Declares line-level call control: attaching to and detaching from line manager events, dialing,
 * conferencing, muting and number formatting, plus new-call and hook-off events.
 */
using IpPbx.CLMgrLib;
using IpPbx.Client.ViewModel.Interfaces;
using NLog;
using System;

namespace IpPbx.Client.ClMgr.Calls
{
    public interface ICallControl
    {
        event EventHandler<ControlCallEventArgs> NewCallCreated;

        event EventHandler CstaHookOffInternal;

        void AttachToLineMgrEvents();

        bool Conference();

        string ConvertNumber(string number);

        string ConvertNumberNationalFormat(string number, bool addPlap);

        void DetachFromLineMgrEvents();

        bool Dial(string number, string uriId);

        bool ToggleMuteActive();
    }
}
