// Stands in for the line manager's interop assembly (IpPbx.CLMgrLib, a native COM server of the desktop client):
// the declarations the client's line-manager wrapper (IpPbx.Client.ClMgr) calls besides ClientLineMgrClass:
// the line, the client configuration, name-key states, the extended line details and the notification event.
using System;

namespace IpPbx.CLMgrLib
{
    /// <summary>State of a name key (a watched user); -1 as entity index asks for the user's own key.</summary>
    public enum CLMgrNameKeyStates
    {
        CLMGR_NK_UNKNOWN,
        CLMGR_NK_ABSENT,
        CLMGR_NK_FREE,
        CLMGR_NK_BUSY,
        CLMGR_NK_DND,
        CLMGR_NK_AWAY
    }

    /// <summary>The user behind a name key: the site and the user's id within it.</summary>
    public struct CLMgrQualifiedEntityID
    {
        public int m_iSiteID;
        public int m_iEntityID;
    }

    /// <summary>Extended details of the call on a line.</summary>
    public struct PubCLMgrLineDetailsEx2
    {
        public string m_sAcknowledgedDialstring;
        public string m_sPeerNumber;
        public string m_sPeerName;
        public string m_sCalledExtension;
        public string m_sCalledName;
        public int m_bIsDirectCall;
        public int m_bCallWasRedirected;
        public int m_bIsGroupCall;
        public int m_bIsRecording;
        public int m_bIsOutgoing;
        public int m_bIsInternalCall;
        public string m_sRedirectedFromNumber;
        public string m_sRedirectedFromName;
        public int m_iPeerSiteID;
        public int m_iPeerUserID;
    }

    /// <summary>A line that also hands out its extended details.</summary>
    public interface IClientLinePub3 : IClientLinePub
    {
        void PubGetDetailsEx2(ref PubCLMgrLineDetailsEx2 pDetails);
    }

    /// <summary>One line of the line manager as the dispatch interface shows it.</summary>
    public interface ClientLine
    {
        string DispPeerNumber { get; }
        string DispPeerName { get; }
        int DispPeerSiteId { get; }
        int DispPeerUserId { get; }
        string DispAcknowledgedDialstring { get; }
        /// <summary>The OLE automation zero date (1899-12-30) while no connection has started.</summary>
        DateTime DispConnectionStartTime { get; }
        int DispDiscReason { get; }
        int DispCurrentEncryptionMode { get; }
        void DispActivate();
        void DispHold();
        void DispHookOff();
        void DispHookOn();
        void DispForwardCall(string number);
        /// <summary>Dials digits on a line with dial tone, or sends them as DTMF on a connected line.</summary>
        void DispDial(string digits);
        void DispTransferCall(ClientLine line);
    }

    /// <summary>The logged-in user's configuration held by the line manager.</summary>
    public interface IClientConfig
    {
        int DefaultAudioMode { get; }
        /// <summary>1: the voicemail button checks the voicemails; otherwise it dials the voicemail number.</summary>
        int DefaultCheckVoicemail { get; set; }
        int DefaultFwd { get; }
        string LastErrorMessage { get; }
        int NumberOfNewVoicemails { get; }
        int SecondaryCallEnabled { get; }
        int SuppressOwnNumber { get; }
        string EmailClient { get; }
        int PasswordPolicyEnabled { get; }
        /// <summary>Setting 0 marks the new voicemails as read.</summary>
        int VoiceMailSent { get; set; }
        /// <summary>Virtual-key code of the dial hot key.</summary>
        int DialHotKey { get; }
        /// <summary>Modifiers of the dial hot key: 1 Alt, 2 Ctrl, 4 Shift (as for RegisterHotKey).</summary>
        int DialHotKeyModifiers { get; }
        /// <summary>Sets the manual presence: busy (do not disturb), away, and a free text.</summary>
        void SetRichPresenceStatus(int busy, int away, string text);
    }

    public delegate void IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler(int msg, int param);

    /// <summary>The line manager's notification event: a message code and its parameter.</summary>
    public interface IClientLineMgrEventsDisp_Event
    {
        event IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler DispOnLineMgrNotification;
    }
}
