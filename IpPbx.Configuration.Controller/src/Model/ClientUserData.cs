/*
 * Holds the keys and named lists of per-user client data. ClientUserDataListEntry rows, defined in
 * ClientUserDataListEntry.cs, tie a key to a list, and both ClientUserDataKey and
 * ClientUserDataList keep a collection of those entries. The two suppressed analyzer rules cover
 * the byte[] Timestamp and the settable collection properties.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben
#pragma warning disable CA2227 // Sammelaufträge müssen schreibgeschützt sein

namespace IpPbx.Configuration.Controller.Model
{
    public class ClientUserDataKey
    {
        /// <summary>
        /// Starts the entry collection empty so callers can add to it without a null check;
        /// ClientUserDataList does the same.
        /// </summary>
        public ClientUserDataKey()
        {
            ClientUserDataListEntries = new List<ClientUserDataListEntry>();
        }
        public int ClientUserDataKeyID { get; set; }
        public string Name { get; set; }
        public byte[] Timestamp { get; set; }

        public virtual ICollection<ClientUserDataListEntry> ClientUserDataListEntries { get; set; }
    }

    /// <summary>
    /// Die ClientUserData-Tabellen enthalten benutzerdefinierte 
    /// Konfigurationsdaten auf der App, die geräteübergreifend Benutzer-gebunden
    /// vorhanden sind.
    /// </summary>
    public class ClientUserDataList
    {
        public ClientUserDataList()
        {
            ClientUserDataListEntries = new List<ClientUserDataListEntry>();
        }
        public int ClientUserDataListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public System.DateTime Created { get; set; }
        public System.DateTime Updated { get; set; }
        /// <summary>
        /// Nullable, unlike Created and Updated, so it may stay unset.
        /// </summary>
        public DateTime? Imported { get; set; }
        public int MaxCount { get; set; }
        public int Filter { get; set; }
        public byte[] Timestamp { get; set; }

        public virtual ICollection<ClientUserDataListEntry> ClientUserDataListEntries { get; set; }

    }
}
