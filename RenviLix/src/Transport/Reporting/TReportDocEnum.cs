namespace RenviLix.Transport.Reporting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    
    
    /// <summary>
    /// Serialization class for type ReportDocDataTable.
    /// </summary>
    [DataContractAttribute()]
    public class TReportDocEnum : RenviLix.Transport.TEnum
    {
        /// <summary>
        /// Serialized entries of type ReportDocDataTable.
        /// </summary>
        [DataMemberAttribute()]
        public RenviLix.Transport.Reporting.TReportDocEnum.TReportDocEntry[] ReportDocEntries;

        /// <summary>
        /// Rows listed here are deleted by UpdateDataSet, but only when their m_DataRowId is not
        /// Guid.Empty. The constructors always set it to an empty array, never null, so the loops
        /// in UpdateDataSet and Delete can run on a freshly built object.
        /// </summary>
        [DataMemberAttribute()]
        public RenviLix.Transport.Reporting.TReportDocEnum.TReportDocEntry[] ReportDocDeletedEntries;

        /// <summary>
        /// This parameterless constructor leaves both arrays null. A caller that fills the object
        /// by hand must assign them before calling UpdateDataSet, Delete or SetForeignKey.
        /// </summary>
        public TReportDocEnum()
        {
        }
        
        public TReportDocEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet) : 
                this(dataSet, true)
        {
        }
        
        /// <summary>
        /// This reads every row of dataSet.ReportDoc, whatever its report. Entries keep the table's
        /// order, with objectList used as the buffer. An empty table gives two empty arrays.
        /// </summary>
        public TReportDocEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet, bool forUpdate)
        {
            int i = 0;
            for (i = 0; (i < dataSet.ReportDoc.Rows.Count); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportDocEnum.TReportDocEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow)(dataSet.ReportDoc.Rows[i])), forUpdate));
            }
            this.ReportDocEntries = new TReportDocEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportDocEntries[i] = ((TReportDocEntry)(this.objectList[i]));
            }
            this.ReportDocDeletedEntries = new TReportDocEntry[0];
        }
        
        /// <summary>
        /// Each row must be a ReportDocRow, or the cast throws InvalidCastException. Entries are
        /// built as with forUpdate set to true.
        /// </summary>
        public TReportDocEnum(System.Data.DataRow[] rows)
        {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportDocEnum.TReportDocEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow)(rows[i]))));
            }
            this.ReportDocEntries = new TReportDocEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportDocEntries[i] = ((TReportDocEntry)(this.objectList[i]));
            }
            this.ReportDocDeletedEntries = new TReportDocEntry[0];
        }
        
        /// <summary>
        /// The parent TReportListEntry uses this overload, passing the child rows of one report.
        /// </summary>
        public TReportDocEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportDocEnum.TReportDocEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow)(rows[i])), forUpdate));
            }
            this.ReportDocEntries = new TReportDocEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportDocEntries[i] = ((TReportDocEntry)(this.objectList[i]));
            }
            this.ReportDocDeletedEntries = new TReportDocEntry[0];
        }
        
        /// <summary>
        /// Updates the DataSet with the values of the serialized entries.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing ds)
        {
            int i = 0;
            // An entry whose m_DataRowId is Guid.Empty is new, so its row is appended to ds. Any
            // other entry is looked up in DataRowStore, and GetBoundDataRow copies its values onto
            // that stored row.
            for (i = 0; (i < this.ReportDocEntries.Length); i = (i + 1))
            {
                if (this.ReportDocEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    this.ReportDocEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The returned row is not used. The call is made only for its side effect of
                    // applying the changes, and it throws SDBConcurrencyException when the stored
                    // row has become detached.
                    this.ReportDocEntries[i].GetBoundDataRow();
                }
            }
            // Deletions run after the adds and updates. An entry with Guid.Empty was never bound
            // to a stored row, so it is skipped instead of being looked up.
            for (i = 0; (i < this.ReportDocDeletedEntries.Length); i = (i + 1))
            {
                if ((this.ReportDocDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false))
                {
                    this.ReportDocDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Deletes the DataSet entries that are bound to this class.
        /// </summary>
        public virtual void Delete()
        {
            // Unlike UpdateDataSet, this loop does not check for Guid.Empty, so every entry must
            // be bound. Each Delete first applies the pending values through GetBoundDataRow and
            // then deletes the row.
            int i = 0;
            for (i = 0; (i < this.ReportDocEntries.Length); i = (i + 1))
            {
                this.ReportDocEntries[i].Delete();
            }
            for (i = 0; (i < this.ReportDocDeletedEntries.Length); i = (i + 1))
            {
                this.ReportDocDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// Updates the foreign key values for all DataRows in the serialized object.
        /// </summary>
        public virtual void SetForeignKey(System.Guid valueReportID)
        {
            // This changes only the entries' m_ReportID. The rows pick up the new key later,
            // through CreateDataRow or ExecuteChanges.
            for (int i = 0; (i < this.ReportDocEntries.Length); i = (i + 1))
            {
                this.ReportDocEntries[i].SetForeignKey(valueReportID);
            }
        }
        
        /// <summary>
        /// Serialization class for DataSetReportLicensing.ReportDocDataTable.
        /// </summary>
        [DataContractAttribute()]
        public class TReportDocEntry
        {
            /// <summary>
            /// Key into DataRowStore.Instance. Guid.Empty marks an entry with no stored row, and
            /// Init always sets it to that value.
            /// </summary>
            [DataMemberAttribute()]
            public System.Guid m_DataRowId;

            [DataMemberAttribute()]
            public System.Guid m_ReportDocID;
            
            /// <summary>
            /// The *_Is_Null flags are read back only for SendDateFirst and SendDateLast. The other
            /// flags are never set or read here.
            /// </summary>
            [DataMemberAttribute()]
            public bool m_ReportDocID_Is_Null;
            
            [DataMemberAttribute()]
            public System.Guid m_ReportID;
            
            [DataMemberAttribute()]
            public bool m_ReportID_Is_Null;
            
            [DataMemberAttribute()]
            public short m_Status;
            
            [DataMemberAttribute()]
            public bool m_Status_Is_Null;
            
            [DataMemberAttribute()]
            public System.DateTime m_SendDateFirst;
            
            [DataMemberAttribute()]
            public bool m_SendDateFirst_Is_Null;
            
            [DataMemberAttribute()]
            public System.DateTime m_SendDateLast;
            
            [DataMemberAttribute()]
            public bool m_SendDateLast_Is_Null;
            
            [DataMemberAttribute()]
            public short m_Recipient;
            
            [DataMemberAttribute()]
            public bool m_Recipient_Is_Null;
            
            [DataMemberAttribute()]
            public string m_MailRecipient;
            
            [DataMemberAttribute()]
            public bool m_MailRecipient_Is_Null;

            public TReportDocEntry()
            {
            }

            public TReportDocEntry(LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            public TReportDocEntry(LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate the entry is bound to its row in DataRowStore. Columns with no null
            /// check are read directly, so a DBNull in them makes the typed accessor throw. The two
            /// send dates are copied only when they are not null, and otherwise keep
            /// default(DateTime) with the flag set to true.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = System.Guid.Empty;
                this.m_ReportDocID = dataRow.ReportDocID;
                this.m_ReportID = dataRow.ReportID;
                this.m_Status = dataRow.Status;
                this.m_SendDateFirst_Is_Null = dataRow.IsSendDateFirstNull();
                if ((dataRow.IsSendDateFirstNull() == false))
                {
                    this.m_SendDateFirst = dataRow.SendDateFirst;
                }
                this.m_SendDateLast_Is_Null = dataRow.IsSendDateLastNull();
                if ((dataRow.IsSendDateLastNull() == false))
                {
                    this.m_SendDateLast = dataRow.SendDateLast;
                }
                this.m_Recipient = dataRow.Recipient;
                this.m_MailRecipient = dataRow.MailRecipient;
            }
            
            /// <summary>
            /// The new row is detached and belongs to dataTable. The caller must add it, as
            /// AddToDataSet does, before it is part of the dataset.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow CreateDataRow(LanvaNex.Datamanager.DataSetReportLicensing.ReportDocDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow = dataTable.NewReportDocRow();
                dataRow.ReportDocID = this.m_ReportDocID;
                dataRow.ReportID = this.m_ReportID;
                dataRow.Status = this.m_Status;
                if (this.m_SendDateFirst_Is_Null)
                {
                    dataRow.SetSendDateFirstNull();
                }
                else
                {
                    dataRow.SendDateFirst = this.m_SendDateFirst;
                }
                if (this.m_SendDateLast_Is_Null)
                {
                    dataRow.SetSendDateLastNull();
                }
                else
                {
                    dataRow.SendDateLast = this.m_SendDateLast;
                }
                dataRow.Recipient = this.m_Recipient;
                // A null m_MailRecipient reaches the typed setter unchanged.
                dataRow.MailRecipient = this.m_MailRecipient;
                return dataRow;
            }
            
            /// <summary>
            /// Sets all values of the object in the DataRow.
            /// </summary>
            /// <param name="dataRow">
            /// If the reference to the DataRow is alive, non-keyfield values are also updated, 
            /// otherwise only key fields are updated.
            /// </param>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary>
            /// The internal method ExecuteChanges does the actual work of updating the DataRow.
            /// The ExecuteChanges calls this function with SetNull=true.
            /// </summary>
            /// <param name="dataRow">
            /// If the reference to the DataRow is alive, non-keyfield values are also updated, 
            /// otherwise only key fields are updated.
            /// </param>
            /// <param name="SetNull">
            /// If true null value is transferred in the empty columns 
            /// otherwise empty columns remain unchanged.
            /// </param>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow, bool SetNull)
            {
                // This value is not used in this entry type.
                LanvaNex.Datamanager.DataSetReportLicensing dataSet = ((LanvaNex.Datamanager.DataSetReportLicensing)(dataRow.Table.DataSet));
                try
                {
                    // Each column is written only when it differs from the row. This keeps
                    // unchanged columns from being touched.
                    if ((this.m_ReportDocID.Equals(dataRow.ReportDocID) == false))
                    {
                        dataRow.ReportDocID = this.m_ReportDocID;
                    }
                    if ((this.m_ReportID.Equals(dataRow.ReportID) == false))
                    {
                        dataRow.ReportID = this.m_ReportID;
                    }
                    if ((this.m_Status.Equals(dataRow.Status) == false))
                    {
                        dataRow.Status = this.m_Status;
                    }
                    // When the entry is not null, the value is written if the row is null or holds
                    // a different value. A null entry clears the row only when SetNull is true, so
                    // passing false keeps the existing value.
                    if ((this.m_SendDateFirst_Is_Null == false))
                    {
                        if (((dataRow.IsSendDateFirstNull() == true) 
                                    || (this.m_SendDateFirst.Equals(dataRow.SendDateFirst) == false)))
                        {
                            dataRow.SendDateFirst = this.m_SendDateFirst;
                        }
                    }
                    else
                    {
                        if ((dataRow.IsSendDateFirstNull() == false))
                        {
                            if (SetNull)
                            {
                                dataRow.SetSendDateFirstNull();
                            }
                        }
                    }
                    if ((this.m_SendDateLast_Is_Null == false))
                    {
                        if (((dataRow.IsSendDateLastNull() == true) 
                                    || (this.m_SendDateLast.Equals(dataRow.SendDateLast) == false)))
                        {
                            dataRow.SendDateLast = this.m_SendDateLast;
                        }
                    }
                    else
                    {
                        if ((dataRow.IsSendDateLastNull() == false))
                        {
                            if (SetNull)
                            {
                                dataRow.SetSendDateLastNull();
                            }
                        }
                    }
                    if ((this.m_Recipient.Equals(dataRow.Recipient) == false))
                    {
                        dataRow.Recipient = this.m_Recipient;
                    }
                    // m_MailRecipient.Equals is an instance call, so a null m_MailRecipient throws
                    // NullReferenceException here.
                    if ((this.m_MailRecipient.Equals(dataRow.MailRecipient) == false))
                    {
                        dataRow.MailRecipient = this.m_MailRecipient;
                    }
                }
                catch (System.Exception )
                {
                    // On any failure, RejectChanges reverts every pending edit on the row,
                    // including ones made before this call, and then the original exception is
                    // rethrown.
                    if ((dataRow != null))
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary>
            /// Gets the bound DataRow. If there is a bound DataRow its values are updated 
            /// otherwise an Exception is generated.
            /// </summary>
            /// <param name="applyChanges">
            /// If true, all object values are transferred to the bound DataRow, otherwise it will not.
            /// </param>
            /// <returns>
            /// Returns the bound DataRow
            /// </returns>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow GetBoundDataRow(bool applyChanges)
            {
                // DataRowStore's indexer is given m_DataRowId. A row that has been removed from
                // its table, and so is Detached, counts as an invalid entry.
                LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow dataRow = ((LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == System.Data.DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TReportDocEntry is no longer valid.", false);
                }
                // Changes are not written to a row that is already Deleted, because reading or
                // writing its fields would throw.
                if (((applyChanges == true) 
                            && (dataRow.RowState != System.Data.DataRowState.Deleted)))
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            /// Gets the DataSet of the bound DataRow.
            /// </summary>
            /// <returns>
            /// Method returns the bound DataSet.
            /// </returns>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing GetBoundDataSet()
            {
                try
                {
                    // Every failure here, including a missing store entry or a row with no table,
                    // is reported as SDBConcurrencyException.
                    return ((LanvaNex.Datamanager.DataSetReportLicensing)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception )
                {
                    throw new SDBConcurrencyException("TReportDocEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            /// Gets the unbound DataRow.
            /// </summary>
            /// <returns>Returns an unbound DataRow.</returns>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow GetUnboundDataRow()
            {
                // Each call builds a new, empty DataSetReportLicensing. The returned row is never
                // added to that dataset.
                LanvaNex.Datamanager.DataSetReportLicensing dataSet = new LanvaNex.Datamanager.DataSetReportLicensing();
                return this.CreateDataRow(dataSet.ReportDoc);
            }
            
            /// <summary>
            /// Adds the unbound DataRow to the DataSet and returns the bound DataRow.
            /// </summary>
            /// <param name="dataSet">
            /// DataSet in which the DataRow is to be added.
            /// </param>
            /// <returns>
            /// Method returns the added DataRow.
            /// </returns>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow AddToDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing dataSet)
            {
                LanvaNex.Datamanager.DataSetReportLicensing.ReportDocRow Result = this.CreateDataRow(dataSet.ReportDoc);
                // AddReportDocRow adds the row to the table, and it can throw when a constraint is
                // violated, for example when ReportDocID is a duplicate.
                dataSet.ReportDoc.AddReportDocRow(Result);
                return Result;
            }
            
            /// <summary>
            /// Deletes the DataSet entry bound to this object.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow(true) runs first, so the entry's values are written to the row
                // just before it is deleted.
                this.GetBoundDataRow().Delete();
            }
            
            /// <summary>
            /// Updates the foreign key value for the DataRow.
            /// </summary>
            public virtual void SetForeignKey(System.Guid valueReportID)
            {
                this.m_ReportID = valueReportID;
            }
        }
    }
}
