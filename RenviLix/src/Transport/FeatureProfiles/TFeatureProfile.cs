/*
 * Carries one feature profile's settings as a data contract. Every setter hands its backing field
 * by reference to the inherited Set, so assignments go through the TConfigBase code rather than
 * writing the field directly.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.FeatureProfiles
{
    /// <summary>
    /// A feature profile's settings (DataSetFeatureProfile FeatureProfile row); the PBX facade's
    /// RenviLix.Transport.TFeatureProfile is another DTO.
    /// </summary>
    [DataContract]
    public class TFeatureProfile : TConfigBase
    {
        [DataMember]
        public int FeatureProfileID { get { return m_FeatureProfileID; } set { Set(ref m_FeatureProfileID, value); } }
        private int m_FeatureProfileID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        [DataMember]
        public string DisplayName { get { return m_DisplayName; } set { Set(ref m_DisplayName, value); } }
        private string m_DisplayName;

        /// <summary>
        /// Nullable, so null, meaning no value given, stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? ReadOnly { get { return m_ReadOnly; } set { Set(ref m_ReadOnly, value); } }
        private bool? m_ReadOnly;

        /// <summary>
        /// Null and Guid.Empty are different values here.
        /// </summary>
        [DataMember]
        public Guid? GlobalId { get { return m_GlobalId; } set { Set(ref m_GlobalId, value); } }
        private Guid? m_GlobalId;

        /// <summary>
        /// Nullable, so null stays distinct from a limit of 0.
        /// </summary>
        [DataMember]
        public int? MaxUsers { get { return m_MaxUsers; } set { Set(ref m_MaxUsers, value); } }
        private int? m_MaxUsers;

        /// <summary>
        /// Every property in this class reports this single change kind; none of them picks its
        /// own.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.FeatureProfileChanged_PropertyValue; } }
    }
}
