/*
 * Carries the ReportList rows of a DataSetReportLicensing, each with its child ReportDoc rows, as
 * data-contract objects and writes them back into a data set. TReportListEnum builds one
 * TReportListEntry per row. With forUpdate, each entry is registered in DataRowStore and keeps the
 * returned Guid; without it, the Guid stays empty. On the way back, UpdateDataSet adds entries
 * with an empty Guid as new rows, pushes field values into the bound row for the others, and
 * deletes bound entries listed as deleted. Each entry forwards the same steps to its nested
 * TReportDocEnum, so a parent row is added or changed before its ReportDoc rows, and the child
 * rows are deleted before the parent.
 */
namespace RenviLix.Transport.Reporting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    
    
    /// <summary>
    /// Serialization class for type ReportListDataTable.
    /// </summary>
    [DataContractAttribute()]
    public class TReportListEnum : RenviLix.Transport.TEnum
    {
        /// <summary>
        /// Serialized entries of type ReportListDataTable.
        /// </summary>
        [DataMemberAttribute()]
        public RenviLix.Transport.Reporting.TReportListEnum.TReportListEntry[] ReportListEntries;

        /// <summary>
        /// Entries whose rows are to be removed by UpdateDataSet; every constructor shown leaves
        /// this as an empty array.
        /// </summary>
        [DataMemberAttribute()]
        public RenviLix.Transport.Reporting.TReportListEnum.TReportListEntry[] ReportListDeletedEntries;

        /// <summary>
        /// Leaves both entry arrays null, while UpdateDataSet, Delete and SetForeignKey read their
        /// Length, so they must be assigned before any of these is called.
        /// </summary>
        public TReportListEnum()
        {
        }
        
        /// <summary>
        /// Binds every entry, exactly like calling the two-argument constructor with forUpdate set
        /// to true.
        /// </summary>
        public TReportListEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet) : 
                this(dataSet, true)
        {
        }
        
        public TReportListEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet, bool forUpdate)
        {
            int i = 0;
            // Each row goes through the inherited objectList first and is then copied into the
            // serialized array; an empty table gives a zero-length ReportListEntries array, not
            // null.
            for (i = 0; (i < dataSet.ReportList.Rows.Count); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportListEnum.TReportListEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow)(dataSet.ReportList.Rows[i])), forUpdate));
            }
            // The array, not objectList, is the data member, so only what is copied here crosses
            // the serialization boundary.
            this.ReportListEntries = new TReportListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportListEntries[i] = ((TReportListEntry)(this.objectList[i]));
            }
            // An empty array rather than null lets UpdateDataSet and Delete loop over it without a
            // null check.
            this.ReportListDeletedEntries = new TReportListEntry[0];
        }
        
        /// <summary>
        /// Uses the one-argument entry constructor, which binds each row, so this matches the
        /// overload below with forUpdate true; every element must be a ReportListRow or the cast
        /// throws InvalidCastException.
        /// </summary>
        public TReportListEnum(System.Data.DataRow[] rows)
        {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportListEnum.TReportListEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow)(rows[i]))));
            }
            this.ReportListEntries = new TReportListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportListEntries[i] = ((TReportListEntry)(this.objectList[i]));
            }
            this.ReportListDeletedEntries = new TReportListEntry[0];
        }
        
        /// <summary>
        /// Same as the overload above, except that forUpdate decides whether each entry and its
        /// ReportDoc children are bound.
        /// </summary>
        public TReportListEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1))
            {
                this.objectList.Add(new RenviLix.Transport.Reporting.TReportListEnum.TReportListEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow)(rows[i])), forUpdate));
            }
            this.ReportListEntries = new TReportListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1))
            {
                this.ReportListEntries[i] = ((TReportListEntry)(this.objectList[i]));
            }
            this.ReportListDeletedEntries = new TReportListEntry[0];
        }
        
        /// <summary>
        /// Updates the DataSet with the values of the serialized entries.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing ds)
        {
            // Example: entries A with Guid.Empty and B bound to g1, deleted entries C with
            // Guid.Empty and D bound to g2. A is added as a new row, B's row receives B's values,
            // C is skipped and D's row is deleted.
            int i = 0;
            for (i = 0; (i < this.ReportListEntries.Length); i = (i + 1))
            {
                if (this.ReportListEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // AddToDataSet also adds the entry's ReportDoc children after the parent row
                    // exists.
                    this.ReportListEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The return value is discarded; the call is made for its side effect, since
                    // GetBoundDataRow(true) runs ExecuteChanges on the bound row unless that row
                    // is already Deleted.
                    this.ReportListEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; (i < this.ReportListDeletedEntries.Length); i = (i + 1))
            {
                // An unbound deleted entry has no row in any data set, so there is nothing to
                // remove.
                if ((this.ReportListDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false))
                {
                    this.ReportListDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Deletes the DataSet entries that are bound to this class.
        /// </summary>
        public virtual void Delete()
        {
            // Unlike UpdateDataSet, there is no Guid.Empty check here, so every entry in both
            // arrays is expected to be bound.
            int i = 0;
            for (i = 0; (i < this.ReportListEntries.Length); i = (i + 1))
            {
                // Each entry deletes its ReportDoc children before its own row.
                this.ReportListEntries[i].Delete();
            }
            for (i = 0; (i < this.ReportListDeletedEntries.Length); i = (i + 1))
            {
                this.ReportListDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// Updates the foreign key values for all DataRows in the serialized object.
        /// </summary>
        public virtual void SetForeignKey()
        {
            // TReportListEntry.SetForeignKey has an empty body, so this loop leaves every entry
            // unchanged.
            for (int i = 0; (i < this.ReportListEntries.Length); i = (i + 1))
            {
                this.ReportListEntries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        /// Serialization class for DataSetReportLicensing.ReportListDataTable.
        /// </summary>
        [DataContractAttribute()]
        public class TReportListEntry
        {
            /// <summary>
            /// Key returned by DataRowStore.Instance.Add for the source row; Guid.Empty marks an
            /// entry that UpdateDataSet treats as new.
            /// </summary>
            [DataMemberAttribute()]
            public System.Guid m_DataRowId;

            /// <summary>
            /// Child ReportDoc entries of this report; every use below checks it for null first, so
            /// an entry without children is allowed.
            /// </summary>
            [DataMemberAttribute()]
            public RenviLix.Transport.Reporting.TReportDocEnum m_TReportDocEnum;
            
            [DataMemberAttribute()]
            public System.Guid m_ReportID;
            
            [DataMemberAttribute()]
            public bool m_ReportID_Is_Null;
            
            [DataMemberAttribute()]
            public short m_Status;
            
            [DataMemberAttribute()]
            public bool m_Status_Is_Null;
            
            [DataMemberAttribute()]
            public short m_ReportType;
            
            [DataMemberAttribute()]
            public bool m_ReportType_Is_Null;
            
            [DataMemberAttribute()]
            public System.DateTime m_PeriodBegin;
            
            [DataMemberAttribute()]
            public bool m_PeriodBegin_Is_Null;

            [DataMemberAttribute()]
            public System.DateTime m_PeriodEnd;

            [DataMemberAttribute()]
            public bool m_PeriodEnd_Is_Null;

            [DataMemberAttribute()]
            public System.DateTime m_GenerationDate;

            [DataMemberAttribute()]
            public bool m_GenerationDate_Is_Null;

            /// <summary>
            /// Only meaningful when m_ReversalDate_Is_Null is false; otherwise it keeps
            /// default(DateTime).
            /// </summary>
            [DataMemberAttribute()]
            public System.DateTime m_ReversalDate;
            
            [DataMemberAttribute()]
            public bool m_ReversalDate_Is_Null;

            [DataMemberAttribute()]
            public string m_Signature;
            
            [DataMemberAttribute()]
            public bool m_Signature_Is_Null;

            [DataMemberAttribute()]
            public string m_Name;
            
            [DataMemberAttribute()]
            public bool m_Name_Is_Null;

            [DataMemberAttribute()]
            public string m_EMail;
            
            [DataMemberAttribute()]
            public bool m_EMail_Is_Null;

            [DataMemberAttribute()]
            public string m_CompanyName;
            
            [DataMemberAttribute()]
            public bool m_CompanyName_Is_Null;

            public TReportListEntry()
            {
            }

            public TReportListEntry(LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow)
            {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            /// Passing forUpdate false makes a detached snapshot: both this entry and its ReportDoc
            /// children get Guid.Empty, so UpdateDataSet later adds all of them as new rows.
            /// </summary>
            public TReportListEntry(LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate the entry is bound to its row, and the flag is passed on to the child
            /// enum. The *_Is_Null flags are read back
            /// only for ReversalDate. Other nullable columns would throw in their typed accessors.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = System.Guid.Empty;
                this.m_ReportID = dataRow.ReportID;
                this.m_Status = dataRow.Status;
                this.m_ReportType = dataRow.ReportType;
                this.m_PeriodBegin = dataRow.PeriodBegin;
                this.m_PeriodEnd = dataRow.PeriodEnd;
                this.m_GenerationDate = dataRow.GenerationDate;
                this.m_ReversalDate_Is_Null = dataRow.IsReversalDateNull();
                if ((dataRow.IsReversalDateNull() == false))
                {
                    this.m_ReversalDate = dataRow.ReversalDate;
                }
                this.m_Signature = dataRow.Signature;
                this.m_Name = dataRow.Name;
                this.m_EMail = dataRow.EMail;
                this.m_CompanyName = dataRow.CompanyName;
                System.Data.DataRow[] _ReportDocRows;
                System.Data.DataRow[] tmpResult;
                // The child rows are found through the data set relation of the source row and are
                // bound, or not, with the same forUpdate flag as the parent.
                tmpResult = dataRow.GetReportDocRows();

                _ReportDocRows = tmpResult;
                this.m_TReportDocEnum = new RenviLix.Transport.Reporting.TReportDocEnum(_ReportDocRows, forUpdate);
            }
            
            /// <summary>
            /// Builds a row from the table's schema without adding it; the caller decides whether
            /// to add it, as AddToDataSet does, so the returned row is still Detached. ReversalDate
            /// is the only column that may be set to DBNull here.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow CreateDataRow(LanvaNex.Datamanager.DataSetReportLicensing.ReportListDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow = dataTable.NewReportListRow();
                dataRow.ReportID = this.m_ReportID;
                dataRow.Status = this.m_Status;
                dataRow.ReportType = this.m_ReportType;
                dataRow.PeriodBegin = this.m_PeriodBegin;
                dataRow.PeriodEnd = this.m_PeriodEnd;
                dataRow.GenerationDate = this.m_GenerationDate;
                if (this.m_ReversalDate_Is_Null)
                {
                    dataRow.SetReversalDateNull();
                }
                else
                {
                    dataRow.ReversalDate = this.m_ReversalDate;
                }
                dataRow.Signature = this.m_Signature;
                dataRow.Name = this.m_Name;
                dataRow.EMail = this.m_EMail;
                dataRow.CompanyName = this.m_CompanyName;
                return dataRow;
            }
            
            /// <summary>
            /// Sets all values of the object in the DataRow.
            /// </summary>
            /// <param name="dataRow">
            /// If the reference to the DataRow is alive, non-keyfield values are also updated, 
            /// otherwise only key fields are updated.
            /// </param>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow)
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
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow, bool SetNull)
            {
                // Fetched before the try so the nested ReportDoc update at the end works on the
                // same data set as this row.
                LanvaNex.Datamanager.DataSetReportLicensing dataSet = ((LanvaNex.Datamanager.DataSetReportLicensing)(dataRow.Table.DataSet));
                try
                {
                    // Each column is assigned only when the stored value differs, so columns with
                    // equal values are left untouched.
                    if ((this.m_ReportID.Equals(dataRow.ReportID) == false))
                    {
                        dataRow.ReportID = this.m_ReportID;
                    }
                    if ((this.m_Status.Equals(dataRow.Status) == false))
                    {
                        dataRow.Status = this.m_Status;
                    }
                    if ((this.m_ReportType.Equals(dataRow.ReportType) == false))
                    {
                        dataRow.ReportType = this.m_ReportType;
                    }
                    if ((this.m_PeriodBegin.Equals(dataRow.PeriodBegin) == false))
                    {
                        dataRow.PeriodBegin = this.m_PeriodBegin;
                    }
                    if ((this.m_PeriodEnd.Equals(dataRow.PeriodEnd) == false))
                    {
                        dataRow.PeriodEnd = this.m_PeriodEnd;
                    }
                    if ((this.m_GenerationDate.Equals(dataRow.GenerationDate) == false))
                    {
                        dataRow.GenerationDate = this.m_GenerationDate;
                    }
                    // Example: the entry flag is true and the row holds a date. With SetNull true
                    // the row's date becomes DBNull; with SetNull false the row keeps its date. If
                    // the entry flag is false and the row is null, the entry's date is written.
                    if ((this.m_ReversalDate_Is_Null == false))
                    {
                        if (((dataRow.IsReversalDateNull() == true) 
                                    || (this.m_ReversalDate.Equals(dataRow.ReversalDate) == false)))
                        {
                            dataRow.ReversalDate = this.m_ReversalDate;
                        }
                    }
                    else
                    {
                        if ((dataRow.IsReversalDateNull() == false))
                        {
                            if (SetNull)
                            {
                                dataRow.SetReversalDateNull();
                            }
                        }
                    }
                    if ((this.m_Signature.Equals(dataRow.Signature) == false))
                    {
                        dataRow.Signature = this.m_Signature;
                    }
                    if ((this.m_Name.Equals(dataRow.Name) == false))
                    {
                        dataRow.Name = this.m_Name;
                    }
                    if ((this.m_EMail.Equals(dataRow.EMail) == false))
                    {
                        dataRow.EMail = this.m_EMail;
                    }
                    if ((this.m_CompanyName.Equals(dataRow.CompanyName) == false))
                    {
                        dataRow.CompanyName = this.m_CompanyName;
                    }
                    // Child rows are updated after all parent columns are set, so added children
                    // are written while the parent row already carries its current values.
                    if ((this.m_TReportDocEnum != null))
                    {
                        this.m_TReportDocEnum.UpdateDataSet(ref dataSet);
                    }
                }
                catch (System.Exception )
                {
                    if ((dataRow != null))
                    {
                        // RejectChanges restores only this ReportList row to its last accepted
                        // values; rows already changed by the nested UpdateDataSet are not rolled
                        // back by it.
                        dataRow.RejectChanges();
                    }
                    // The original exception is rethrown after the rollback, so callers still see
                    // the failure.
                    throw;
                }
            }
            
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow GetBoundDataRow()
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
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow GetBoundDataRow(bool applyChanges)
            {
                // The entry must be bound: m_DataRowId is the key from DataRowStore.Instance.Add
                // in Init.
                LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow dataRow = ((LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A Detached row no longer belongs to a table, so the entry's link is reported as
                // a concurrency conflict rather than updating a dead row.
                if ((dataRow.RowState == System.Data.DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TReportListEntry is no longer valid.", false);
                }
                // A Deleted row is returned as it is, because writing column values to a deleted
                // DataRow throws.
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
                    // Any failure in the lookup or the cast, including a row that has left its
                    // table, surfaces as the same SDBConcurrencyException.
                    return ((LanvaNex.Datamanager.DataSetReportLicensing)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception )
                {
                    throw new SDBConcurrencyException("TReportListEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            /// Gets the unbound DataRow.
            /// </summary>
            /// <returns>Returns an unbound DataRow.</returns>
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow GetUnboundDataRow()
            {
                // A new empty data set is created on each call, so the returned row belongs to a
                // fresh table and is not added to it.
                LanvaNex.Datamanager.DataSetReportLicensing dataSet = new LanvaNex.Datamanager.DataSetReportLicensing();
                return this.CreateDataRow(dataSet.ReportList);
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
            public virtual LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow AddToDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing dataSet)
            {
                LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow Result = this.CreateDataRow(dataSet.ReportList);
                // Adding the row is what attaches it to the caller's data set; before this the row
                // from CreateDataRow is Detached.
                dataSet.ReportList.AddReportListRow(Result);
                // The key is read back from the added row so that the children below receive the
                // same ReportID the parent row holds in the table.
                this.m_ReportID = Result.ReportID;
                if ((this.m_TReportDocEnum != null))
                {
                    // Must run before UpdateDataSet: unbound children are added by CreateDataRow
                    // with their stored ReportID, so setting it afterwards would not reach the new
                    // rows.
                    this.m_TReportDocEnum.SetForeignKey(Result.ReportID);
                    this.m_TReportDocEnum.UpdateDataSet(ref dataSet);
                }
                return Result;
            }
            
            /// <summary>
            /// Deletes the DataSet entry bound to this object.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow() applies the entry's values first, including the nested
                // ReportDoc update, and throws if the row is Detached.
                LanvaNex.Datamanager.DataSetReportLicensing.ReportListRow row = this.GetBoundDataRow();
                if ((this.m_TReportDocEnum != null))
                {
                    // Children go before the parent row; a child enum that is not bound throws
                    // here before the parent is touched.
                    this.m_TReportDocEnum.Delete();
                }
                // Deleting marks an existing row as Deleted; it is removed from the table when the
                // change is accepted.
                row.Delete();
            }
            
            /// <summary>
            /// Updates the foreign key value for the DataRow.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
