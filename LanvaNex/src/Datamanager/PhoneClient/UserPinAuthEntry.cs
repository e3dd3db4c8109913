namespace LanvaNex.Datamanager.PhoneClient
{
    /// <summary>
    /// A user and the PIN it authenticates with (Users.ObleRoPin), as listed by
    /// DMPhoneClient.GetAllUserPinAuthEntries.
    /// </summary>
    public class UserPinAuthEntry
    {
        public int UserID { get; set; }

        public string ObleRoPin { get; set; }
    }
}
