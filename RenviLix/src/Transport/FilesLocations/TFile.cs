/*
 * Describes a stored file by its metadata only: identity, name, category, owner, flags, culture,
 * size figures and last change time go through data-contract serialization, while the file's bytes
 * do not. All setters pass through the base class's Set. Unlike the other transport records here,
 * it does not override ChangeKind, so whatever kind the base class reports applies to edits of a
 * file description.
 */
using System;
using System.Runtime.Serialization;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.FilesLocations
{
    /// <summary>
    /// A stored file's description without its content (DataSetFiles Files row); the transport
    /// RenviLix.Transport.TFile carries a file's bytes instead.
    /// </summary>
    [DataContract]
    public class TFile : TConfigBase
    {
        /// <summary>
        /// The Guid is the file's only non-nullable member, so a deserialized description always
        /// carries an ID. That ID is Guid.Empty when none was sent.
        /// </summary>
        [DataMember]
        public Guid FileID { get { return m_FileID; } set { Set(ref m_FileID, value); } }
        private Guid m_FileID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Category { get { return m_Category; } set { Set(ref m_Category, value); } }
        private string m_Category;

        /// <summary>
        /// From here on every member is nullable or a reference, so an unset value stays distinct
        /// from zero or false. Callers must check HasValue before they read one.
        /// </summary>
        [DataMember]
        public int? Scope { get { return m_Scope; } set { Set(ref m_Scope, value); } }
        private int? m_Scope;

        [DataMember]
        public int? UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int? m_UserID;

        [DataMember]
        public bool? Private { get { return m_Private; } set { Set(ref m_Private, value); } }
        private bool? m_Private;

        [DataMember]
        public bool? Hidden { get { return m_Hidden; } set { Set(ref m_Hidden, value); } }
        private bool? m_Hidden;

        [DataMember]
        public bool? SystemFile { get { return m_SystemFile; } set { Set(ref m_SystemFile, value); } }
        private bool? m_SystemFile;

        [DataMember]
        public bool? ReadOnly { get { return m_ReadOnly; } set { Set(ref m_ReadOnly, value); } }
        private bool? m_ReadOnly;

        [DataMember]
        public string Culture { get { return m_Culture; } set { Set(ref m_Culture, value); } }
        private string m_Culture;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        [DataMember]
        public DateTime? LastModification { get { return m_LastModification; } set { Set(ref m_LastModification, value); } }
        private DateTime? m_LastModification;

        /// <summary>
        /// Both sizes are int?, so a size above int.MaxValue bytes cannot be expressed in either
        /// member.
        /// </summary>
        [DataMember]
        public int? FileSize { get { return m_FileSize; } set { Set(ref m_FileSize, value); } }
        private int? m_FileSize;

        [DataMember]
        public int? OriginalFileSize { get { return m_OriginalFileSize; } set { Set(ref m_OriginalFileSize, value); } }
        private int? m_OriginalFileSize;

        [DataMember]
        public bool? Compressed { get { return m_Compressed; } set { Set(ref m_Compressed, value); } }
        private bool? m_Compressed;
    }
}
