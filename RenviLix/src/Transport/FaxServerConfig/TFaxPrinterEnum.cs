using System;
using System.Data;

using System.Runtime.Serialization;


// Custom Methods:
using  LanvaNex.Datamanager;

using SWConfigDataSharedLib.Exceptions;



namespace RenviLix.Transport.FaxServerConfig 
{
 #region TFaxPrinterEnum

 
/// <summary>
/// TFaxPrinterEnum.
/// 
/// </summary>
 /// <remarks>
/// This class is decorated using the System.Attributes class. Each item that is set to DataMember is
/// serializable.
 /// 
 /// Generated: 1/8/2016 10:50:01 AM
 /// </remarks>
 [DataContract()]
public class TFaxPrinterEnum : TEnum 
{

	
       /// <summary>
       /// FaxPrintersEntries: Array of serializable elements.
       /// </summary>
     [DataMember()]
     public TFaxPrinterEnum.TFaxPrinterEntry[] FaxPrintersEntries;
	
       /// <summary>
       /// FaxPrintersDeletedEntries: Array of serializable elements.
       /// </summary>
     [DataMember()]
     public TFaxPrinterEnum.TFaxPrinterEntry[] FaxPrintersDeletedEntries;
	
	
       /// <summary>
       /// Default empty constructor.
       /// </summary>
       /// <returns><see cref="TFaxPrinterEnum" />TFaxPrinterEnum</returns>
       public TFaxPrinterEnum()
       {
       }	
	
	
      /// <summary>
      /// Constructs TFaxPrinterEnum from a DataSet.
	  /// 
      /// </summary>
	  /// <param name="dataSet">
	  /// DataSet to pull initial data from.
	  /// </param>
      /// <returns><see cref="TFaxPrinterEnum" />TFaxPrinterEnum</returns>
       public TFaxPrinterEnum(DataSetFaxServer dataSet)
			: this(dataSet, true)
      {
      }
      /// <summary>
      /// Constructs TFaxPrinterEnum from a DataSet.
      /// </summary>
      /// <param name="dataSet">
	  /// DataSet to pull from.
      /// </param>
      /// <param name="forUpdate">
	  /// True if this DTO will be used for update, false if not.
      /// </param>
      /// <returns>TFaxPrinterEnum</returns>
      /// <exception cref="SDBDataMartException">
      /// Error condition.
      /// </exception>
       public TFaxPrinterEnum(DataSetFaxServer dataSet,
                                      bool forUpdate)
       {
		   int row;

           for ( row = 0; row < dataSet.FaxPrinters.Rows.Count; row++ )
           {
               // This constructor is reached with forUpdate true by the single-argument overload,
               // which registers every row in DataRowStore.
               objectList.Add(new TFaxPrinterEntry((DataSetFaxServer.FaxPrintersRow)dataSet.FaxPrinters.Rows[row],
													forUpdate));
           }
           // The list gathered above is copied into the array that is serialized. With no rows,
           // the array is empty rather than null.
           FaxPrintersEntries = new TFaxPrinterEntry[objectList.Count];
           for ( row = 0; row < objectList.Count; row++ )
               FaxPrintersEntries[row] = (TFaxPrinterEntry)objectList[row];

           // An empty deleted list is set so UpdateDataSet and Delete can walk it without a null
           // check.
           FaxPrintersDeletedEntries = new TFaxPrinterEntry[0];

       }
      
      /// <summary>
      /// Constructs TFaxPrinterEnum from a DataSet.
      /// </summary>
      /// <param name="rows">
	  /// A collection of DataRows to pull from.
      /// </param>
      /// <returns>
	  /// A TFaxPrinterEnum object containing the data found in rows.
      /// </returns>
      public TFaxPrinterEnum(DataRow[] rows)
      {
           int row;

           for ( row = 0; row < rows.Length; row++ )
           {
               // The single-argument entry constructor calls Init with forUpdate true, so each row
               // is registered for update.
               objectList.Add( new TFaxPrinterEntry((DataSetFaxServer.FaxPrintersRow)rows[row]) );
           }

           FaxPrintersEntries = new TFaxPrinterEntry[objectList.Count];
           for ( row = 0; row < objectList.Count; row++ )
               FaxPrintersEntries[row] = (TFaxPrinterEntry)objectList[row];

           // An empty deleted list is set so UpdateDataSet and Delete can walk it without a null
           // check.
           FaxPrintersDeletedEntries = new TFaxPrinterEntry[0];
      }
      /// <summary>
      /// Constructs TFaxPrinterEnum from a DataSet.
      /// </summary>
      /// <param name="rows">
	  /// A collection of DataRows to pull from.
      /// </param>
      /// <param name="forUpdate">
	  /// True if data is to be updated by this object.
      /// </param>
      /// <returns>
	  /// A TFaxPrinterEnum object containing the data found in rows.
      /// </returns>
      public TFaxPrinterEnum(DataRow[] rows, bool forUpdate)
      {
           int row;

           for ( row = 0; row < rows.Length; row++ )
           {
               objectList.Add( new TFaxPrinterEntry((DataSetFaxServer.FaxPrintersRow)rows[row],
										    forUpdate) );
           }

           FaxPrintersEntries = new TFaxPrinterEntry[objectList.Count];
           for ( row = 0; row < objectList.Count; row++ )
               FaxPrintersEntries[row] = (TFaxPrinterEntry)objectList[row];

           // An empty deleted list is set so UpdateDataSet and Delete can walk it without a null
           // check.
           FaxPrintersDeletedEntries = new TFaxPrinterEntry[0];
      }


     /// <summary>
     /// Updates data in a DataSet using the current TFaxPrinterEnum object.
     /// </summary>
     /// <param name="ds">
	 /// The DataSet to update.
     /// </param>
     public virtual void UpdateDataSet(ref DataSetFaxServer ds)
     {
         	int row;

				// Both arrays must be non-null here. The constructors that read rows always set
				// them, but the parameterless constructor used by deserialization leaves them to
				// the sender.
				for ( row = 0; row < this.FaxPrintersEntries.Length; row++ )
				{
					// An empty m_DataRowId marks an entry with no stored row behind it, either
					// built with forUpdate false or created by the client. Such an entry is added
					// as a new row. Any other entry is looked up again, and its values are written
					// into the stored row through GetBoundDataRow(true).
					if ( this.FaxPrintersEntries[row].m_DataRowId.Equals(Guid.Empty) )
					{
						this.FaxPrintersEntries[row].AddToDataSet(ref ds);
					}
					else
					{
						this.FaxPrintersEntries[row].GetBoundDataRow();
					}
				}
				for ( row = 0; row < this.FaxPrintersDeletedEntries.Length; row++ )
				{
					// A deleted entry with an empty m_DataRowId was never registered in
					// DataRowStore, so there is no stored row to remove. It is skipped.
					if ( !this.FaxPrintersDeletedEntries[row].m_DataRowId.Equals(Guid.Empty) )
					{
						this.FaxPrintersDeletedEntries[row].Delete();
					}
				}
     }
     /// <summary>
     /// Deletes all records containde in this object.
     /// </summary>
     public virtual void Delete()
     {
         	int row;

				// Every entry in both arrays is deleted through its bound row. Each of them must
				// therefore have been built with forUpdate true.
				for ( row = 0; row < this.FaxPrintersEntries.Length; row++ )
				{
					this.FaxPrintersEntries[row].Delete();
				}
				for ( row = 0; row < this.FaxPrintersDeletedEntries.Length; row++ )
				{
					this.FaxPrintersDeletedEntries[row].Delete();
				}
     }

     /// <summary>
     /// Sets the foreign key for all records contained in this object.
     /// </summary>
     /// <param name="valueServerID">
     /// Foreign key value.
     /// </param>
     public virtual void SetForeignKey(int valueServerID)
     {
         // Only FaxPrintersEntries get the new key, and only in memory. The rows change on the
         // next UpdateDataSet, so call this first.
         for ( int i = 0; i < this.FaxPrintersEntries.Length; i++ )
         {
             this.FaxPrintersEntries[i].SetForeignKey(valueServerID);
         }
     }



      #region TFaxPrinterEntry

		/// <summary>
		/// Serializable class representing FaxPrintersRow. This class is a DTO that is sent between applications.
		/// </summary>
      [System.Runtime.Serialization.DataContract()]
			public class TFaxPrinterEntry
			{
				/// <summary>
        /// m_DataRowId:  This is the DataRow Identifier - it is used to link a DTO client object to it's server side DataRow counterpart.
        /// </summary>
      	[DataMember()]
       	public Guid m_DataRowId;

				/// <summary>
                 /// m_PrinterID
                 /// </summary>
               [DataMember()]
               public int m_PrinterID;
				/// <summary>
                 /// m_ServerID
                 /// </summary>
               [DataMember()]
               public int m_ServerID;
				/// <summary>
                 /// m_GatewayName
                 /// </summary>
               [DataMember()]
               public string m_GatewayName;
				/// <summary>
                 /// m_PrinterName
                 /// </summary>
               [DataMember()]
               public string m_PrinterName;
			
			#region Null field members

               [DataMember()]
               public bool m_PrinterID_Is_Null;
               [DataMember()]
               public bool m_ServerID_Is_Null;
               [DataMember()]
               public bool m_GatewayName_Is_Null;
               [DataMember()]
               public bool m_PrinterName_Is_Null;
               
			#endregion Null field members
			
			/// <summary>
			/// TFaxPrinterEntry default constructor.
			/// </summary>
			/// <returns>
			/// <see cref="TFaxPrinterEntry" />TFaxPrinterEntry class.
			/// </returns>
			public TFaxPrinterEntry()
			{
			}
			/// <summary>
			/// TFaxPrinterEntry constructor. This constructor will actually execute the init method.
			/// </summary>
			/// <param name="dataRow">
			/// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow row to initialize TFaxPrinterEntry members with.
			/// </param>
			/// <returns>
			/// <see cref="TFaxPrinterEntry" />TFaxPrinterEntry class.
			/// </returns>
			public TFaxPrinterEntry(DataSetFaxServer.FaxPrintersRow dataRow)
			{
				Init(dataRow);
			}
			/// <summary>
			/// TFaxPrinterEntry constructor. This constructor will actually execute the init method.
			/// </summary>
			/// <param name="dataRow">
			/// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow row to initialize TFaxPrinterEntry members with.
			/// </param>
			/// <param name="forUpdate">
			/// True if this DTO will be used for updating DataSet information - false otherwise.
			/// </param>
			/// <returns>
			/// <see cref="TFaxPrinterEntry" />TFaxPrinterEntry class.
			/// </returns>
			public TFaxPrinterEntry(DataSetFaxServer.FaxPrintersRow dataRow,
												bool forUpdate)
			{
				Init(dataRow,
					 forUpdate);
			}
			
      /// <summary>
      /// Initializes TFaxPrinterEntry members with information from an actual DataSetFaxServer.FaxPrintersRow
      /// </summary>
      /// <param name="dataRow">
			/// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow row to initialize TFaxPrinterEntry members with.
			/// </param>
      public virtual void Init(DataSetFaxServer.FaxPrintersRow dataRow)
      {
         // By default the entry is registered for update in DataRowStore.
         Init(dataRow,
              true);
      }

      /// <summary>
      /// Initializes TFaxPrinterEntry members with information from an actual DataSetFaxServer.FaxPrintersRow
      /// </summary>
      /// <param name="dataRow">
			/// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow row to initialize TFaxPrinterEntry members with.
			/// </param>
			/// <param name="forUpdate">
			/// True if this DTO will be used for updating DataSet - false otherwise.
			/// </param>
      public virtual void Init(DataSetFaxServer.FaxPrintersRow dataRow,
                                bool forUpdate)
      {
				   if ( forUpdate )
				   {
					   // With forUpdate the row is registered in DataRowStore, and the returned
					   // Guid is kept. Later GetBoundDataRow, GetBoundDataSet and Delete calls use
					   // it to find this same row again.
					   this.m_DataRowId = DataRowStore.Instance.Add((DataRow)dataRow);
				   }
				   else
				   {
					   // Without forUpdate the entry is not tied to any row. UpdateDataSet will
					   // then treat it as new and add it.
					   this.m_DataRowId = Guid.Empty;
				   }
					// PrinterID is copied into the entry, but CreateDataRow and ExecuteChanges
					// never write it back to a row.
					this.m_PrinterID = (int)dataRow.PrinterID;
					this.m_ServerID = (int)dataRow.ServerID;
					this.m_GatewayName = dataRow.GatewayName;
					this.m_PrinterName = dataRow.PrinterName;
      }
      /// <summary>
      /// Creates a new DataSetFaxServer.FaxPrintersRow based on the values stored in the current TFaxPrinterEntry class.
      /// </summary>
      /// <param name="dataTable">
      /// <see cref="DataSetFaxServer.FaxPrintersDataTable" />The DataTable to create DataSetFaxServer.FaxPrintersRow.
      /// </param>
      /// <returns>
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />A newly created DataSetFaxServer.FaxPrintersRow populated
      /// with data stored in this object.
      /// </returns>
      public virtual DataSetFaxServer.FaxPrintersRow CreateDataRow(DataSetFaxServer.FaxPrintersDataTable dataTable)
      {
			   DataSetFaxServer.FaxPrintersRow dataRow = dataTable.NewFaxPrintersRow();
					// ServerID comes from the entry. SetForeignKey must therefore run before
					// AddToDataSet or ExecuteChanges for the new key to be stored.
					dataRow.ServerID                      = m_ServerID;
					dataRow.GatewayName                   = m_GatewayName;
					dataRow.PrinterName                   = m_PrinterName;

         return dataRow;
      }

      /// <summary>
      /// Updates a record to match information in the current TFaxPrinterEntry class.
      /// </summary>
      /// <param name="dataRow">
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />The DataRow to update.
      /// </param>
      internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxPrintersRow dataRow)
      {
         // SetNull is passed as true. The overload below compares and assigns each column whatever
         // its value.
         ExecuteChanges(ref dataRow,
								true);
      }

      /// <summary>
      /// Updates a record to match information in the current TFaxPrinterEntry class.
      /// </summary>
      /// <param name="dataRow">
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />The DataRow to update.
      /// </param>
      /// <param name="SetNull">
      /// True if null columns should be updated with a database representation
      /// of nulls.
      /// </param>
      /// <exception cref="SDBDataMartException">
      /// Thrown if an error occurs when updating data.
      /// </exception>
      internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxPrintersRow dataRow,
                                            bool SetNull)
      {
         DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;

         try
         {
				   	// Each column is compared before it is assigned. Assigning a DataRow column
				   	// marks the row Modified even when the value is the same, so unchanged rows
				   	// stay Unchanged.
				   	if ( !this.m_ServerID.Equals(dataRow.ServerID) )
					{
						dataRow.ServerID                         = m_ServerID;
					}

				   	// Equals is called on m_GatewayName itself, so this field must not be null
				   	// here. The same holds for m_PrinterName below.
				   	if ( !this.m_GatewayName.Equals(dataRow.GatewayName) )
					{
						dataRow.GatewayName                      = m_GatewayName;
					}

				   	if ( !this.m_PrinterName.Equals(dataRow.PrinterName) )
					{
						dataRow.PrinterName                      = m_PrinterName;
					}
         }
         catch (Exception)
         {
			   // RejectChanges reverts every pending change on the row to its original values, not
			   // just the columns set in this call. The exception is then rethrown to the caller.
			   dataRow?.RejectChanges();
            throw;
         }
      }

      /// <summary>
      /// Gets a DataSetFaxServer.FaxPrintersRow based on the values stored in this class.
      /// </summary>
      /// <returns>
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow
      /// </returns>
      /// <exception cref="SDBDataMartException">
      /// Thrown if data is no longer in consistency with what is stored in the dataSet.
      /// (Generally used by optimistic concurrency control.)
      /// </exception>
      public virtual DataSetFaxServer.FaxPrintersRow GetBoundDataRow()
      {
         // The values are applied by default, so getting the row also writes the entry's changes
         // into it.
         return GetBoundDataRow(true);
      }

      /// <summary>
      /// Gets a DataSetFaxServer.FaxPrintersRow based on the values stored in this class.
      /// </summary>
      /// <returns>
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />DataSetFaxServer.FaxPrintersRow
      /// </returns>
      /// <exception cref="SDBDataMartException">
      /// Thrown if data is no longer in consistency with what is stored in the database.
      /// (Generally used by optimistic concurrency control.)
      /// </exception>
		public virtual DataSetFaxServer.FaxPrintersRow GetBoundDataRow(bool applyChanges)
      {
			   DataSetFaxServer.FaxPrintersRow dataRow = (DataSetFaxServer.FaxPrintersRow)DataRowStore.Instance[m_DataRowId].dataRow;

				// A Detached row has been removed from its table after it was registered. The
				// entry is stale, so it is reported as a concurrency exception.
				if ( dataRow.RowState == DataRowState.Detached )
				{
					throw new SDBConcurrencyException("TFaxPrinterEntry is no longer valid.", false);
				}

			// Columns of a Deleted row cannot be read or written. Such a row is returned without
			// applying the entry's values.
			if ( applyChanges && dataRow.RowState != DataRowState.Deleted )
				{
					ExecuteChanges(ref dataRow);
				}
			
         return dataRow;
      }

      /// <summary>
      /// Gets a DataSetFaxServer based on the values stored in the current object.
      /// </summary>
      /// <returns>
      /// <see cref="DataSetFaxServer" />DataSetFaxServer
      /// </returns>
      public virtual DataSetFaxServer GetBoundDataSet()
      {
         try
         {
            // Any failure in reaching the row or its DataSet is reported as the same concurrency
            // exception as a stale row.
            DataSetFaxServer BoundDataSet = (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
            return BoundDataSet;
         }
         catch ( Exception )
         {
            throw new SDBConcurrencyException("TFaxPrinterEntry is no longer valid.", false);
         }
      }

      /// <summary>
      /// Gets a DataSetFaxServer.FaxPrintersRow based on the values stored in this class.
      /// This method is useful for stand alone operations on DataSetFaxServer.FaxPrintersRow data.
      /// </summary>
      /// <returns>
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />Unbound DataSetFaxServer.FaxPrintersRow
      /// </returns>
      public virtual DataSetFaxServer.FaxPrintersRow GetUnboundDataRow()
      {
			   // A fresh DataSet is created, so the returned row belongs to its table but is never
			   // added to it. Its RowState stays Detached.
			   DataSetFaxServer dataSet = new DataSetFaxServer();
				return CreateDataRow(dataSet.FaxPrinters);
      }

      /// <summary>
      /// Creates a row in the DataSetFaxServer.FaxPrintersDataTable based on the current TFaxPrinterEntry object.
      /// </summary>
      /// <param name="dataSet">
      /// <see cref="DataSetFaxServer" />DataSet containing a DataSetFaxServer.FaxPrintersDataTable to add row to.
      /// </param>
      /// <returns>
      /// <see cref="DataSetFaxServer.FaxPrintersRow" />New DataSetFaxServer.FaxPrintersRow.
      /// </returns>
      /// <exception cref="SDBDataMartException">
      /// Thrown if an error occurs when adding DataRow.
      /// </exception>
      public virtual DataSetFaxServer.FaxPrintersRow AddToDataSet(ref DataSetFaxServer dataSet)
      {
			   DataSetFaxServer.FaxPrintersRow dataRow = CreateDataRow(dataSet.FaxPrinters);
            // The added row gets RowState Added. This entry's m_DataRowId is not changed by
            // adding.
            dataSet.FaxPrinters.AddFaxPrintersRow(dataRow);
            return dataRow;
      }
      /// <summary>
      /// Marks the current Row in the DataRowStore hashtable for deletion.
      /// </summary>
      public virtual void Delete()
      {
         // GetBoundDataRow() first applies the entry's values and then the row is deleted. This
         // needs a non-empty m_DataRowId. For a row still in the Added state, ADO.NET removes it
         // outright instead of marking it Deleted.
         GetBoundDataRow().Delete();
      }

      /// <summary>
      /// Sets the foreign key for the current item.
      /// </summary>
      /// <param name="valueServerID">
      /// Foreign key value.
      /// </param>
      public virtual void SetForeignKey(int valueServerID)
		{
			// This only sets the field. The row is written when ExecuteChanges or CreateDataRow
			// runs.
			m_ServerID = valueServerID;
		}
		}

      #endregion TFaxPrinterEntry

			
	
 }
 #endregion TFaxPrinterEnum


}
