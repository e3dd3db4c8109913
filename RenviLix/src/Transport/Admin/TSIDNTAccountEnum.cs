/*
 * Turns SIDNTAccounts rows of a DataSetIppbxServer into serializable TSIDNTAccountEntry objects
 * and writes edits back to rows. The constructors fill the inherited objectList and copy it into
 * SIDNTAccountsEntries, the array the data contract carries, and they start with an empty deletion
 * list. UpdateDataSet adds unbound entries as new rows and copies changed fields onto rows bound
 * through DataRowStore. It also deletes the bound rows listed in SIDNTAccountsDeletedEntries.
 */
using LanvaNex.Datamanager;
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Admin
{
	[DataContract]
	public class TSIDNTAccountEnum: TEnum
	{
		[DataMember]
		public TSIDNTAccountEntry[] SIDNTAccountsEntries;

		/// <summary>
		/// Filled only by a caller or a received message; each constructor leaves it empty.
		/// </summary>
		[DataMember]
		public TSIDNTAccountEntry[] SIDNTAccountsDeletedEntries;

		public TSIDNTAccountEnum()
		{
		}

		public TSIDNTAccountEnum(DataSetIppbxServer dataSet) : this(dataSet, true) 
		{
		}

		/// <summary>
		/// With forUpdate false the entries get Guid.Empty, which UpdateDataSet adds as new rows
		/// instead of updating the source rows.
		/// </summary>
		public TSIDNTAccountEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{
			for (int i = 0; i < dataSet.SIDNTAccounts.Rows.Count; i++)
			{
				this.objectList.Add(new TSIDNTAccountEntry((DataSetIppbxServer.SIDNTAccountsRow)dataSet.SIDNTAccounts.Rows[i], forUpdate));
			}
			this.SIDNTAccountsEntries = new TSIDNTAccountEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.SIDNTAccountsEntries[i] = (TSIDNTAccountEntry)this.objectList[i];                
			}
            this.SIDNTAccountsDeletedEntries = new TSIDNTAccountEntry[] { };
        }

		public TSIDNTAccountEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// Binds each entry, as forUpdate true does.
				this.objectList.Add(new TSIDNTAccountEntry((DataSetIppbxServer.SIDNTAccountsRow)rows[i]));
			}
			this.SIDNTAccountsEntries = new TSIDNTAccountEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.SIDNTAccountsEntries[i] = (TSIDNTAccountEntry)this.objectList[i];                
			}
            this.SIDNTAccountsDeletedEntries = new TSIDNTAccountEntry[] { };
        }

		public TSIDNTAccountEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TSIDNTAccountEntry((DataSetIppbxServer.SIDNTAccountsRow)rows[i], forUpdate));
			}
			this.SIDNTAccountsEntries = new TSIDNTAccountEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.SIDNTAccountsEntries[i] = (TSIDNTAccountEntry)this.objectList[i];                
			}
            this.SIDNTAccountsDeletedEntries = new TSIDNTAccountEntry[] { };
        }

		/// <summary>
		/// With one entry holding Guid.Empty and one bound entry, the first gets a new row in ds.
		/// The second updates its stored row in whatever data set that row belongs to.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			for (int i = 0; i < this.SIDNTAccountsEntries.Length; i++)
			{
				if (this.SIDNTAccountsEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.SIDNTAccountsEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.SIDNTAccountsEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.SIDNTAccountsDeletedEntries.Length; i++)
			{
				// A deleted entry that was never bound has no stored row, so it is skipped.
				if (!this.SIDNTAccountsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
                    this.SIDNTAccountsDeletedEntries[i].Delete();
                }
			}
		}

		/// <summary>
		/// Each entry's fields are written to its row before the row is marked deleted, whether the
		/// entry is current or deleted.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.SIDNTAccountsEntries.Length; i++)
			{
				this.SIDNTAccountsEntries[i].Delete();
            }
			for (int i = 0; i < this.SIDNTAccountsDeletedEntries.Length; i++)
			{
				this.SIDNTAccountsDeletedEntries[i].Delete();
            }
		}

		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.SIDNTAccountsEntries.Length; i++)
			{
				this.SIDNTAccountsEntries[i].SetForeignKey();
            }
		}

		[DataContract]
		public class TSIDNTAccountEntry
		{
			/// <summary>
			/// Guid.Empty means the entry is not bound to a stored row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId = System.Guid.Empty;

			[DataMember]
			public string m_NTAccount;

			[DataMember]
			public bool m_NTAccount_Is_Null;

			[DataMember]
			public string m_Name;

			[DataMember]
			public bool m_Name_Is_Null;

            public TSIDNTAccountEntry()
			{
			}

			public TSIDNTAccountEntry(DataSetIppbxServer.SIDNTAccountsRow dataRow)
			{
				Init(dataRow, true);
			}

			public TSIDNTAccountEntry(DataSetIppbxServer.SIDNTAccountsRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetIppbxServer.SIDNTAccountsRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// With forUpdate the entry is bound to its row through DataRowStore; without it the
			/// id is Guid.Empty, so the entry is treated as new.
			/// </summary>
			public virtual void Init(DataSetIppbxServer.SIDNTAccountsRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// NTAccount is read without a null check, and m_NTAccount_Is_Null is never set
				// here. Only Name's flag is set.
				this.m_NTAccount = dataRow.NTAccount;
				this.m_Name_Is_Null = dataRow.IsNameNull();
				if (!dataRow.IsNameNull())
				{
					this.m_Name = dataRow.Name;
				}
			}

			/// <summary>
			/// The new row is returned detached; AddToDataSet is what puts it into a table.
			/// </summary>
			public virtual DataSetIppbxServer.SIDNTAccountsRow CreateDataRow(DataSetIppbxServer.SIDNTAccountsDataTable dataTable)
			{
				DataSetIppbxServer.SIDNTAccountsRow row = dataTable.NewSIDNTAccountsRow();
				row.NTAccount = this.m_NTAccount;
				if (this.m_Name_Is_Null)
				{
					row.SetNameNull();
				}
				else
				{
					row.Name = this.m_Name;
				}
				return row;
			}

			internal virtual void ExecuteChanges(ref DataSetIppbxServer.SIDNTAccountsRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Writes NTAccount and Name only when they differ from the row. With SetNull false, a
			/// set m_Name_Is_Null leaves a row value such as "Admin" in place; with true, it clears
			/// it.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.SIDNTAccountsRow dataRow, bool SetNull)
			{
				DataSetIppbxServer dataSet = (DataSetIppbxServer)dataRow.Table.DataSet;

				try
				{
					if (!this.m_NTAccount.Equals(dataRow.NTAccount))
					{
						dataRow.NTAccount = this.m_NTAccount;
					}
					if (!this.m_Name_Is_Null)
					{
						// A null Name in the row cannot be compared, so it counts as a difference
						// and is overwritten.
						if (dataRow.IsNameNull() || !this.m_Name.Equals(dataRow.Name))
						{
							dataRow.Name = this.m_Name;
						}
					}
					else if (!dataRow.IsNameNull())
					{
						if (SetNull)
						{
							dataRow.SetNameNull();
						}
					}
				}
				catch (Exception)
				{
					// RejectChanges undoes every pending change on the row, not only those from
					// this call, before the exception is rethrown.
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetIppbxServer.SIDNTAccountsRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			public virtual DataSetIppbxServer.SIDNTAccountsRow GetBoundDataRow(bool applyChanges)
			{
				DataSetIppbxServer.SIDNTAccountsRow dataRow = (DataSetIppbxServer.SIDNTAccountsRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

				// A detached row can no longer be matched to the entry, so the call fails.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TSIDNTAccountEntry is no longer valid.", false);
				}
				else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					// Any failure in the lookup or the casts is reported as
					// SDBConcurrencyException.
					return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TSIDNTAccountEntry is no longer valid.", false);
				}
			}

			public virtual DataSetIppbxServer.SIDNTAccountsRow GetUnboundDataRow()
			{
				// A throwaway DataSetIppbxServer supplies the table, so the row stays detached.
				DataSetIppbxServer dataSet = new DataSetIppbxServer();

				return CreateDataRow(dataSet.SIDNTAccounts);
			}

			public virtual DataSetIppbxServer.SIDNTAccountsRow AddToDataSet(ref DataSetIppbxServer dataSet)
			{
				// m_DataRowId is not updated, so the entry stays unbound after its row is added.
				DataSetIppbxServer.SIDNTAccountsRow dataRow = CreateDataRow(dataSet.SIDNTAccounts);
				dataSet.SIDNTAccounts.AddSIDNTAccountsRow(dataRow);
				return dataRow;
			}

            public virtual void Delete()
			{
				// Writes the entry's fields to the row first, then marks the row deleted.
				this.GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{
			}
        }

    }
}
