using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{

    /// <summary>
    /// PortNumberRanges
    /// </summary>
    [DataContract]
    public class TPortNumberRangeEnum : TEnum
    {
        /// <summary>
        /// PortNumberRanges list (active rows).
        /// </summary>
        [DataMember]
        public TPortNumberRangeEntry[] PortNumberRangesEntries;
        /// <summary>
        /// PortNumberRanges list (deleted rows).
        /// </summary>
        [DataMember]
        public TPortNumberRangeEntry[] PortNumberRangesDeletedEntries;

        /// <summary>
        /// Initializes a new instance of the <see cref="TPortNumberRangeEnum"/> class.
        /// </summary>
        public TPortNumberRangeEnum()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TPortNumberRangeEnum"/> class and fills it with data from the internal dataset.
        /// </summary>
        /// <param name="dataSet">The internal dataset.</param>
        public TPortNumberRangeEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortNumberRangeEnum"/> class and fills it with data from the internal dataset.
        /// </summary>
        /// <param name="dataSet">The internal dataset.</param>
        /// <param name="forUpdate">Passed on to the initialization of every entry.</param>
        public TPortNumberRangeEnum(DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i = 0 ;
            // Entries are collected in the inherited list in table order, then copied into the
            // typed array that is serialized.
            for (i=0; i<dataSet.PortNumberRanges.Rows.Count; i++)
            {
                objectList.Add(new TPortNumberRangeEntry(dataSet.PortNumberRanges[i], forUpdate));
            }//for i

            // copy info from ArrayList into array
            PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortNumberRangesEntries[i] = (TPortNumberRangeEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortNumberRangeEnum"/> class and fills it with data from the set of internal datarows.
        /// </summary>
        /// <param name="rows">Array of original datarows.</param>
        public TPortNumberRangeEnum(DataRow[] rows)
        {
            int i = 0 ;
            // Each row must be a PortNumberRangesRow, otherwise the cast throws. An empty array
            // gives an empty entry list.
            for (i=0; i<rows.Length; i++)
            {
                objectList.Add(new TPortNumberRangeEntry((DataSetIppbxServer.PortNumberRangesRow)rows[i]));
            }//for i

            // copy info from ArrayList into array
            PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortNumberRangesEntries[i] = (TPortNumberRangeEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortNumberRangeEnum"/> class and fills it with data from the set of internal datarows.
        /// </summary>
        /// <param name="rows">Array of original datarows.</param>
        /// <param name="forUpdate">Passed on to the initialization of every entry.</param>
        public TPortNumberRangeEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0 ;
            for (i=0; i<rows.Length; i++)
            {
                objectList.Add(new TPortNumberRangeEntry((DataSetIppbxServer.PortNumberRangesRow)rows[i], forUpdate));
            }//for i

            // copy info from ArrayList into array
            PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortNumberRangesEntries[i] = (TPortNumberRangeEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }

        /// <summary>
        /// Writes the transport enum to the internal dataset.
        /// </summary>
        /// <param name="ds">The internal dataset.</param>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            int i = 0 ;

            // Update all active rows in the internal dataset.
            for (i=0; i<PortNumberRangesEntries.Length; i++)
            {
                // An empty row id marks an entry that is not bound to a stored row, so it is added
                // as a new row. A bound entry has its values written onto its stored row through
                // GetBoundDataRow.
                if (PortNumberRangesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    PortNumberRangesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    PortNumberRangesEntries[i].GetBoundDataRow();
                }
            }//for i

            // Delete the bound rows listed as deleted.
            for (i=0; i<PortNumberRangesDeletedEntries.Length; i++)
            {
                // A deleted entry that was never bound has no stored row to remove, so it is
                // skipped here.
                if (!PortNumberRangesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    PortNumberRangesDeletedEntries[i].Delete();
                }
            }//for i

        }//UpdateDataSet

        /// <summary>
        /// Writes the deletion of all rows to the internal dataset.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0 ;
            // Every active and listed deleted entry is deleted through its bound row. Each one
            // must therefore resolve to a stored row.
            for (i=0; i<PortNumberRangesEntries.Length; i++)
            {
                PortNumberRangesEntries[i].Delete();
            }

            for (i=0; i<PortNumberRangesDeletedEntries.Length; i++)
            {
                PortNumberRangesDeletedEntries[i].Delete();
            }
        }//Delete

        /// <summary>
        /// Modifies all entries' foreign keys according to passed arguments.
        /// </summary>
        /// <param name="valuePortID">The new value for the PortID foreign key.</param>
        public virtual void SetForeignKey(int valuePortID)
        {
            for (int i = 0; i<PortNumberRangesEntries.Length; i++)
            {
                // Only active entries get the new PortID. Entries in the deleted list keep their
                // old value.
                PortNumberRangesEntries[i].SetForeignKey(valuePortID);
            }
        }//SetForeignKey


        /// <summary>
        /// The transport form of one port number range row. Each value travels with a flag meant to
        /// mark a null column.
        /// </summary>
        [DataContract]
        public class TPortNumberRangeEntry
        {

            /// <summary>
            /// The key into DataRowStore for the stored row this entry edits. An empty value means
            /// the entry is new.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_PortNumberRangeID;
            [DataMember]
            public bool m_PortNumberRangeID_Is_Null;
            [DataMember]
            public int m_PortID;
            [DataMember]
            public bool m_PortID_Is_Null;
            [DataMember]
            public int m_NumberType;
            [DataMember]
            public bool m_NumberType_Is_Null;
            [DataMember]
            public string m_CountryCode;
            [DataMember]
            public bool m_CountryCode_Is_Null;
            [DataMember]
            public string m_AreaCode;
            [DataMember]
            public bool m_AreaCode_Is_Null;
            [DataMember]
            public string m_HeadNumber;
            [DataMember]
            public bool m_HeadNumber_Is_Null;
            [DataMember]
            public string m_TailNumberStart;
            [DataMember]
            public bool m_TailNumberStart_Is_Null;
            [DataMember]
            public string m_TailNumberEnd;
            [DataMember]
            public bool m_TailNumberEnd_Is_Null;
            [DataMember]
            public string m_Realm;
            [DataMember]
            public bool m_Realm_Is_Null;

            public TPortNumberRangeEntry()
            {
            }

            public TPortNumberRangeEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow dataRow)
            {
                Init(dataRow, true);
            }

            public TPortNumberRangeEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow dataRow)
            {
                Init(dataRow, true);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its source row; without it the row id is
                // empty and UpdateDataSet adds the entry as new.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                m_PortNumberRangeID = dataRow.PortNumberRangeID;
                m_PortID = dataRow.PortID;
                m_NumberType = dataRow.NumberType;
                m_CountryCode = dataRow.CountryCode;
                m_AreaCode = dataRow.AreaCode;
                m_HeadNumber = dataRow.HeadNumber;
                m_TailNumberStart = dataRow.TailNumberStart;
                m_TailNumberEnd = dataRow.TailNumberEnd;
                m_Realm = dataRow.Realm;
            }


            /// <summary>
            /// Creates a new DataSetIppbxServer.PortNumberRangesRow instance and populates it with data from this TPortNumberRangeEntry instance.
            /// </summary>
            /// <param name="dataTable">The destination table of the original dataset.</param>
            /// <returns>The newly created data row.</returns>
            public virtual DataSetIppbxServer.PortNumberRangesRow CreateDataRow(DataSetIppbxServer.PortNumberRangesDataTable dataTable)
            {
                // The range's own ID is not copied into the new row. The row is not yet part of
                // the table until it is added with AddPortNumberRangesRow.
                DataSetIppbxServer.PortNumberRangesRow dataRow = dataTable.NewPortNumberRangesRow();
                dataRow.PortID = m_PortID;
                dataRow.NumberType = m_NumberType;
                dataRow.CountryCode = m_CountryCode;
                dataRow.AreaCode = m_AreaCode;
                dataRow.HeadNumber = m_HeadNumber;
                dataRow.TailNumberStart = m_TailNumberStart;
                dataRow.TailNumberEnd = m_TailNumberEnd;
                dataRow.Realm = m_Realm;

                return dataRow;

            }//CreateDataRow

            /// <summary>
            /// Modifies the given original DataSetIppbxServer.PortNumberRangesRow instance.
            /// </summary>
            /// <param name="dataRow">The data row to save the changes to.</param>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortNumberRangesRow dataRow)
            {
                // This overload passes SetNull as true. The shown body for number ranges does not
                // read SetNull.
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortNumberRangesRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = (LanvaNex.Datamanager.DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    // Each column is written only when its value differs from the stored one. This
                    // applies to PortID and every column below.
                    if (!m_PortID.Equals(dataRow.PortID))
                    {
                        dataRow.PortID = m_PortID;
                    }

                    if (!m_NumberType.Equals(dataRow.NumberType))
                    {
                        dataRow.NumberType = m_NumberType;
                    }

                    if (!m_CountryCode.Equals(dataRow.CountryCode))
                    {
                        dataRow.CountryCode = m_CountryCode;
                    }

                    if (!m_AreaCode.Equals(dataRow.AreaCode))
                    {
                        dataRow.AreaCode = m_AreaCode;
                    }

                    if (!m_HeadNumber.Equals(dataRow.HeadNumber))
                    {
                        dataRow.HeadNumber = m_HeadNumber;
                    }

                    if (!m_TailNumberStart.Equals(dataRow.TailNumberStart))
                    {
                        dataRow.TailNumberStart = m_TailNumberStart;
                    }

                    if (!m_TailNumberEnd.Equals(dataRow.TailNumberEnd))
                    {
                        dataRow.TailNumberEnd = m_TailNumberEnd;
                    }

                    if (!m_Realm.Equals(dataRow.Realm))
                    {
                        dataRow.Realm = m_Realm;
                    }
                }
                catch (System.Exception)
                {
                    if (dataRow != null)
                    {
                        // RejectChanges rolls the whole row back to its last accepted values. A
                        // failure partway through the column writes therefore leaves no
                        // half-applied edit. The exception is then rethrown to the caller.
                        dataRow.RejectChanges();
                    }

                    throw;
                }
            }//ExcecuteChanges


            /// <summary>
            /// Runs the changes in this instance and returns the modified data row.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortNumberRangesRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Runs the changes in this instance (if desired) and returns the modified data row.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortNumberRangesRow GetBoundDataRow(bool applyChanges)
            {
                // Get the row stored in the internal dataset and make sure it's okay.
                LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow dataRow = (LanvaNex.Datamanager.DataSetIppbxServer.PortNumberRangesRow)DataRowStore.Instance[m_DataRowId].dataRow;
                // A detached row has been removed from its table since this entry was bound, so
                // editing it would change nothing stored. The entry is reported as stale instead.
                if (dataRow.RowState ==DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TPortNumberRangeEntry is no longer valid.", false);
                }

                // Apply the changes to the existing data row, so changes can be verified by the client;
                // Necessary only if no error occured while updating and the row was not marked as deleted (in case DB-Update is not cancelled).
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref dataRow);
                }

                // Return the stored row.
                return dataRow;
            }//GetBoundDataRow

            /// <summary>
            /// Returns the DataSet the data row corresponding to ´m_DataRowId´ is stored in.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    return (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    // Any failure to resolve the row id to a row and its dataset, such as an
                    // unknown id, is reported as the same concurrency exception.
                    throw new SDBConcurrencyException("TPortNumberRangeEntry is no longer valid.", false);
                }
            }//GetBoundDataSet

            /// <summary>
            /// Creates a new DataSetIppbxServer.PortNumberRangesRow that is not bound to this TPortNumberRangeEntry.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortNumberRangesRow GetUnboundDataRow()
            {
                // A fresh dataset is created so that the new row belongs to a throwaway table and
                // is never added to any bound dataset.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return CreateDataRow(dataSet.PortNumberRanges);
            }

            /// <summary>
            /// Creates a new DataSetIppbxServer.PortNumberRangesRow instance with contents from this TPortNumberRangeEntry instance
            /// and adds that row to the given dataset.
            /// </summary>
            /// <param name="dataSet">The dataset to add the new row to.</param>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortNumberRangesRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                DataSetIppbxServer.PortNumberRangesRow dataRow = CreateDataRow(dataSet.PortNumberRanges);
                // The row joins the caller's dataset in the Added state. This entry's row id stays
                // empty, so the entry remains unbound.
                dataSet.PortNumberRanges.AddPortNumberRangesRow(dataRow);
                return dataRow;
            }//AddToDataSet

            /// <summary>
            /// Writes the deletion of this TPortNumberRangeEntry instance to the internal dataset.
            /// </summary>
            public virtual void Delete()
            {
                // The stored row is looked up with changes applied, then marked deleted. This
                // throws the concurrency exception if the row is already detached. A row that is
                // already Deleted is deleted again without changes being applied.
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Modifies the PortID foreign key according to passed arguments.
            /// </summary>
            /// <param name="valuePortID">The new value for the PortID foreign key.</param>
            public virtual void SetForeignKey(int valuePortID)
            {
                // This changes only the transport field. The stored row picks up the new PortID
                // when its changes are next applied, or when a new row is created from this entry.
                m_PortID = valuePortID;
            }//SetForeignKey


        }//TPortNumberRangeEntry

    }//TPortNumberRangeEnum


    /// <summary>
    /// PortParameters
    /// </summary>
    [DataContract]
    public class TPortParameterEnum : TEnum
    {
        /// <summary>
        /// PortParameters list (active rows).
        /// </summary>
        [DataMember]
        public TPortParameterEntry[] PortParametersEntries;
        /// <summary>
        /// PortParameters list (deleted rows).
        /// </summary>
        [DataMember]
        public TPortParameterEntry[] PortParametersDeletedEntries;

        /// <summary>
        /// Initializes a new instance of the <see cref="TPortParameterEnum"/> class.
        /// </summary>
        public TPortParameterEnum()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TPortParameterEnum"/> class and fills it with data from the internal dataset.
        /// </summary>
        /// <param name="dataSet">The internal dataset.</param>
        public TPortParameterEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortParameterEnum"/> class and fills it with data from the internal dataset.
        /// </summary>
        /// <param name="dataSet">The internal dataset.</param>
        /// <param name="forUpdate">Passed on to the initialization of every entry.</param>
        public TPortParameterEnum(DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i = 0 ;
            // Entries are collected in the inherited list in table order, then copied into the
            // typed array that is serialized.
            for (i=0; i<dataSet.PortParameters.Rows.Count; i++)
            {
                objectList.Add(new TPortParameterEntry(dataSet.PortParameters[i], forUpdate));
            }//for i

            // copy info from ArrayList into array
            PortParametersEntries = new TPortParameterEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortParametersEntries[i] = (TPortParameterEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortParameterEnum"/> class and fills it with data from the set of internal datarows.
        /// </summary>
        /// <param name="rows">Array of original datarows.</param>
        public TPortParameterEnum(DataRow[] rows)
        {
            int i = 0 ;
            // Each row must be a PortParametersRow, otherwise the cast throws. An empty array
            // gives an empty entry list.
            for (i=0; i<rows.Length; i++)
            {
                objectList.Add(new TPortParameterEntry((DataSetIppbxServer.PortParametersRow)rows[i]));
            }//for i

            // copy info from ArrayList into array
            PortParametersEntries = new TPortParameterEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortParametersEntries[i] = (TPortParameterEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TPortParameterEnum"/> class and fills it with data from the set of internal datarows.
        /// </summary>
        /// <param name="rows">Array of original datarows.</param>
        /// <param name="forUpdate">Passed on to the initialization of every entry.</param>
        public TPortParameterEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0 ;
            for (i=0; i<rows.Length; i++)
            {
                objectList.Add(new TPortParameterEntry((DataSetIppbxServer.PortParametersRow)rows[i], forUpdate));
            }//for i

            // copy info from ArrayList into array
            PortParametersEntries = new TPortParameterEntry[objectList.Count];
            for (i=0; i<objectList.Count; i++)
            {
                PortParametersEntries[i] = (TPortParameterEntry)objectList[i];
            }//for i

            // No deleted rows can be included anyway.
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }

        /// <summary>
        /// Writes the transport enum to the internal dataset.
        /// </summary>
        /// <param name="ds">The internal dataset.</param>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            int i = 0 ;

            // Update all active rows in the internal dataset.
            for (i=0; i<PortParametersEntries.Length; i++)
            {
                // An empty row id marks an entry with no stored row, so it is added as a new row.
                // A bound entry has its values written onto its stored row through
                // GetBoundDataRow.
                if (PortParametersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    PortParametersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    PortParametersEntries[i].GetBoundDataRow();
                }
            }//for i

            // Delete the bound rows listed as deleted.
            for (i=0; i<PortParametersDeletedEntries.Length; i++)
            {
                // A deleted entry that was never bound has no stored row to remove, so it is
                // skipped here.
                if (!PortParametersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    PortParametersDeletedEntries[i].Delete();
                }
            }//for i

        }//UpdateDataSet

        /// <summary>
        /// Writes the deletion of all rows to the internal dataset.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0 ;
            // Every active and listed deleted entry is deleted through its bound row. Each one
            // must therefore resolve to a stored row.
            for (i=0; i<PortParametersEntries.Length; i++)
            {
                PortParametersEntries[i].Delete();
            }

            for (i=0; i<PortParametersDeletedEntries.Length; i++)
            {
                PortParametersDeletedEntries[i].Delete();
            }
        }//Delete

        /// <summary>
        /// Modifies all entries' foreign keys according to passed arguments.
        /// </summary>
        /// <param name="valuePortID">The new value for the PortID foreign key.</param>
        public virtual void SetForeignKey(int valuePortID)
        {
            for (int i = 0; i<PortParametersEntries.Length; i++)
            {
                // Only active entries get the new PortID. Entries in the deleted list keep their
                // old value.
                PortParametersEntries[i].SetForeignKey(valuePortID);
            }
        }//SetForeignKey


        /// <summary>
        /// The transport form of one port parameter row. The value columns are nullable, and each
        /// has a flag that tells a null column from a default value.
        /// </summary>
        [DataContract]
        public class TPortParameterEntry
        {

            /// <summary>
            /// The key into DataRowStore for the stored row this entry edits. An empty value means
            /// the entry is new.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_EntryID;
            [DataMember]
            public bool m_EntryID_Is_Null;
            [DataMember]
            public int m_PortID;
            [DataMember]
            public bool m_PortID_Is_Null;
            [DataMember]
            public string m_Name;
            [DataMember]
            public bool m_Name_Is_Null;
            [DataMember]
            public short m_ValueType;
            [DataMember]
            public bool m_ValueType_Is_Null;
            [DataMember]
            public string m_ValueString;
            [DataMember]
            public bool m_ValueString_Is_Null;
            [DataMember]
            public string m_ValueText;
            [DataMember]
            public bool m_ValueText_Is_Null;
            [DataMember]
            public int m_ValueInt;
            [DataMember]
            public bool m_ValueInt_Is_Null;
            [DataMember]
            public decimal m_ValueDecimal;
            [DataMember]
            public bool m_ValueDecimal_Is_Null;
            [DataMember]
            public System.Guid m_ValueGuid;
            [DataMember]
            public bool m_ValueGuid_Is_Null;
            [DataMember]
            public byte[] m_ValueBinary;
            [DataMember]
            public bool m_ValueBinary_Is_Null;
            [DataMember]
            public bool m_ValueBit;
            [DataMember]
            public bool m_ValueBit_Is_Null;

            public TPortParameterEntry()
            {
            }

            public TPortParameterEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow dataRow)
            {
                Init(dataRow, true);
            }

            public TPortParameterEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow dataRow)
            {
                Init(dataRow, true);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its source row; without it the row id is
                // empty and UpdateDataSet adds the entry as new.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                m_EntryID = dataRow.EntryID;
                m_PortID = dataRow.PortID;
                m_Name = dataRow.Name;
                m_ValueType = dataRow.ValueType;
                // The null flag is read first. When the column is null, the value field keeps its
                // default, so the flag alone tells the client that the column is null.
                m_ValueString_Is_Null = dataRow.IsValueStringNull();
                if (!dataRow.IsValueStringNull())
                {
                    m_ValueString = dataRow.ValueString;
                }
                m_ValueText_Is_Null = dataRow.IsValueTextNull();
                if (!dataRow.IsValueTextNull())
                {
                    m_ValueText = dataRow.ValueText;
                }
                m_ValueInt_Is_Null = dataRow.IsValueIntNull();
                if (!dataRow.IsValueIntNull())
                {
                    m_ValueInt = dataRow.ValueInt;
                }
                m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
                if (!dataRow.IsValueDecimalNull())
                {
                    m_ValueDecimal = dataRow.ValueDecimal;
                }
                m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
                if (!dataRow.IsValueGuidNull())
                {
                    m_ValueGuid = dataRow.ValueGuid;
                }
                m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
                if (!dataRow.IsValueBinaryNull())
                {
                    m_ValueBinary = dataRow.ValueBinary;
                }
                m_ValueBit_Is_Null = dataRow.IsValueBitNull();
                if (!dataRow.IsValueBitNull())
                {
                    m_ValueBit = dataRow.ValueBit;
                }
            }


            /// <summary>
            /// Creates a new DataSetIppbxServer.PortParametersRow instance and populates it with data from this TPortParameterEntry instance.
            /// </summary>
            /// <param name="dataTable">The destination table of the original dataset.</param>
            /// <returns>The newly created data row.</returns>
            public virtual DataSetIppbxServer.PortParametersRow CreateDataRow(DataSetIppbxServer.PortParametersDataTable dataTable)
            {
                // EntryID is not copied into the new row. The row is not part of the table until
                // it is added with AddPortParametersRow.
                DataSetIppbxServer.PortParametersRow dataRow = dataTable.NewPortParametersRow();
                dataRow.PortID = m_PortID;
                dataRow.Name = m_Name;
                dataRow.ValueType = m_ValueType;
                // The null flags decide between clearing a column and writing the value. A field
                // whose flag is set is ignored even if it holds a value.
                if (m_ValueString_Is_Null)
                {
                    dataRow.SetValueStringNull();
                }
                else
                {
                    dataRow.ValueString = m_ValueString;
                }
                if (m_ValueText_Is_Null)
                {
                    dataRow.SetValueTextNull();
                }
                else
                {
                    dataRow.ValueText = m_ValueText;
                }
                if (m_ValueInt_Is_Null)
                {
                    dataRow.SetValueIntNull();
                }
                else
                {
                    dataRow.ValueInt = m_ValueInt;
                }
                if (m_ValueDecimal_Is_Null)
                {
                    dataRow.SetValueDecimalNull();
                }
                else
                {
                    dataRow.ValueDecimal = m_ValueDecimal;
                }
                if (m_ValueGuid_Is_Null)
                {
                    dataRow.SetValueGuidNull();
                }
                else
                {
                    dataRow.ValueGuid = m_ValueGuid;
                }
                if (m_ValueBinary_Is_Null)
                {
                    dataRow.SetValueBinaryNull();
                }
                else
                {
                    dataRow.ValueBinary = m_ValueBinary;
                }
                if (m_ValueBit_Is_Null)
                {
                    dataRow.SetValueBitNull();
                }
                else
                {
                    dataRow.ValueBit = m_ValueBit;
                }

                return dataRow;

            }//CreateDataRow

            /// <summary>
            /// Modifies the given original DataSetIppbxServer.PortParametersRow instance.
            /// </summary>
            /// <param name="dataRow">The data row to save the changes to.</param>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortParametersRow dataRow)
            {
                // This overload passes SetNull as true, so null flags sent by the client clear the
                // stored columns.
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortParametersRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = (LanvaNex.Datamanager.DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    // Each column is written only when its value differs from the stored one. This
                    // applies to PortID, Name and ValueType.
                    if (!m_PortID.Equals(dataRow.PortID))
                    {
                        dataRow.PortID = m_PortID;
                    }

                    if (!m_Name.Equals(dataRow.Name))
                    {
                        dataRow.Name = m_Name;
                    }

                    if (!m_ValueType.Equals(dataRow.ValueType))
                    {
                        dataRow.ValueType = m_ValueType;
                    }

                    // Each nullable column follows the same rule. A non-null value is written when
                    // the row is null or holds a different value. A null flag clears the column
                    // only when SetNull is true. With SetNull false, a null from the client leaves
                    // the stored value unchanged.
                    if (!m_ValueString_Is_Null)
                    {
                        if (dataRow.IsValueStringNull() || (!m_ValueString.Equals(dataRow.ValueString)))
                        {
                            dataRow.ValueString = m_ValueString;
                        }
                    }
                    else if (!dataRow.IsValueStringNull() && SetNull)
                    {
                        dataRow.SetValueStringNull();
                    }

                    if (!m_ValueText_Is_Null)
                    {
                        if (dataRow.IsValueTextNull() || (!m_ValueText.Equals(dataRow.ValueText)))
                        {
                            dataRow.ValueText = m_ValueText;
                        }
                    }
                    else if (!dataRow.IsValueTextNull() && SetNull)
                    {
                        dataRow.SetValueTextNull();
                    }

                    if (!m_ValueInt_Is_Null)
                    {
                        if (dataRow.IsValueIntNull() || (!m_ValueInt.Equals(dataRow.ValueInt)))
                        {
                            dataRow.ValueInt = m_ValueInt;
                        }
                    }
                    else if (!dataRow.IsValueIntNull() && SetNull)
                    {
                        dataRow.SetValueIntNull();
                    }

                    if (!m_ValueDecimal_Is_Null)
                    {
                        if (dataRow.IsValueDecimalNull() || (!m_ValueDecimal.Equals(dataRow.ValueDecimal)))
                        {
                            dataRow.ValueDecimal = m_ValueDecimal;
                        }
                    }
                    else if (!dataRow.IsValueDecimalNull() && SetNull)
                    {
                        dataRow.SetValueDecimalNull();
                    }

                    if (!m_ValueGuid_Is_Null)
                    {
                        if (dataRow.IsValueGuidNull() || (!m_ValueGuid.Equals(dataRow.ValueGuid)))
                        {
                            dataRow.ValueGuid = m_ValueGuid;
                        }
                    }
                    else if (!dataRow.IsValueGuidNull() && SetNull)
                    {
                        dataRow.SetValueGuidNull();
                    }

                    if (!m_ValueBinary_Is_Null)
                    {
                        if (dataRow.IsValueBinaryNull() || (!m_ValueBinary.Equals(dataRow.ValueBinary)))
                        {
                            dataRow.ValueBinary = m_ValueBinary;
                        }
                    }
                    else if (!dataRow.IsValueBinaryNull() && SetNull)
                    {
                        dataRow.SetValueBinaryNull();
                    }

                    if (!m_ValueBit_Is_Null)
                    {
                        if (dataRow.IsValueBitNull() || (!m_ValueBit.Equals(dataRow.ValueBit)))
                        {
                            dataRow.ValueBit = m_ValueBit;
                        }
                    }
                    else if (!dataRow.IsValueBitNull() && SetNull)
                    {
                        dataRow.SetValueBitNull();
                    }
                }
                catch (System.Exception)
                {
                    if (dataRow != null)
                    {
                        // RejectChanges rolls the whole row back to its last accepted values. A
                        // failure partway through therefore leaves no half-applied edit, and the
                        // exception is rethrown.
                        dataRow.RejectChanges();
                    }

                    throw;
                }
            }//ExcecuteChanges


            /// <summary>
            /// Runs the changes in this instance and returns the modified data row.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortParametersRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Runs the changes in this instance (if desired) and returns the modified data row.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortParametersRow GetBoundDataRow(bool applyChanges)
            {
                // Get the row stored in the internal dataset and make sure it's okay.
                LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow dataRow = (LanvaNex.Datamanager.DataSetIppbxServer.PortParametersRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState ==DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TPortParameterEntry is no longer valid.", false);
                }

                // Apply the changes to the existing data row, so changes can be verified by the client;
                // Necessary only if no error occured while updating and the row was not marked as deleted (in case DB-Update is not cancelled).
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref dataRow);
                }

                // Return the stored row.
                return dataRow;
            }//GetBoundDataRow

            /// <summary>
            /// Returns the DataSet the data row corresponding to ´m_DataRowId´ is stored in.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    return (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    // Any failure to resolve the row id to a row and its dataset is reported as
                    // the same concurrency exception.
                    throw new SDBConcurrencyException("TPortParameterEntry is no longer valid.", false);
                }
            }//GetBoundDataSet

            /// <summary>
            /// Creates a new DataSetIppbxServer.PortParametersRow that is not bound to this TPortParameterEntry.
            /// </summary>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortParametersRow GetUnboundDataRow()
            {
                // A fresh dataset is created so that the new row belongs to a throwaway table and
                // is never added to any bound dataset.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return CreateDataRow(dataSet.PortParameters);
            }

            /// <summary>
            /// Creates a new DataSetIppbxServer.PortParametersRow instance with contents from this TPortParameterEntry instance
            /// and adds that row to the given dataset.
            /// </summary>
            /// <param name="dataSet">The dataset to add the new row to.</param>
            /// <returns></returns>
            public virtual DataSetIppbxServer.PortParametersRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                DataSetIppbxServer.PortParametersRow dataRow = CreateDataRow(dataSet.PortParameters);
                // The row joins the caller's dataset in the Added state. This entry's row id stays
                // empty, so the entry remains unbound.
                dataSet.PortParameters.AddPortParametersRow(dataRow);
                return dataRow;
            }//AddToDataSet

            /// <summary>
            /// Writes the deletion of this TPortParameterEntry instance to the internal dataset.
            /// </summary>
            public virtual void Delete()
            {
                // The stored row is looked up with changes applied, then marked deleted. This
                // throws the concurrency exception if the row is already detached. A row that is
                // already Deleted is deleted again without changes being applied.
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Modifies the PortID foreign key according to passed arguments.
            /// </summary>
            /// <param name="valuePortID">The new value for the PortID foreign key.</param>
            public virtual void SetForeignKey(int valuePortID)
            {
                // This changes only the transport field. The stored row picks up the new PortID
                // when its changes are next applied, or when a new row is created from this entry.
                m_PortID = valuePortID;
            }//SetForeignKey


        }//TPortParameterEntry

    }//TPortParameterEnum

}//RenviLix.Transport
