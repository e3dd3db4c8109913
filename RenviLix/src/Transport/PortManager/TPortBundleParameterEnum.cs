/*
 * Carries the rows of the PortBundleParameters table across a data-contract boundary and writes
 * them back. Each row has a name, a ValueType and seven nullable value columns (String, Text, Int,
 * Decimal, Guid, Binary, Bit). Each entry keeps a field plus an _Is_Null flag for each of those
 * columns: Init sets the flags from the row, and CreateDataRow and ExecuteChanges read them, so a
 * database null travels as a flag and not as a field value. Rows move through the same cycle as
 * the other enums: build entries (bound when forUpdate is true), let the caller change or move
 * them, then UpdateDataSet adds, updates or deletes rows.
 */
namespace RenviLix.Transport.PortManager
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;


    /// <summary>
    /// The 'TPortBundleParameterEnum' object can be tranported via
    /// web services. Consumer application may then instanciate a proxy
    /// object and perform operations on it without need to
    /// know intrinsic details.
    /// </summary>
    [DataContract]
    public class TPortBundleParameterEnum : RenviLix.Transport.TEnum
    {

        /// <summary>
        /// UpdateDataSet turns each of these into a new or updated row of PortBundleParameters;
        /// SetForeignKey changes only this array.
        /// </summary>
        [DataMember]
        public TPortBundleParameterEntry[] PortBundleParametersEntries;
        /// <summary>
        /// Every constructor leaves this empty. UpdateDataSet deletes the row of each bound entry
        /// in it and ignores entries whose m_DataRowId is empty.
        /// </summary>
        [DataMember]
        public TPortBundleParameterEntry[] PortBundleParametersDeletedEntries;

        /// <summary>
        /// Both arrays stay null, so they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey runs.
        /// </summary>
        public TPortBundleParameterEnum()
        {

        }

        /// <summary>
        /// Uses forUpdate true, so UpdateDataSet later treats every entry as an existing row.
        /// </summary>
        public TPortBundleParameterEnum(DataSetPortManager dataSet) : this(dataSet, true)
        {

        }

        /// <summary>
        /// With forUpdate true, each row is registered in DataRowStore as it is read, so building
        /// the object adds one store entry per row of the table.
        /// </summary>
        public TPortBundleParameterEnum(DataSetPortManager dataSet, bool forUpdate)
        {
            // ADO.NET
            // existing rows
            for (int i = 0; i < dataSet.PortBundleParameters.Rows.Count; i++)
            {
                // objectList comes from the base class; entries are collected there and copied
                // into the typed array below, because the data-contract member is an array.
                objectList.Add(new TPortBundleParameterEntry((DataSetPortManager.PortBundleParametersRow)
                      dataSet.PortBundleParameters.Rows[i],
                      forUpdate));
            }

            PortBundleParametersEntries = new
               TPortBundleParameterEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];

            }

            // Empty, not null, so the deleted-entry loops have nothing to do until the caller
            // fills this.
            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];

        }

        /// <summary>
        /// Each entry is bound, because the one-argument entry constructor passes true to Init.
        /// </summary>
        public TPortBundleParameterEnum(DataRow[] rows)
        {
            // ADO.NET
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleParameterEntry((DataSetPortManager.PortBundleParametersRow)
                   rows[i]));
            }

            PortBundleParametersEntries = new
               TPortBundleParameterEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];

            }

            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];

        }

        /// <summary>
        /// Every element must be a PortBundleParametersRow, otherwise the cast throws
        /// InvalidCastException; the array order becomes the entry order.
        /// </summary>
        public TPortBundleParameterEnum(DataRow[] rows, bool forUpdate)
        {
            // ADO.NET
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleParameterEntry((DataSetPortManager.PortBundleParametersRow)
                   rows[i],
                   forUpdate));
            }

            PortBundleParametersEntries = new
               TPortBundleParameterEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];

            }

            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];

        }

        /// <summary>
        /// Example: a bound entry whose row holds ValueInt 5 while m_ValueInt is 9 sets the row's
        /// ValueInt to 9. An unbound entry becomes an Added row in ds. A bound entry in the deleted
        /// list gets its row deleted. Updates and deletes act on the DataSet that owns each bound
        /// row, which may differ from ds.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPortManager ds)
        {
            // ADO.NET
            for (int i = 0; (i < PortBundleParametersEntries.Length); i++)
            {
                if (PortBundleParametersEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    PortBundleParametersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called only for its side effect. This path always reaches ExecuteChanges
                    // with SetNull true, so an entry flag that is set clears the matching column
                    // in the row.
                    PortBundleParametersEntries[i].GetBoundDataRow();
                }
            }

            for (int i = 0; (i < PortBundleParametersDeletedEntries.Length); i++)
            {
                if ((!PortBundleParametersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty)))
                {
                    PortBundleParametersDeletedEntries[i].Delete();
                }
            }

        }

        /// <summary>
        /// Every entry in both arrays has its row looked up, updated with the entry's values and
        /// then deleted.
        /// </summary>
        public virtual void Delete()
        {
            // ADO.NET
            for (int i = 0; (i < PortBundleParametersEntries.Length); i++)
            {
                PortBundleParametersEntries[i].Delete();
            }

            for (int i = 0; (i < PortBundleParametersDeletedEntries.Length); i++)
            {
                PortBundleParametersDeletedEntries[i].Delete();
            }
            
        }

        /// <summary>
        /// Only the live entries' fields change; the rows pick up the id when UpdateDataSet writes
        /// them.
        /// </summary>
        public virtual void SetForeignKey(int valuePortBundleID)
        {
            for (int i = 0; (i < PortBundleParametersEntries.Length); i++)
            {
                PortBundleParametersEntries[i].SetForeignKey(valuePortBundleID);
            }
        }

        /// <summary>
        /// One parameter row as public fields. Each nullable value column is held as a field plus
        /// an _Is_Null flag, and the flag, not the field, decides whether the column is null when
        /// the entry is written back.
        /// </summary>
        [DataContract]
        public class TPortBundleParameterEntry
        {

            // ' Indicates Id of corresponding row in DataSet
            [DataMember]
            public Guid m_DataRowId;

            [DataMember]
            public Int32 m_EntryID;

            [DataMember]
            public bool m_EntryID_Is_Null;

            [DataMember]
            public Int32 m_PortBundleID;

            [DataMember]
            public bool m_PortBundleID_Is_Null;

            [DataMember]
            public string m_Name;

            [DataMember]
            public bool m_Name_Is_Null;

            [DataMember]
            public Int16 m_ValueType;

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
            public Int32 m_ValueInt;

            [DataMember]
            public bool m_ValueInt_Is_Null;

            [DataMember]
            public decimal m_ValueDecimal;

            [DataMember]
            public bool m_ValueDecimal_Is_Null;

            [DataMember]
            public Guid m_ValueGuid;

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

            public TPortBundleParameterEntry()
            {
            }

            public TPortBundleParameterEntry(DataSetPortManager.PortBundleParametersRow dataRow)
            {
                Init(dataRow, true);
            }

            public TPortBundleParameterEntry(DataSetPortManager.PortBundleParametersRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetPortManager.PortBundleParametersRow dataRow)
            {
                Init(dataRow, true);
            }

            public virtual void Init(DataSetPortManager.PortBundleParametersRow dataRow, bool forUpdate)
            {

                // With forUpdate the entry is bound to its row; without it the id is empty and
                // UpdateDataSet adds the entry as a new row.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;

                // EntryID, PortBundleID, Name and ValueType are read without a null test, so those
                // columns must hold values when Init runs.
                m_EntryID = dataRow.EntryID;

                m_PortBundleID = dataRow.PortBundleID;

                m_Name = dataRow.Name;

                m_ValueType = dataRow.ValueType;

                // Each nullable column is read only after its null test, because the typed
                // accessor throws on DBNull. When the column is null, the flag is set and the
                // field keeps its default; for example, m_ValueInt stays 0 and m_ValueString stays
                // null.
                m_ValueString_Is_Null = dataRow.IsValueStringNull();
                if ((!dataRow.IsValueStringNull()))
                {
                    m_ValueString = dataRow.ValueString;
                }

                m_ValueText_Is_Null = dataRow.IsValueTextNull();
                if ((!dataRow.IsValueTextNull()))
                {
                    m_ValueText = dataRow.ValueText;
                }

                m_ValueInt_Is_Null = dataRow.IsValueIntNull();
                if ((!dataRow.IsValueIntNull()))
                {
                    m_ValueInt = dataRow.ValueInt;
                }

                m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
                if ((!dataRow.IsValueDecimalNull()))
                {
                    m_ValueDecimal = dataRow.ValueDecimal;
                }

                m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
                if ((!dataRow.IsValueGuidNull()))
                {
                    m_ValueGuid = dataRow.ValueGuid;
                }

                m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
                if ((!dataRow.IsValueBinaryNull()))
                {
                    m_ValueBinary = dataRow.ValueBinary;
                }

                m_ValueBit_Is_Null = dataRow.IsValueBitNull();
                if ((!dataRow.IsValueBitNull()))
                {
                    m_ValueBit = dataRow.ValueBit;
                }

            }

            /// <summary>
            /// EntryID is not assigned here, so m_EntryID does not reach the new row; the other
            /// non-null columns are copied directly.
            /// </summary>
            public virtual DataSetPortManager.PortBundleParametersRow CreateDataRow(DataSetPortManager.PortBundleParametersDataTable dataTable)
            {
                DataSetPortManager.PortBundleParametersRow dataRow = dataTable.NewPortBundleParametersRow();

                dataRow.PortBundleID = m_PortBundleID;
                dataRow.Name = m_Name;
                dataRow.ValueType = m_ValueType;
                // A set flag takes priority over the field: with m_ValueString_Is_Null true the
                // column becomes DBNull even if m_ValueString holds text, and the same holds for
                // each of the value columns below.
                if ((m_ValueString_Is_Null))
                {
                    dataRow.SetValueStringNull();
                }
                else
                {
                    dataRow.ValueString = m_ValueString;
                }
                if ((m_ValueText_Is_Null))
                {
                    dataRow.SetValueTextNull();
                }
                else
                {
                    dataRow.ValueText = m_ValueText;
                }
                if ((m_ValueInt_Is_Null))
                {
                    dataRow.SetValueIntNull();
                }
                else
                {
                    dataRow.ValueInt = m_ValueInt;
                }
                if ((m_ValueDecimal_Is_Null))
                {
                    dataRow.SetValueDecimalNull();
                }
                else
                {
                    dataRow.ValueDecimal = m_ValueDecimal;
                }
                if ((m_ValueGuid_Is_Null))
                {
                    dataRow.SetValueGuidNull();
                }
                else
                {
                    dataRow.ValueGuid = m_ValueGuid;
                }
                if ((m_ValueBinary_Is_Null))
                {
                    dataRow.SetValueBinaryNull();
                }
                else
                {
                    dataRow.ValueBinary = m_ValueBinary;
                }
                if ((m_ValueBit_Is_Null))
                {
                    dataRow.SetValueBitNull();
                }
                else
                {
                    dataRow.ValueBit = m_ValueBit;
                }
                return dataRow;
            }

            internal virtual void ExecuteChanges(ref DataSetPortManager.PortBundleParametersRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Each nullable column follows one rule. If the flag is false and the row is null or
            /// different, the field is assigned. If the flag is true and the row holds a value, the
            /// column is set to DBNull only when SetNull is true; otherwise it is left alone. With
            /// SetNull false, a null in the entry never erases a value in the row. Any exception
            /// rolls the row back and is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortManager.PortBundleParametersRow dataRow, bool SetNull)
            {

                DataSetPortManager dataSet = (DataSetPortManager)dataRow.Table.DataSet;

                try
                {

                    if ((!m_PortBundleID.Equals(dataRow.PortBundleID)))
                    {
                        dataRow.PortBundleID = m_PortBundleID;
                    }

                    // m_Name must not be null: Equals on a null string throws here, which leads to
                    // the rollback below.
                    if ((!m_Name.Equals(dataRow.Name)))
                    {
                        dataRow.Name = m_Name;
                    }


                    if ((!m_ValueType.Equals(dataRow.ValueType)))
                    {
                        dataRow.ValueType = m_ValueType;
                    }

                    if (!(m_ValueString_Is_Null))
                    {
                        // The null test comes first, and || short-circuits, so the typed getter is
                        // never read on a DBNull column.
                        if (((dataRow.IsValueStringNull()) || (!m_ValueString.Equals(dataRow.ValueString))))
                        {
                            dataRow.ValueString = m_ValueString;
                        }
                    }
                    else
                    {
                        // Example: flag true and the row holds abc: SetNull true makes the column
                        // DBNull, while SetNull false leaves abc. Flag true and the row already
                        // null: nothing is written.
                        if ((!dataRow.IsValueStringNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueStringNull();
                            }
                        }
                    }

                    if (!(m_ValueText_Is_Null))
                    {
                        if (((dataRow.IsValueTextNull()) || (!m_ValueText.Equals(dataRow.ValueText))))
                        {
                            dataRow.ValueText = m_ValueText;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueTextNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueTextNull();
                            }
                        }
                    }

                    if (!(m_ValueInt_Is_Null))
                    {
                        if (((dataRow.IsValueIntNull()) || (!m_ValueInt.Equals(dataRow.ValueInt))))
                        {
                            dataRow.ValueInt = m_ValueInt;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueIntNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueIntNull();
                            }
                        }
                    }

                    if (!(m_ValueDecimal_Is_Null))
                    {
                        if (((dataRow.IsValueDecimalNull()) || (!m_ValueDecimal.Equals(dataRow.ValueDecimal))))
                        {
                            dataRow.ValueDecimal = m_ValueDecimal;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueDecimalNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueDecimalNull();
                            }
                        }
                    }

                    if (!(m_ValueGuid_Is_Null))
                    {
                        if (((dataRow.IsValueGuidNull()) || (!m_ValueGuid.Equals(dataRow.ValueGuid))))
                        {
                            dataRow.ValueGuid = m_ValueGuid;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueGuidNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueGuidNull();
                            }
                        }
                    }

                    if (!(m_ValueBinary_Is_Null))
                    {
                        // Equals on byte[] compares references, so an array with the same bytes
                        // but a different instance counts as different and is assigned.
                        if (((dataRow.IsValueBinaryNull()) || (!m_ValueBinary.Equals(dataRow.ValueBinary))))
                        {
                            dataRow.ValueBinary = m_ValueBinary;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueBinaryNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueBinaryNull();
                            }
                        }
                    }

                    if (!(m_ValueBit_Is_Null))
                    {
                        if (((dataRow.IsValueBitNull()) || (!m_ValueBit.Equals(dataRow.ValueBit))))
                        {
                            dataRow.ValueBit = m_ValueBit;
                        }
                    }
                    else
                    {
                        if ((!dataRow.IsValueBitNull()))
                        {
                            if ((SetNull == true))
                            {
                                dataRow.SetValueBitNull();
                            }
                        }
                    }

                }
                catch (Exception)
                {
                    if ((dataRow != null))
                    {
                        // RejectChanges returns the row to its last accepted values, undoing every
                        // column changed above. For a row in Added state it removes the row from
                        // its table.
                        dataRow.RejectChanges();
                    }

                    throw;
                }

            }


            public virtual DataSetPortManager.PortBundleParametersRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row by m_DataRowId. A Detached row is reported as
            /// SDBConcurrencyException. A Deleted row is returned unchanged, because ADO.NET throws
            /// on writes to it.
            /// </summary>
            public virtual DataSetPortManager.PortBundleParametersRow GetBoundDataRow(bool applyChanges)
            {
                
                DataRow dataRow = DataRowStore.Instance[m_DataRowId].dataRow;

                if ((dataRow.RowState == DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
                }

                DataSetPortManager.PortBundleParametersRow rowTypeDataRow =
                   (DataSetPortManager.PortBundleParametersRow)dataRow;

                if ((applyChanges && (rowTypeDataRow.RowState != DataRowState.Deleted)))
                {
                    ExecuteChanges(ref rowTypeDataRow);
                }

                return rowTypeDataRow;
            }

            /// <summary>
            /// Any exception from the store lookup or the cast is turned into
            /// SDBConcurrencyException; no values are written to the row.
            /// </summary>
            public virtual DataSetPortManager GetBoundDataSet()
            {
                DataSetPortManager dataSet;

                try
                {
                    DataRow dataRow;

                    dataRow = DataRowStore.Instance[m_DataRowId].dataRow;
                    dataSet = (DataSetPortManager)dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
                }

                return dataSet;
            }

            /// <summary>
            /// A fresh DataSetPortManager holds the row, and the row is never added, so the caller
            /// gets a detached copy with the entry's values and null flags applied.
            /// </summary>
            public virtual DataSetPortManager.PortBundleParametersRow GetUnboundDataRow()
            {
                DataSetPortManager dataSet = new DataSetPortManager();

                return CreateDataRow(dataSet.PortBundleParameters);

            }

            /// <summary>
            /// Through CreateDataRow, the null flags decide which value columns are DBNull in the
            /// added row. m_DataRowId stays empty, so the entry is still unbound afterwards.
            /// </summary>
            public virtual DataSetPortManager.PortBundleParametersRow AddToDataSet(ref DataSetPortManager dataSet)
            {
                DataSetPortManager.PortBundleParametersRow thisRow = CreateDataRow(dataSet.PortBundleParameters);
                dataSet.PortBundleParameters.AddPortBundleParametersRow(thisRow);
                return thisRow;
            }

            /// <summary>
            /// GetBoundDataRow() writes the entry's values before the delete. ADO.NET removes an
            /// Added row at once; any other row stays marked Deleted until AcceptChanges.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();

            }

            /// <summary>
            /// Only the field changes; the row takes the new value at the next ExecuteChanges or
            /// CreateDataRow.
            /// </summary>
            public virtual void SetForeignKey(int valuePortBundleID)
            {
            	m_PortBundleID = valuePortBundleID;
            }

        }

    }
}
