/*
 * Models a user's callback-on-busy list and its items. A CallbackOnBusyList owns a collection of
 * CallbackOnBusyItem, and each item points back to its list both by CallbackOnBusyListID and by a
 * navigation property.
 */
using System;
using System.Collections.Generic;

using IpPbx.Configuration.Model;
using IpPbx.Web.Model.DataAnotations;

#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben

namespace IpPbx.Configuration.Controller.Model
{
    public class CallbackOnBusyList
    {
        /// <summary>
        /// Starts CallbackOnBusyItems as an empty List, so a new list never has a null collection
        /// and items can be added at once.
        /// </summary>
        public CallbackOnBusyList()
        {
            CallbackOnBusyItems = new List<CallbackOnBusyItem>();
        }

        public int CallbackOnBusyListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime? Imported { get; set; }

        public int MaxCount { get; set; }

        public byte[] Timestamp { get; set; }

        public virtual ICollection<CallbackOnBusyItem> CallbackOnBusyItems { get; set; }
    }

    public class CallbackOnBusyItem
    {
        public int CallbackOnBusyItemID { get; set; }
        /// <summary>
        /// Must equal the CallbackOnBusyListID of the owning list; the CallbackOnBusyList property
        /// below refers to that same list.
        /// </summary>
        public int CallbackOnBusyListID { get; set; }
        public int CallbackOnBusyItemNumber { get; set; }
        public int ItemId { get; set; }
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime Time { get; set; }
        public string PeersNumber { get; set; }
        public string PeersPbxUserName { get; set; }
        /// <summary>
        /// Nullable, unlike the peer's number and name strings, so an item can carry no peer user
        /// id at all.
        /// </summary>
        public int? PeerUserId { get; set; }
        public string OwnExtension { get; set; }
        public bool Singaled { get; set; }
        public int OwnLine { get; set; }
        public byte[] Timestamp { get; set; }

        public virtual CallbackOnBusyList CallbackOnBusyList { get; set; }
    }
}
