namespace IpPbx.Client.PlugIns.ContactStore.Common.Plugin
{
    /// <summary>
    /// Why a contact list is shown: an unknown reason, a search by the user, or a call.
    /// </summary>
    public enum ContactDataActionContext
    {
        Unknown,
        Manual,
        CallEvent
    }
}
