/*
 * Holds one user's named list of dialed-number history entries with created, updated and optional
 * import times and a maximum history count; each NumberHistoryListEntry refers back through
 * NumberHistoryListID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    public class NumberHistoryList
    {
        public NumberHistoryList()
        {
            // Empty at construction, so callers can append history entries at once.
            this.NumberHistoryListEntries = new List<NumberHistoryListEntry>();
        }

        public int NumberHistoryListID { get; set; }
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
        /// Held only as a value; the class does not trim entries to it.
        /// </summary>
        public int MaxHistoryCount { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual ICollection<NumberHistoryListEntry> NumberHistoryListEntries { get; set; }
    }
}
