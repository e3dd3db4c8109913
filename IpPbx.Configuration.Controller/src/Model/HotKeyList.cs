/*
 * Holds one user's named hot-key list with its entries, its creation, update and import times, and
 * a maximum count; HotKeyListEntry rows point back here through HotKeyListID and the HotKeyList
 * reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    public class HotKeyList
    {
        public HotKeyList()
        {
            this.HotKeyListEntries = new List<HotKeyListEntry>();
        }

        public int HotKeyListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        /// <summary>
        /// Unlike Created and Updated, which default to DateTime.MinValue when unset, Imported
        /// stays null until assigned.
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public Nullable<System.DateTime> Imported { get; set; }
        public int MaxHotKeyCount { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual ICollection<HotKeyListEntry> HotKeyListEntries { get; set; }
    }
}
