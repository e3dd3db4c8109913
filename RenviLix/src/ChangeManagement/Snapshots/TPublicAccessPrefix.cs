/*
 * Holds one public access prefix and the LocationID it belongs to as a serializable snapshot whose
 * setters write through the inherited Set.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A public access prefix of a location (DataSetLocations PublicAccessPrefix row).
    /// </summary>
    [DataContract]
    public class TPublicAccessPrefix : TConfigBase
    {
        [DataMember]
        public int PublicAccessPrefixID { get { return m_PublicAccessPrefixID; } set { Set(ref m_PublicAccessPrefixID, value); } }
        private int m_PublicAccessPrefixID;

        [DataMember]
        public string Prefix { get { return m_Prefix; } set { Set(ref m_Prefix, value); } }
        private string m_Prefix;

        [DataMember]
        public int LocationID { get { return m_LocationID; } set { Set(ref m_LocationID, value); } }
        private int m_LocationID;

        /// <summary>
        /// Changes report Location_PopertyChanged, the location's own kind, not a kind set aside
        /// for prefixes.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.Location_PopertyChanged; } }
    }
}
