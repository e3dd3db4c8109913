// Stands in for the phone client's COM plug-in contract for collaboration (web-meeting) tools,
// the interface library CollaborationToolPluginInterface, which is not served. Declarations only,
// as the plug-in (NorvoLor) implements and raises them; the host that calls them is not here.
using System.Runtime.InteropServices;

namespace CollaborationToolPluginInterface
{
    /// <summary>State of a collaboration session or attendee.</summary>
    [ComVisible(true)]
    public enum SessionStates
    {
        Closed,
        Opening,
        Open
    }

    /// <summary>The plug-in object the host creates and initializes.</summary>
    [ComVisible(true)]
    public interface ICollaborationTool
    {
        int Initialize(string bstrRootRegKey, object vProductInfo);

        string FriendlyName { get; }

        string Version { get; }

        int VersionCheck(string bstrVersion);

        object Session { get; }

        object Attendee { get; }

        object ProductInfo { get; }
    }

    /// <summary>A session the local user opens and invites others to.</summary>
    [ComVisible(true)]
    public interface ICollaborationSession
    {
        SessionStates State { get; }

        string InvitationString { get; }

        string Name { get; set; }

        string InvitationText { get; }

        void InvitationAccepted(int bAccepted);

        int Open();

        void Close();

        void Pause();

        void Resume();
    }

    /// <summary>Events a session raises to the host.</summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICollaborationSessionEvents
    {
        void OnClose();

        void OnOpen();
    }

    /// <summary>The local user joining a session by its invitation string.</summary>
    [ComVisible(true)]
    public interface ICollaborationAttendee
    {
        SessionStates State { get; }

        string InvitationString { get; }

        string Name { get; set; }

        int Connect(string bstrInvitationString);

        void Disconnect();

        void Pause();

        void Resume();
    }

    /// <summary>Events an attendee raises to the host.</summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICollaborationAttendeeEvents
    {
        void OnConnect();

        void OnDisconnect();

        void OnPause();

        void OnResume();
    }
}
