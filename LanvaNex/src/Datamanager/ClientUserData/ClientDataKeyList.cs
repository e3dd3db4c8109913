using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Config;
using LanvaNex.Datamanager.ClientUserData;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// The names of the generic client settings and their IDs (table ClientUserDataKey), read
    /// once and shared; a name not stored yet is added to the table.
    /// </summary>
    public static class ClientDataKeyList
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, int> s_IdByName;
        private static Dictionary<int, string> s_NameById;

        /// <summary>Where the keys are read from; null: the configuration database.</summary>
        public static string ConnectionString { get; set; }

        private static void Load()
        {
            if (s_IdByName != null) return;
            var idByName = new Dictionary<string, int>(StringComparer.Ordinal);
            var nameById = new Dictionary<int, string>();
            using (var dc = new ClientUserDataContext(ConnectionString ?? DBConfig.getDBConnectionString()))
            {
                foreach (ClientUserDataKey key in dc.ClientUserDataKeys)
                {
                    idByName[key.Name] = key.ClientUserDataKeyID;
                    nameById[key.ClientUserDataKeyID] = key.Name;
                }
            }
            s_IdByName = idByName;
            s_NameById = nameById;
        }

        /// <summary>The key's ID, adding the key to the table when it is new.</summary>
        public static int AddKey(string name)
        {
            lock (s_Lock)
            {
                Load();
                int id;
                if (s_IdByName.TryGetValue(name, out id)) return id;
                using (var dc = new ClientUserDataContext(ConnectionString ?? DBConfig.getDBConnectionString()))
                {
                    var key = new ClientUserDataKey { Name = name };
                    dc.ClientUserDataKeys.InsertOnSubmit(key);
                    dc.SubmitChanges();
                    id = key.ClientUserDataKeyID;
                }
                s_IdByName[name] = id;
                s_NameById[id] = name;
                return id;
            }
        }

        /// <summary>The ID of a predefined or added key (added when new).</summary>
        public static int GetKeyID(string name)
        {
            return AddKey(name);
        }

        public static IEnumerable<int> GetKeys()
        {
            lock (s_Lock)
            {
                Load();
                return s_NameById.Keys.ToList();
            }
        }

        /// <summary>The key's name; null for an unknown ID.</summary>
        public static string GetKeyName(int id)
        {
            lock (s_Lock)
            {
                Load();
                string name;
                return s_NameById.TryGetValue(id, out name) ? name : null;
            }
        }

        /// <summary>The predefined key of that name; None for any other name.</summary>
        public static PredifinedClientDataKey GetEnumValue(string name)
        {
            PredifinedClientDataKey key;
            if (name != null && Enum.TryParse(name, false, out key) && Enum.IsDefined(typeof(PredifinedClientDataKey), key))
                return key;
            return PredifinedClientDataKey.None;
        }
    }
}
