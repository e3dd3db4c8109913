/*
 * Carries the items of a rights profile in a serializable form and writes them back to a
 * DataSetRightsProfile. Each item holds the called party, port bundle, deny flag and public access
 * prefix of one ProfileItem row. Constructors wrap rows in TAccessProfileItemEntry objects,
 * binding each to its row through a DataRowStore Guid when forUpdate is true. UpdateDataSet adds
 * unbound entries as new rows, applies changed fields to bound ones and deletes the bound rows
 * listed as deleted. SetForeignKey must run before new entries are added, since CreateDataRow
 * copies m_ProfileID into the new row's ProfileID.
 */
namespace RenviLix.Transport.AccessProfiles
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using SWConfigDataSharedLib.Exceptions;
	using LanvaNex.Datamanager;

	[DataContractAttribute]
	public class TAccessProfileItemEnum : TEnum
	{
		/// <summary>
		/// Entries to keep or add; an entry whose m_DataRowId is Guid.Empty is treated as new.
		/// </summary>
		[DataMemberAttribute]
		public TAccessProfileItemEnum.TAccessProfileItemEntry[] AccessProfileItemEntries;

		/// <summary>
		/// Entries whose stored rows UpdateDataSet and Delete remove; every constructor sets it to
		/// an empty array.
		/// </summary>
		[DataMemberAttribute]
		public TAccessProfileItemEnum.TAccessProfileItemEntry[] AccessProfileItemDeletedEntries;

		public TAccessProfileItemEnum()
		{
		}

		public TAccessProfileItemEnum(DataSetRightsProfile dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Wraps every row of the ProfileItem table, not only the items of one profile;
		/// TAccessProfileEntry instead passes one profile's own item rows to the DataRow[]
		/// overload.
		/// </summary>
		public TAccessProfileItemEnum(DataSetRightsProfile dataSet, bool forUpdate)
		{
			int i;
			for (i = 0; i < dataSet.ProfileItem.Rows.Count; i++)
			{
				this.objectList.Add((object)(new TAccessProfileItemEnum.TAccessProfileItemEntry((DataSetRightsProfile.ProfileItemRow)dataSet.ProfileItem.Rows[i], forUpdate)));
			}
			this.AccessProfileItemEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileItemEntries[i] = (TAccessProfileItemEnum.TAccessProfileItemEntry)this.objectList[i];
			}
			this.AccessProfileItemDeletedEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[0];
		}

		public TAccessProfileItemEnum(DataRow[] rows)
		{
			int i;
			for (i = 0; i < rows.Length; i++)
			{
				this.objectList.Add((object)(new TAccessProfileItemEnum.TAccessProfileItemEntry((DataSetRightsProfile.ProfileItemRow)rows[i])));
			}
			this.AccessProfileItemEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileItemEntries[i] = (TAccessProfileItemEnum.TAccessProfileItemEntry)this.objectList[i];
			}
			this.AccessProfileItemDeletedEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[0];
		}

		public TAccessProfileItemEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			for (i = 0; i < rows.Length; i++)
			{
				this.objectList.Add((object)(new TAccessProfileItemEnum.TAccessProfileItemEntry((DataSetRightsProfile.ProfileItemRow)rows[i], forUpdate)));
			}
			this.AccessProfileItemEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileItemEntries[i] = (TAccessProfileItemEnum.TAccessProfileItemEntry)this.objectList[i];
			}
			this.AccessProfileItemDeletedEntries = new TAccessProfileItemEnum.TAccessProfileItemEntry[0];
		}

		/// <summary>
		/// Entries are processed in array order, with additions and updates first and deletions
		/// after. Example: an unbound entry with m_ProfileID 5 becomes a new row with ProfileID 5,
		/// and a bound entry whose m_Deny changed from false to true has Deny set on its stored
		/// row.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetRightsProfile ds)
		{
			for (int i = 0; i < this.AccessProfileItemEntries.Length; i++)
			{
				if (this.AccessProfileItemEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.AccessProfileItemEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// Called only so that GetBoundDataRow applies the entry's fields to the stored
					// row through ExecuteChanges.
					this.AccessProfileItemEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.AccessProfileItemDeletedEntries.Length; i++)
			{
				if (!this.AccessProfileItemDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.AccessProfileItemDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Removes the rows of the bound current entries and of every deleted entry;
		/// TAccessProfileEntry.Delete calls this before removing the profile row.
		/// </summary>
		public virtual void Delete()
		{
			int i;
			for (i = 0; i < this.AccessProfileItemEntries.Length; i++)
			{
				// An item that was never bound to a stored row has no row to remove.
				if (!this.AccessProfileItemEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.AccessProfileItemEntries[i].Delete();
				}
			}
			for (i = 0; i < this.AccessProfileItemDeletedEntries.Length; i++)
			{
				this.AccessProfileItemDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Gives every current entry the profile's ID; deleted entries keep their own.
		/// </summary>
		public virtual void SetForeignKey(int valueProfileID)
		{
			for (int i = 0; i < this.AccessProfileItemEntries.Length; i++)
			{
				this.AccessProfileItemEntries[i].SetForeignKey(valueProfileID);
			}
		}

		[DataContractAttribute]
		public class TAccessProfileItemEntry
		{
			[DataMemberAttribute]
			public Guid m_DataRowId;

			[DataMemberAttribute]
			public int m_ProfileItemID;

			[DataMemberAttribute]
			public bool m_ProfileItemID_Is_Null;

			[DataMemberAttribute]
			public int m_ProfileID;

			[DataMemberAttribute]
			public bool m_ProfileID_Is_Null;

			[DataMemberAttribute]
			public System.String m_CalledParty;

			[DataMemberAttribute]
			public bool m_CalledParty_Is_Null;

			[DataMemberAttribute]
			public int m_PortBundleID;

			[DataMemberAttribute]
			public bool m_PortBundleID_Is_Null;

			[DataMemberAttribute]
			public bool m_Deny;

			[DataMemberAttribute]
			public bool m_Deny_Is_Null;

			[DataMemberAttribute]
			public System.String m_PublicAccessPrefix;

			[DataMemberAttribute]
			public bool m_PublicAccessPrefix_Is_Null;

			public TAccessProfileItemEntry()
			{
			}

			public TAccessProfileItemEntry(DataSetRightsProfile.ProfileItemRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public TAccessProfileItemEntry(DataSetRightsProfile.ProfileItemRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetRightsProfile.ProfileItemRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// forUpdate true registers the row in DataRowStore and stores the returned key; false
			/// yields an unbound entry that UpdateDataSet would add as a new row.
			/// </summary>
			public virtual void Init(DataSetRightsProfile.ProfileItemRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					this.m_DataRowId = DataRowStore.Instance.Add((DataRow)dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				this.m_ProfileItemID = dataRow.ProfileItemID;
				this.m_ProfileID = dataRow.ProfileID;
				this.m_CalledParty = dataRow.CalledParty;
				// PortBundleID and PublicAccessPrefix are nullable: their null state goes into a
				// flag and the value is read only when present, because reading a null typed
				// column throws. CalledParty and Deny are read directly.
				this.m_PortBundleID_Is_Null = dataRow.IsPortBundleIDNull();
				if (!dataRow.IsPortBundleIDNull())
				{
					this.m_PortBundleID = dataRow.PortBundleID;
				}
				this.m_Deny = dataRow.Deny;
				this.m_PublicAccessPrefix_Is_Null = dataRow.IsPublicAccessPrefixNull();
				if (!dataRow.IsPublicAccessPrefixNull())
				{
					this.m_PublicAccessPrefix = dataRow.PublicAccessPrefix;
				}
			}

			/// <summary>
			/// Copies every field except ProfileItemID into a new detached row; only AddToDataSet
			/// puts the row into a table.
			/// </summary>
			public virtual DataSetRightsProfile.ProfileItemRow CreateDataRow(DataSetRightsProfile.ProfileItemDataTable dataTable)
			{
				DataSetRightsProfile.ProfileItemRow profileItemRow = dataTable.NewProfileItemRow();
				profileItemRow.ProfileID = this.m_ProfileID;
				profileItemRow.CalledParty = this.m_CalledParty;
				if (this.m_PortBundleID_Is_Null)
				{
					profileItemRow.SetPortBundleIDNull();
				}
				else
				{
					profileItemRow.PortBundleID = this.m_PortBundleID;
				}
				profileItemRow.Deny = this.m_Deny;
				if (this.m_PublicAccessPrefix_Is_Null)
				{
					profileItemRow.SetPublicAccessPrefixNull();
				}
				else
				{
					profileItemRow.PublicAccessPrefix = this.m_PublicAccessPrefix;
				}
				return profileItemRow;
			}

			internal virtual void ExecuteChanges(ref DataSetRightsProfile.ProfileItemRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Each column is written only when its value differs. For the nullable columns, an
			/// entry value replaces a null or different row value. An entry null clears the row
			/// only when SetNull is true: with PortBundleID null in the entry and 7 in the row,
			/// SetNull true leaves the row null, while false keeps 7. m_CalledParty is compared by
			/// calling Equals on it, so it must not be null. Any failure rejects the row's pending
			/// edits and rethrows.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetRightsProfile.ProfileItemRow dataRow, bool SetNull)
			{
				DataSetRightsProfile dataSetRightsProfile = (DataSetRightsProfile)((DataRow)dataRow).Table.DataSet;
				try
				{
					if (!this.m_ProfileID.Equals(dataRow.ProfileID))
					{
						dataRow.ProfileID = this.m_ProfileID;
					}
					if (!this.m_CalledParty.Equals(dataRow.CalledParty))
					{
						dataRow.CalledParty = this.m_CalledParty;
					}
					if (!this.m_PortBundleID_Is_Null)
					{
						if (dataRow.IsPortBundleIDNull() || !this.m_PortBundleID.Equals(dataRow.PortBundleID))
						{
							dataRow.PortBundleID = this.m_PortBundleID;
						}
					}
					else if (!dataRow.IsPortBundleIDNull())
					{
						if (SetNull)
						{
							dataRow.SetPortBundleIDNull();
						}
					}
					if (!this.m_Deny.Equals(dataRow.Deny))
					{
						dataRow.Deny = this.m_Deny;
					}
					if (!this.m_PublicAccessPrefix_Is_Null)
					{
						if (dataRow.IsPublicAccessPrefixNull() || !this.m_PublicAccessPrefix.Equals(dataRow.PublicAccessPrefix))
						{
							dataRow.PublicAccessPrefix = this.m_PublicAccessPrefix;
						}
					}
					else if (!dataRow.IsPublicAccessPrefixNull())
					{
						if (SetNull)
						{
							dataRow.SetPublicAccessPrefixNull();
						}
					}
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetRightsProfile.ProfileItemRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}

			public virtual DataSetRightsProfile.ProfileItemRow GetBoundDataRow(bool applyChanges)
			{
				// A Detached row is gone from its table and raises a concurrency error; a row
				// marked Deleted is returned without changes applied.
				DataSetRightsProfile.ProfileItemRow profileItemRow = (DataSetRightsProfile.ProfileItemRow)(DataRowStore.Instance[this.m_DataRowId].dataRow);
				if (((DataRow)profileItemRow).RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TAccessProfileItemEntry is no longer valid.", false);
				}
				if (applyChanges && ((DataRow)profileItemRow).RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref profileItemRow);
				}
				return profileItemRow;
			}

			/// <summary>
			/// Any failure in the lookup chain is reported as the same concurrency error as a
			/// detached row.
			/// </summary>
			public virtual DataSetRightsProfile GetBoundDataSet()
			{
				try
				{
					return ((DataSetRightsProfile)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TAccessProfileItemEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Builds the row in a fresh, empty DataSet and leaves it outside any table.
			/// </summary>
			public virtual DataSetRightsProfile.ProfileItemRow GetUnboundDataRow()
			{
				DataSetRightsProfile dataSetRightsProfile = new DataSetRightsProfile();
				return this.CreateDataRow(dataSetRightsProfile.ProfileItem);
			}

			public virtual DataSetRightsProfile.ProfileItemRow AddToDataSet(ref DataSetRightsProfile dataSet)
			{
				DataSetRightsProfile.ProfileItemRow profileItemRow = this.CreateDataRow(dataSet.ProfileItem);
				dataSet.ProfileItem.AddProfileItemRow(profileItemRow);
				return profileItemRow;
			}

			/// <summary>
			/// GetBoundDataRow is called with applyChanges true, so the entry's pending field
			/// changes are written to the row before it is deleted.
			/// </summary>
			public virtual void Delete()
			{
				this.GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey(int valueProfileID)
			{
				this.m_ProfileID = valueProfileID;
			}
		}
	}
}
