/*
 * Reads and writes fax server data through SQL data adapters and commands: server settings,
 * channels, printers, the forwarding view, per-user client settings, the fax journal and two
 * counts. Each database method opens the shared connectionManager, does its work and closes it
 * again in finally. Errors are rethrown as the program's own exception types. Only
 * updateDataSetServerSettings uses a transaction: it sends deletions first, then the remaining
 * changes, and rolls everything back on any failure. GetFaxServerNotifyList reads pending row
 * states. DataAdapter.Update accepts changes by default, so the list reflects pending edits only
 * if it is built before the dataset is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

using LanvaNex.Factories;

namespace LanvaNex.Datamanager
{
	/// <summary>
	/// Zusammengefasste Beschreibung für DMFaxServer.
	/// </summary>
	public partial class DMFaxServer : System.ComponentModel.Component
	{
		/// <summary>
		/// Wraps sqlConnection1. Every data method brackets its work with open() and close() on it,
		/// and the server-settings update also routes its transaction through it.
		/// </summary>
		protected ConnectionManager connectionManager;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterServerSettings;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxChannels;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand3;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxPrinters;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxFwdTableView;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand5;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand4;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxClientSettings;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand6;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand5;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand5;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxChannelStatus;
		private System.Data.SqlClient.SqlCommand sqlCommandGetChannelByID;
		
		private System.Data.SqlClient.SqlCommand sqlCommandGetJobCount;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand7;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand5;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand6;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand6;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxJournal;
		private System.Data.SqlClient.SqlCommand sqlCommandDeleteFaxJournalUpToDate;
		private System.Data.SqlClient.SqlCommand sqlCommandGetNumberOfUsersWithFaxNumber;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DMFaxServer()
		{
			// Erforderlich für die Windows.Forms-Klassenkompositions-Unterstützung
			InitializeComponent();
			// Runs after InitializeComponent, so the manager receives sqlConnection1 as that call
			// left it.
			connectionManager = new ConnectionManager(ref sqlConnection1);
		}

		/// <summary>
		/// Adding to the container lets the container dispose this component together with its
		/// other members.
		/// </summary>
		public DMFaxServer(System.ComponentModel.IContainer container)
		{
			///
			/// Erforderlich für die Unterstützung der Windows.Forms-Klassenkompositions-Designer
			///
			container.Add(this);
			InitializeComponent();
			connectionManager = new ConnectionManager(ref sqlConnection1);
		}

		/// <summary>
		/// For fast reading inside of the wintasks
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="subtables"></param>
		public void fillDataSetWithServerSettings(ref DataSetFaxServer ds, SubtableNames subtables)
		{
			// Clears FaxChannels and FaxServerConfig so a repeated call replaces those rows
			// instead of adding to them. FaxPrinters is not cleared here. The subtables flags pick
			// the extra adapters: with only SubtableNames.FaxChannels set, channels are filled and
			// printers are not. Any failure becomes a UserDbException carrying just the message.
			try
			{
				ds.FaxChannels.Clear();
				ds.FaxServerConfig.Clear();
				connectionManager.open();
				sqlDataAdapterServerSettings.Fill(ds);
				if((subtables&SubtableNames.FaxChannels) != 0)
					sqlDataAdapterFaxChannels.Fill(ds);
				if((subtables&SubtableNames.FaxPrinters) != 0)
					sqlDataAdapterFaxPrinters.Fill(ds);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		/// <summary>
		/// For fast writing inside of the wintasks
		/// </summary>
		/// <param name="ds"></param>
		public void updateDataSetServerSettings(DataSetFaxServer ds,bool writeChannels)
		{
			// Deletions go out first, from a copy holding only Deleted rows. Channels and printers
			// are sent before FaxServerConfig, because channel rows hang off config rows through
			// GetFaxChannelsRows. Inserts and updates then go parent first: config, then channels,
			// then printers. When writeChannels is false, channel changes are neither sent nor
			// accepted and stay pending in ds.
			try
			{
				connectionManager.open();
				connectionManager.beginTransaction();
				// Registering the adapters ties their commands to the transaction just begun; this
				// must happen before any Update below.
				connectionManager.registerTransactionConnection(sqlDataAdapterFaxChannels);
				connectionManager.registerTransactionConnection(sqlDataAdapterServerSettings);
				connectionManager.registerTransactionConnection(sqlDataAdapterFaxPrinters);
				// GetChanges returns null when no row is marked Deleted, so the whole deletion
				// pass is skipped.
				DataSet l_ds = ds.GetChanges(DataRowState.Deleted);
				if(l_ds != null)
				{
					if(writeChannels)
						sqlDataAdapterFaxChannels.Update(l_ds.Tables[ds.FaxChannels.TableName]);
					sqlDataAdapterFaxPrinters.Update(l_ds.Tables[ds.FaxPrinters.TableName]);
					sqlDataAdapterServerSettings.Update(l_ds.Tables[ds.FaxServerConfig.TableName]);
					// The original ds still holds these rows as Deleted. RemoveDeletedRows is
					// applied to it before the full-table Updates below.
					connectionManager.RemoveDeletedRows(ds);
				}
				sqlDataAdapterServerSettings.Update(ds.FaxServerConfig);
				if(writeChannels)
					sqlDataAdapterFaxChannels.Update(ds.FaxChannels);
				sqlDataAdapterFaxPrinters.Update(ds.FaxPrinters);
				connectionManager.commitTransaction();
			}
			catch(SBaseException sbe)
			{
				// Every failure rolls back all writes of this call. SBaseException is rethrown as
				// is, concurrency conflicts become SDBConcurrencyException, SQL errors become
				// UserDbException, and anything else becomes SSystemException.
				connectionManager.rollbackTransaction();
				throw sbe;
			}
			catch(DBConcurrencyException concurrencyException)
			{
				connectionManager.rollbackTransaction();
				throw new SDBConcurrencyException(concurrencyException);
			}
			catch(SqlException sqle)
			{
				connectionManager.rollbackTransaction();
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				connectionManager.rollbackTransaction();
				throw new SSystemException(e.Message,e);
			}
			finally
			{
				connectionManager.close();
			}
		}


		public DataSet getValueLists(ValueLists valueLists)
		{
			DataSet ds = new DataSet();
			try
			{
				return ds;
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
		}

		public void fillDataSetWithFwdTableView(DataSetFaxServer ds)
		{
			try
			{
				// Only FaxFwdTableView is cleared and filled; other tables in ds are left as they
				// are.
				ds.FaxFwdTableView.Clear();
				connectionManager.open();
				sqlDataAdapterFaxFwdTableView.Fill(ds.FaxFwdTableView);
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		public void fillDataSetWithFaxClientSettings(DataSetFaxServer ds,int UserID)
		{
			try
			{
				ds.FaxClientLocalConfig.Clear();
				connectionManager.open();
				// The @UserID value is set on the shared select command and stays there until the
				// next call overwrites it.
				sqlDataAdapterFaxClientSettings.SelectCommand.Parameters["@UserID"].Value=UserID;
				sqlDataAdapterFaxClientSettings.Fill(ds.FaxClientLocalConfig);
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		public void fillDataSetWithFaxJournalView(DataSetFaxServer ds,DateTime LimitDate,int Limit)
		{
			try
			{
				ds.FaxJournal.Clear();
				connectionManager.open();
				SqlDataAdapter da=sqlDataAdapterFaxJournal;
				// DateTime.MaxValue is passed as SQL NULL. A date outside the SqlDateTime range
				// (before 1753) throws here and is reported as UserDbException.
				da.SelectCommand.Parameters["@LimitDate"].Value=LimitDate.Equals(DateTime.MaxValue)? SqlDateTime.Null:new SqlDateTime(LimitDate);
				// Limit of 0 or less means no row cap. A positive Limit works on a clone, which is
				// built after @LimitDate is set on the shared adapter, so the shared command text
				// is not changed. For Limit 50, "SELECT ..." becomes "SELECT TOP 50 ...".
				if(Limit>0)
				{
					da=SQLFactory.cloneDataAdapaterSelectCommandOnly(sqlDataAdapterFaxJournal);
					String s=String.Format("SELECT TOP {0} ",Limit);
					da.SelectCommand.CommandText=da.SelectCommand.CommandText.Replace("SELECT ",s);
				}
				da.Fill(ds.FaxJournal);
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}
		public void updateDataSetWithFaxJournalView(DataSetFaxServer ds)
		{
			try
			{
				connectionManager.open();
				// Sends FaxJournal changes on their own, without a transaction.
				sqlDataAdapterFaxJournal.Update(ds.FaxJournal);
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}
		public int DeleteJournalUpToDate(DateTime LimitDate)
		{
			try
			{
				connectionManager.open();
				SqlDateTime sqldt=new SqlDateTime(LimitDate);
				sqlCommandDeleteFaxJournalUpToDate.Parameters["@LimitDate"].Value=sqldt;
				// Returns the number of rows the delete command affected.
				return sqlCommandDeleteFaxJournalUpToDate.ExecuteNonQuery();
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		public void updateDataSetWithFaxClientSettings(DataSetFaxServer ds)
		{
			try
			{
				connectionManager.open();
				// Any failure, including a SqlException, is reported with the eFillAdapater code.
				sqlDataAdapterFaxClientSettings.Update(ds.FaxClientLocalConfig);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		public int GetFaxJobCount()
		{
			try
			{
				connectionManager.open();
				// The scalar arrives as long, int or short, depending on the query's type, and is
				// narrowed to int. DBNull, null (no row) or any other type yields 0.
				object o=sqlCommandGetJobCount.ExecuteScalar();
				if(o is long) return (int)(long)o;
				if(o is int) return (int)o;
				if(o is short) return (int)(short)o;
				if(o is System.DBNull) return 0;
				return 0;
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eFillAdapater,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		public int GetFaxUserCountCount()
		{
			try
			{
				connectionManager.open();
				// Same conversion as GetFaxJobCount, but non-SQL errors are reported as
				// eNoConnection rather than eFillAdapater.
				object o=sqlCommandGetNumberOfUsersWithFaxNumber.ExecuteScalar();
				if(o is long) return (int)(long)o;
				if(o is int) return (int)o;
				if(o is short) return (int)(short)o;
				if(o is System.DBNull) return 0;
				return 0;
			}
			catch(SqlException sqle)
			{
				throw new UserDbException(sqle);
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.eNoConnection,e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

		/// <summary>
		/// Returns a List of FaxServerNotify
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public List<FaxServerNotify> GetFaxServerNotifyList(DataSetFaxServer ds)
		{
			// 40 is only the starting capacity; the list grows as needed. Entries come in order:
			// changed server settings, deleted channels, then added or modified channels.
			List<FaxServerNotify> NotifyList=new List<FaxServerNotify>(40);
			foreach(DataSetFaxServer.FaxServerConfigRow frow in ds.FaxServerConfig.Rows)
				if(frow.RowState == DataRowState.Modified) NotifyList.Add(new FaxServerNotify(FaxServerNotify.ActionTypeID.FaxServerSettings,frow.ServerID));

			// Rows marked Deleted have no current values, so the channel ID is read from the
			// Original version.
			DataView dvdel=new DataView(ds.FaxChannels,"","",DataViewRowState.Deleted);
			foreach(DataRowView drv in dvdel)
			{
				int chid=(int)drv.Row["ChannelID",DataRowVersion.Original];
				NotifyList.Add(new FaxServerNotify(FaxServerNotify.ActionTypeID.FaxChannelDeleted,chid));
			}

			// Only channels reachable from a FaxServerConfig row through the relation are checked.
			// An added channel is sent as the whole row via FaxChannelAddNotify; a modified one
			// only by ChannelID.
			foreach(DataSetFaxServer.FaxServerConfigRow fsc in ds.FaxServerConfig)
			{
				foreach(DataSetFaxServer.FaxChannelsRow ch in fsc.GetFaxChannelsRows())
				{
					if(ch.RowState == DataRowState.Added) NotifyList.Add(new FaxChannelAddNotify(ch));
					if(ch.RowState == DataRowState.Modified) NotifyList.Add(new FaxServerNotify(FaxServerNotify.ActionTypeID.FaxChannelModified,ch.ChannelID));
				}
			}
			return NotifyList;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		
	}
}
