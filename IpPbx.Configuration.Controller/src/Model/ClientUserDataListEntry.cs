/*
 * One value in a client user data list, with an int slot and a string slot, tied by
 * ClientUserDataListID to its list and by UserDataKey to a key.
 */
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Model
{
    public class ClientUserDataListEntry
    {
        public int ClientUserDataListEntryID { get; set; }
        public int ClientUserDataListID { get; set; }
        public int UserDataKey { get; set; }
        public int ValueInt { get; set; }
        public string ValueString { get; set; }
        public byte[] Timestamp { get; set; }

        public virtual ClientUserDataKey ClientUserDataKey { get; set; }
        public virtual ClientUserDataList ClientUserDataList { get; set; }
    }
}
