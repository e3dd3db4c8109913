/*
 * Converts between the Port rows of a typed DataSetPortManager and serializable entry objects, in
 * both directions. TPortEnum builds its entry array from a whole Port table or from an array of
 * rows, and each TPortEntry copies its row's columns and builds six child lists from the row's
 * related rows. With forUpdate, each entry registers its row in DataRowStore and keeps the
 * returned Guid, which later calls use to find the row again. UpdateDataSet adds unbound entries
 * as new rows through CreateDataRow and AddToDataSet. It writes the values of bound entries back
 * through GetBoundDataRow and ExecuteChanges, and deletes the bound entries of PortDeletedEntries.
 * Delete removes each entry's child lists before its port row.
 */
using System ;
using System.Runtime.Serialization ;
using System.Data ;

using SWConfigDataSharedLib ;
using LanvaNex.Datamanager ;

namespace RenviLix.Transport.PortManager
{
	/// <summary>
	/// Carries the port entries in both directions. PortEntries holds current and new ports, and
	/// PortDeletedEntries holds ports whose stored rows are to be removed.
	/// </summary>
	[DataContract]
	public class TPortEnum : TEnum
	{
		/// <summary>
		/// UpdateDataSet handles every entry of this array before it looks at any entry of
		/// PortDeletedEntries.
		/// </summary>
		[DataMember]
		public TPortEntry [] PortEntries;
		/// <summary>
		/// Filled by the caller; every constructor that reads rows starts it as an empty array.
		/// </summary>
		[DataMember]
		public TPortEntry [] PortDeletedEntries;

        /// <summary>
        /// Leaves PortEntries and PortDeletedEntries null. Both must be assigned before
        /// UpdateDataSet, Delete or SetForeignKey, which loop over them without a null check.
        /// </summary>
        public TPortEnum()
        {
        }

		/// <summary>
		/// Defaults to forUpdate = true.
		/// </summary>
		public TPortEnum(DataSetPortManager dataSet) : this(dataSet,true)
		{
		}

		/// <summary>
		/// Copies every row of the Port table, in table order. forUpdate is passed on to each entry
		/// and to its child lists.
		/// </summary>
		public TPortEnum(DataSetPortManager dataSet,bool forUpdate)
		{
			// The entries are first collected in the inherited objectList and then copied into the
			// typed array that is serialized.
			int i=0;

			// A table with no rows gives an empty PortEntries array, never null.
			for(i=0 ; i<dataSet.Port.Rows.Count ; i++)
				objectList.Add(new TPortEntry((DataSetPortManager.PortRow) dataSet.Port.Rows[i],forUpdate));

			// Sized from objectList.Count after the loop, so the array holds exactly what the list
			// holds at this point, cast back to TPortEntry below.
			PortEntries = new TPortEntry[objectList.Count];

			for(i=0 ; i<objectList.Count ; i++)
				PortEntries[i] = (TPortEntry)objectList[i];

			// Starts empty so that UpdateDataSet and Delete can loop over it without a null check.
			PortDeletedEntries = new TPortEntry[0];
		}

		/// <summary>
		/// Each row must be a DataSetPortManager.PortRow, or the cast throws InvalidCastException.
		/// </summary>
		public TPortEnum(DataRow [] rows)
		{
			// Uses the one-argument TPortEntry constructor, which binds each entry to its row just
			// as forUpdate = true does.
			int i=0;

			// The order of the rows is kept in PortEntries, and an empty array gives an empty
			// PortEntries.
			for(i=0 ; i<rows.Length ; i++)
				objectList.Add(new TPortEntry((DataSetPortManager.PortRow) rows[i]));

			PortEntries = new TPortEntry[objectList.Count];

			for(i=0 ; i<objectList.Count ; i++)
				PortEntries[i] = (TPortEntry)objectList[i];

			PortDeletedEntries = new TPortEntry[0];
		}

		/// <summary>
		/// Same as the constructor above, except that forUpdate decides whether each entry is
		/// bound, and the value is passed down to its child lists.
		/// </summary>
		public TPortEnum(DataRow [] rows,bool forUpdate)
		{
			int i=0;

			for(i=0 ; i<rows.Length ; i++)
				objectList.Add(new TPortEntry((DataSetPortManager.PortRow) rows[i],forUpdate));

			PortEntries = new TPortEntry[objectList.Count];

			for(i=0 ; i<objectList.Count ; i++)
				PortEntries[i] = (TPortEntry)objectList[i];

			PortDeletedEntries = new TPortEntry[0];
		}

		/// <summary>
		/// Writes the entries back into ds. An entry with an empty m_DataRowId has no stored row
		/// yet, so it is added as a new row. Any other entry is looked up by its id, and its
		/// changed values are applied to the bound row.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPortManager ds)
		{
			// ds is used only for new entries. A bound entry writes into whatever DataSet owns its
			// registered row, which GetBoundDataRow finds through DataRowStore.
			for(int i=0 ; i<PortEntries.Length ; i++)
			{
				// Example: an entry built with forUpdate = false has m_DataRowId = Guid.Empty and
				// takes this branch, so its row is added with a table-assigned key even if
				// m_PortID already holds a value.
				if(PortEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					PortEntries[i].AddToDataSet(ref ds);
				}
				else
					PortEntries[i].GetBoundDataRow();
			}

			// Deleted entries that were never bound to a stored row have nothing to remove, so
			// they are skipped.
			for(int i=0 ; i<PortDeletedEntries.Length ; i++)
			{
				if(!PortDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					// TPortEntry.Delete first writes the entry's values into the row and then
					// deletes the children and the row. A detached entry throws
					// SDBConcurrencyException here and stops the loop.
					PortDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Removes the stored rows of both lists. Every entry must be bound, because
		/// TPortEntry.Delete resolves its row through m_DataRowId.
		/// </summary>
		public virtual void Delete()
		{
			// Port entries are deleted before the deleted-entries list. An exception from any
			// entry stops the loop, and the deletions already made stay in place.
			for(int i=0 ; i<PortEntries.Length ; i++)
			{
				PortEntries[i].Delete();
			}

			// Unlike UpdateDataSet, this loop does not skip unbound entries.
			for(int i=0 ; i<PortDeletedEntries.Length ; i++)
			{
				PortDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// TPortEntry.SetForeignKey has an empty body, so this loop changes nothing for plain
		/// TPortEntry instances. Child keys are set in AddToDataSet.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for(int i=0 ; i<PortEntries.Length ; i++)
			{
				PortEntries[i].SetForeignKey();
			}
		}

		//------------------------------------------------------------------
		[DataContract]
		public class TPortEntry
		{
			/// <summary>
			/// Key into DataRowStore.Instance for the row this entry was read from. Guid.Empty
			/// marks an entry with no stored row, which UpdateDataSet adds as new. AddToDataSet
			/// does not change this field, so the entry stays unbound after the add.
			/// </summary>
			[DataMember]
			public System.Guid m_DataRowId;
			/// <summary>
			/// Init builds all six child lists from related rows, so they are null only on entries
			/// made without Init, such as through the parameterless constructor. ExecuteChanges,
			/// AddToDataSet and Delete skip a null list.
			/// </summary>
			[DataMember]
			public TPortParameterEnum m_TPortParameterEnum;
			[DataMember]
			public TPortNumberRangeEnum m_TPortNumberRangeEnum;
			[DataMember]
			public TPortPublicNumberEnum m_TPortPublicNumberEnum;
			[DataMember]
			public TLocationPAPEnum m_TLocationPAPEnum;
			[DataMember]
			public TPortBundleParameterEnum m_TPortBundleParameterEnum;
            [DataMember]
            public TPortBundleLineOutNumReplEnum m_TPortBundleLineOutNumReplEnum;
            /// <summary>
            /// Read from the row in Init and reset from the added row in AddToDataSet.
            /// CreateDataRow never writes it, and ExecuteChanges never compares it.
            /// </summary>
            [DataMember]
			public int m_PortID;
			/// <summary>
			/// Each _Is_Null flag pairs with the value field above it. For the columns the typed
			/// row can report as null, Init sets the flag and leaves the value field at its default
			/// when the column is DBNull. CreateDataRow and ExecuteChanges test the flag before
			/// they use the value.
			/// </summary>
			[DataMember]
			public bool m_PortID_Is_Null;
			[DataMember]
			public int m_PortBundleID;
			[DataMember]
			public bool m_PortBundleID_Is_Null;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			[DataMember]
            public string m_Host;
			[DataMember]
            public bool m_Host_Is_Null;
            [DataMember]
            public byte m_NonMatchingNumberBehavior;
			[DataMember]
            public bool m_NonMatchingNumberBehavior_Is_Null;
            [DataMember]
            public string m_NonMatchingNumberCallingNumber;
			[DataMember]
            public bool m_NonMatchingNumberCallingNumber_Is_Null;
            [DataMember]
            public int m_MaxIncommingCalls;
			[DataMember]
            public bool m_MaxIncommingCalls_Is_Null;
            [DataMember]
            public int m_MaxOutgoingCalls;
			[DataMember]
            public bool m_MaxOutgoingCalls_Is_Null;
            [DataMember]
            public int m_MaxCalls;
			[DataMember]
            public bool m_MaxCalls_Is_Null;
            [DataMember]
            public bool m_Enabled;
			[DataMember]
            public bool m_Enabled_Is_Null;
            [DataMember]
            public string m_Description;
			[DataMember]
            public bool m_Description_Is_Null;
            [DataMember]
            public bool m_CodecG711;
			[DataMember]
            public bool m_CodecG711_Is_Null;
            [DataMember]
            public bool m_CodecG729;
			[DataMember]
            public bool m_CodecG729_Is_Null;
            [DataMember]
            public bool m_CodecT38;
			[DataMember]
            public bool m_CodecT38_Is_Null;
            [DataMember]
            public string m_MasterPBXPublicAccessPrefix;
			[DataMember]
            public bool m_MasterPBXPublicAccessPrefix_Is_Null;
            [DataMember]
            public int m_LocationID;
			[DataMember]
            public bool m_LocationID_Is_Null;
            [DataMember]
            public int m_ProfileID;
			[DataMember]
            public bool m_ProfileID_Is_Null;
            [DataMember]
            public string m_PortBundleName;
			[DataMember]
            public bool m_PortBundleName_Is_Null;
            [DataMember]
            public bool m_EnableLCR;
			[DataMember]
            public bool m_EnableLCR_Is_Null;
            [DataMember]
            public string m_AccessPrefix;
			[DataMember]
            public bool m_AccessPrefix_Is_Null;
            [DataMember]
            public short m_PortBundleType;
			[DataMember]
            public bool m_PortBundleType_Is_Null;
            [DataMember]
            public string m_ProviderID;
			[DataMember]
            public bool m_ProviderID_Is_Null;
            [DataMember]
            public bool m_CustomProviderSettingsEnabled;
			[DataMember]
            public bool m_CustomProviderSettingsEnabled_Is_Null;
            [DataMember]
            public string m_ProviderSettingsName;
			[DataMember]
            public bool m_ProviderSettingsName_Is_Null;
            [DataMember]
            public string m_PortBundleDescripton;
			[DataMember]
            public bool m_PortBundleDescripton_Is_Null;
            [DataMember]
            public string m_OutBoundCalledNumberConversion;
			[DataMember]
            public bool m_OutBoundCalledNumberConversion_Is_Null;
            [DataMember]
            public string m_OutBoundCallingNumberConversion;
			[DataMember]
            public bool m_OutBoundCallingNumberConversion_Is_Null;
            [DataMember]
            public string m_InBoundCalledNumberConversion;
			[DataMember]
            public bool m_InBoundCalledNumberConversion_Is_Null;
            [DataMember]
            public string m_InBoundCallingNumberConversion;
			[DataMember]
            public bool m_InBoundCallingNumberConversion_Is_Null;
            [DataMember]
            public bool m_EnableCallRecording;
			[DataMember]
            public bool m_EnableCallRecording_Is_Null;
            [DataMember]
            public bool m_CodecG722;
			[DataMember]
            public bool m_CodecG722_Is_Null;
            /// <summary>
            /// Compared by content with SequenceEqual in ExecuteChanges, because Equals on an array
            /// compares references and would treat any two distinct arrays as different.
            /// </summary>
            [DataMember]
            public byte [] m_PSK_S;
			[DataMember]
            public bool m_PSK_S_Is_Null;
            [DataMember]
            public byte [] m_PSK_D;
			[DataMember]
            public bool m_PSK_D_Is_Null;
            [DataMember]
            public int m_SiteConnectionType;
			[DataMember]
            public bool m_SiteConnectionType_Is_Null;
            [DataMember]
            public int m_TransportDataType;
			[DataMember]
            public bool m_TransportDataType_Is_Null;
            [DataMember]
            public int m_SyncDataType;
			[DataMember]
            public bool m_SyncDataType_Is_Null;
            [DataMember]
            public short m_MediaEncryptionType;
			[DataMember]
            public bool m_MediaEncryptionType_Is_Null;
            [DataMember]
			public bool m_CodecTransparent;
			[DataMember]
            public bool m_CodecTransparent_Is_Null;
            [DataMember]
			public bool m_NoSupportOfInitialInvitesWithG711AndT38;
			[DataMember]
            public bool m_NoSupportOfInitialInvitesWithG711AndT38_Is_Null;
            [DataMember]
			public bool m_SupportsFaxmethod3;
			[DataMember]
            public bool m_SupportsFaxmethod3_Is_Null;
            [DataMember]
			public bool m_CodecG711_A_law;
			[DataMember]
            public bool m_CodecG711_A_law_Is_Null;
            [DataMember]
			public short m_CodecPreferenceMode;
			[DataMember]
            public bool m_CodecPreferenceMode_Is_Null;

            /// <summary>
            /// Leaves m_DataRowId at Guid.Empty and all child lists null, so UpdateDataSet adds
            /// such an entry as a new row without any children.
            /// </summary>
            public TPortEntry()
            {
            }

            /// <summary>
            /// Binds the entry to its row, the same as passing forUpdate = true.
            /// </summary>
            public TPortEntry(DataSetPortManager.PortRow dataRow)
			{
				Init(dataRow,true);
			}

			public TPortEntry(DataSetPortManager.PortRow dataRow,bool forUpdate)
			{
				Init(dataRow,forUpdate);
			}

			/// <summary>
			/// Overload that binds, matching the one-argument constructor.
			/// </summary>
			public virtual void Init(DataSetPortManager.PortRow dataRow)
			{
				Init(dataRow,true);
			}

			/// <summary>
			/// Copies the row's columns and child rows into this entry. With forUpdate the entry is
			/// bound to its row; without it m_DataRowId is Guid.Empty and the entry counts as new in
			/// UpdateDataSet.
			/// </summary>
			public virtual void Init(DataSetPortManager.PortRow dataRow,bool forUpdate)
			{
				// The Guid returned by DataRowStore is what GetBoundDataRow, GetBoundDataSet and
				// Delete later use to find this row again.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;
				// Columns read without an Is...Null check are copied as they are, and their
				// _Is_Null flags are not set here.
				m_PortID = dataRow.PortID;
				m_PortBundleID = dataRow.PortBundleID;
				m_Name = dataRow.Name;
				m_Host = dataRow.Host;

                m_NonMatchingNumberBehavior = dataRow.NonMatchingNumberBehavior;

                // The flag is read first, and the value only when it is not null. Reading a null
                // column through the typed getter throws StrongTypingException.
                m_NonMatchingNumberCallingNumber_Is_Null = dataRow.IsNonMatchingNumberCallingNumberNull();
                if(!dataRow.IsNonMatchingNumberCallingNumberNull())
                    m_NonMatchingNumberCallingNumber=dataRow.NonMatchingNumberCallingNumber;

				m_MaxIncommingCalls = dataRow.MaxIncommingCalls;

				m_MaxOutgoingCalls = dataRow.MaxOutgoingCalls;

				m_MaxCalls = dataRow.MaxCalls;

				m_Enabled = dataRow.Enabled;

				m_Description_Is_Null = dataRow.IsDescriptionNull();
				if(!dataRow.IsDescriptionNull())
					m_Description=dataRow.Description;

				m_CodecG711 = dataRow.CodecG711;

				m_CodecG729 = dataRow.CodecG729;

				m_CodecT38 = dataRow.CodecT38;

				m_MasterPBXPublicAccessPrefix_Is_Null = dataRow.IsMasterPBXPublicAccessPrefixNull();
				if(!dataRow.IsMasterPBXPublicAccessPrefixNull())
					m_MasterPBXPublicAccessPrefix=dataRow.MasterPBXPublicAccessPrefix;

				m_LocationID = dataRow.LocationID;

                m_ProfileID = dataRow.ProfileID;

                m_PortBundleName = dataRow.PortBundleName;

				m_EnableLCR = dataRow.EnableLCR;

				m_AccessPrefix_Is_Null = dataRow.IsAccessPrefixNull();
				if(!dataRow.IsAccessPrefixNull())
					m_AccessPrefix=dataRow.AccessPrefix;

                m_PortBundleType = dataRow.PortBundleType;

                m_ProviderID = dataRow.ProviderID;

                m_CustomProviderSettingsEnabled = dataRow.CustomProviderSettingsEnabled;

                m_ProviderSettingsName = dataRow.ProviderSettingsName;

				m_PortBundleDescripton_Is_Null = dataRow.IsPortBundleDescriptonNull();
				if(!dataRow.IsPortBundleDescriptonNull())
					m_PortBundleDescripton=dataRow.PortBundleDescripton;

                m_OutBoundCalledNumberConversion_Is_Null = dataRow.IsOutBoundCalledNumberConversionNull();
                if(!dataRow.IsOutBoundCalledNumberConversionNull())
                    m_OutBoundCalledNumberConversion=dataRow.OutBoundCalledNumberConversion;

                m_OutBoundCallingNumberConversion_Is_Null = dataRow.IsOutBoundCallingNumberConversionNull();
                if(!dataRow.IsOutBoundCallingNumberConversionNull())
                    m_OutBoundCallingNumberConversion=dataRow.OutBoundCallingNumberConversion;

                m_InBoundCalledNumberConversion_Is_Null = dataRow.IsInBoundCalledNumberConversionNull();
                if(!dataRow.IsInBoundCalledNumberConversionNull())
                    m_InBoundCalledNumberConversion=dataRow.InBoundCalledNumberConversion;

                m_InBoundCallingNumberConversion_Is_Null = dataRow.IsInBoundCallingNumberConversionNull();
                if(!dataRow.IsInBoundCallingNumberConversionNull())
                    m_InBoundCallingNumberConversion=dataRow.InBoundCallingNumberConversion;

                m_EnableCallRecording = dataRow.EnableCallRecording;

                m_CodecG722 = dataRow.CodecG722;

                m_PSK_S_Is_Null = dataRow.IsPSK_SNull();
                if(!dataRow.IsPSK_SNull())
                    m_PSK_S=dataRow.PSK_S;

                m_PSK_D_Is_Null = dataRow.IsPSK_DNull();
                if(!dataRow.IsPSK_DNull())
                    m_PSK_D=dataRow.PSK_D;

                m_SiteConnectionType = dataRow.SiteConnectionType;

                m_TransportDataType = dataRow.TransportDataType;

                m_SyncDataType = dataRow.SyncDataType;

                m_MediaEncryptionType = dataRow.MediaEncryptionType;

				m_CodecTransparent = dataRow.CodecTransparent;

				m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;

				m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;

				m_CodecG711_A_law = dataRow.CodecG711_A_law;

				m_CodecPreferenceMode = dataRow.CodecPreferenceMode;

                // The child lists are filled from this row's relations. Each one gets the same
                // forUpdate value as the port.
                DataRow[]	selectedRows;
				// A port with no related rows gives an empty array here, and the child list is
				// still created, not left null.
				selectedRows=dataRow.GetPortParametersRows();
				m_TPortParameterEnum=new TPortParameterEnum(selectedRows,forUpdate);
				selectedRows=dataRow.GetPortNumberRangesRows();
				m_TPortNumberRangeEnum=new TPortNumberRangeEnum(selectedRows,forUpdate);
				selectedRows=dataRow.GetPortPublicNumbersRows();
				m_TPortPublicNumberEnum=new TPortPublicNumberEnum(selectedRows,forUpdate);
				// These three lists come from relations of this same port row, although
				// AddToDataSet keys them by PortBundleID.
				selectedRows=dataRow.GetLocationPAPRows();
				m_TLocationPAPEnum=new TLocationPAPEnum(selectedRows,forUpdate);
				selectedRows=dataRow.GetPortBundleParametersRows();
				m_TPortBundleParameterEnum=new TPortBundleParameterEnum(selectedRows,forUpdate);
				selectedRows=dataRow.GetPortBundleLineOutNumReplsRows();
				m_TPortBundleLineOutNumReplEnum=new TPortBundleLineOutNumReplEnum(selectedRows,forUpdate);
			}

			/// <summary>
			/// Builds a row that is not yet part of the table. PortID is not copied, so the new row
			/// takes whatever key the table assigns to it.
			/// </summary>
			public virtual DataSetPortManager.PortRow CreateDataRow(DataSetPortManager.PortDataTable dataTable)
			{
				// NewPortRow gives a row with the table's schema and column defaults, and the row
				// stays Detached until it is added.
				DataSetPortManager.PortRow dataRow = dataTable.NewPortRow();

				// Columns without a Set...Null method are assigned directly from their fields,
				// with no flag check.
				dataRow.PortBundleID = m_PortBundleID;
				dataRow.Name = m_Name;
				dataRow.Host = m_Host;

                dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;

				// A true _Is_Null flag writes DBNull, whatever the value field holds.
				if(m_NonMatchingNumberCallingNumber_Is_Null)
					dataRow.SetNonMatchingNumberCallingNumberNull();
				else
					dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;
				dataRow.MaxIncommingCalls = m_MaxIncommingCalls;
				dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;
				dataRow.MaxCalls = m_MaxCalls;
				dataRow.Enabled = m_Enabled;
				if(m_Description_Is_Null)
					dataRow.SetDescriptionNull();
				else
					dataRow.Description = m_Description;
				dataRow.CodecG711 = m_CodecG711;
				dataRow.CodecG729 = m_CodecG729;
				dataRow.CodecT38 = m_CodecT38;
				if(m_MasterPBXPublicAccessPrefix_Is_Null)
					dataRow.SetMasterPBXPublicAccessPrefixNull();
				else
					dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;
				dataRow.LocationID = m_LocationID;
                dataRow.ProfileID = m_ProfileID;
                dataRow.PortBundleName = m_PortBundleName;
				dataRow.EnableLCR = m_EnableLCR;
				if(m_AccessPrefix_Is_Null)
					dataRow.SetAccessPrefixNull();
				else
					dataRow.AccessPrefix = m_AccessPrefix;
                dataRow.PortBundleType = m_PortBundleType;
                dataRow.ProviderID = m_ProviderID;
                dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;
                dataRow.ProviderSettingsName = m_ProviderSettingsName;
				if(m_PortBundleDescripton_Is_Null)
					dataRow.SetPortBundleDescriptonNull();
				else
					dataRow.PortBundleDescripton = m_PortBundleDescripton;

                if(m_OutBoundCalledNumberConversion_Is_Null)
                    dataRow.SetOutBoundCalledNumberConversionNull();
                else
                    dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;

                if(m_OutBoundCallingNumberConversion_Is_Null)
                    dataRow.SetOutBoundCallingNumberConversionNull();
                else
                    dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;

                if(m_InBoundCalledNumberConversion_Is_Null)
                    dataRow.SetInBoundCalledNumberConversionNull();
                else
                    dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;

                if(m_InBoundCallingNumberConversion_Is_Null)
                    dataRow.SetInBoundCallingNumberConversionNull();
                else
                    dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;

                dataRow.EnableCallRecording = m_EnableCallRecording;

                dataRow.CodecG722 = m_CodecG722;

                if(m_PSK_S_Is_Null)
                    dataRow.SetPSK_SNull();
                else
                    dataRow.PSK_S = m_PSK_S;

                if(m_PSK_D_Is_Null)
                    dataRow.SetPSK_DNull();
                else
                    dataRow.PSK_D = m_PSK_D;

                dataRow.SiteConnectionType = m_SiteConnectionType;

                dataRow.TransportDataType = m_TransportDataType;

                dataRow.SyncDataType = m_SyncDataType;

                dataRow.MediaEncryptionType = m_MediaEncryptionType;

				dataRow.CodecTransparent = m_CodecTransparent;

				dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;

				dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;

				dataRow.CodecG711_A_law = m_CodecG711_A_law;

				dataRow.CodecPreferenceMode = m_CodecPreferenceMode;

				// AddToDataSet attaches the returned row, while GetUnboundDataRow leaves it
				// detached.
				return dataRow;
			}

			/// <summary>
			/// Uses SetNull = true, so fields flagged as null clear their columns. This is the
			/// overload that GetBoundDataRow calls.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPortManager.PortRow dataRow)
			{
				ExecuteChanges(ref dataRow,true);
			}

			/// <summary>
			/// Writes this entry's values into a row that is already stored. Each column is
			/// assigned only when it differs, because any assignment marks the row Modified, even
			/// an assignment of the same value. When SetNull is false, fields flagged as null leave
			/// the row's current value in place instead of clearing it.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPortManager.PortRow dataRow,bool SetNull)
			{
				// The child lists are written into the same DataSet that owns the row.
				DataSetPortManager ds = (DataSetPortManager)dataRow.Table.DataSet;

				// If a column write or a child update throws, the catch below rolls this row back
				// and the caller still receives the original exception.
				try
				{
					// Equals on value fields compares values. A PortBundleID of 5 against a column
					// holding 5 writes nothing and leaves RowState as it was.
					if(!m_PortBundleID.Equals(dataRow.PortBundleID))
						dataRow.PortBundleID = m_PortBundleID;

					// String Equals is ordinal and case-sensitive, so a name of "Port1" against a
					// stored "port1" counts as different and is written.
					if(!m_Name.Equals(dataRow.Name))
						dataRow.Name = m_Name;

					if(!m_Host.Equals(dataRow.Host))
						dataRow.Host = m_Host;

                    if(!m_NonMatchingNumberBehavior.Equals(dataRow.NonMatchingNumberBehavior))
                        dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;

					// A field flagged as null clears the column only when SetNull is true and the
					// column is not already null. A non-null value is written when the column is
					// null or holds a different value.
					if(m_NonMatchingNumberCallingNumber_Is_Null)
					{
						if(SetNull && !dataRow.IsNonMatchingNumberCallingNumberNull())
							dataRow.SetNonMatchingNumberCallingNumberNull();
					}
					else if(dataRow.IsNonMatchingNumberCallingNumberNull() || !m_NonMatchingNumberCallingNumber.Equals(dataRow.NonMatchingNumberCallingNumber))
						dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;

					if(!m_MaxIncommingCalls.Equals(dataRow.MaxIncommingCalls))
						dataRow.MaxIncommingCalls = m_MaxIncommingCalls;

					if(!m_MaxOutgoingCalls.Equals(dataRow.MaxOutgoingCalls))
						dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;

					if(!m_MaxCalls.Equals(dataRow.MaxCalls))
						dataRow.MaxCalls = m_MaxCalls;

					if(!m_Enabled.Equals(dataRow.Enabled))
						dataRow.Enabled = m_Enabled;

					if(m_Description_Is_Null)
					{
						if(SetNull && !dataRow.IsDescriptionNull())
							dataRow.SetDescriptionNull();
					}
					else if(dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
						dataRow.Description = m_Description;

					if(!m_CodecG711.Equals(dataRow.CodecG711))
						dataRow.CodecG711 = m_CodecG711;

					if(!m_CodecG729.Equals(dataRow.CodecG729))
						dataRow.CodecG729 = m_CodecG729;

					if(!m_CodecT38.Equals(dataRow.CodecT38))
						dataRow.CodecT38 = m_CodecT38;

					if(m_MasterPBXPublicAccessPrefix_Is_Null)
					{
						if(SetNull && !dataRow.IsMasterPBXPublicAccessPrefixNull())
							dataRow.SetMasterPBXPublicAccessPrefixNull();
					}
					else if(dataRow.IsMasterPBXPublicAccessPrefixNull() || !m_MasterPBXPublicAccessPrefix.Equals(dataRow.MasterPBXPublicAccessPrefix))
						dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;

					if(!m_LocationID.Equals(dataRow.LocationID))
						dataRow.LocationID = m_LocationID;

                    if(!m_ProfileID.Equals(dataRow.ProfileID))
                        dataRow.ProfileID = m_ProfileID;

                    if(!m_PortBundleName.Equals(dataRow.PortBundleName))
                        dataRow.PortBundleName = m_PortBundleName;

					if(!m_EnableLCR.Equals(dataRow.EnableLCR))
						dataRow.EnableLCR = m_EnableLCR;

					if(m_AccessPrefix_Is_Null)
					{
						if(SetNull && !dataRow.IsAccessPrefixNull())
							dataRow.SetAccessPrefixNull();
					}
					else if(dataRow.IsAccessPrefixNull() || !m_AccessPrefix.Equals(dataRow.AccessPrefix))
						dataRow.AccessPrefix = m_AccessPrefix;

                    if(!m_PortBundleType.Equals(dataRow.PortBundleType))
                        dataRow.PortBundleType = m_PortBundleType;

                    // ProviderID and ProviderSettingsName are strings and are compared the same
                    // way as Name.
                    if(!m_ProviderID.Equals(dataRow.ProviderID))
						dataRow.ProviderID = m_ProviderID;

					if(!m_CustomProviderSettingsEnabled.Equals(dataRow.CustomProviderSettingsEnabled))
                        dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;

                    if(!m_ProviderSettingsName.Equals(dataRow.ProviderSettingsName))
						dataRow.ProviderSettingsName = m_ProviderSettingsName;

					if(m_PortBundleDescripton_Is_Null)
					{
						if(SetNull && !dataRow.IsPortBundleDescriptonNull())
							dataRow.SetPortBundleDescriptonNull();
					}
					else if(dataRow.IsPortBundleDescriptonNull() || !m_PortBundleDescripton.Equals(dataRow.PortBundleDescripton))
						dataRow.PortBundleDescripton = m_PortBundleDescripton;

                    if(m_OutBoundCalledNumberConversion_Is_Null)
                    {
                        if(SetNull && !dataRow.IsOutBoundCalledNumberConversionNull())
                            dataRow.SetOutBoundCalledNumberConversionNull();
                    }
                    else if(dataRow.IsOutBoundCalledNumberConversionNull() || !m_OutBoundCalledNumberConversion.Equals(dataRow.OutBoundCalledNumberConversion))
                        dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;

                    if(m_OutBoundCallingNumberConversion_Is_Null)
                    {
                        if(SetNull && !dataRow.IsOutBoundCallingNumberConversionNull())
                            dataRow.SetOutBoundCallingNumberConversionNull();
                    }
                    else if(dataRow.IsOutBoundCallingNumberConversionNull() || !m_OutBoundCallingNumberConversion.Equals(dataRow.OutBoundCallingNumberConversion))
                        dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;

                    if(m_InBoundCalledNumberConversion_Is_Null)
                    {
                        if(SetNull && !dataRow.IsInBoundCalledNumberConversionNull())
                            dataRow.SetInBoundCalledNumberConversionNull();
                    }
                    else if(dataRow.IsInBoundCalledNumberConversionNull() || !m_InBoundCalledNumberConversion.Equals(dataRow.InBoundCalledNumberConversion))
                        dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;

                    if(m_InBoundCallingNumberConversion_Is_Null)
                    {
                        if(SetNull && !dataRow.IsInBoundCallingNumberConversionNull())
                            dataRow.SetInBoundCallingNumberConversionNull();
                    }
                    else if(dataRow.IsInBoundCallingNumberConversionNull() || !m_InBoundCallingNumberConversion.Equals(dataRow.InBoundCallingNumberConversion))
                        dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;

                    if(!m_EnableCallRecording.Equals(dataRow.EnableCallRecording))
                        dataRow.EnableCallRecording = m_EnableCallRecording;

                    if(!m_CodecG722.Equals(dataRow.CodecG722))
                        dataRow.CodecG722 = m_CodecG722;

                    if(m_PSK_S_Is_Null)
                    {
                        if(SetNull && !dataRow.IsPSK_SNull())
                            dataRow.SetPSK_SNull();
                    }
                    else if(dataRow.IsPSK_SNull() || !System.Linq.Enumerable.SequenceEqual(m_PSK_S, dataRow.PSK_S))
                        dataRow.PSK_S = m_PSK_S;

                    if(m_PSK_D_Is_Null)
                    {
                        if(SetNull && !dataRow.IsPSK_DNull())
                            dataRow.SetPSK_DNull();
                    }
                    else if(dataRow.IsPSK_DNull() || !System.Linq.Enumerable.SequenceEqual(m_PSK_D, dataRow.PSK_D))
                        dataRow.PSK_D = m_PSK_D;

                    if(!m_SiteConnectionType.Equals(dataRow.SiteConnectionType))
                        dataRow.SiteConnectionType = m_SiteConnectionType;

                    if(!m_TransportDataType.Equals(dataRow.TransportDataType))
                        dataRow.TransportDataType = m_TransportDataType;

                    if(!m_SyncDataType.Equals(dataRow.SyncDataType))
                        dataRow.SyncDataType = m_SyncDataType;

                    if(!m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType))
                        dataRow.MediaEncryptionType = m_MediaEncryptionType;

					if(!m_CodecTransparent.Equals(dataRow.CodecTransparent))
						dataRow.CodecTransparent = m_CodecTransparent;

					if(!m_NoSupportOfInitialInvitesWithG711AndT38.Equals(dataRow.NoSupportOfInitialInvitesWithG711AndT38))
						dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;

					if(!m_SupportsFaxmethod3.Equals(dataRow.SupportsFaxmethod3))
						dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;

					if(!m_CodecG711_A_law.Equals(dataRow.CodecG711_A_law))
						dataRow.CodecG711_A_law = m_CodecG711_A_law;

					if(!m_CodecPreferenceMode.Equals(dataRow.CodecPreferenceMode))
						dataRow.CodecPreferenceMode = m_CodecPreferenceMode;

					// The child lists are applied after the port's own columns. A null list means
					// that the children are left unchanged.
					if(m_TPortParameterEnum != null)
						m_TPortParameterEnum.UpdateDataSet(ref ds);
					if(m_TPortNumberRangeEnum != null)
						m_TPortNumberRangeEnum.UpdateDataSet(ref ds);
					if(m_TPortPublicNumberEnum != null)
						m_TPortPublicNumberEnum.UpdateDataSet(ref ds);
					if(m_TLocationPAPEnum != null)
						m_TLocationPAPEnum.UpdateDataSet(ref ds);
					if(m_TPortBundleParameterEnum != null)
						m_TPortBundleParameterEnum.UpdateDataSet(ref ds);
					if(m_TPortBundleLineOutNumReplEnum != null)
						m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref ds);
				}
				catch(System.Exception)
				{
					// RejectChanges restores only this row's columns to their last accepted values
					// before the exception is rethrown. Rows written by the child lists are not
					// touched by this call.
					if(dataRow != null)
						dataRow.RejectChanges();

					// A bare throw keeps the original exception and its stack trace for the
					// caller.
					throw;
				}
			}

			/// <summary>
			/// Applies changes by default, so even a call made only to read the row writes this
			/// entry's values into it.
			/// </summary>
			public virtual DataSetPortManager.PortRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Resolves m_DataRowId through DataRowStore. A detached row has been removed from its
			/// table, so the entry can no longer be used and a concurrency exception is thrown.
			/// </summary>
			public virtual DataSetPortManager.PortRow GetBoundDataRow(bool applyChanges)
			{
				// Unlike GetBoundDataSet, a failing lookup here is not wrapped, so its exception
				// reaches the caller unchanged.
				DataSetPortManager.PortRow dataRow = (DataSetPortManager.PortRow)DataRowStore.Instance[m_DataRowId].dataRow;

				if(dataRow.RowState == DataRowState.Detached)
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortEntry is no longer valid.",false);

				// A deleted row is returned unchanged, because reading or writing the columns of a
				// deleted row throws in ADO.NET.
				if(applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					// Goes through the one-argument overload, so SetNull is true and fields
					// flagged as null clear their columns.
					ExecuteChanges(ref dataRow);
				}

				// A Deleted row is returned as it is, so callers must check RowState before they
				// read its columns.
				return dataRow;
			}

			/// <summary>
			/// Any failure of the lookup is reported as a concurrency exception, including an
			/// unknown id or a row without a table.
			/// </summary>
			public virtual DataSetPortManager GetBoundDataSet()
			{
				// Only reads the owning DataSet and applies no changes, unlike GetBoundDataRow.
				try
				{
					return (DataSetPortManager)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch(System.Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortEntry is no longer valid.",false);
				}
			}

			/// <summary>
			/// Returns a row that belongs to a fresh, empty DataSetPortManager but is never added
			/// to it, so the row stays Detached.
			/// </summary>
			public virtual DataSetPortManager.PortRow GetUnboundDataRow()
			{
				// The new DataSet is reachable only through the row's Table, so changes to the row
				// reach no stored data.
				DataSetPortManager ds = new DataSetPortManager();

				return CreateDataRow(ds.Port);
			}

			/// <summary>
			/// Adds this entry as a new row, then links the children to it. The keys are read back
			/// only after AddPortRow, so any key the table assigns on add reaches the children.
			/// </summary>
			public virtual DataSetPortManager.PortRow AddToDataSet(ref DataSetPortManager dataSet)
			{
				// CreateDataRow copies every column except PortID, so the key comes from the table
				// when the row is added.
				DataSetPortManager.PortRow dataRow = CreateDataRow(dataSet.Port);

				// Attaching sets RowState to Added. If a constraint rejects the row, the exception
				// is raised before any child list is touched.
				dataSet.Port.AddPortRow(dataRow);

				// Example: if the table gives the added row PortID 7, m_PortID becomes 7 and the
				// three PortID-keyed lists below get 7 as their foreign key.
				m_PortID = dataRow.PortID;

				// The parameter, number range and public number lists are keyed by PortID.
				if(m_TPortParameterEnum != null)
				{
					m_TPortParameterEnum.SetForeignKey(dataRow.PortID);
					// Each child list is written into the same dataSet only after its key is set,
					// so its new rows carry the port's key.
					m_TPortParameterEnum.UpdateDataSet(ref dataSet);
				}

				m_PortID = dataRow.PortID;

				if(m_TPortNumberRangeEnum != null)
				{
					m_TPortNumberRangeEnum.SetForeignKey(dataRow.PortID);
					m_TPortNumberRangeEnum.UpdateDataSet(ref dataSet);
				}

				m_PortID = dataRow.PortID;

				if(m_TPortPublicNumberEnum != null)
				{
					m_TPortPublicNumberEnum.SetForeignKey(dataRow.PortID);
					m_TPortPublicNumberEnum.UpdateDataSet(ref dataSet);
				}

				// The location PAP, bundle parameter and line-out replacement lists are keyed by
				// PortBundleID, not by PortID.
				m_PortBundleID = dataRow.PortBundleID;

				if(m_TLocationPAPEnum != null)
				{
					// CreateDataRow copies PortBundleID from m_PortBundleID, so these lists
					// receive the entry's own bundle id unless the table changes it on add.
					m_TLocationPAPEnum.SetForeignKey(dataRow.PortBundleID);
					m_TLocationPAPEnum.UpdateDataSet(ref dataSet);
				}

				m_PortBundleID = dataRow.PortBundleID;

				if(m_TPortBundleParameterEnum != null)
				{
					m_TPortBundleParameterEnum.SetForeignKey(dataRow.PortBundleID);
					m_TPortBundleParameterEnum.UpdateDataSet(ref dataSet);
				}

				m_PortBundleID = dataRow.PortBundleID;

				if(m_TPortBundleLineOutNumReplEnum != null)
				{
					m_TPortBundleLineOutNumReplEnum.SetForeignKey(dataRow.PortBundleID);
					m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref dataSet);
				}

                // The returned row is in the Added state but is not registered in DataRowStore.
                return dataRow;
			}
			/// <summary>
			/// Applies pending changes to the bound row, then deletes the child lists before the
			/// port row itself. Throws if the row is no longer attached.
			/// </summary>
			public virtual void Delete()
			{
				// A detached row throws here, before any child list is touched, so nothing is
				// deleted.
				DataSetPortManager.PortRow dataRow = GetBoundDataRow();

				// The child lists are deleted in the same order in which Init creates them, and
				// all of them before the port row.
				if(m_TPortParameterEnum != null)
				{
					m_TPortParameterEnum.Delete();
				}
				if(m_TPortNumberRangeEnum != null)
				{
					m_TPortNumberRangeEnum.Delete();
				}
				if(m_TPortPublicNumberEnum != null)
				{
					m_TPortPublicNumberEnum.Delete();
				}
				if(m_TLocationPAPEnum != null)
				{
					m_TLocationPAPEnum.Delete();
				}
				if(m_TPortBundleParameterEnum != null)
				{
					m_TPortBundleParameterEnum.Delete();
				}
				if(m_TPortBundleLineOutNumReplEnum != null)
				{
					m_TPortBundleLineOutNumReplEnum.Delete();
				}
				// In ADO.NET, a row still in the Added state is removed from the table at once,
				// while a stored row is marked Deleted until its changes are accepted.
				dataRow.Delete();
			}
			/// <summary>
			/// Has no body, so TPortEnum.SetForeignKey does nothing for this entry unless a derived
			/// type overrides it. This entry's child keys are set only by AddToDataSet.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
