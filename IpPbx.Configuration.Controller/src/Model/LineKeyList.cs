/*
 * Holds one user's named line-key list: display name, created, updated and imported times, a
 * maximum key count, and its entries, which refer back through LineKeyListID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    public class LineKeyList
    {
        public LineKeyList()
        {
            // Starts empty so entries can be added to a new list without a null check.
            this.LineKeyListEntries = new List<LineKeyListEntry>();
        }

        public int LineKeyListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public Nullable<System.DateTime> Imported { get; set; }
        /// <summary>
        /// Stored only; nothing in this class compares the entry count against it.
        /// </summary>
        public int MaxLineKeyCount { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual ICollection<LineKeyListEntry> LineKeyListEntries { get; set; }
    }
}
