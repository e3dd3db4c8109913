using System;
using System.Data;
using LanvaNex.Datamanager;
using System.Runtime.Serialization;


namespace RenviLix.Transport.PortBundle
{
	/// <summary>
	/// This class provides an enumerator to transport TPortBundle
	/// </summary>
	[DataContract]
	public class TPortBundleEnum : TEnum
	{
		/// <summary>
		/// The enumerated data set
		/// </summary>
		[DataMember]
		public TPortBundleEntry[] PortBundleEntries;
		
		/// <summary>
		/// The enumerated data set
		/// </summary>
		[DataMember]
		public TPortBundleEntry[] PortBundleDeletedEntries;
		
		/// <summary>
		/// default constructor
		/// </summary>
		public TPortBundleEnum() : base()
		{
		}

		/// <summary>
		/// Creates an instance of this class from a DataSet
		/// </summary>
		/// <param name="dataSet">The source DataSet</param>
		public TPortBundleEnum(DataSetPortBundle dataSet)
			: this(dataSet, true)
		{
		}
		
		/// <summary>
		/// Creates an instance of this class from a DataSet
		/// </summary>
		/// <param name="dataSet">The source DataSet</param>
		/// <param name="forUpdate">Specifies if the Enumerator will be used for updatae operations</param>
		public TPortBundleEnum(DataSetPortBundle dataSet, bool forUpdate)
		{
			// Every row in the table becomes an entry, in table order. An empty table gives an
			// empty PortBundleEntries array, not null.
			DataSetPortBundle.PortBundleDataTable dataTable = dataSet.PortBundle;

			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				objectList.Add(new TPortBundleEntry((DataSetPortBundle.PortBundleRow)dataTable.Rows[i], forUpdate));
			}
			
			PortBundleEntries = new TPortBundleEntry[objectList.Count];
			
			for (int i = 0; i < objectList.Count; i++)
			{
				PortBundleEntries[i] = (TPortBundleEntry)objectList[i];
			}

			// The deleted list always starts empty. Entries to remove are filled in by the client
			// before UpdateDataSet is called.
			PortBundleDeletedEntries = new TPortBundleEntry[0];
		}

		/// <summary>
		/// Creates an instance of this class from an array of DataRows
		/// </summary>
		/// <param name="rows">The array of DataRows</param>
		public TPortBundleEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TPortBundleEntry((DataSetPortBundle.PortBundleRow)rows[i]));
			}
			
			PortBundleEntries = new TPortBundleEntry[objectList.Count];
			
			for (int i = 0; i < objectList.Count; i++)
			{
				PortBundleEntries[i] = (TPortBundleEntry)objectList[i];
			}

			PortBundleDeletedEntries = new TPortBundleEntry[0];
		}
		
		/// <summary>
		/// Creates an instance of this class from an array of DataRows
		/// </summary>
		/// <param name="rows">The array of DataRows</param>
		/// <param name="forUpdate">Specifies if the Enumerator will be used for updatae operations</param>
		public TPortBundleEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TPortBundleEntry((DataSetPortBundle.PortBundleRow)rows[i], forUpdate));
			}
			
			PortBundleEntries = new TPortBundleEntry[objectList.Count];
			
			for (int i = 0; i < objectList.Count; i++)
			{
				PortBundleEntries[i] = (TPortBundleEntry)objectList[i];
			}

			PortBundleDeletedEntries = new TPortBundleEntry[0];
		}

		/// <summary>
		/// Update the supplied data set enumerated by the current TPortBundle instance
		/// </summary>
		/// <param name="ds">Type DataSetPortBundle</param>
		public virtual void UpdateDataSet(ref DataSetPortBundle ds)
		{		
			for (int i = 0; i < PortBundleEntries.Length; i++)
			{	
				// An empty row id marks an entry that was never bound to a stored row. Such an
				// entry is added as a new row. Any other entry is written onto its bound row
				// through GetBoundDataRow, which applies the changes.
				if (PortBundleEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PortBundleEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					PortBundleEntries[i].GetBoundDataRow();
				}
			}
			
			for (int i = 0; i < PortBundleDeletedEntries.Length; i++)
			{
				// Deleted entries with an empty id were never stored, so there is no row to remove
				// and they are skipped. Delete on such an entry would look up an empty id in
				// DataRowStore.
				if (!PortBundleDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					 PortBundleDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Delete all rows represented by the current instance
		/// </summary>
		public virtual void Delete()
		{
			// Removes the current entries and also the ones already marked as deleted. Each call
			// binds its row first, so an entry with no registered id throws.
			for (int i = 0; i < PortBundleEntries.Length; i++)
			{		
				PortBundleEntries[i].Delete();
			}

			for (int i = 0; i < PortBundleDeletedEntries.Length; i++)
			{		
				 PortBundleDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Sets the fields which were set to zero to inserted rows to contain appropriate foreign key values
		/// </summary>		
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < PortBundleEntries.Length; i++)
			{
				PortBundleEntries[i].SetForeignKey();
			}		
		}

		/// <summary>
		/// This class supports transport of TPortBundle
		/// </summary>
		[DataContract]
		public  class TPortBundleEntry
		{
			/// <summary>
			/// Id of associated DataSet as created from a DataRow
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;

			/// <summary>
			/// Type TRoutedNumberEnum
			/// </summary>			
			[DataMember]
			public TRoutedNumberEnum m_TRoutedNumberEnum;
			
			/// <summary>
			/// Type TPortEnum
			/// </summary>			
			[DataMember]
			public TPortEnum m_TPortEnum;
			
			/// <summary>
			/// Type TPortBundleLineOutNumReplEnum
			/// </summary>			
			[DataMember]
			public TPortBundleLineOutNumReplEnum m_TPortBundleLineOutNumReplEnum;
			
			/// <summary>
			/// Type TPortBundleParameterEnum
			/// </summary>			
			[DataMember]
			public TPortBundleParameterEnum m_TPortBundleParameterEnum;
			

      [DataMember]
      public int m_PortBundleID;

      
      /// <summary>
      /// Indicates if the column PortBundleID contains a null value 
      /// </summary>
			[DataMember]
      public bool m_PortBundleID_Is_Null;

    
      [DataMember]
      public int m_LocationID;

      
      /// <summary>
      /// Indicates if the column LocationID contains a null value 
      /// </summary>
			[DataMember]
      public bool m_LocationID_Is_Null;

    
      [DataMember]
      public int m_ProfileID;

      
      /// <summary>
      /// Indicates if the column ProfileID contains a null value 
      /// </summary>
			[DataMember]
      public bool m_ProfileID_Is_Null;

    
      [DataMember]
      public string m_Name;

      
      /// <summary>
      /// Indicates if the column Name contains a null value 
      /// </summary>
			[DataMember]
      public bool m_Name_Is_Null;

    
      [DataMember]
      public bool m_EnableLCR;

      
      /// <summary>
      /// Indicates if the column EnableLCR contains a null value 
      /// </summary>
			[DataMember]
      public bool m_EnableLCR_Is_Null;

    
      [DataMember]
      public string m_AccessPrefix;

      
      /// <summary>
      /// Indicates if the column AccessPrefix contains a null value 
      /// </summary>
			[DataMember]
      public bool m_AccessPrefix_Is_Null;

    
      [DataMember]
      public string m_ProviderSettingsName;

      
      /// <summary>
      /// Indicates if the column ProviderSettingsName contains a null value 
      /// </summary>
			[DataMember]
      public bool m_ProviderSettingsName_Is_Null;

    
      [DataMember]
      public bool m_CustomProviderSettingsEnabled;

      
      /// <summary>
      /// Indicates if the column CustomProviderSettingsEnabled contains a null value 
      /// </summary>
			[DataMember]
      public bool m_CustomProviderSettingsEnabled_Is_Null;

    
      [DataMember]
      public string m_ProviderID;

      
      /// <summary>
      /// Indicates if the column ProviderID contains a null value 
      /// </summary>
			[DataMember]
      public bool m_ProviderID_Is_Null;

    
      [DataMember]
      public short m_PortBundleType;

      
      /// <summary>
      /// Indicates if the column PortBundleType contains a null value 
      /// </summary>
			[DataMember]
      public bool m_PortBundleType_Is_Null;

    
      [DataMember]
      public string m_Description;

      
      /// <summary>
      /// Indicates if the column Description contains a null value 
      /// </summary>
			[DataMember]
      public bool m_Description_Is_Null;

    
      [DataMember]
      public string m_OutBoundCalledNumberConversion;

      
      /// <summary>
      /// Indicates if the column OutBoundCalledNumberConversion contains a null value 
      /// </summary>
			[DataMember]
      public bool m_OutBoundCalledNumberConversion_Is_Null;

    
      [DataMember]
      public string m_OutBoundCallingNumberConversion;

      
      /// <summary>
      /// Indicates if the column OutBoundCallingNumberConversion contains a null value 
      /// </summary>
			[DataMember]
      public bool m_OutBoundCallingNumberConversion_Is_Null;

    
      [DataMember]
      public string m_InBoundCalledNumberConversion;

      
      /// <summary>
      /// Indicates if the column InBoundCalledNumberConversion contains a null value 
      /// </summary>
			[DataMember]
      public bool m_InBoundCalledNumberConversion_Is_Null;

    
      [DataMember]
      public string m_InBoundCallingNumberConversion;

      
      /// <summary>
      /// Indicates if the column InBoundCallingNumberConversion contains a null value 
      /// </summary>
			[DataMember]
      public bool m_InBoundCallingNumberConversion_Is_Null;

    
      [DataMember]
      public bool m_EnableCallRecording;

      
      /// <summary>
      /// Indicates if the column EnableCallRecording contains a null value 
      /// </summary>
			[DataMember]
      public bool m_EnableCallRecording_Is_Null;

    
      [DataMember]
      public string m_MasterPBXPublicAccessPrefix;

      
      /// <summary>
      /// Indicates if the column MasterPBXPublicAccessPrefix contains a null value 
      /// </summary>
			[DataMember]
      public bool m_MasterPBXPublicAccessPrefix_Is_Null;
    

			/// <summary>
			/// Default constructor
			/// </summary>
			public TPortBundleEntry() : base()
			{
				
			}
		

			/// <summary>
			/// Create an instance of this class from a DataRow
			/// </summary>
			/// <param name="dataRow">The source DataRow</param>
			public TPortBundleEntry(DataSetPortBundle.PortBundleRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Create an instance of tthis class from a DataRow
			/// </summary>
			/// <param name="dataRow">The source DataRow</param>
			/// <param name="forUpdate">Specifies if this instance will be used for update</param>
			public TPortBundleEntry(DataSetPortBundle.PortBundleRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			/// <summary>
			/// Initialize this instance from the supplied DataRow
			/// </summary>
			/// <param name="dataRow">Type DataSet.PortBundleRow From which to initialize from</param>			
			public virtual void Init(DataSetPortBundle.PortBundleRow dataRow)
			{
				Init(dataRow, true); 
			}

			/// <summary>
			/// Initialize this instance from the supplied DataRow
			/// </summary>
			/// <param name="dataRow">Type DataSet.PortBundleRow From which to initialize from</param>
			/// <param name="forUpdate">Specifies if this instance will be used for update</param>			
			public virtual void Init(DataSetPortBundle.PortBundleRow dataRow, bool forUpdate)
			{
				// With forUpdate the row is registered in DataRowStore, and the returned id is
				// what later binds this entry back to the same row for updates and deletes.
				// Without it the id stays empty, so UpdateDataSet treats the entry as new and adds
				// it as a fresh row.
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = Guid.Empty;
				}

						
				// Standard Data Fields
				

				m_PortBundleID = dataRow.PortBundleID;
                
                m_LocationID = dataRow.LocationID;
                
                m_ProfileID = dataRow.ProfileID;
                
                m_Name = dataRow.Name;
                
                m_EnableLCR = dataRow.EnableLCR;
                
        m_AccessPrefix_Is_Null = dataRow.IsAccessPrefixNull();
        if (!dataRow.IsAccessPrefixNull())
        {
          m_AccessPrefix =  dataRow.AccessPrefix;
        }
        m_ProviderSettingsName = dataRow.ProviderSettingsName;
                
                m_CustomProviderSettingsEnabled = dataRow.CustomProviderSettingsEnabled;
                
                m_ProviderID = dataRow.ProviderID;
                
                m_PortBundleType = dataRow.PortBundleType;
                
                m_Description_Is_Null = dataRow.IsDescriptionNull();
                if (!dataRow.IsDescriptionNull())
                {
                  m_Description =  dataRow.Description;
                }
                m_OutBoundCalledNumberConversion_Is_Null = dataRow.IsOutBoundCalledNumberConversionNull();
                if (!dataRow.IsOutBoundCalledNumberConversionNull())
                {
                  m_OutBoundCalledNumberConversion =  dataRow.OutBoundCalledNumberConversion;
                }
                m_OutBoundCallingNumberConversion_Is_Null = dataRow.IsOutBoundCallingNumberConversionNull();
                if (!dataRow.IsOutBoundCallingNumberConversionNull())
                {
                  m_OutBoundCallingNumberConversion =  dataRow.OutBoundCallingNumberConversion;
                }
                m_InBoundCalledNumberConversion_Is_Null = dataRow.IsInBoundCalledNumberConversionNull();
                if (!dataRow.IsInBoundCalledNumberConversionNull())
                {
                  m_InBoundCalledNumberConversion =  dataRow.InBoundCalledNumberConversion;
                }
                m_InBoundCallingNumberConversion_Is_Null = dataRow.IsInBoundCallingNumberConversionNull();
                if (!dataRow.IsInBoundCallingNumberConversionNull())
                {
                  m_InBoundCallingNumberConversion =  dataRow.InBoundCallingNumberConversion;
                }
                m_EnableCallRecording = dataRow.EnableCallRecording;
                
                m_MasterPBXPublicAccessPrefix_Is_Null = dataRow.IsMasterPBXPublicAccessPrefixNull();
                if (!dataRow.IsMasterPBXPublicAccessPrefixNull())
                {
                  m_MasterPBXPublicAccessPrefix =  dataRow.MasterPBXPublicAccessPrefix;
                }

			// Bound Data Fields							
			
			DataRow[] dataRowsRoutedNumbers = dataRow.GetRoutedNumbersRows();
			m_TRoutedNumberEnum = new TRoutedNumberEnum(dataRowsRoutedNumbers, forUpdate);
			DataRow[] dataRowsPort = dataRow.GetPortRows();
			m_TPortEnum = new TPortEnum(dataRowsPort, forUpdate);
			DataRow[] dataRowsPortBundleLineOutNumRepl = dataRow.GetPortBundleLineOutNumReplsRows();
			m_TPortBundleLineOutNumReplEnum = new TPortBundleLineOutNumReplEnum(dataRowsPortBundleLineOutNumRepl, forUpdate);
			DataRow[] dataRowsPortBundleParameter = dataRow.GetPortBundleParametersRows();
			m_TPortBundleParameterEnum = new TPortBundleParameterEnum(dataRowsPortBundleParameter, forUpdate);
  
			}
			
			/// <summary>
			/// Create a DataRow from the current state of this instance
			/// </summary>
			/// <param name="dataTable">The target DataTable</param>
			/// <returns>The created DataRow</returns>
			public virtual DataSetPortBundle.PortBundleRow CreateDataRow(DataSetPortBundle.PortBundleDataTable dataTable)
			{
				DataSetPortBundle.PortBundleRow dataRow = dataTable.NewPortBundleRow();

				
				// PortBundleID is left out on purpose. The table assigns the key when AddToDataSet
				// adds the row, and that key is then copied back into m_PortBundleID.
				dataRow.LocationID = m_LocationID;
				
				dataRow.ProfileID = m_ProfileID;
				
				dataRow.Name = m_Name;
				
				dataRow.EnableLCR = m_EnableLCR;
				
        if (m_AccessPrefix_Is_Null)
        {
          dataRow.SetAccessPrefixNull();
        }
        else
        {
          dataRow.AccessPrefix = m_AccessPrefix;
        }
				dataRow.ProviderSettingsName = m_ProviderSettingsName;
				
				dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;
				
				dataRow.ProviderID = m_ProviderID;
				
				dataRow.PortBundleType = m_PortBundleType;
				
        if (m_Description_Is_Null)
        {
          dataRow.SetDescriptionNull();
        }
        else
        {
          dataRow.Description = m_Description;
        }
        if (m_OutBoundCalledNumberConversion_Is_Null)
        {
          dataRow.SetOutBoundCalledNumberConversionNull();
        }
        else
        {
          dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;
        }
        if (m_OutBoundCallingNumberConversion_Is_Null)
        {
          dataRow.SetOutBoundCallingNumberConversionNull();
        }
        else
        {
          dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;
        }
        if (m_InBoundCalledNumberConversion_Is_Null)
        {
          dataRow.SetInBoundCalledNumberConversionNull();
        }
        else
        {
          dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;
        }
        if (m_InBoundCallingNumberConversion_Is_Null)
        {
          dataRow.SetInBoundCallingNumberConversionNull();
        }
        else
        {
          dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;
        }
				dataRow.EnableCallRecording = m_EnableCallRecording;
				
        if (m_MasterPBXPublicAccessPrefix_Is_Null)
        {
          dataRow.SetMasterPBXPublicAccessPrefixNull();
        }
        else
        {
          dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;
        }
				return dataRow;
			}

			/// <summary>
			/// Execute changes for the current instance, given the supplied DataRow
			/// </summary>
			/// <param name="dataRow">Type DataSetPortBundle.PortBundleRow</param>
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Execute changes for the current instance, given the supplied DataRow
			/// </summary>
			/// <param name="dataRow">Type DataSetPortBundle.PortBundleRow</param>
			/// <param name="SetNull">Specifies whether fields that are Null in the source 
			/// should be set to DBNull.Value.  This is generally set to false for foreign key 
			/// fields requiring a call to SetForeignKey() during update</param>
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleRow dataRow, bool SetNull)
			{
        DataSetPortBundle dataSet = (DataSetPortBundle)dataRow.Table.DataSet;
				try 
				{
					
					// Each column is assigned only when it differs from the row, so unchanged
					// columns do not get a new proposed value.
					if (!m_LocationID.Equals(dataRow.LocationID))
					{
						dataRow.LocationID = m_LocationID;
					}
					
					if (!m_ProfileID.Equals(dataRow.ProfileID))
					{
						dataRow.ProfileID = m_ProfileID;
					}
					
					// A null m_Name, m_ProviderSettingsName or m_ProviderID throws
					// NullReferenceException on Equals. The catch below then rejects the row's
					// changes and rethrows.
					if (!m_Name.Equals(dataRow.Name))
					{
						dataRow.Name = m_Name;
					}
					
					if (!m_EnableLCR.Equals(dataRow.EnableLCR))
					{
						dataRow.EnableLCR = m_EnableLCR;
					}
					
					// An entry value that is not null is written when the row is null or holds a
					// different value. A null entry value clears the column only when SetNull is
					// true, so with SetNull false an existing row value is kept.
					if (!m_AccessPrefix_Is_Null) 
					{
						if (dataRow.IsAccessPrefixNull() || !m_AccessPrefix.Equals(dataRow.AccessPrefix))
					  {
							dataRow.AccessPrefix = m_AccessPrefix;
					  }
          }
          else if (!dataRow.IsAccessPrefixNull()) 
          {
						if (SetNull)
						{
							dataRow.SetAccessPrefixNull();
						}
				  }
					if (!m_ProviderSettingsName.Equals(dataRow.ProviderSettingsName))
					{
						dataRow.ProviderSettingsName = m_ProviderSettingsName;
					}
					
					if (!m_CustomProviderSettingsEnabled.Equals(dataRow.CustomProviderSettingsEnabled))
					{
						dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;
					}
					
					if (!m_ProviderID.Equals(dataRow.ProviderID))
					{
						dataRow.ProviderID = m_ProviderID;
					}
					
					if (!m_PortBundleType.Equals(dataRow.PortBundleType))
					{
						dataRow.PortBundleType = m_PortBundleType;
					}
					
					if (!m_Description_Is_Null) 
					{
						if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
					  {
							dataRow.Description = m_Description;
					  }
          }
          else if (!dataRow.IsDescriptionNull()) 
          {
						if (SetNull)
						{
							dataRow.SetDescriptionNull();
						}
				  }
          if (!m_OutBoundCalledNumberConversion_Is_Null) 
					{
						if (dataRow.IsOutBoundCalledNumberConversionNull() || !m_OutBoundCalledNumberConversion.Equals(dataRow.OutBoundCalledNumberConversion))
					  {
							dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;
					  }
          }
          else if (!dataRow.IsOutBoundCalledNumberConversionNull()) 
          {
						if (SetNull)
						{
							dataRow.SetOutBoundCalledNumberConversionNull();
						}
				  }
          if (!m_OutBoundCallingNumberConversion_Is_Null) 
					{
						if (dataRow.IsOutBoundCallingNumberConversionNull() || !m_OutBoundCallingNumberConversion.Equals(dataRow.OutBoundCallingNumberConversion))
					  {
							dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;
					  }
          }
          else if (!dataRow.IsOutBoundCallingNumberConversionNull()) 
          {
						if (SetNull)
						{
							dataRow.SetOutBoundCallingNumberConversionNull();
						}
				  }
          if (!m_InBoundCalledNumberConversion_Is_Null) 
					{
						if (dataRow.IsInBoundCalledNumberConversionNull() || !m_InBoundCalledNumberConversion.Equals(dataRow.InBoundCalledNumberConversion))
					  {
							dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;
					  }
          }
          else if (!dataRow.IsInBoundCalledNumberConversionNull()) 
          {
						if (SetNull)
						{
							dataRow.SetInBoundCalledNumberConversionNull();
						}
				  }
          if (!m_InBoundCallingNumberConversion_Is_Null) 
					{
						if (dataRow.IsInBoundCallingNumberConversionNull() || !m_InBoundCallingNumberConversion.Equals(dataRow.InBoundCallingNumberConversion))
					  {
							dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;
					  }
          }
          else if (!dataRow.IsInBoundCallingNumberConversionNull()) 
          {
						if (SetNull)
						{
							dataRow.SetInBoundCallingNumberConversionNull();
						}
				  }
					if (!m_EnableCallRecording.Equals(dataRow.EnableCallRecording))
					{
						dataRow.EnableCallRecording = m_EnableCallRecording;
					}
					
					if (!m_MasterPBXPublicAccessPrefix_Is_Null) 
					{
						if (dataRow.IsMasterPBXPublicAccessPrefixNull() || !m_MasterPBXPublicAccessPrefix.Equals(dataRow.MasterPBXPublicAccessPrefix))
					  {
							dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;
					  }
          }
          else if (!dataRow.IsMasterPBXPublicAccessPrefixNull()) 
          {
						if (SetNull)
						{
							dataRow.SetMasterPBXPublicAccessPrefixNull();
						}
				  }

					// take care of referenced items

					if (m_TRoutedNumberEnum != null) 
					{
						m_TRoutedNumberEnum.UpdateDataSet(ref dataSet);
					}
					if (m_TPortEnum != null) 
					{
						m_TPortEnum.UpdateDataSet(ref dataSet);
					}
					if (m_TPortBundleLineOutNumReplEnum != null) 
					{
						m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref dataSet);
					}
					if (m_TPortBundleParameterEnum != null) 
					{
						m_TPortBundleParameterEnum.UpdateDataSet(ref dataSet);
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
			/// Execute changes for the Update DataSet and set TPortBundleEntry.DataRow (bound now) by DataRow ID
			/// </summary>
			public virtual DataSetPortBundle.PortBundleRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Execute changes for the Update DataSet and set TPortBundleEntry.DataRow (bound now) by DataRow ID
			/// </summary>
			/// <param name="applyChanges">Apply the changes to the returned DataRow, this can be set to false 
			/// when you simply want to get a handle to the DataRow</param>
			public virtual DataSetPortBundle.PortBundleRow GetBoundDataRow(bool applyChanges)
			{          
				// This throws if m_DataRowId was never registered, for example on an entry built
				// with forUpdate false.
				DataSetPortBundle.PortBundleRow dataRow = (DataSetPortBundle.PortBundleRow)DataRowStore.Instance[m_DataRowId].dataRow;

				// A detached row has left its table, so this entry can no longer be bound. The
				// caller gets a concurrency error instead of editing a row that will not be saved.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleEntry is no longer valid.", false);
				}

				// Changes are not applied to a row that is already deleted, because writing to a
				// deleted DataRow throws.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}
			
			/// <summary>
			/// Return the dataset which this DataRow is associated with.
			/// </summary>
			public virtual DataSetPortBundle GetBoundDataSet()
			{
				// Any failure in the lookup, such as an unknown id or a row without a table, is
				// reported as a concurrency error.
				try 
				{
					return (DataSetPortBundle)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;    
				}
				catch (Exception)
				{
      
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Create an unbound DataRow
			/// </summary>
			/// <returns>An unbound DataRow</returns>
			public virtual DataSetPortBundle.PortBundleRow GetUnboundDataRow()
			{
				// The row comes from a new, empty DataSet and is never added to its table, so it
				// stays detached and no bound set sees it.
				DataSetPortBundle dataSet = new DataSetPortBundle();				
				return CreateDataRow(dataSet.PortBundle);
			}

			/// <summary>
			/// Add a DataRow to the supplied DataSet
			/// </summary>
			/// <param name="dataSet">Type DataSetPortBundle</param>
			/// <returns>The created and added DataRow</returns>
			public virtual DataSetPortBundle.PortBundleRow AddToDataSet(ref DataSetPortBundle dataSet)
			{
				// Builds a new row from this entry and adds it to the set along with its child
				// collections. The parent row has to be in the table before any child is added,
				// because the children take its PortBundleID as their foreign key.
				DataSetPortBundle.PortBundleRow dataRow = CreateDataRow(dataSet.PortBundle);
        dataSet.PortBundle.AddPortBundleRow(dataRow);
        // Once AddPortBundleRow has run, the row carries the key the table gave it. The children
        // take that key through SetForeignKey before they are written, so that they point at the
        // new group and not at the zero or old value the client sent.
        m_PortBundleID = dataRow.PortBundleID;
				if (m_TRoutedNumberEnum != null) 
				{
					m_TRoutedNumberEnum.SetForeignKey(dataRow.PortBundleID);
					m_TRoutedNumberEnum.UpdateDataSet(ref dataSet);
				}
				m_PortBundleID = dataRow.PortBundleID;
				if (m_TPortEnum != null) 
				{
					m_TPortEnum.SetForeignKey(dataRow.PortBundleID);
					m_TPortEnum.UpdateDataSet(ref dataSet);
				}
				m_PortBundleID = dataRow.PortBundleID;
				if (m_TPortBundleLineOutNumReplEnum != null) 
				{
					m_TPortBundleLineOutNumReplEnum.SetForeignKey(dataRow.PortBundleID);
					m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref dataSet);
				}
				m_PortBundleID = dataRow.PortBundleID;
				if (m_TPortBundleParameterEnum != null) 
				{
					m_TPortBundleParameterEnum.SetForeignKey(dataRow.PortBundleID);
					m_TPortBundleParameterEnum.UpdateDataSet(ref dataSet);
				}
				return dataRow;
			}

			/// <summary>
			/// Delete all rows for the current instance
			/// </summary>
			public virtual void Delete()
			{
				// Pending changes are not applied, so children the client added or removed are
				// not written first; GetBoundDataRow throws if the row is detached. The children
				// are deleted before the parent row itself.
				DataSetPortBundle.PortBundleRow dataRow = GetBoundDataRow(false);

				if (m_TRoutedNumberEnum != null) 
				{
					m_TRoutedNumberEnum.Delete();
				}
				if (m_TPortEnum != null) 
				{
					m_TPortEnum.Delete();
				}
				if (m_TPortBundleLineOutNumReplEnum != null) 
				{
					m_TPortBundleLineOutNumReplEnum.Delete();
				}
				if (m_TPortBundleParameterEnum != null) 
				{
					m_TPortBundleParameterEnum.Delete();
				}

				dataRow.Delete();
			}

			/// <summary>
			/// Sets the fields which were set to zero to inserted rows to contain appropriate foreign key values
			/// </summary>			
			public virtual void SetForeignKey()
			{
				
			}
		}
	}
}
