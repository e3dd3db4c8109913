/*
 * Holds one user's named list of URL keys with created, updated and optional import times, a
 * maximum key count, and its UrlKeyListEntry items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class UrlKeyList
    {
        public UrlKeyList()
        {
            // Starts empty so entries can be added to a new list without a null check; assigning
            // the property later can still replace or null it.
            this.UrlKeyListEntries = new List<UrlKeyListEntry>();
        }

        public int UrlKeyListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public Nullable<System.DateTime> Imported { get; set; }
        public int MaxUrlKeyCount { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual ICollection<UrlKeyListEntry> UrlKeyListEntries { get; set; }
    }
}
