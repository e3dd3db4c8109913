namespace RenviLix.Transport.Admin
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using SWConfigDataSharedLib.Exceptions;
    using LanvaNex.Datamanager;

    /// <summary>
    ///Definition of the Enumeration of the Entity PhoneController
    ///</summary>
    [DataContract()]
    public class TPhoneControllerEnum : TEnum
    {

        /// <summary>
        /// Sent to clients as the current rows; UpdateDataSet adds each entry whose m_DataRowId is
        /// Guid.Empty and re-applies the others to their bound rows.
        /// </summary>
        [DataMember()] 
        public TPhoneControllerEntry[] PhoneControllerEntries;
        
        /// <summary>
        /// Entries the client wants removed. Every constructor here leaves this empty, so only the
        /// client fills it before sending back.
        /// </summary>
        [DataMember()]
        public TPhoneControllerEntry[] PhoneControllerDeletedEntries;
        /// <summary>
        ///Default Constructor
        ///</summary>
        public TPhoneControllerEnum()
        {
        }
        
        /// <summary>
        ///Constructor based on all Entries in the Dataset
        ///</summary>
        public TPhoneControllerEnum(DataSetAdmin dataSet) : 
                this(dataSet, true)
        {
        }
        
        /// <summary>
        ///Constructor based on all Entries in the Dataset
        ///</summary>
        public TPhoneControllerEnum(DataSetAdmin dataSet, bool forUpdate)
        {
            // The rows are first gathered in the inherited objectList and then copied into a typed
            // array, because only the DataMember arrays are sent over the wire.
            int i = 0;
            
            for (i = 0; (i < dataSet.PhoneController.Rows.Count); i = (i + 1))
            {
                this.objectList.Add(new TPhoneControllerEntry(((DataSetAdmin.PhoneControllerRow)(dataSet.PhoneController.Rows[i])), forUpdate));
            }
            this.PhoneControllerEntries = new TPhoneControllerEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerEntries[i] = ((TPhoneControllerEntry)(this.objectList[i]));
            }
            // An empty array rather than null, so UpdateDataSet and Delete can loop over it
            // without a null check.
            this.PhoneControllerDeletedEntries = new TPhoneControllerEntry[0];
        }
        
        /// <summary>
        ///Constructor based on an array of DataRow
        ///</summary>
        public TPhoneControllerEnum(DataRow[] rows)
        {
            int i = 0;
            
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                // This overload always builds entries with forUpdate true.
                this.objectList.Add(new TPhoneControllerEntry(((DataSetAdmin.PhoneControllerRow)(rows[i]))));
            }
            this.PhoneControllerEntries = new TPhoneControllerEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerEntries[i] = ((TPhoneControllerEntry)(this.objectList[i]));
            }
            this.PhoneControllerDeletedEntries = new TPhoneControllerEntry[0];
        }
        
        /// <summary>
        ///Constructor based on an array of DataRow
        ///</summary>
        public TPhoneControllerEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new TPhoneControllerEntry(((DataSetAdmin.PhoneControllerRow)(rows[i])), forUpdate));
            }
            this.PhoneControllerEntries = new TPhoneControllerEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerEntries[i] = ((TPhoneControllerEntry)(this.objectList[i]));
            }
            this.PhoneControllerDeletedEntries = new TPhoneControllerEntry[0];
        }
        
            /// <summary>
            ///Update the dataset with the contents of the enumeration
            ///</summary>
            public virtual void UpdateDataSet(ref DataSetAdmin ds)
            {
                // add or update rows
                int i = 0;
                // The add/update pass runs before the delete pass, so an entry listed in both
                // arrays is written first and then deleted.
                for (i = 0; (i < this.PhoneControllerEntries.Length); i = (i + 1))
                {
                    // Guid.Empty marks an entry with no cached row, which is treated as new. Init
                    // always sets Guid.Empty, so entries built here are added as new rows unless
                    // m_DataRowId is set elsewhere before they come back.
                    if (this.PhoneControllerEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                        this.PhoneControllerEntries[i].AddToDataSet(ref ds);
                    }
                    else
                    {
                        // The returned row is discarded; the call is made for its side effect of
                        // applying this entry's values to the cached row.
                        this.PhoneControllerEntries[i].GetBoundDataRow();
                    }
                }
                // delete rows
                for (i = 0; (i < this.PhoneControllerDeletedEntries.Length); i = (i + 1))
                {
                    // Deleted entries with no cached row never reached the DataSet, so there is
                    // nothing to delete and they are skipped.
                    if (!this.PhoneControllerDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                        this.PhoneControllerDeletedEntries[i].Delete();
                    }
                }
        }
        
        /// <summary>
        ///Delete the Entries from the DataSet cached in the DataRowStore
        ///</summary>
        public virtual void Delete()
        {
            int i = 0;
            // Both arrays are deleted, so neither array may contain an entry with Guid.Empty;
            // GetBoundDataRow would look that key up in DataRowStore.
            for (i = 0; (i < this.PhoneControllerEntries.Length); i = (i + 1))
            {
                this.PhoneControllerEntries[i].Delete();
            }
            for (i = 0; (i < this.PhoneControllerDeletedEntries.Length); i = (i + 1))
            {
                this.PhoneControllerDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        ///Set the Foreign Key for all the Entries
        ///</summary>
        public virtual void SetForeignKey()
        {
            // TPhoneControllerEntry.SetForeignKey has an empty body, so this loop changes nothing
            // at this level.
            for (int i = 0; (i < this.PhoneControllerEntries.Length); i = (i + 1))
            {
                this.PhoneControllerEntries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        ///Definition of the Entry PhoneController
        ///</summary>
        [DataContract()]
        public class TPhoneControllerEntry
        {

            /// <summary>
            /// Key into DataRowStore.Instance for the server-side cached row; Guid.Empty means the
            /// entry has no bound row.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;

            /// <summary>
            /// Child address ranges of this controller, carried with it so they are added, updated
            /// and deleted together.
            /// </summary>
            [DataMember()] 
            public TPhoneControllerAddressRangeEnum m_TPhoneControllerAddressRangeEnum;

            [DataMember()] 
            public System.Int32 m_PhoneControllerID;

            /// <summary>
            /// The _Is_Null flags are carried on the wire, but none of the shown methods reads or
            /// sets them.
            /// </summary>
            [DataMember()] 
            public bool m_PhoneControllerID_Is_Null;

            [DataMember()]
            public System.Int32 m_Period;

            [DataMember()] 
            public bool m_Period_Is_Null;

            [DataMember()]
            public System.Int32 m_RescanInterval;

            [DataMember()] 
            public bool m_RescanInterval_Is_Null;

            [DataMember()]
            public System.DateTime m_StartTime;

            [DataMember()] 
            public bool m_StartTime_Is_Null;

            /// <summary>
            ///Default Constructor
            ///</summary>
            public TPhoneControllerEntry()
            {
            }
            
            /// <summary>
            ///Constructor based on all fields of a DataRow from the Dataset PhoneController
            ///</summary>
            public TPhoneControllerEntry(DataSetAdmin.PhoneControllerRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            ///Constructor based on all fields of a DataRow from the Dataset PhoneController
            ///</summary>
            public TPhoneControllerEntry(DataSetAdmin.PhoneControllerRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            
            /// <summary>
            ///Init with all fields of a DataRow from the Dataset PhoneController
            ///</summary>
            public virtual void Init(DataSetAdmin.PhoneControllerRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            ///Init with all fields of a DataRow from the Dataset PhoneController
            ///</summary>
            public virtual void Init(DataSetAdmin.PhoneControllerRow dataRow, bool forUpdate)
            {
                    // With forUpdate the entry is bound to its row through DataRowStore; else unbound.
                    if (forUpdate)
                        this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                    else
                        this.m_DataRowId = System.Guid.Empty;
                    this.m_PhoneControllerID = dataRow.PhoneControllerID;
                    this.m_Period = dataRow.Period;
                    this.m_RescanInterval = dataRow.RescanInterval;
                    this.m_StartTime = dataRow.StartTime;
                        DataRow[] derivedChildRows;
                        // Only the address-range rows related to this controller row are taken, so
                        // each controller carries just its own ranges.
                        DataRow[] fromEnumChildRows = dataRow.GetPhoneControllerAddressRangeRows();
                        derivedChildRows = fromEnumChildRows;
                        // The forUpdate flag is passed on to the child entries as well.
                        this.m_TPhoneControllerAddressRangeEnum = new TPhoneControllerAddressRangeEnum(derivedChildRows, forUpdate);
            }
            
            /// <summary>
            ///Create a new DataRow in the Table PhoneController
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerRow CreateDataRow(DataSetAdmin.PhoneControllerDataTable dataTable)
            {
                // PhoneControllerID is not copied, so a new row takes the key the table assigns,
                // not the client's value.
                DataSetAdmin.PhoneControllerRow newDataRow = dataTable.NewPhoneControllerRow();
                newDataRow.Period = this.m_Period;
                newDataRow.RescanInterval = this.m_RescanInterval;
                newDataRow.StartTime = this.m_StartTime;
                return newDataRow;
            }

            /// <summary>
            ///Changes the values of the dataRow with those of this PhoneControllerEntry, override this method if you need to do custom processing when transporting to the server
            ///</summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.PhoneControllerRow dataRow)
            {
                    this.ExecuteChanges(ref dataRow, true);
            }
            
        /// <summary>
        ///Changes the values of the dataRow with those of this PhoneControllerEntry, override this method if you need to do custom processing when transporting to the server
        ///</summary>
        internal virtual void ExecuteChanges(ref DataSetAdmin.PhoneControllerRow dataRow, bool SetNull)
            {
                // Taken before the try block, so a null dataRow throws here and never reaches the
                // RejectChanges handler.
                DataSetAdmin dataSet = ((DataSetAdmin)(dataRow.Table.DataSet));
                try
                {
                        // Columns are written only when the value differs, so unchanged columns
                        // are not assigned again.
                        if ((this.m_Period.Equals(dataRow.Period) == false))
                        {
                            dataRow.Period = this.m_Period;
                        }
                        if ((this.m_RescanInterval.Equals(dataRow.RescanInterval) == false))
                        {
                            dataRow.RescanInterval = this.m_RescanInterval;
                        }
                        if ((this.m_StartTime.Equals(dataRow.StartTime) == false))
                        {
                            dataRow.StartTime = this.m_StartTime;
                        }
                        // The child ranges are written into the same DataSet as the parent row. A
                        // client that sends a null enum leaves the existing ranges as they are.
                        if ((this.m_TPhoneControllerAddressRangeEnum != null))
                        {
                            this.m_TPhoneControllerAddressRangeEnum.UpdateDataSet(ref dataSet);
                        }
                }
                catch (Exception)
                {
                    // In case of an error make sure that the dataRow is rejected anyway to avoid that
                    // it will keep dirty.
                    if ((dataRow != null))
                    {
                        // If any column or child write fails, the row is rolled back to its last
                        // accepted values before the exception is rethrown. Child rows already
                        // written are not rolled back here.
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary>
            ///Get the bound DataRow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary>
            ///Get the bound DataRow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerRow GetBoundDataRow(bool applyChanges)
            {
                
                // Assumes m_DataRowId is present in DataRowStore; this lookup is not wrapped in a
                // try block, unlike the one in GetBoundDataSet.
                DataSetAdmin.PhoneControllerRow dataRow = ((DataSetAdmin.PhoneControllerRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == DataRowState.Detached))
                {
                    // A detached row has been removed from its table since it was cached, so the
                    // entry is treated as stale and a concurrency error is raised.
                    throw new SDBConcurrencyException("TPhoneControllerEntry is no longer valid.", false);
                }        
                // Changes are not applied to a row that is already deleted, because DataRow throws
                // when a deleted row's values are written.
                if (((applyChanges == true) 
                                && (dataRow.RowState != DataRowState.Deleted)))
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            ///Get the bound Dataset for the TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin GetBoundDataSet()
            {
                try
                {
                    return ((DataSetAdmin)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (Exception)
                {
                    // Any failure of the lookup, such as a missing key, is reported as the same
                    // concurrency error as a detached row.
                    throw new SDBConcurrencyException("TPhoneControllerEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            ///Get an unbound Datarow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerRow GetUnboundDataRow()
            {
                // A fresh empty DataSet is built for each call, so the returned row is detached
                // and is never added to any table.
                DataSetAdmin typedDataSet = new DataSetAdmin();
                return this.CreateDataRow(typedDataSet.PhoneController);
            }
            
            /// <summary>
            ///Add a DataRow to the DataSet based on the values in this TPhoneControllerEntry.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerRow AddToDataSet(ref DataSetAdmin dataSet)
            {
                DataSetAdmin.PhoneControllerRow dataRow = this.CreateDataRow(dataSet.PhoneController);
                dataSet.PhoneController.AddPhoneControllerRow(dataRow);
                // The key assigned by the table is read back only after the row is added, and is
                // then passed down to the children.
                this.m_PhoneControllerID = dataRow.PhoneControllerID;
                if ((this.m_TPhoneControllerAddressRangeEnum != null))
                {
                    // The foreign key must be stamped on the children before they are added, or
                    // they would point at the client's old or zero controller ID.
                    this.m_TPhoneControllerAddressRangeEnum.SetForeignKey(dataRow.PhoneControllerID);
                    this.m_TPhoneControllerAddressRangeEnum.UpdateDataSet(ref dataSet);
                }
                return dataRow;
            }
            
            /// <summary>
            ///Deletes the DataRow from the DataSet.
            ///</summary>
            public virtual void Delete()
            {
                // The child ranges are deleted before the parent row, so no range is left pointing
                // at a deleted controller.
                DataSetAdmin.PhoneControllerRow dataRow = this.GetBoundDataRow();
                if ((this.m_TPhoneControllerAddressRangeEnum != null))
                {
                    // Deletes every current and deleted child entry; each of them must be bound to
                    // a cached row.
                    this.m_TPhoneControllerAddressRangeEnum.Delete();
                }
                dataRow.Delete();
            }
            
            /// <summary>
            ///Sets the foreign key value for the fields the use it.
            ///</summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
