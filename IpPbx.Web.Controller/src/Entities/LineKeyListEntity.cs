/*
 * Models a user's list of line keys. A LineKeyListEntity owns a collection of
 * LineKeyListEntryEntity rows, and each row points back to its list through LineKeyListID and the
 * LineKeyList navigation. The collection is created empty in the constructor and is virtual so
 * Entity Framework can lazy-load it.
 */
using System;
using System.Collections.Generic;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class LineKeyListEntity
    {
        public LineKeyListEntity()
        {
            LineKeyListEntries = new List<LineKeyListEntryEntity>();
        }

        public int LineKeyListID { get; set; }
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
        /// Nothing in this class limits the entry collection to MaxLineKeyCount.
        /// </summary>
        public int MaxLineKeyCount { get; set; }
        public byte[] Timestamp { get; set; }
        public virtual ICollection<LineKeyListEntryEntity> LineKeyListEntries { get; set; }

    }

    public class LineKeyListEntryEntity
    {
        public int LineKeyListEntryID { get; set; }
        public int LineKeyListID { get; set; }
        public int LineKeyNumber { get; set; }
        public string ExtensionOutgoing { get; set; }
        public string ExtensionsIncomming { get; set; }
        public string Label { get; set; }
        public bool ExtOutByAdmin { get; set; }
        public bool HideDialNumber { get; set; }
        public bool EnableWrapUpTime { get; set; }
        /// <summary>
        /// Nullable, so a timeout can be absent even while EnableWrapUpTime is true; nothing here
        /// ties the two fields together.
        /// </summary>
        public int? WrapUpTimeout { get; set; }
        public bool LineDisabled { get; set; }
        public bool DefaultLine { get; set; }
        public byte[] Timestamp { get; set; }
        public virtual LineKeyListEntity LineKeyList { get; set; }
    }
}
