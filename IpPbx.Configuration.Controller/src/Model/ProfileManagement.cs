/*
 * Defines three kinds of profile, each a parent holding a collection of child rows: admin profiles
 * list API role names, calling rights profiles hold items with a Deny flag per called party, and
 * feature profiles list feature Guids. Every child carries its parent's id plus a navigation
 * property back to the parent, and every parent constructor starts its collection empty.
 */
using System.Collections.Generic;

namespace IpPbx.Configuration.Controller.Model
{
    public class AdminProfile
    {
        public AdminProfile()
        {
            AdminProfileEntries = new List<AdminProfileEntry>();
        }

        public int AdminProfileID { get; set; }
        public string Name { get; set; }
        public bool Hidden { get; set; }
        public bool SystemProfile { get; set; }
        public short Type { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public short RequiredSecurityLevel { get; set; }

        public virtual ICollection<AdminProfileEntry> AdminProfileEntries { get; set; }
    }

    public class AdminProfileEntry
    {
        public int AdminProfileEntryID { get; set; }
        public int AdminProfileID { get; set; }
        /// <summary>
        /// Each entry holds one role name, so a profile with several roles has several entries.
        /// </summary>
        public string APIRoleName { get; set; }

        public virtual AdminProfile AdminProfile { get; set; }
    }

    public class CallingRightsProfile
    {
        public CallingRightsProfile()
        {
            ProfileItems = new List<CallingRightsProfileItem>();
        }

        public int ProfileID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public virtual ICollection<CallingRightsProfileItem> ProfileItems { get; set; }
    }

    public class CallingRightsProfileItem
    {
        public int ProfileItemID { get; set; }
        public int ProfileID { get; set; }
        public string CalledParty { get; set; }
        public bool Deny { get; set; }
        /// <summary>
        /// Nullable, so an item need not name a port bundle.
        /// </summary>
        public int? PortBundleID { get; set; }
        public string PublicAccessPrefix { get; set; }

        public virtual CallingRightsProfile Profile { get; set; }
    }

    public class FeatureProfile
    {
        public FeatureProfile()
        {
            FeatureProfileEntries = new List<FeatureProfileEntry>();
        }

        public int FeatureProfileID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Nullable, so a profile may have no global id.
        /// </summary>
        public System.Guid? GlobalId { get; set; }

        public virtual ICollection<FeatureProfileEntry> FeatureProfileEntries { get; set; }
    }

    public class FeatureProfileEntry
    {
        public int EntryID { get; set; }
        public int FeatureProfileID { get; set; }
        /// <summary>
        /// A feature Guid of the same type as FeatureListEntry.FeatureID.
        /// </summary>
        public System.Guid FeatureID { get; set; }

        public virtual FeatureProfile FeatureProfile { get; set; }
    }
}
