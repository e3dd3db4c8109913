namespace RenviLix.Transport.IppbxServer
{
	using System;
	using System.Data;
   using System.Xml.Serialization;
   using System.Runtime.Serialization;
   
	using LanvaNex.Datamanager;
	using SWConfigDataSharedLib;
	
	/// <summary>
	/// This class holds all data associated with its corresponding DataSet object and its DataTable objects.
	/// </summary>
	[DataContract()]public class TLocationEnum : TEnum
	{
		#region Data Members

		[DataMember()]
		public TLocationEnum.TLocationEntry[] LocationsEntries;

		[DataMember()]
		public TLocationEnum.TLocationEntry[] LocationsDeletedEntries;

		#endregion
	
		#region Constructors

		/// <summary>
		/// Constructor initializes all member objects.
		/// </summary>
		public TLocationEnum()
		{
		}

		/// <summary>
		/// Constructor extracts the row objects from all tables in the DataSet object and instantiates
		/// user defined class to hold their data for data binding.
		/// </summary>
		/// <param name="dataSet"></param>
		public TLocationEnum(DataSetLocations dataSet) : this (dataSet, true)
		{
		}

		/// <summary>
		/// Constructor extracts the row objects from all tables in the DataSet object and instantiates
		/// user defined class to hold their data for data binding.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		public TLocationEnum(DataSetLocations dataSet, bool forUpdate)
		{
			// The array and objectList hold the same entries in the same order, one for each row
			// of the Locations table. A table with no rows gives an empty array.
			this.LocationsEntries = new TLocationEnum.TLocationEntry[dataSet.Locations.Rows.Count];

			for (int i=0; i<dataSet.Locations.Rows.Count; i++)
			{
				LocationsEntries[i] = new TLocationEnum.TLocationEntry(((DataSetLocations.LocationsRow)dataSet.Locations.Rows[i]), forUpdate);
				objectList.Add(LocationsEntries[i]);
			}

			// The deleted list starts out empty. Only the caller fills it, with entries that
			// UpdateDataSet should remove.
			this.LocationsDeletedEntries = new TLocationEnum.TLocationEntry[0];
		}

		/// <summary>
		/// Constructor extracts the row objects from all tables in the DataSet object and instantiates user
		/// defined classes to hold their data for data binding.  This constructor takes an array of rows
		/// from Locations.  The foreign key is set from the
		/// relationship foreign key.
		/// </summary>
		/// <param name="rows"></param>
		public TLocationEnum(DataRow[] rows)
		{
			// Populate immediate instance data.
			this.LocationsEntries = new TLocationEnum.TLocationEntry[rows.Length];
			for (int i=0; i<rows.Length; i++)
			{
				// Each row has to be a LocationsRow, or the cast throws. This overload always
				// reads with forUpdate set to true.
				LocationsEntries[i] = new TLocationEnum.TLocationEntry(((DataSetLocations.LocationsRow)rows[i]));
				objectList.Add(LocationsEntries[i]);
			}
			this.LocationsDeletedEntries = new TLocationEnum.TLocationEntry[0];
		}

		/// <summary>
		/// Constructor extracts the row objects from all tables in the DataSet object and instantiates user
		/// defined classes to hold their data for data binding. This constructor takes an array of rows
		/// from Locations.  The foreign key is set from the
		/// relationship foreign key.
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="forUpdate"></param>
		public TLocationEnum(DataRow[] rows, bool forUpdate)
		{
			// Populate immediate instance data.
			this.LocationsEntries = new TLocationEnum.TLocationEntry[rows.Length];
			for (int i=0; i<rows.Length; i++)
			{
				LocationsEntries[i] = new TLocationEnum.TLocationEntry(((DataSetLocations.LocationsRow)rows[i]), forUpdate);
				objectList.Add(LocationsEntries[i]);
			}
			this.LocationsDeletedEntries = new TLocationEnum.TLocationEntry[0];
		}
		#endregion
	
		#region Public Functions

		/// <summary>
		/// Updates the DataSet object using the data held in the user defined container class.
		/// </summary>
		/// <param name="ds"></param>
		public virtual void UpdateDataSet(ref DataSetLocations ds)
		{
			// Update the current data.
			for (int i=0; i<LocationsEntries.Length; i++)
			{
				// An empty m_DataRowId marks an entry with no bound row, such as one built on the
				// client, so a new row is added. Any other id means the row already exists, and
				// GetBoundDataRow finds it and writes the entry's values into it.
				if (LocationsEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					LocationsEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					LocationsEntries[i].GetBoundDataRow();
				}
			}

			// Update the deletions.

			for (int i=0; i<LocationsDeletedEntries.Length; i++)
			{
				// Deleted entries with no bound row were never in the store, so there is nothing
				// to remove. Only entries that still carry a row id are deleted.
				if (!LocationsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					LocationsDeletedEntries[i].Delete();
				}
			}		
		}

		/// <summary>
		/// Delete all rows in this instance of the enumeration.
		/// </summary>
		public virtual void Delete()
		{
			// Delete all rows in current data.
			for (int i=0; i<LocationsEntries.Length; i++)
			{
				// Deleting all entries also deletes their child prefixes, and it throws on any
				// entry that has no bound row.
				LocationsEntries[i].Delete();
			}

			// Delete all rows in deleted data.
			for (int i=0; i<LocationsDeletedEntries.Length; i++)
			{
				LocationsDeletedEntries[i].Delete();
			}	
		}

		/// <summary>
		/// Set the foreign key values in all rows in the enumeration
		/// to null.
		/// </summary>
		public virtual void SetForeignKey()
		{
			// The entry-level SetForeignKey does nothing, so this call has no effect on the
			// location rows.
			for (int i=0; i<LocationsEntries.Length; i++)
			{
				LocationsEntries[i].SetForeignKey();
			}
		}	
		#endregion
	
		#region TLocationEntry

		/// <summary>
		/// This class holds the fields for the corresponding LocationsRow instance.
		/// </summary>
		[DataContract]public class TLocationEntry

		{
			#region Data Members

			[DataMember()]
			// Return variable to capture the unique identifier for the data row.
			public System.Guid m_DataRowId;

			/// <summary>
			/// This field holds the child access prefixes. It can be null after deserialization,
			/// and the save and delete paths skip it when it is.
			/// </summary>
			[DataMember()]
			// Return variable to capture the 1-to-M relationship for PublicAccessPrefixEnum 
			public TPublicAccessPrefixEnum m_TPublicAccessPrefixEnum;

			[DataMember()]
			public int m_LocationID;

			[DataMember()]
			public bool m_LocationID_Is_Null;

			[DataMember()]
			public string m_Name;

			[DataMember()]
			public bool m_Name_Is_Null;

			[DataMember()]
			public string m_LongDistCallPrefix;

			[DataMember()]
			public bool m_LongDistCallPrefix_Is_Null;

			[DataMember()]
			public string m_InternationalCallPrefix;

			[DataMember()]
			public bool m_InternationalCallPrefix_Is_Null;

			[DataMember()]
			public string m_CountryCode;

			[DataMember()]
			public bool m_CountryCode_Is_Null;

			[DataMember()]
			public string m_AreaCode;

			[DataMember()]
			public bool m_AreaCode_Is_Null;

			[DataMember()]
			public int m_TimeZoneDelta;

			[DataMember()]
			public bool m_TimeZoneDelta_Is_Null;

			[DataMember()]
			public System.DateTime m_BeginDayLightSavingTime;

			[DataMember()]
			public bool m_BeginDayLightSavingTime_Is_Null;

			[DataMember()]
			public System.DateTime m_EndDayLightSavingTime;

			[DataMember()]
			public bool m_EndDayLightSavingTime_Is_Null;

			[DataMember()]
			public int m_DayLightSavingTimeDelta;

			[DataMember()]
			public bool m_DayLightSavingTimeDelta_Is_Null;

			[DataMember()]
			public int m_TimeZoneIndex;

			[DataMember()]
			public bool m_TimeZoneIndex_Is_Null;

			[DataMember()]
			public int m_InternalNumberIDForUndeliverableCalls;

			[DataMember()]
			public bool m_InternalNumberIDForUndeliverableCalls_Is_Null;

			[DataMember()]
			public string m_Description;

			[DataMember()]
			public bool m_Description_Is_Null;

			[DataMember()]
			public string m_DefaultPublicAccessPrefix;

			[DataMember()]
			public bool m_DefaultPublicAccessPrefix_Is_Null;

			[DataMember()]
			public int m_MaxInterlocationCalls;

			[DataMember()]
			public bool m_MaxInterlocationCalls_Is_Null;

			[DataMember()]
			public string m_SystemTimeZoneID;

			[DataMember()]
			public bool m_SystemTimeZoneID_Is_Null;

			[DataMember()]
			public bool m_UndeliverableCallNumberNeedsConfigurarion;

			[DataMember()]
			public bool m_UndeliverableCallNumberNeedsConfigurarion_Is_Null;

			[DataMember()]
			public int m_ExternalNumberIDForUndeliverableCalls;

			[DataMember()]
			public bool m_ExternalNumberIDForUndeliverableCalls_Is_Null;
		
			#endregion
	
			#region Constructors

			/// <summary>
			/// Constructor initializes all member objects.
			/// </summary>
			public TLocationEntry()
			{
			}

			/// <summary>
			/// Constructor extracts the row objects from all tables in the DataSet object and instantiates
			/// user defined class to hold their user editable data for data binding.
			/// </summary>
			/// <param name="dataRow"></param>
			public TLocationEntry(DataSetLocations.LocationsRow dataRow)
			{
				// Populate immediate instance data.
				Init(dataRow, true);
			}

			/// <summary>
			/// Constructor extracts the row objects from all tables in the DataSet object and instantiates
			/// user defined class to hold their user editable data for data binding.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			public TLocationEntry(DataSetLocations.LocationsRow dataRow, bool forUpdate)
			{
				// Populate immediate instance data.
				Init(dataRow, forUpdate);
			}
			#endregion
	
			#region Public Methods

			/// <summary>
			/// fill instance members with values from provided row
			/// The row state of the provided row is immaterial.
			/// </summary>
			/// <param name="dataRow"></param>
			public virtual void Init(DataSetLocations.LocationsRow dataRow)
			{
				// The default loads the child prefixes with forUpdate set to true.
				Init(dataRow, true);
			}

			/// <summary>
			/// fill instance members with values from provided row
			/// The row state of the provided row is immaterial.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			public virtual void Init(DataSetLocations.LocationsRow dataRow, bool forUpdate)
			{
				// Populate immediate instance data.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;

				m_LocationID = dataRow.LocationID;
			
				m_Name = dataRow.Name;

				m_LongDistCallPrefix = dataRow.LongDistCallPrefix;

				m_InternationalCallPrefix = dataRow.InternationalCallPrefix;

				m_CountryCode = dataRow.CountryCode;

				m_AreaCode = dataRow.AreaCode;

				m_TimeZoneDelta = dataRow.TimeZoneDelta;

				// For nullable columns the flag is read first and the value is read only when the
				// column is not null, because the typed getter throws on a null column. When the
				// column is null, the member keeps its previous value.
				m_BeginDayLightSavingTime_Is_Null = dataRow.IsBeginDayLightSavingTimeNull();
				if (!dataRow.IsBeginDayLightSavingTimeNull())
				{
					m_BeginDayLightSavingTime = dataRow.BeginDayLightSavingTime;
				}

				m_EndDayLightSavingTime_Is_Null = dataRow.IsEndDayLightSavingTimeNull();
				if (!dataRow.IsEndDayLightSavingTimeNull())
				{
					m_EndDayLightSavingTime = dataRow.EndDayLightSavingTime;
				}

				m_DayLightSavingTimeDelta_Is_Null = dataRow.IsDayLightSavingTimeDeltaNull();
				if (!dataRow.IsDayLightSavingTimeDeltaNull())
				{
					m_DayLightSavingTimeDelta = dataRow.DayLightSavingTimeDelta;
				}

				m_TimeZoneIndex = dataRow.TimeZoneIndex;

				m_InternalNumberIDForUndeliverableCalls_Is_Null = dataRow.IsInternalNumberIDForUndeliverableCallsNull();
				if (!dataRow.IsInternalNumberIDForUndeliverableCallsNull())
				{
					m_InternalNumberIDForUndeliverableCalls = dataRow.InternalNumberIDForUndeliverableCalls;
				}

				m_Description_Is_Null = dataRow.IsDescriptionNull();
				if (!dataRow.IsDescriptionNull())
				{
					m_Description = dataRow.Description;
				}

				m_DefaultPublicAccessPrefix = dataRow.DefaultPublicAccessPrefix;

				m_MaxInterlocationCalls_Is_Null = dataRow.IsMaxInterlocationCallsNull();
				if (!dataRow.IsMaxInterlocationCallsNull())
				{
					m_MaxInterlocationCalls = dataRow.MaxInterlocationCalls;
				}

				m_SystemTimeZoneID = dataRow.SystemTimeZoneID;

				m_UndeliverableCallNumberNeedsConfigurarion = dataRow.UndeliverableCallNumberNeedsConfigurarion;

				m_ExternalNumberIDForUndeliverableCalls_Is_Null = dataRow.IsExternalNumberIDForUndeliverableCallsNull();
				if (!dataRow.IsExternalNumberIDForUndeliverableCallsNull())
				{
					m_ExternalNumberIDForUndeliverableCalls = dataRow.ExternalNumberIDForUndeliverableCalls;
				}

				// Setup relationship to PublicAccessPrefix
				DataRow[] fr_PublicAccessPrefixRow = dataRow.GetPublicAccessPrefixRows();
				// Child prefix rows are read through the relation, and each child is passed the
				// same forUpdate setting as this entry.
				m_TPublicAccessPrefixEnum = new TPublicAccessPrefixEnum(fr_PublicAccessPrefixRow, forUpdate);
			}

			/// <summary>
			/// Create a new data row in the corresponding DataTable replicating
			/// the local instance member values.
			/// </summary>
			/// <param name="dataTable"></param>
			/// <returns></returns>
			public virtual DataSetLocations.LocationsRow CreateDataRow(DataSetLocations.LocationsDataTable dataTable)
			{
				// Add new row to the data table using instance data.
				DataSetLocations.LocationsRow dataRow = dataTable.NewLocationsRow();

				// LocationID is not copied here. The key comes from the table when the row is
				// added, as done in AddToDataSet.
				dataRow.Name = this.m_Name;

				dataRow.LongDistCallPrefix = this.m_LongDistCallPrefix;

				dataRow.InternationalCallPrefix = this.m_InternationalCallPrefix;

				dataRow.CountryCode = this.m_CountryCode;

				dataRow.AreaCode = this.m_AreaCode;

				dataRow.TimeZoneDelta = this.m_TimeZoneDelta;

				if (this.m_BeginDayLightSavingTime_Is_Null)
				{
					dataRow.SetBeginDayLightSavingTimeNull();
				}
				else
				{
					dataRow.BeginDayLightSavingTime = this.m_BeginDayLightSavingTime;
				}

				if (this.m_EndDayLightSavingTime_Is_Null)
				{
					dataRow.SetEndDayLightSavingTimeNull();
				}
				else
				{
					dataRow.EndDayLightSavingTime = this.m_EndDayLightSavingTime;
				}

				if (this.m_DayLightSavingTimeDelta_Is_Null)
				{
					dataRow.SetDayLightSavingTimeDeltaNull();
				}
				else
				{
					dataRow.DayLightSavingTimeDelta = this.m_DayLightSavingTimeDelta;
				}

				dataRow.TimeZoneIndex = this.m_TimeZoneIndex;

				if (this.m_InternalNumberIDForUndeliverableCalls_Is_Null)
				{
					dataRow.SetInternalNumberIDForUndeliverableCallsNull();
				}
				else
				{
					dataRow.InternalNumberIDForUndeliverableCalls = this.m_InternalNumberIDForUndeliverableCalls;
				}

				if (this.m_Description_Is_Null)
				{
					dataRow.SetDescriptionNull();
				}
				else
				{
					dataRow.Description = this.m_Description;
				}

				dataRow.DefaultPublicAccessPrefix = this.m_DefaultPublicAccessPrefix;

				if (this.m_MaxInterlocationCalls_Is_Null)
				{
					dataRow.SetMaxInterlocationCallsNull();
				}
				else
				{
					dataRow.MaxInterlocationCalls = this.m_MaxInterlocationCalls;
				}

				dataRow.SystemTimeZoneID = this.m_SystemTimeZoneID;

				dataRow.UndeliverableCallNumberNeedsConfigurarion = this.m_UndeliverableCallNumberNeedsConfigurarion;

				if (this.m_ExternalNumberIDForUndeliverableCalls_Is_Null)
				{
					dataRow.SetExternalNumberIDForUndeliverableCallsNull();
				}
				else
				{
					dataRow.ExternalNumberIDForUndeliverableCalls = this.m_ExternalNumberIDForUndeliverableCalls;
				}

				return dataRow;
			}

			/// <summary>
			/// Update the bound data row using the local instance member values.
			/// </summary>
			/// <param name="dataRow"></param>
			internal virtual void ExecuteChanges(ref DataSetLocations.LocationsRow dataRow)
			{
				// By default, nulls in the entry clear the matching columns in the row.
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Update the provided data row using the local instance member values.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="SetNull"></param>
			internal virtual void ExecuteChanges(ref DataSetLocations.LocationsRow dataRow, bool SetNull)
			{
				// The owning DataSet is taken from the row itself, so the access prefix changes
				// below go into the same DataSet as this row.
				DataSetLocations ds = (DataSetLocations)dataRow.Table.DataSet;
				// If setting any field fails, RejectChanges rolls the row back to its last
				// accepted values and the exception is thrown again. The caller therefore never
				// gets a row that was only partly updated, but any edits made to it before this
				// call are lost as well.
				try
				{
					// Only update the field if changes have occurred
					if (!this.m_Name.Equals(dataRow.Name))
					{
						dataRow.Name = this.m_Name;
					}

					if (!this.m_LongDistCallPrefix.Equals(dataRow.LongDistCallPrefix))
					{
						dataRow.LongDistCallPrefix = this.m_LongDistCallPrefix;
					}

					if (!this.m_InternationalCallPrefix.Equals(dataRow.InternationalCallPrefix))
					{
						dataRow.InternationalCallPrefix = this.m_InternationalCallPrefix;
					}

					if (!this.m_CountryCode.Equals(dataRow.CountryCode))
					{
						dataRow.CountryCode = this.m_CountryCode;
					}

					if (!this.m_AreaCode.Equals(dataRow.AreaCode))
					{
						dataRow.AreaCode = this.m_AreaCode;
					}

					if (!this.m_TimeZoneDelta.Equals(dataRow.TimeZoneDelta))
					{
						dataRow.TimeZoneDelta = this.m_TimeZoneDelta;
					}

					if(!this.m_BeginDayLightSavingTime_Is_Null)
					{
						// Both checks are needed. Reading BeginDayLightSavingTime from a null
						// column throws, so the null test has to come first and short-circuit the
						// comparison.
						if (dataRow.IsBeginDayLightSavingTimeNull() || !this.m_BeginDayLightSavingTime.Equals(dataRow.BeginDayLightSavingTime))
						{
							dataRow.BeginDayLightSavingTime = this.m_BeginDayLightSavingTime;
						}
					}
					else
					{
						if (!dataRow.IsBeginDayLightSavingTimeNull())
						{
							// When SetNull is false, a null in the entry leaves the stored value
							// as it is. This lets a caller apply partial data without wiping out
							// optional columns. With the default of true, a null in the entry
							// clears the column.
							if (SetNull)
							{
								dataRow.SetBeginDayLightSavingTimeNull();
							}
						}
					}

					if(!this.m_EndDayLightSavingTime_Is_Null)
					{
						if (dataRow.IsEndDayLightSavingTimeNull() || !this.m_EndDayLightSavingTime.Equals(dataRow.EndDayLightSavingTime))
						{
							dataRow.EndDayLightSavingTime = this.m_EndDayLightSavingTime;
						}
					}
					else
					{
						if (!dataRow.IsEndDayLightSavingTimeNull())
						{
							if (SetNull)
							{
								dataRow.SetEndDayLightSavingTimeNull();
							}
						}
					}

					if(!this.m_DayLightSavingTimeDelta_Is_Null)
					{
						if (dataRow.IsDayLightSavingTimeDeltaNull() || !this.m_DayLightSavingTimeDelta.Equals(dataRow.DayLightSavingTimeDelta))
						{
							dataRow.DayLightSavingTimeDelta = this.m_DayLightSavingTimeDelta;
						}
					}
					else
					{
						if (!dataRow.IsDayLightSavingTimeDeltaNull())
						{
							if (SetNull)
							{
								dataRow.SetDayLightSavingTimeDeltaNull();
							}
						}
					}

					if (!this.m_TimeZoneIndex.Equals(dataRow.TimeZoneIndex))
					{
						dataRow.TimeZoneIndex = this.m_TimeZoneIndex;
					}

					if(!this.m_InternalNumberIDForUndeliverableCalls_Is_Null)
					{
						if (dataRow.IsInternalNumberIDForUndeliverableCallsNull() || !this.m_InternalNumberIDForUndeliverableCalls.Equals(dataRow.InternalNumberIDForUndeliverableCalls))
						{
							dataRow.InternalNumberIDForUndeliverableCalls = this.m_InternalNumberIDForUndeliverableCalls;
						}
					}
					else
					{
						if (!dataRow.IsInternalNumberIDForUndeliverableCallsNull())
						{
							if (SetNull)
							{
								dataRow.SetInternalNumberIDForUndeliverableCallsNull();
							}
						}
					}

					if(!this.m_Description_Is_Null)
					{
						if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description))
						{
							dataRow.Description = this.m_Description;
						}
					}
					else
					{
						if (!dataRow.IsDescriptionNull())
						{
							if (SetNull)
							{
								dataRow.SetDescriptionNull();
							}
						}
					}

					if (!this.m_DefaultPublicAccessPrefix.Equals(dataRow.DefaultPublicAccessPrefix))
					{
						dataRow.DefaultPublicAccessPrefix = this.m_DefaultPublicAccessPrefix;
					}

					if(!this.m_MaxInterlocationCalls_Is_Null)
					{
						if (dataRow.IsMaxInterlocationCallsNull() || !this.m_MaxInterlocationCalls.Equals(dataRow.MaxInterlocationCalls))
						{
							dataRow.MaxInterlocationCalls = this.m_MaxInterlocationCalls;
						}
					}
					else
					{
						if (!dataRow.IsMaxInterlocationCallsNull())
						{
							if (SetNull)
							{
								dataRow.SetMaxInterlocationCallsNull();
							}
						}
					}

					if (!this.m_SystemTimeZoneID.Equals(dataRow.SystemTimeZoneID))
					{
						dataRow.SystemTimeZoneID = this.m_SystemTimeZoneID;
					}

					if (!this.m_UndeliverableCallNumberNeedsConfigurarion.Equals(dataRow.UndeliverableCallNumberNeedsConfigurarion))
					{
						dataRow.UndeliverableCallNumberNeedsConfigurarion = this.m_UndeliverableCallNumberNeedsConfigurarion;
					}

					if(!this.m_ExternalNumberIDForUndeliverableCalls_Is_Null)
					{
						if (dataRow.IsExternalNumberIDForUndeliverableCallsNull() || !this.m_ExternalNumberIDForUndeliverableCalls.Equals(dataRow.ExternalNumberIDForUndeliverableCalls))
						{
							dataRow.ExternalNumberIDForUndeliverableCalls = this.m_ExternalNumberIDForUndeliverableCalls;
						}
					}
					else
					{
						if (!dataRow.IsExternalNumberIDForUndeliverableCallsNull())
						{
							if (SetNull)
							{
								dataRow.SetExternalNumberIDForUndeliverableCallsNull();
							}
						}
					}

					// Child prefixes are saved with their parent, so a location update also saves
					// its prefix additions, changes and deletions.
					if (this.m_TPublicAccessPrefixEnum != null)
					{
						this.m_TPublicAccessPrefixEnum.UpdateDataSet(ref ds);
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

			/// <summary>
			/// Update and reattach the bound data row using the local instance member values.
			/// </summary>
			/// <returns></returns>
			public virtual DataSetLocations.LocationsRow GetBoundDataRow()
			{
				// The default both reattaches the row and applies the entry's values to it.
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Reattach and optionally update the bound data row using the local instance member values.
			/// </summary>
			/// <param name="applyChanges"></param>
			/// <returns></returns>
			public virtual DataSetLocations.LocationsRow GetBoundDataRow(bool applyChanges)
			{
				// The entry finds its row through the registry keyed by m_DataRowId, so this path
				// only works for entries whose id was set after being read. A detached row means
				// the row has left its table since the entry was built, and this is reported as a
				// concurrency failure rather than by applying values to a row that can no longer
				// be saved.
				DataSetLocations.LocationsRow dataRow = (DataSetLocations.LocationsRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TLocationEntry is no longer valid.", false);
				}

				// Field values are applied only when asked for and never to a row marked Deleted,
				// because writing to a deleted row raises an exception in ADO.NET. With
				// applyChanges false the caller just gets the row back with no changes made.
				if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			/// <summary>
			/// Get a reference to the instance's corresponding DataSet.
			/// </summary>
			/// <returns></returns>
			public virtual DataSetLocations GetBoundDataSet()
			{
				try
				{
					// Any failure to find the row, such as an unknown id or a row that is missing
					// its table, is reported as the same concurrency exception used by
					// GetBoundDataRow.
					return (DataSetLocations)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TLocationEntry is no longer valid.", false);
				}            
			}

			/// <summary>
			/// Create a new data row in a new DataSet for this instance of the user defined class.
			/// </summary>
			/// <returns></returns>
			public virtual DataSetLocations.LocationsRow GetUnboundDataRow()
			{
				// Create new data set for the unbound data row.
				DataSetLocations dataSet = new DataSetLocations();

				// The row is filled in but never added to its table, so it stays Detached.
				// LocationID keeps whatever default the new row was given.
				return CreateDataRow(dataSet.Locations);
			}

			/// <summary>
			/// Create a new data row in the provided DataSet object and populate it
			/// with the local instance member values.
			/// </summary>
			/// <param name="dataSet"></param>
			/// <returns></returns>
			public virtual DataSetLocations.LocationsRow AddToDataSet(ref DataSetLocations dataSet)
			{
				DataSetLocations.LocationsRow dataRow = CreateDataRow(dataSet.Locations);
				// The row has to be added to the table before its LocationID is read. Only then
				// does the table assign the key that is copied back into the entry and used as the
				// prefixes' foreign key.
				dataSet.Locations.AddLocationsRow(dataRow);

				m_LocationID = dataRow.LocationID;

							
				if (m_TPublicAccessPrefixEnum != null)
				{
					// The children get the new parent key before they are written. Otherwise
					// prefix rows would be added that point to no location.
					m_TPublicAccessPrefixEnum.SetForeignKey(dataRow.LocationID);
					m_TPublicAccessPrefixEnum.UpdateDataSet(ref dataSet);
				}

				return dataRow;
			}

			/// <summary>
			/// Delete the local instance from the bound data source.
			/// </summary>
			public virtual void Delete()
			{
				// GetBoundDataRow with no argument also applies the entry's current values to the
				// row before it is deleted. It throws if the row has already been detached.
				DataSetLocations.LocationsRow dataRow = GetBoundDataRow();

				
							
				// Child prefix rows are deleted before their parent row, so no prefix row is left
				// pointing at a location that is already gone.
				if (m_TPublicAccessPrefixEnum != null)
				{
					m_TPublicAccessPrefixEnum.Delete();
				}

				dataRow.Delete();
			}

			/// <summary>
			/// Set the foreign key values in this instance of the user defined class
			/// to null.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}

			#endregion
   		}
		#endregion
	}
}
