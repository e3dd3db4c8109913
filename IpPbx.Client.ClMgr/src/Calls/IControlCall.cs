/*
 * Declares the contract for a single call: read-only details such as number, name, state, start
 * time and disconnect reason, actions that each return a bool, and events for changes to details,
 * state and removal.
 */
using System;
using IpPbx.CLMgrLib;
using NLog;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Enums;

namespace IpPbx.Client.ClMgr.Calls
{
    public interface IControlCall
    {
        event EventHandler<ControlCallDetailsEventArgs> CallDetailsChanged;

        event EventHandler CallRemoved;

        event EventHandler<VoiceCallStateEventArgs> CallStateChanged;

        DateTime? ConnectionStartTime { get; }

        DisconnectReason DisconnectReason { get; }

        int EmployeeId { get; }

        bool IsEncryptionEnabled { get; }

        string Name { get; }

        string Number { get; }

        int SiteId { get; }

        VoiceCallState State { get; }

        string UriId { get; }

        bool Activate();

        bool ForwardToNumber(string number);

        bool ForwardToVoicemail();

        bool Hold();

        bool HookOff();

        bool HookOn();

        bool SendDtmf(string character);

        /// <summary>
        /// Takes another call of the same interface as the transfer partner.
        /// </summary>
        bool TransferToCall(IControlCall controlCall);
    }
}
