/*
 * Carries one row of a database result as a plain data holder, with no behaviour beyond getting
 * and setting five values. LINQ to SQL fills each row from the column mappings on the properties,
 * and the DataContract attributes let the same object be serialized with its members in a fixed
 * order.
 */
namespace LanvaNex.Datamanager.IpPbxServer
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only members marked DataMemberAttribute are serialized, in the order UserID,
    /// InternalNumberID, Number, Hide, AssignedByGroup.
    /// </summary>
    [DataContract]
    public class ixtenex_GetAllowedInternalNumberListResult
    {
        /// <summary>
        /// Nullable because the mapped UserID column is Int without NOT NULL, so a row may carry no
        /// user.
        /// </summary>
        private int? _UserID;

        private int _InternalNumberID;

        private string _Number;

        private bool _Hide;

        private bool? _AssignedByGroup;

        public ixtenex_GetAllowedInternalNumberListResult()
        {
        }

        /// <summary>
        /// Storage names the backing field, so LINQ to SQL writes the field directly when reading
        /// rows and does not call the setter.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "Int")]
        [DataMemberAttribute(Order = 1)]
        public int? UserID
        {
            get
            {
                return this._UserID;
            }

            set
            {
                // The comparison only skips a redundant write; no change notification is raised
                // either way.
                if ((this._UserID != value))
                {
                    this._UserID = value;
                }
            }
        }

        [Column(Storage = "_InternalNumberID", DbType = "Int NOT NULL")]
        [DataMemberAttribute(Order = 2)]
        public int InternalNumberID
        {
            get
            {
                return this._InternalNumberID;
            }

            set
            {
                if ((this._InternalNumberID != value))
                {
                    this._InternalNumberID = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false tells LINQ to SQL the column is non-nullable, but callers can still
        /// assign null through this setter.
        /// </summary>
        [Column(Storage = "_Number", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        [DataMemberAttribute(Order = 3)]
        public string Number
        {
            get
            {
                return this._Number;
            }

            set
            {
                if ((this._Number != value))
                {
                    this._Number = value;
                }
            }
        }

        [Column(Storage = "_Hide", DbType = "Bit NOT NULL")]
        [DataMemberAttribute(Order = 4)]
        public bool Hide
        {
            get
            {
                return this._Hide;
            }

            set
            {
                if ((this._Hide != value))
                {
                    this._Hide = value;
                }
            }
        }

        /// <summary>
        /// A nullable Bit column, so null here means the row held no value, which differs from
        /// false.
        /// </summary>
        [Column(Storage = "_AssignedByGroup", DbType = "Bit")]
        [DataMemberAttribute(Order = 5)]
        public bool? AssignedByGroup
        {
            get
            {
                return this._AssignedByGroup;
            }

            set
            {
                if ((this._AssignedByGroup != value))
                {
                    this._AssignedByGroup = value;
                }
            }
        }
    }
}
