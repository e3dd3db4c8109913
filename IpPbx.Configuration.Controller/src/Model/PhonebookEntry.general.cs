/*
 * An external phonebook entry: a name and a telephone number, with owner type and id, a user id
 * and a connected site number.
 */
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class ExternalPhonebookEntry
    {
        public string Name { get; set; }
        public int UserId { get; set; }
        public string TelephoneNumber { get; set; }
        public int OwnerType { get; set; }
        public int OwnerId { get; set; }
        public int ConnectedSite { get; set; }
    }
}
