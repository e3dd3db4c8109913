namespace RenviLix.Transport.Admin
{
    using System;
    using System.Data;
    using SWConfigDataSharedLib.Exceptions;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;

    /// <summary>
    ///Definition of the Enumeration of the Entity PhoneControllerAddressRange
    ///</summary>
    [DataContract()]
    public class TPhoneControllerAddressRangeEnum : TEnum
    {
        /// <summary>
        /// Sent as the current ranges of one controller. New ones are those whose m_DataRowId is
        /// Guid.Empty.
        /// </summary>
        [DataMember()]
        public TPhoneControllerAddressRangeEntry[] PhoneControllerAddressRangeEntries;

        /// <summary>
        /// Ranges the client has removed. The constructors always leave this empty.
        /// </summary>
        [DataMember()]
        public TPhoneControllerAddressRangeEntry[] PhoneControllerAddressRangeDeletedEntries;

        /// <summary>
        ///Default Constructor
        ///</summary>
        public TPhoneControllerAddressRangeEnum()
        {
        }
        
        /// <summary>
        ///Constructor based on all Entries in the Dataset
        ///</summary>
        public TPhoneControllerAddressRangeEnum(DataSetAdmin dataSet) : 
                this(dataSet, true)
        {
        }
        
        /// <summary>
        ///Constructor based on all Entries in the Dataset
        ///</summary>
        public TPhoneControllerAddressRangeEnum(DataSetAdmin dataSet, bool forUpdate)
        {
            int i = 0;
            
            // This constructor takes every range row in the DataSet, not just those of one
            // controller; TPhoneControllerEntry.Init uses the DataRow[] overload to get the child
            // rows.
            for (i = 0; (i < dataSet.PhoneControllerAddressRange.Rows.Count); i = (i + 1))
            {
                this.objectList.Add(new TPhoneControllerAddressRangeEntry(((DataSetAdmin.PhoneControllerAddressRangeRow)(dataSet.PhoneControllerAddressRange.Rows[i])), forUpdate));
            }
            this.PhoneControllerAddressRangeEntries = new TPhoneControllerAddressRangeEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerAddressRangeEntries[i] = ((TPhoneControllerAddressRangeEntry)(this.objectList[i]));
            }
            // An empty array rather than null, so the loops in UpdateDataSet and Delete can run
            // without a null check.
            this.PhoneControllerAddressRangeDeletedEntries = new TPhoneControllerAddressRangeEntry[0];
        }
        
        /// <summary>
        ///Constructor based on an array of DataRow
        ///</summary>
        public TPhoneControllerAddressRangeEnum(DataRow[] rows)
        {
            int i = 0;
            
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                // This overload always builds entries with forUpdate true.
                this.objectList.Add(new TPhoneControllerAddressRangeEntry(((DataSetAdmin.PhoneControllerAddressRangeRow)(rows[i]))));
            }
            this.PhoneControllerAddressRangeEntries = new TPhoneControllerAddressRangeEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerAddressRangeEntries[i] = ((TPhoneControllerAddressRangeEntry)(this.objectList[i]));
            }
            this.PhoneControllerAddressRangeDeletedEntries = new TPhoneControllerAddressRangeEntry[0];
        }
        
        /// <summary>
        ///Constructor based on an array of DataRow
        ///</summary>
        public TPhoneControllerAddressRangeEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new TPhoneControllerAddressRangeEntry(((DataSetAdmin.PhoneControllerAddressRangeRow)(rows[i])), forUpdate));
            }
            this.PhoneControllerAddressRangeEntries = new TPhoneControllerAddressRangeEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.PhoneControllerAddressRangeEntries[i] = ((TPhoneControllerAddressRangeEntry)(this.objectList[i]));
            }
            this.PhoneControllerAddressRangeDeletedEntries = new TPhoneControllerAddressRangeEntry[0];
        }
        
        /// <summary>
        ///Update the dataset with the contents of the enumeration
        ///</summary>
        public virtual void UpdateDataSet(ref DataSetAdmin ds)
        {
            // add or update rows
            int i = 0;
            // Adds and updates run before deletes, so an entry present in both arrays is written
            // and then removed.
            for (i = 0; (i < this.PhoneControllerAddressRangeEntries.Length); i = (i + 1))
            {
                // A new range is added with the m_PhoneControllerID it holds, so SetForeignKey
                // must run first when the parent is new too.
                if (this.PhoneControllerAddressRangeEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    this.PhoneControllerAddressRangeEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for the side effect of applying the entry's values to its cached row;
                    // the row itself is discarded.
                    this.PhoneControllerAddressRangeEntries[i].GetBoundDataRow();
                }
            }
            // delete rows
            for (i = 0; (i < this.PhoneControllerAddressRangeDeletedEntries.Length); i = (i + 1))
            {
                // Ranges that were never cached have no row in the DataSet and are skipped.
                if (!this.PhoneControllerAddressRangeDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    this.PhoneControllerAddressRangeDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        ///Delete the Entries from the DataSet cached in the DataRowStore
        ///</summary>
        public virtual void Delete()
        {
            int i = 0;
            // Both arrays are deleted, so every entry in them must hold a valid m_DataRowId.
            for (i = 0; (i < this.PhoneControllerAddressRangeEntries.Length); i = (i + 1))
            {
                this.PhoneControllerAddressRangeEntries[i].Delete();
            }
            for (i = 0; (i < this.PhoneControllerAddressRangeDeletedEntries.Length); i = (i + 1))
            {
                this.PhoneControllerAddressRangeDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        ///Set the Foreign Key for all the Entries
        ///</summary>
        public virtual void SetForeignKey(int valuePhoneControllerID)
        {
            // Only current entries get the new key; deleted entries keep their old controller ID,
            // because they are only removed.
            for (int i = 0; (i < this.PhoneControllerAddressRangeEntries.Length); i = (i + 1))
            {
                this.PhoneControllerAddressRangeEntries[i].SetForeignKey(valuePhoneControllerID);
            }
        }
        
        /// <summary>
        ///Definition of the Entry PhoneControllerAddressRange
        ///</summary>
        [DataContract()]
        public class TPhoneControllerAddressRangeEntry
        {
            /// <summary>
            /// Key into DataRowStore.Instance; Guid.Empty means the range has no cached row yet.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;

            [DataMember()] 
            public System.Int32 m_PhoneControllerAddressRangeID;

            /// <summary>
            /// The _Is_Null flags travel with the data, but none of the shown methods reads or sets
            /// them.
            /// </summary>
            [DataMember()] 
            public bool m_PhoneControllerAddressRangeID_Is_Null;

            [DataMember()] 
            public System.Int32 m_PhoneControllerID;

            [DataMember()] 
            public bool m_PhoneControllerID_Is_Null;

            [DataMember()]
            public System.String m_BeginAddress;

            [DataMember()] 
            public bool m_BeginAddress_Is_Null;

            [DataMember()]
            public System.String m_EndAddress;

            [DataMember()] 
            public bool m_EndAddress_Is_Null;

            [DataMember()]
            public System.String m_FallbackPhoneMgr;

            [DataMember()] 
            public bool m_FallbackPhoneMgr_Is_Null;

            /// <summary>
            /// m_Id is a column separate from m_PhoneControllerAddressRangeID; it is copied on
            /// create and compared on update like any other value.
            /// </summary>
            [DataMember()]
            public System.Int32 m_Id;

            [DataMember()] 
            public bool m_Id_Is_Null;

            [DataMember()]
            public System.String m_PhoneMgr;

            [DataMember()] 
            public bool m_PhoneMgr_Is_Null;
            
            /// <summary>
            ///Default Constructor
            ///</summary>
            public TPhoneControllerAddressRangeEntry()
            {
            }
            
            /// <summary>
            ///Constructor based on all fields of a DataRow from the Dataset PhoneControllerAddressRange
            ///</summary>
            public TPhoneControllerAddressRangeEntry(DataSetAdmin.PhoneControllerAddressRangeRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            ///Constructor based on all fields of a DataRow from the Dataset PhoneControllerAddressRange
            ///</summary>
            public TPhoneControllerAddressRangeEntry(DataSetAdmin.PhoneControllerAddressRangeRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            
            /// <summary>
            ///Init with all fields of a DataRow from the Dataset PhoneControllerAddressRange
            ///</summary>
            public virtual void Init(DataSetAdmin.PhoneControllerAddressRangeRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            ///Init with all fields of a DataRow from the Dataset PhoneControllerAddressRange
            ///</summary>
            public virtual void Init(DataSetAdmin.PhoneControllerAddressRangeRow dataRow, bool forUpdate)
            {
                    // With forUpdate the entry is bound to its row through DataRowStore; else unbound.
                    if (forUpdate)
                        this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                    else
                        this.m_DataRowId = System.Guid.Empty;
                    this.m_PhoneControllerAddressRangeID = dataRow.PhoneControllerAddressRangeID;
                    this.m_PhoneControllerID = dataRow.PhoneControllerID;
                    this.m_BeginAddress = dataRow.BeginAddress;
                    this.m_EndAddress = dataRow.EndAddress;
                    this.m_FallbackPhoneMgr = dataRow.FallbackPhoneMgr;
                    this.m_Id = dataRow.Id;
                    this.m_PhoneMgr = dataRow.PhoneMgr;
            }
            
            /// <summary>
            ///Create a new DataRow in the Table PhoneControllerAddressRange
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerAddressRangeRow CreateDataRow(DataSetAdmin.PhoneControllerAddressRangeDataTable dataTable)
            {
                DataSetAdmin.PhoneControllerAddressRangeRow newDataRow = dataTable.NewPhoneControllerAddressRangeRow();
                // PhoneControllerAddressRangeID is left to the table, while the parent key is
                // taken from the entry, so it has to be set correctly beforehand.
                newDataRow.PhoneControllerID = this.m_PhoneControllerID;
                newDataRow.BeginAddress = this.m_BeginAddress;
                newDataRow.EndAddress = this.m_EndAddress;
                newDataRow.FallbackPhoneMgr = this.m_FallbackPhoneMgr;
                newDataRow.Id = this.m_Id;
                newDataRow.PhoneMgr = this.m_PhoneMgr;
                return newDataRow;
            }
            
            /// <summary>
            ///Changes the values of the dataRow with those of this PhoneControllerAddressRangeEntry, override this method if you need to do custom processing when transporting to the server
            ///</summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.PhoneControllerAddressRangeRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            ///Changes the values of the dataRow with those of this PhoneControllerAddressRangeEntry, override this method if you need to do custom processing when transporting to the server
            ///</summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.PhoneControllerAddressRangeRow dataRow, bool SetNull)
            {
                // Evaluated before the try block, so a null dataRow throws NullReferenceException
                // here and skips the rollback.
                DataSetAdmin dataSet = ((DataSetAdmin)(dataRow.Table.DataSet));
                try
                {
                        // Each column is written only when it differs. For the string columns,
                        // Equals is called on the entry's value, so a null m_BeginAddress,
                        // m_EndAddress, m_FallbackPhoneMgr or m_PhoneMgr throws here, and the row
                        // is rolled back by the handler below.
                        if ((this.m_PhoneControllerID.Equals(dataRow.PhoneControllerID) == false))
                        {
                            dataRow.PhoneControllerID = this.m_PhoneControllerID;
                        }
                        if ((this.m_BeginAddress.Equals(dataRow.BeginAddress) == false))
                        {
                            dataRow.BeginAddress = this.m_BeginAddress;
                        }
                        if ((this.m_EndAddress.Equals(dataRow.EndAddress) == false))
                        {
                            dataRow.EndAddress = this.m_EndAddress;
                        }
                        if ((this.m_FallbackPhoneMgr.Equals(dataRow.FallbackPhoneMgr) == false))
                        {
                            dataRow.FallbackPhoneMgr = this.m_FallbackPhoneMgr;
                        }
                        if ((this.m_Id.Equals(dataRow.Id) == false))
                        {
                            dataRow.Id = this.m_Id;
                        }
                        if ((this.m_PhoneMgr.Equals(dataRow.PhoneMgr) == false))
                        {
                            dataRow.PhoneMgr = this.m_PhoneMgr;
                        }
                    }
                    catch (Exception)
                {
                    // In case of an error make sure that the dataRow is rejected anyway to avoid that
                    // it will keep dirty.
                    if ((dataRow != null))
                    {
                        // The row is returned to its last accepted values so that a partial update
                        // does not leave it dirty, and then the exception is rethrown.
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary>
            ///Get the bound DataRow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerAddressRangeRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary>
            ///Get the bound DataRow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerAddressRangeRow GetBoundDataRow(bool applyChanges)
            {
                
                // Assumes the key is present in DataRowStore; this lookup is not guarded the way
                // GetBoundDataSet is.
                DataSetAdmin.PhoneControllerAddressRangeRow dataRow = ((DataSetAdmin.PhoneControllerAddressRangeRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A detached row means the cached range was removed from its table, so the entry
                // counts as stale.
                if ((dataRow.RowState == DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TPhoneControllerAddressRangeEntry is no longer valid.", false);
                }        
                // Values are not written to a deleted row, because DataRow throws on writes to
                // deleted rows.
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
                    // Any lookup failure is mapped to the same concurrency error as a detached
                    // row.
                    throw new SDBConcurrencyException("TPhoneControllerAddressRangeEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            ///Get an unbound Datarow for the Dataset TypedEnum cache.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerAddressRangeRow GetUnboundDataRow()
            {
                // A throwaway DataSet is created, so the row is never attached to any table.
                DataSetAdmin typedDataSet = new DataSetAdmin();
                return this.CreateDataRow(typedDataSet.PhoneControllerAddressRange);
            }
            
            /// <summary>
            ///Add a DataRow to the DataSet based on the values in this TPhoneControllerAddressRangeEntry.
            ///</summary>
            public virtual DataSetAdmin.PhoneControllerAddressRangeRow AddToDataSet(ref DataSetAdmin dataSet)
            {
                DataSetAdmin.PhoneControllerAddressRangeRow dataRow = this.CreateDataRow(dataSet.PhoneControllerAddressRange);
                // Unlike the controller's AddToDataSet, m_PhoneControllerAddressRangeID is not
                // updated from the row the table creates.
                dataSet.PhoneControllerAddressRange.AddPhoneControllerAddressRangeRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            ///Deletes the DataRow from the DataSet.
            ///</summary>
            public virtual void Delete()
            {
                // Binding first means a stale or detached range throws SDBConcurrencyException
                // instead of being silently skipped.
                DataSetAdmin.PhoneControllerAddressRangeRow dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }
            
            /// <summary>
            ///Sets the foreign key value for the fields the use it.
            ///</summary>
            public virtual void SetForeignKey(int valuePhoneControllerID)
            {
                // Only the transport field is changed; a bound row picks up the new key the next
                // time ExecuteChanges runs.
                this.m_PhoneControllerID = valuePhoneControllerID;
            }
        }
    }
}
