/*
 * Moves rows of the GroupAdminView1 table of a DataSetAdmin into serializable data-contract
 * objects and back again. The enum class wraps each row in a TGroupAdminView1Entry. When built for
 * update, an entry registers its row in DataRowStore and keeps the returned id so it can find the
 * same row later. UpdateDataSet adds entries that have no id as new rows, writes changed fields
 * into rows that have one through ExecuteChanges, and deletes the rows of deleted entries.
 * Nullable columns travel as a value plus an _Is_Null flag, which CreateDataRow and ExecuteChanges
 * use to set or clear the column.
 */
using LanvaNex;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
using System;
using System.Runtime.Serialization;
using System.Data;


namespace RenviLix.Transport.Admin
{
    [DataContract()]
		public class TGroupAdminView1Enum : TEnum
		{
			 /// <summary>
			 /// Live entries; UpdateDataSet adds those with Guid.Empty ids and updates the rest in
			 /// place.
			 /// </summary>
			 [DataMember()]
			public TGroupAdminView1Entry[] GroupAdminView1Entries;
			 /// <summary>
			 /// Entries whose stored rows are to be deleted. It starts as an empty array after
			 /// every row-based constructor.
			 /// </summary>
			 [DataMember()]
			public TGroupAdminView1Entry[] GroupAdminView1DeletedEntries;


        /// <summary>
        /// Leaves both arrays null. They must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey, which all read Length.
        /// </summary>
        public TGroupAdminView1Enum()
			{}

			/// <summary>
			/// Defaults forUpdate to true, so each row is registered in DataRowStore.
			/// </summary>
			public TGroupAdminView1Enum(DataSetAdmin dataSet)
			: this(dataSet, true)
			{}

			/// <summary>
			/// Wraps every GroupAdminView1 row in table order, then copies objectList into the
			/// typed array. For 2 rows built with forUpdate true, both entries carry non-empty ids,
			/// so UpdateDataSet later updates those rows rather than adding copies.
			/// </summary>
			public TGroupAdminView1Enum(DataSetAdmin dataSet, bool forUpdate)
			{
				int i = 0;

				i = 0;
				while(i < dataSet.GroupAdminView1.Rows.Count)
				{
					this.objectList.Add(new TGroupAdminView1Entry((DataSetAdmin.GroupAdminView1Row)dataSet.GroupAdminView1.Rows[i], forUpdate));
					i += 1;
				}

				GroupAdminView1Entries = new TGroupAdminView1Entry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					GroupAdminView1Entries[i] = (TGroupAdminView1Entry)objectList[i];
					i += 1;
				}

				GroupAdminView1DeletedEntries = new TGroupAdminView1Entry[0];
			}

			/// <summary>
			/// Takes rows from the caller instead of a table. Each row must cast to
			/// GroupAdminView1Row. The one-argument entry constructor registers every row for
			/// update.
			/// </summary>
			public TGroupAdminView1Enum(DataRow[] rows)
			{
				int i = 0;

				i = 0;
				while(i < rows.Length)
				{
					this.objectList.Add(new TGroupAdminView1Entry((DataSetAdmin.GroupAdminView1Row)rows[i]));
					i += 1;
				}

				GroupAdminView1Entries = new TGroupAdminView1Entry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					GroupAdminView1Entries[i] = (TGroupAdminView1Entry)objectList[i];
					i += 1;
				}

				GroupAdminView1DeletedEntries = new TGroupAdminView1Entry[0];
			}

			/// <summary>
			/// Row-array variant that hands forUpdate on to each entry. With false, every entry
			/// gets Guid.Empty and UpdateDataSet adds it as a new row.
			/// </summary>
			public TGroupAdminView1Enum(DataRow[] rows, bool forUpdate)
			{
				int i = 0;

				i = 0;
				while(i < rows.Length)
				{
					this.objectList.Add(new TGroupAdminView1Entry((DataSetAdmin.GroupAdminView1Row)rows[i], forUpdate));
					i += 1;
				}

				GroupAdminView1Entries = new TGroupAdminView1Entry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					GroupAdminView1Entries[i] = (TGroupAdminView1Entry)objectList[i];
					i += 1;
				}

				GroupAdminView1DeletedEntries = new TGroupAdminView1Entry[0];
			}


			/// <summary>
			/// Entries with Guid.Empty are appended to ds as new rows. The others fetch their
			/// stored row through GetBoundDataRow, which applies the entry's values as a side
			/// effect; the returned row is discarded.
			/// </summary>
			public virtual void UpdateDataSet(ref DataSetAdmin ds)
			{
				int i = 0;

				for(i = 0; i < GroupAdminView1Entries.Length; i += 1)
				{
					if(GroupAdminView1Entries[i].m_DataRowId.Equals(Guid.Empty))
						GroupAdminView1Entries[i].AddToDataSet(ref ds);
					else
						GroupAdminView1Entries[i].GetBoundDataRow();
				}

				// Skips deleted entries that never had a stored row, since there is nothing to
				// remove.
				for(i = 0; i < GroupAdminView1DeletedEntries.Length; i += 1)
				{
					if(!GroupAdminView1DeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
						GroupAdminView1DeletedEntries[i].Delete();
				}
			}

			/// <summary>
			/// Deletes every entry in both arrays with no id check. An entry with Guid.Empty still
			/// goes through the DataRowStore lookup.
			/// </summary>
			public virtual void Delete()
			{
				int i = 0;

				for(i = 0; i < GroupAdminView1Entries.Length; i += 1)
					GroupAdminView1Entries[i].Delete();

				for(i = 0; i < GroupAdminView1DeletedEntries.Length; i += 1)
					GroupAdminView1DeletedEntries[i].Delete();
			}

    /// <summary>
    /// Visits only the live entries.
    /// </summary>
    public virtual void SetForeignKey()
    {
        for (int i = 0; i < this.GroupAdminView1Entries.Length; i += 1)
        {
            this.GroupAdminView1Entries[i].SetForeignKey();
        }
       
    }
    /// <summary>
    /// Carries one GroupAdminView1 row. m_DataRowId is the DataRowStore key, and Guid.Empty means
    /// the entry is not bound to a stored row.
    /// </summary>
    [DataContract()]
        public class TGroupAdminView1Entry
        {
            [DataMember()]
            public Guid m_DataRowId;
            [DataMember()]
            public int m_GroupID;
            [DataMember()]
            public bool m_GroupID_Is_Null;
            [DataMember()]
            public String m_Name;
            [DataMember()]
            public bool m_Name_Is_Null;
            [DataMember()]
            public String m_Comment;
            [DataMember()]
            public bool m_Comment_Is_Null;
            [DataMember()]
            public String m_InternalName;
            [DataMember()]
            public bool m_InternalName_Is_Null;
            [DataMember()]
            public bool m_IsEveryoneGroup;
            [DataMember()]
            public bool m_IsEveryoneGroup_Is_Null;
            [DataMember()]
            public int m_CallingType;
            [DataMember()]
            public bool m_CallingType_Is_Null;
            [DataMember()]
            public int m_CallingTimeout;
            [DataMember()]
            public bool m_CallingTimeout_Is_Null;
            [DataMember()]
            public int m_LastCalledPosition;
            [DataMember()]
            public bool m_LastCalledPosition_Is_Null;
            [DataMember()]
            public String m_GroupNumbers;
            [DataMember()]
            public bool m_GroupNumbers_Is_Null;


            public TGroupAdminView1Entry()
            { }

            public TGroupAdminView1Entry(DataSetAdmin.GroupAdminView1Row dataRow)
            {
                Init(dataRow, true);
            }

            public TGroupAdminView1Entry(DataSetAdmin.GroupAdminView1Row dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetAdmin.GroupAdminView1Row dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate true, the row is stored in DataRowStore and the returned id is kept,
            /// so GetBoundDataRow can find the same row later. Comment, InternalName,
            /// IsEveryoneGroup and GroupNumbers are copied only when not DBNull. In that case the
            /// matching flag is true and the field keeps its default.
            /// </summary>
            public virtual void Init(DataSetAdmin.GroupAdminView1Row dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;

                m_GroupID = dataRow.GroupID;
                this.m_Name = dataRow.Name;

                m_Comment_Is_Null = dataRow.IsCommentNull();

                if (!dataRow.IsCommentNull())
                    m_Comment = dataRow.Comment;


                m_InternalName_Is_Null = dataRow.IsInternalNameNull();

                if (!dataRow.IsInternalNameNull())
                    m_InternalName = dataRow.InternalName;


                m_IsEveryoneGroup_Is_Null = dataRow.IsIsEveryoneGroupNull();

                if (!dataRow.IsIsEveryoneGroupNull())
                    m_IsEveryoneGroup = dataRow.IsEveryoneGroup;

                m_CallingType = dataRow.CallingType;
                m_CallingTimeout = dataRow.CallingTimeout;
                m_LastCalledPosition = dataRow.LastCalledPosition;

                m_GroupNumbers_Is_Null = dataRow.IsGroupNumbersNull();

                if (!dataRow.IsGroupNumbersNull())
                    m_GroupNumbers = dataRow.GroupNumbers;
            }

            /// <summary>
            /// Builds a detached row from the fields, choosing for each nullable column between
            /// Set...Null and the value by its flag. The caller adds the row to the table.
            /// </summary>
            public virtual DataSetAdmin.GroupAdminView1Row CreateDataRow(DataSetAdmin.GroupAdminView1DataTable dataTable)
            {
                DataSetAdmin.GroupAdminView1Row dataRow = (DataSetAdmin.GroupAdminView1Row)dataTable.NewGroupAdminView1Row();

                dataRow.Name = m_Name;

                if (m_Comment_Is_Null)
                    dataRow.SetCommentNull();
                else
                    dataRow.Comment = m_Comment;

                if (m_InternalName_Is_Null)
                    dataRow.SetInternalNameNull();
                else
                    dataRow.InternalName = m_InternalName;

                if (m_IsEveryoneGroup_Is_Null)
                    dataRow.SetIsEveryoneGroupNull();
                else
                    dataRow.IsEveryoneGroup = m_IsEveryoneGroup;

                dataRow.CallingType = m_CallingType;
                dataRow.CallingTimeout = m_CallingTimeout;
                dataRow.LastCalledPosition = m_LastCalledPosition;

                return dataRow;
            }

            internal virtual void ExecuteChanges(ref DataSetAdmin.GroupAdminView1Row dataRow)
            {
                ExecuteChanges(ref dataRow, true);

            }

            /// <summary>
            /// SetNull decides whether a null on the entry clears a non-null column. With SetNull
            /// false, such columns keep their current values.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.GroupAdminView1Row dataRow, bool SetNull)
            {
                DataSetAdmin dataSet = (DataSetAdmin)dataRow.Table.DataSet;

                try
                {

                    if (!m_Name.Equals(dataRow.Name))
                        dataRow.Name = m_Name;

                    // Comment example: entry "A" over a DBNull column writes "A". Entry "A" over
                    // "B" writes "A". A null entry over "B" clears the column only when SetNull is
                    // true. Null over DBNull does nothing.
                    if (!m_Comment_Is_Null)
                    {
                        if (dataRow.IsCommentNull() || !m_Comment.Equals(dataRow.Comment))
                            dataRow.Comment = m_Comment;
                    }
                    else
                        if (!dataRow.IsCommentNull())
                        {
                            if (SetNull)
                                dataRow.SetCommentNull();
                        }

                    if (!m_InternalName_Is_Null)
                    {
                        if (dataRow.IsInternalNameNull() || !m_InternalName.Equals(dataRow.InternalName))
                            dataRow.InternalName = m_InternalName;
                    }
                    else
                        if (!dataRow.IsInternalNameNull())
                        {
                            if (SetNull)
                                dataRow.SetInternalNameNull();
                        }

                    if (!m_IsEveryoneGroup_Is_Null)
                    {
                        if (dataRow.IsIsEveryoneGroupNull() || !m_IsEveryoneGroup.Equals(dataRow.IsEveryoneGroup))
                            dataRow.IsEveryoneGroup = m_IsEveryoneGroup;
                    }
                    else
                        if (!dataRow.IsIsEveryoneGroupNull())
                        {
                            if (SetNull)
                                dataRow.SetIsEveryoneGroupNull();
                        }

                    // Non-nullable ints are written only on difference, so a row whose values all
                    // match is left in its current RowState.
                    if (!m_CallingType.Equals(dataRow.CallingType))
                        dataRow.CallingType = m_CallingType;

                    if (!m_CallingTimeout.Equals(dataRow.CallingTimeout))
                        dataRow.CallingTimeout = m_CallingTimeout;

                    if (!m_LastCalledPosition.Equals(dataRow.LastCalledPosition))
                        dataRow.LastCalledPosition = m_LastCalledPosition;
                }
                catch (Exception)
                {
                    // Reverts the row to its last accepted values, which also drops any edits from
                    // this call, then rethrows.
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }

            }


            public virtual DataSetAdmin.GroupAdminView1Row GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// A detached row means the bound row has left its table, so SDBConcurrencyException is
            /// raised. Deleted rows are returned unchanged, because their values can no longer be
            /// written.
            /// </summary>
            public virtual DataSetAdmin.GroupAdminView1Row GetBoundDataRow(bool applyChanges)
            {
                DataSetAdmin.GroupAdminView1Row dataRow = (DataSetAdmin.GroupAdminView1Row)DataRowStore.Instance[m_DataRowId].dataRow;

                if (dataRow.RowState == DataRowState.Detached)
                    throw new SDBConcurrencyException("TGroupAdminView1Entry is no longer valid.", false);

                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    this.ExecuteChanges(ref dataRow);

                return dataRow;
            }

            /// <summary>
            /// Any exception raised during the lookup reaches the caller as
            /// SDBConcurrencyException.
            /// </summary>
            public virtual DataSetAdmin GetBoundDataSet()
            {
                try
                {
                    return (DataSetAdmin)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TGroupAdminView1Entry is no longer valid.", false);
                }
            }


            /// <summary>
            /// Builds from a new, empty DataSetAdmin and never adds the row, so the result is
            /// Detached.
            /// </summary>
            public virtual DataSetAdmin.GroupAdminView1Row GetUnboundDataRow()
            {
                DataSetAdmin dataSet = new DataSetAdmin();

                return this.CreateDataRow(dataSet.GroupAdminView1);
            }

            /// <summary>
            /// Leaves m_DataRowId as it was, so the added row is not registered in DataRowStore by
            /// this call.
            /// </summary>
            public virtual DataSetAdmin.GroupAdminView1Row AddToDataSet(ref DataSetAdmin dataSet)
            {
                DataSetAdmin.GroupAdminView1Row dataRow = this.CreateDataRow(dataSet.GroupAdminView1);

                dataSet.GroupAdminView1.AddGroupAdminView1Row(dataRow);

                return dataRow;
            }

            /// <summary>
            /// GetBoundDataRow writes the entry's values first, so the deleted row's original
            /// version still comes from the stored row.
            /// </summary>
            public virtual void Delete()
            {
                DataSetAdmin.GroupAdminView1Row dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }

            /// <summary>
            /// Has no body; the enum's SetForeignKey calls it on each entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }

    }
}
