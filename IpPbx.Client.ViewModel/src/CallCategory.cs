namespace IpPbx.Client.ViewModel
{
    public enum CallCategory
    {
        /// <summary>
        /// AllCalls is zero and acts as the no-filter default.
        /// </summary>
        AllCalls = 0,
        Incoming,
        Missed,
        Outgoing,
        Forwarded,
        ForwardedToVoicemail,
        /// <summary>
        /// No category: what the category text converter reads back from a label it does not know.
        /// </summary>
        None
    }
}
