/*
 * Maps rows of Membership, SignalRelations, Groups and Users to plain classes through LINQ to SQL
 * attributes, matched by column name. The first three also carry data contract attributes, whose
 * Order fixes member order when serialized. ForwardingConfig has none and pairs its row shape with
 * a select for one user. Nullable columns map to nullable properties, so NULL stays apart from
 * zero or false.
 */
namespace LanvaNex.Datamanager.IpPbxServer
{
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;

    /// <summary>A group's membership of a user (table Membership), as the signalling data hands it on.</summary>
    [Table(Name = "dbo.Membership")]
    [DataContract]
    public class Membership
    {
        /// <summary>
        /// UserID and GroupID together form the key, so a user appears at most once per group.
        /// </summary>
        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        [DataMember(Order = 1)]
        public int UserID { get; set; }

        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        [DataMember(Order = 2)]
        public int GroupID { get; set; }

        /// <summary>
        /// Nullable, so a membership without a position reads as null rather than 0.
        /// </summary>
        [Column(DbType = "Int")]
        [DataMember(Order = 3)]
        public int? Position { get; set; }
    }

    /// <summary>A signal relation (table SignalRelations): who signals what to whom.</summary>
    [Table(Name = "dbo.SignalRelations")]
    [DataContract]
    public class SignalRelation
    {
        /// <summary>
        /// The database assigns this key on insert, so LINQ to SQL does not send it and reads it
        /// back afterwards.
        /// </summary>
        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true, IsDbGenerated = true)]
        [DataMember(Order = 1)]
        public int SigRelID { get; set; }

        /// <summary>
        /// The owner and target columns are all nullable and may be empty in a row; only Type must
        /// have a value.
        /// </summary>
        [Column(DbType = "Int")]
        [DataMember(Order = 2)]
        public int? UserId { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 3)]
        public int? GroupId { get; set; }

        [Column(DbType = "Int NOT NULL")]
        [DataMember(Order = 4)]
        public int Type { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 5)]
        public int? SignalToUserId { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 6)]
        public int? SignalToGroupId { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 7)]
        public int? SignalToSiteId { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 8)]
        public int? SiteId { get; set; }

        /// <summary>
        /// The property sets no length limit; the column holds at most 50 characters.
        /// </summary>
        [Column(DbType = "NVarChar(50)")]
        [DataMember(Order = 9)]
        public string GlobalID { get; set; }
    }

    /// <summary>A group (table Groups) as the signalling data hands it on.</summary>
    [Table(Name = "dbo.Groups")]
    [DataContract]
    public class Group
    {
        /// <summary>
        /// Generated by the database, like SigRelID.
        /// </summary>
        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true, IsDbGenerated = true)]
        [DataMember(Order = 1)]
        public int GroupID { get; set; }

        /// <summary>
        /// Declared non-null to match the NOT NULL column, unlike Comment and InternalName.
        /// </summary>
        [Column(DbType = "NVarChar(80) NOT NULL", CanBeNull = false)]
        [DataMember(Order = 2)]
        public string Name { get; set; }

        [Column(DbType = "NVarChar(255)")]
        [DataMember(Order = 3)]
        public string Comment { get; set; }

        [Column(DbType = "VarChar(8)")]
        [DataMember(Order = 4)]
        public string InternalName { get; set; }

        /// <summary>
        /// A plain bool, because the column is NOT NULL, so every row read carries true or false.
        /// </summary>
        [Column(DbType = "Bit NOT NULL")]
        [DataMember(Order = 5)]
        public bool IsEveryoneGroup { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 6)]
        public int? CallingType { get; set; }

        [Column(DbType = "Int")]
        [DataMember(Order = 7)]
        public int? CallingTimeout { get; set; }
    }

    /// <summary>
    /// A user's forwarding and call settings (table Users) as change management compares them
    /// with its snapshot (its properties are copied by name into TForwardingConfig).
    /// </summary>
    [Table(Name = "dbo.Users")]
    public class ForwardingConfig
    {
        /// <summary>
        /// Key of the row. The other properties mirror the Users columns of the same names, with
        /// TinyInt as byte, SmallInt as short and Bit as bool.
        /// </summary>
        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int UserID { get; set; }
        /// <summary>
        /// Besides UserID the only NOT NULL setting, hence a plain byte while the rest are
        /// nullable.
        /// </summary>
        [Column(DbType = "TinyInt NOT NULL")]
        public byte LoginDeviceType { get; set; }
        [Column(DbType = "SmallInt")]
        public short? DefaultFwd { get; set; }
        [Column(DbType = "NVarChar(50)")]
        public string DefaultFwdNum { get; set; }
        [Column(DbType = "NVarChar(255)")]
        public string EMailAddr { get; set; }
        [Column(DbType = "SmallInt")]
        public short? FwdOnBusy { get; set; }
        [Column(DbType = "NVarChar(50)")]
        public string FwdOnBusyNumber { get; set; }
        [Column(DbType = "SmallInt")]
        public short? FwdOnNoAnswer { get; set; }
        [Column(DbType = "NVarChar(50)")]
        public string FwdOnNoAnswerNumber { get; set; }
        [Column(DbType = "Int")]
        public int? FwdOnNoAnswerTimeout { get; set; }
        [Column(DbType = "Int")]
        public int? MaxVoiceMailRecLen { get; set; }
        [Column(DbType = "NVarChar(255)")]
        public string VoiceMailFile { get; set; }
        [Column(DbType = "SmallInt")]
        public short? SecondCallEnabled { get; set; }
        [Column(DbType = "SmallInt")]
        public short? FwdSecCall { get; set; }
        [Column(DbType = "SmallInt")]
        public short? SuppressOwnNumber { get; set; }
        [Column(DbType = "Bit")]
        public bool? EnableParallelCalls { get; set; }
        /// <summary>
        /// The last of seventeen properties, matching the last column of SelectByUserID. A setting
        /// added here is read only if its column is added to that select too.
        /// </summary>
        [Column(DbType = "TinyInt")]
        public byte? RecordingCodec { get; set; }

        /// <summary>The select of the settings of one user ({0}: the user ID, sent as a parameter).</summary>
        internal const string SelectByUserID =
            "SELECT UserID, LoginDeviceType, DefaultFwd, DefaultFwdNum, EMailAddr, FwdOnBusy, FwdOnBusyNumber, FwdOnNoAnswer, " +
            "FwdOnNoAnswerNumber, FwdOnNoAnswerTimeout, MaxVoiceMailRecLen, VoiceMailFile, SecondCallEnabled, FwdSecCall, " +
            "SuppressOwnNumber, EnableParallelCalls, RecordingCodec FROM Users WHERE (UserID = {0})";
    }
}
