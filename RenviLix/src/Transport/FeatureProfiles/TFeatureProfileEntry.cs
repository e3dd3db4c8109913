/*
 * Carries one feature-profile entry as a serializable record: the entry's own ID, the ID of its
 * profile and the feature's Guid. Every setter hands its field and the new value to the base
 * class's Set.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.FeatureProfiles
{
    /// <summary>
    /// A feature of a feature profile (DataSetFeatureProfile FeatureProfileEntry row).
    /// </summary>
    [DataContract]
    public class TFeatureProfileEntry : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int FeatureProfileID { get { return m_FeatureProfileID; } set { Set(ref m_FeatureProfileID, value); } }
        private int m_FeatureProfileID;

        [DataMember]
        public Guid FeatureID { get { return m_FeatureID; } set { Set(ref m_FeatureID, value); } }
        private Guid m_FeatureID;

        /// <summary>
        /// Any edit to this entry is reported under the feature-profile property-value kind, not
        /// under a user or global kind.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.FeatureProfileChanged_PropertyValue; } }
    }
}
