/*
 * Turns the redial item rows of a user data set into serializable data-contract objects and writes
 * them back. Each TRedialItemEntry copies one RedialItemsRow's columns into public fields, with a
 * flag for each nullable column. When an entry is made for update, it also registers its row in
 * DataRowStore.Instance and keeps the returned Guid. TRedialItemEnum wraps rows into entries. Its
 * UpdateDataSet later adds unbound entries as new rows, pushes field values into bound rows
 * through GetBoundDataRow and ExecuteChanges, and deletes the rows of entries listed as deleted.
 * The bound path works only while the store still holds the row under that Guid.
 */
using System.Runtime.Serialization;

using System;
using System.Data;

namespace RenviLix.Transport.Users
{
    [DataContract]
    public class TRedialItemEnum : TEnum
    {
        /// <summary>
        /// Leaves both entry arrays unset, so UpdateDataSet, Delete and SetForeignKey throw on
        /// their Length reads until a deserializer or caller assigns the arrays.
        /// </summary>
        public TRedialItemEnum()
            : base()
        {
        }

        /// <summary>
        /// Defaults forUpdate to true, so every row is registered in the row store and later edits
        /// can be written back to it.
        /// </summary>
        public TRedialItemEnum(LanvaNex.Datamanager.DataSetUser dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// Wraps every row of the RedialItems table in table order. Init reads current values, so
        /// the table is expected to hold no rows already in Deleted state.
        /// </summary>
        public TRedialItemEnum(LanvaNex.Datamanager.DataSetUser dataSet, bool forUpdate)
        {

            // Map all DataRows to TRedialItemEntry objects.
            for (int i = 0; i < dataSet.RedialItems.Rows.Count; i++)
            {
                // forUpdate is passed through: true binds the entry to its row, and false leaves
                // it unbound, so UpdateDataSet would add it as a new row.
                objectList.Add(new TRedialItemEntry((LanvaNex.Datamanager.DataSetUser.RedialItemsRow)dataSet.RedialItems.Rows[i], forUpdate));
            }
            // Finally, set the Entries array.
            RedialItemsEntries = new TRedialItemEntry[objectList.Count];
            // RedialItemsEntries, not objectList, is the DataMember the entries travel in, so the
            // list is copied into a typed array of the same length.
            for (int i = 0; i < objectList.Count; i++)
            {
                RedialItemsEntries[i] = (TRedialItemEntry)objectList[i];
            }
            // Starts empty; an entry placed here later has its bound row deleted by UpdateDataSet.
            RedialItemsDeletedEntries = new TRedialItemEntry[0];
        }

        /// <summary>
        /// Same mapping for a chosen set of rows, always bound. Each DataRow must really be a
        /// RedialItemsRow or the cast throws InvalidCastException.
        /// </summary>
        public TRedialItemEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TRedialItemEntry((LanvaNex.Datamanager.DataSetUser.RedialItemsRow)rows[i]));
            }
            // Finally, set the Entries array.
            RedialItemsEntries = new TRedialItemEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                RedialItemsEntries[i] = (TRedialItemEntry)objectList[i];
            }
            RedialItemsDeletedEntries = new TRedialItemEntry[0];
        }

        /// <summary>
        /// Like the previous constructor, but forUpdate chooses bound or unbound entries. An empty
        /// rows array gives an empty Entries array.
        /// </summary>
        public TRedialItemEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TRedialItemEntry((LanvaNex.Datamanager.DataSetUser.RedialItemsRow)rows[i], forUpdate));
            }
            // Finally, set the Entries array.
            RedialItemsEntries = new TRedialItemEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                RedialItemsEntries[i] = (TRedialItemEntry)objectList[i];
            }
            RedialItemsDeletedEntries = new TRedialItemEntry[0];
        }

        [DataContract]
        public class TRedialItemEntry
        {
            /// <summary>
            /// Every field keeps its default, so m_DataRowId is Guid.Empty and the entry counts as
            /// unbound.
            /// </summary>
            public TRedialItemEntry()
            {
            }

		public TRedialItemEntry(LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow)
            {
                Init(dataRow, true);
            }

		public TRedialItemEntry(LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

		public virtual void Init(LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow)
            {
                Init(dataRow, true);
            }
		/// <summary>
		/// With forUpdate, the row is stored in DataRowStore and the returned Guid is kept as the
		/// only link back to it; otherwise the Guid stays empty. Id, UserID and DateTime are copied
		/// without null checks. For the four nullable columns a null sets the _Is_Null flag and
		/// leaves the value field at its default.
		/// </summary>
		public virtual void Init(LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                m_Id = dataRow.Id;
                m_UserID = dataRow.UserID;
                if (dataRow.IsNumberNull())
                {
                    m_Number_Is_Null = true;
                }
                else
                {
                    m_Number_Is_Null = false;
                    m_Number = dataRow.Number;
                }
                m_DateTime = dataRow.DateTime;
                if (dataRow.IsNameNull())
                {
                    m_Name_Is_Null = true;
                }
                else
                {
                    m_Name_Is_Null = false;
                    m_Name = dataRow.Name;
                }
                if (dataRow.IsEndTimeNull())
                {
                    m_EndTime_Is_Null = true;
                }
                else
                {
                    m_EndTime_Is_Null = false;
                    m_EndTime = dataRow.EndTime;
                }
                if (dataRow.IsStartTimeNull())
                {
                    m_StartTime_Is_Null = true;
                }
                else
                {
                    m_StartTime_Is_Null = false;
                    m_StartTime = dataRow.StartTime;
                }
            }

            /// <summary>
            /// Builds a new row in dataTable from the fields but does not add it to the table. m_Id
            /// is not copied, so the Id column gets whatever the table gives new rows. Where a null
            /// flag is set, the column becomes DBNull and the value field is ignored.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.RedialItemsRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.RedialItemsDataTable dataTable)
            {
			LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow = dataTable.NewRedialItemsRow();
                dataRow.UserID = m_UserID;
                if (m_Number_Is_Null)
                {
                    dataRow.SetNumberNull();
                }
                else
                {
                    dataRow.Number = m_Number;
                }
                dataRow.DateTime = m_DateTime;
                if (m_Name_Is_Null)
                {
                    dataRow.SetNameNull();
                }
                else
                {
                    dataRow.Name = m_Name;
                }
                if (m_EndTime_Is_Null)
                {
                    dataRow.SetEndTimeNull();
                }
                else
                {
                    dataRow.EndTime = m_EndTime;
                }
                if (m_StartTime_Is_Null)
                {
                    dataRow.SetStartTimeNull();
                }
                else
                {
                    dataRow.StartTime = m_StartTime;
                }
                return dataRow;
            }
            /// <summary>
            /// Defaults SetNull to true, so null flags clear the row's values.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes a field into dataRow only when it differs from the row's current value; Id is
            /// never written. A column the entry holds as non-null is set when the row has DBNull
            /// or another value. A column the entry holds as null is cleared only if SetNull is
            /// true. Example: entry Name null, row Name "A": SetNull true gives DBNull, while false
            /// keeps "A".
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow, bool SetNull)
            {
                DataSet ds = dataRow.Table.DataSet;
                try
                {
                    if (!m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID = m_UserID;
                    }
                    if (m_Number_Is_Null == false)
                    {
                        if (dataRow.IsNumberNull() || !m_Number.Equals(dataRow.Number))
                        {
                            dataRow.Number = m_Number;
                        }
                    }
                    else if (!dataRow.IsNumberNull())
                    {
                        if (SetNull) dataRow.SetNumberNull();
                    }
                    if (!m_DateTime.Equals(dataRow.DateTime))
                    {
                        dataRow.DateTime = m_DateTime;
                    }
                    if (m_Name_Is_Null == false)
                    {
                        if (dataRow.IsNameNull() || !m_Name.Equals(dataRow.Name))
                        {
                            dataRow.Name = m_Name;
                        }
				}
				else if (!dataRow.IsNameNull())
                    {
                        if (SetNull) dataRow.SetNameNull();
                    }
                    if (m_EndTime_Is_Null == false)
                    {
                        if (dataRow.IsEndTimeNull() || !m_EndTime.Equals(dataRow.EndTime))
                        {
                            dataRow.EndTime = m_EndTime;
                        }
                    }
                    else if (!dataRow.IsEndTimeNull())
                    {
                        if (SetNull) dataRow.SetEndTimeNull();
                    }
                    if (m_StartTime_Is_Null == false)
                    {
                        if (dataRow.IsStartTimeNull() || !m_StartTime.Equals(dataRow.StartTime))
                        {
                            dataRow.StartTime = m_StartTime;
                        }
                    }
                    else if (!dataRow.IsStartTimeNull())
                    {
                        if (SetNull) dataRow.SetStartTimeNull();
                    }
                }
                catch (Exception ex)
                {
                    // RejectChanges restores the row's last accepted values, which also drops
                    // unaccepted edits made before this call; the original exception is then
                    // rethrown.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }


            public virtual LanvaNex.Datamanager.DataSetUser.RedialItemsRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Finds the row in the store by m_DataRowId. A Detached row raises
            /// SDBConcurrencyException. A Deleted row is returned untouched, since ADO.NET forbids
            /// editing it. Otherwise, with applyChanges, the entry's fields are pushed in first.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.RedialItemsRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow = (LanvaNex.Datamanager.DataSetUser.RedialItemsRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
                }
                if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
                {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Any exception during the lookup, or during the walk from row to table to data set,
            /// is reported as SDBConcurrencyException.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetUser)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Creates a throwaway DataSetUser on each call. The row belongs to its RedialItems
            /// table but is never added, so it stays Detached.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.RedialItemsRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetUser ds = new LanvaNex.Datamanager.DataSetUser();
                return CreateDataRow(ds.RedialItems);
            }

            /// <summary>
            /// The row enters dataSet in Added state. m_DataRowId is not updated, so the entry
            /// itself stays unbound.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.RedialItemsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUser dataSet)
            {
                LanvaNex.Datamanager.DataSetUser.RedialItemsRow newRow = CreateDataRow(dataSet.RedialItems);
                dataSet.RedialItems.AddRedialItemsRow(newRow);
                return newRow;
            }

            /// <summary>
            /// Goes through GetBoundDataRow(true), so field changes are applied before deletion.
            /// DataRow.Delete removes a row in Added state outright and marks other rows Deleted.
            /// </summary>
            public virtual void Delete() {
                      LanvaNex.Datamanager.DataSetUser.RedialItemsRow dataRow = GetBoundDataRow();
                      dataRow.Delete();
                }    


	/// <summary>
	/// Key into DataRowStore.Instance. Guid.Empty marks an entry with no bound row, which
	/// UpdateDataSet adds instead of updating.
	/// </summary>
	[DataMember]
            public System.Guid m_DataRowId;

		[DataMember]
            public int m_Id;

		[DataMember]
            public bool m_Id_Is_Null;

		[DataMember]
            public int m_UserID;

		[DataMember]
            public bool m_UserID_Is_Null;

		[DataMember]
            public string m_Number;

		/// <summary>
		/// When true, m_Number is ignored and the Number column is written as DBNull.
		/// </summary>
		[DataMember]
            public bool m_Number_Is_Null;

		[DataMember]
            public DateTime m_DateTime;

		[DataMember]
            public bool m_DateTime_Is_Null;

		[DataMember]
            public string m_Name;

		[DataMember]
            public bool m_Name_Is_Null;

		[DataMember]
            public DateTime m_EndTime;

		[DataMember]
            public bool m_EndTime_Is_Null;

		[DataMember]
            public DateTime m_StartTime;

		[DataMember]
            public bool m_StartTime_Is_Null;

            public virtual void SetForeignKey() {
                
            }

        }

	/// <summary>
	/// Entries whose rows UpdateDataSet adds (if unbound) or updates (if bound).
	/// </summary>
	[DataMember]
        public TRedialItemEntry[] RedialItemsEntries;
	/// <summary>
	/// Entries whose bound rows UpdateDataSet deletes; unbound ones here are skipped.
	/// </summary>
	[DataMember]
        public TRedialItemEntry[] RedialItemsDeletedEntries;
	

        /// <summary>
        /// Unbound entries are added to ds. Bound entries are written into whatever row
        /// DataRowStore holds for them, which need not belong to ds. Deletions run after all
        /// additions and updates. An exception from one entry stops the loop and leaves earlier
        /// entries already applied.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUser ds)
        {
                for (int i = 0; i < RedialItemsEntries.Length; i++)
                {
                   if (RedialItemsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                        RedialItemsEntries[i].AddToDataSet(ref ds);
                    }
                    else
                    {
                        // The return value is not needed; the call runs ExecuteChanges on the
                        // bound row.
                        RedialItemsEntries[i].GetBoundDataRow();
                    }
            }
                for (int i = 0; i < RedialItemsDeletedEntries.Length; i++)
                {
				if (!RedialItemsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
						RedialItemsDeletedEntries[i].Delete();
				}
			}
        }

        /// <summary>
        /// Deletes the bound rows of all entries in both arrays, applying field changes to live
        /// entries first. Unlike UpdateDataSet, it does not skip entries with an empty m_DataRowId.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < RedialItemsEntries.Length; i++)
            {
    					RedialItemsEntries[i].Delete();
    			}
            for (int i = 0; i < RedialItemsDeletedEntries.Length; i++)
            {
								RedialItemsDeletedEntries[i].Delete();
						}
        }

        /// <summary>
        /// Forwards only to the entries in RedialItemsEntries; deleted entries are not visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < RedialItemsEntries.Length; i++)
            {
					RedialItemsEntries[i].SetForeignKey();
			}
        }
    }

}
