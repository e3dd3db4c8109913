using RenviLix.Server.Messages;

namespace RenviLix.ChangeManagement.Detection.Partials
{
    /// <summary>
    /// Class <see cref="TMessageCount"/> encapsulates the comunication with Broker for <see cref="NumMessages"/> related changes.
    /// </summary>
    public class TMessageCount
    {
        /// <summary>
        /// Collection of <see cref="NumMessages"/> object
        /// which own <see cref="NumMessages"/> objects.
        /// Could be null.
        /// </summary>
        public NumMessages NumMessages { get; set; } = null;

        /// <summary>
        /// Indicates whether the <see cref="NumMessages.TotalOutgoing"/> field was changed.
        /// </summary>
        public bool OutgoingCallsChanged { get; set; } = false;

        /// <summary>
        /// Indicates whether the <see cref="NumMessages.TotalIncoming"/> field was changed.
        /// </summary>
        public bool IncomingCallsChanged { get; set; } = false;

        /// <summary>
        /// Indicates whether the <see cref="NumMessages.VoicemailMessages"/>, <see cref="NumMessages.NewVoicemailMessages"/>, <see cref="NumMessages.OldVoicemailMessages"/> fields were changed.
        /// </summary>
        public bool VoiceMailChanged { get; set; } = false;
    }
}
