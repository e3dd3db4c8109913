/*
 * Holds one row that describes a replication publication: its database, its name, the publisher
 * type, a numeric publication type and an optional description. LINQ to SQL column attributes map
 * each property onto a result column through the private field named by Storage. The data-contract
 * attributes let the same object be serialized with its five members in the order 1 to 5. The
 * class stores these values and has no other behaviour.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZenmeDor.DatabaseManager
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class ReplPublicationInfo
    {
        private string _dbname;
        
        private string _publication;
        
        private string _publisher_type;
        
        private int _publication_type;
        
        private string _description;
        
        /// <summary>
        /// The public parameterless constructor lets LINQ to SQL and callers create an empty
        /// instance, in which every string starts as null and publication_type as 0.
        /// </summary>
        public ReplPublicationInfo()
        {
        }
        
        /// <summary>
        /// CanBeNull=false declares the column non-null to LINQ to SQL, but the setter itself
        /// accepts null, so nothing in this class enforces it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dbname", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string dbname
        {
            get
            {
                return this._dbname;
            }
            set
            {
                // String != compares contents, so assigning an equal string skips the write, and
                // no event or other side effect follows the assignment either way.
                if ((this._dbname != value))
                {
                    this._dbname = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publication", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string publication
        {
            get
            {
                return this._publication;
            }
            set
            {
                if ((this._publication != value))
                {
                    this._publication = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher_type", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string publisher_type
        {
            get
            {
                return this._publisher_type;
            }
            set
            {
                if ((this._publisher_type != value))
                {
                    this._publisher_type = value;
                }
            }
        }
        
        /// <summary>
        /// A plain int has no null state, so a default instance reports 0 here rather than an
        /// absent value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publication_type", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int publication_type
        {
            get
            {
                return this._publication_type;
            }
            set
            {
                if ((this._publication_type != value))
                {
                    this._publication_type = value;
                }
            }
        }
        
        /// <summary>
        /// Unlike the other string columns, description has no CanBeNull=false, so a null
        /// description from the database is allowed.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="nvarchar(255)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this._description = value;
                }
            }
        }
    }
}
