using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using CollaborationToolPluginInterface;
using Coligo;
using Microsoft.Win32;

namespace NorvoLor
{
    /// <summary>
    /// Velvodex Meeting implementation of an ICollaborationSession.
    /// </summary>
    [ComVisible(true),
    Guid("51CD3962-1180-4A71-A2C2-A86AEE962732"),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(ICollaborationSessionEvents))]
    public class CollaborationSession : ICollaborationSession
    {
        public delegate void CloseDelegate();

        public delegate void OpenDelegate();

        public delegate void PauseDelegate();

        public delegate void ResumeDelegate();

        /// <summary>
        /// Event triggered when a <see cref="CollaborationSession"/> was closed.
        /// </summary>
        public event CloseDelegate OnClose;

        /// <summary>
        /// Event triggered when a <see cref="CollaborationSession"/> was opened.
        /// </summary>
        public event OpenDelegate OnOpen;

        /// <summary>
        /// The VelvodexMeeting hub connection, active while a <see cref="CollaborationSession"/> is opened.
        /// </summary>
        private Communicator wsComm;

        /// <summary>
        /// Gets the state of the session.
        /// </summary>
        public SessionStates State { get; private set; }

        /// <summary>
        /// Gets string to be invited with, i.e. url of the meeting to join.
        /// ATTENTION: Only complete after a meeting id was obtained.
        /// </summary>
        public string InvitationString
        {
            get
            {
                return ConfigMgr.Configuration.MeetingUrl + "meeting/" + MeetingId;
            }
        }

        /// <summary>
        /// Gets or sets the name of the meeting displayed i.e in outlook.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the text to be displayed to the invitee in Outlook.
        /// </summary>
        public string InvitationText
        {
            get
            {
                // The invitation_mail resource must hold a {0} placeholder for the URL. If
                // GetStringRes returns an empty string, the text is empty.
                return string.Format(CollaborationTool.GetStringRes("invitation_mail"), InvitationString);
            }
        }

        /// <summary>
        /// Gets or sets the token obtained from the Websocket provider. This can be used to join the video call.
        /// </summary>
        private string Token { get; set; }

        /// <summary>
        /// Gets or sets the meeting id of the meeting.
        /// </summary>
        /// <value>
        /// The meeting identifier of the meeting.
        /// </value>
        private string MeetingId { get; set; }

        /// <summary>
        /// Initializes an instance of the <see cref="CollaborationSession" /> class.
        /// </summary>
        /// <param name="registryRootKey">The registry key to get values from.</param>
        public CollaborationSession(RegistryKey registryRootKey)
        {
            Trace.TraceInformation("CollaborationSession()");

            this.Name = "Velvodex Meeting";
            this.State = SessionStates.Closed;
        }

        /// <summary>
        /// <see cref="CollaborationSession"/> callback on invitation accepted.
        /// </summary>
        /// <param name="bAccepted"><see cref="int"/> indicating if an invitation was accepted.</param>
        public void InvitationAccepted(int bAccepted)
        {
            // Any value of bAccepted closes the session.
            Trace.TraceInformation(string.Format("Invitation accepted:{0}", bAccepted));

            this.CloseSession();
        }

        /// <summary>
        /// Event to open the session.
        /// </summary> 
        /// <returns><see cref="int"/> indicating success.</returns>
        public int Open()
        {
            Trace.TraceInformation("Open()");

            // Login, prompting and the websocket request run off the caller's thread. The result
            // arrives later through OnOpen or OnClose.
            Thread startThread = new Thread(this.StartVelvodexMeeting);
            startThread.SetApartmentState(ApartmentState.STA);
            startThread.Start();

            this.State = SessionStates.Opening;

            // Returns 0 right away, before any login has happened.
            return Convert.ToInt32(false);
        }

        /// <summary>
        /// Triggers the opening of a Velvodex Meeting in the browser.
        /// </summary>
        private void StartVelvodexMeeting()
        {
            Trace.TraceInformation("Starting Velvodex Meeting");

            // Stored credentials are reused without prompting. The dialog appears only when none
            // are stored.
            Tuple<string, string> credentials = CredentialMgr.GetCredential();

            if (credentials == null)
            {
                credentials = GetNewCredentials();

                while (true)
                {
                    if (credentials == null)
                    {
                        Trace.TraceInformation("No username or password entered.");
                        CloseSession();
                        return;
                    }
                    else if (credentials.Item1.Length > 512 || credentials.Item2.Length > 512)
                    {
                        // Each entry longer than 512 characters prompts again with the
                        // invalid_credentials text. The loop ends only on an accepted entry or a
                        // cancel, which returns null.
                        credentials = GetNewCredentials(CollaborationTool.GetStringRes("invalid_credentials"));
                    }
                    else
                    {
                        break;
                    }
                }

                // Saved before the server has checked them. If they are rejected,
                // HandleInvalidCredentials overwrites them.
                CredentialMgr.SetCredentials(credentials.Item1, credentials.Item2);
            }

            wsComm = new Communicator(ConfigMgr.Configuration.LoginUrl);
            // Must be set before GetTokenAndMeetingId so that the result reaches ProcessCallback.
            wsComm.SetCallback(ProcessCallback);

            // The id is generated once and persisted, so later sessions send the same id. If Save
            // fails, the id lasts only for this process.
            if (string.IsNullOrWhiteSpace(ConfigMgr.Configuration.DeviceId))
            {
                //generate new device id because the device is not yet tracked
                ConfigMgr.Configuration.DeviceId = GenerateDeviceId();
                ConfigMgr.Save();
            }

            Trace.TraceInformation("Start Websocket authentication...");
            wsComm.GetTokenAndMeetingId(credentials, ConfigMgr.Configuration.DeviceId);
        }

        // callback for websocket connection
        private void ProcessCallback(Communicator.CallbackResult status, Tuple<string, string> tuple, string msg)
        {
            // Only msg is logged. The tuple, which holds the token, is not.
            Trace.TraceInformation("WebsocketCommunicator callback: " + msg);

            switch (status)
            {
                case Communicator.CallbackResult.OK: // success

                    this.HandleSuccess(tuple);
                    break;
                case Communicator.CallbackResult.InvalidCredentials: // wrong username / password combination

                    this.HandleInvalidCredentials();
                    break;
                // Every status other than OK and InvalidCredentials ends the session.
                default: // anything else is an error --> close session

                    this.CloseSession();
                    break;
            }
        }

        /// <summary>
        /// Invalids the credentials. Delete saved user and ask for new credentials
        /// </summary>
        private void HandleInvalidCredentials()
        {
            // The first prompt shows wrong_credentials. The stored entry is overwritten, not
            // removed.
            Tuple<string, string> credentials = GetNewCredentials(CollaborationTool.GetStringRes("wrong_credentials"));

            while (true)
            {
                if (credentials == null)
                {
                    Trace.TraceWarning("No username or password entered.");
                    CloseSession();
                    return;
                }
                else if (credentials.Item1.Length > 512 || credentials.Item2.Length > 512)
                {
                    credentials = GetNewCredentials(CollaborationTool.GetStringRes("invalid_credentials"));
                }
                else
                {
                    break;
                }
            }

            CredentialMgr.SetCredentials(credentials.Item1, credentials.Item2);

            // Reuses the same communicator and device id. Each rejection leads back here, so
            // prompting repeats until the server accepts or the user cancels.
            wsComm.GetTokenAndMeetingId(credentials, ConfigMgr.Configuration.DeviceId);
        }

        /// <summary>
        /// Handles the success case, where the user was successfully logged in and obtains meeting credentials.
        /// Trigger the OnOpen-Event, start the web browser to join the meeting.
        /// </summary>
        /// <param name="tuple">The tuple containing the token and meeting id.</param>
        private void HandleSuccess(Tuple<string, string> tuple)
        {
            // The tuple order is (token, meeting id).
            this.Token = tuple.Item1;
            this.MeetingId = tuple.Item2;
            this.State = SessionStates.Open;

            // Raised before the browser start, so a failing Process.Start still leaves the session
            // reported as open.
            if (this.OnOpen != null)
            {
                this.OnOpen();
            }
            else
            {
                Trace.TraceError("OnOpen-Event is not bound");
            }

            // open the meeting
            try
            {
                // Open meeting in default web browser
                Process.Start($"{ConfigMgr.Configuration.MeetingUrl}?token={Token}");
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Could not start browser with: \"{ConfigMgr.Configuration.MeetingUrl}?token=***\". {ex.Message}");
            }
        }

        /// <summary>
        /// Event to close the session.
        /// </summary>
        public void Close()
        {
            Trace.TraceWarning("Close()");

            // Only closes the websocket. Unlike CloseSession, it leaves State unchanged and does
            // not raise OnClose.
            wsComm?.Close();
        }

        /// <summary>
        /// Event to pause the session.
        /// </summary>
        public void Pause()
        {
            Trace.TraceWarning("Pause(): Not implemented");
        }

        /// <summary>
        /// Event to resume the session.
        /// </summary>    
        public void Resume()
        {
            Trace.TraceWarning("Resume(): Not implemented");
        }

        /// <summary>
        /// Generate a unique device id.
        /// </summary>
        /// <returns>A string with the device id.</returns>
        private string GenerateDeviceId()
        {
            // The "D" format gives 36 characters: 32 hex digits in groups 8-4-4-4-12, joined by
            // hyphens.
            return Guid.NewGuid().ToString("D");
        }

        /// <summary>
        /// Sends a request to the UI (current thread) to get the credentials.
        /// </summary>
        /// <param name="message">A message to display to the user.</param>
        /// <returns>The credentials the user entered in the <see cref="CredentialView"/>,
        /// a tuple of strings representing username and password.</returns>
        private Tuple<string, string> GetNewCredentials(string message = "")
        {
            Trace.TraceInformation("GetNewCredentials()");

            // The call blocks until the dialog closes. Closing the window without both fields
            // filled yields null, which callers treat as a cancel.
            return UIThreadHelper.RunInUIThread(() =>
            {
                // show window to ask user for credentials
                CredentialView cv = new CredentialView(message);
                cv.ShowDialog();

                // user cancled without entering credentials
                if (string.IsNullOrEmpty(cv.Username) || string.IsNullOrEmpty(cv.Password))
                {
                    Trace.TraceWarning("No username or password entered.");
                    return null;
                }

                return new Tuple<string, string>(cv.Username, cv.Password);
            });
        }

        /// <summary>
        /// Closes the <see cref="CollaborationSession"/>.
        /// </summary>
        private void CloseSession()
        {
            Trace.TraceInformation("() Close session.");

            // wsComm is null when closing happens before StartVelvodexMeeting has created it.
            wsComm?.Close();

            this.State = SessionStates.Closed;

            // trigger OnClose
            if (this.OnClose != null)
            {
                this.OnClose();
                return;
            }

            Trace.TraceError("OnClose-Event not bound");
        }
    }
}
