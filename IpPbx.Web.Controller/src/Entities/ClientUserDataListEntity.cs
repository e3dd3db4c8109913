/*
 * Models per-user key/value lists. A ClientUserDataListEntity belongs to a user and owns entries,
 * and each entry points back to its list and to a ClientUserDataKeyEntity that names its key. A
 * key entity also keeps its own collection of entries. Both parent types create their entry
 * collections empty in the constructor, and the virtual navigations let Entity Framework lazy-load
 * them.
 */
using System;
using System.Collections.Generic;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class ClientUserDataKeyEntity
    {
        public ClientUserDataKeyEntity()
        {
            ClientUserDataListEntries = new List<ClientUserDataListEntryEntitiy>();
        }

        public int ClientUserDataKeyID { get; set; }
        public string Name { get; set; }
        public byte[] Timestamp { get; set; }
        public virtual ICollection<ClientUserDataListEntryEntitiy> ClientUserDataListEntries { get; set; }
    }

    public class ClientUserDataListEntity
    {
        public ClientUserDataListEntity()
        {
            ClientUserDataListEntries = new List<ClientUserDataListEntryEntitiy>();
        }

        public int ClientUserDataListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime Created { get; set; }
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime Updated { get; set; }
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime? Imported { get; set; }
        /// <summary>
        /// Nothing in this class limits the entry collection to MaxCount.
        /// </summary>
        public int MaxCount { get; set; }
        public int Filter { get; set; }
        public byte[] Timestamp { get; set; }
        public virtual ICollection<ClientUserDataListEntryEntitiy> ClientUserDataListEntries { get; set; }
    }

    public class ClientUserDataListEntryEntitiy
    {
        public int ClientUserDataListEntryID { get; set; }
        public int ClientUserDataListID { get; set; }
        public int UserDataKey { get; set; }
        /// <summary>
        /// Every entry has both value fields; when not set, ValueInt defaults to 0 and ValueString
        /// to null.
        /// </summary>
        public int ValueInt { get; set; }
        public string ValueString { get; set; }
        public byte[] Timestamp { get; set; }
        public virtual ClientUserDataKeyEntity ClientUserDataKey { get; set; }
        public virtual ClientUserDataListEntity ClientUserDataList { get; set; }
    }
}
