using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using CollaborationToolPluginInterface;

namespace NorvoLor
{
    /// <summary>
    /// Velvodex Meeting implementation of a CollaborationAttendee.
    /// </summary>
    [ComVisible(true),
        Guid("9D1C0722-D21E-451A-8D3E-A5D3C6F8228A"),
        ClassInterface(ClassInterfaceType.None),
        ComSourceInterfaces(typeof(ICollaborationAttendeeEvents))]
    public class CollaborationAttendee : ICollaborationAttendee
    {
        public delegate void ConnectDelegate();

        public delegate void DisconnectDelegate();

        public delegate void PauseDelegate();

        public delegate void ResumeDelegate();

        public event ConnectDelegate OnConnect;

        public event DisconnectDelegate OnDisconnect;

        public event PauseDelegate OnPause;

        public event ResumeDelegate OnResume;

        public SessionStates State { get; private set; }

        public string InvitationString { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// Initializes an instance of the <see cref="CollaborationAttendee"/> class.
        /// </summary> 
        /// <param name="registryRootKey">The registry key of the plugin.</param>
        public CollaborationAttendee(Microsoft.Win32.RegistryKey registryRootKey)
        {
            this.State = SessionStates.Closed;
        }

        /// <summary>
        /// COM-Event called when an <see cref="AddIn"/> shall connect the <see cref="CollaborationAttendee"/> with the <see cref="CollaborationSession"/>.
        /// </summary>
        /// <param name="bstrInvitationString">The invitation/control string to connect to.</param>
        /// <returns>True = success or false = failed</returns>
        public int Connect(string bstrInvitationString)
        {
            InvitationString = bstrInvitationString;

            // Returns at once. The join runs on its own thread, so OnConnect and OnDisconnect are
            // raised from that thread and not from the COM caller's.
            Thread _connectThread = new Thread(new ThreadStart(JoinVelvodexMeeting));
            _connectThread.Start();

            // Evaluates to 0 and is returned before the browser has been started. The outcome
            // reaches the caller only through the events.
            return Convert.ToInt32(false);
        }

        /// <summary>
        /// COM-Event called when an <see cref="AddIn"/> shall disconnect the <see cref="CollaborationAttendee"/> from the <see cref="CollaborationSession"/>.
        /// </summary>
        public void Disconnect()
        {
            Trace.TraceWarning("Disconnect(): Not implemented");
        }

        /// <summary>
        /// COM-Event called when an <see cref="AddIn"/> shall pause the <see cref="CollaborationAttendee"/> to the <see cref="CollaborationSession"/>.
        /// </summary>
        public void Pause()
        {
            Trace.TraceWarning("Pause()");

            if (this.OnPause != null)
            {
                this.OnPause();
                return;
            }

            Trace.TraceError("OnClose-Event not bound");
        }

        /// <summary>
        /// COM-Event called when an <see cref="AddIn"/> shall resume the <see cref="CollaborationAttendee"/> to the <see cref="CollaborationSession"/>.
        /// </summary>
        public void Resume()
        {
            Trace.TraceWarning("Resume()");

            if (this.OnResume != null)
            {
                this.OnResume();
                return;
            }

            Trace.TraceError("OnResume-Event not bound");
        }

        /// <summary>
        /// Opens Velvodex Meeting in the browser.
        /// </summary>
        public void JoinVelvodexMeeting()
        {
            try
            {
                try
                {
                    // Open meeting in default web browser
                    if (Uri.TryCreate(this.InvitationString, UriKind.Absolute, out Uri invitationUri)
                        && (invitationUri.Scheme == Uri.UriSchemeHttp || invitationUri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(invitationUri.AbsoluteUri);
                    }
                    else
                    {
                        Trace.TraceError($"Could not start browser: \"{InvitationString}\". Not a web address.");
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceError($"Could not start browser: \"{InvitationString}\". {ex.Message}");
                }

                // The inner catch swallows browser failures, so State becomes Open whether or not
                // a browser was started.
                this.State = SessionStates.Open;

                // trigger connect
                if (this.OnConnect != null)
                {
                    this.OnConnect();
                }
                else
                {
                    Trace.TraceError("OnConnect-Event not bound.");
                }
            }
            catch (System.Exception ex)
            {
                // Also catches exceptions thrown by OnConnect handlers. The code after this block
                // still runs in that case.
                Trace.TraceError($"Could not start the web browser: {ex.Message}");
            }

            // end of connection
            this.State = SessionStates.Closed;

            // trigger disconnect
            if (this.OnDisconnect != null)
            {
                this.OnDisconnect();
                return;
            }

            Trace.TraceError("OnDisconnect-Event not bound.");
        }
    }
}
