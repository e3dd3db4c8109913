/*
 * Turns rows of a routing table admin view in a DataSetAdmin into serializable entries and writes
 * edits back to rows. Each constructor wraps rows as TRoutingTableAdminView1Entry objects. It adds
 * them first to the inherited objectList and then copies them into the typed
 * RoutingTableAdminView1Entries array that the data contract carries. A bound entry keeps only a
 * Guid that DataRowStore maps back to its source row, and an unbound entry has Guid.Empty.
 * UpdateDataSet uses that Guid to choose between adding a new row and copying changed fields onto
 * the bound row, and it deletes the bound rows listed in RoutingTableAdminView1DeletedEntries.
 */
using LanvaNex.Datamanager;
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Admin
{
	[DataContract]
	public class TRoutingTableAdminView1Enum: TEnum
	{
		/// <summary>
		/// Entries sent and received over the data contract. UpdateDataSet, Delete and
		/// SetForeignKey read this array, not objectList, so a change made only to objectList is
		/// not written back.
		/// </summary>
		[DataMember]
		public TRoutingTableAdminView1Entry[] RoutingTableAdminView1Entries;

		/// <summary>
		/// Entries whose rows UpdateDataSet deletes. Every constructor sets it to an empty array,
		/// so only a caller or a received message fills it.
		/// </summary>
		[DataMember]
		public TRoutingTableAdminView1Entry[] RoutingTableAdminView1DeletedEntries;

		public TRoutingTableAdminView1Enum()
		{
		}

		/// <summary>
		/// Binds every entry to its row, the same as forUpdate true.
		/// </summary>
		public TRoutingTableAdminView1Enum(DataSetAdmin dataSet) : this(dataSet, true) 
		{
		}

		/// <summary>
		/// With forUpdate false every entry gets Guid.Empty, so UpdateDataSet would add all of them
		/// as new rows instead of updating the source rows.
		/// </summary>
		public TRoutingTableAdminView1Enum(DataSetAdmin dataSet, bool forUpdate)
		{
			for (int i = 0; i < dataSet.RoutingTableAdminView1.Rows.Count; i++)
			{
				// Each row is cast to the typed row class, so a row from another table throws
				// InvalidCastException here.
				this.objectList.Add(new TRoutingTableAdminView1Entry((DataSetAdmin.RoutingTableAdminView1Row)dataSet.RoutingTableAdminView1.Rows[i], forUpdate));
			}
			// The array is sized from objectList.Count after the loop and filled in list order, so
			// it mirrors whatever objectList holds.
			this.RoutingTableAdminView1Entries = new TRoutingTableAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.RoutingTableAdminView1Entries[i] = (TRoutingTableAdminView1Entry)this.objectList[i];                
			}
            // An empty array rather than null lets the loops in UpdateDataSet and Delete run zero
            // times.
            this.RoutingTableAdminView1DeletedEntries = new TRoutingTableAdminView1Entry[] { };
        }

		public TRoutingTableAdminView1Enum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// This overload always binds its entries, as forUpdate true does.
				this.objectList.Add(new TRoutingTableAdminView1Entry((DataSetAdmin.RoutingTableAdminView1Row)rows[i]));
			}
			this.RoutingTableAdminView1Entries = new TRoutingTableAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.RoutingTableAdminView1Entries[i] = (TRoutingTableAdminView1Entry)this.objectList[i];                
			}
            this.RoutingTableAdminView1DeletedEntries = new TRoutingTableAdminView1Entry[] { };
        }

		public TRoutingTableAdminView1Enum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TRoutingTableAdminView1Entry((DataSetAdmin.RoutingTableAdminView1Row)rows[i], forUpdate));
			}
			this.RoutingTableAdminView1Entries = new TRoutingTableAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.RoutingTableAdminView1Entries[i] = (TRoutingTableAdminView1Entry)this.objectList[i];                
			}
            this.RoutingTableAdminView1DeletedEntries = new TRoutingTableAdminView1Entry[] { };
        }

		/// <summary>
		/// Applies the entries to a data set. An entry with Guid.Empty gets a fresh row in ds
		/// through AddToDataSet. A bound entry has its changed fields copied onto the row that
		/// DataRowStore holds for it, which may belong to a data set other than ds.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetAdmin ds)
		{
			for (int i = 0; i < this.RoutingTableAdminView1Entries.Length; i++)
			{
				if (this.RoutingTableAdminView1Entries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.RoutingTableAdminView1Entries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is ignored. The call runs ExecuteChanges on the bound row
					// and throws SDBConcurrencyException if that row is detached.
					this.RoutingTableAdminView1Entries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.RoutingTableAdminView1DeletedEntries.Length; i++)
			{
				// A deleted entry with Guid.Empty never had a stored row, so it is skipped.
				if (!this.RoutingTableAdminView1DeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
                    this.RoutingTableAdminView1DeletedEntries[i].Delete();
                }
			}
		}

		/// <summary>
		/// Marks the row of every entry, current and deleted, as deleted. Each call first copies
		/// the entry's fields onto its row through GetBoundDataRow.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.RoutingTableAdminView1Entries.Length; i++)
			{
				this.RoutingTableAdminView1Entries[i].Delete();
            }
			for (int i = 0; i < this.RoutingTableAdminView1DeletedEntries.Length; i++)
			{
				this.RoutingTableAdminView1DeletedEntries[i].Delete();
            }
		}

		public virtual void SetForeignKey()
		{
			// Only current entries are visited; deleted entries are not.
			for (int i = 0; i < this.RoutingTableAdminView1Entries.Length; i++)
			{
				this.RoutingTableAdminView1Entries[i].SetForeignKey();
            }
		}

		/// <summary>
		/// One view row held as plain fields. Where Init checks a column for null, it sets the
		/// matching _Is_Null flag, and the value field is read from the row only when that flag is
		/// false.
		/// </summary>
		[DataContract]
		public class TRoutingTableAdminView1Entry
		{
			/// <summary>
			/// Key into DataRowStore for the source row. Guid.Empty marks an unbound entry, which
			/// UpdateDataSet adds as a new row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId = System.Guid.Empty;

			/// <summary>
			/// Init reads this value, but neither CreateDataRow nor ExecuteChanges writes it back.
			/// </summary>
			[DataMember]
			public int m_RoutedNumbersEntryID;

            [DataMember]
            public bool m_RoutedNumbersEntryID_Is_Null;

			[DataMember]
			public bool m_GrantAccess;

			[DataMember]
			public bool m_GrantAccess_Is_Null;

			[DataMember]
			public string m_NumberFilter;

			[DataMember]
			public bool m_NumberFilter_Is_Null;

			[DataMember]
			public short m_Priority;

			[DataMember]
			public bool m_Priority_Is_Null;

			[DataMember]
			public bool m_NoFurtherRetries;

			[DataMember]
			public bool m_NoFurtherRetries_Is_Null;

			[DataMember]
			public string m_Prefix;

			[DataMember]
			public bool m_Prefix_Is_Null;

			[DataMember]
			public int m_PortBundleID;

			[DataMember]
			public bool m_PortBundleID_Is_Null;

			[DataMember]
			public short m_Retries;

			[DataMember]
			public bool m_Retries_Is_Null;

			[DataMember]
			public string m_Description;

			[DataMember]
			public bool m_Description_Is_Null;

			[DataMember]
			public string m_PortBundleName;

			[DataMember]
			public bool m_PortBundleName_Is_Null;

			[DataMember]
			public int m_DayOfWeek;

			[DataMember]
			public bool m_DayOfWeek_Is_Null;

			[DataMember]
			public short m_StartMinOfDay;

			[DataMember]
			public bool m_StartMinOfDay_Is_Null;

			[DataMember]
			public short m_EndMinOfDay;

			[DataMember]
			public bool m_EndMinOfDay_Is_Null;

			[DataMember]
			public bool m_Enabled;

			[DataMember]
			public bool m_Enabled_Is_Null;

			[DataMember]
			public int m_LocationRestrictionID;

			[DataMember]
			public bool m_LocationRestrictionID_Is_Null;

			[DataMember]
			public string m_LocationRestrictionName;

			[DataMember]
			public bool m_LocationRestrictionName_Is_Null;

			[DataMember]
			public int m_UserRestrictionID;

			[DataMember]
			public bool m_UserRestrictionID_Is_Null;

			[DataMember]
			public string m_UserRestrictionName;

			[DataMember]
			public bool m_UserRestrictionName_Is_Null;

			[DataMember]
			public int m_GroupRestrictionID;

			[DataMember]
			public bool m_GroupRestrictionID_Is_Null;

			[DataMember]
			public string m_GroupRestrictionName;

			[DataMember]
			public bool m_GroupRestrictionName_Is_Null;

			[DataMember]
			public string m_SourceNumberRestriction;

			[DataMember]
			public bool m_SourceNumberRestriction_Is_Null;

            /// <summary>
            /// Leaves every field at its default, including m_DataRowId as Guid.Empty, so
            /// UpdateDataSet adds such an entry as a new row.
            /// </summary>
            public TRoutingTableAdminView1Entry()
			{
			}

			public TRoutingTableAdminView1Entry(DataSetAdmin.RoutingTableAdminView1Row dataRow)
			{
				Init(dataRow, true);
			}

			public TRoutingTableAdminView1Entry(DataSetAdmin.RoutingTableAdminView1Row dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetAdmin.RoutingTableAdminView1Row dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// With forUpdate the entry is bound to its row through DataRowStore; without it
			/// m_DataRowId is Guid.Empty, so the entry counts as new in UpdateDataSet.
			/// </summary>
			public virtual void Init(DataSetAdmin.RoutingTableAdminView1Row dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// These columns are copied without a null check, and their _Is_Null flags are left
				// as they were.
				this.m_RoutedNumbersEntryID = dataRow.RoutedNumbersEntryID;
				this.m_GrantAccess = dataRow.GrantAccess;
				this.m_NumberFilter = dataRow.NumberFilter;
				this.m_Priority = dataRow.Priority;
				this.m_NoFurtherRetries = dataRow.NoFurtherRetries;
				this.m_Prefix = dataRow.Prefix;
				this.m_PortBundleID = dataRow.PortBundleID;
				this.m_Retries = dataRow.Retries;
				this.m_Description = dataRow.Description;
				this.m_PortBundleName = dataRow.PortBundleName;
				// Each nullable column below sets its flag first and reads the value only when the
				// row has one. For example, a null DayOfWeek leaves m_DayOfWeek at 0 in a new
				// entry.
				this.m_DayOfWeek_Is_Null = dataRow.IsDayOfWeekNull();
				if (!dataRow.IsDayOfWeekNull())
				{
					this.m_DayOfWeek = dataRow.DayOfWeek;
				}
				this.m_StartMinOfDay_Is_Null = dataRow.IsStartMinOfDayNull();
				if (!dataRow.IsStartMinOfDayNull())
				{
					this.m_StartMinOfDay = dataRow.StartMinOfDay;
				}
				this.m_EndMinOfDay_Is_Null = dataRow.IsEndMinOfDayNull();
				if (!dataRow.IsEndMinOfDayNull())
				{
					this.m_EndMinOfDay = dataRow.EndMinOfDay;
				}
				this.m_Enabled = dataRow.Enabled;
				this.m_LocationRestrictionID_Is_Null = dataRow.IsLocationRestrictionIDNull();
				if (!dataRow.IsLocationRestrictionIDNull())
				{
					this.m_LocationRestrictionID = dataRow.LocationRestrictionID;
				}
				this.m_LocationRestrictionName_Is_Null = dataRow.IsLocationRestrictionNameNull();
				if (!dataRow.IsLocationRestrictionNameNull())
				{
					this.m_LocationRestrictionName = dataRow.LocationRestrictionName;
				}
				this.m_UserRestrictionID_Is_Null = dataRow.IsUserRestrictionIDNull();
				if (!dataRow.IsUserRestrictionIDNull())
				{
					this.m_UserRestrictionID = dataRow.UserRestrictionID;
				}
				this.m_UserRestrictionName_Is_Null = dataRow.IsUserRestrictionNameNull();
				if (!dataRow.IsUserRestrictionNameNull())
				{
					this.m_UserRestrictionName = dataRow.UserRestrictionName;
				}
				this.m_GroupRestrictionID_Is_Null = dataRow.IsGroupRestrictionIDNull();
				if (!dataRow.IsGroupRestrictionIDNull())
				{
					this.m_GroupRestrictionID = dataRow.GroupRestrictionID;
				}
				this.m_GroupRestrictionName_Is_Null = dataRow.IsGroupRestrictionNameNull();
				if (!dataRow.IsGroupRestrictionNameNull())
				{
					this.m_GroupRestrictionName = dataRow.GroupRestrictionName;
				}
				this.m_SourceNumberRestriction_Is_Null = dataRow.IsSourceNumberRestrictionNull();
				if (!dataRow.IsSourceNumberRestrictionNull())
				{
					this.m_SourceNumberRestriction = dataRow.SourceNumberRestriction;
				}
			}

			/// <summary>
			/// Builds a new row that is not yet in any table. Columns not assigned here keep
			/// whatever NewRoutingTableAdminView1Row starts them with: the key, the day and minute
			/// columns, the restriction names and SourceNumberRestriction. Of the nullable columns,
			/// only the three restriction IDs honour their _Is_Null flags.
			/// </summary>
			public virtual DataSetAdmin.RoutingTableAdminView1Row CreateDataRow(DataSetAdmin.RoutingTableAdminView1DataTable dataTable)
			{
				DataSetAdmin.RoutingTableAdminView1Row row = dataTable.NewRoutingTableAdminView1Row();
				row.GrantAccess = this.m_GrantAccess;
				row.NumberFilter = this.m_NumberFilter;
				row.Priority = this.m_Priority;
				row.NoFurtherRetries = this.m_NoFurtherRetries;
				row.Prefix = this.m_Prefix;
				row.PortBundleID = this.m_PortBundleID;
				row.Retries = this.m_Retries;
				row.Description = this.m_Description;
				row.PortBundleName = this.m_PortBundleName;
				row.Enabled = this.m_Enabled;
				if (this.m_LocationRestrictionID_Is_Null)
				{
					row.SetLocationRestrictionIDNull();
				}
				else
				{
					row.LocationRestrictionID = this.m_LocationRestrictionID;
				}
				if (this.m_UserRestrictionID_Is_Null)
				{
					row.SetUserRestrictionIDNull();
				}
				else
				{
					row.UserRestrictionID = this.m_UserRestrictionID;
				}
				if (this.m_GroupRestrictionID_Is_Null)
				{
					row.SetGroupRestrictionIDNull();
				}
				else
				{
					row.GroupRestrictionID = this.m_GroupRestrictionID;
				}
				return row;
			}

			internal virtual void ExecuteChanges(ref DataSetAdmin.RoutingTableAdminView1Row dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Copies the entry onto an existing row column by column and assigns only where the
			/// values differ. SetNull controls what a set null flag does. With true, a set
			/// m_UserRestrictionID_Is_Null clears a row value such as 7; with false, the row keeps
			/// 7. Columns not named here are never touched.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetAdmin.RoutingTableAdminView1Row dataRow, bool SetNull)
			{
				DataSetAdmin dataSet = (DataSetAdmin)dataRow.Table.DataSet;

				try
				{
					if (!this.m_GrantAccess.Equals(dataRow.GrantAccess))
					{
						dataRow.GrantAccess = this.m_GrantAccess;
					}
					if (!this.m_NumberFilter.Equals(dataRow.NumberFilter))
					{
						dataRow.NumberFilter = this.m_NumberFilter;
					}
					if (!this.m_Priority.Equals(dataRow.Priority))
					{
						dataRow.Priority = this.m_Priority;
					}
					if (!this.m_NoFurtherRetries.Equals(dataRow.NoFurtherRetries))
					{
						dataRow.NoFurtherRetries = this.m_NoFurtherRetries;
					}
					if (!this.m_Prefix.Equals(dataRow.Prefix))
					{
						dataRow.Prefix = this.m_Prefix;
					}
					if (!this.m_PortBundleID.Equals(dataRow.PortBundleID))
					{
						dataRow.PortBundleID = this.m_PortBundleID;
					}
					if (!this.m_Retries.Equals(dataRow.Retries))
					{
						dataRow.Retries = this.m_Retries;
					}
					if (!this.m_Description.Equals(dataRow.Description))
					{
						dataRow.Description = this.m_Description;
					}
					if (!this.m_PortBundleName.Equals(dataRow.PortBundleName))
					{
						dataRow.PortBundleName = this.m_PortBundleName;
					}
					if (!this.m_Enabled.Equals(dataRow.Enabled))
					{
						dataRow.Enabled = this.m_Enabled;
					}
					if (!this.m_LocationRestrictionID_Is_Null)
					{
						// A null in the row cannot be compared, so it counts as a difference and
						// is overwritten with the entry's value.
						if (dataRow.IsLocationRestrictionIDNull() || !this.m_LocationRestrictionID.Equals(dataRow.LocationRestrictionID))
						{
							dataRow.LocationRestrictionID = this.m_LocationRestrictionID;
						}
					}
					else if (!dataRow.IsLocationRestrictionIDNull())
					{
						if (SetNull)
						{
							dataRow.SetLocationRestrictionIDNull();
						}
					}
					if (!this.m_UserRestrictionID_Is_Null)
					{
						if (dataRow.IsUserRestrictionIDNull() || !this.m_UserRestrictionID.Equals(dataRow.UserRestrictionID))
						{
							dataRow.UserRestrictionID = this.m_UserRestrictionID;
						}
					}
					else if (!dataRow.IsUserRestrictionIDNull())
					{
						if (SetNull)
						{
							dataRow.SetUserRestrictionIDNull();
						}
					}
					if (!this.m_GroupRestrictionID_Is_Null)
					{
						if (dataRow.IsGroupRestrictionIDNull() || !this.m_GroupRestrictionID.Equals(dataRow.GroupRestrictionID))
						{
							dataRow.GroupRestrictionID = this.m_GroupRestrictionID;
						}
					}
					else if (!dataRow.IsGroupRestrictionIDNull())
					{
						if (SetNull)
						{
							dataRow.SetGroupRestrictionIDNull();
						}
					}
				}
				catch (Exception)
				{
					// RejectChanges undoes every pending change on the row since its last
					// AcceptChanges, including columns set earlier in this call, and then the
					// original exception is rethrown.
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetAdmin.RoutingTableAdminView1Row GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			public virtual DataSetAdmin.RoutingTableAdminView1Row GetBoundDataRow(bool applyChanges)
			{
				// The row is looked up by m_DataRowId. With applyChanges false it is returned as
				// is, without the entry's fields written to it.
				DataSetAdmin.RoutingTableAdminView1Row dataRow = (DataSetAdmin.RoutingTableAdminView1Row)DataRowStore.Instance[this.m_DataRowId].dataRow;
				
				// A detached row has been removed from its table, so the entry can no longer be
				// matched to data.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TRoutingTableAdminView1Entry is no longer valid.", false);
				}
				else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetAdmin GetBoundDataSet()
			{
				try
				{
					// Any exception from the lookup or the casts becomes SDBConcurrencyException,
					// the same error a detached row gives.
					return (DataSetAdmin)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TRoutingTableAdminView1Entry is no longer valid.", false);
				}
			}

			public virtual DataSetAdmin.RoutingTableAdminView1Row GetUnboundDataRow()
			{
				// A throwaway DataSetAdmin supplies the table, so the returned row is never added
				// to it and stays detached.
				DataSetAdmin dataSet = new DataSetAdmin();

				return CreateDataRow(dataSet.RoutingTableAdminView1);
			}

			public virtual DataSetAdmin.RoutingTableAdminView1Row AddToDataSet(ref DataSetAdmin dataSet)
			{
				// The row is added but not registered in DataRowStore. m_DataRowId stays
				// Guid.Empty, so a second UpdateDataSet call would add the entry again.
				DataSetAdmin.RoutingTableAdminView1Row dataRow = CreateDataRow(dataSet.RoutingTableAdminView1);
				dataSet.RoutingTableAdminView1.AddRoutingTableAdminView1Row(dataRow);
				return dataRow;
			}

            public virtual void Delete()
			{
				// GetBoundDataRow with applyChanges true first copies the entry's fields onto the
				// row, and then the row is marked deleted.
				this.GetBoundDataRow().Delete();
			}

			/// <summary>
			/// Empty. The enum's SetForeignKey calls it for each entry, and nothing changes.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
        }

    }
}
