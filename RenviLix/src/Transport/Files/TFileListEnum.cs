/*
 * Converts the rows of a DataSetFiles FileList table into serializable TFileListEntry objects and
 * writes those entries back to a dataset. Each constructor wraps rows as entries, gathers them in
 * the inherited objectList and copies them into FileListEntries, leaving FileListDeletedEntries as
 * an empty array. An entry built for update registers its row in the shared DataRowStore singleton
 * and keeps the returned Guid, so the same row can be found again after the object has been
 * serialized and deserialized. UpdateDataSet then adds unbound entries as new rows, writes changed
 * values into bound rows and deletes the rows named in the deleted list.
 */
namespace RenviLix.Transport.Files
{
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using System;
    using System.Data;
    using System.Runtime.Serialization;

    /// <summary>
    /// The DataContract and DataMember Name values fix the serialized names, so a C# member can be
    /// renamed without changing the wire format as long as these strings stay the same.
    /// </summary>
    [DataContract(Name="TFileListEnum")]
    public class TFileListEnum : RenviLix.Transport.TEnum
    {
        
        /// <summary>
        /// Live entries, in the same order as the source rows after construction.
        /// </summary>
        [DataMember(Name="FileListEntries")]
        public RenviLix.Transport.Files.TFileListEnum.TFileListEntry[] FileListEntries;

        /// <summary>
        /// Entries whose bound rows UpdateDataSet deletes; the row-based constructors set it to an
        /// empty array rather than null.
        /// </summary>
        [DataMember(Name="FileListDeletedEntries")]
        public RenviLix.Transport.Files.TFileListEnum.TFileListEntry[] FileListDeletedEntries;


        /// <summary>
        /// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey reads their Length.
        /// </summary>
        public TFileListEnum()
        {
        }

        /// <summary>
        /// Same as the two-argument form with forUpdate true, so every row is registered in
        /// DataRowStore.
        /// </summary>
        public TFileListEnum(DataSetFiles dataSet) : 
                this(dataSet, true)
        {
        }

        /// <summary>
        /// Walks the table's Rows collection in order, and the cast throws InvalidCastException if
        /// a row is not a FileListRow. objectList is filled first and then copied into the typed
        /// array.
        /// </summary>
        public TFileListEnum(DataSetFiles dataSet, bool forUpdate)
        {
            int i=0;
            for (i = 0; i < dataSet.FileList.Rows.Count; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Files.TFileListEnum.TFileListEntry(((DataSetFiles.FileListRow)(dataSet.FileList.Rows[i])), forUpdate));
            }
            this.FileListEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FileListEntries[i] = ((RenviLix.Transport.Files.TFileListEnum.TFileListEntry)(this.objectList[i]));
            }
            this.FileListDeletedEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[0];
        }

        /// <summary>
        /// Uses the one-argument entry constructor, which binds each row just as forUpdate true
        /// does. For example, three rows give three entries, each holding its own DataRowStore id,
        /// and an empty deleted list.
        /// </summary>
        public TFileListEnum(DataRow[] rows)
        {
            int i=0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Files.TFileListEnum.TFileListEntry(((DataSetFiles.FileListRow)(rows[i]))));
            }
            this.FileListEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FileListEntries[i] = ((RenviLix.Transport.Files.TFileListEnum.TFileListEntry)(this.objectList[i]));
            }
            this.FileListDeletedEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[0];
        }

        /// <summary>
        /// Passes forUpdate through to each entry. With false the entries hold copies only, carry
        /// Guid.Empty, and UpdateDataSet will insert them as new rows.
        /// </summary>
        public TFileListEnum(DataRow[] rows, bool forUpdate)
        {
            int i=0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Files.TFileListEnum.TFileListEntry(((DataSetFiles.FileListRow)(rows[i])), forUpdate));
            }
            this.FileListEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FileListEntries[i] = ((RenviLix.Transport.Files.TFileListEnum.TFileListEntry)(this.objectList[i]));
            }
            this.FileListDeletedEntries = new RenviLix.Transport.Files.TFileListEnum.TFileListEntry[0];
        }
        

        /// <summary>
        /// Works in two passes, FileListEntries first and FileListDeletedEntries second, so
        /// additions and updates happen before any deletion. A bound entry applies its values to
        /// the row held by DataRowStore, which lives in whatever dataset it was registered from and
        /// not necessarily in ds. The ref on ds is only passed on, and the caller's dataset is not
        /// replaced.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFiles ds)
        {
            int j=0;
            for (j = 0; j < this.FileListEntries.Length; j++)
            {
                if (this.FileListEntries[j].m_DataRowId.Equals(Guid.Empty))
                {
                    this.FileListEntries[j].AddToDataSet(ref ds);
                }
                else
                {
                    // The return value is thrown away. The call runs ExecuteChanges on the stored
                    // row, and it throws SDBConcurrencyException if that row has been detached.
                    this.FileListEntries[j].GetBoundDataRow();
                }
            }
            // A deleted entry with no id was never bound to a row, so there is nothing to delete
            // and it is skipped.
            for (j = 0; j < this.FileListDeletedEntries.Length; j++)
            {
                if (!this.FileListDeletedEntries[j].m_DataRowId.Equals(Guid.Empty))
                {
                    this.FileListDeletedEntries[j].Delete();
                }
            }
        }

        /// <summary>
        /// Calls Delete on each entry in both lists. Each entry finds its row through DataRowStore
        /// by m_DataRowId, applies its pending values to the row, and then deletes it.
        /// </summary>
        public virtual void Delete()
        {
            int j=0;
            for (j = 0; j < this.FileListEntries.Length; j++)
            {
                this.FileListEntries[j].Delete();
            }
            for (j = 0; j < this.FileListDeletedEntries.Length; j++)
            {
                this.FileListDeletedEntries[j].Delete();
            }
        }

        /// <summary>
        /// Forwards the call to each live entry; entries in FileListDeletedEntries are not visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            int j=0;
            for (j = 0; j < this.FileListEntries.Length; j++)
            {
                this.FileListEntries[j].SetForeignKey();
            }
        }

        /// <summary>
        /// Holds a column-by-column snapshot of one FileList row. The nullable columns UserID,
        /// Description and FileSize each have an _Is_Null flag, which Init sets and which
        /// CreateDataRow and ExecuteChanges read. When a flag is true, the matching value field
        /// keeps its default.
        /// </summary>
        [DataContract(Name="TFileListEnum.TFileListEntry")]
        public class TFileListEntry
        {
            
            /// <summary>
            /// Holds the key that DataRowStore.Instance.Add returned for the source row, or
            /// Guid.Empty when the entry is not bound. GetBoundDataRow, GetBoundDataSet and Delete
            /// all resolve the row through it.
            /// </summary>
            [DataMember(Name="m_DataRowId")]
            public Guid m_DataRowId;
            
            [DataMember(Name="m_FileID")]
            public Guid m_FileID;

            [DataMember(Name="m_FileID_Is_Null")]
            public bool m_FileID_Is_Null;
            
            [DataMember(Name="m_Name")]
            public string m_Name;

            [DataMember(Name="m_Name_Is_Null")]
            public bool m_Name_Is_Null;
            
            [DataMember(Name="m_Scope")]
            public int m_Scope;

            [DataMember(Name="m_Scope_Is_Null")]
            public bool m_Scope_Is_Null;
            
            [DataMember(Name="m_Category")]
            public string m_Category;

            [DataMember(Name="m_Category_Is_Null")]
            public bool m_Category_Is_Null;
            
            [DataMember(Name="m_UserID")]
            public int m_UserID;

            [DataMember(Name="m_UserID_Is_Null")]
            public bool m_UserID_Is_Null;
            
            [DataMember(Name="m_Private")]
            public bool m_Private;

            [DataMember(Name="m_Private_Is_Null")]
            public bool m_Private_Is_Null;
            
            [DataMember(Name="m_Hidden")]
            public bool m_Hidden;

            [DataMember(Name="m_Hidden_Is_Null")]
            public bool m_Hidden_Is_Null;
            
            [DataMember(Name="m_LastModification")]
            public DateTime m_LastModification;

            [DataMember(Name="m_LastModification_Is_Null")]
            public bool m_LastModification_Is_Null;
            
            [DataMember(Name="m_SystemFile")]
            public bool m_SystemFile;

            [DataMember(Name="m_SystemFile_Is_Null")]
            public bool m_SystemFile_Is_Null;
            
            [DataMember(Name="m_Culture")]
            public string m_Culture;

            [DataMember(Name="m_Culture_Is_Null")]
            public bool m_Culture_Is_Null;
            
            [DataMember(Name="m_Description")]
            public string m_Description;

            [DataMember(Name="m_Description_Is_Null")]
            public bool m_Description_Is_Null;
            
            [DataMember(Name="m_ReadOnly")]
            public bool m_ReadOnly;

            [DataMember(Name="m_ReadOnly_Is_Null")]
            public bool m_ReadOnly_Is_Null;
            
            [DataMember(Name="m_FileSize")]
            public int m_FileSize;

            [DataMember(Name="m_FileSize_Is_Null")]
            public bool m_FileSize_Is_Null;
            
            [DataMember(Name="m_OriginalFileSize")]
            public int m_OriginalFileSize;

            [DataMember(Name="m_OriginalFileSize_Is_Null")]
            public bool m_OriginalFileSize_Is_Null;
            
            [DataMember(Name="m_Compressed")]
            public bool m_Compressed;

            [DataMember(Name="m_Compressed_Is_Null")]
            public bool m_Compressed_Is_Null;


            /// <summary>
            /// Leaves m_DataRowId as Guid.Empty, so UpdateDataSet treats such an entry as new.
            /// </summary>
            public TFileListEntry()
            {
            }

            /// <summary>
            /// Binds the entry to the row, the same as forUpdate true.
            /// </summary>
            public TFileListEntry(DataSetFiles.FileListRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TFileListEntry(DataSetFiles.FileListRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            
            public virtual void Init(DataSetFiles.FileListRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public virtual void Init(DataSetFiles.FileListRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its row through DataRowStore; else the
                // row id is empty, and UpdateDataSet adds the entry as a new row.
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = Guid.Empty;
        
                // Non-nullable columns are copied directly. For UserID, Description and FileSize
                // the null flag is recorded first and the value is read only when the column has
                // one, because the getter of a typed row throws on a null column.
                this.m_FileID = dataRow.FileID;
                this.m_Name = dataRow.Name;
                this.m_Scope = dataRow.Scope;
                this.m_Category = dataRow.Category;
                this.m_UserID_Is_Null = dataRow.IsUserIDNull();
                
                if (!dataRow.IsUserIDNull())
                {
                    this.m_UserID = dataRow.UserID;
                }
                this.m_Private = dataRow.Private;
                this.m_Hidden = dataRow.Hidden;
                this.m_LastModification = dataRow.LastModification;
                this.m_SystemFile = dataRow.SystemFile;
                this.m_Culture = dataRow.Culture;
                this.m_Description_Is_Null = dataRow.IsDescriptionNull();
                
                if (!dataRow.IsDescriptionNull())
                {
                    this.m_Description = dataRow.Description;
                }
                this.m_ReadOnly = dataRow.ReadOnly;
                this.m_FileSize_Is_Null = dataRow.IsFileSizeNull();
                
                if (!dataRow.IsFileSizeNull())
                {
                    this.m_FileSize = dataRow.FileSize;
                }
                this.m_OriginalFileSize = dataRow.OriginalFileSize;
                this.m_Compressed = dataRow.Compressed;
            }

            /// <summary>
            /// Builds a new row from the entry's values without adding it to the table.
            /// NewFileListRow returns a detached row, so the caller must add it, as AddToDataSet
            /// does, before it becomes part of the dataset.
            /// </summary>
            public virtual DataSetFiles.FileListRow CreateDataRow(DataSetFiles.FileListDataTable dataTable)
            {
                DataSetFiles.FileListRow dataRow = dataTable.NewFileListRow();
            
                dataRow.FileID = this.m_FileID;
                dataRow.Name = this.m_Name;
                dataRow.Scope = this.m_Scope;
                dataRow.Category = this.m_Category;
                
                // For example, with m_UserID_Is_Null true and m_UserID 0, the column is set to
                // DBNull rather than 0.
                if (this.m_UserID_Is_Null)
                {
                    dataRow.SetUserIDNull();
                }
                else
                {
                    dataRow.UserID = this.m_UserID;
                }
                dataRow.Private = this.m_Private;
                dataRow.Hidden = this.m_Hidden;
                dataRow.LastModification = this.m_LastModification;
                dataRow.SystemFile = this.m_SystemFile;
                dataRow.Culture = this.m_Culture;
                
                if (this.m_Description_Is_Null)
                {
                    dataRow.SetDescriptionNull();
                }
                else
                {
                    dataRow.Description = this.m_Description;
                }
                dataRow.ReadOnly = this.m_ReadOnly;
                if (this.m_FileSize_Is_Null)
                {
                    dataRow.SetFileSizeNull();
                }
                else
                {
                    dataRow.FileSize = this.m_FileSize;
                }
                dataRow.OriginalFileSize = this.m_OriginalFileSize;
                dataRow.Compressed = this.m_Compressed;
                return dataRow;
            }
            
            /// <summary>
            /// Applies the values with SetNull true, so a null in the entry clears a column that
            /// still has a value.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFiles.FileListRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Makes the row match the entry by assigning only the columns whose value differs. For
            /// a nullable column where the entry has a value, the column is written when it is null
            /// or holds something else. Where the entry's flag says null and the column has a
            /// value, the column is cleared only if SetNull is true. For example, with entry UserID
            /// null and row UserID 7, SetNull true leaves the row null, and SetNull false leaves it
            /// at 7.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFiles.FileListRow dataRow, bool SetNull)
            {
                DataSetFiles ds = ((DataSetFiles)(dataRow.Table.DataSet));
            
                try
                {
                    if (!this.m_FileID.Equals(dataRow.FileID))
                    {
                        dataRow.FileID = this.m_FileID;
                    }
                    if (!this.m_Name.Equals(dataRow.Name))
                    {
                        dataRow.Name = this.m_Name;
                    }
                    if (!this.m_Scope.Equals(dataRow.Scope))
                    {
                        dataRow.Scope = this.m_Scope;
                    }
                    if (!this.m_Category.Equals(dataRow.Category))
                    {
                        dataRow.Category = this.m_Category;
                    }
                    if (!this.m_UserID_Is_Null)
                    {
                        if (((dataRow.IsUserIDNull() 
                                    || !this.m_UserID.Equals(dataRow.UserID))))
                        {
                            dataRow.UserID = this.m_UserID;
                        }
                    }
                    else if (!dataRow.IsUserIDNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetUserIDNull();
                        }
                    }
                    if (!this.m_Private.Equals(dataRow.Private))
                    {
                        dataRow.Private = this.m_Private;
                    }
                    if (!this.m_Hidden.Equals(dataRow.Hidden))
                    {
                        dataRow.Hidden = this.m_Hidden;
                    }
                    if (!this.m_LastModification.Equals(dataRow.LastModification))
                    {
                        dataRow.LastModification = this.m_LastModification;
                    }
                    if (!this.m_SystemFile.Equals(dataRow.SystemFile))
                    {
                        dataRow.SystemFile = this.m_SystemFile;
                    }
                    if (!this.m_Culture.Equals(dataRow.Culture))
                    {
                        dataRow.Culture = this.m_Culture;
                    }
                    if (!this.m_Description_Is_Null)
                    {
                        if (((dataRow.IsDescriptionNull() 
                                    || !this.m_Description.Equals(dataRow.Description))))
                        {
                            dataRow.Description = this.m_Description;
                        }
                    }
                    else if (!dataRow.IsDescriptionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDescriptionNull();
                        }
                    }
                    if (!this.m_ReadOnly.Equals(dataRow.ReadOnly))
                    {
                        dataRow.ReadOnly = this.m_ReadOnly;
                    }
                    if (!this.m_FileSize_Is_Null)
                    {
                        if (((dataRow.IsFileSizeNull() 
                                    || !this.m_FileSize.Equals(dataRow.FileSize))))
                        {
                            dataRow.FileSize = this.m_FileSize;
                        }
                    }
                    else if (!dataRow.IsFileSizeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFileSizeNull();
                        }
                    }
                    if (!this.m_OriginalFileSize.Equals(dataRow.OriginalFileSize))
                    {
                        dataRow.OriginalFileSize = this.m_OriginalFileSize;
                    }
                    if (!this.m_Compressed.Equals(dataRow.Compressed))
                    {
                        dataRow.Compressed = this.m_Compressed;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges returns the row to its last accepted values, which also
                    // discards pending edits made before this call. The original exception is then
                    // rethrown with its stack trace intact.
                    if ((dataRow != null))
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            public virtual DataSetFiles.FileListRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks the row up in DataRowStore by m_DataRowId. A detached row has left its table
            /// and is reported as SDBConcurrencyException. A row in Deleted state is returned
            /// without applying values, because a deleted row's current values cannot be read or
            /// written.
            /// </summary>
            public virtual DataSetFiles.FileListRow GetBoundDataRow(bool applyChanges)
            {
                DataSetFiles.FileListRow dataRow = (DataSetFiles.FileListRow)(DataRowStore.Instance[this.m_DataRowId].dataRow);
        
                if ((dataRow.RowState == DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TFileListEntry is no longer valid.", false);
                }
                                
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            /// Returns the dataset that owns the bound row. Any exception from the lookup or the
            /// property chain is replaced by SDBConcurrencyException, so callers see the same error
            /// type as from GetBoundDataRow.
            /// </summary>
            public virtual DataSetFiles GetBoundDataSet()
            {
                try
                {
                    return (DataSetFiles)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet);
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TFileListEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            /// Creates the row in a fresh, otherwise empty DataSetFiles and never adds it to that
            /// table. The row stays detached and has no link to any bound row.
            /// </summary>
            public virtual DataSetFiles.FileListRow GetUnboundDataRow()
            {
                DataSetFiles ds = new DataSetFiles();
                
                return this.CreateDataRow(ds.FileList);
            }
            
            /// <summary>
            /// Inserts a row built from the entry into the given dataset. m_DataRowId is not
            /// updated, so the entry stays unbound, and a second call adds a second row.
            /// </summary>
            public virtual DataSetFiles.FileListRow AddToDataSet(ref DataSetFiles dataSet)
            {
                DataSetFiles.FileListRow dataRow = this.CreateDataRow(dataSet.FileList);
                dataSet.FileList.AddFileListRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// Calls GetBoundDataRow with applyChanges true, so differing values are written to the
            /// row before it is marked deleted. Throws SDBConcurrencyException if the row is
            /// detached.
            /// </summary>
            public virtual void Delete()
            {
                this.GetBoundDataRow().Delete();
            }
            
            /// <summary>
            /// The body is empty in this class. TFileListEnum.SetForeignKey calls it once for each
            /// live entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
