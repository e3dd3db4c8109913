/*
 * Typed rows for the result sets of replication stored procedures and of an INFORMATION_SCHEMA
 * query, so that LINQ to SQL can build one object per row. Each class is a bag of properties. A
 * ColumnAttribute on each property names its backing field in Storage, and LINQ to SQL fills that
 * field directly, so the setters run only when other code assigns a property. The classes share no
 * state and need no call order. Each instance holds only the values of the row it was built from.
 */
namespace IfbSetup
{
	/// <summary>
	/// One row of sp_helpdistpublisher: a publisher registered at the distributor.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class DistributionPublisherResult
	{
		/// <summary>
		/// Storage="_name" on the property below points to this field, so the field must keep its
		/// exact name; renaming it without changing Storage makes the mapping fail when rows are
		/// read.
		/// </summary>
		private string _name;

		private string _distribution_db;

		private int? _security_mode;

		private string _login;

		private bool? _active;

		private string _working_directory;

		private bool? _trusted;

		private bool? _thirdparty_flag;

		private string _publisher_type;

		private string _publisher_data_source;

		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor to create each row object before it
		/// fills the fields.
		/// </summary>
		public DistributionPublisherResult()
		{
		}

		/// <summary>
		/// No Name is given, so the result column is matched by the property name, and name must
		/// stay spelled as the procedure's column is. CanBeNull=false marks this column as
		/// non-nullable, while the other columns of the row keep the nullable default.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="sysname", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				// The inequality check only skips assigning an equal value. No change notification
				// is raised in either case. The same pattern repeats in every setter of the file.
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_distribution_db", DbType="sysname")]
		public string distribution_db
		{
			get
			{
				return this._distribution_db;
			}
			set
			{
				if ((this._distribution_db != value))
				{
					this._distribution_db = value;
				}
			}
		}

		/// <summary>
		/// int? because the column may hold NULL, so callers must test HasValue before reading
		/// Value, or an InvalidOperationException follows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_security_mode", DbType="int")]
		public int? security_mode
		{
			get
			{
				return this._security_mode;
			}
			set
			{
				if ((this._security_mode != value))
				{
					this._security_mode = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_login", DbType="sysname")]
		public string login
		{
			get
			{
				return this._login;
			}
			set
			{
				if ((this._login != value))
				{
					this._login = value;
				}
			}
		}

		/// <summary>
		/// A bit column maps to bool?: true for 1, false for 0 and null for NULL; trusted and
		/// thirdparty_flag follow the same rule.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="bit")]
		public bool? active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this._active = value;
				}
			}
		}

		/// <summary>
		/// The DbType lengths (255 here, 4000 for publisher_data_source) describe the column only;
		/// the .NET string itself has no such limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_working_directory", DbType="nvarchar(255)")]
		public string working_directory
		{
			get
			{
				return this._working_directory;
			}
			set
			{
				if ((this._working_directory != value))
				{
					this._working_directory = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_trusted", DbType="bit")]
		public bool? trusted
		{
			get
			{
				return this._trusted;
			}
			set
			{
				if ((this._trusted != value))
				{
					this._trusted = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_thirdparty_flag", DbType="bit")]
		public bool? thirdparty_flag
		{
			get
			{
				return this._thirdparty_flag;
			}
			set
			{
				if ((this._thirdparty_flag != value))
				{
					this._thirdparty_flag = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher_type", DbType="sysname")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher_data_source", DbType="nvarchar(4000)")]
		public string publisher_data_source
		{
			get
			{
				return this._publisher_data_source;
			}
			set
			{
				if ((this._publisher_data_source != value))
				{
					this._publisher_data_source = value;
				}
			}
		}

	}

	/// <summary>
	/// One row of sp_helpmergepublication: a merge publication of the database.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class DistributionPublicationResult
	{
		private int? _id;

		private string _name;

		private string _description;

		/// <summary>
		/// tinyint maps to byte?, so values range from 0 to 255. The CLR type must stay convertible
		/// from the column type, or building the row fails.
		/// </summary>
		private byte? _status;

		private int? _retention;

		private int? _publication_type;

		/// <summary>
		/// uniqueidentifier maps to Guid?, which is null when the row's pubid is NULL.
		/// </summary>
		private System.Guid? _pubid;

		public DistributionPublicationResult()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="int")]
		public int? id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}

		/// <summary>
		/// Matched to the result column by property name, like every property here, with
		/// CanBeNull=false as in the publisher row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="sysname", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="nvarchar(255)")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", DbType="tinyint")]
		public byte? status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this._status = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retention", DbType="int")]
		public int? retention
		{
			get
			{
				return this._retention;
			}
			set
			{
				if ((this._retention != value))
				{
					this._retention = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publication_type", DbType="int")]
		public int? publication_type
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pubid", DbType="uniqueidentifier")]
		public System.Guid? pubid
		{
			get
			{
				return this._pubid;
			}
			set
			{
				if ((this._pubid != value))
				{
					this._pubid = value;
				}
			}
		}

	}

	/// <summary>
	/// A table or view that can become an article: the rows of the INFORMATION_SCHEMA query in DBConfigSQL.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class MergeArticle
	{
		/// <summary>
		/// The property names are in capitals to match the INFORMATION_SCHEMA column names
		/// TABLE_NAME and TABLE_SCHEMA, because each column is found by property name.
		/// </summary>
		private string _TABLE_NAME;

		private string _TABLE_SCHEMA;

		/// <summary>
		/// The ColumnAttribute has no Name, so the property matches a result column of exactly this
		/// spelling; correcting the spelling here alone would break the mapping.
		/// </summary>
		private int? _IdentitiyManaged;

		/// <summary>
		/// int? rather than bool, so NULL and any integer the query returns pass through unchanged.
		/// </summary>
		private int? _SchemaBound;

		public MergeArticle()
		{
		}

		/// <summary>
		/// Both name columns are marked CanBeNull=false, so every row is mapped as naming a table
		/// and its schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TABLE_NAME", DbType="nvarchar(128)", CanBeNull=false)]
		public string TABLE_NAME
		{
			get
			{
				return this._TABLE_NAME;
			}
			set
			{
				if ((this._TABLE_NAME != value))
				{
					this._TABLE_NAME = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TABLE_SCHEMA", DbType="nvarchar(128)", CanBeNull=false)]
		public string TABLE_SCHEMA
		{
			get
			{
				return this._TABLE_SCHEMA;
			}
			set
			{
				if ((this._TABLE_SCHEMA != value))
				{
					this._TABLE_SCHEMA = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdentitiyManaged", DbType="int")]
		public int? IdentitiyManaged
		{
			get
			{
				return this._IdentitiyManaged;
			}
			set
			{
				if ((this._IdentitiyManaged != value))
				{
					this._IdentitiyManaged = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SchemaBound", DbType="int")]
		public int? SchemaBound
		{
			get
			{
				return this._SchemaBound;
			}
			set
			{
				if ((this._SchemaBound != value))
				{
					this._SchemaBound = value;
				}
			}
		}

	}

	/// <summary>
	/// One row of sp_helpmergearticle: an article of a merge publication.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class MergeArticleResult
	{
		private int? _id;

		private string _name;

		private string _source_owner;

		private string _source_object;

		private string _description;

		/// <summary>
		/// status is tinyint here but int in the subscription row. Each CLR type follows its own
		/// procedure's column type, so the classes cannot share one status type.
		/// </summary>
		private byte? _status;

		public MergeArticleResult()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="int")]
		public int? id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="sysname", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_source_owner", DbType="sysname")]
		public string source_owner
		{
			get
			{
				return this._source_owner;
			}
			set
			{
				if ((this._source_owner != value))
				{
					this._source_owner = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_source_object", DbType="sysname")]
		public string source_object
		{
			get
			{
				return this._source_object;
			}
			set
			{
				if ((this._source_object != value))
				{
					this._source_object = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="nvarchar(255)")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", DbType="tinyint")]
		public byte? status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this._status = value;
				}
			}
		}

	}

	/// <summary>
	/// One row of sp_helpmergesubscription: a subscription to a merge publication.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class MergeSubscriptionResult
	{
		private string _subscription_name;

		private string _publication;

		private string _publisher;

		private string _publisher_db;

		private string _subscriber;

		private string _subscriber_db;

		/// <summary>
		/// int? because this procedure returns status as int, unlike the tinyint status of the
		/// article and publication rows.
		/// </summary>
		private int? _status;

		private int? _subscription_type;

		public MergeSubscriptionResult()
		{
		}

		/// <summary>
		/// subscription_name is nvarchar(1000) rather than sysname, and it is the only column of
		/// this row marked CanBeNull=false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscription_name", DbType="nvarchar(1000)", CanBeNull=false)]
		public string subscription_name
		{
			get
			{
				return this._subscription_name;
			}
			set
			{
				if ((this._subscription_name != value))
				{
					this._subscription_name = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publication", DbType="sysname")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher", DbType="sysname")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publisher_db", DbType="sysname")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscriber", DbType="sysname")]
		public string subscriber
		{
			get
			{
				return this._subscriber;
			}
			set
			{
				if ((this._subscriber != value))
				{
					this._subscriber = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscriber_db", DbType="sysname")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", DbType="int")]
		public int? status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this._status = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subscription_type", DbType="int")]
		public int? subscription_type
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

	}

}
