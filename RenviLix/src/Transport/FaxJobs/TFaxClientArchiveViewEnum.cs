/*
 * Wraps rows of the FaxClientArchiveView table as serializable entry objects and writes entry
 * values back into a DataSetFaxServer. The constructors that take rows turn each row into a
 * TFaxClientArchiveViewEntry, which can register its row in DataRowStore and keep the returned
 * Guid. UpdateDataSet later adds new rows for entries without a Guid and pushes field values into
 * bound rows through GetBoundDataRow and ExecuteChanges. It also deletes the rows of bound entries
 * in the deleted list. Each nullable column travels as a value field plus an _Is_Null flag, so a
 * null can be told apart from a default value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs
{
	[DataContract]
	public class TFaxClientArchiveViewEnum : TEnum
	{
		/// <summary>
		/// Live entries, in the order their rows were read; UpdateDataSet walks this array to add
		/// or update rows.
		/// </summary>
		[DataMember]
		public TFaxClientArchiveViewEntry[] FaxClientArchiveViewEntries ;
		/// <summary>
		/// Every constructor that reads rows starts this as an empty array, so it holds entries
		/// only once the field is assigned directly.
		/// </summary>
		[DataMember]
		public TFaxClientArchiveViewEntry[] FaxClientArchiveViewDeletedEntries ;
		
		// Construction/Destruction
		public TFaxClientArchiveViewEnum()
		{
		}

		/// <summary>
		/// Binds every entry to its row, exactly as passing forUpdate true would.
		/// </summary>
		public TFaxClientArchiveViewEnum(DataSetFaxServer dataSet):
			this(dataSet, true)
		{
		}

		/// <summary>
		/// Rows are read in table order and first gathered in the inherited objectList, then copied
		/// into the typed array, so both hold the same entries in the same order. For example, 3
		/// rows give objectList.Count 3 and an array of length 3.
		/// </summary>
		public TFaxClientArchiveViewEnum(DataSetFaxServer dataSet, bool forUpdate)
		{

			// FaxClientArchiveView
			for (int i = 0; i < dataSet.FaxClientArchiveView.Rows.Count; i ++)
			{
				this.objectList.Add (new TFaxClientArchiveViewEntry((DataSetFaxServer.FaxClientArchiveViewRow)dataSet.FaxClientArchiveView.Rows[i], forUpdate));
			}
			this.FaxClientArchiveViewEntries = new TFaxClientArchiveViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientArchiveViewEntries[i] = (TFaxClientArchiveViewEntry)objectList[i];
			}
			FaxClientArchiveViewDeletedEntries = new TFaxClientArchiveViewEntry[0];
		}
		/// <summary>
		/// Behaves like the forUpdate overload called with true, since the one-argument entry
		/// constructor calls Init(row, true); an element that is not a FaxClientArchiveViewRow
		/// makes the cast throw InvalidCastException.
		/// </summary>
		public TFaxClientArchiveViewEnum(DataRow[] rows)
		{

			// FaxClientArchiveView
			for (int i = 0; i < rows.Length; i ++)
			{
				this.objectList.Add (new TFaxClientArchiveViewEntry((DataSetFaxServer.FaxClientArchiveViewRow)rows[i]));
			}
			this.FaxClientArchiveViewEntries = new TFaxClientArchiveViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientArchiveViewEntries[i] = (TFaxClientArchiveViewEntry)objectList[i];
			}
			FaxClientArchiveViewDeletedEntries = new TFaxClientArchiveViewEntry[0];
		}

		public TFaxClientArchiveViewEnum(DataRow[] rows, bool forUpdate)
		{

			// FaxClientArchiveView
			for (int i = 0; i < rows.Length; i ++)
			{
				this.objectList.Add (new TFaxClientArchiveViewEntry((DataSetFaxServer.FaxClientArchiveViewRow)rows[i], forUpdate));
			}
			this.FaxClientArchiveViewEntries = new TFaxClientArchiveViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientArchiveViewEntries[i] = (TFaxClientArchiveViewEntry)objectList[i];
			}
			FaxClientArchiveViewDeletedEntries = new TFaxClientArchiveViewEntry[0];
		}

		/// <summary>
		/// For example, with entries whose ids are {Guid.Empty, g1}, the first gets a new row added
		/// to ds and the second has its values written into the row stored under g1; ds is only
		/// used for the added rows.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetFaxServer ds)
		{
			int i;
			for (i = 0; i < FaxClientArchiveViewEntries.Length; i ++)
			{
				if (FaxClientArchiveViewEntries[i].m_DataRowId == Guid.Empty)
				{
					FaxClientArchiveViewEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					FaxClientArchiveViewEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with Guid.Empty never had a stored row, so there is nothing to
			// remove.
			for (i = 0; i < FaxClientArchiveViewDeletedEntries.Length; i ++)
			{
				if (FaxClientArchiveViewDeletedEntries[i].m_DataRowId != Guid.Empty)
				{
					FaxClientArchiveViewDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Goes through GetBoundDataRow, so each entry's pending values are written to its row just
		/// before that row is deleted; unlike UpdateDataSet, no entry is skipped for having an
		/// empty id.
		/// </summary>
		public virtual void Delete()
		{
			int i;
			for (i = 0; i < FaxClientArchiveViewEntries.Length; i ++)
			{
				FaxClientArchiveViewEntries[i].Delete();
			}
			for (i = 0; i < FaxClientArchiveViewDeletedEntries.Length; i ++)
			{
				FaxClientArchiveViewDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Only live entries are visited, and the entry method called here has an empty body.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < FaxClientArchiveViewEntries.Length; i ++)
			{
				FaxClientArchiveViewEntries[i].SetForeignKey();
			}
		}

		[DataContract]
		public class TFaxClientArchiveViewEntry
		{
			/// <summary>
			/// Key into DataRowStore.Instance for the row this entry came from; Guid.Empty marks an
			/// entry with no stored row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public int m_JobID;
			/// <summary>
			/// Of the _Is_Null flags, only the SendReceiveTime flag is set by Init and read by
			/// CreateDataRow and ExecuteChanges.
			/// </summary>
			[DataMember]
			public bool m_JobID_Is_Null;
			[DataMember]
			public DateTime m_SendReceiveTime;
			[DataMember]
			public bool m_SendReceiveTime_Is_Null;
			[DataMember]
			public int m_Status;
			[DataMember]
			public bool m_Status_Is_Null;

			public TFaxClientArchiveViewEntry()
			{
			}

			public TFaxClientArchiveViewEntry(DataSetFaxServer.FaxClientArchiveViewRow dataRow)
			{
				Init(dataRow, true);
			}

			public TFaxClientArchiveViewEntry(DataSetFaxServer.FaxClientArchiveViewRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetFaxServer.FaxClientArchiveViewRow dataRow)
			{
				Init(dataRow, true);
			}

			public virtual void Init(DataSetFaxServer.FaxClientArchiveViewRow dataRow, bool forUpdate)
			{
				// With forUpdate the entry is bound to its row through DataRowStore; else it
				// counts as unbound until an id is assigned.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// JobID and Status are copied with no null test.
				this.m_JobID = dataRow.JobID;
				// Nullable m_SendReceiveTime

				this.m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
				if (!dataRow.IsSendReceiveTimeNull())
				{
					this.m_SendReceiveTime = dataRow.SendReceiveTime;
				}
				this.m_Status = dataRow.Status;
			}

			/// <summary>
			/// Builds a new row for dataTable but does not add it; only SendReceiveTime and Status
			/// are copied into it.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientArchiveViewRow CreateDataRow(DataSetFaxServer.FaxClientArchiveViewDataTable dataTable)
			{
				DataSetFaxServer.FaxClientArchiveViewRow dataRow = dataTable.NewFaxClientArchiveViewRow();

				if (this.m_SendReceiveTime_Is_Null)
				{
					dataRow.SetSendReceiveTimeNull();
				}
				else
				{
					dataRow.SendReceiveTime = this.m_SendReceiveTime;
				}
				dataRow.Status = this.m_Status;
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxClientArchiveViewRow dataRow)
			{
				ExecuteChanges (ref dataRow, true);
			}

			/// <summary>
			/// A column is written only when the entry's value differs from the row's. A null flag
			/// clears the row's value only when SetNull is true: with the entry null and the row
			/// holding a time, SetNull false leaves the time in place. On any exception,
			/// RejectChanges rolls back all pending changes of the row, including earlier ones,
			/// before the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxClientArchiveViewRow dataRow,
			                                     bool SetNull)
			{
				DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
				try
				{
					if (!this.m_SendReceiveTime_Is_Null)
					{
						if (dataRow.IsSendReceiveTimeNull () || !this.m_SendReceiveTime.Equals(dataRow.SendReceiveTime))
						{
							dataRow.SendReceiveTime = this.m_SendReceiveTime;
						}
					}
					else if (!dataRow.IsSendReceiveTimeNull ())
					{
						if (SetNull)
						{
							dataRow.SetSendReceiveTimeNull();
						}
					}

					if (!this.m_Status.Equals(dataRow.Status))
					{
						dataRow.Status = this.m_Status;
					}
				}
				catch (Exception)
				{
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}

			public virtual DataSetFaxServer.FaxClientArchiveViewRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// A Detached row, such as an added row that was later deleted, no longer belongs to a
			/// table, so it is reported as SDBConcurrencyException. A Deleted row is returned
			/// without writing, since ADO.NET does not allow setting values on a deleted row.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientArchiveViewRow GetBoundDataRow(bool applyChanges)
			{
				DataSetFaxServer.FaxClientArchiveViewRow dataRow =
					(DataSetFaxServer.FaxClientArchiveViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
					throw new SDBConcurrencyException("TFaxClientArchiveViewEntry is no longer valid.",false);
				if (applyChanges && dataRow.RowState != DataRowState.Deleted) ExecuteChanges(ref dataRow);
				return dataRow;
			}

			/// <summary>
			/// Any failure in the lookup or the casts surfaces as SDBConcurrencyException.
			/// </summary>
			public virtual DataSetFaxServer GetBoundDataSet()
			{
				try
				{
					return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TFaxClientArchiveViewEntry is no longer valid.",false);
				}
			}

			/// <summary>
			/// Each call creates a new empty DataSetFaxServer. The row is never added to its table
			/// and is not registered in DataRowStore.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientArchiveViewRow GetUnboundDataRow()
			{
				DataSetFaxServer dataSet = new DataSetFaxServer();
				return CreateDataRow(dataSet.FaxClientArchiveView);
			}

			/// <summary>
			/// The row is added in Added state. It is not registered in DataRowStore, and
			/// m_DataRowId is left unchanged.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientArchiveViewRow AddToDataSet(ref DataSetFaxServer dataSet)
			{
				DataSetFaxServer.FaxClientArchiveViewRow dataRow = CreateDataRow(dataSet.FaxClientArchiveView);
				dataSet.FaxClientArchiveView.AddFaxClientArchiveViewRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// ADO.NET detaches a row in Added state on Delete; other rows are marked Deleted until
			/// changes are accepted.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{
			}

		} // TFaxClientArchiveViewEntry
	} // TFaxClientArchiveViewEnum
} // RenviLix.Transport.FaxJobs
