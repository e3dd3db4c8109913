/*
 * Wraps rows of the FaxClientInboxView table as serializable entry objects and writes entry values
 * back into a DataSetFaxServer. The constructors that take rows turn each row into a
 * TFaxClientInboxViewEntry, which can register its row in DataRowStore and keep the returned Guid.
 * UpdateDataSet later adds new rows for entries without a Guid and pushes field values into bound
 * rows through GetBoundDataRow and ExecuteChanges. It also deletes the rows of bound entries in
 * the deleted list. Each nullable column travels as a value field plus an _Is_Null flag, so a null
 * can be told apart from a default value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs
{
	[DataContract]
	public class TFaxClientInboxViewEnum : TEnum
	{
		/// <summary>
		/// Live entries, in the order their rows were read; UpdateDataSet walks this array to add
		/// or update rows.
		/// </summary>
		[DataMember]
		public TFaxClientInboxViewEntry[] FaxClientInboxViewEntries ;
		/// <summary>
		/// Every constructor that reads rows starts this as an empty array, so it holds entries
		/// only once the field is assigned directly.
		/// </summary>
		[DataMember]
		public TFaxClientInboxViewEntry[] FaxClientInboxViewDeletedEntries ;
		
		// Construction/Destruction
		public TFaxClientInboxViewEnum()
		{
		}

		/// <summary>
		/// Binds every entry to its row, exactly as passing forUpdate true would.
		/// </summary>
		public TFaxClientInboxViewEnum(DataSetFaxServer dataSet):
			this(dataSet, true)
		{
		}

		/// <summary>
		/// Rows are read in table order and first gathered in the inherited objectList, then copied
		/// into the typed array, so both hold the same entries in the same order. For example, 4
		/// rows give objectList.Count 4 and an array of length 4. An empty table gives an empty
		/// array rather than null.
		/// </summary>
		public TFaxClientInboxViewEnum(DataSetFaxServer dataSet, bool forUpdate)
		{

			// FaxClientInboxView
			for (int i = 0; i < dataSet.FaxClientInboxView.Rows.Count; i ++)
			{
				this.objectList.Add (new TFaxClientInboxViewEntry((DataSetFaxServer.FaxClientInboxViewRow)dataSet.FaxClientInboxView.Rows[i], forUpdate));
			}
			this.FaxClientInboxViewEntries = new TFaxClientInboxViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientInboxViewEntries[i] = (TFaxClientInboxViewEntry)objectList[i];
			}
			FaxClientInboxViewDeletedEntries = new TFaxClientInboxViewEntry[0];
		}
		/// <summary>
		/// Behaves like the forUpdate overload called with true, since the one-argument entry
		/// constructor calls Init(row, true); an element that is not a FaxClientInboxViewRow makes
		/// the cast throw InvalidCastException.
		/// </summary>
		public TFaxClientInboxViewEnum(DataRow[] rows)
		{

			// FaxClientInboxView
			for (int i = 0; i < rows.Length; i ++)
			{
				this.objectList.Add (new TFaxClientInboxViewEntry((DataSetFaxServer.FaxClientInboxViewRow)rows[i]));
			}
			this.FaxClientInboxViewEntries = new TFaxClientInboxViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientInboxViewEntries[i] = (TFaxClientInboxViewEntry)objectList[i];
			}
			FaxClientInboxViewDeletedEntries = new TFaxClientInboxViewEntry[0];
		}

		/// <summary>
		/// Lets the caller choose binding for rows picked out of a table, for example by Select;
		/// with forUpdate false, every entry gets Guid.Empty.
		/// </summary>
		public TFaxClientInboxViewEnum(DataRow[] rows, bool forUpdate)
		{

			// FaxClientInboxView
			for (int i = 0; i < rows.Length; i ++)
			{
				this.objectList.Add (new TFaxClientInboxViewEntry((DataSetFaxServer.FaxClientInboxViewRow)rows[i], forUpdate));
			}
			this.FaxClientInboxViewEntries = new TFaxClientInboxViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				FaxClientInboxViewEntries[i] = (TFaxClientInboxViewEntry)objectList[i];
			}
			FaxClientInboxViewDeletedEntries = new TFaxClientInboxViewEntry[0];
		}

		/// <summary>
		/// Entries with Guid.Empty get a new row added to ds; bound entries have their values
		/// written into their stored row, which can belong to a data set other than ds. For
		/// example, ids {Guid.Empty, g1, Guid.Empty} add two rows to ds and update the row stored
		/// under g1.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetFaxServer ds)
		{
			int i;
			for (i = 0; i < FaxClientInboxViewEntries.Length; i ++)
			{
				if (FaxClientInboxViewEntries[i].m_DataRowId == Guid.Empty)
				{
					FaxClientInboxViewEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					FaxClientInboxViewEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with Guid.Empty never had a stored row, so there is nothing to
			// remove.
			for (i = 0; i < FaxClientInboxViewDeletedEntries.Length; i ++)
			{
				if (FaxClientInboxViewDeletedEntries[i].m_DataRowId != Guid.Empty)
				{
					FaxClientInboxViewDeletedEntries[i].Delete();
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
			for (i = 0; i < FaxClientInboxViewEntries.Length; i ++)
			{
				FaxClientInboxViewEntries[i].Delete();
			}
			for (i = 0; i < FaxClientInboxViewDeletedEntries.Length; i ++)
			{
				FaxClientInboxViewDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Only live entries are visited, and the entry method called here has an empty body.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < FaxClientInboxViewEntries.Length; i ++)
			{
				FaxClientInboxViewEntries[i].SetForeignKey();
			}
		}

		[DataContract]
		public class TFaxClientInboxViewEntry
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
			/// The _Is_Null flags for JobID, Status, StatusString and Priority are never set or
			/// read here; those four columns are copied directly.
			/// </summary>
			[DataMember]
			public bool m_JobID_Is_Null;
			[DataMember]
			public string m_Description;
			[DataMember]
			public bool m_Description_Is_Null;
			[DataMember]
			public DateTime m_SendReceiveTime;
			[DataMember]
			public bool m_SendReceiveTime_Is_Null;
			[DataMember]
			public int m_Status;
			[DataMember]
			public bool m_Status_Is_Null;
			[DataMember]
			public string m_StatusString;
			[DataMember]
			public bool m_StatusString_Is_Null;
			[DataMember]
			public int m_LastFaxRate;
			[DataMember]
			public bool m_LastFaxRate_Is_Null;
			[DataMember]
			public int m_FaxResolution;
			[DataMember]
			public bool m_FaxResolution_Is_Null;
			[DataMember]
			public int m_TotalTime;
			[DataMember]
			public bool m_TotalTime_Is_Null;
			[DataMember]
			public int m_Pages;
			[DataMember]
			public bool m_Pages_Is_Null;
			[DataMember]
			public int m_TotalTries;
			[DataMember]
			public bool m_TotalTries_Is_Null;
			[DataMember]
			public int m_Priority;
			[DataMember]
			public bool m_Priority_Is_Null;
			[DataMember]
			public string m_SenderStationID;
			[DataMember]
			public bool m_SenderStationID_Is_Null;
			[DataMember]
			public string m_SenderName;
			[DataMember]
			public bool m_SenderName_Is_Null;
			[DataMember]
			public string m_CallingNumber;
			[DataMember]
			public bool m_CallingNumber_Is_Null;

			public TFaxClientInboxViewEntry()
			{
			}

			public TFaxClientInboxViewEntry(DataSetFaxServer.FaxClientInboxViewRow dataRow)
			{
				Init(dataRow, true);
			}

			public TFaxClientInboxViewEntry(DataSetFaxServer.FaxClientInboxViewRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetFaxServer.FaxClientInboxViewRow dataRow)
			{
				Init(dataRow, true);
			}

			public virtual void Init(DataSetFaxServer.FaxClientInboxViewRow dataRow, bool forUpdate)
			{
				// With forUpdate the entry is bound to its row through DataRowStore; else it
				// is treated as new by UpdateDataSet until an id is assigned.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// JobID, Status, StatusString and Priority are read with no null test, unlike the
				// columns that follow, which each check their Is...Null method first.
				this.m_JobID = dataRow.JobID;
				// Nullable m_Description

				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				// When the column is null, m_Description keeps its previous value; the flag alone
				// records the null, and later writes rely on the flag.
				if (!dataRow.IsDescriptionNull())
				{
					this.m_Description = dataRow.Description;
				}
				// Nullable m_SendReceiveTime

				this.m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
				if (!dataRow.IsSendReceiveTimeNull())
				{
					this.m_SendReceiveTime = dataRow.SendReceiveTime;
				}
				this.m_Status = dataRow.Status;
				this.m_StatusString = dataRow.StatusString;
				// Nullable m_LastFaxRate

				this.m_LastFaxRate_Is_Null = dataRow.IsLastFaxRateNull();
				if (!dataRow.IsLastFaxRateNull())
				{
					this.m_LastFaxRate = dataRow.LastFaxRate;
				}
				// Nullable m_FaxResolution

				this.m_FaxResolution_Is_Null = dataRow.IsFaxResolutionNull();
				if (!dataRow.IsFaxResolutionNull())
				{
					this.m_FaxResolution = dataRow.FaxResolution;
				}
				// Nullable m_TotalTime

				this.m_TotalTime_Is_Null = dataRow.IsTotalTimeNull();
				if (!dataRow.IsTotalTimeNull())
				{
					this.m_TotalTime = dataRow.TotalTime;
				}
				// Nullable m_Pages

				this.m_Pages_Is_Null = dataRow.IsPagesNull();
				if (!dataRow.IsPagesNull())
				{
					this.m_Pages = dataRow.Pages;
				}
				// Nullable m_TotalTries

				this.m_TotalTries_Is_Null = dataRow.IsTotalTriesNull();
				if (!dataRow.IsTotalTriesNull())
				{
					this.m_TotalTries = dataRow.TotalTries;
				}
				this.m_Priority = dataRow.Priority;
				// Nullable m_SenderStationID

				this.m_SenderStationID_Is_Null = dataRow.IsSenderStationIDNull();
				if (!dataRow.IsSenderStationIDNull())
				{
					this.m_SenderStationID = dataRow.SenderStationID;
				}
				// Nullable m_SenderName

				this.m_SenderName_Is_Null = dataRow.IsSenderNameNull();
				if (!dataRow.IsSenderNameNull())
				{
					this.m_SenderName = dataRow.SenderName;
				}
				// Nullable m_CallingNumber

				this.m_CallingNumber_Is_Null = dataRow.IsCallingNumberNull();
				if (!dataRow.IsCallingNumberNull())
				{
					this.m_CallingNumber = dataRow.CallingNumber;
				}
			}

			/// <summary>
			/// Builds a new row for dataTable but does not add it. Each nullable column is set from
			/// its flag, so an entry with m_Pages_Is_Null true gives a row whose Pages is null,
			/// whatever m_Pages holds; JobID is not copied.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientInboxViewRow CreateDataRow(DataSetFaxServer.FaxClientInboxViewDataTable dataTable)
			{
				DataSetFaxServer.FaxClientInboxViewRow dataRow = dataTable.NewFaxClientInboxViewRow();

				if (this.m_Description_Is_Null)
				{
					dataRow.SetDescriptionNull();
				}
				else
				{
					dataRow.Description = this.m_Description;
				}
				if (this.m_SendReceiveTime_Is_Null)
				{
					dataRow.SetSendReceiveTimeNull();
				}
				else
				{
					dataRow.SendReceiveTime = this.m_SendReceiveTime;
				}
				// Status, StatusString and Priority are assigned with no null check.
				dataRow.Status = this.m_Status;
				dataRow.StatusString = this.m_StatusString;
				if (this.m_LastFaxRate_Is_Null)
				{
					dataRow.SetLastFaxRateNull();
				}
				else
				{
					dataRow.LastFaxRate = this.m_LastFaxRate;
				}
				if (this.m_FaxResolution_Is_Null)
				{
					dataRow.SetFaxResolutionNull();
				}
				else
				{
					dataRow.FaxResolution = this.m_FaxResolution;
				}
				if (this.m_TotalTime_Is_Null)
				{
					dataRow.SetTotalTimeNull();
				}
				else
				{
					dataRow.TotalTime = this.m_TotalTime;
				}
				if (this.m_Pages_Is_Null)
				{
					dataRow.SetPagesNull();
				}
				else
				{
					dataRow.Pages = this.m_Pages;
				}
				if (this.m_TotalTries_Is_Null)
				{
					dataRow.SetTotalTriesNull();
				}
				else
				{
					dataRow.TotalTries = this.m_TotalTries;
				}
				dataRow.Priority = this.m_Priority;
				if (this.m_SenderStationID_Is_Null)
				{
					dataRow.SetSenderStationIDNull();
				}
				else
				{
					dataRow.SenderStationID = this.m_SenderStationID;
				}
				if (this.m_SenderName_Is_Null)
				{
					dataRow.SetSenderNameNull();
				}
				else
				{
					dataRow.SenderName = this.m_SenderName;
				}
				if (this.m_CallingNumber_Is_Null)
				{
					dataRow.SetCallingNumberNull();
				}
				else
				{
					dataRow.CallingNumber = this.m_CallingNumber;
				}
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxClientInboxViewRow dataRow)
			{
				ExecuteChanges (ref dataRow, true);
			}

			/// <summary>
			/// A column is written only when the entry's value differs from the row's. Strings
			/// compare with string.Equals, which is ordinal and case-sensitive, so "Fax" and "fax"
			/// count as different.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxClientInboxViewRow dataRow,
			                                     bool SetNull)
			{
				DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
				try
				{
					if (!this.m_Description_Is_Null)
					{
						if (dataRow.IsDescriptionNull () || !this.m_Description.Equals(dataRow.Description))
						{
							dataRow.Description = this.m_Description;
						}
					}
					else if (!dataRow.IsDescriptionNull ())
					{
						// A null flag clears the row's value only when SetNull is true. For
						// example, with the entry's Description null and the row's "Invoice",
						// SetNull true makes the row null, while SetNull false keeps "Invoice".
						if (SetNull)
						{
							dataRow.SetDescriptionNull();
						}
					}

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

					// Status, StatusString and Priority have no null branch: the entry's value is
					// compared and written directly.
					if (!this.m_Status.Equals(dataRow.Status))
					{
						dataRow.Status = this.m_Status;
					}
					if (!this.m_StatusString.Equals(dataRow.StatusString))
					{
						dataRow.StatusString = this.m_StatusString;
					}
					// Example: with m_LastFaxRate 9600 not null, a row holding null or 14400 is
					// set to 9600, and a row already at 9600 is not written.
					if (!this.m_LastFaxRate_Is_Null)
					{
						if (dataRow.IsLastFaxRateNull () || !this.m_LastFaxRate.Equals(dataRow.LastFaxRate))
						{
							dataRow.LastFaxRate = this.m_LastFaxRate;
						}
					}
					else if (!dataRow.IsLastFaxRateNull ())
					{
						if (SetNull)
						{
							dataRow.SetLastFaxRateNull();
						}
					}

					if (!this.m_FaxResolution_Is_Null)
					{
						if (dataRow.IsFaxResolutionNull () || !this.m_FaxResolution.Equals(dataRow.FaxResolution))
						{
							dataRow.FaxResolution = this.m_FaxResolution;
						}
					}
					else if (!dataRow.IsFaxResolutionNull ())
					{
						if (SetNull)
						{
							dataRow.SetFaxResolutionNull();
						}
					}

					if (!this.m_TotalTime_Is_Null)
					{
						if (dataRow.IsTotalTimeNull () || !this.m_TotalTime.Equals(dataRow.TotalTime))
						{
							dataRow.TotalTime = this.m_TotalTime;
						}
					}
					else if (!dataRow.IsTotalTimeNull ())
					{
						if (SetNull)
						{
							dataRow.SetTotalTimeNull();
						}
					}

					if (!this.m_Pages_Is_Null)
					{
						if (dataRow.IsPagesNull () || !this.m_Pages.Equals(dataRow.Pages))
						{
							dataRow.Pages = this.m_Pages;
						}
					}
					else if (!dataRow.IsPagesNull ())
					{
						if (SetNull)
						{
							dataRow.SetPagesNull();
						}
					}

					if (!this.m_TotalTries_Is_Null)
					{
						if (dataRow.IsTotalTriesNull () || !this.m_TotalTries.Equals(dataRow.TotalTries))
						{
							dataRow.TotalTries = this.m_TotalTries;
						}
					}
					else if (!dataRow.IsTotalTriesNull ())
					{
						if (SetNull)
						{
							dataRow.SetTotalTriesNull();
						}
					}

					if (!this.m_Priority.Equals(dataRow.Priority))
					{
						dataRow.Priority = this.m_Priority;
					}
					if (!this.m_SenderStationID_Is_Null)
					{
						if (dataRow.IsSenderStationIDNull () || !this.m_SenderStationID.Equals(dataRow.SenderStationID))
						{
							dataRow.SenderStationID = this.m_SenderStationID;
						}
					}
					else if (!dataRow.IsSenderStationIDNull ())
					{
						if (SetNull)
						{
							dataRow.SetSenderStationIDNull();
						}
					}

					if (!this.m_SenderName_Is_Null)
					{
						if (dataRow.IsSenderNameNull () || !this.m_SenderName.Equals(dataRow.SenderName))
						{
							dataRow.SenderName = this.m_SenderName;
						}
					}
					else if (!dataRow.IsSenderNameNull ())
					{
						if (SetNull)
						{
							dataRow.SetSenderNameNull();
						}
					}

					if (!this.m_CallingNumber_Is_Null)
					{
						if (dataRow.IsCallingNumberNull () || !this.m_CallingNumber.Equals(dataRow.CallingNumber))
						{
							dataRow.CallingNumber = this.m_CallingNumber;
						}
					}
					else if (!dataRow.IsCallingNumberNull ())
					{
						if (SetNull)
						{
							dataRow.SetCallingNumberNull();
						}
					}

				}
				catch (Exception)
				{
					// RejectChanges rolls back all pending changes of the row, including ones made
					// before this call, and the exception is then rethrown to the caller.
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}

			public virtual DataSetFaxServer.FaxClientInboxViewRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// A Detached row, such as an added row that was later deleted, no longer belongs to a
			/// table, so it is reported as SDBConcurrencyException. A Deleted row is returned
			/// without writing, since ADO.NET does not allow setting values on a deleted row; with
			/// applyChanges false, the row is returned as it stands.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientInboxViewRow GetBoundDataRow(bool applyChanges)
			{
				DataSetFaxServer.FaxClientInboxViewRow dataRow =
					(DataSetFaxServer.FaxClientInboxViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
					throw new SDBConcurrencyException("TFaxClientInboxViewEntry is no longer valid.",false);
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
					throw new SDBConcurrencyException("TFaxClientInboxViewEntry is no longer valid.",false);
				}
			}

			/// <summary>
			/// Each call creates a new empty DataSetFaxServer. The row is never added to its table
			/// and is not registered in DataRowStore.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientInboxViewRow GetUnboundDataRow()
			{
				DataSetFaxServer dataSet = new DataSetFaxServer();
				return CreateDataRow(dataSet.FaxClientInboxView);
			}

			/// <summary>
			/// The row is added in Added state. It is not registered in DataRowStore, and
			/// m_DataRowId is left unchanged.
			/// </summary>
			public virtual DataSetFaxServer.FaxClientInboxViewRow AddToDataSet(ref DataSetFaxServer dataSet)
			{
				DataSetFaxServer.FaxClientInboxViewRow dataRow = CreateDataRow(dataSet.FaxClientInboxView);
				dataSet.FaxClientInboxView.AddFaxClientInboxViewRow(dataRow);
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

		} // TFaxClientInboxViewEntry
	} // TFaxClientInboxViewEnum
} // RenviLix.Transport.FaxJobs
