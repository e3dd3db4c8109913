/*
 * Turns rows of the typed FaxClientOutboxView table into serializable entry objects and later
 * writes edited entries back into a DataSetFaxServer. An entry is tied to its source row by a Guid
 * key registered in DataRowStore, and Guid.Empty marks an entry that has no row yet. Entries are
 * built through Init and carried in two arrays, one for live entries and one for entries to
 * delete. UpdateDataSet then adds rows for unbound entries, copies field edits into bound rows
 * through GetBoundDataRow and ExecuteChanges, and deletes the rows of bound entries in the deleted
 * array. Each nullable column is mirrored by a value field plus an _Is_Null flag, because
 * value-type fields cannot hold DBNull.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs {
    #region "Transport objects"

		#region "TFaxClientOutboxViewEnum"
    /// <summary>
    /// Both arrays are data members, so the whole collection travels through
    /// DataContractSerializer, and the Guid keys inside the entries travel with it.
    /// </summary>
    [DataContract]
    public class TFaxClientOutboxViewEnum : TEnum { // begin TFaxClientOutboxViewEnum

      /// <summary>
      /// Live entries. UpdateDataSet adds or updates a row for each of them, and the data-set
      /// constructors fill this array in table row order.
      /// </summary>
      [DataMember]
      public TFaxClientOutboxViewEntry[] FaxClientOutboxViewEntries;

      /// <summary>
      /// Entries whose rows should be removed on the next UpdateDataSet. The two row-based
      /// constructors start it as an empty array.
      /// </summary>
      [DataMember]
      public TFaxClientOutboxViewEntry[] FaxClientOutboxViewDeletedEntries;

      #region "Constructors"

      /// <summary>
      /// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
      /// SetForeignKey is called, because foreach over a null array throws.
      /// </summary>
      public TFaxClientOutboxViewEnum() {
      }

      /// <summary>
      /// Creates entries from all rows of the FaxClientOutboxView table.
      /// </summary>
      public TFaxClientOutboxViewEnum(DataSetFaxServer dataSet) : this(dataSet, true) {
      }

      /// <summary>
      /// Creates entries from all rows of the FaxClientOutboxView table.
      /// </summary>
      public TFaxClientOutboxViewEnum(DataSetFaxServer dataSet, bool forUpdate) {
        // Rows are read in the table's Rows order, and with forUpdate each one is registered in
        // DataRowStore by the entry's Init.
        foreach (DataSetFaxServer.FaxClientOutboxViewRow dataRow in dataSet.FaxClientOutboxView.Rows) {
          objectList.Add(new TFaxClientOutboxViewEntry(dataRow, forUpdate));
        }

        // Copies the collected entries from objectList into a typed array so the serialized
        // contract exposes a concrete element type.
        FaxClientOutboxViewEntries = new TFaxClientOutboxViewEntry[objectList.Count];
        for (int i = 0; i < objectList.Count; i++) {
          FaxClientOutboxViewEntries[i] = (TFaxClientOutboxViewEntry)objectList[i];
        }
        // An empty array rather than null, so the loops over deleted entries simply do nothing for
        // a freshly loaded set.
        FaxClientOutboxViewDeletedEntries = new TFaxClientOutboxViewEntry[0];
      }

      /// <summary>
      /// Creates entries from the given rows.
      /// </summary>
      public TFaxClientOutboxViewEnum(DataRow[] rows) : this(rows, true) {
      }

      /// <summary>
      /// Creates entries from the given rows.
      /// </summary>
      public TFaxClientOutboxViewEnum(DataRow[] rows, bool forUpdate) {
        // Each row is cast to FaxClientOutboxViewRow, so a row from any other table raises
        // InvalidCastException before any entry is built.
        foreach (DataRow row in rows) {
          objectList.Add(new TFaxClientOutboxViewEntry((DataSetFaxServer.FaxClientOutboxViewRow)row, forUpdate));
        }

        FaxClientOutboxViewEntries = new TFaxClientOutboxViewEntry[objectList.Count];
        for (int i = 0; i < objectList.Count; i++) {
          FaxClientOutboxViewEntries[i] = (TFaxClientOutboxViewEntry)objectList[i];
        }
        FaxClientOutboxViewDeletedEntries = new TFaxClientOutboxViewEntry[0];
      }
      #endregion

      #region "UpdateDataSet / Delete / SetForeignKey"
      /// <summary>
      /// Adds new entries to the dataSet, applies changes of bound entries
      /// and deletes rows of deleted entries.
      /// </summary>
      public virtual void UpdateDataSet(ref DataSetFaxServer ds) {
        // The Guid decides the path. With Guid.Empty the entry never had a row, so a new one is
        // appended to ds. Otherwise GetBoundDataRow writes the entry's fields into the row it was
        // loaded from.
        foreach (TFaxClientOutboxViewEntry entry in FaxClientOutboxViewEntries) {
          if (entry.m_DataRowId.Equals(Guid.Empty)) {
            entry.AddToDataSet(ref ds);
          } else {
            // The returned row is discarded. The call matters only for its side effect of running
            // ExecuteChanges on the bound row, which is looked up in DataRowStore and not in ds.
            entry.GetBoundDataRow();
          }
        }

        foreach (TFaxClientOutboxViewEntry entry in FaxClientOutboxViewDeletedEntries) {
          // A deleted entry with Guid.Empty never reached a data set, so there is no row to remove
          // and it is skipped.
          if (!entry.m_DataRowId.Equals(Guid.Empty)) {
            entry.Delete();
          }
        }
      }

      /// <summary>
      /// Deletes the rows bound to all entries.
      /// </summary>
      public virtual void Delete() {
        // Each Delete goes through GetBoundDataRow, so pending field values are written before the
        // row is marked deleted. A row that was added and not yet accepted becomes Detached, and
        // later lookups on that entry then throw SDBConcurrencyException.
        foreach (TFaxClientOutboxViewEntry entry in FaxClientOutboxViewEntries) {
          entry.Delete();
        }
        foreach (TFaxClientOutboxViewEntry entry in FaxClientOutboxViewDeletedEntries) {
          entry.Delete();
        }
      }

      /// <summary>
      /// Sets the foreign key values of all entries.
      /// </summary>
      public virtual void SetForeignKey() {
        // Only live entries get foreign keys. Deleted entries are excluded because their rows are
        // only removed.
        foreach (TFaxClientOutboxViewEntry entry in FaxClientOutboxViewEntries) {
          entry.SetForeignKey();
        }
      }
      #endregion

		  #region "TFaxClientOutboxViewEnum entries"

		  /// <summary>
		  /// A flat, serializable copy of one FaxClientOutboxView row. The Guid key links it back
		  /// to the row, and the paired _Is_Null flags record which nullable columns held DBNull.
		  /// </summary>
		  [DataContract]
      public class TFaxClientOutboxViewEntry { // begin TFaxClientOutboxViewEntry

        /// <summary>
        /// Key into DataRowStore. Guid.Empty means the entry is unbound, and UpdateDataSet will
        /// insert it as a new row.
        /// </summary>
        [DataMember]
        public Guid m_DataRowId;

		    /// <summary>
		    /// Copied from the row by Init but never written back by CreateDataRow or
		    /// ExecuteChanges, so a new row gets JobID from the table itself.
		    /// </summary>
		    [DataMember]
        public int m_JobID;
        /// <summary>
        /// Init never sets this flag because JobID is read without a null check, so it stays false
        /// unless a caller sets it.
        /// </summary>
        [DataMember]
        public bool m_JobID_Is_Null;

        [DataMember]
        public string m_Description;
        [DataMember]
        public bool m_Description_Is_Null;

				[DataMember]
        public DateTime m_ScheduledTime;
        [DataMember]
        public bool m_ScheduledTime_Is_Null;

				[DataMember]
        public DateTime m_SendReceiveTime;
        [DataMember]
        public bool m_SendReceiveTime_Is_Null;

		    /// <summary>
		    /// Init and CreateDataRow treat Status, StatusString and Priority as non-null and copy
		    /// them directly. Their _Is_Null flags are never read or set here.
		    /// </summary>
		    [DataMember]
        public int m_Status;
        [DataMember]
        public bool m_Status_Is_Null;

				[DataMember]
        public string m_StatusString;
        [DataMember]
        public bool m_StatusString_Is_Null;

		    [DataMember]
        public int m_LastFaxRate;
        [DataMember]
        public bool m_LastFaxRate_Is_Null;

		    [DataMember]
        public int m_FaxResolution;
        [DataMember]
        public bool m_FaxResolution_Is_Null;

		    [DataMember]
        public int m_TotalTime;
        [DataMember]
        public bool m_TotalTime_Is_Null;

		    [DataMember]
        public int m_Pages;
        [DataMember]
        public bool m_Pages_Is_Null;

		    [DataMember]
        public int m_TotalTries;
        [DataMember]
        public bool m_TotalTries_Is_Null;

		    [DataMember]
        public int m_Priority;
        [DataMember]
        public bool m_Priority_Is_Null;

				[DataMember]
        public string m_RecipientStationID;
        [DataMember]
        public bool m_RecipientStationID_Is_Null;

				[DataMember]
        public string m_CalledNumber;
        [DataMember]
        public bool m_CalledNumber_Is_Null;


		    #region "Constructors & Initializer"

        /// <summary>
        /// Parameterless constructor for deserialization and manual construction. It leaves
        /// m_DataRowId as Guid.Empty, so the entry counts as new.
        /// </summary>
        public TFaxClientOutboxViewEntry(
        ) { 
        }

        /// <summary>
        /// Loads from dataRow and binds the entry to it, the same as forUpdate true.
        /// </summary>
        public TFaxClientOutboxViewEntry(DataSetFaxServer.FaxClientOutboxViewRow dataRow) {
          Init(dataRow, true);
        }

        public TFaxClientOutboxViewEntry(
 		      DataSetFaxServer.FaxClientOutboxViewRow dataRow, 
		      bool forUpdate
 		    ) {
 		      Init(dataRow, forUpdate);
        }
		    #endregion

				// Create initial struct from data set.
				//
				#region "Init from dataRow"
		    /// <summary>
				/// Take initial values from dataRow.
				/// </summary>
        public virtual void Init(
				  DataSetFaxServer.FaxClientOutboxViewRow dataRow
				) {  
 		      // Defaults to forUpdate true, so the row is registered and the entry is bound to it.
 		      Init(dataRow, true);
 		    }

		    /// <summary>
				/// Take initial values from dataRow.
				/// </summary>
        public virtual void Init(
				  DataSetFaxServer.FaxClientOutboxViewRow dataRow, 
			    bool forUpdate
				) {  
			    // With forUpdate the entry is bound to its row through DataRowStore; else
			    // m_DataRowId stays empty unless set later, and UpdateDataSet treats it as a new row.
			    if (forUpdate)
			    	m_DataRowId = DataRowStore.Instance.Add(dataRow);
			    else
			    	m_DataRowId = Guid.Empty;

				  //-------------------

					this.m_JobID = dataRow.JobID;

          //-------------------

          this.m_Description_Is_Null = dataRow.IsDescriptionNull();
          // For a nullable column the flag is stored first, and the value is read only when the
          // column is not null. The typed getter throws StrongTypingException on DBNull, and a
          // null column leaves the field at its default.
          if (!dataRow.IsDescriptionNull()) {
            this.m_Description = dataRow.Description;
          }

          //-------------------

          this.m_ScheduledTime_Is_Null = dataRow.IsScheduledTimeNull();
          // Example: for a NULL ScheduledTime the flag is true and m_ScheduledTime keeps
          // DateTime.MinValue, its default.
          if (!dataRow.IsScheduledTimeNull()) {
            this.m_ScheduledTime = dataRow.ScheduledTime;
          }

          //-------------------

          this.m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
          if (!dataRow.IsSendReceiveTimeNull()) {
            this.m_SendReceiveTime = dataRow.SendReceiveTime;
          }

          //-------------------

					this.m_Status = dataRow.Status;

          //-------------------

					this.m_StatusString = dataRow.StatusString;

          //-------------------

          this.m_LastFaxRate_Is_Null = dataRow.IsLastFaxRateNull();
          if (!dataRow.IsLastFaxRateNull()) {
            this.m_LastFaxRate = dataRow.LastFaxRate;
          }

          //-------------------

          this.m_FaxResolution_Is_Null = dataRow.IsFaxResolutionNull();
          if (!dataRow.IsFaxResolutionNull()) {
            this.m_FaxResolution = dataRow.FaxResolution;
          }

          //-------------------

          this.m_TotalTime_Is_Null = dataRow.IsTotalTimeNull();
          if (!dataRow.IsTotalTimeNull()) {
            this.m_TotalTime = dataRow.TotalTime;
          }

          //-------------------

          this.m_Pages_Is_Null = dataRow.IsPagesNull();
          if (!dataRow.IsPagesNull()) {
            this.m_Pages = dataRow.Pages;
          }

          //-------------------

          this.m_TotalTries_Is_Null = dataRow.IsTotalTriesNull();
          if (!dataRow.IsTotalTriesNull()) {
            this.m_TotalTries = dataRow.TotalTries;
          }

          //-------------------

					this.m_Priority = dataRow.Priority;

          //-------------------

          this.m_RecipientStationID_Is_Null = dataRow.IsRecipientStationIDNull();
          if (!dataRow.IsRecipientStationIDNull()) {
            this.m_RecipientStationID = dataRow.RecipientStationID;
          }

          //-------------------

          this.m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
          if (!dataRow.IsCalledNumberNull()) {
            this.m_CalledNumber = dataRow.CalledNumber;
          }

        }
		    #endregion 

				//
				// Create initial struct from data set end.

				// Create dataRow from struct.
				//
				#region "CreateDataRow"
		    /// <summary>
				/// Creates dataRow using dataTable and takes initial values from struct. 
				/// </summary>
        public virtual DataSetFaxServer.FaxClientOutboxViewRow CreateDataRow(
				  DataSetFaxServer.FaxClientOutboxViewDataTable dataTable
				) {

					// NewFaxClientOutboxViewRow creates a row with the table's schema and
					// defaults, but does not add it to the table. The caller must add it,
					// otherwise it stays Detached.
					DataSetFaxServer.FaxClientOutboxViewRow dataRow = dataTable.NewFaxClientOutboxViewRow();

					//--------------
          if (this.m_Description_Is_Null) {
            // Nullable columns take DBNull when the flag is set, and otherwise the field value,
            // which mirrors Init.
            dataRow.SetDescriptionNull();
          } else {       
            dataRow.Description = this.m_Description;
          }
					//--------------
          if (this.m_ScheduledTime_Is_Null) {
            dataRow.SetScheduledTimeNull();
          } else {       
            dataRow.ScheduledTime = this.m_ScheduledTime;
          }
					//--------------
          if (this.m_SendReceiveTime_Is_Null) {
            dataRow.SetSendReceiveTimeNull();
          } else {       
            dataRow.SendReceiveTime = this.m_SendReceiveTime;
          }
					//--------------
					dataRow.Status = this.m_Status;
					//--------------
					dataRow.StatusString = this.m_StatusString;
					//--------------
          if (this.m_LastFaxRate_Is_Null) {
            dataRow.SetLastFaxRateNull();
          } else {       
            dataRow.LastFaxRate = this.m_LastFaxRate;
          }
					//--------------
          if (this.m_FaxResolution_Is_Null) {
            dataRow.SetFaxResolutionNull();
          } else {       
            dataRow.FaxResolution = this.m_FaxResolution;
          }
					//--------------
          if (this.m_TotalTime_Is_Null) {
            dataRow.SetTotalTimeNull();
          } else {       
            dataRow.TotalTime = this.m_TotalTime;
          }
					//--------------
          if (this.m_Pages_Is_Null) {
            dataRow.SetPagesNull();
          } else {       
            dataRow.Pages = this.m_Pages;
          }
					//--------------
          if (this.m_TotalTries_Is_Null) {
            dataRow.SetTotalTriesNull();
          } else {       
            dataRow.TotalTries = this.m_TotalTries;
          }
					//--------------
					dataRow.Priority = this.m_Priority;
					//--------------
          if (this.m_RecipientStationID_Is_Null) {
            dataRow.SetRecipientStationIDNull();
          } else {       
            dataRow.RecipientStationID = this.m_RecipientStationID;
          }
					//--------------
          if (this.m_CalledNumber_Is_Null) {
            dataRow.SetCalledNumberNull();
          } else {       
            dataRow.CalledNumber = this.m_CalledNumber;
          }

					// JobID is never assigned in this method, so the row keeps the value the table
					// supplies, such as a default or an auto-increment.
					return(dataRow);
				}
		    #endregion

				// Create dataRow from struct end.
				
				// ExecuteChanges: saves struct into DataRow
				//
				#region "ExecuteChanges(dataRow)"
		    /// <summary>
				/// set dataRow's colums with struct's valuse.
				/// DataRow remains unchanged if there are no changes.
				/// </summary>
        internal virtual void ExecuteChanges(
 		      ref DataSetFaxServer.FaxClientOutboxViewRow dataRow
				) {  
 		      // Defaults SetNull to true, which is the variant GetBoundDataRow uses, so a null
 		      // flag in the entry clears the column.
 		      ExecuteChanges(ref dataRow, true);
 		    }

		    /// <summary>
		    /// set dataRow's colums with struct's valuse.
		    /// DataRow remains unchanged if there are no changes.
				///  param SetNull : setting true cause set dataRowColumn with DBNULL
				///                  if Struct's column is NULL. Otherwise Struct's column
				///                  will be unset (removed).
		    /// </summary>
        internal virtual void ExecuteChanges(
 		      ref DataSetFaxServer.FaxClientOutboxViewRow dataRow,
				  bool SetNull
 		    ) {

		      // Reads the owning data set through dataRow.Table, so it throws if dataRow is null
		      // or has no table.
		      DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
					try {
            //-----------------------

            if (!this.m_Description_Is_Null) {
              // A column is written only when it is null in the row or its value differs, so
              // fields that already match are never assigned.
              if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description)) {
                dataRow.Description = this.m_Description;
              }
            } else {
						  // When the entry holds null and the row does not, SetNull decides the
						  // outcome. Example: if the row has Pages 3 and m_Pages_Is_Null is true,
						  // SetNull true makes the column DBNull, and SetNull false leaves 3.
						  if (!dataRow.IsDescriptionNull()) {
                if (SetNull) dataRow.SetDescriptionNull();
						  }
					  }

            //-----------------------

            if (!this.m_ScheduledTime_Is_Null) {
              // DateTime.Equals compares ticks only, so values that differ only in DateTimeKind
              // count as equal and are not rewritten.
              if (dataRow.IsScheduledTimeNull() || !this.m_ScheduledTime.Equals(dataRow.ScheduledTime)) {
                dataRow.ScheduledTime = this.m_ScheduledTime;
              }
            } else {
						  if (!dataRow.IsScheduledTimeNull()) {
                if (SetNull) dataRow.SetScheduledTimeNull();
						  }
					  }

            //-----------------------

            if (!this.m_SendReceiveTime_Is_Null) {
              if (dataRow.IsSendReceiveTimeNull() || !this.m_SendReceiveTime.Equals(dataRow.SendReceiveTime)) {
                dataRow.SendReceiveTime = this.m_SendReceiveTime;
              }
            } else {
						  if (!dataRow.IsSendReceiveTimeNull()) {
                if (SetNull) dataRow.SetSendReceiveTimeNull();
						  }
					  }

            //-----------------------

            if (!this.m_Status.Equals(dataRow.Status)) {
              dataRow.Status = this.m_Status;
            }

            //-----------------------

            if (!this.m_StatusString.Equals(dataRow.StatusString)) {
              dataRow.StatusString = this.m_StatusString;
            }

            //-----------------------

            if (!this.m_LastFaxRate_Is_Null) {
              if (dataRow.IsLastFaxRateNull() || !this.m_LastFaxRate.Equals(dataRow.LastFaxRate)) {
                dataRow.LastFaxRate = this.m_LastFaxRate;
              }
            } else {
						  if (!dataRow.IsLastFaxRateNull()) {
                if (SetNull) dataRow.SetLastFaxRateNull();
						  }
					  }

            //-----------------------

            if (!this.m_FaxResolution_Is_Null) {
              if (dataRow.IsFaxResolutionNull() || !this.m_FaxResolution.Equals(dataRow.FaxResolution)) {
                dataRow.FaxResolution = this.m_FaxResolution;
              }
            } else {
						  if (!dataRow.IsFaxResolutionNull()) {
                if (SetNull) dataRow.SetFaxResolutionNull();
						  }
					  }

            //-----------------------

            if (!this.m_TotalTime_Is_Null) {
              if (dataRow.IsTotalTimeNull() || !this.m_TotalTime.Equals(dataRow.TotalTime)) {
                dataRow.TotalTime = this.m_TotalTime;
              }
            } else {
						  if (!dataRow.IsTotalTimeNull()) {
                if (SetNull) dataRow.SetTotalTimeNull();
						  }
					  }

            //-----------------------

            if (!this.m_Pages_Is_Null) {
              if (dataRow.IsPagesNull() || !this.m_Pages.Equals(dataRow.Pages)) {
                dataRow.Pages = this.m_Pages;
              }
            } else {
						  if (!dataRow.IsPagesNull()) {
                if (SetNull) dataRow.SetPagesNull();
						  }
					  }

            //-----------------------

            if (!this.m_TotalTries_Is_Null) {
              if (dataRow.IsTotalTriesNull() || !this.m_TotalTries.Equals(dataRow.TotalTries)) {
                dataRow.TotalTries = this.m_TotalTries;
              }
            } else {
						  if (!dataRow.IsTotalTriesNull()) {
                if (SetNull) dataRow.SetTotalTriesNull();
						  }
					  }

            //-----------------------

            if (!this.m_Priority.Equals(dataRow.Priority)) {
              dataRow.Priority = this.m_Priority;
            }

            //-----------------------

            if (!this.m_RecipientStationID_Is_Null) {
              if (dataRow.IsRecipientStationIDNull() || !this.m_RecipientStationID.Equals(dataRow.RecipientStationID)) {
                dataRow.RecipientStationID = this.m_RecipientStationID;
              }
            } else {
						  if (!dataRow.IsRecipientStationIDNull()) {
                if (SetNull) dataRow.SetRecipientStationIDNull();
						  }
					  }

            //-----------------------

            if (!this.m_CalledNumber_Is_Null) {
              if (dataRow.IsCalledNumberNull() || !this.m_CalledNumber.Equals(dataRow.CalledNumber)) {
                dataRow.CalledNumber = this.m_CalledNumber;
              }
            } else {
						  if (!dataRow.IsCalledNumberNull()) {
                if (SetNull) dataRow.SetCalledNumberNull();
						  }
					  }

					} catch (Exception) {
            if (dataRow!=null) {
              // RejectChanges reverts every change made to the row since its last AcceptChanges,
              // not only the ones from this call. The original exception is then rethrown.
              dataRow.RejectChanges();
            }
            throw;
					}
				}
				#endregion 
		    //
				//
				// ExecuteChanges end.
				
				// GetBoundDataRow: gives DataSet's DataRow that is bound this struct.
				// 
				#region "GetBoundDataRow()"
		    /// <summary>
				/// Gives DataSet's DataRow and save change.
				/// </summary>
        public virtual DataSetFaxServer.FaxClientOutboxViewRow GetBoundDataRow() {
					return GetBoundDataRow(true);
				}

		    /// <summary>
		    /// Gives DataSet's DataRow and save structure change to row if
				/// applyChanges is true.
		    /// </summary>
 		    /// <param name="applyChanges">Save change from struct to row.</param>
        public virtual DataSetFaxServer.FaxClientOutboxViewRow GetBoundDataRow(
				  bool applyChanges
				) {      

					// The row is found through the entry's Guid key in DataRowStore, so the entry
					// must have been bound by Init with forUpdate true or given its key
					// afterwards.
					DataSetFaxServer.FaxClientOutboxViewRow dataRow =
					(DataSetFaxServer.FaxClientOutboxViewRow)DataRowStore.Instance[m_DataRowId].dataRow;

					// A Detached row has been removed from its table, for example an added row
					// that was then deleted. The entry can no longer be mapped, so a concurrency
					// exception is raised.
					if (dataRow.RowState==DataRowState.Detached) {        
            throw new SDBConcurrencyException("TFaxClientOutboxViewEntry is no longer valid.", false);
					}

					// Changes are not written to a row that is already Deleted, because reading or
					// setting values on a deleted row throws DeletedRowInaccessibleException. The
					// deleted row is still returned.
					if (applyChanges && dataRow.RowState!=System.Data.DataRowState.Deleted) { 
						ExecuteChanges(ref dataRow); 
					}

					return dataRow;
				}

		    /// <summary>
		    /// Gives DataSet that DataRow that is bound this struct belong to.
		    /// </summary>
        public virtual DataSetFaxServer GetBoundDataSet() {
					try {
						// Any failure along the lookup chain, such as an unknown key, a null row
						// or a row without a table, is reported as the same concurrency exception.
						return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
					} catch (Exception) {
            throw new SDBConcurrencyException("TFaxClientOutboxViewEntry is no longer valid.", false);
					}
				}

		    /// <summary>
		    /// Creates new dataSet, dataTable and dataRow
		    /// </summary>
        public virtual DataSetFaxServer.FaxClientOutboxViewRow GetUnboundDataRow() {
					// Each call builds a fresh DataSetFaxServer. The returned row is never added
					// to its table, so it stays Detached and is not bound to this entry.
					DataSetFaxServer dataSet = new DataSetFaxServer();
					return CreateDataRow(dataSet.FaxClientOutboxView);
				}

		    /// <summary>
		    /// Add new dataRow to dataSet
		    /// </summary>
        public virtual DataSetFaxServer.FaxClientOutboxViewRow AddToDataSet(
				  ref DataSetFaxServer dataSet
				) {
					// The new row is appended to the given data set's table and returned, while
					// m_DataRowId is left unchanged by this method.
					DataSetFaxServer.FaxClientOutboxViewRow dataRow = CreateDataRow(dataSet.FaxClientOutboxView);

					//add dataRow to dataset
					dataSet.FaxClientOutboxView.AddFaxClientOutboxViewRow(dataRow);

					return dataRow;
				}
				#endregion
				//
				// GetBoundDataRow end.

				
				// Delete: Delete dataset's row that is bound this struct.
				//
				#region "Delete()"
		    /// <summary>
		    /// Delete dataset's row that is bound this struct.
		    /// </summary>
        public virtual void Delete() {      
					// Uses the applyChanges overload with true, so the entry's current values are
					// written before the row is marked Deleted, and it throws if the row is
					// Detached.
					GetBoundDataRow().Delete();
				}
				#endregion
		    //
				//
				// Delete end.
				
		    /// <summary>
		    /// Set foreign key value. Intended to overridden by subclass.
		    /// </summary>
        public virtual void SetForeignKey() {      
				}

      } // end TEntry

		  #endregion
  } // end TEnum
    #endregion
    #endregion
}
