/*
 * Carries one global phonebook row as plain data: a string id, optional user and group ids with
 * their names, and internal and public numbers.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.NetworkInformation;
using IpPbx.Cloud.RegistrationApi;
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Web.Model.DataAnotations;
using Newtonsoft.Json;
using SWConfigDataSharedLib.Helpers;

namespace IpPbx.Configuration.Controller.Model
{
    public class GlobalPhonebookEntry
    {
        public string GlobalPhonebookId { get; set; }
        /// <summary>
        /// Nullable, so an entry can reference a user, a group, both or neither; nothing here
        /// requires either.
        /// </summary>
        public int? UserId { get; set; }
        public string Username { get; set; }
        public string InternalNumber { get; set; }
        public string PublicNumber { get; set; }
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
    }
}
