/*
 * Carries rights profiles and their nested profile items between a DataSetRightsProfile and a
 * serializable form. Each constructor wraps profile rows in TAccessProfileEntry objects. These
 * copy the column values and, when forUpdate is true, register the source row in DataRowStore and
 * keep the returned Guid. UpdateDataSet later writes the entries back: entries with an empty Guid
 * become new rows, bound entries push their changed fields onto the stored row, and bound deleted
 * entries remove their rows. Each profile entry drives a TAccessProfileItemEnum for its item rows,
 * so writes and deletes cascade from each profile to its items.
 */
namespace RenviLix.Transport.AccessProfiles
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using SWConfigDataSharedLib.Exceptions;
	using LanvaNex.Datamanager;

	[DataContractAttribute]
	public class TAccessProfileEnum : TEnum
	{
		/// <summary>
		/// Entries to keep or add; UpdateDataSet adds those whose m_DataRowId is Guid.Empty and
		/// updates the others.
		/// </summary>
		[DataMemberAttribute]
		public TAccessProfileEnum.TAccessProfileEntry[] AccessProfileEntries;

		/// <summary>
		/// Entries whose stored rows UpdateDataSet and Delete remove; every constructor here sets
		/// it to an empty array.
		/// </summary>
		[DataMemberAttribute]
		public TAccessProfileEnum.TAccessProfileEntry[] AccessProfileDeletedEntries;

		public TAccessProfileEnum()
		{
		}

		public TAccessProfileEnum(DataSetRightsProfile dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Builds one entry per row of the Profiles table, in table order, then copies the
		/// inherited objectList into the typed array. With forUpdate false every entry is unbound
		/// (Guid.Empty), so a later UpdateDataSet adds them all as new rows.
		/// </summary>
		public TAccessProfileEnum(DataSetRightsProfile dataSet, bool forUpdate)
		{
			int i;
			for (i = 0; i < dataSet.Profiles.Rows.Count; i++)
			{
				this.objectList.Add((object)(new TAccessProfileEnum.TAccessProfileEntry((DataSetRightsProfile.ProfilesRow)dataSet.Profiles.Rows[i], forUpdate)));
			}
			this.AccessProfileEntries = new TAccessProfileEnum.TAccessProfileEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileEntries[i] = (TAccessProfileEnum.TAccessProfileEntry)this.objectList[i];
			}
			this.AccessProfileDeletedEntries = new TAccessProfileEnum.TAccessProfileEntry[0];
		}

		/// <summary>
		/// Same as the overload with forUpdate true; each element must be a ProfilesRow or the cast
		/// throws.
		/// </summary>
		public TAccessProfileEnum(DataRow[] rows)
		{
			int i;
			for (i = 0; i < rows.Length; i++)
			{
				this.objectList.Add((object)(new TAccessProfileEnum.TAccessProfileEntry((DataSetRightsProfile.ProfilesRow)rows[i])));
			}
			this.AccessProfileEntries = new TAccessProfileEnum.TAccessProfileEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileEntries[i] = (TAccessProfileEnum.TAccessProfileEntry)this.objectList[i];
			}
			this.AccessProfileDeletedEntries = new TAccessProfileEnum.TAccessProfileEntry[0];
		}

		public TAccessProfileEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			for (i = 0; i < rows.Length; i++)
			{
				this.objectList.Add((object)(new TAccessProfileEnum.TAccessProfileEntry((DataSetRightsProfile.ProfilesRow)rows[i], forUpdate)));
			}
			this.AccessProfileEntries = new TAccessProfileEnum.TAccessProfileEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
			{
				this.AccessProfileEntries[i] = (TAccessProfileEnum.TAccessProfileEntry)this.objectList[i];
			}
			this.AccessProfileDeletedEntries = new TAccessProfileEnum.TAccessProfileEntry[0];
		}

		/// <summary>
		/// Example: entries A (Guid.Empty) and B (bound) plus deleted entry C (bound): A is added
		/// to ds as a new profile with its items, B's stored row receives B's changed fields, and
		/// C's row and its items are deleted. Deleted entries with an empty Guid were never stored
		/// and are skipped.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetRightsProfile ds)
		{
			for (int i = 0; i < this.AccessProfileEntries.Length; i++)
			{
				if (this.AccessProfileEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.AccessProfileEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is not used; the call is made so that ExecuteChanges
					// applies this entry's fields to its stored row.
					this.AccessProfileEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.AccessProfileDeletedEntries.Length; i++)
			{
				if (!this.AccessProfileDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.AccessProfileDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes the rows of both lists; each entry removes its items before its own row.
		/// </summary>
		public virtual void Delete()
		{
			int i;
			for (i = 0; i < this.AccessProfileEntries.Length; i++)
			{
				this.AccessProfileEntries[i].Delete();
			}
			for (i = 0; i < this.AccessProfileDeletedEntries.Length; i++)
			{
				this.AccessProfileDeletedEntries[i].Delete();
			}
		}

		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.AccessProfileEntries.Length; i++)
			{
				this.AccessProfileEntries[i].SetForeignKey();
			}
		}

		[DataContractAttribute]
		public class TAccessProfileEntry
		{
			[DataMemberAttribute]
			public Guid m_DataRowId;

			[DataMemberAttribute]
			public TAccessProfileItemEnum m_TAccessProfileItemEnum;

			[DataMemberAttribute]
			public int m_ProfileID;

			[DataMemberAttribute]
			public bool m_ProfileID_Is_Null;

			[DataMemberAttribute]
			public System.String m_Name;

			[DataMemberAttribute]
			public bool m_Name_Is_Null;

			[DataMemberAttribute]
			public System.String m_Description;

			[DataMemberAttribute]
			public bool m_Description_Is_Null;

			public TAccessProfileEntry()
			{
			}

			public TAccessProfileEntry(DataSetRightsProfile.ProfilesRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public TAccessProfileEntry(DataSetRightsProfile.ProfilesRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetRightsProfile.ProfilesRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// forUpdate true registers the row in DataRowStore so the entry can find it again
			/// through m_DataRowId; false leaves the entry unbound. The same flag goes to the
			/// nested item enum, so items are bound exactly when their profile is.
			/// </summary>
			public virtual void Init(DataSetRightsProfile.ProfilesRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					this.m_DataRowId = DataRowStore.Instance.Add((DataRow)dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				this.m_ProfileID = dataRow.ProfileID;
				this.m_Name = dataRow.Name;
				// Description is nullable, so its null state is kept in a flag and the value is
				// read only when present, because reading a null typed column throws.
				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				if (!dataRow.IsDescriptionNull())
				{
					this.m_Description = dataRow.Description;
				}
				this.m_TAccessProfileItemEnum = new TAccessProfileItemEnum(dataRow.GetProfileItemRows(), forUpdate);
			}

			/// <summary>
			/// Builds a detached row holding only Name and Description; ProfileID is not copied,
			/// and AddToDataSet reads it back from the row after adding it.
			/// </summary>
			public virtual DataSetRightsProfile.ProfilesRow CreateDataRow(DataSetRightsProfile.ProfilesDataTable dataTable)
			{
				DataSetRightsProfile.ProfilesRow profilesRow = dataTable.NewProfilesRow();
				profilesRow.Name = this.m_Name;
				if (this.m_Description_Is_Null)
				{
					profilesRow.SetDescriptionNull();
				}
				else
				{
					profilesRow.Description = this.m_Description;
				}
				return profilesRow;
			}

			internal virtual void ExecuteChanges(ref DataSetRightsProfile.ProfilesRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Writes only fields that differ, so unchanged columns are not marked modified. m_Name
			/// is compared by calling Equals on it, so it must not be null. SetNull decides whether
			/// a null Description in the entry clears a value in the row (true) or leaves it
			/// (false). On any failure the row's pending edits are rolled back with RejectChanges
			/// before the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetRightsProfile.ProfilesRow dataRow, bool SetNull)
			{
				DataSetRightsProfile dataSetRightsProfile = (DataSetRightsProfile)((DataRow)dataRow).Table.DataSet;
				try
				{
					if (!this.m_Name.Equals(dataRow.Name))
					{
						dataRow.Name = this.m_Name;
					}
					if (!this.m_Description_Is_Null)
					{
						if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description))
						{
							dataRow.Description = this.m_Description;
						}
					}
					else if (!dataRow.IsDescriptionNull())
					{
						if (SetNull)
						{
							dataRow.SetDescriptionNull();
						}
					}
					// Item changes go to the DataSet that owns this row, so the items land beside
					// their profile.
					if (this.m_TAccessProfileItemEnum != null)
					{
						this.m_TAccessProfileItemEnum.UpdateDataSet(ref dataSetRightsProfile);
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

			public virtual DataSetRightsProfile.ProfilesRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}

			public virtual DataSetRightsProfile.ProfilesRow GetBoundDataRow(bool applyChanges)
			{
				// A Detached row has left its table, so the entry can no longer write to it and
				// fails with a concurrency error. A row already marked Deleted is returned without
				// changes applied.
				DataSetRightsProfile.ProfilesRow profilesRow = (DataSetRightsProfile.ProfilesRow)(DataRowStore.Instance[this.m_DataRowId].dataRow);
				if (((DataRow)profilesRow).RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TAccessProfileEntry is no longer valid.", false);
				}
				if (applyChanges && ((DataRow)profilesRow).RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref profilesRow);
				}
				return profilesRow;
			}

			/// <summary>
			/// Any failure while looking up the row or its DataSet is reported as the same
			/// concurrency error as a detached row.
			/// </summary>
			public virtual DataSetRightsProfile GetBoundDataSet()
			{
				try
				{
					return ((DataSetRightsProfile)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TAccessProfileEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Returns a row filled from the entry inside a new, empty DataSet, without adding it
			/// to any table.
			/// </summary>
			public virtual DataSetRightsProfile.ProfilesRow GetUnboundDataRow()
			{
				DataSetRightsProfile dataSetRightsProfile = new DataSetRightsProfile();
				return this.CreateDataRow(dataSetRightsProfile.Profiles);
			}

			public virtual DataSetRightsProfile.ProfilesRow AddToDataSet(ref DataSetRightsProfile dataSet)
			{
				DataSetRightsProfile.ProfilesRow profilesRow = this.CreateDataRow(dataSet.Profiles);
				dataSet.Profiles.AddProfilesRow(profilesRow);
				// ProfileID is read back only after the row is in the table, then handed to the
				// items before they are added, so each new item row carries this profile's ID.
				this.m_ProfileID = profilesRow.ProfileID;
				if (this.m_TAccessProfileItemEnum != null)
				{
					this.m_TAccessProfileItemEnum.SetForeignKey(profilesRow.ProfileID);
					this.m_TAccessProfileItemEnum.UpdateDataSet(ref dataSet);
				}
				return profilesRow;
			}

			public virtual void Delete()
			{
				// The row is fetched without applying pending edits because it is about to be
				// removed; the items are deleted before the profile row.
				DataSetRightsProfile.ProfilesRow profilesRow = this.GetBoundDataRow(false);
				if (this.m_TAccessProfileItemEnum != null)
				{
					this.m_TAccessProfileItemEnum.Delete();
				}
				profilesRow.Delete();
			}

			public virtual void SetForeignKey()
			{
			}
		}
	}
}
