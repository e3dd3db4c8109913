// A user to import (DirectoryHelper.Models.AdvancedUserEntry, not in the code): the client library's
// UserEntry with the SIP credentials, which the import sets on the stored user after writing it.
using SWConfigDataClientLib.Proxies.Users;

namespace DirectoryHelper.Models
{
    public class AdvancedUserEntry : UserEntry
    {
        public string SipUserId { get; set; }

        public string SipUsername { get; set; }

        public string SipPassword { get; set; }
    }
}
