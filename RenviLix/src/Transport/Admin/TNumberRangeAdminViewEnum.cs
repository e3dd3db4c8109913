/*
 * Carries the rows of a DataSetAdmin's NumberRangeAdminView table as serializable
 * TNumberRangeAdminViewEntry objects and writes edits back to the dataset. The constructors copy
 * rows in order. With forUpdate, each row is registered in DataRowStore so its entry can find it
 * again by Guid. UpdateDataSet routes entries by that Guid: Guid.Empty adds a new row to the
 * passed DataSet, and any other Guid copies the entry's fields onto the stored row. Every column
 * is copied without null handling, so the _Is_Null fields are never set by this code.
 */
namespace RenviLix.Transport.Admin
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;



    /// <summary>
    /// Both public arrays are the data members. NumberRangeAdminViewEntries holds the current rows,
    /// and NumberRangeAdminViewDeletedEntries holds the ones to remove.
    /// </summary>
    [DataContract]
    public class TNumberRangeAdminViewEnum : TEnum
    {

        [DataMember]
        public TNumberRangeAdminViewEntry[] NumberRangeAdminViewEntries;
        /// <summary>
        /// After the parameterless constructor, this array and the entries array stay null until
        /// assigned. UpdateDataSet or Delete would then throw NullReferenceException on them.
        /// </summary>
        [DataMember]
        public TNumberRangeAdminViewEntry[] NumberRangeAdminViewDeletedEntries;

        /// <summary>
        ///  Default empty constructor, required for dataset serializing
        /// </summary>
        public TNumberRangeAdminViewEnum()
        {

        }

        /// <summary>
        /// Same as passing forUpdate true: every entry is bound to its row.
        /// </summary>
        public TNumberRangeAdminViewEnum(DataSetAdmin dataSet)
            : this(dataSet, true)
        {

        }

        /// <summary>
        /// Copies the NumberRangeAdminView table in row order; forUpdate is passed on to each
        /// entry. The deleted array starts empty so UpdateDataSet can always loop over
        /// it.
        /// </summary>
        public TNumberRangeAdminViewEnum(DataSetAdmin dataSet, bool forUpdate)
        {
            int i = 0;
            
            
            
            for (i = 0; i < dataSet.NumberRangeAdminView.Rows.Count; i++)
            {
                this.objectList.Add(new TNumberRangeAdminViewEntry(((DataSetAdmin.NumberRangeAdminViewRow)(dataSet.NumberRangeAdminView.Rows[i])), forUpdate));
            }
            NumberRangeAdminViewEntries = new TNumberRangeAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberRangeAdminViewEntries[i] = ((TNumberRangeAdminViewEntry)(objectList[i]));
            }
            NumberRangeAdminViewDeletedEntries = new TNumberRangeAdminViewEntry[0];
        }

        /// <summary>
        /// Each element must be a NumberRangeAdminViewRow, or the cast throws InvalidCastException.
        /// Entries are built with the one-argument constructor, which binds the row. An empty array
        /// yields a zero-length entries array.
        /// </summary>
        public TNumberRangeAdminViewEnum(System.Data.DataRow[] rows)
        {
            int i = 0;
            
            
            
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TNumberRangeAdminViewEntry(((DataSetAdmin.NumberRangeAdminViewRow)(rows[i]))));
            }
            NumberRangeAdminViewEntries = new TNumberRangeAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberRangeAdminViewEntries[i] = ((TNumberRangeAdminViewEntry)(objectList[i]));
            }
            NumberRangeAdminViewDeletedEntries = new TNumberRangeAdminViewEntry[0];
        }

        /// <summary>
        /// With forUpdate false, every entry has Guid.Empty, and UpdateDataSet adds each one as a
        /// new row to whatever DataSet it is given.
        /// </summary>
        public TNumberRangeAdminViewEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            
            
            
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TNumberRangeAdminViewEntry(((DataSetAdmin.NumberRangeAdminViewRow)(rows[i])), forUpdate));
            }
            NumberRangeAdminViewEntries = new TNumberRangeAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberRangeAdminViewEntries[i] = ((TNumberRangeAdminViewEntry)(objectList[i]));
            }
            NumberRangeAdminViewDeletedEntries = new TNumberRangeAdminViewEntry[0];
        }

        /// <summary>
        /// Kept entries are processed before deleted ones, each in array order. Example: entries
        /// with Guids {Empty, g1} add one new row to ds and push field changes onto the row stored
        /// under g1, which may live in another DataSet. A Detached stored row throws
        /// SDBConcurrencyException partway through, after the earlier entries have already been
        /// applied.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetAdmin ds)
        {
            int i = 0;
            for (i = 0; i < this.NumberRangeAdminViewEntries.Length; i++)
            {
                if (this.NumberRangeAdminViewEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.NumberRangeAdminViewEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    this.NumberRangeAdminViewEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; i < this.NumberRangeAdminViewDeletedEntries.Length; i++)
            {
                // A deleted entry with Guid.Empty never had a row, so nothing is removed for it.
                if (!this.NumberRangeAdminViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.NumberRangeAdminViewDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// There is no Guid.Empty check here. Every entry, kept or deleted, goes through
        /// GetBoundDataRow, which writes pending field values onto the row before the row is
        /// deleted.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0;

            for (i = 0; i < this.NumberRangeAdminViewEntries.Length; i++)
            {
                this.NumberRangeAdminViewEntries[i].Delete();
            }
            for (i = 0; i < this.NumberRangeAdminViewDeletedEntries.Length; i++)
            {
                this.NumberRangeAdminViewDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Only kept entries are visited, and the entry method has an empty body.
        /// </summary>
        public virtual void SetForeignKey()
        {

            for (int i = 0; i < NumberRangeAdminViewEntries.Length; i++)
            {
                NumberRangeAdminViewEntries[i].SetForeignKey();
            }

        }

        /// <summary>
        /// Holds one row's column values, with m_DataRowId linking back to the source row when
        /// bound. The _Is_Null flags are data members, but no method here reads or writes them.
        /// </summary>
        [DataContract]
        public class TNumberRangeAdminViewEntry
        {

            /// <summary>
            /// Guid.Empty means unbound: UpdateDataSet adds the entry as a new row and never looks
            /// it up in DataRowStore.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            /// <summary>
            /// Read by Init but written by neither CreateDataRow nor ExecuteChanges, so it never
            /// reaches a row through this class.
            /// </summary>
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
            [DataMember]
            public int m_PortBundleID;
            [DataMember]
            public bool m_PortBundleID_Is_Null;
            [DataMember]
            public string m_PortName;
            [DataMember]
            public bool m_PortName_Is_Null;
            [DataMember]
            public int m_LocationID;
            [DataMember]
            public bool m_LocationID_Is_Null;
            [DataMember]
            public string m_PortBundleName;
            [DataMember]
            public bool m_PortBundleName_Is_Null;

            /// <summary>
            ///  Default empty constructor, required for dataset serializing
            /// </summary>
            public TNumberRangeAdminViewEntry()
            {

            }

            public TNumberRangeAdminViewEntry(DataSetAdmin.NumberRangeAdminViewRow dataRow)
            {
                Init(dataRow, true);
            }

            public TNumberRangeAdminViewEntry(DataSetAdmin.NumberRangeAdminViewRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetAdmin.NumberRangeAdminViewRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Every column is read through its typed getter without a null test, so a DBNull
            /// column throws here. With forUpdate the entry is bound to its row through DataRowStore;
            /// without it m_DataRowId is Guid.Empty, which marks the entry as new.
            /// </summary>
            public virtual void Init(DataSetAdmin.NumberRangeAdminViewRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                // Fields are filled in column order. A throw on one column leaves the earlier
                // fields set, and the row stays registered in DataRowStore if forUpdate was true.
                m_PortNumberRangeID = dataRow.PortNumberRangeID;
                m_PortID = dataRow.PortID;
                m_NumberType = dataRow.NumberType;
                m_CountryCode = dataRow.CountryCode;
                m_AreaCode = dataRow.AreaCode;
                m_HeadNumber = dataRow.HeadNumber;
                m_TailNumberStart = dataRow.TailNumberStart;
                m_TailNumberEnd = dataRow.TailNumberEnd;
                m_Realm = dataRow.Realm;
                m_PortBundleID = dataRow.PortBundleID;
                m_PortName = dataRow.PortName;
                m_LocationID = dataRow.LocationID;
                m_PortBundleName = dataRow.PortBundleName;
            }

            /// <summary>
            /// Returns a new detached row of dataTable that is not yet added to it. Every column
            /// except PortNumberRangeID is set from the fields, so that column holds whatever the
            /// table gives new rows.
            /// </summary>
            public virtual DataSetAdmin.NumberRangeAdminViewRow CreateDataRow(DataSetAdmin.NumberRangeAdminViewDataTable dataTable)
            {
                DataSetAdmin.NumberRangeAdminViewRow dataRow = dataTable.NewNumberRangeAdminViewRow();
                dataRow.PortID = m_PortID;
                dataRow.NumberType = m_NumberType;
                dataRow.CountryCode = m_CountryCode;
                dataRow.AreaCode = m_AreaCode;
                dataRow.HeadNumber = m_HeadNumber;
                dataRow.TailNumberStart = m_TailNumberStart;
                dataRow.TailNumberEnd = m_TailNumberEnd;
                dataRow.Realm = m_Realm;
                dataRow.PortBundleID = m_PortBundleID;
                dataRow.PortName = m_PortName;
                dataRow.LocationID = m_LocationID;
                dataRow.PortBundleName = m_PortBundleName;
                return dataRow;
            }

            /// <summary>
            /// Executes changes on a DataRow using the already updated fields in the current instance of this type
            /// </summary>
            /// <param name="dataRow"></param>
            internal virtual void ExecuteChanges(ref DataSetAdmin.NumberRangeAdminViewRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Compares each column before assigning, so only differing columns are written. For
            /// example, m_PortID 4 against a row PortID of 4 is skipped, while 9 against 4 writes
            /// 9. SetNull is never read here, because no column is handled as nullable. A null
            /// string field makes Equals throw NullReferenceException, which ends in the catch.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.NumberRangeAdminViewRow dataRow, bool SetNull)
            {
                DataSetAdmin ds = ((DataSetAdmin)(dataRow.Table.DataSet));

                try
                {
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
                    if (!m_PortBundleID.Equals(dataRow.PortBundleID))
                    {
                        dataRow.PortBundleID = m_PortBundleID;
                    }
                    if (!m_PortName.Equals(dataRow.PortName))
                    {
                        dataRow.PortName = m_PortName;
                    }
                    if (!m_LocationID.Equals(dataRow.LocationID))
                    {
                        dataRow.LocationID = m_LocationID;
                    }
                    if (!m_PortBundleName.Equals(dataRow.PortBundleName))
                    {
                        dataRow.PortBundleName = m_PortBundleName;
                    }
                }

                catch (System.Exception)
                {
                    // RejectChanges restores the row to its last accepted values, discarding
                    // earlier edits as well as those from this call. The original exception is
                    // then rethrown.
                    if ((dataRow != null))
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetAdmin.NumberRangeAdminViewRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// A Detached row means the bound row is gone from its table, and it is reported as
            /// SDBConcurrencyException. A Deleted row skips ExecuteChanges because its current
            /// values can no longer be read or set, but it is still returned.
            /// </summary>
            public virtual DataSetAdmin.NumberRangeAdminViewRow GetBoundDataRow(bool applyChanges)
            {
                DataSetAdmin.NumberRangeAdminViewRow dataRow = ((DataSetAdmin.NumberRangeAdminViewRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == System.Data.DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TNumberRangeAdminViewEntry is no longer valid.", false);
                }
                if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted)))
                {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Converts any lookup failure into SDBConcurrencyException. It does not check
            /// RowState, so a Deleted row still yields its DataSet.
            /// </summary>
            public virtual DataSetAdmin GetBoundDataSet()
            {
                try
                {
                    //this returns the DataSet contained within the DataRow, 
                    // its not the same as the DataSet passed into UpdateDataSet
                    return ((DataSetAdmin)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception)
                {
                    throw new SDBConcurrencyException("TNumberRangeAdminViewEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row in a throwaway DataSetAdmin made on each call, so the row is detached
            /// and independent of any bound row.
            /// </summary>
            public virtual DataSetAdmin.NumberRangeAdminViewRow GetUnboundDataRow()
            {
                DataSetAdmin tempDataSet = new DataSetAdmin();
                return CreateDataRow(tempDataSet.NumberRangeAdminView);
            }

            /// <summary>
            /// Adds a NumberRangeAdminViewRow to the passed DataSet
            /// </summary>
            /// <param name="dataSet"></param>
            public virtual DataSetAdmin.NumberRangeAdminViewRow AddToDataSet(ref DataSetAdmin dataSet)
            {
                // The new row is in the Added state. m_DataRowId stays unchanged, so the entry is
                // still unbound afterwards, and another UpdateDataSet call adds a second row.
                DataSetAdmin.NumberRangeAdminViewRow dataRow = CreateDataRow(dataSet.NumberRangeAdminView);
                dataSet.NumberRangeAdminView.AddNumberRangeAdminViewRow(dataRow);
                return dataRow;
            }

            /// <summary>
            ///  Schedules for Deletion of the corresponding DataRow
            /// </summary>	
            public virtual void Delete()
            {
                // GetBoundDataRow applies pending field values before Delete. Deleting a row in
                // the Added state detaches it, so calling Delete again reports
                // SDBConcurrencyException. Any other row becomes Deleted until changes are
                // accepted.
                this.GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Empty body; the enum's SetForeignKey calls it for each kept entry.
            /// </summary>
            public virtual void SetForeignKey()
            {

            }
        }
    }
}
