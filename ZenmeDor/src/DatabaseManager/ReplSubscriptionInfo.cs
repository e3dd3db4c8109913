/*
 * Holds one row that describes a replication subscription: the publisher, its database and
 * publication, the numeric replication and subscription types, when the row was last updated, the
 * subscriber database, and the latest synchronization status, summary and time. As in the
 * publication record, LINQ to SQL column attributes map each of the eleven properties onto a
 * result column through its private Storage field. Data-contract attributes fix their serialized
 * order from 1 to 11. Values that may be absent use Nullable, while the others are plain int,
 * DateTime or string. Each setter stores a value only when it differs from the current one.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZenmeDor.DatabaseManager
{
    /// <summary>
    /// None of the columns is marked IsPrimaryKey, so this type defines no identity for LINQ to
    /// SQL.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class ReplSubscriptionInfo
    {
        private string _publisher;
        
        private string _publisher_db;
        
        private string _publication;
        
        private int _replication_type;
        
        private int _subscription_type;
        
        /// <summary>
        /// _last_updated is a non-nullable DateTime, so an instance that was never filled reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime _last_updated;
        
        private string _subscriber_db;
        
        /// <summary>
        /// _update_mode, _last_sync_status and _last_sync_time are nullable, so a missing value
        /// stays null and can be told apart from a stored 0 or a stored time.
        /// </summary>
        private System.Nullable<int> _update_mode;
        
        private System.Nullable<int> _last_sync_status;
        
        private string _last_sync_summary;
        
        private System.Nullable<System.DateTime> _last_sync_time;

        /// <summary>
        /// The parameterless constructor gives an instance whose strings and nullable fields are
        /// null, whose ints are 0 and whose last_updated is DateTime.MinValue.
        /// </summary>
        public ReplSubscriptionInfo()
        {
        }

        /// <summary>
        /// CanBeNull=false here, as on publisher_db, publication and subscriber_db, states a
        /// non-null column to LINQ to SQL, but the setter does not reject null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string publisher
        {
            get
            {
                return this._publisher;
            }
            set
            {
                if ((this._publisher != value))
                {
                    this._publisher = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher_db", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string publisher_db
        {
            get
            {
                return this._publisher_db;
            }
            set
            {
                if ((this._publisher_db != value))
                {
                    this._publisher_db = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publication", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_replication_type", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int replication_type
        {
            get
            {
                return this._replication_type;
            }
            set
            {
                if ((this._replication_type != value))
                {
                    this._replication_type = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscription_type", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int subscription_type
        {
            get
            {
                return this._subscription_type;
            }
            set
            {
                if ((this._subscription_type != value))
                {
                    this._subscription_type = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_updated", DbType="datetime")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime last_updated
        {
            get
            {
                return this._last_updated;
            }
            set
            {
                // DateTime != compares ticks and ignores Kind, so a Local and a Utc value with
                // equal ticks count as equal, the write is skipped and the old Kind stays.
                if ((this._last_updated != value))
                {
                    this._last_updated = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscriber_db", DbType="nvarchar(255)", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string subscriber_db
        {
            get
            {
                return this._subscriber_db;
            }
            set
            {
                if ((this._subscriber_db != value))
                {
                    this._subscriber_db = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_update_mode", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Nullable<int> update_mode
        {
            get
            {
                return this._update_mode;
            }
            set
            {
                // The lifted != on Nullable<int> treats two nulls as equal and null against any
                // number as different, so null to 3 stores 3, while null to null does nothing.
                if ((this._update_mode != value))
                {
                    this._update_mode = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_sync_status", DbType="int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<int> last_sync_status
        {
            get
            {
                return this._last_sync_status;
            }
            set
            {
                if ((this._last_sync_status != value))
                {
                    this._last_sync_status = value;
                }
            }
        }

        /// <summary>
        /// last_sync_summary lacks CanBeNull=false, so a null summary from the database is
        /// accepted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_sync_summary", DbType="nvarchar(255)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string last_sync_summary
        {
            get
            {
                return this._last_sync_summary;
            }
            set
            {
                if ((this._last_sync_summary != value))
                {
                    this._last_sync_summary = value;
                }
            }
        }

        /// <summary>
        /// Because Storage names the backing field, LINQ to SQL fills it directly when
        /// materializing a row, so this setter's comparison, like those of the other setters, runs
        /// only for assignments made in code.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_sync_time", DbType="datetime")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public System.Nullable<System.DateTime> last_sync_time
        {
            get
            {
                return this._last_sync_time;
            }
            set
            {
                if ((this._last_sync_time != value))
                {
                    this._last_sync_time = value;
                }
            }
        }
    }
}
