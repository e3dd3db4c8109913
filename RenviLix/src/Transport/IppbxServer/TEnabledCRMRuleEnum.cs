/*
 * Carries the EnabledCRMRules rows of a DataSetUserView across a WCF data contract and writes
 * edits back into them. Each constructor wraps each row in a TEnabledCRMRuleEntry. The entry
 * copies the row's values and, when bound, keeps the Guid returned by DataRowStore.Instance.Add,
 * which later leads back to that same row. UpdateDataSet then inserts unbound entries as new rows
 * and pushes bound entries' values into their rows through GetBoundDataRow and ExecuteChanges. It
 * also deletes the rows of bound entries listed in EnabledCRMRulesDeletedEntries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ServiceModel;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{

    /// <summary>
    /// Summary description for EnabledCRMRuleEntry.
    /// </summary>
    [DataContract]
    public class TEnabledCRMRuleEnum : TEnum
    {

        // Properties
        [DataMember]
        public TEnabledCRMRuleEntry[] EnabledCRMRulesEntries;
        /// <summary>
        /// Entries whose rows are to be removed. Every constructor leaves this empty, so it is
        /// filled from outside before UpdateDataSet, which deletes only the bound entries among
        /// them.
        /// </summary>
        [DataMember]
        public TEnabledCRMRuleEntry[] EnabledCRMRulesDeletedEntries;

        // methods
        public TEnabledCRMRuleEnum()
        {
            // constructor
        }

        /// ****************************************************************
        public TEnabledCRMRuleEnum(DataSetUserView dataSet): this(dataSet, true) 
        {
            // default constructor
        }

        /// ****************************************************************
        public TEnabledCRMRuleEnum(DataSetUserView dataSet, bool forUpdate) : base()
        {
            // constructor
            for (int i = 0; i < dataSet.EnabledCRMRules.Rows.Count; i++)
            {
                // Rows are wrapped in table order and are not filtered by RowState, so the table
                // must hold no Deleted rows here, because reading a deleted row's values throws.
                objectList.Add(new TEnabledCRMRuleEntry((DataSetUserView.EnabledCRMRulesRow)dataSet.EnabledCRMRules.Rows[i], forUpdate));
            }
            // objectList, inherited from TEnum, collects the entries first. They are then copied
            // index for index into a typed array of the same length, which is the serialized
            // member; 4 rows give an array of 4 entries.
            EnabledCRMRulesEntries = new TEnabledCRMRuleEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                EnabledCRMRulesEntries[i] = (TEnabledCRMRuleEntry)objectList[i];
            }
            // A freshly built enum has no pending deletions.
            EnabledCRMRulesDeletedEntries = new TEnabledCRMRuleEntry[0];
        }

        /// ****************************************************************
        /// <summary>
        /// Creates a EnabledCRMRuleEntry instance for each DataRow in the
        /// rows array.
        /// </summary>
        public TEnabledCRMRuleEnum(DataRow[] rows) : base()
        {
            // constructor
            for (int i = 0; i < rows.Length; i++)
            {
                // The one-argument entry constructor binds each entry (forUpdate true). The cast
                // throws InvalidCastException for a row that belongs to a different table.
                objectList.Add(new TEnabledCRMRuleEntry((DataSetUserView.EnabledCRMRulesRow)rows[i]));
            }
            EnabledCRMRulesEntries = new TEnabledCRMRuleEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                EnabledCRMRulesEntries[i] = (TEnabledCRMRuleEntry)objectList[i];
            }
            EnabledCRMRulesDeletedEntries = new TEnabledCRMRuleEntry[0];
        }

        /// ****************************************************************
        public TEnabledCRMRuleEnum(DataRow[] rows, bool forUpdate) : base()
        {
            // constructor
            for (int i = 0; i < rows.Length; i++)
            {
                // With forUpdate false every entry gets an empty m_DataRowId, so a later
                // UpdateDataSet inserts them all as new rows instead of editing these.
                objectList.Add(new TEnabledCRMRuleEntry((DataSetUserView.EnabledCRMRulesRow)rows[i], forUpdate));
            }
            EnabledCRMRulesEntries = new TEnabledCRMRuleEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                EnabledCRMRulesEntries[i] = (TEnabledCRMRuleEntry)objectList[i];
            }
            EnabledCRMRulesDeletedEntries = new TEnabledCRMRuleEntry[0];
        }

        /// ****************************************************************
        public virtual void UpdateDataSet(ref DataSetUserView ds)
        {
            // An empty Guid marks an entry that was never bound to a row, so it is inserted into
            // ds; any other Guid is resolved and the entry's values are written into that row.
            for (int i = 0; i < EnabledCRMRulesEntries.Length; i++)
            {
                if (EnabledCRMRulesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    EnabledCRMRulesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called only for its side effect: GetBoundDataRow() runs ExecuteChanges on
                    // the stored row, which belongs to whatever DataSetUserView the entry was
                    // bound from, not necessarily ds. A Detached row throws
                    // SDBConcurrencyException.
                    EnabledCRMRulesEntries[i].GetBoundDataRow();
                }
            }
            // Deleted entries that were never bound have no row to remove and are passed over.
            // Example: 2 bound entries, 1 unbound entry and 1 bound deleted entry give 2 updated
            // rows, 1 added row and 1 row marked Deleted.
            for (int i = 0; i < EnabledCRMRulesDeletedEntries.Length; i++)
            {
                if (!EnabledCRMRulesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    EnabledCRMRulesDeletedEntries[i].Delete();
                }
            }
        }

        /// ****************************************************************
        public virtual void Delete()
        {
            // Removes the rows of all entries in both arrays. Each entry's Delete first writes its
            // values through GetBoundDataRow and then deletes the row.
            for (int i = 0; i < EnabledCRMRulesEntries.Length; i++)
            {
                EnabledCRMRulesEntries[i].Delete();
            }
            for (int i = 0; i < EnabledCRMRulesDeletedEntries.Length; i++)
            {
                EnabledCRMRulesDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Only current entries get the new id; deleted entries keep their old one. The id reaches
        /// a row on the next CreateDataRow or ExecuteChanges.
        /// </summary>
        public virtual void SetForeignKey(int valueUserID)
        {
            for (int i = 0; i < EnabledCRMRulesEntries.Length; i++)
            {
                EnabledCRMRulesEntries[i].SetForeignKey(valueUserID);
            }
        }


        // --------------------------------------------------------------------
        [DataContract]
        public class TEnabledCRMRuleEntry
        {
            // Public properties
            [DataMember]
            public Guid m_DataRowId;

            /// <summary>
            /// Copied from the row by Init, but never written back by CreateDataRow or
            /// ExecuteChanges.
            /// </summary>
            [DataMember]
            public Int32 m_EntryID;
            [DataMember]
            public Boolean m_EntryID_Is_Null;

            [DataMember]
            public Int32 m_UserID;
            [DataMember]
            public Boolean m_UserID_Is_Null;

            [DataMember]
            public String m_RuleName;
            [DataMember]
            public Boolean m_RuleName_Is_Null;


            // methods
            /// ****************************************************************
            public TEnabledCRMRuleEntry()
            {
                // constructor
            }

            /// ****************************************************************
            public TEnabledCRMRuleEntry(DataSetUserView.EnabledCRMRulesRow dataRow) : this(dataRow, true) 
            {
                // default constructor
            }

            /// ****************************************************************
            public TEnabledCRMRuleEntry(DataSetUserView.EnabledCRMRulesRow dataRow, bool forUpdate) : base()
            {
                // constructor
                Init(dataRow, forUpdate);
            }

            /// ****************************************************************
            /// [Summary]
            /// Initializes this TEnabledCRMRuleEntry instance based on a DataRow.
            ///</summary>
            /// [/Summary]
            public virtual void Init(DataSetUserView.EnabledCRMRulesRow dataRow)
            {
                // Binds by default, like the one-argument constructor.
                Init(dataRow, true);
            }

            public virtual void Init(DataSetUserView.EnabledCRMRulesRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its row, so UpdateDataSet edits that row;
                // without it the entry is treated as new.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                // EntryID, UserID and RuleName are read directly with no null check, so the row
                // must hold values in these columns.
                m_EntryID = dataRow.EntryID;
                m_UserID = dataRow.UserID;
                m_RuleName = dataRow.RuleName;
            }

            /// ****************************************************************
            /// [Summary]
            /// Returns a new DataRow based on this TEnabledCRMRuleEntry instance.
            ///</summary>
            /// [/Summary]
            public virtual DataSetUserView.EnabledCRMRulesRow CreateDataRow(
                DataSetUserView.EnabledCRMRulesDataTable dataTable
            ) 
            {
                // The row is created against the table's schema but not added to it; AddToDataSet
                // adds it. EntryID is not set here.
                DataSetUserView.EnabledCRMRulesRow newRow = dataTable.NewEnabledCRMRulesRow();
                newRow.UserID = this.m_UserID;
                newRow.RuleName = this.m_RuleName;
                return newRow;
            }

            /// ****************************************************************
            internal virtual void ExecuteChanges(ref DataSetUserView.EnabledCRMRulesRow dataRow) 
            {
                // This overload always passes SetNull true, and the two-argument ExecuteChanges
                // does not consult SetNull.
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetUserView.EnabledCRMRulesRow dataRow, bool SetNull)
            {
                DataSetUserView ds = (DataSetUserView)dataRow.Table.DataSet;
                try
                {
                    // Each column is assigned only when its value differs, so an entry that was
                    // not edited leaves the row's RowState as it was.
                    if (!this.m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID = this.m_UserID;
                    }
                    if (!this.m_RuleName.Equals(dataRow.RuleName))
                    {
                        dataRow.RuleName = this.m_RuleName;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges rolls the row back to its last accepted values, dropping all
                    // of its pending edits and not only those from this call; an Added row becomes
                    // Detached instead. The original exception is then rethrown.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            /// ****************************************************************
            public virtual DataSetUserView.EnabledCRMRulesRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// With applyChanges false the stored row is returned as it is, which allows reading it
            /// without writing this entry's values.
            /// </summary>
            public virtual DataSetUserView.EnabledCRMRulesRow 
            GetBoundDataRow(bool applyChanges)
            {
                // The Guid stored by Init is the key into DataRowStore, and the stored record's
                // dataRow is the original typed row.
                DataSetUserView.EnabledCRMRulesRow dataRow = 
                  (DataSetUserView.EnabledCRMRulesRow)DataRowStore.Instance
                      [this.m_DataRowId].dataRow;
                // A Detached row is no longer in any table, for example after an Added row was
                // deleted, so the entry cannot be written back.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TEnabledCRMRuleEntry is no longer valid.", false);
                }
                // Values are not written into a row already marked Deleted, because that row's
                // current values cannot be read.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            public virtual DataSetUserView GetBoundDataSet()
            {
                // Any failure of the lookup, whatever its cause, is reported as
                // SDBConcurrencyException.
                try
                {
                    return (DataSetUserView)DataRowStore.Instance[this.m_DataRowId].
                        dataRow.Table.DataSet;
                }
                catch (Exception ex)
                {
                    throw new 
                      SDBConcurrencyException("TEnabledCRMRuleEntry is no longer valid.", 
                                              false);
                }
            }

            /// <summary>
            /// Builds the row inside a new, empty DataSetUserView without adding it to that table,
            /// so the row stays Detached and is tied to no bound data.
            /// </summary>
            public virtual DataSetUserView.EnabledCRMRulesRow GetUnboundDataRow()
            {
                DataSetUserView ds = new DataSetUserView();
                return this.CreateDataRow(ds.EnabledCRMRules);
            }

            public virtual DataSetUserView.EnabledCRMRulesRow AddToDataSet(
                ref DataSetUserView dataSet
            ) 
            {
                // AddEnabledCRMRulesRow puts the row into the table as Added. The entry's
                // m_DataRowId is not changed, so the entry stays unbound after this.
                DataSetUserView.EnabledCRMRulesRow newRow = CreateDataRow(dataSet.EnabledCRMRules);
                dataSet.EnabledCRMRules.AddEnabledCRMRulesRow(newRow);
                return newRow;
            }

            public virtual void Delete()
            {
                // Writes the entry's values first, then marks the row Deleted. A row that was only
                // Added is removed outright and becomes Detached.
                this.GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey(int valueUserID)
            {
                // Only the field changes; a row picks up the id on the next CreateDataRow or
                // ExecuteChanges.
                this.m_UserID=valueUserID;
            }
        }
    }
}
