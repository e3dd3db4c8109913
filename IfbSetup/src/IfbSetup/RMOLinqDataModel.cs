/*
 * Maps query results from the IpPbx database into typed objects through LINQ to SQL.
 * RMODataContext is configured by the mapping attributes in this file and exposes one Table<T>
 * property per result type, each of which calls GetTable<T>. DistributerResult's properties bind
 * to columns whose names contain spaces, storing values in private fields that LINQ to SQL writes
 * directly through each column's Storage setting.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;

namespace IfbSetup
{
	/// <summary>
	/// With AttributeMappingSource, LINQ to SQL reads the database name and the column mappings
	/// from attributes like this one.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="IpPbx")]
	public class RMODataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Static, so every context built with a constructor that takes no mapping source uses this
		/// single attribute-based mapping.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		
		/// <summary>
		/// Takes its connection string from the application's settings rather than from the caller.
		/// </summary>
		public RMODataContext() : 
				base(global::IfbSetup.Properties.Settings.Default.IpPbxConnectionString, mappingSource)
		{
		}
		
		public RMODataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public RMODataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// The mappingSource parameter hides the static field here, so the caller's mapping is used
		/// instead of the shared one.
		/// </summary>
		public RMODataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public RMODataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Each read calls GetTable, which builds no SQL on its own; a query runs only when the
		/// returned table is enumerated.
		/// </summary>
		public System.Data.Linq.Table<DistributerResult> DistributerResults
		{
			get
			{
				return this.GetTable<DistributerResult>();
			}
		}
		
		public System.Data.Linq.Table<DistributionPublisherResult> DistributionPublisherResults
		{
			get
			{
				return this.GetTable<DistributionPublisherResult>();
			}
		}
		
		public System.Data.Linq.Table<DistributionPublicationResult> DistributionPublicationResults
		{
			get
			{
				return this.GetTable<DistributionPublicationResult>();
			}
		}

		public System.Data.Linq.Table<MergeArticle> MergeArticles
		{
			get
			{
				return this.GetTable<MergeArticle>();
			}
		}
		
		public System.Data.Linq.Table<MergeArticleResult> MergeArticleResults
		{
			get
			{
				return this.GetTable<MergeArticleResult>();
			}
		}
		
		public System.Data.Linq.Table<MergeSubscriptionResult> MergeSubscriptionResults
		{
			get
			{
				return this.GetTable<MergeSubscriptionResult>();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class DistributerResult
	{
		private bool _installed;
		
		private string _distribution_server;
		
		private bool _distribution_db_installed;
		
		private bool _is_distribution_publisher;
		
		private bool _has_remote_distribution_publisher;
		
		public DistributerResult()
		{
		}

		/// <summary>
		/// No Name is given, so the column must be called installed; the SQL bit type maps to bool.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_installed", DbType="bit")]
		public bool installed
		{
			get
			{
				return this._installed;
			}
			set
			{
				// Assigns only on change, and raises no change notification.
				if ((this._installed != value))
				{
					this._installed = value;
				}
			}
		}
		
		/// <summary>
		/// Column names with spaces are not valid C# identifiers, so Name keeps the database name
		/// while Storage sends the value straight to the backing field; CanBeNull=false declares
		/// that the column holds no nulls.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="distribution server", Storage="_distribution_server", DbType="nvarchar(256)", CanBeNull=false)]
		public string distribution_server
		{
			get
			{
				return this._distribution_server;
			}
			set
			{
				if ((this._distribution_server != value))
				{
					this._distribution_server = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="distribution db installed", Storage="_distribution_db_installed", DbType="bit")]
		public bool distribution_db_installed
		{
			get
			{
				return this._distribution_db_installed;
			}
			set
			{
				if ((this._distribution_db_installed != value))
				{
					this._distribution_db_installed = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="is distribution publisher", Storage="_is_distribution_publisher", DbType="bit")]
		public bool is_distribution_publisher
		{
			get
			{
				return this._is_distribution_publisher;
			}
			set
			{
				if ((this._is_distribution_publisher != value))
				{
					this._is_distribution_publisher = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="has remote distribution publisher", Storage="_has_remote_distribution_publisher", DbType="bit")]
		public bool has_remote_distribution_publisher
		{
			get
			{
				return this._has_remote_distribution_publisher;
			}
			set
			{
				if ((this._has_remote_distribution_publisher != value))
				{
					this._has_remote_distribution_publisher = value;
				}
			}
		}
	}
}
