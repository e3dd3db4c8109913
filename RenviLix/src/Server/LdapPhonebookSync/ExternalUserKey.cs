using System;

namespace RenviLix.Server.LdapPhonebookSync
{
    /// <summary>
    /// Identifies an external phone book entry: its owner (user or group, by type and id) on a
    /// connected site. Keys with the same three values are equal, so a reload finds the entry it
    /// already holds.
    /// </summary>
    public class ExternalUserKey : IEquatable<ExternalUserKey>
    {
        public int ConnectedSite { get; set; }

        public int OwnerId { get; set; }

        public int OwnerType { get; set; }

        public bool Equals(ExternalUserKey other)
        {
            return other != null && ConnectedSite == other.ConnectedSite && OwnerId == other.OwnerId && OwnerType == other.OwnerType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ExternalUserKey);
        }

        public override int GetHashCode()
        {
            return (ConnectedSite * 397 ^ OwnerId) * 397 ^ OwnerType;
        }
    }
}
