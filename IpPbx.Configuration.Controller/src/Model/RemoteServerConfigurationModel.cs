/*
 * Models connected sites: one ConnectedSite record per PBX, with IsLocalSite marking the local
 * one, holding collections of that site's external groups, memberships, numbers, user email
 * addresses, users, signal relations and sync ports. A Certificate class carries raw certificate
 * data and its thumbprint. Child records name their site through ConnectedIpPbxID, and most of
 * them also carry a ConnectedSite navigation property.
 */
using System.Collections.Generic;


#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben
#pragma warning disable CA2227 // Sammelaufträge müssen schreibgeschützt sein

namespace IpPbx.Configuration.Controller.Model
{

    /// <summary>
    /// Pairs the raw certificate bytes with their thumbprint as text, the same form in which
    /// CertificateChangeInfo keeps its thumbprints.
    /// </summary>
    public class Certificate
    {
        public byte[] CertificateData { get; set; }

        public string CertificateThumbprint { get; set; }
    }

    public class ConnectedSite
    {
        /// <summary>
        /// Every collection starts empty, so a new site record can be filled without null checks;
        /// SignalRelations and SignalRelations1 are two separate lists of the same type.
        /// </summary>
        public ConnectedSite()
        {
            ExternalGroups = new List<ExternalGroup>();
            ExternalMemberships = new List<ExternalMembership>();
            ExternalNumbers = new List<ExternalNumber>();
            ExternalUserEmailAddresses = new List<ExternalUserEmailAddress>();
            ExternalUsers = new List<ExternalUser>();
            SignalRelations = new List<SignalRelation>();
            SignalRelations1 = new List<SignalRelation>();
            SyncPorts = new List<SyncPort>();
        }

        /// <summary>
        /// The key that child records repeat in their own ConnectedIpPbxID.
        /// </summary>
        public int ConnectedIpPbxID { get; set; }
        public System.Guid SiteGUID { get; set; }
        public string SIPRealm { get; set; }
        public System.DateTime LastConfirmation { get; set; }
        public bool IsLocalSite { get; set; }
        public string MasterServer { get; set; }
        public string StandbyServer { get; set; }

        public virtual ICollection<ExternalGroup> ExternalGroups { get; set; }
        public virtual ICollection<ExternalMembership> ExternalMemberships { get; set; }
        public virtual ICollection<ExternalNumber> ExternalNumbers { get; set; }
        public virtual ICollection<ExternalUserEmailAddress> ExternalUserEmailAddresses { get; set; }
        public virtual ICollection<ExternalUser> ExternalUsers { get; set; }
        public virtual ICollection<SignalRelation> SignalRelations { get; set; }
        public virtual ICollection<SignalRelation> SignalRelations1 { get; set; }
        public virtual ICollection<SyncPort> SyncPorts { get; set; }
    }

    public class ExternalGroup
    {
        public int ExternalGroupID { get; set; }
        public int ConnectedIpPbxID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ExternalGroup, ExternalUser and ExternalUserEmailAddress keep a long timestamp, unlike
        /// the byte[] Timestamp of the other model classes; the latter two spell it TimeStamp.
        /// </summary>
        public long Timestamp { get; set; }
        public int GroupID { get; set; }
        public string Comment { get; set; }

        public virtual ConnectedSite ConnectedSite { get; set; }
    }

    public class ExternalMembership
    {
        /// <summary>
        /// ExternalMembership has no id of its own; only the site, user and group ids tell one
        /// membership from another.
        /// </summary>
        public int ConnectedIpPbxID { get; set; }
        public int UserID { get; set; }
        public int GroupID { get; set; }

        public virtual ConnectedSite ConnectedSite { get; set; }
    }

    public class ExternalNumber
    {
        public int ExternalNumberID { get; set; }
        public int ConnectedIpPbxID { get; set; }
        /// <summary>
        /// OwnerType together with OwnerID names the owner of the number, next to the IsInternal,
        /// IsFaxNumber and Hide flags.
        /// </summary>
        public short OwnerType { get; set; }
        public int OwnerID { get; set; }
        public bool IsInternal { get; set; }
        public string Number { get; set; }
        public bool IsFaxNumber { get; set; }
        public bool Hide { get; set; }
    }

    public class ExternalUserEmailAddress
    {
        public int ExternalAddressID { get; set; }
        public int ConnectedIpPbxID { get; set; }
        public int OwnerID { get; set; }
        public string Address { get; set; }
        public short Type { get; set; }
        public long TimeStamp { get; set; }

        public virtual ConnectedSite ConnectedSite { get; set; }
    }

    public class ExternalUser
    {
        public int ExternalUserID { get; set; }
        public int ConnectedIpPbxID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public long TimeStamp { get; set; }
        public string Comment { get; set; }
        public string EMailAddr { get; set; }
        /// <summary>
        /// Nullable, so a user may have no login device type.
        /// </summary>
        public int? LoginDeviceType { get; set; }

        public virtual ConnectedSite ConnectedSite { get; set; }
    }


}
