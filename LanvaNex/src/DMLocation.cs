/*
 * Reads and writes locations and each location's public access prefixes between SQL Server and a
 * typed DataSetLocations, and builds time-zone value lists. The fill methods prepare a location
 * adapter with an ID, a name or a sort order, and the private fillDataSet fills Locations with it.
 * It then fills the prefixes through a second adapter built from the same location query.
 * updateDataSet runs in one transaction: it recomputes the daylight-saving fields and the default
 * prefix, then writes prefix deletes before location deletes, and location inserts and updates
 * before prefix ones. All adapters share the one connection that InitializeComponent creates, so
 * the constructors must run InitializeComponent before they create the ConnectionManager.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanvaNex;
using LanvaNex.Factories;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex
{
namespace Datamanager
{
	/// <summary>
	/// This class provides the data access layer for the Location Tables and its Subtables:
	///		- Locations (Master Table)
	///		- PublicAccessPrefix
	///		
	///	it contains the following object references:
	///	- DataSetLocations Object
	///		- ConnectionManager
	///		- SqlDataAdapter for Child Table:
	///			- PublicAccessPrefix
	///		- SqlDataAdapter for Master Table:
	///			- Locations
	///	
	///	The following main_strategie is used for loading a dataset with subtable data:
	///	
	///	a)fillDataSet() or fillDataSetByID()
	///	a.1)fill the Locations-Table by the Locations SqlDataAdapter
	///	a.2)fill the remaining Subtables(selected through SubTableArray argument) 
	///		by given Foreign SqlDataAdapter
	///			E.g. Fill the PublicAccessPrefix table by Locations-SqlDataAdapter
	///
	/// </summary>
	public class DMLocation : System.ComponentModel.Component
	{
		///<summary>
		/// This enum is used for defining which childtables schould be loaded/updated
		/// Combine this options with the | (or) operator
		///	Obvious the Tables from the Top Table upto the Childtable in the FamilyHeritage-Tree are automaticly  loaded. 
		///	E.g. Of None the Tables PublicAccessPrefix isn't loaded any Top-Table of PublicAccessPrefix - Locations - is loaded
		///</summary>
		
		[Flags]
		public enum SubtableNames : uint
		{
			/// <summary>
			/// With None, every flag test in the fill methods fails, so only the Locations table is
			/// filled.
			/// </summary>
			None = 0, 					// used for loading no subtables  
			
			/// <summary>
			/// Bit 0, value 1. The fill methods test it with &amp;, but updateSubtableDataRows
			/// compares it for equality, so a combined value does not select it there.
			/// </summary>
			PublicAccessPrefixes = (1 << 0), 			// used for loading PublicAccessPrefix-SubTable

			/// <summary>
			/// Every bit is set, so each flag test with &amp; succeeds, including flags added
			/// later.
			/// </summary>
			ALL = System.UInt32.MaxValue, 	// loads alls subtables

			// the names the server's callers use for the same sets
			All = ALL,
			/// <summary>
			/// Both aliases equal 0, so passing them has the same effect as passing None.
			/// </summary>
			NoSubtables = None,
			/// <summary>The Locations table alone.</summary>
			Location = None
		}
		
		/// <summary>
		/// Embedded Subtables are automatically available in a DataRow. E.g. 
		/// DataSetLocations.LocationsRow : 
		/// GetPublicAccessPrefixRows() 
		/// is an embedded subtable. 
		/// They are loaded by selectSingleEntry() together with the row.
		/// </summary>
		
		static public SubtableNames embeddedSubTables = SubtableNames.PublicAccessPrefixes;
		
		/// <summary>
		/// Value Lists -
		/// Categories for the getValueLists() method. 
		/// Which data tables to deliver as value lists. Combine categories by OR-ing them.  
		/// </summary>
		[Flags]
		public enum ValueLists : uint
		{
			
			None = 0,
			/// <summary>
			/// Each list has its own bit: 1 builds the display-name table, 2 builds the zone-name
			/// table, and 3 builds both.
			/// </summary>
			TimeZoneDisplayNames = (1<<0),
			TimeZoneNames = (1<<1),
			/// <summary>
			/// Every bit is set, so both value lists below are built.
			/// </summary>
			ALL = System.UInt32.MaxValue 	// all value lists  
		}


		/// <summary> the database connection manager.
		/// </summary>
		protected ConnectionManager connectionManager;

		/// <summary>
		/// These commands are wired to their adapters in InitializeComponent. Most SQL texts are
		/// loaded from the class resources, and the rest are written inline there.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
		/// <summary>
		/// Location adapter without a WHERE clause; it is the template for the sorted full list and
		/// carries every Location write in updateDataSet and updateSingleBoundEntry.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLocation;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLocationByName;
		private System.Data.SqlClient.SqlCommand sqlCommand1;
		private System.Data.SqlClient.SqlCommand sqlCommand2;
		private System.Data.SqlClient.SqlCommand sqlCommand3;
		private System.Data.SqlClient.SqlCommand sqlCommand4;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLocationByID;
		private System.Data.SqlClient.SqlCommand sqlCommand5;
		private System.Data.SqlClient.SqlCommand sqlCommand6;
		private System.Data.SqlClient.SqlCommand sqlCommand7;
		private System.Data.SqlClient.SqlCommand sqlCommand8;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
		/// <summary>
		/// Its select returns every prefix row; it is only used as the template that
		/// createDA4ForeignSelect narrows to the locations chosen by the master adapter.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPublicAccessPrefixForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPublicAccessPrefix;
		private System.Data.SqlClient.SqlCommand sqlCommand9;
		private System.Data.SqlClient.SqlCommand sqlCommand10;
		private System.Data.SqlClient.SqlCommand sqlCommand11;
		private System.Data.SqlClient.SqlCommand sqlCommand12;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> The defult constructor.
		/// </summary>
		public DMLocation()
		{
			InitializeComponent();
			
			// InitializeComponent must run first, because it creates sqlConnection1, which is
			// handed to the connection manager here.
			connectionManager = new ConnectionManager (ref this.sqlConnection1);
		}
		
		/// <summary>
		/// Sets up the component the same way as the default constructor; only the extra connection
		/// string passed to the manager differs.
		/// </summary>
		public DMLocation(string connectionString)
		{
			InitializeComponent();
			// The connection string given here goes to the connection manager together with the
			// connection that InitializeComponent created.
			connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
		}
		
		/// <summary>
		/// Adding the component to the container first means the container's own disposal also
		/// disposes this component.
		/// </summary>
		public DMLocation(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add  (this) ; 
			InitializeComponent();
			
			connectionManager = new ConnectionManager (ref this.sqlConnection1);
		}
		/* =============================================
		 * Fill Dataset methods:
		 * 
		 *	fillDataSet();
		 *	fillDataSetByID();
		 * 
		 * ============================================= */
		
		/// <summary> fills a dataset of all Location Objects.
		/// This method should be used for reloading a dataset (for the first time
		/// the __ by __ var length __ method shall be used)
		/// </summary>
		/// <param name="ds">
		/// a refence to a the typed Connection DataSet
		/// </param>
		/// <param name="subtables">
		/// is an bit array that defines which child tables schould be filled 
		/// </param>
		/// <returns></returns>
		private void fillDataSet (System.Data.SqlClient.SqlDataAdapter da, ref DataSetLocations ds, SubtableNames subtables)
		{
			// Any failure, including a failed open, is turned into a load error, and the finally
			// block always closes the connection.
			try
			{
				// The connection is opened once, so both fills below run on it.
				// SqlDataAdapter.Fill leaves a connection open if it was already open.
				connectionManager.open();
				// PRE: the dataset mustn't be clear

				// Fill the Locations
				da.Fill(ds.Locations);
				
				// Fill the PublicAccessPrefix 
				if ((subtables & SubtableNames.PublicAccessPrefixes) != 0)
				{
					// The prefix adapter is built from the master adapter da, so da must already
					// have its parameters and order set when this runs.
					SqlDataAdapter sdaPublicAccessPrefix = SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPublicAccessPrefixForForeign, "LocationID", da, "LocationID");
					
					// PRE: the dataset mustn't be clear
					sdaPublicAccessPrefix.Fill(ds.PublicAccessPrefix);
				}


			}
			catch(Exception ee)
			{
				// Every failure is reported as a load error; only the message of the original
				// exception is kept.
				throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, ee.Message);
			}
			finally
			{
				// This runs after both the success path and the error path.
				connectionManager.close() ;
			}
		}

		/// <summary> fills a dataset with one record of a Location.
		/// </summary>
		/// <param name="ds">
		/// a refence to a the typed Connection DataSet
		/// </param>
		/// <param name="LocationID">
		/// the selection field 
		/// </param>
		public void fillDataSetByID (ref DataSetLocations ds, int  LocationID, SubtableNames subtables)
		{
			
			// The ID is stored on the shared adapter's parameter, so calls on one instance must
			// not overlap.
			SqlDataAdapter sdaLocationByID = this.sqlDataAdapterLocationByID;

			// the where section
			sdaLocationByID.SelectCommand.Parameters["@LocationID"].Value = LocationID;
			
			// ds is not cleared, so the loaded rows are added to whatever ds already holds.
			fillDataSet(sdaLocationByID, ref ds, subtables);
			
		}
		
		/// <summary>
		/// fills a dataset with the Locations of the given name.
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="Name"></param>
		/// <param name="subtables"></param>
		public void fillDataSetByName (ref DataSetLocations ds, OrderBy[] orderByList, string Name, SubtableNames subtables)
		{
			// The name is set on the adapter that the factory returned, because that adapter is
			// the one passed on and filled.
			SqlDataAdapter sdaLocationByName = SQLFactory.createDAWithOrder(this.sqlDataAdapterLocationByName, orderByList);
			// the where section
			sdaLocationByName.SelectCommand.Parameters["@Name"].Value = Name;
			
			fillDataSet(sdaLocationByName, ref ds, subtables);
			
		}

		/// <summary>
		/// fills a dataset with all Locations in the given order.
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="orderByList"></param>
		/// <param name="subtables"></param>
		public void fillDataSet (ref DataSetLocations ds, OrderBy[] orderByList, DMLocation.SubtableNames subtables)
		{
			// No WHERE parameter is set, so every location is loaded, sorted by orderByList.
			SqlDataAdapter sdaLocations = SQLFactory.createDAWithOrder(this.sqlDataAdapterLocation, orderByList);
			
			fillDataSet (sdaLocations, ref ds, subtables);
		}

		/* =============================================
		 * Bulk load methods:
		 * 
		 *	fillDataSetWithChildData();
		 * 
		 * ============================================= */
		
		
		/// <summary>
		///fills a child table for an existing Location dataset.
		///it is used after adding a complete Location in a DataSet. 
		///</summary>
		/// 
		/// <param name="ds">
		/// a refence to a the typed Location DataSet 
		/// </param>
		/// 
		/// <param name="locationRow">
		/// refence to location data row. It must belong to ds.
		/// </param>
		/// 
		/// <param name="sub">
		/// Fills child items according to the bitflags. 
		/// The location row itself won't be reloaded. 
		/// </param>


		public void fillDataSetWithChildData (ref DataSetLocations ds, DataSetLocations.LocationsRow locationRow, SubtableNames sub)
		{
			// Child rows are removed from and refilled into ds, so a row from another DataSet
			// would leave two sets out of step.
			if (locationRow.Table.DataSet != ds)
				throw new SBaseException("fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter.");
				
			// InvalidOperationException and SqlException become a missing-row error, and anything
			// else becomes a system error. The connection is closed in every case.
			try
			{
				// One open covers the removal of the child rows and the refill.
				connectionManager.open() ;
				
				// remove existing data in dataset

				// delete existing rows
				
				if ((sub & SubtableNames.PublicAccessPrefixes) != 0)
				{
					// The rows are removed rather than deleted, so no delete reaches the database;
					// the fill below then reloads only this location's prefixes.
					foreach (DataRow row in locationRow.GetPublicAccessPrefixRows())
					{
						ds.PublicAccessPrefix.Rows.Remove(row);
					}
					// The location ID is stored on the shared prefix adapter, so this adapter's
					// select must not be used concurrently on the same instance.
					sqlDataAdapterPublicAccessPrefix.SelectCommand.Parameters["@LocationID"].Value 
						= locationRow.LocationID;
					// The adapter's "Table" mapping points to PublicAccessPrefix, so filling the
					// whole DataSet puts the rows into that table.
					sqlDataAdapterPublicAccessPrefix.Fill(ds);
					
				}

			}
			catch (InvalidOperationException ioee)
			{
				// InvalidOperationException and SqlException are both reported as a missing row;
				// other exceptions become system errors.
				throw new UserDbException(UserDbException.Err.DatarowMissingLoadDatasetByID, ioee.Message);
			}
			catch (SqlException sqle)
			{
				throw new UserDbException(UserDbException.Err.DatarowMissingLoadDatasetByID, sqle.Message);
			}
			catch( Exception ee)
			{
				throw new SSystemException(ee.Message, ee);
			}
			finally
			{
				// Closes the connection even when a catch block has thrown.
				connectionManager.close () ;
			}
		}

		
		
		/* =================================
		/// 
		/// 
		///  Single Table Update Methods
		/// 
		/// 
		 * ================================= */

		/// <summary> 
		/// This mechanism allow updateSingleBoundEntry a single entry of the Locations table.
		/// It allows a more performant update single row mechanism which is useful 
		/// during a database sessions. 
		/// It Bypasses the transaction mechanism of updateDataset() 
		/// by the method call updateSingleRow()
		/// </summary>
		/// <param name="modifiedRow">the bound row </param>
		/// <returns></returns>
		public void updateSingleBoundEntry (DataSetLocations.LocationsRow modifiedRow)
		{
			// This runs outside any transaction, so it does not pass through the daylight-saving
			// computation or the prefix check of updateDataSet.
			connectionManager.updateSingleRow(sqlDataAdapterLocation, modifiedRow);				
		}
		
		/* =============================================
		 * Update dataset methods:
		 * 
		 *	updateDataSet();
		 * 
		 * ============================================= */
		/// <summary>updateDataSet(ds, out dlstChanged) for callers that do not ask whether daylight saving changed.</summary>
		public void updateDataSet (DataSetLocations ds)
		{
			bool dlstChanged;
			updateDataSet(ds, out dlstChanged);
		}

		/// <summary>
		/// Writes every pending change of ds in one transaction and sets dlstChanged to the result
		/// of computeDLSTAndSetDefaultAccessPrefix. On any failure the transaction is rolled back
		/// and a mapped exception is thrown.
		/// </summary>
		public void updateDataSet (DataSetLocations ds, out bool dlstChanged)
		{
			try
			{
				// The connection must be open before the transaction can begin on it.
				connectionManager.open() ;

				// Transaction Management
				connectionManager.beginTransaction() ;
				// Both adapters used below must join the transaction begun above; otherwise their
				// commands would run outside it.
				connectionManager.registerTransactionConnection(this.sqlDataAdapterLocation);
				connectionManager.registerTransactionConnection(this.sqlDataAdapterPublicAccessPrefix);
				
				// Update DayLightSavingTimes in passthrough
				dlstChanged = computeDLSTAndSetDefaultAccessPrefix(ref ds);
			
				DataSet deles;
				// GetChanges returns null when no row is deleted. Otherwise it returns a separate
				// DataSet, so deletes accepted there are not accepted in ds.
				if ((deles = ds.GetChanges(DataRowState.Deleted)) != null)
				{
					// Prefix rows are deleted before their location, so no prefix row still refers
					// to a deleted location.
					sqlDataAdapterPublicAccessPrefix.Update(deles);
					// The locations in the same copy are deleted only after their prefixes.
					sqlDataAdapterLocation.Update(deles);
					// ds itself still holds rows marked Deleted, because only the copy was
					// updated. This call on ds comes before the Update(ds) calls below, which
					// would otherwise meet those rows as pending deletes again.
					connectionManager.RemoveDeletedRows(ds);
				}
				
				// Locations are written before prefixes, so a new location exists in the database
				// before the prefix rows that refer to it.
				sqlDataAdapterLocation.Update(ds);

				sqlDataAdapterPublicAccessPrefix.Update(ds);

				// The commit comes only after both tables were written; an exception before this
				// point reaches a catch block, which rolls back.
				connectionManager.commitTransaction();
			}
			
			catch (SBaseException sBaseEx)
			{
				// Each catch block rolls back first, so none of this call's writes remain.
				// Exceptions of the program's own base type are then passed on unchanged.
				connectionManager.rollbackTransaction();
				throw sBaseEx;
			}
			catch (DBConcurrencyException dbcee)
			{
				connectionManager.rollbackTransaction();
				// The adapter raises this when an update or delete affects no row, for example
				// when the row's original values no longer match the database.
				throw new SDBConcurrencyException(dbcee);
			}
			catch (SqlException sqle)
			{
				connectionManager.rollbackTransaction();
				throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, sqle.Message);
			}
			catch( Exception ee)
			{
				connectionManager.rollbackTransaction();
				throw new SSystemException(ee.Message, ee);
			}
			finally
			{
				// Closes the connection after the commit and after every rollback.
				connectionManager.close () ;
			}
		}
		
		/// <summary>
		/// Subtable updateSingleBoundEntry method
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public void updateSubtableDataRows(System.Data.DataRow[] rows, SubtableNames tableName)
		{
			// DBConcurrencyException and SqlException are mapped separately; any other failure
			// becomes a missing-row error.
			try
			{
				// No transaction is begun here, so each row is written on its own.
				connectionManager.open ();

				switch (tableName) 
				{
					// Only the exact single flag matches; None, ALL or combined flags fall to
					// default and write nothing.
					case SubtableNames.PublicAccessPrefixes:
						
						// Each row is written according to its RowState: added rows are inserted,
						// modified rows updated and deleted rows deleted.
						sqlDataAdapterPublicAccessPrefix.Update(rows); break;

					default: break;
				}
			}
			catch (DBConcurrencyException dbcee)
			{
				// A concurrency failure here is wrapped without a rollback.
				throw new SDBConcurrencyException(dbcee);
			}
			
			catch (SqlException sqle)
			{
				connectionManager.rollbackTransaction();
				throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, sqle.Message);
			}
			catch( Exception ee)
			{
				throw new UserDbException(UserDbException.Err.DatarowMissingLoadDatasetByID, ee.Message);
			}
			finally
			{
				// Closes the connection whatever path was taken.
				connectionManager.close () ;
			}
		}


		/* =======================================
		/// 
		/// mecanisms for selecting a single record
		/// 
		////
		* ======================================= */
		
		/// <summary>
		/// Writes the part of a location a reseller may change: its public access prefixes become
		/// those of the entry (null leaves them). removedPrefixIDs: the IDs of the prefixes deleted.
		/// An unknown location is left alone.
		/// </summary>
		public void SetResellerLocationEntry (LanvaNex.Datamanager.Location.ResellerLocationEntry entry, out List<int> removedPrefixIDs)
		{
			// The list is created first, so an early return still hands back an empty list.
			removedPrefixIDs = new List<int>();
			DataSetLocations ds = new DataSetLocations();
			// Loads the location together with its current prefixes; database errors reach the
			// caller as load errors from fillDataSet.
			fillDataSetByID(ref ds, entry.LocationID, SubtableNames.PublicAccessPrefixes);
			// Nothing is written when the location is unknown or the entry carries no prefix list.
			if (ds.Locations.Count == 0 || entry.PublicAccessPrefixes == null)
				return;
			DataSetLocations.LocationsRow location = ds.Locations[0];
			// Remove takes out one occurrence per match, so duplicates are counted. For example,
			// entry ["9","9"] against one stored "9" keeps that row and inserts one more "9".
			List<string> wanted = new List<string>(entry.PublicAccessPrefixes);
			foreach (DataSetLocations.PublicAccessPrefixRow prefix in location.GetPublicAccessPrefixRows())
			{
				// The match is case-sensitive, so a stored "a0" against a wanted "A0" is deleted
				// and "A0" is inserted as a new row. Rows with a null prefix are always deleted.
				if (!prefix.IsPrefixNull() && wanted.Remove(prefix.Prefix))
					continue;
				// The ID is recorded before the row is marked deleted, while it can still be read.
				removedPrefixIDs.Add(prefix.PublicAccessPrefixID);
				// This only marks the row; the database delete happens in updateDataSet below.
				prefix.Delete();
			}
			// What remains in wanted are prefixes with no stored row, and each becomes a new row.
			foreach (string prefix in wanted)
			{
				DataSetLocations.PublicAccessPrefixRow row = ds.PublicAccessPrefix.NewPublicAccessPrefixRow();
				row.Prefix = prefix;
				// The new row points to the loaded location, so it becomes one of that location's
				// child rows.
				row.LocationID = location.LocationID;
				ds.PublicAccessPrefix.AddPublicAccessPrefixRow(row);
			}
			// The deletes and inserts are written together in one transaction. The default prefix
			// is checked against the resulting prefix rows, or filled from the first of them if it
			// is empty.
			updateDataSet(ds);
		}

		/// <summary>Loads single from database
		/// </summary>
		/// <param name="LocationID">record identifier</param>
		/// <returns>The LocationsRow </returns>
		public DataSetLocations.LocationsRow selectSingleEntry (int LocationID )
		{
			DataSetLocations ds = new DataSetLocations();
			// The DataSet is new and empty, so clearing it would have no effect.
			return selectSingleEntry (ref ds, LocationID, false);
		}
		
		/// <summary>Loads single from database and appends it to an existing dataset 
		/// </summary>
		/// <param name="ds">
		/// throw returned dataset</param>
		/// <param name="LocationID">record identifier</param>
		/// <param name="clearDataSet">
		/// if true the dataset is clear()'ed before</param>
		/// <returns>The LocationsRow which must not be null.</returns>
		public DataSetLocations.LocationsRow selectSingleEntry (ref DataSetLocations ds, int LocationID, bool clearDataSet)
		{
		 	// Only SqlException is converted here; the not-found UserDbException and the errors
		 	// from fillDataSetWithChildData pass through unchanged.
		 	try
			{
				// With clearDataSet false, rows already in ds stay and the loaded row is appended.
				if (clearDataSet)
					ds.Clear();
				
				connectionManager.open() ;
			
				// This is the same shared adapter as fillDataSetByID uses, so its @LocationID is
				// overwritten by each call.
				SqlDataAdapter sdaLocationByID = this.sqlDataAdapterLocationByID;

				// the WHERE section
				sdaLocationByID.SelectCommand.Parameters["@LocationID"].Value = LocationID;

				// Fill runs on the connection that was opened above, and the location rows are
				// added to ds.Locations.
				sdaLocationByID.Fill(ds.Locations);
				
				// The connection is closed before fillDataSetWithChildData, which opens and closes
				// it again on its own.
				connectionManager.close() ;
				
				// ds may hold other locations, so the row is picked out by its ID. LocationID is
				// an int, so the filter text needs no quoting.
				DataRow[] rows = ds.Locations.Select("LocationID=" + LocationID.ToString());
				
				// A missing row throws, so the returned row is never null.
				if (rows.Length == 0)
					throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "Location not found by LocationID: " + LocationID.ToString());
				
				// Picks the first matching row; a second match could only come from duplicate rows
				// already in ds.
				DataSetLocations.LocationsRow sr = (DataSetLocations.LocationsRow) rows[0];
				
				// Loads the embedded subtables, currently the prefixes, together with the row.
				fillDataSetWithChildData (ref ds, sr, embeddedSubTables);
				// When this returns, the row's prefixes have been reloaded from the database.
				return sr;
			}
		 	catch (SqlException sqle)
			{
				throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, sqle.Message);
			}
		}

		/// <summary>
		/// Returns a dataset with the requested Valuelists
		///	COPIED FROM CORPORATE DATA SET
		/// </summary>
		/// <param name="valueLists">
		/// Combined ValueList Enums
		/// </param>
		/// <returns name="ds">
		///  - each memeber is a data sheet with the primary key and text
		///  - no locale support handled yet.
		///  - no value list manager for key/text lookup
		/// </returns>
		public DataSet getValueLists (ValueLists valueLists)
		{
			// When no bit is set, an empty DataSet with no tables is returned.
			DataSet ds = new DataSet();
			
			// No database is involved; any failure while listing the zones is still reported as a
			// load error.
			try
			{
				// TIME ZONE DISPLAY NAMES
				if ((valueLists & ValueLists.TimeZoneDisplayNames) != 0)
				{
					// The table is named after the enum member, e.g. "TimeZoneDisplayNames", and
					// callers look it up by that name.
					DataTable table = ds.Tables.Add(ValueLists.TimeZoneDisplayNames.ToString());
						
					// OutLookStyle table
					table.Columns.Add ("Key", typeof(int));
					// Both tables have the same two columns, Key and Text.
					table.Columns.Add ("Text", typeof(string));
					
					// Key is the zero-based position in the EnumZones order; it does not come from
					// the database.
					int i = 0;
					// For example, the first zone returned gets Key 0 and the second gets Key 1.
					foreach (TimeZoneInformation tzi in TimeZoneInformation.EnumZones().Values)
						table.Rows.Add (new object[] {i++, tzi.DisplayName});
				}
				// TIME ZONE NAMES
				if ((valueLists & ValueLists.TimeZoneNames) != 0)
				{
					// The table is named after this enum member, "TimeZoneNames".
					DataTable table = ds.Tables.Add(ValueLists.TimeZoneNames.ToString());
						
					// OutLookStyle table
					table.Columns.Add ("Key", typeof(int));
					table.Columns.Add ("Text", typeof(string));
					
					int i = 0;
					// A zone has the same Key here as in the display-name table only as long as
					// EnumZones returns the zones in the same order both times.
					foreach (TimeZoneInformation tzi in TimeZoneInformation.EnumZones().Values)
						table.Rows.Add (new object[] {i++, tzi.Name});
				}
			}
			catch(Exception e)
			{
				throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, e.Message);
			}
			
			return ds;
		}
		/// <summary>
		///	TIMEZONE 
		///	[GetTimeZoneInformation - Win32 API](http://msdn.microsoft.com/workshop/networking/rasapi/reference/structures/ras_structures.asp)
		///	[TIME_ZONE_INFORMATION structure](http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/sysinfo_9j7c.asp?frame=true)
		///	[SYSTEMTIME structure](http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/sysinfo_4x52.asp?frame=true)
		/// </summary>
		public bool computeDLSTAndSetDefaultAccessPrefix(ref DataSetLocations ds)
		{
			// If Locations is empty, or every row is skipped, the method returns false.
			bool changed = false;
			// Rows is the full collection, so deleted rows are also visited and skipped inside the
			// loop.
			foreach(DataSetLocations.LocationsRow sr in ds.Locations.Rows)
			{
				// Fields of deleted rows cannot be read, so these rows must be skipped.
				if (sr.RowState == DataRowState.Deleted || sr.RowState == DataRowState.Detached)
					continue;

				// compute time zone bias with WinAPI time class
				if (sr.SystemTimeZoneID.Equals("empty") || sr.SystemTimeZoneID.Length == 0)
				{
					// A row with no zone, for example SystemTimeZoneID "empty", keeps all its
					// stored time fields, and its default prefix is neither checked nor filled.
					continue;
				}
				
				// All values written below come from this zone object.
				TimeZoneInformation tzi = TimeZoneInformation.FromSystemTimeZoneID(sr.SystemTimeZoneID);
				// TimeZoneDelta is overwritten here, but it does not feed into the returned flag;
				// only the daylight-saving fields do.
				sr.TimeZoneDelta = tzi.Bias;
				
				// For example, a stored delta of -60 with a zone DaylightBias of -60 leaves the
				// flag unchanged, while a null delta sets it.
				if (tzi.HasDayLightTime())
				{
					// A null delta or a different bias counts as a change.
					changed |= 
						(sr.IsDayLightSavingTimeDeltaNull() || sr.DayLightSavingTimeDelta != tzi.DaylightBias);
					// The delta is overwritten even when it was equal.
					sr.DayLightSavingTimeDelta = tzi.DaylightBias;
				}
				else
				{
					// Without daylight time the delta becomes 0. A null becomes 0 without counting
					// as a change; only a non-zero value counts.
					changed |= 
						(!sr.IsDayLightSavingTimeDeltaNull() && sr.DayLightSavingTimeDelta != 0);
					// For example, a stored -60 sets the flag and becomes 0, while a stored null
					// becomes 0 without setting it.
					sr.DayLightSavingTimeDelta = 0;
				}

				// A null begin or end date, or a date that differs from the zone's, counts as a
				// change. Both dates are then overwritten.
				changed |= (sr.IsBeginDayLightSavingTimeNull() ||
					sr.IsEndDayLightSavingTimeNull() ||
					!sr.BeginDayLightSavingTime.Equals(tzi.DayLightDate) ||
					!sr.EndDayLightSavingTime.Equals(tzi.StandardDate));
					
				// The dates are written unconditionally, so the row becomes Modified whenever the
				// zone's values differ from the stored ones.
				sr.BeginDayLightSavingTime = tzi.DayLightDate;
				sr.EndDayLightSavingTime = tzi.StandardDate;

				// The check ignores case, so "9" and "9" match, and so do "A0" and "a0". One bad
				// row throws and stops the loop, while rows already visited keep the values set on
				// them.
				if (sr.DefaultPublicAccessPrefix.Length > 0)
				{
					// Child rows are read through the relation, so a prefix added to ds but not
					// yet saved also counts.
					bool foundDefault = false;
					foreach (DataSetLocations.PublicAccessPrefixRow par in sr.GetPublicAccessPrefixRows())
						if(par.Prefix.ToLower().Equals(sr.DefaultPublicAccessPrefix.ToLower()))
						{
							foundDefault = true;
							break;
						}
					if (!foundDefault)
						throw new SConfigException("Locations DefaultPublicAccessPrefix is not in its PublicAccesPrefix List");
				}

				// With no default set, the first prefix row becomes the default. Without any
				// prefix rows it stays empty.
				if (sr.DefaultPublicAccessPrefix.Length == 0)
				{
					// The first prefix row is taken in the order the child rows are returned; a
					// default set here is not checked again.
					if (sr.GetPublicAccessPrefixRows().Length != 0)
						sr.DefaultPublicAccessPrefix = sr.GetPublicAccessPrefixRows()[0].Prefix;
				}
			}
			// True when any row's daylight-saving delta or dates differed from the computed ones.
			return changed;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. base.Dispose then removes the
			// component from the container it was added to.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			
			// DO NOT MANIPULATE THIS
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMLocation));
			this.sqlSelectCommand1 = new SqlCommand();
			this.sqlConnection1 = new SqlConnection();
			this.sqlInsertCommand1 = new SqlCommand();
			this.sqlUpdateCommand1 = new SqlCommand();
			this.sqlDeleteCommand1 = new SqlCommand();
			this.sqlDataAdapterLocation = new SqlDataAdapter();
			this.sqlDataAdapterLocationByName = new SqlDataAdapter();
			this.sqlCommand1 = new SqlCommand();
			this.sqlCommand2 = new SqlCommand();
			this.sqlCommand3 = new SqlCommand();
			this.sqlCommand4 = new SqlCommand();
			this.sqlDataAdapterLocationByID = new SqlDataAdapter();
			this.sqlCommand5 = new SqlCommand();
			this.sqlCommand6 = new SqlCommand();
			this.sqlCommand7 = new SqlCommand();
			this.sqlCommand8 = new SqlCommand();
			this.sqlSelectCommand2 = new SqlCommand();
			this.sqlInsertCommand2 = new SqlCommand();
			this.sqlUpdateCommand2 = new SqlCommand();
			this.sqlDeleteCommand2 = new SqlCommand();
			this.sqlDataAdapterPublicAccessPrefixForForeign = new SqlDataAdapter();
			this.sqlDataAdapterPublicAccessPrefix = new SqlDataAdapter();
			this.sqlCommand9 = new SqlCommand();
			this.sqlCommand10 = new SqlCommand();
			this.sqlCommand11 = new SqlCommand();
			this.sqlCommand12 = new SqlCommand();
			// sqlSelectCommand1
			this.sqlSelectCommand1.CommandText = resources.GetString("sqlSelectCommand1.CommandText");
			this.sqlSelectCommand1.Connection = this.sqlConnection1;
			// sqlConnection1
			this.sqlConnection1.ConnectionString = "Data Source=dbhost.example\\SQLEXPRESS;Initial Catalog=IpPbx;Integrated Security=True";
			this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			// sqlInsertCommand1
			this.sqlInsertCommand1.CommandText = resources.GetString("sqlInsertCommand1.CommandText");
			this.sqlInsertCommand1.Connection = this.sqlConnection1;
			this.sqlInsertCommand1.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls")});
			// sqlUpdateCommand1
			this.sqlUpdateCommand1.CommandText = resources.GetString("sqlUpdateCommand1.CommandText");
			this.sqlUpdateCommand1.Connection = this.sqlConnection1;
			this.sqlUpdateCommand1.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID")});
			// sqlDeleteCommand1
			this.sqlDeleteCommand1.CommandText = resources.GetString("sqlDeleteCommand1.CommandText");
			this.sqlDeleteCommand1.Connection = this.sqlConnection1;
			this.sqlDeleteCommand1.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null)});
			// sqlDataAdapterLocation
			this.sqlDataAdapterLocation.DeleteCommand = this.sqlDeleteCommand1;
			this.sqlDataAdapterLocation.InsertCommand = this.sqlInsertCommand1;
			this.sqlDataAdapterLocation.SelectCommand = this.sqlSelectCommand1;
			this.sqlDataAdapterLocation.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "Locations", new System.Data.Common.DataColumnMapping[] {
					new System.Data.Common.DataColumnMapping("LocationID", "LocationID"),
					new System.Data.Common.DataColumnMapping("Name", "Name"),
					new System.Data.Common.DataColumnMapping("LongDistCallPrefix", "LongDistCallPrefix"),
					new System.Data.Common.DataColumnMapping("InternationalCallPrefix", "InternationalCallPrefix"),
					new System.Data.Common.DataColumnMapping("CountryCode", "CountryCode"),
					new System.Data.Common.DataColumnMapping("AreaCode", "AreaCode"),
					new System.Data.Common.DataColumnMapping("TimeZoneDelta", "TimeZoneDelta"),
					new System.Data.Common.DataColumnMapping("BeginDayLightSavingTime", "BeginDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("EndDayLightSavingTime", "EndDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("DayLightSavingTimeDelta", "DayLightSavingTimeDelta"),
					new System.Data.Common.DataColumnMapping("TimeZoneIndex", "TimeZoneIndex"),
					new System.Data.Common.DataColumnMapping("InternalNumberIDForUndeliverableCalls", "InternalNumberIDForUndeliverableCalls"),
					new System.Data.Common.DataColumnMapping("Description", "Description"),
					new System.Data.Common.DataColumnMapping("DefaultPublicAccessPrefix", "DefaultPublicAccessPrefix"),
					new System.Data.Common.DataColumnMapping("MaxInterlocationCalls", "MaxInterlocationCalls"),
					new System.Data.Common.DataColumnMapping("SystemTimeZoneID", "SystemTimeZoneID"),
					new System.Data.Common.DataColumnMapping("UndeliverableCallNumberNeedsConfigurarion", "UndeliverableCallNumberNeedsConfigurarion"),
					new System.Data.Common.DataColumnMapping("ExternalNumberIDForUndeliverableCalls", "ExternalNumberIDForUndeliverableCalls")})});
			this.sqlDataAdapterLocation.UpdateCommand = this.sqlUpdateCommand1;
			// sqlDataAdapterLocationByName
			this.sqlDataAdapterLocationByName.DeleteCommand = this.sqlCommand1;
			this.sqlDataAdapterLocationByName.InsertCommand = this.sqlCommand2;
			this.sqlDataAdapterLocationByName.SelectCommand = this.sqlCommand3;
			this.sqlDataAdapterLocationByName.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "Locations", new System.Data.Common.DataColumnMapping[] {
					new System.Data.Common.DataColumnMapping("LocationID", "LocationID"),
					new System.Data.Common.DataColumnMapping("Name", "Name"),
					new System.Data.Common.DataColumnMapping("LongDistCallPrefix", "LongDistCallPrefix"),
					new System.Data.Common.DataColumnMapping("InternationalCallPrefix", "InternationalCallPrefix"),
					new System.Data.Common.DataColumnMapping("CountryCode", "CountryCode"),
					new System.Data.Common.DataColumnMapping("AreaCode", "AreaCode"),
					new System.Data.Common.DataColumnMapping("BeginDayLightSavingTime", "BeginDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("EndDayLightSavingTime", "EndDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("DayLightSavingTimeDelta", "DayLightSavingTimeDelta"),
					new System.Data.Common.DataColumnMapping("TimeZoneIndex", "TimeZoneIndex"),
					new System.Data.Common.DataColumnMapping("TimeZoneDelta", "TimeZoneDelta"),
					new System.Data.Common.DataColumnMapping("InternalNumberIDForUndeliverableCalls", "InternalNumberIDForUndeliverableCalls"),
					new System.Data.Common.DataColumnMapping("Description", "Description"),
					new System.Data.Common.DataColumnMapping("DefaultPublicAccessPrefix", "DefaultPublicAccessPrefix"),
					new System.Data.Common.DataColumnMapping("MaxInterlocationCalls", "MaxInterlocationCalls"),
					new System.Data.Common.DataColumnMapping("SystemTimeZoneID", "SystemTimeZoneID"),
					new System.Data.Common.DataColumnMapping("UndeliverableCallNumberNeedsConfigurarion", "UndeliverableCallNumberNeedsConfigurarion"),
					new System.Data.Common.DataColumnMapping("ExternalNumberIDForUndeliverableCalls", "ExternalNumberIDForUndeliverableCalls")})});
			this.sqlDataAdapterLocationByName.UpdateCommand = this.sqlCommand4;
			// sqlCommand1
			this.sqlCommand1.CommandText = resources.GetString("sqlCommand1.CommandText");
			this.sqlCommand1.Connection = this.sqlConnection1;
			this.sqlCommand1.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null)});
			// sqlCommand2
			this.sqlCommand2.CommandText = resources.GetString("sqlCommand2.CommandText");
			this.sqlCommand2.Connection = this.sqlConnection1;
			this.sqlCommand2.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls")});
			// sqlCommand3
			this.sqlCommand3.CommandText = resources.GetString("sqlCommand3.CommandText");
			this.sqlCommand3.Connection = this.sqlConnection1;
			this.sqlCommand3.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 30, "Name")});
			// sqlCommand4
			this.sqlCommand4.CommandText = resources.GetString("sqlCommand4.CommandText");
			this.sqlCommand4.Connection = this.sqlConnection1;
			this.sqlCommand4.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID")});
			// sqlDataAdapterLocationByID
			this.sqlDataAdapterLocationByID.DeleteCommand = this.sqlCommand5;
			this.sqlDataAdapterLocationByID.InsertCommand = this.sqlCommand6;
			this.sqlDataAdapterLocationByID.SelectCommand = this.sqlCommand7;
			this.sqlDataAdapterLocationByID.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "Locations", new System.Data.Common.DataColumnMapping[] {
					new System.Data.Common.DataColumnMapping("LocationID", "LocationID"),
					new System.Data.Common.DataColumnMapping("Name", "Name"),
					new System.Data.Common.DataColumnMapping("LongDistCallPrefix", "LongDistCallPrefix"),
					new System.Data.Common.DataColumnMapping("InternationalCallPrefix", "InternationalCallPrefix"),
					new System.Data.Common.DataColumnMapping("CountryCode", "CountryCode"),
					new System.Data.Common.DataColumnMapping("AreaCode", "AreaCode"),
					new System.Data.Common.DataColumnMapping("BeginDayLightSavingTime", "BeginDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("EndDayLightSavingTime", "EndDayLightSavingTime"),
					new System.Data.Common.DataColumnMapping("DayLightSavingTimeDelta", "DayLightSavingTimeDelta"),
					new System.Data.Common.DataColumnMapping("TimeZoneIndex", "TimeZoneIndex"),
					new System.Data.Common.DataColumnMapping("TimeZoneDelta", "TimeZoneDelta"),
					new System.Data.Common.DataColumnMapping("InternalNumberIDForUndeliverableCalls", "InternalNumberIDForUndeliverableCalls"),
					new System.Data.Common.DataColumnMapping("Description", "Description"),
					new System.Data.Common.DataColumnMapping("DefaultPublicAccessPrefix", "DefaultPublicAccessPrefix"),
					new System.Data.Common.DataColumnMapping("MaxInterlocationCalls", "MaxInterlocationCalls"),
					new System.Data.Common.DataColumnMapping("SystemTimeZoneID", "SystemTimeZoneID"),
					new System.Data.Common.DataColumnMapping("UndeliverableCallNumberNeedsConfigurarion", "UndeliverableCallNumberNeedsConfigurarion"),
					new System.Data.Common.DataColumnMapping("ExternalNumberIDForUndeliverableCalls", "ExternalNumberIDForUndeliverableCalls")})});
			this.sqlDataAdapterLocationByID.UpdateCommand = this.sqlCommand8;
			// sqlCommand5
			this.sqlCommand5.CommandText = resources.GetString("sqlCommand5.CommandText");
			this.sqlCommand5.Connection = this.sqlConnection1;
			this.sqlCommand5.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null)});
			// sqlCommand6
			this.sqlCommand6.CommandText = resources.GetString("sqlCommand6.CommandText");
			this.sqlCommand6.Connection = this.sqlConnection1;
			this.sqlCommand6.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls")});
			// sqlCommand7
			this.sqlCommand7.CommandText = resources.GetString("sqlCommand7.CommandText");
			this.sqlCommand7.Connection = this.sqlConnection1;
			this.sqlCommand7.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID")});
			// sqlCommand8
			this.sqlCommand8.CommandText = resources.GetString("sqlCommand8.CommandText");
			this.sqlCommand8.Connection = this.sqlConnection1;
			this.sqlCommand8.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
				new SqlParameter("@LongDistCallPrefix", SqlDbType.VarChar, 0, "LongDistCallPrefix"),
				new SqlParameter("@InternationalCallPrefix", SqlDbType.VarChar, 0, "InternationalCallPrefix"),
				new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
				new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
				new SqlParameter("@BeginDayLightSavingTime", SqlDbType.DateTime, 0, "BeginDayLightSavingTime"),
				new SqlParameter("@EndDayLightSavingTime", SqlDbType.DateTime, 0, "EndDayLightSavingTime"),
				new SqlParameter("@DayLightSavingTimeDelta", SqlDbType.Int, 0, "DayLightSavingTimeDelta"),
				new SqlParameter("@TimeZoneIndex", SqlDbType.Int, 0, "TimeZoneIndex"),
				new SqlParameter("@TimeZoneDelta", SqlDbType.Int, 0, "TimeZoneDelta"),
				new SqlParameter("@InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "InternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Description", SqlDbType.NVarChar, 0, "Description"),
				new SqlParameter("@DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, "DefaultPublicAccessPrefix"),
				new SqlParameter("@MaxInterlocationCalls", SqlDbType.Int, 0, "MaxInterlocationCalls"),
				new SqlParameter("@SystemTimeZoneID", SqlDbType.NVarChar, 0, "SystemTimeZoneID"),
				new SqlParameter("@UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, "UndeliverableCallNumberNeedsConfigurarion"),
				new SqlParameter("@ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, "ExternalNumberIDForUndeliverableCalls"),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Original, null),
				new SqlParameter("@Original_LongDistCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LongDistCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_InternationalCallPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternationalCallPrefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_CountryCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CountryCode", DataRowVersion.Original, null),
				new SqlParameter("@Original_AreaCode", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AreaCode", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_BeginDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_BeginDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BeginDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_EndDayLightSavingTime", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_EndDayLightSavingTime", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "EndDayLightSavingTime", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_DayLightSavingTimeDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DayLightSavingTimeDelta", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneIndex", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneIndex", DataRowVersion.Original, null),
				new SqlParameter("@Original_TimeZoneDelta", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeZoneDelta", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_InternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "InternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_Description", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_Description", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Original, null),
				new SqlParameter("@Original_DefaultPublicAccessPrefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DefaultPublicAccessPrefix", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MaxInterlocationCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MaxInterlocationCalls", DataRowVersion.Original, null),
				new SqlParameter("@Original_SystemTimeZoneID", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemTimeZoneID", DataRowVersion.Original, null),
				new SqlParameter("@Original_UndeliverableCallNumberNeedsConfigurarion", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UndeliverableCallNumberNeedsConfigurarion", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_ExternalNumberIDForUndeliverableCalls", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExternalNumberIDForUndeliverableCalls", DataRowVersion.Original, null),
				new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID")});
			// sqlSelectCommand2
			this.sqlSelectCommand2.CommandText = "SELECT     PublicAccessPrefix.*\r\nFROM         PublicAccessPrefix";
			this.sqlSelectCommand2.Connection = this.sqlConnection1;
			// sqlInsertCommand2
			this.sqlInsertCommand2.CommandText = resources.GetString("sqlInsertCommand2.CommandText");
			this.sqlInsertCommand2.Connection = this.sqlConnection1;
			this.sqlInsertCommand2.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Prefix", SqlDbType.VarChar, 0, "Prefix"),
				new SqlParameter("@LocationID", SqlDbType.Int, 0, "LocationID")});
			// sqlUpdateCommand2
			this.sqlUpdateCommand2.CommandText = resources.GetString("sqlUpdateCommand2.CommandText");
			this.sqlUpdateCommand2.Connection = this.sqlConnection1;
			this.sqlUpdateCommand2.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Prefix", SqlDbType.VarChar, 0, "Prefix"),
				new SqlParameter("@LocationID", SqlDbType.Int, 0, "LocationID"),
				new SqlParameter("@Original_PublicAccessPrefixID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PublicAccessPrefixID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Prefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Prefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@PublicAccessPrefixID", SqlDbType.Int, 4, "PublicAccessPrefixID")});
			// sqlDeleteCommand2
			this.sqlDeleteCommand2.CommandText = "DELETE FROM [PublicAccessPrefix] WHERE (([PublicAccessPrefixID] = @Original_PublicAccessPrefixID) AND ([Prefix] = @Original_Prefix) AND ([LocationID] = @Original_LocationID))";
			this.sqlDeleteCommand2.Connection = this.sqlConnection1;
			this.sqlDeleteCommand2.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Original_PublicAccessPrefixID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PublicAccessPrefixID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Prefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Prefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null)});
			// sqlDataAdapterPublicAccessPrefixForForeign
			this.sqlDataAdapterPublicAccessPrefixForForeign.DeleteCommand = this.sqlDeleteCommand2;
			this.sqlDataAdapterPublicAccessPrefixForForeign.InsertCommand = this.sqlInsertCommand2;
			this.sqlDataAdapterPublicAccessPrefixForForeign.SelectCommand = this.sqlSelectCommand2;
			this.sqlDataAdapterPublicAccessPrefixForForeign.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "PublicAccessPrefix", new System.Data.Common.DataColumnMapping[] {
					new System.Data.Common.DataColumnMapping("PublicAccessPrefixID", "PublicAccessPrefixID"),
					new System.Data.Common.DataColumnMapping("Prefix", "Prefix"),
					new System.Data.Common.DataColumnMapping("LocationID", "LocationID")})});
			this.sqlDataAdapterPublicAccessPrefixForForeign.UpdateCommand = this.sqlUpdateCommand2;
			// sqlDataAdapterPublicAccessPrefix
			this.sqlDataAdapterPublicAccessPrefix.DeleteCommand = this.sqlCommand9;
			this.sqlDataAdapterPublicAccessPrefix.InsertCommand = this.sqlCommand10;
			this.sqlDataAdapterPublicAccessPrefix.SelectCommand = this.sqlCommand11;
			this.sqlDataAdapterPublicAccessPrefix.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "PublicAccessPrefix", new System.Data.Common.DataColumnMapping[] {
					new System.Data.Common.DataColumnMapping("PublicAccessPrefixID", "PublicAccessPrefixID"),
					new System.Data.Common.DataColumnMapping("Prefix", "Prefix"),
					new System.Data.Common.DataColumnMapping("LocationID", "LocationID")})});
			this.sqlDataAdapterPublicAccessPrefix.UpdateCommand = this.sqlCommand12;
			// sqlCommand9
			this.sqlCommand9.CommandText = "DELETE FROM [PublicAccessPrefix] WHERE (([PublicAccessPrefixID] = @Original_PublicAccessPrefixID) AND ([Prefix] = @Original_Prefix) AND ([LocationID] = @Original_LocationID))";
			this.sqlCommand9.Connection = this.sqlConnection1;
			this.sqlCommand9.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Original_PublicAccessPrefixID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PublicAccessPrefixID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Prefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Prefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null)});
			// sqlCommand10
			this.sqlCommand10.CommandText = resources.GetString("sqlCommand10.CommandText");
			this.sqlCommand10.Connection = this.sqlConnection1;
			this.sqlCommand10.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Prefix", SqlDbType.VarChar, 0, "Prefix"),
				new SqlParameter("@LocationID", SqlDbType.Int, 0, "LocationID")});
			// sqlCommand11
			this.sqlCommand11.CommandText = "SELECT     PublicAccessPrefixID, Prefix, LocationID\r\nFROM         PublicAccessPrefix\r\nWHERE     (LocationID = @LocationID)";
			this.sqlCommand11.Connection = this.sqlConnection1;
			this.sqlCommand11.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID")});
			// sqlCommand12
			this.sqlCommand12.CommandText = resources.GetString("sqlCommand12.CommandText");
			this.sqlCommand12.Connection = this.sqlConnection1;
			this.sqlCommand12.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@Prefix", SqlDbType.VarChar, 0, "Prefix"),
				new SqlParameter("@LocationID", SqlDbType.Int, 0, "LocationID"),
				new SqlParameter("@Original_PublicAccessPrefixID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PublicAccessPrefixID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Prefix", SqlDbType.VarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Prefix", DataRowVersion.Original, null),
				new SqlParameter("@Original_LocationID", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LocationID", DataRowVersion.Original, null),
				new SqlParameter("@PublicAccessPrefixID", SqlDbType.Int, 4, "PublicAccessPrefixID")});
		}
		#endregion
	}
}
}
