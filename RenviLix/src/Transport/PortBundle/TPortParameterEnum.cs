/*
 * Mirrors the PortParameters table of a DataSetPortBundle as serializable entries and writes edits
 * back to it. Each entry is a named value spread over several typed value columns. The row-reading
 * constructors turn rows into TPortParameterEntry objects, optionally registering each row in
 * DataRowStore. UpdateDataSet inserts entries whose id is Guid.Empty, pushes field values into
 * bound rows and deletes the rows listed in PortParametersDeletedEntries. Each value column
 * travels with an _Is_Null flag, which Init, CreateDataRow and ExecuteChanges keep in step with
 * DBNull in the row. SetForeignKey has to come before UpdateDataSet for a new port ID to be
 * written.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;


namespace RenviLix.Transport.PortBundle
{
    [DataContractAttribute]
    public class TPortParameterEnum : TEnum
    {
        #region Data Members

        /// <summary>
        /// Live entries, filled from objectList in row order by the row-reading constructors.
        /// UpdateDataSet inserts the unbound ones and updates the bound ones.
        /// </summary>
        [DataMemberAttribute]
        public TPortParameterEntry[] PortParametersEntries;
        /// <summary>
        /// Entries whose rows UpdateDataSet deletes. The row-reading constructors leave this array
        /// empty, so the caller has to supply its contents.
        /// </summary>
        [DataMemberAttribute]
        public TPortParameterEntry[] PortParametersDeletedEntries;

        #endregion

        #region Constructors

        /// <summary>
        /// Deserialization constructor. Both arrays remain null until the data contract assigns
        /// them, and the methods below dereference them without a check.
        /// </summary>
        public TPortParameterEnum()
        {
        }
        /// <summary>
        /// Binds every entry, the same as forUpdate true.
        /// </summary>
        public TPortParameterEnum(DataSetPortBundle dataSet) : this(dataSet, true)
        {
        }
        /// <summary>
        /// Converts every row of dataSet.PortParameters in table order. With forUpdate false, the
        /// entries carry Guid.Empty and are inserted as new rows on UpdateDataSet.
        /// </summary>
        public TPortParameterEnum(DataSetPortBundle dataSet, bool forUpdate)
        {
            for (int cx = 0; cx < dataSet.PortParameters.Rows.Count; cx++)
            {
                this.objectList.Add(new TPortParameterEntry((DataSetPortBundle.PortParametersRow)dataSet.PortParameters.Rows[cx], forUpdate));
            }
            // Typed copy of objectList; this array, not objectList, is what gets serialized.
            PortParametersEntries = new TPortParameterEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortParametersEntries[cx] = (TPortParameterEntry)(this.objectList[cx]);
            }
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }
        /// <summary>
        /// Each row must be a PortParametersRow or the cast throws. The one-argument entry
        /// constructor always binds the row.
        /// </summary>
        public TPortParameterEnum(DataRow[] rows)
        {
            for (int cx = 0; cx < rows.Length; cx++)
            {
                this.objectList.Add(new TPortParameterEntry((DataSetPortBundle.PortParametersRow)rows[cx]));
            }
            PortParametersEntries = new TPortParameterEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortParametersEntries[cx] = (TPortParameterEntry)(this.objectList[cx]);
            }
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }
        /// <summary>
        /// Same as the constructor above, with the caller choosing whether to register rows in
        /// DataRowStore.
        /// </summary>
        public TPortParameterEnum(DataRow[] rows, bool forUpdate)
        {
            for (int cx = 0; cx < rows.Length; cx++)
            {
                this.objectList.Add(new TPortParameterEntry((DataSetPortBundle.PortParametersRow)rows[cx], forUpdate));
            }
            PortParametersEntries = new TPortParameterEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortParametersEntries[cx] = (TPortParameterEntry)(this.objectList[cx]);
            }
            PortParametersDeletedEntries = new TPortParameterEntry[0];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Routes each live entry by m_DataRowId. Guid.Empty means the entry is appended to ds; any
        /// other id means its fields are written into the stored row, which need not live in ds.
        /// Example: live ids {Empty, g1} and deleted ids {g2} give one new row in ds, one update
        /// and one delete.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPortBundle ds)
        {
            for (int cx = 0; cx < this.PortParametersEntries.Length; cx++)
            {
                if (this.PortParametersEntries[cx].m_DataRowId.Equals(Guid.Empty))
                {
                    this.PortParametersEntries[cx].AddToDataSet(ref ds);
                }
                else
                {
                    this.PortParametersEntries[cx].GetBoundDataRow();
                }
            }
            for (int cx = 0; cx < this.PortParametersDeletedEntries.Length; cx++)
            {
                // Deleted entries that were never bound have no row to remove, so they are
                // skipped.
                if (!this.PortParametersDeletedEntries[cx].m_DataRowId.Equals(Guid.Empty))
                {
                    this.PortParametersDeletedEntries[cx].Delete();
                }
            }


        }
        /// <summary>
        /// Marks the rows of both arrays deleted, without the Guid.Empty check that UpdateDataSet
        /// applies to the deleted list.
        /// </summary>
        public virtual void Delete()
        {
            for (int cx = 0; cx < this.PortParametersEntries.Length; cx++)
            {
                this.PortParametersEntries[cx].Delete();
            }
            for (int cx = 0; cx < this.PortParametersDeletedEntries.Length; cx++)
            {
                this.PortParametersDeletedEntries[cx].Delete();
            }

        }
        /// <summary>
        /// Deleted entries keep their old port ID. The live entries only update their field, and
        /// the change reaches the row on the next UpdateDataSet.
        /// </summary>
        public virtual void SetForeignKey(int valuePortID)
        {
            for (int cx = 0; cx < this.PortParametersEntries.Length; cx++)
            {
                this.PortParametersEntries[cx].SetForeignKey(valuePortID);
            }

        }

        #endregion

        #region Child Entities

        //
        // TPortParameterEntry
        //
        [DataContractAttribute]
        public class TPortParameterEntry
        {
            #region Data Members

            /// <summary>
            /// DataRowStore key of the source row, or Guid.Empty when the entry should be inserted
            /// as a new row.
            /// </summary>
            [DataMemberAttribute] public Guid m_DataRowId;
            /// <summary>
            /// Copied from the row but never written back by CreateDataRow or ExecuteChanges.
            /// </summary>
            [DataMemberAttribute] public int m_EntryID;
            [DataMemberAttribute] public bool m_EntryID_Is_Null;
            [DataMemberAttribute] public string m_Name;
            [DataMemberAttribute] public bool m_Name_Is_Null;
            [DataMemberAttribute] public short m_ValueType;
            [DataMemberAttribute] public bool m_ValueType_Is_Null;
            [DataMemberAttribute] public string m_ValueString;
            [DataMemberAttribute] public bool m_ValueString_Is_Null;
            [DataMemberAttribute] public string m_ValueText;
            [DataMemberAttribute] public bool m_ValueText_Is_Null;
            [DataMemberAttribute] public int m_ValueInt;
            [DataMemberAttribute] public bool m_ValueInt_Is_Null;
            [DataMemberAttribute] public decimal m_ValueDecimal;
            [DataMemberAttribute] public bool m_ValueDecimal_Is_Null;
            [DataMemberAttribute] public Guid m_ValueGuid;
            [DataMemberAttribute] public bool m_ValueGuid_Is_Null;
            [DataMemberAttribute] public int m_PortID;
            [DataMemberAttribute] public bool m_PortID_Is_Null;
            [DataMemberAttribute] public byte[] m_ValueBinary;
            [DataMemberAttribute] public bool m_ValueBinary_Is_Null;
            [DataMemberAttribute] public bool m_ValueBit;
            [DataMemberAttribute] public bool m_ValueBit_Is_Null;

            #endregion

            #region Constructors

            public TPortParameterEntry()
            {
            }
            /// <summary>
            /// Binds to the row, the same as forUpdate true.
            /// </summary>
            public TPortParameterEntry(DataSetPortBundle.PortParametersRow dataRow)
            {
                Init(dataRow, true);
            }
            public TPortParameterEntry(DataSetPortBundle.PortParametersRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }
            #endregion

            #region Methods

            public virtual void Init(DataSetPortBundle.PortParametersRow dataRow)
            {
                Init(dataRow, true);
            }
            /// <summary>
            /// The optional value columns are read only after their null test, and a null column
            /// leaves its field at the default with the flag set to true. Example: a row whose
            /// ValueInt is DBNull gives m_ValueInt 0 and m_ValueInt_Is_Null true. Name, ValueType
            /// and PortID are copied without a null test.
            /// </summary>
            public virtual void Init(DataSetPortBundle.PortParametersRow dataRow, bool forUpdate)
            {

                // Registering the row is what lets GetBoundDataRow and Delete reach it later;
                // unbound entries cannot be updated in place.
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = Guid.Empty;

                this.m_EntryID = dataRow.EntryID;
                this.m_Name = dataRow.Name;
                this.m_ValueType = dataRow.ValueType;
                this.m_ValueString_Is_Null = dataRow.IsValueStringNull();
                if (!dataRow.IsValueStringNull())
                    this.m_ValueString = dataRow.ValueString;
                this.m_ValueText_Is_Null = dataRow.IsValueTextNull();
                if (!dataRow.IsValueTextNull())
                    this.m_ValueText = dataRow.ValueText;
                this.m_ValueInt_Is_Null = dataRow.IsValueIntNull();
                if (!dataRow.IsValueIntNull())
                    this.m_ValueInt = dataRow.ValueInt;
                this.m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
                if (!dataRow.IsValueDecimalNull())
                    this.m_ValueDecimal = dataRow.ValueDecimal;
                this.m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
                if (!dataRow.IsValueGuidNull())
                    this.m_ValueGuid = dataRow.ValueGuid;
                this.m_PortID = dataRow.PortID;
                this.m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
                if (!dataRow.IsValueBinaryNull())
                    this.m_ValueBinary = dataRow.ValueBinary;
                this.m_ValueBit_Is_Null = dataRow.IsValueBitNull();
                if (!dataRow.IsValueBitNull())
                    this.m_ValueBit = dataRow.ValueBit;

            }
            /// <summary>
            /// Builds a row that follows dataTable's schema without adding it to the table. Each
            /// flag chooses between DBNull and the field's value, so a field value hidden behind a
            /// true flag is never written. EntryID is not set here.
            /// </summary>
            public virtual DataSetPortBundle.PortParametersRow CreateDataRow(DataSetPortBundle.PortParametersDataTable dataTable)
            {
                DataSetPortBundle.PortParametersRow dataRow = dataTable.NewPortParametersRow();
                dataRow.Name = this.m_Name;
                dataRow.ValueType = this.m_ValueType;
                if (this.m_ValueString_Is_Null)
                    dataRow.SetValueStringNull();
                else
                    dataRow.ValueString = this.m_ValueString;
                if (this.m_ValueText_Is_Null)
                    dataRow.SetValueTextNull();
                else
                    dataRow.ValueText = this.m_ValueText;
                if (this.m_ValueInt_Is_Null)
                    dataRow.SetValueIntNull();
                else
                    dataRow.ValueInt = this.m_ValueInt;
                if (this.m_ValueDecimal_Is_Null)
                    dataRow.SetValueDecimalNull();
                else
                    dataRow.ValueDecimal = this.m_ValueDecimal;
                if (this.m_ValueGuid_Is_Null)
                    dataRow.SetValueGuidNull();
                else
                    dataRow.ValueGuid = this.m_ValueGuid;
                dataRow.PortID = this.m_PortID;
                if (this.m_ValueBinary_Is_Null)
                    dataRow.SetValueBinaryNull();
                else
                    dataRow.ValueBinary = this.m_ValueBinary;
                if (this.m_ValueBit_Is_Null)
                    dataRow.SetValueBitNull();
                else
                    dataRow.ValueBit = this.m_ValueBit;

                return dataRow;
            }
            /// <summary>
            /// Delegates with SetNull set to true, so a null flag also clears a non-null column.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortBundle.PortParametersRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// For each optional column: a non-null entry value is written when the row is DBNull
            /// or holds a different value, and a null entry value clears the column only when
            /// SetNull is true. Example: with m_ValueInt_Is_Null true, a row ValueInt of 5 and
            /// SetNull false, the row keeps 5. Any exception makes RejectChanges revert all of the
            /// row's pending changes, not only this call's, and the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortBundle.PortParametersRow dataRow, bool SetNull)
            {
                DataSetPortBundle dataSet = (DataSetPortBundle)dataRow.Table.DataSet;

                try
                {

                    // Equals runs on the entry's Name, so a null m_Name throws here and causes the
                    // rollback.
                    if (!this.m_Name.Equals(dataRow.Name))
                        dataRow.Name = this.m_Name;
                    if (!this.m_ValueType.Equals(dataRow.ValueType))
                        dataRow.ValueType = this.m_ValueType;
                    if (!this.m_ValueString_Is_Null)
                    {
                        // The row's null test comes first, so ValueString is read only when the
                        // column holds a value.
                        if (dataRow.IsValueStringNull() || !this.m_ValueString.Equals(dataRow.ValueString))
                            dataRow.ValueString = this.m_ValueString;
                    }
                    else
                    {
                        if (!dataRow.IsValueStringNull())
                        {
                            if (SetNull)
                                dataRow.SetValueStringNull();
                        }
                    }
                    if (!this.m_ValueText_Is_Null)
                    {
                        if (dataRow.IsValueTextNull() || !this.m_ValueText.Equals(dataRow.ValueText))
                            dataRow.ValueText = this.m_ValueText;
                    }
                    else
                    {
                        if (!dataRow.IsValueTextNull())
                        {
                            if (SetNull)
                                dataRow.SetValueTextNull();
                        }
                    }
                    if (!this.m_ValueInt_Is_Null)
                    {
                        if (dataRow.IsValueIntNull() || !this.m_ValueInt.Equals(dataRow.ValueInt))
                            dataRow.ValueInt = this.m_ValueInt;
                    }
                    else
                    {
                        if (!dataRow.IsValueIntNull())
                        {
                            if (SetNull)
                                dataRow.SetValueIntNull();
                        }
                    }
                    if (!this.m_ValueDecimal_Is_Null)
                    {
                        if (dataRow.IsValueDecimalNull() || !this.m_ValueDecimal.Equals(dataRow.ValueDecimal))
                            dataRow.ValueDecimal = this.m_ValueDecimal;
                    }
                    else
                    {
                        if (!dataRow.IsValueDecimalNull())
                        {
                            if (SetNull)
                                dataRow.SetValueDecimalNull();
                        }
                    }
                    if (!this.m_ValueGuid_Is_Null)
                    {
                        if (dataRow.IsValueGuidNull() || !this.m_ValueGuid.Equals(dataRow.ValueGuid))
                            dataRow.ValueGuid = this.m_ValueGuid;
                    }
                    else
                    {
                        if (!dataRow.IsValueGuidNull())
                        {
                            if (SetNull)
                                dataRow.SetValueGuidNull();
                        }
                    }
                    if (!this.m_PortID.Equals(dataRow.PortID))
                        dataRow.PortID = this.m_PortID;
                    if (!this.m_ValueBinary_Is_Null)
                    {
                        // Equals on byte[] compares references, so a separate array instance is
                        // written even when its bytes match the row's array.
                        if (dataRow.IsValueBinaryNull() || !this.m_ValueBinary.Equals(dataRow.ValueBinary))
                            dataRow.ValueBinary = this.m_ValueBinary;
                    }
                    else
                    {
                        if (!dataRow.IsValueBinaryNull())
                        {
                            if (SetNull)
                                dataRow.SetValueBinaryNull();
                        }
                    }
                    if (!this.m_ValueBit_Is_Null)
                    {
                        if (dataRow.IsValueBitNull() || !this.m_ValueBit.Equals(dataRow.ValueBit))
                            dataRow.ValueBit = this.m_ValueBit;
                    }
                    else
                    {
                        if (!dataRow.IsValueBitNull())
                        {
                            if (SetNull)
                                dataRow.SetValueBitNull();
                        }
                    }
                }
                catch (Exception)
                {
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }
            public virtual DataSetPortBundle.PortParametersRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }
            /// <summary>
            /// Finds the row through DataRowStore by m_DataRowId. A detached row makes the entry
            /// stale, so SDBConcurrencyException is thrown. A row marked Deleted is returned
            /// without applying the fields.
            /// </summary>
            public virtual DataSetPortBundle.PortParametersRow GetBoundDataRow(bool applyChanges)
            {
                DataSetPortBundle.PortParametersRow dataRow = (DataSetPortBundle.PortParametersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

                if (dataRow.RowState == DataRowState.Detached)
                    throw new SDBConcurrencyException("TPortParameterEntry is no longer valid.", false);

                if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
                    ExecuteChanges(ref dataRow);

                return dataRow;
            }
            public virtual DataSetPortBundle GetBoundDataSet()
            {
                try
                {
                    // Any exception on the way to the DataSet is replaced by
                    // SDBConcurrencyException, and the original exception is discarded.
                    return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception err)
                {
                    throw new SDBConcurrencyException("TPortParameterEntry is no longer valid.", false);
                }
            }
            /// <summary>
            /// Uses a new DataSetPortBundle only for its table schema. The returned row is never
            /// added to that table.
            /// </summary>
            public virtual DataSetPortBundle.PortParametersRow GetUnboundDataRow()
            {
                DataSetPortBundle dataSet = new DataSetPortBundle();

                return CreateDataRow(dataSet.PortParameters);
            }
            /// <summary>
            /// Appends a new row built from the fields. m_DataRowId stays as it was, so an unbound
            /// entry remains unbound, and repeating UpdateDataSet would insert it again.
            /// </summary>
            public virtual DataSetPortBundle.PortParametersRow AddToDataSet(ref DataSetPortBundle dataSet)
            {
                DataSetPortBundle.PortParametersRow dataRow = CreateDataRow(dataSet.PortParameters);
                dataSet.PortParameters.AddPortParametersRow(dataRow);

                return dataRow;
            }
            public virtual void Delete()
            {
                // The default GetBoundDataRow applies changes, so the fields are written into the
                // row before it is marked deleted. A detached row throws SDBConcurrencyException.
                GetBoundDataRow().Delete();
            }
            public virtual void SetForeignKey(int valuePortID)
            {
                // Only sets the field; the row gets the new value on the next GetBoundDataRow or
                // CreateDataRow.
                this.m_PortID = valuePortID;
            }

            #endregion

        }
        #endregion

    }
}
