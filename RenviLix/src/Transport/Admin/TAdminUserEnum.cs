using System;
using System.Data;
using System.ServiceModel;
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
	/// class TAdminUserEnum
	/// CDS4.1: Transport Class Generator
	/// add 'using RenviLix;' to your list of using's when you use this new TAdminUserEnum class.
	/// </summary>
	[DataContractAttribute]
	public class TAdminUserEnum : TEnum {
		/// <summary>
		/// An entry with Guid.Empty in m_DataRowId is inserted as a new row by UpdateDataSet; any
		/// other entry updates its bound row.
		/// </summary>
		[DataMemberAttribute] public TAdminUserEntry[]	AdminUsersEntries;
		/// <summary>
		/// Only entries still bound to a row are deleted; unbound ones are ignored.
		/// </summary>
		[DataMemberAttribute] public TAdminUserEntry[]	AdminUsersDeletedEntries;
	
		//Default Constructor
		public TAdminUserEnum() {}

		//Constructor to create an enumeration from a complete dataset
		public TAdminUserEnum(DataSetSecurity dataSet) : this(dataSet, true) {
		}

		//Constructor to create an enumeration from a complete dataset with specific forUpdate flag
		public TAdminUserEnum(DataSetSecurity dataSet, bool forUpdate) { 
			int i;
			for (i = 0; i < dataSet.AdminUsers.Rows.Count; i++) {
				// Entries start with m_DataRowId as Guid.Empty, so they are not bound to the rows
				// they were copied from.
				objectList.Add(new TAdminUserEntry((DataSetSecurity.AdminUsersRow)dataSet.AdminUsers.Rows[i], forUpdate));
			} 
			AdminUsersEntries = new TAdminUserEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminUsersEntries[i] = ((TAdminUserEntry)objectList[i]);
			} 
			// Kept non-null so the update and delete loops can run without checks.
			AdminUsersDeletedEntries = new TAdminUserEntry[0];
		}

		//Constructor to create an enumeration from a row collection
		public TAdminUserEnum(DataRow[] rows) 			{ 
			int i;
			for (i = 0; i < rows.Length; i++) {
				// The single-argument Init treats forUpdate as true; each row must be an
				// AdminUsersRow.
				objectList.Add(new TAdminUserEntry((DataSetSecurity.AdminUsersRow)rows[i]));
			} 
			AdminUsersEntries = new TAdminUserEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminUsersEntries[i] = ((TAdminUserEntry)objectList[i]);
			} 
			AdminUsersDeletedEntries = new TAdminUserEntry[0];
		}

		//Constructor to create an enumeration from a row collection with specific forUpdate flag
		public TAdminUserEnum(DataRow[] rows, bool forUpdate) 			{ 
			int i;
			for (i = 0; i < rows.Length; i++) {
				objectList.Add(new TAdminUserEntry((DataSetSecurity.AdminUsersRow)rows[i], forUpdate));
			} 
			AdminUsersEntries = new TAdminUserEntry[objectList.Count];
			for (i= 0; i < objectList.Count; i++) {
				AdminUsersEntries[i] = ((TAdminUserEntry)objectList[i]);
			} 
			AdminUsersDeletedEntries = new TAdminUserEntry[0];
		}
		//Methods
		//Updates a dataset with the changes made in the transport class
		public virtual void UpdateDataSet(ref DataSetSecurity ds) { 
			// Update eventual existing data Rows
			int i;
			for (i = 0; i < AdminUsersEntries.Length; i++) {
				// Unbound entries become new rows; AdminProfileID is copied as is, so it must
				// match whatever the table requires.
				if (AdminUsersEntries[i].m_DataRowId == Guid.Empty) {
					AdminUsersEntries[i].AddToDataSet(ref ds);
				} else {
					// Called only to apply changed fields to the bound row; a detached row throws
					// SDBConcurrencyException.
					AdminUsersEntries[i].GetBoundDataRow();
				};
			}
			for (i = 0; i < AdminUsersDeletedEntries.Length; i++) {
				if (AdminUsersDeletedEntries[i].m_DataRowId != Guid.Empty) {
					AdminUsersDeletedEntries[i].Delete();
				};
			}
		}
		
		//Deletes all Data-Rows bound to this enumeration
		public virtual void Delete() {
			int i;
			for (i = 0; i < AdminUsersEntries.Length; i++) {
				// Every entry is looked up by its id, so an unbound one fails here instead of
				// being skipped.
				AdminUsersEntries[i].Delete();
			}
			for (i = 0; i < AdminUsersDeletedEntries.Length; i++) {
				AdminUsersDeletedEntries[i].Delete();
			}
		}
		
		//set the auto-increment value
		public virtual void SetForeignKey() { 
			for (int i = 0; i < AdminUsersEntries.Length; i++) {
				AdminUsersEntries[i].SetForeignKey();
			}
		} 

		//Nested Class
		[DataContractAttribute]
		public class TAdminUserEntry {
			//fields
			[DataMemberAttribute]  public Guid	m_DataRowId;

			[DataMemberAttribute]  public int	    m_AdminUserID;	
			[DataMemberAttribute]  public bool	    m_AdminUserID_Is_Null;	
			[DataMemberAttribute]  public string	m_WindowsIdentitiy;	
			[DataMemberAttribute]  public bool	    m_WindowsIdentitiy_Is_Null;	
			[DataMemberAttribute]  public string	m_SID;	
			[DataMemberAttribute]  public bool	    m_SID_Is_Null;	
			[DataMemberAttribute]  public int	    m_AdminProfileID;	
			[DataMemberAttribute]  public bool	    m_AdminProfileID_Is_Null;	

			//Default Constructor
			public TAdminUserEntry() {}

			//Constructor to clone a row using its structure in the dataset
			public TAdminUserEntry(DataSetSecurity.AdminUsersRow dataRow) 			{ 
				Init(dataRow, true);
			}
			
			//Constructor to clone a row using its structure in the dataset and specific forUpdate flag
			public TAdminUserEntry(DataSetSecurity.AdminUsersRow dataRow, bool forUpdate) 			{ 
				Init(dataRow, forUpdate);
			}
			
			//Methods
			//Copies all properties and the internal DataRowId from the datarow to this object
			public virtual void Init(DataSetSecurity.AdminUsersRow dataRow) 			{ 
				Init(dataRow, true);
			}
			//Copies all properties and the internal DataRowId from the datarow to this object using forUpdate specific value
			public virtual void Init(DataSetSecurity.AdminUsersRow dataRow, bool forUpdate) {
				m_DataRowId = Guid.Empty;
                // Non-nullable columns are copied directly and their _Is_Null flags stay false.
                m_AdminUserID = dataRow.AdminUserID;
				// The null flag is read first so a null column is never read through the typed
				// accessor, which would throw.
				m_WindowsIdentitiy_Is_Null = dataRow.IsWindowsIdentitiyNull();
				if (!dataRow.IsWindowsIdentitiyNull()) {
				    m_WindowsIdentitiy = dataRow.WindowsIdentitiy;
				}
                
				m_SID_Is_Null = dataRow.IsSIDNull();
				if (!dataRow.IsSIDNull()) {
				    m_SID = dataRow.SID;
				}
                
                m_AdminProfileID = dataRow.AdminProfileID;
                
			}
			// Creates a new dataRow and sets all its columns from this object
			public virtual DataSetSecurity.AdminUsersRow CreateDataRow(DataSetSecurity.AdminUsersDataTable dataTable) {
				DataSetSecurity.AdminUsersRow	row = dataTable.NewAdminUsersRow();
				// The flag decides between a null column and the stored string. The key is not set
				// and falls to the table's default or auto-increment.
				if (m_WindowsIdentitiy_Is_Null) {
				    row.SetWindowsIdentitiyNull();
				} else {
				    row.WindowsIdentitiy = m_WindowsIdentitiy;
				}    
                
				if (m_SID_Is_Null) {
				    row.SetSIDNull();
				} else {
				    row.SID = m_SID;
				}    
                
                row.AdminProfileID = m_AdminProfileID;
                
				return row;
			}

			// execute the changes made to this class on the datarow
			internal virtual void ExecuteChanges(ref DataSetSecurity.AdminUsersRow dataRow) 
			{
				ExecuteChanges(ref dataRow, true);
			}
			
			// execute the changes made to this class on the datarow with specific SetNull flag
		    internal virtual void ExecuteChanges(ref DataSetSecurity.AdminUsersRow dataRow, bool SetNull)
		    {
				DataSetSecurity			dataSet	= (DataSetSecurity) dataRow.Table.DataSet;
				try
				{
					if (!m_WindowsIdentitiy_Is_Null) { 
                        // Assigned when the row is null or the value differs by case-sensitive
                        // comparison, so unchanged columns stay unmodified.
                        if (dataRow.IsWindowsIdentitiyNull() || !m_WindowsIdentitiy.Equals(dataRow.WindowsIdentitiy)) { 
                            dataRow.WindowsIdentitiy = m_WindowsIdentitiy; 
                        }
                    } else if (!dataRow.IsWindowsIdentitiyNull()) {
                        // When SetNull is false, a null on the entry never clears an existing
                        // value.
                        if (SetNull) {
                            dataRow.SetWindowsIdentitiyNull();
                        } 
                    } 

					if (!m_SID_Is_Null) { 
                        if (dataRow.IsSIDNull() || !m_SID.Equals(dataRow.SID)) { 
                            dataRow.SID = m_SID; 
                        }
                    } else if (!dataRow.IsSIDNull()) {
                        if (SetNull) {
                            dataRow.SetSIDNull();
                        } 
                    } 

                    // AdminProfileID is an int compared by value, so equal ids leave the row
                    // untouched.
                    if (!m_AdminProfileID.Equals(dataRow.AdminProfileID)) { 
                        dataRow.AdminProfileID = m_AdminProfileID; 
                    }

				} catch (Exception e) {
				    if (dataRow != null) {
				        // Rolls back all pending edits on the row, not just this call's, before
				        // rethrowing.
				        dataRow.RejectChanges();
				    }
				    throw;
				}
			}
			
			//get the DataRow that is bound to this object: details can be updated using binddetails == true
			public virtual DataSetSecurity.AdminUsersRow GetBoundDataRow() 			{
				return GetBoundDataRow(true);
			}
			
			//get the DataRow that is bound to this object with specific applyChanges flag: details can not be updated using this method.
			public virtual DataSetSecurity.AdminUsersRow GetBoundDataRow(bool applyChanges) {
				DataSetSecurity.AdminUsersRow			dataRow = (DataSetSecurity.AdminUsersRow) DataRowStore.Instance[m_DataRowId].dataRow;
				// A detached row means the bound row left its table, so the entry is reported as
				// stale.
				if (dataRow.RowState == DataRowState.Detached) {
					throw new SDBConcurrencyException("TAdminUserEntry is no longer valid.", false);
				}
				else {
					if (applyChanges) {
						// A deleted row is returned as is; applying changes to it would throw.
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
					// Any lookup failure is reported as a stale entry.
					return (DataSetSecurity) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				} catch (Exception e) {
					throw new SDBConcurrencyException("TAdminUserEntry is no longer valid.", false);
				}
			}

			//create a datarow with the values of this object
			public virtual DataSetSecurity.AdminUsersRow GetUnboundDataRow() 			{
				// The row is created but never added, so it stays detached from the new dataset.
				DataSetSecurity	dataSet	= new DataSetSecurity();
				return CreateDataRow(dataSet.AdminUsers);
			}

			//add a new datarow with the values of this object into a dataset
			public virtual DataSetSecurity.AdminUsersRow AddToDataSet(ref DataSetSecurity dataSet) {
				DataSetSecurity.AdminUsersRow	row	= CreateDataRow(dataSet.AdminUsers);
				dataSet.AdminUsers.AddAdminUsersRow(row);
				return row;
			}
			
            //Deletes the bound DataRow
			public virtual void Delete() {
				// Applies pending changes before deleting; the entry must be bound.
				DataSetSecurity.AdminUsersRow	row	= GetBoundDataRow();
				row.Delete();
			}
			
			//set the auto-increment value
			public virtual void SetForeignKey() {
			}
		} //class TAdminUserEntry

	} //class TAdminUserEnum

} // namespace RenviLix.Transport.Admin
