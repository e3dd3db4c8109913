using System;
using System.Data;
using System.ServiceModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Admin {
	/// <summary>
	/// class TAdminProfileEnum
	/// CDS4.1: Transport Class Generator
	/// add 'using RenviLix;' to your list of using's when you use this new TAdminProfileEnum class.
	/// </summary>
	[DataContractAttribute]
	public class TAdminProfileEnum : TEnum {
		/// <summary>
		/// Entries sent back to the caller; an entry whose m_DataRowId is Guid.Empty is treated by
		/// UpdateDataSet as new and added as a fresh row.
		/// </summary>
		[DataMemberAttribute] public TAdminProfileEntry[]	AdminProfilesEntries;
		/// <summary>
		/// Entries the caller removed; UpdateDataSet deletes only those still carrying a non-empty
		/// m_DataRowId, and an unbound one is skipped.
		/// </summary>
		[DataMemberAttribute] public TAdminProfileEntry[]	AdminProfilesDeletedEntries;
	
		//Default Constructor
		public TAdminProfileEnum() {}

		//Constructor to create an enumeration from a complete dataset
		public TAdminProfileEnum(DataSetSecurity dataSet) : this(dataSet, true) {
		}

		//Constructor to create an enumeration from a complete dataset with specific forUpdate flag
		public TAdminProfileEnum(DataSetSecurity dataSet, bool forUpdate) { 
			int i;
			for (i = 0; i < dataSet.AdminProfiles.Rows.Count; i++) {
				// The cast assumes every row in the table is an AdminProfilesRow; Init leaves
				// m_DataRowId at Guid.Empty, so these entries start unbound.
				objectList.Add(new TAdminProfileEntry((DataSetSecurity.AdminProfilesRow)dataSet.AdminProfiles.Rows[i], forUpdate));
			} 
			// The array is sized from objectList after the loop, so an empty table yields an empty
			// array rather than null.
			AdminProfilesEntries = new TAdminProfileEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminProfilesEntries[i] = ((TAdminProfileEntry)objectList[i]);
			} 
			// Starts empty so UpdateDataSet and Delete can loop over it without a null check.
			AdminProfilesDeletedEntries = new TAdminProfileEntry[0];
		}

		//Constructor to create an enumeration from a row collection
		public TAdminProfileEnum(DataRow[] rows) 			{ 
			int i;
			for (i = 0; i < rows.Length; i++) {
				// Unlike the dataset constructor, this one passes no flag, so the single-argument
				// Init applies forUpdate as true.
				objectList.Add(new TAdminProfileEntry((DataSetSecurity.AdminProfilesRow)rows[i]));
			} 
			AdminProfilesEntries = new TAdminProfileEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminProfilesEntries[i] = ((TAdminProfileEntry)objectList[i]);
			} 
			AdminProfilesDeletedEntries = new TAdminProfileEntry[0];
		}

		//Constructor to create an enumeration from a row collection with specific forUpdate flag
		public TAdminProfileEnum(DataRow[] rows, bool forUpdate) 			{ 
			int i;
			for (i = 0; i < rows.Length; i++) {
				// Each element must be an AdminProfilesRow or the cast throws
				// InvalidCastException.
				objectList.Add(new TAdminProfileEntry((DataSetSecurity.AdminProfilesRow)rows[i], forUpdate));
			} 
			AdminProfilesEntries = new TAdminProfileEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminProfilesEntries[i] = ((TAdminProfileEntry)objectList[i]);
			} 
			AdminProfilesDeletedEntries = new TAdminProfileEntry[0];
		}
		//Methods
		//Updates a dataset with the changes made in the transport class
		public virtual void UpdateDataSet(ref DataSetSecurity ds) { 
			// Update eventual existing data Rows
			int i;
			for (i = 0; i < AdminProfilesEntries.Length; i++) {
				// Guid.Empty marks an entry with no bound row, so it becomes a new row instead of
				// an update.
				if (AdminProfilesEntries[i].m_DataRowId == Guid.Empty) {
					AdminProfilesEntries[i].AddToDataSet(ref ds);
				} else {
					// The returned row is ignored; the call is made for its side effect of copying
					// changed fields onto the bound row, and it throws SDBConcurrencyException if
					// that row was detached.
					AdminProfilesEntries[i].GetBoundDataRow();
				};
			}
			for (i = 0; i < AdminProfilesDeletedEntries.Length; i++) {
				// Entries never bound have no row to delete, so they are skipped.
				if (AdminProfilesDeletedEntries[i].m_DataRowId != Guid.Empty) {
					AdminProfilesDeletedEntries[i].Delete();
				};
			}
		}
		
		//Deletes all Data-Rows bound to this enumeration
		public virtual void Delete() {
			int i;
			for (i = 0; i < AdminProfilesEntries.Length; i++) {
				// Unlike UpdateDataSet, this does not skip entries with Guid.Empty, so every entry
				// here must already be bound.
				AdminProfilesEntries[i].Delete();
			}
			for (i = 0; i < AdminProfilesDeletedEntries.Length; i++) {
				AdminProfilesDeletedEntries[i].Delete();
			}
		}
		
		//set the auto-increment value
		public virtual void SetForeignKey() { 
			for (int i = 0; i < AdminProfilesEntries.Length; i++) {
				AdminProfilesEntries[i].SetForeignKey();
			}
		} 

		//Nested Class
		[DataContractAttribute]
		public class TAdminProfileEntry {
			//fields
			[DataMemberAttribute]  public Guid	m_DataRowId;

			[DataMemberAttribute]  public int	    m_AdminProfileID;	
			[DataMemberAttribute]  public bool	    m_AdminProfileID_Is_Null;	
			[DataMemberAttribute]  public string	m_Name;	
			[DataMemberAttribute]  public bool	    m_Name_Is_Null;	
			[DataMemberAttribute]  public bool	    m_Hidden;	
			[DataMemberAttribute]  public bool	    m_Hidden_Is_Null;	
			[DataMemberAttribute]  public short	    m_Type;	
			[DataMemberAttribute]  public bool	    m_Type_Is_Null;	
			[DataMemberAttribute]  public string	m_Description;	
			[DataMemberAttribute]  public bool	    m_Description_Is_Null;	
			[DataMemberAttribute]  public bool	    m_SystemProfile;	
			[DataMemberAttribute]  public bool	    m_SystemProfile_Is_Null;	
			[DataMemberAttribute]  public string	m_DisplayName;	
			[DataMemberAttribute]  public bool	    m_DisplayName_Is_Null;	
			[DataMemberAttribute]  public short	    m_RequiredSecurityLevel;	
			[DataMemberAttribute]  public bool	    m_RequiredSecurityLevel_Is_Null;	

			//Default Constructor
			public TAdminProfileEntry() {}

			//Constructor to clone a row using its structure in the dataset
			public TAdminProfileEntry(DataSetSecurity.AdminProfilesRow dataRow) 			{ 
				Init(dataRow, true);
			}
			
			//Constructor to clone a row using its structure in the dataset and specific forUpdate flag
			public TAdminProfileEntry(DataSetSecurity.AdminProfilesRow dataRow, bool forUpdate) 			{ 
				Init(dataRow, forUpdate);
			}
			
			//Methods
			//Copies all properties and the internal DataRowId from the datarow to this object
			public virtual void Init(DataSetSecurity.AdminProfilesRow dataRow) 			{ 
				Init(dataRow, true);
			}
			//Copies all properties and the internal DataRowId from the datarow to this object using forUpdate specific value
			public virtual void Init(DataSetSecurity.AdminProfilesRow dataRow, bool forUpdate) {
				m_DataRowId = Guid.Empty;
                // The key and the other non-nullable columns are copied straight across; their
                // _Is_Null flags are never set here and keep their default of false.
                m_AdminProfileID = dataRow.AdminProfileID;
                m_Name = dataRow.Name;
                m_Hidden = dataRow.Hidden;
                m_Type = dataRow.Type;
                // The flag is set first so a null column leaves m_Description unassigned rather
                // than reading a null value, which the typed accessor would reject.
                m_Description_Is_Null = dataRow.IsDescriptionNull();
				if (!dataRow.IsDescriptionNull()) {
				    m_Description = dataRow.Description;
				}
                
				m_SystemProfile = dataRow.SystemProfile;
				m_DisplayName_Is_Null = dataRow.IsDisplayNameNull();
				if (!dataRow.IsDisplayNameNull()) {
				    m_DisplayName = dataRow.DisplayName;
				}
                
                m_RequiredSecurityLevel = dataRow.RequiredSecurityLevel;
                
			}
			// Creates a new dataRow and sets all its columns from this object
			public virtual DataSetSecurity.AdminProfilesRow CreateDataRow(DataSetSecurity.AdminProfilesDataTable dataTable) {
				DataSetSecurity.AdminProfilesRow	row = dataTable.NewAdminProfilesRow();
                // The key column is not assigned, so the new row takes whatever default or
                // auto-increment value the table defines.
                row.Name = m_Name;
                row.Hidden = m_Hidden;
                row.Type = m_Type;
				// The _Is_Null flag wins over the string value; a null m_Description with the flag
				// false is written as is.
				if (m_Description_Is_Null) {
				    row.SetDescriptionNull();
				} else {
				    row.Description = m_Description;
				}    
                
                row.SystemProfile = m_SystemProfile;
				if (m_DisplayName_Is_Null) {
				    row.SetDisplayNameNull();
				} else {
				    row.DisplayName = m_DisplayName;
				}    
                
                row.RequiredSecurityLevel = m_RequiredSecurityLevel;
                
				return row;
			}

			// execute the changes made to this class on the datarow
			internal virtual void ExecuteChanges(ref DataSetSecurity.AdminProfilesRow dataRow) 
			{
				ExecuteChanges(ref dataRow, true);
			}
			
			// execute the changes made to this class on the datarow with specific SetNull flag
		    internal virtual void ExecuteChanges(ref DataSetSecurity.AdminProfilesRow dataRow, bool SetNull)
		    {
				// The local dataSet is never read afterward; only the row's own table is touched.
				DataSetSecurity			dataSet	= (DataSetSecurity) dataRow.Table.DataSet;
				try
				{
                    // Each column is written only when it differs, so unchanged columns do not
                    // mark the row modified. m_Name must not be null here or Equals throws.
                    if (!m_Name.Equals(dataRow.Name)) { 
                        dataRow.Name = m_Name; 
                    }

                    if (!m_Hidden.Equals(dataRow.Hidden)) { 
                        dataRow.Hidden = m_Hidden; 
                    }

                    if (!m_Type.Equals(dataRow.Type)) { 
                        dataRow.Type = m_Type; 
                    }

					if (!m_Description_Is_Null) { 
                        // A null column always receives the value; otherwise strings are compared
                        // with ordinal, case-sensitive Equals.
                        if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description)) { 
                            dataRow.Description = m_Description; 
                        }
                    } else if (!dataRow.IsDescriptionNull()) {
                        // With SetNull false, a null field on the entry leaves the row's existing
                        // value in place instead of clearing it.
                        if (SetNull) {
                            dataRow.SetDescriptionNull();
                        } 
                    } 

                    if (!m_SystemProfile.Equals(dataRow.SystemProfile)) { 
                        dataRow.SystemProfile = m_SystemProfile; 
                    }

					if (!m_DisplayName_Is_Null) { 
                        if (dataRow.IsDisplayNameNull() || !m_DisplayName.Equals(dataRow.DisplayName)) { 
                            dataRow.DisplayName = m_DisplayName; 
                        }
                    } else if (!dataRow.IsDisplayNameNull()) {
                        if (SetNull) {
                            dataRow.SetDisplayNameNull();
                        } 
                    } 

                    if (!m_RequiredSecurityLevel.Equals(dataRow.RequiredSecurityLevel)) { 
                        dataRow.RequiredSecurityLevel = m_RequiredSecurityLevel; 
                    }

				} catch (Exception e) {
				    if (dataRow != null) {
				        // On any failure every pending change on the row is rolled back, including
				        // edits made before this call, then the original exception is rethrown.
				        dataRow.RejectChanges();
				    }
				    throw;
				}
			}
			
			//get the DataRow that is bound to this object: details can be updated using binddetails == true
			public virtual DataSetSecurity.AdminProfilesRow GetBoundDataRow() 			{
				return GetBoundDataRow(true);
			}
			
			//get the DataRow that is bound to this object with specific applyChanges flag: details can not be updated using this method.
			public virtual DataSetSecurity.AdminProfilesRow GetBoundDataRow(bool applyChanges) {
				// The entry must have been registered in DataRowStore under m_DataRowId; a missing
				// key fails here before the state check.
				DataSetSecurity.AdminProfilesRow			dataRow = (DataSetSecurity.AdminProfilesRow) DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached) {
					// A detached row was removed from its table after the entry was handed out, so
					// the entry is reported stale rather than updated.
					throw new SDBConcurrencyException("TAdminProfileEntry is no longer valid.", false);
				}
				else {
					if (applyChanges) {
						// A row already marked Deleted is returned unchanged, since writing to it
						// would throw.
						if (dataRow.RowState != DataRowState.Deleted) {
							ExecuteChanges(ref dataRow);
						}
					}
					return dataRow;
				}
			}
			
			//get the dataSet containing the bound row for this object
			public virtual DataSetSecurity GetBoundDataSet() {
				try {
					// Any failure in the lookup chain, such as an unknown id or a row without a
					// table, is turned into the same concurrency exception.
					return (DataSetSecurity) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				} catch (Exception e) {
					throw new SDBConcurrencyException("TAdminProfileEntry is no longer valid.", false);
				}
			}

			//create a datarow with the values of this object
			public virtual DataSetSecurity.AdminProfilesRow GetUnboundDataRow() 			{
				// The row belongs to a throwaway dataset and is never added to its table, so it
				// stays detached.
				DataSetSecurity	dataSet	= new DataSetSecurity();
				return CreateDataRow(dataSet.AdminProfiles);
			}

			//add a new datarow with the values of this object into a dataset
			public virtual DataSetSecurity.AdminProfilesRow AddToDataSet(ref DataSetSecurity dataSet) {
				DataSetSecurity.AdminProfilesRow	row	= CreateDataRow(dataSet.AdminProfiles);
				dataSet.AdminProfiles.AddAdminProfilesRow(row);
				return row;
			}
			
            //Deletes the bound DataRow
			public virtual void Delete() {
				// Pending field changes are written before the delete, and a detached row throws
				// SDBConcurrencyException.
				DataSetSecurity.AdminProfilesRow	row	= GetBoundDataRow();
				row.Delete();
			}
			
			//set the auto-increment value
			public virtual void SetForeignKey() {
			}
		} //class TAdminProfileEntry

	} //class TAdminProfileEnum

} // namespace RenviLix.Transport.Admin
