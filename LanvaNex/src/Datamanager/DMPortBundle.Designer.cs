namespace LanvaNex.Datamanager
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	
	
	public partial class DMPortBundle : System.ComponentModel.Component
	{
		
		protected ConnectionManager connectionManager;
		
		private SqlCommand sqlSelectCommand1;
		
		private SqlCommand sqlInsertCommand1;
		
		private SqlCommand sqlUpdateCommand1;
		
		private SqlCommand sqlDeleteCommand1;
		
		private SqlDataAdapter sqlDataAdapterPortBundle;
		
		private SqlConnection sqlConnection1;
		
		private SqlDataAdapter sqlDataAdapterPortBundleByID;
		
		private SqlCommand sqlCommand1;
		
		private SqlCommand sqlCommand2;
		
		private SqlCommand sqlCommand3;
		
		private SqlCommand sqlCommand4;
		
		private SqlDataAdapter sqlDataAdapterPortBundleByLocationID;
		
		private SqlCommand sqlCommand5;
		
		private SqlCommand sqlCommand6;
		
		private SqlCommand sqlCommand7;
		
		private SqlCommand sqlCommand8;
		
		private SqlCommand sqlSelectCommand2;
		
		private SqlCommand sqlInsertCommand2;
		
		private SqlCommand sqlUpdateCommand2;
		
		private SqlCommand sqlDeleteCommand2;
		
		private SqlDataAdapter sqlDataAdapterRoutedNumbers;
		
		private SqlDataAdapter sqlDataAdapterRoutedNumbersForForeign;
		
		private SqlCommand sqlCommand9;
		
		private SqlCommand sqlCommand10;
		
		private SqlCommand sqlCommand11;
		
		private SqlCommand sqlCommand12;
		
		private SqlCommand sqlSelectCommand3;
		
		private SqlCommand sqlInsertCommand3;
		
		private SqlCommand sqlUpdateCommand3;
		
		private SqlCommand sqlDeleteCommand3;
		
		private SqlDataAdapter sqlDataAdapterTimeSlicesForForeign;
		
		private SqlDataAdapter sqlDataAdapterTimeSlices;
		
		private SqlCommand sqlCommand13;
		
		private SqlCommand sqlCommand14;
		
		private SqlCommand sqlCommand15;
		
		private SqlCommand sqlCommand16;
		
		private SqlCommand sqlSelectCommand4;
		
		private SqlCommand sqlInsertCommand4;
		
		private SqlCommand sqlUpdateCommand4;
		
		private SqlCommand sqlDeleteCommand4;
		
		private SqlDataAdapter sqlDataAdapterPortForForeignSelect;
		
		private SqlDataAdapter sqlDataAdapterPort;
		
		private SqlCommand sqlCommand17;
		
		private SqlCommand sqlCommand18;
		
		private SqlCommand sqlCommand19;
		
		private SqlCommand sqlCommand20;
		
		private SqlCommand sqlCommandDeletePortBundles;
		
		private SqlCommand sqlCommandDeleteTimeSlicesByPortBundleID;
		
		private SqlCommand sqlSelectCommand6;
		
		private SqlDataAdapter sqlDataAdapterValueListLocations;
		
		private SqlCommand sqlSelectCommand7;
		
		private SqlCommand sqlInsertCommand6;
		
		private SqlCommand sqlUpdateCommand7;
		
		private SqlCommand sqlDeleteCommand7;
		
		private SqlDataAdapter sqlDataAdapterValueListPublicNumber;
		
		private SqlDataAdapter sqlDataAdapterValueListProfile;
		
		private SqlCommand sqlCommand25;
		
		private SqlCommand sqlCommand27;
		
		private SqlCommand sqlCommand28;
		
		private SqlCommand sqlSelectCommand10;
		
		private SqlCommand sqlInsertCommand9;
		
		private SqlCommand sqlUpdateCommand10;
		
		private SqlCommand sqlDeleteCommand10;
		
		private SqlDataAdapter sqlDataAdapterOutNumReplForForeign;
		
		private SqlDataAdapter sqlDataAdapterOutNumRepl;
		
		private SqlCommand sqlCommand36;
		
		private SqlCommand sqlCommand37;
		
		private SqlCommand sqlCommand38;
		
		private SqlCommand sqlCommand39;
		
		private SqlCommand sqlDeleteCommand11;
		
		private SqlDataAdapter sqlDataAdapterPortBundleSP;
		
		private SqlCommand sqlSelectCommand12;
		
		private SqlCommand sqlInsertCommand11;
		
		private SqlCommand sqlUpdateCommand12;
		
		private SqlCommand sqlDeleteCommand13;
		
		private SqlDataAdapter sqlDataAdapterPortNumberRangesForForreign;
		
		private SqlDataAdapter sqlDataAdapterPortNumberRanges;
		
		private SqlCommand sqlCommand40;
		
		private SqlCommand sqlCommand41;
		
		private SqlCommand sqlCommand42;
		
		private SqlCommand sqlCommand43;
		
		private SqlCommand sqlSelectCommand13;
		
		private SqlCommand sqlInsertCommand12;
		
		private SqlCommand sqlUpdateCommand13;
		
		private SqlCommand sqlDeleteCommand14;
		
		private SqlDataAdapter sqlDataAdapterPortBundleParametersForForeign;
		
		private SqlDataAdapter sqlDataAdapterPortBundleParameters;
		
		private SqlCommand sqlCommand21;
		
		private SqlCommand sqlCommand22;
		
		private SqlCommand sqlCommand23;
		
		private SqlCommand sqlCommand24;
		
		private SqlCommand sqlSelectCommand14;
		
		private SqlCommand sqlInsertCommand13;
		
		private SqlCommand sqlUpdateCommand14;
		
		private SqlCommand sqlDeleteCommand15;
		
		private SqlDataAdapter sqlDataAdapterPortParametersForForeign;
		
		private SqlDataAdapter sqlDataAdapterPortParameters;
		
		private SqlCommand sqlCommand44;
		
		private SqlCommand sqlCommand45;
		
		private SqlCommand sqlCommand46;
		
		private SqlCommand sqlCommand47;
		
		private SqlCommand sqlSelectCommand;
		
		private SqlCommand sqlUpdateCommand;
		
		private SqlCommand sqlInsertCommand;
		
		private SqlCommand sqlSelectCommand5;
		
		private SqlCommand sqlDeleteCommand5;
		
		private SqlDataAdapter sqlDataAdapterPortSP;
		
		private SqlDataAdapter sqlDataAdapterValueListGroupID;
		
		private SqlCommand sqlCommand26;
		
		private SqlCommand sqlInsertCommand21;
		
		private SqlCommand sqlSelectCommand22;
		
		private SqlCommand sqlCommand29;
		
		private SqlDataAdapter sqlDataAdapterValueListUserID;
		
		private SqlCommand sqlCommand30;
		
		private SqlCommand sqlSelectCommand8;
		
		private SqlCommand sqlCommand31;
		
		private SqlCommand sqlCommandDeleteRoutedNumber;
		
		private SqlDataAdapter sqlDataAdapterValueListPortBundle;
		
		private SqlCommand sqlCommand32;
		
		private SqlCommand sqlSelectCommand9;
		
		private SqlCommand sqlInsertCommand5;
		
		private SqlCommand sqlUpdateCommand5;
		
		private SqlCommand sqlDeleteCommand6;
		
		private SqlDataAdapter sqlDataAdapterPortPSK;
		
		private SqlDataAdapter sqlDataAdapterRoutedNumberIDsByDescription;
		
		private SqlCommand sqlCommand33;
		
		private SqlCommand sqlSelectCommand11;
		
		private SqlCommand sqlInsertCommand7;
		
		private SqlCommand sqlUpdateCommand6;
		
		private SqlCommand sqlDeleteCommand8;
		
		private SqlDataAdapter sqlDataAdapterPublishedItemsForForeign;
		
		private SqlDataAdapter sqlDataAdapterPublishedItems;
		
		private SqlCommand sqlCommand34;
		
		private SqlCommand sqlCommand35;
		
		private SqlCommand sqlCommand48;
		
		private SqlCommand sqlCommand49;
		
		private SqlDataAdapter sqlDataAdapterPortBundleByName;
		
		private SqlCommand sqlCommand50;
		
		private SqlCommand sqlCommand51;
		
		private SqlCommand sqlCommand52;
		
		private SqlCommand sqlCommand53;
		
		private SqlDataAdapter sqlDataAdapterPortBundleByType;
		
		private SqlCommand sqlCommand54;
		
		private SqlCommand sqlCommand55;
		
		private SqlCommand sqlCommand56;
		
		private SqlCommand sqlCommand57;
		
		/// <summary>
		/// Determines which tables provided by the Datamanager shall be loaded as sub tables when child data
		/// is loaded for a row. The Datamanager identified child data by *ForForeign* methods.
		/// See property embeddedSubTables to configure the subtables which shall be loaded with master table
		/// functions fillDataSetXXX. The default values of the SubtableNames enumeration are established during
		/// initialization of the Datamanager and reflect those tables which are changeable by value list dialogs.
		/// Other tables which accumulate over time like, e.g. CDRFiles etc., shall not be automatically loaded
		/// as embedded subtables.
		/// </summary>
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public DMPortBundle() 
		{
			InitializeComponent();
			connectionManager = new ConnectionManager(ref sqlConnection1);
		}
		
		public DMPortBundle(string ConnectionString) 
		{
			InitializeComponent();
			connectionManager = new ConnectionManager(ref sqlConnection1, ConnectionString);
		}
		
		public DMPortBundle(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			connectionManager = new ConnectionManager(ref sqlConnection1);
		}
		
		private void fillDataSet(SqlDataAdapter da, ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, SubtableNames subtables)
		{
			try
			{
				connectionManager.open();
				try
				{
					SqlDataAdapter daTemp = Factories.SQLFactory.createDAWithOrder(da, orderByList);
					daTemp.Fill(ds.PortBundle);
					if ((subtables & SubtableNames.RoutedNumbers) != 0)
					{
						SqlDataAdapter RoutedNumbersForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterRoutedNumbersForForeign, "PortBundleID", da, "PortBundleID");
						RoutedNumbersForForeignDA.Fill(ds.RoutedNumbers);
						SqlDataAdapter TimeSlicesForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterTimeSlicesForForeign, "RoutedNumbersEntryID", RoutedNumbersForForeignDA, "RoutedNumbersEntryID");
						TimeSlicesForForeignDA.Fill(ds.TimeSlices);
					}
					if ((subtables & SubtableNames.PortBundleParameters) != 0)
					{
						SqlDataAdapter PortBundleParametersForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortBundleParametersForForeign, "PortBundleID", da, "PortBundleID");
						PortBundleParametersForForeignDA.Fill(ds.PortBundleParameters);
					}
					if ((subtables & SubtableNames.Ports) != 0)
					{
						SqlDataAdapter PortForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortForForeignSelect, "PortBundleID", da, "PortBundleID");
						PortForForeignDA.Fill(ds.Port);
						SqlDataAdapter PortParametersForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortParametersForForeign, "PortID", PortForForeignDA, "PortID");
						PortParametersForForeignDA.Fill(ds.PortParameters);
						SqlDataAdapter PortNumberRangesForForreignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortNumberRangesForForreign, "PortID", PortForForeignDA, "PortID");
						PortNumberRangesForForreignDA.Fill(ds.PortNumberRanges);
						SqlDataAdapter PublishedItemsForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPublishedItemsForForeign, "PortID", PortForForeignDA, "PortID");
						PublishedItemsForForeignDA.Fill(ds.PublishedItems);
					}
					if ((subtables & SubtableNames.LineOutNumRepls) != 0)
					{
						SqlDataAdapter OutNumReplForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterOutNumReplForForeign, "PortBundleID", da, "PortBundleID");
						OutNumReplForForeignDA.Fill(ds.PortBundleLineOutNumRepls);
					}
				}
				finally
				{
					connectionManager.close();
				}
			}
			catch (System.Exception e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseProblem, e.Message);
			}
		}
		
		public void fillDataSetByID(ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, int PortBundleID, SubtableNames subtables)
		{
			sqlDataAdapterPortBundleByID.SelectCommand.Parameters["@PortBundleID"].Value = PortBundleID;
			fillDataSet(sqlDataAdapterPortBundleByID, ref ds, orderByList, subtables);
		}
		
		public void fillDataSetByLocationID(ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, int LocationID, SubtableNames subtables)
		{
			sqlDataAdapterPortBundleByLocationID.SelectCommand.Parameters["@LocationID"].Value = LocationID;
			fillDataSet(sqlDataAdapterPortBundleByLocationID, ref ds, orderByList, subtables);
		}
		
		public void fillDataSetByName(ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, string name, SubtableNames subtables)
		{
			sqlDataAdapterPortBundleByName.SelectCommand.Parameters["@Name"].Value = name;
			fillDataSet(sqlDataAdapterPortBundleByName, ref ds, orderByList, subtables);
		}
		
		public void fillDataSetByType(ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, PortBundleType portBundleType, SubtableNames subtables)
		{
			sqlDataAdapterPortBundleByType.SelectCommand.Parameters["@PortBundleType"].Value = portBundleType;
			fillDataSet(sqlDataAdapterPortBundleByType, ref ds, orderByList, subtables);
		}
		
		public void fillDataSetAll(ref DataSetPortBundle ds, Factories.OrderBy[] orderByList, SubtableNames subtables)
		{
			fillDataSet(sqlDataAdapterPortBundle, ref ds, orderByList, subtables);
		}
		
		/// <summary>
		/// Fills an existing DataSet with the Subtables for an already filled PortBundleRow, e.g. after
		/// search operations. If the DataSet already contains data, data are cleared depending on the embeddedSubTables
		/// configuration. Complementary method is DataSet.AcceptChanges or updateSingleBoundEntry.
		/// </summary>
		/// <param name="ds">IMPORTANT: fills current DataSet which ** MUST ** be the DataSet to which
		/// portBundleRow belongs.</param>
		/// <param name="portBundleRow">The DataRow which determines what data are loaded.</param>
		/// <param name="sub">a bit combination of subtables which determines what additional data shall be loaded with a master entry.</param>
		public void fillDataSetWithChildData(ref DataSetPortBundle ds, DataSetPortBundle.PortBundleRow portBundleRow, SubtableNames sub)
		{
			if (((object)(portBundleRow.Table.DataSet)) != ((object)(ds)))
			{
				throw new SWConfigDataSharedLib.Exceptions.SBaseException("fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter.");
			}
			
			try
			{
				connectionManager.open();
				
				if ((sub & SubtableNames.RoutedNumbers) != 0)
				{
					foreach (DataRow childRow in portBundleRow.GetRoutedNumbersRows())
					{
						// clear the embedded tables:
						DataSetPortBundle.RoutedNumbersRow r = ((DataSetPortBundle.RoutedNumbersRow)(childRow));
						foreach (DataRow child2Row in r.GetTimeSlicesRows())
						{
							ds.TimeSlices.Rows.Remove(child2Row);
						}
						ds.RoutedNumbers.Rows.Remove(childRow);
					}
					
					sqlDataAdapterRoutedNumbers.SelectCommand.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlDataAdapterRoutedNumbers.Fill(ds);
					SqlDataAdapter _da = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterTimeSlicesForForeign, "RoutedNumbersEntryID", sqlDataAdapterRoutedNumbers, "RoutedNumbersEntryID");
					_da.Fill(ds);
				}
				if ((sub & SubtableNames.Ports) != 0)
				{
					// clear the embedded tables
					foreach (DataRow childRow in portBundleRow.GetPortRows())
					{
						ds.Port.Rows.Remove(childRow);
					}
					
					sqlDataAdapterPort.SelectCommand.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlDataAdapterPort.Fill(ds);
					SqlDataAdapter PortParametersForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortParametersForForeign, "PortID", sqlDataAdapterPort, "PortID");
					PortParametersForForeignDA.Fill(ds.PortParameters);
					SqlDataAdapter PortNumberRangesForForreignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortNumberRangesForForreign, "PortID", sqlDataAdapterPort, "PortID");
					PortNumberRangesForForreignDA.Fill(ds.PortNumberRanges);
					SqlDataAdapter PublishedItemsForForeignDA = Factories.SQLFactory.createDA4ForeignSelect(sqlDataAdapterPublishedItemsForForeign, "PortID", sqlDataAdapterPort, "PortID");
					PublishedItemsForForeignDA.Fill(ds.PublishedItems);
				}
				if ((sub & SubtableNames.LineOutNumRepls) != 0)
				{
					// clear the embedded tables
					foreach (DataRow childRow in portBundleRow.GetPortBundleLineOutNumReplsRows())
					{
						ds.PortBundleLineOutNumRepls.Rows.Remove(childRow);
					}
					
					sqlDataAdapterOutNumRepl.SelectCommand.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlDataAdapterOutNumRepl.Fill(ds);
				}
				if ((sub & SubtableNames.PortBundleParameters) != 0)
				{
					foreach (DataRow childRow in portBundleRow.GetPortBundleParametersRows())
					{
						ds.PortBundleParameters.Rows.Remove(childRow);
					}
					
					sqlDataAdapterPortBundleParameters.SelectCommand.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlDataAdapterPortBundleParameters.Fill(ds);
				}
				
			}
			catch (System.InvalidOperationException e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseError, e.Message);
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseError, e.Message);
			}
			catch (System.Exception e)
			{
				throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
			}
			finally
			{
				connectionManager.close();
			}
		}
		
		public void updateSingleBoundEntry(DataSetPortBundle.PortBundleRow modifiedRow)
		{
			connectionManager.updateSingleRow(sqlDataAdapterPortBundle, modifiedRow);
		}
		
		/// <summary>
		/// This method updates all data in a DataSet. Tables which can be configured by value list dialogs
		/// are depending on the subtables configuration of the client. Data configured by other windows are not
		/// changed.
		/// </summary>
		public int updateDataSet(DataSetPortBundle ds, bool forDelete)
		{
			try
			{
				int nRet = 0;
				
				connectionManager.open();
				connectionManager.beginTransaction();
				connectionManager.registerTransactionConnection(sqlDataAdapterPortBundle);
				connectionManager.registerTransactionConnection(sqlDataAdapterPortBundleSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterRoutedNumbers);
				connectionManager.registerTransactionConnection(sqlDataAdapterTimeSlices);
				connectionManager.registerTransactionConnection(sqlDataAdapterPort);
				connectionManager.registerTransactionConnection(sqlDataAdapterPortSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterOutNumRepl);
				connectionManager.registerTransactionConnection(sqlDataAdapterPortNumberRanges);
				connectionManager.registerTransactionConnection(sqlDataAdapterPortBundleParameters);
				connectionManager.registerTransactionConnection(sqlDataAdapterPortParameters);
				connectionManager.registerTransactionConnection(sqlDataAdapterPublishedItems);
				
				// deleted rows have to be updated first, because otherwise subordinate tables potentially have
				// forreign key violations or rows cascading deletes before deletes in subordinated table were
				// sent to database!
				DataSet delDS = ds.GetChanges(DataRowState.Deleted);
				if (delDS != null)
				{
					sqlDataAdapterTimeSlices.Update(delDS);
					sqlDataAdapterRoutedNumbers.Update(delDS);
					sqlDataAdapterPortNumberRanges.Update(delDS);
					nRet += sqlDataAdapterPortParameters.Update(delDS);
					nRet += sqlDataAdapterPublishedItems.Update(delDS.Tables[ds.PublishedItems.TableName]);
					nRet += sqlDataAdapterPortSP.Update(delDS.Tables[ds.Port.TableName]);
					sqlDataAdapterOutNumRepl.Update(delDS);
					sqlDataAdapterPortBundleParameters.Update(delDS);
					nRet += sqlDataAdapterPortBundleSP.Update(delDS.Tables[ds.PortBundle.TableName]);
					
					connectionManager.RemoveDeletedRows(ds);
				}
				
				nRet += sqlDataAdapterPortBundle.Update(ds.PortBundle);
				sqlDataAdapterRoutedNumbers.Update(ds.RoutedNumbers);
				sqlDataAdapterTimeSlices.Update(ds.TimeSlices);
				nRet +=sqlDataAdapterPort.Update(ds.Port);
				nRet += sqlDataAdapterPortParameters.Update(ds);
				sqlDataAdapterPortNumberRanges.Update(ds.PortNumberRanges);
				sqlDataAdapterPortBundleParameters.Update(ds);
				nRet += sqlDataAdapterPublishedItems.Update(ds.PublishedItems);
				sqlDataAdapterOutNumRepl.Update(ds.PortBundleLineOutNumRepls);
				connectionManager.commitTransaction();
				return nRet;
			}
			catch (System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
				// replace exception to provide uniform error notification for all client programs
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(e);
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				connectionManager.rollbackTransaction();

				if (e.Message.Contains("dbo.UniqueTrunkSipUserIDView"))
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SWConfigDataSharedLib.Exceptions.SMessageResources.ESC_VOIP_DUPLICATE_TRUNK_USER);
				}
				else if (e.Message.Contains("SIPUserID is already configured by an user"))
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SWConfigDataSharedLib.Exceptions.SMessageResources.ESC_VOIP_DUPLICATE_TRUNK_USER);
				}
				else if (e.Message.Contains("IX_Port"))
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SWConfigDataSharedLib.Exceptions.SMessageResources.ESC_PORTBUNDLE_IX_PORTS_VIOLATION);
				}
				else throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseProblem, e.Message);
			}
			catch (System.Exception e)
			{
				connectionManager.rollbackTransaction();
				throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
			}
			finally 
			{
				connectionManager.close();
			}
		}
		
		public void updateDataSet(DataSetPortBundle ds)
		{
			updateDataSet(ds, false);
		}

		public void DeleteRoutedNumbers(int[] RoutedNumbersEntryIDs)
		{
			try
			{
				connectionManager.open();
				connectionManager.beginTransaction();
				try
				{
					connectionManager.registerTransactionConnection(sqlCommandDeleteRoutedNumber);
					foreach (int RoutedNumbersEntryID in RoutedNumbersEntryIDs)
					{
						sqlCommandDeleteRoutedNumber.Parameters["@RoutedNumbersEntryID"].Value = RoutedNumbersEntryID;
						sqlCommandDeleteRoutedNumber.ExecuteNonQuery();
					}
					
					connectionManager.commitTransaction();
				}
				catch
				{
					connectionManager.rollbackTransaction();
					throw;
				}
			}
			catch (System.Data.DBConcurrencyException e)
			{
				// replace exception to provide uniform error notification for all client programs
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(e);
			}
			catch (System.Exception e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseError, e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}
		
		public bool ContainsDeleteOperation(DataSetPortBundle ds)
		{
			DataView dv = new DataView(ds.Port, "", "", DataViewRowState.Deleted);
			if (dv.Count > 0)
				return true;
			dv = new DataView(ds.PortBundle, "", "", DataViewRowState.Deleted);
			if (dv.Count > 0)
				return true;
			return false;
		}

		public DataSetPortBundle.PortBundleRow selectSingleEntry(int PortBundleID)
		{
			DataSetPortBundle ds = new DataSetPortBundle();
			return selectSingleEntry(ref ds, PortBundleID, false);
		}
		
		public DataSetPortBundle.PortBundleRow selectSingleEntry(ref DataSetPortBundle ds, int PortBundleID, bool clearDataSet)
		{
			try
			{
				if (clearDataSet)
					ds.Clear();
				connectionManager.open();
				sqlDataAdapterPortBundleByID.SelectCommand.Parameters["@PortBundleID"].Value = PortBundleID;
				sqlDataAdapterPortBundleByID.Fill(ds.PortBundle);
				connectionManager.close();
				System.Data.DataRow[] portBundleRow = ds.PortBundle.Select("PortBundleID=" + PortBundleID.ToString());
				if (portBundleRow.Length == 0)
					throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseProblem, "PortBundle not found by GroupID: " + PortBundleID);
				DataSetPortBundle.PortBundleRow ret = (DataSetPortBundle.PortBundleRow)portBundleRow[0];
				fillDataSetWithChildData(ref ds, ret, embeddedSubTables);
				return ret;
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseProblem, e.Message);
			}
		}

		/// <summary>
		/// This method deletes the routed numbers and their time slices of a given PortBundleRow.
		/// </summary>
		/// <param name="portBundleRow">The PortBundle whose routed numbers are deleted</param>
		public void DeleteRoutedNumbers(DataSetPortBundle.PortBundleRow portBundleRow)
		{
			try
			{
				connectionManager.open();
				DataRow[] routedNumbersRows = portBundleRow.GetRoutedNumbersRows();
				if (routedNumbersRows.Length > 0)
				{
					DataTable routedNumbersTable = routedNumbersRows[0].Table;
					foreach (DataRow row in routedNumbersRows)
					{
						routedNumbersTable.Rows.Remove(row);
					}
					sqlCommandDeleteTimeSlicesByPortBundleID.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlCommandDeleteTimeSlicesByPortBundleID.ExecuteNonQuery();

					sqlCommandDeletePortBundles.Parameters["@PortBundleID"].Value = portBundleRow.PortBundleID;
					sqlCommandDeletePortBundles.ExecuteNonQuery();
				}
			}
			catch (System.InvalidOperationException e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseError, e.Message);
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DatabaseError, e.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}
	}
}
