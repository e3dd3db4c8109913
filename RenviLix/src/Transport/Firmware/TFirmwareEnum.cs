/*
 * Carries the rows of the DataSetFirmware Firmware table as serializable TFirmwareEntry objects
 * and writes them back to a dataset. The constructors wrap rows as entries through the inherited
 * objectList and expose them as FirmwareEntries, with an empty FirmwareDeletedEntries array. An
 * entry built for update registers its row in the DataRowStore singleton and keeps the Guid key.
 * GetBoundDataRow later uses that key to find the row and push the entry's values into it.
 * UpdateDataSet inserts unbound entries, updates bound ones and deletes the rows listed as
 * deleted.
 */
namespace RenviLix.Transport.Firmware
{
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using System;
    using System.Data;
    using System.Runtime.Serialization;

    [DataContract(Name="TFirmwareEnum")]
    public class TFirmwareEnum : RenviLix.Transport.TEnum
    {
        
        [DataMember(Name="FirmwareEntries")]
        public RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[] FirmwareEntries;

        [DataMember(Name="FirmwareDeletedEntries")]
        public RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[] FirmwareDeletedEntries;


        public TFirmwareEnum()
        {
        }

        /// <summary>
        /// Shorthand for forUpdate true.
        /// </summary>
        public TFirmwareEnum(DataSetFirmware dataSet) : 
                this(dataSet, true)
        {
        }

        /// <summary>
        /// Each row is cast to FirmwareRow, so a row of another type throws InvalidCastException.
        /// objectList is filled first and then copied into the typed array in the same order.
        /// </summary>
        public TFirmwareEnum(DataSetFirmware dataSet, bool forUpdate)
        {
            int i=0;
            for (i = 0; i < dataSet.Firmware.Rows.Count; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry(((DataSetFirmware.FirmwareRow)(dataSet.Firmware.Rows[i])), forUpdate));
            }
            this.FirmwareEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FirmwareEntries[i] = ((RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry)(this.objectList[i]));
            }
            this.FirmwareDeletedEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[0];
        }

        /// <summary>
        /// The one-argument entry constructor binds each row, just as forUpdate true does.
        /// </summary>
        public TFirmwareEnum(DataRow[] rows)
        {
            int i=0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry(((DataSetFirmware.FirmwareRow)(rows[i]))));
            }
            this.FirmwareEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FirmwareEntries[i] = ((RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry)(this.objectList[i]));
            }
            this.FirmwareDeletedEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[0];
        }

        /// <summary>
        /// With forUpdate false, each entry gets Guid.Empty and later counts as new in
        /// UpdateDataSet.
        /// </summary>
        public TFirmwareEnum(DataRow[] rows, bool forUpdate)
        {
            int i=0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry(((DataSetFirmware.FirmwareRow)(rows[i])), forUpdate));
            }
            this.FirmwareEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.FirmwareEntries[i] = ((RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry)(this.objectList[i]));
            }
            this.FirmwareDeletedEntries = new RenviLix.Transport.Firmware.TFirmwareEnum.TFirmwareEntry[0];
        }
        

        /// <summary>
        /// Unbound entries are added to ds as new rows, and bound ones have their differing values
        /// applied through GetBoundDataRow. After that, the bound entries in FirmwareDeletedEntries
        /// have their rows deleted, so deletions come after every addition and update.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFirmware ds)
        {
            int j=0;
            for (j = 0; j < this.FirmwareEntries.Length; j++)
            {
                if (this.FirmwareEntries[j].m_DataRowId.Equals(Guid.Empty))
                {
                    this.FirmwareEntries[j].AddToDataSet(ref ds);
                }
                else
                {
                    // The result is thrown away. The call applies the entry's values, and it
                    // throws SDBConcurrencyException for a detached row.
                    this.FirmwareEntries[j].GetBoundDataRow();
                }
            }
            for (j = 0; j < this.FirmwareDeletedEntries.Length; j++)
            {
                if (!this.FirmwareDeletedEntries[j].m_DataRowId.Equals(Guid.Empty))
                {
                    this.FirmwareDeletedEntries[j].Delete();
                }
            }
        }

        /// <summary>
        /// Deletes the bound row of every entry in both lists. Entries with an empty id have no
        /// stored row and are skipped.
        /// </summary>
        public virtual void Delete()
        {
            int j=0;
            for (j = 0; j < this.FirmwareEntries.Length; j++)
            {
                if (!this.FirmwareEntries[j].m_DataRowId.Equals(Guid.Empty))
                    this.FirmwareEntries[j].Delete();
            }
            for (j = 0; j < this.FirmwareDeletedEntries.Length; j++)
            {
                if (!this.FirmwareDeletedEntries[j].m_DataRowId.Equals(Guid.Empty))
                    this.FirmwareDeletedEntries[j].Delete();
            }
        }

        /// <summary>
        /// Visits FirmwareEntries only, not the deleted list.
        /// </summary>
        public virtual void SetForeignKey()
        {
            int j=0;
            for (j = 0; j < this.FirmwareEntries.Length; j++)
            {
                this.FirmwareEntries[j].SetForeignKey();
            }
        }

        /// <summary>
        /// Holds a snapshot of one Firmware row. m_DataRowId is the DataRowStore key, or Guid.Empty
        /// when the entry is not bound to a stored row.
        /// </summary>
        [DataContract(Name="TFirmwareEnum.TFirmwareEntry")]
        public class TFirmwareEntry
        {
            
            [DataMember(Name="m_DataRowId")]
            public Guid m_DataRowId;
            
            [DataMember(Name="m_EntryID")]
            public int m_EntryID;

            [DataMember(Name="m_EntryID_Is_Null")]
            public bool m_EntryID_Is_Null;
            
            [DataMember(Name="m_PhoneID")]
            public string m_PhoneID;

            [DataMember(Name="m_PhoneID_Is_Null")]
            public bool m_PhoneID_Is_Null;
            
            [DataMember(Name="m_FirmwareFile")]
            public string m_FirmwareFile;

            [DataMember(Name="m_FirmwareFile_Is_Null")]
            public bool m_FirmwareFile_Is_Null;
            
            [DataMember(Name="m_FirmwareVersion")]
            public string m_FirmwareVersion;

            [DataMember(Name="m_FirmwareVersion_Is_Null")]
            public bool m_FirmwareVersion_Is_Null;
            
            [DataMember(Name="m_Enabled")]
            public bool m_Enabled;

            [DataMember(Name="m_Enabled_Is_Null")]
            public bool m_Enabled_Is_Null;


            /// <summary>
            /// Leaves m_DataRowId as Guid.Empty, so UpdateDataSet adds the entry as a new row.
            /// </summary>
            public TFirmwareEntry()
            {
            }

            public TFirmwareEntry(DataSetFirmware.FirmwareRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TFirmwareEntry(DataSetFirmware.FirmwareRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            
            public virtual void Init(DataSetFirmware.FirmwareRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// Copies all five columns straight from the row. This method sets none of the _Is_Null
            /// flags.
            /// </summary>
            public virtual void Init(DataSetFirmware.FirmwareRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = Guid.Empty;
        
                this.m_EntryID = dataRow.EntryID;
                this.m_PhoneID = dataRow.PhoneID;
                this.m_FirmwareFile = dataRow.FirmwareFile;
                this.m_FirmwareVersion = dataRow.FirmwareVersion;
                this.m_Enabled = dataRow.Enabled;
            }

            /// <summary>
            /// Builds a detached row from PhoneID, FirmwareFile, FirmwareVersion and Enabled;
            /// m_EntryID is not written to the new row. AddToDataSet is the path that also inserts
            /// the row into a table.
            /// </summary>
            public virtual DataSetFirmware.FirmwareRow CreateDataRow(DataSetFirmware.FirmwareDataTable dataTable)
            {
                DataSetFirmware.FirmwareRow dataRow = dataTable.NewFirmwareRow();
            
                dataRow.PhoneID = this.m_PhoneID;
                dataRow.FirmwareFile = this.m_FirmwareFile;
                dataRow.FirmwareVersion = this.m_FirmwareVersion;
                dataRow.Enabled = this.m_Enabled;
                return dataRow;
            }
            
            internal virtual void ExecuteChanges(ref DataSetFirmware.FirmwareRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Assigns only the columns whose value differs from the entry: PhoneID, FirmwareFile,
            /// FirmwareVersion and Enabled. EntryID is neither compared nor written. For example,
            /// if the entry has Enabled true and the row has false while the other columns match,
            /// only Enabled is assigned.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFirmware.FirmwareRow dataRow, bool SetNull)
            {
                DataSetFirmware ds = ((DataSetFirmware)(dataRow.Table.DataSet));
            
                try
                {
                    if (!this.m_PhoneID.Equals(dataRow.PhoneID))
                    {
                        dataRow.PhoneID = this.m_PhoneID;
                    }
                    if (!this.m_FirmwareFile.Equals(dataRow.FirmwareFile))
                    {
                        dataRow.FirmwareFile = this.m_FirmwareFile;
                    }
                    if (!this.m_FirmwareVersion.Equals(dataRow.FirmwareVersion))
                    {
                        dataRow.FirmwareVersion = this.m_FirmwareVersion;
                    }
                    if (!this.m_Enabled.Equals(dataRow.Enabled))
                    {
                        dataRow.Enabled = this.m_Enabled;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges returns the row to its last accepted values, discarding these
                    // edits and any earlier pending ones. The original exception is then rethrown.
                    if ((dataRow != null))
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            public virtual DataSetFirmware.FirmwareRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            /// <summary>
            /// Finds the row by m_DataRowId, and a detached row raises SDBConcurrencyException. A
            /// row in Deleted state is returned as it is, because its current values cannot be
            /// accessed.
            /// </summary>
            public virtual DataSetFirmware.FirmwareRow GetBoundDataRow(bool applyChanges)
            {
                DataSetFirmware.FirmwareRow dataRow = (DataSetFirmware.FirmwareRow)(DataRowStore.Instance[this.m_DataRowId].dataRow);
        
                if ((dataRow.RowState == DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TFirmwareEntry is no longer valid.", false);
                }
                                
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            /// Any failure while resolving the owning dataset is reported as
            /// SDBConcurrencyException, the same type GetBoundDataRow throws.
            /// </summary>
            public virtual DataSetFirmware GetBoundDataSet()
            {
                try
                {
                    return (DataSetFirmware)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet);
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TFirmwareEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            /// The new dataset exists only to supply a table. The returned row is detached and not
            /// linked to the entry's bound row.
            /// </summary>
            public virtual DataSetFirmware.FirmwareRow GetUnboundDataRow()
            {
                DataSetFirmware ds = new DataSetFirmware();
                
                return this.CreateDataRow(ds.Firmware);
            }
            
            /// <summary>
            /// m_DataRowId is left unchanged, so the entry stays unbound and repeated calls add
            /// more rows.
            /// </summary>
            public virtual DataSetFirmware.FirmwareRow AddToDataSet(ref DataSetFirmware dataSet)
            {
                DataSetFirmware.FirmwareRow dataRow = this.CreateDataRow(dataSet.Firmware);
                dataSet.Firmware.AddFirmwareRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// Applies the entry's values through GetBoundDataRow before marking the row deleted,
            /// and throws SDBConcurrencyException if the row is detached.
            /// </summary>
            public virtual void Delete()
            {
                this.GetBoundDataRow().Delete();
            }
            
            /// <summary>
            /// The body is empty in this class. TFirmwareEnum.SetForeignKey calls it once for each
            /// live entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
