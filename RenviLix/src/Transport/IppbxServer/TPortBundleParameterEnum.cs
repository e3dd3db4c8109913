/*
 * Moves PortBundleParameters rows, whose value columns may be null, between a typed DataSet and
 * serializable entries. For each nullable value column an entry keeps a value and an _Is_Null
 * flag: Init fills both from the row, and CreateDataRow and ExecuteChanges turn a true flag back
 * into a null column. Constructors build entries that are either bound through a DataRowStore Guid
 * or unbound with Guid.Empty. UpdateDataSet then inserts unbound entries, writes bound ones back
 * and deletes the bound rows listed as deleted. EntryID is read from rows but never written to
 * one.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport.IppbxServer
{
    [DataContract]
    public class TPortBundleParameterEnum : TEnum
    {
        /// <summary>
        /// Live entries; UpdateDataSet inserts each unbound one into the given DataSet and writes
        /// each bound one back to its stored row.
        /// </summary>
        [DataMember]
        public TPortBundleParameterEntry[] PortBundleParametersEntries;
        /// <summary>
        /// Entries whose rows are to be removed. Every constructor that takes rows sets this to an
        /// empty array, so UpdateDataSet and Delete can loop over it without a null check.
        /// </summary>
        [DataMember]
        public TPortBundleParameterEntry[] PortBundleParametersDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null, while UpdateDataSet, Delete and SetForeignKey read their
        /// Length, so the arrays must be filled first.
        /// </summary>
        public TPortBundleParameterEnum() { }

        /// <summary>
        /// Binds every entry to its row, so each can later be updated or deleted.
        /// </summary>
        public TPortBundleParameterEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet) : this(dataSet, true) { }
        
        public TPortBundleParameterEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i;

            // Each row is cast to the typed row, so a row of another table throws
            // InvalidCastException. Entries are gathered in the inherited objectList before being
            // copied into the typed array.
            for (i = 0; i < dataSet.PortBundleParameters.Rows.Count; i++)
            {
                objectList.Add(new TPortBundleParameterEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow)dataSet.PortBundleParameters.Rows[i], forUpdate));
            }
            PortBundleParametersEntries = new TPortBundleParameterEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];
            }
            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];

        }

        /// <summary>
        /// Uses the single-argument entry constructor, which binds every entry just as forUpdate
        /// true does.
        /// </summary>
        public TPortBundleParameterEnum(System.Data.DataRow[] rows)
        {
            int i;

            for (i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleParameterEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow)rows[i]));
            }
            PortBundleParametersEntries = new TPortBundleParameterEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];
            }
            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];
        }

        /// <summary>
        /// With forUpdate false the entries keep Guid.Empty, so UpdateDataSet inserts them as new
        /// rows instead of updating these ones.
        /// </summary>
        public TPortBundleParameterEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i;

            for (i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleParameterEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow)rows[i], forUpdate));
            }
            PortBundleParametersEntries = new TPortBundleParameterEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleParametersEntries[i] = (TPortBundleParameterEntry)objectList[i];
            }
            PortBundleParametersDeletedEntries = new TPortBundleParameterEntry[0];

        }

        /// <summary>
        /// Adds and updates run before deletes. Bound entries change the DataSet their stored row
        /// belongs to, which need not be ds; only unbound entries are added to ds.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer ds)
        {
            int i;

            for (i = 0; i < PortBundleParametersEntries.Length; i++)
            {
                // Guid.Empty means the entry has no row yet, so a row is created. Otherwise
                // GetBoundDataRow is called only so that it copies the entry's fields onto the
                // stored row.
                if (PortBundleParametersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // Add
                    PortBundleParametersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Update
                    PortBundleParametersEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; i < PortBundleParametersDeletedEntries.Length; i++)
            {
                // A deleted entry that was never bound has no row to remove and is skipped.
                if (!PortBundleParametersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // Delete
                    PortBundleParametersDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Neither loop checks for Guid.Empty, so every entry in both arrays has to be bound. Each
        /// entry's values are written to its row before the row is deleted.
        /// </summary>
        public virtual void Delete()
        {
            int i;

            for (i = 0; i < PortBundleParametersEntries.Length; i++)
            {
                // Delete
                PortBundleParametersEntries[i].Delete();
            }
            for (i = 0; i < PortBundleParametersDeletedEntries.Length; i++)
            {
                // Delete
                PortBundleParametersDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Only live entries get the key, and it reaches rows at the next UpdateDataSet. For
        /// example, after SetForeignKey(7), new rows get PortBundleID 7 and bound rows with another
        /// value are overwritten.
        /// </summary>
        public virtual void SetForeignKey(int valuePortBundleID)
        {
            for (int i = 0; i < PortBundleParametersEntries.Length; i++)
            {
                PortBundleParametersEntries[i].SetForeignKey(valuePortBundleID);
            }
        }

        [DataContract]
        public class TPortBundleParameterEntry
        {
            /// <summary>
            /// Key of the row in DataRowStore, or Guid.Empty when the entry has no row to update.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_EntryID;
            /// <summary>
            /// The flags of EntryID, PortBundleID, Name and ValueType are never set or read here,
            /// so they stay false; only the seven value columns use their flags.
            /// </summary>
            [DataMember]
            public bool m_EntryID_Is_Null;
            [DataMember]
            public int m_PortBundleID;
            [DataMember]
            public bool m_PortBundleID_Is_Null;
            [DataMember]
            public string m_Name;
            [DataMember]
            public bool m_Name_Is_Null;
            /// <summary>
            /// No code here checks ValueType against which value columns are filled, so any
            /// combination of values is carried as it is.
            /// </summary>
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

            public TPortBundleParameterEntry() { }
            public TPortBundleParameterEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow) { Init(dataRow, true); }
            public TPortBundleParameterEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow, bool forUpdate) { Init(dataRow, forUpdate); }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow) { Init(dataRow, true); }

            /// <summary>
            /// With forUpdate the entry is bound to its row; without it m_DataRowId is Guid.Empty and
            /// UpdateDataSet adds the entry as a new row. For each nullable column the flag is taken
            /// from the row and the value is read only when it is not null, because reading a null
            /// typed column throws. For example, a null ValueInt leaves m_ValueInt at 0 with
            /// m_ValueInt_Is_Null true.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow, bool forUpdate) 
            { 
                // The Guid returned by DataRowStore.Add is what GetBoundDataRow and
                // GetBoundDataSet look up later.
                if (forUpdate)
                    m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                // These four columns are read with no null check, and their _Is_Null flags are
                // left false.
                m_EntryID = dataRow.EntryID;
                m_PortBundleID = dataRow.PortBundleID;
                m_Name = dataRow.Name;
                m_ValueType = dataRow.ValueType;
                m_ValueString_Is_Null = dataRow.IsValueStringNull();
                if (!dataRow.IsValueStringNull()) { m_ValueString = dataRow.ValueString; }

                m_ValueText_Is_Null = dataRow.IsValueTextNull();
                if (!dataRow.IsValueTextNull()) { m_ValueText = dataRow.ValueText; }

                m_ValueInt_Is_Null = dataRow.IsValueIntNull();
                if (!dataRow.IsValueIntNull()) { m_ValueInt = dataRow.ValueInt; }

                m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
                if (!dataRow.IsValueDecimalNull()) { m_ValueDecimal = dataRow.ValueDecimal; }

                m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
                if (!dataRow.IsValueGuidNull()) { m_ValueGuid = dataRow.ValueGuid; }

                // A null column leaves the field at its default, for example m_ValueBinary null or
                // m_ValueGuid Guid.Empty, with the matching flag true.
                m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
                if (!dataRow.IsValueBinaryNull()) { m_ValueBinary = dataRow.ValueBinary; }

                m_ValueBit_Is_Null = dataRow.IsValueBitNull();
                if (!dataRow.IsValueBitNull()) { m_ValueBit = dataRow.ValueBit; }
            }

            /// <summary>
            /// EntryID is not set, so the new row keeps that column's default in dataTable. Each
            /// flag decides between the stored value and an explicit null, so an entry with
            /// m_ValueText_Is_Null true gives a null ValueText even if m_ValueText holds text.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow CreateDataRow(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow = dataTable.NewPortBundleParametersRow();

                dataRow.PortBundleID = m_PortBundleID;
                dataRow.Name = m_Name;
                dataRow.ValueType = m_ValueType;
                if (!m_ValueString_Is_Null) { dataRow.ValueString = m_ValueString; } else { dataRow.SetValueStringNull(); }
                if (!m_ValueText_Is_Null) { dataRow.ValueText = m_ValueText; } else { dataRow.SetValueTextNull(); }
                if (!m_ValueInt_Is_Null) { dataRow.ValueInt = m_ValueInt; } else { dataRow.SetValueIntNull(); }
                if (!m_ValueDecimal_Is_Null) { dataRow.ValueDecimal = m_ValueDecimal; } else { dataRow.SetValueDecimalNull(); }
                if (!m_ValueGuid_Is_Null) { dataRow.ValueGuid = m_ValueGuid; } else { dataRow.SetValueGuidNull(); }
                if (!m_ValueBinary_Is_Null) { dataRow.ValueBinary = m_ValueBinary; } else { dataRow.SetValueBinaryNull(); }
                if (!m_ValueBit_Is_Null) { dataRow.ValueBit = m_ValueBit; } else { dataRow.SetValueBitNull(); }
                return dataRow;
            }

            /// <summary>
            /// This overload passes SetNull true, so columns whose flag is true are cleared on the
            /// row.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow) { ExecuteChanges(ref dataRow, true); }

            /// <summary>
            /// Writes only the columns that differ, and never writes EntryID. With a flag false,
            /// the value is written when the row holds null or a different value; with it true, the
            /// column is cleared only if SetNull is true. Example: m_ValueInt_Is_Null true and row
            /// ValueInt 5 gives null with SetNull true and leaves 5 with SetNull false. On any
            /// exception RejectChanges rolls the whole row back to its last accepted values and the
            /// exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = (LanvaNex.Datamanager.DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    if (!m_PortBundleID.Equals(dataRow.PortBundleID)) dataRow.PortBundleID = m_PortBundleID;
                    if (!m_Name.Equals(dataRow.Name)) dataRow.Name = m_Name;
                    if (!m_ValueType.Equals(dataRow.ValueType)) dataRow.ValueType = m_ValueType;
                    // The row's null test comes first, so the typed getter is never read on a null
                    // column.
                    if (!m_ValueString_Is_Null) { if (dataRow.IsValueStringNull() || !m_ValueString.Equals(dataRow.ValueString)) dataRow.ValueString = m_ValueString; }
                    else { if (!dataRow.IsValueStringNull() && SetNull) dataRow.SetValueStringNull(); }
                    if (!m_ValueText_Is_Null) { if (dataRow.IsValueTextNull() || !m_ValueText.Equals(dataRow.ValueText)) dataRow.ValueText = m_ValueText; }
                    else { if (!dataRow.IsValueTextNull() && SetNull) dataRow.SetValueTextNull(); }
                    if (!m_ValueInt_Is_Null) { if (dataRow.IsValueIntNull() || !m_ValueInt.Equals(dataRow.ValueInt)) dataRow.ValueInt = m_ValueInt; }
                    else { if (!dataRow.IsValueIntNull() && SetNull) dataRow.SetValueIntNull(); }
                    if (!m_ValueDecimal_Is_Null) { if (dataRow.IsValueDecimalNull() || !m_ValueDecimal.Equals(dataRow.ValueDecimal)) dataRow.ValueDecimal = m_ValueDecimal; }
                    else { if (!dataRow.IsValueDecimalNull() && SetNull) dataRow.SetValueDecimalNull(); }
                    if (!m_ValueGuid_Is_Null) { if (dataRow.IsValueGuidNull() || !m_ValueGuid.Equals(dataRow.ValueGuid)) dataRow.ValueGuid = m_ValueGuid; }
                    else { if (!dataRow.IsValueGuidNull() && SetNull) dataRow.SetValueGuidNull(); }
                    // Equals on byte[] compares references, so equal bytes in a different array
                    // instance, such as one rebuilt by deserialization, are still assigned.
                    if (!m_ValueBinary_Is_Null) { if (dataRow.IsValueBinaryNull() || !m_ValueBinary.Equals(dataRow.ValueBinary)) dataRow.ValueBinary = m_ValueBinary; }
                    else { if (!dataRow.IsValueBinaryNull() && SetNull) dataRow.SetValueBinaryNull(); }
                    if (!m_ValueBit_Is_Null) { if (dataRow.IsValueBitNull() || !m_ValueBit.Equals(dataRow.ValueBit)) dataRow.ValueBit = m_ValueBit; }
                    else { if (!dataRow.IsValueBitNull() && SetNull) dataRow.SetValueBitNull(); }
                }
                catch (System.Exception)
                {
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }
            }

            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow GetBoundDataRow() { return GetBoundDataRow(true); }

            /// <summary>
            /// A Detached row raises SDBConcurrencyException. A Deleted row is returned without
            /// writing the entry's values, because a deleted row's fields cannot be set.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow = (LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState.Equals(System.Data.DataRowState.Detached)) throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
                if (applyChanges && !dataRow.RowState.Equals(System.Data.DataRowState.Deleted)) ExecuteChanges(ref dataRow);
                return dataRow;
            }

            /// <summary>
            /// Any exception from the store lookup, the row's table or the cast is reported as
            /// SDBConcurrencyException.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetIppbxServer)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// The row comes from a fresh, otherwise empty DataSet and is never added to its table,
            /// so it stays Detached and touches no shared data.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = new LanvaNex.Datamanager.DataSetIppbxServer();
                return CreateDataRow(ds.PortBundleParameters);
            }

            /// <summary>
            /// The row is added in the Added state, but m_DataRowId stays as it was. The entry
            /// therefore remains unbound, and a second UpdateDataSet with it adds another row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow AddToDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer dataSet)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleParametersRow dataRow = CreateDataRow(dataSet.PortBundleParameters);
                dataSet.PortBundleParameters.AddPortBundleParametersRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// GetBoundDataRow first writes the entry's values onto the row. For a row in the Added
            /// state, DataRow.Delete then removes it from the table instead of marking it deleted.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Changes only the field; the row gets the new key when UpdateDataSet creates or
            /// writes back this entry.
            /// </summary>
            public virtual void SetForeignKey(int valuePortBundleID)
            {
                m_PortBundleID = valuePortBundleID;
            }
        }
    }
}
