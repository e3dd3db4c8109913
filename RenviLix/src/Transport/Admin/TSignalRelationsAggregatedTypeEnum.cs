/*
 * Carries the rows of the SignalRelationsAggregatedType table of a DataSetIppbxServer as
 * serializable entries, one per row, each copying the row's columns with an _Is_Null flag for the
 * nullable ones. The enum builds its typed entry array either from a whole DataSet or from a row
 * array. UpdateDataSet writes the entries back: it adds a row for each entry whose m_DataRowId is
 * Guid.Empty, applies values to the stored row for the rest, and then deletes the rows of
 * SignalRelationsAggregatedTypeDeletedEntries. Entries reach a bound row only through DataRowStore
 * by that Guid, and a detached or unknown row becomes an SDBConcurrencyException.
 */
namespace RenviLix.Transport.Admin
{
    // ------------------------------------------------------------------------------
    using System;
    // ------------------------------------------------------------------------------
    // >>>>   Imports         <<<<
    // ------------------------------------------------------------------------------
    using System.Data;
    using SWConfigDataSharedLib.Exceptions;
    using LanvaNex.Datamanager;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    // ------------------------------------------------------------------------------
    [DataContract()]
    public class TSignalRelationsAggregatedTypeEnum : TEnum
    {
       /// <summary>
       /// Entries in the order of the rows they were built from; UpdateDataSet adds or updates a
       /// row for each one.
       /// </summary>
       [DataMember()]
        public TSignalRelationsAggregatedTypeEntry[] SignalRelationsAggregatedTypeEntries;
       /// <summary>
       /// Entries whose bound rows UpdateDataSet deletes. The row-reading constructors set this to
       /// an empty array so the loops never meet null; the parameterless constructor leaves both
       /// arrays null until they are assigned.
       /// </summary>
       [DataMember()]
        public TSignalRelationsAggregatedTypeEntry[] SignalRelationsAggregatedTypeDeletedEntries;

       // ------------------------------------------------------------------------------
        public TSignalRelationsAggregatedTypeEnum()
            : base()
        {
        }
       /// <summary>
       /// Reads every row of the table with forUpdate true.
       /// </summary>
       public TSignalRelationsAggregatedTypeEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
       {
       }
        public TSignalRelationsAggregatedTypeEnum(DataSetIppbxServer dataSet, bool forUpdate)
            : base()
        {
            int i;
            // Rows are read by index, so the entries keep table order; each row must cast to
            // SignalRelationsAggregatedTypeRow.
            for (i = 0; i < dataSet.SignalRelationsAggregatedType.Rows.Count; i++)
            {
                objectList.Add(new TSignalRelationsAggregatedTypeEntry((DataSetIppbxServer.SignalRelationsAggregatedTypeRow)dataSet.SignalRelationsAggregatedType.Rows[i], forUpdate));
            }
            // The list is copied into the typed array that is serialized; an empty table yields an
            // empty array.
            SignalRelationsAggregatedTypeEntries = new TSignalRelationsAggregatedTypeEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsAggregatedTypeEntries[i] = (TSignalRelationsAggregatedTypeEntry)objectList[i];
            }

            SignalRelationsAggregatedTypeDeletedEntries = new TSignalRelationsAggregatedTypeEntry[0];
      }
      // ------------------------------------------------------------------------------
      public TSignalRelationsAggregatedTypeEnum(DataRow[] rows)
            : base()
        {
            int i;
            for (i = 0; i < rows.Length; i++)
      {
                // The one-argument entry constructor passes forUpdate true on to Init; a row of
                // another table fails the cast with InvalidCastException.
                objectList.Add(new TSignalRelationsAggregatedTypeEntry((DataSetIppbxServer.SignalRelationsAggregatedTypeRow)rows[i]));
      }
            SignalRelationsAggregatedTypeEntries = new TSignalRelationsAggregatedTypeEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsAggregatedTypeEntries[i] = (TSignalRelationsAggregatedTypeEntry)objectList[i];
            }

            SignalRelationsAggregatedTypeDeletedEntries = new TSignalRelationsAggregatedTypeEntry[0];
        }
      // ------------------------------------------------------------------------------
      public TSignalRelationsAggregatedTypeEnum(DataRow[] rows, bool forUpdate)
            : base()
        {
            int i;
            for (i = 0; i < rows.Length; i++)
      {
                // Same as above, with the caller's forUpdate value handed to each entry.
                objectList.Add(new TSignalRelationsAggregatedTypeEntry((DataSetIppbxServer.SignalRelationsAggregatedTypeRow)rows[i], forUpdate));
      }
            SignalRelationsAggregatedTypeEntries = new TSignalRelationsAggregatedTypeEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsAggregatedTypeEntries[i] = (TSignalRelationsAggregatedTypeEntry)objectList[i];
            }

            SignalRelationsAggregatedTypeDeletedEntries = new TSignalRelationsAggregatedTypeEntry[0];
        }
      // ------------------------------------------------------------------------------
      public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
      {
            int i;
            // An entry with an empty key gets a new row in ds through AddToDataSet. An entry with
            // a key goes through GetBoundDataRow, which writes its differing values into the
            // stored row.
            for (i = 0; i < SignalRelationsAggregatedTypeEntries.Length; i++)
      {
            if (SignalRelationsAggregatedTypeEntries[i].m_DataRowId.Equals(Guid.Empty))
            {
               SignalRelationsAggregatedTypeEntries[i].AddToDataSet(ref ds);
            }
            else
            {
               SignalRelationsAggregatedTypeEntries[i].GetBoundDataRow();
            }
      }
      // Deletes run only after every add and update, and only for entries bound to a stored row.
      for (i = 0; i < SignalRelationsAggregatedTypeDeletedEntries.Length; i++)
      {
            if (!SignalRelationsAggregatedTypeDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
            {
               SignalRelationsAggregatedTypeDeletedEntries[i].Delete();
            }
      }
      }
      // ------------------------------------------------------------------------------
      public virtual void Delete()
      {
         int i;
         // Every entry, live or deleted, is deleted with no key check, so an entry whose key is
         // not in DataRowStore fails at the lookup inside its Delete.
         for (i = 0; i < SignalRelationsAggregatedTypeEntries.Length; i++)
         {
            SignalRelationsAggregatedTypeEntries[i].Delete();
         }


         for (i = 0; i < SignalRelationsAggregatedTypeDeletedEntries.Length; i++)
         {
            SignalRelationsAggregatedTypeDeletedEntries[i].Delete();
         }

      }
      // ------------------------------------------------------------------------------
      public virtual void SetForeignKey()
      {
         // Visits only the live entries; each entry's SetForeignKey is empty, so no data changes.
         for (int i = 0; i < SignalRelationsAggregatedTypeEntries.Length; i++)
         {
            SignalRelationsAggregatedTypeEntries[i].SetForeignKey();
         }
      }
      
      // ------------------------------------------------------------------------------
      [DataContract()]
      public class TSignalRelationsAggregatedTypeEntry 
      {
        /// <summary>
        /// DataRowStore key of the bound row; Guid.Empty means no bound row, and UpdateDataSet then
        /// adds the entry as new.
        /// </summary>
        [DataMember()]
        public Guid m_DataRowId;
		/// <summary>
		/// Nullable columns are carried as a value plus an _Is_Null flag; while the flag is true,
		/// the value is not taken from the row and is not written back.
		/// </summary>
		[DataMember()]
		public Int32 m_UserId;

        [DataMember()]

        public bool m_UserId_Is_Null;
		[DataMember()]
		public Int32 m_GroupId;

        [DataMember()]

        public bool m_GroupId_Is_Null;
		[DataMember()]
		public Int32 m_Type;

        [DataMember()]

        public bool m_Type_Is_Null;
		[DataMember()]
		public Int32 m_SignalToUserId;

        [DataMember()]

        public bool m_SignalToUserId_Is_Null;
		[DataMember()]
		public Int32 m_SignalToGroupId;

        [DataMember()]

        public bool m_SignalToGroupId_Is_Null;
		[DataMember()]
		public Int32 m_SignalToSiteId;

        [DataMember()]

        public bool m_SignalToSiteId_Is_Null;
		[DataMember()]
		public Int32 m_SiteId;

        [DataMember()]

        public bool m_SiteId_Is_Null;
		#region Constructors
		 // ------------------------------------------------------------------------------
		 public TSignalRelationsAggregatedTypeEntry()
		 {
		 }
		// ------------------------------------------------------------------------------
		public TSignalRelationsAggregatedTypeEntry(DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow)
		{
			// Goes through Init with forUpdate true.
			Init(dataRow, true);
		}
		// ------------------------------------------------------------------------------
		public TSignalRelationsAggregatedTypeEntry(DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow, bool forUpdate)
		{
			Init(dataRow, forUpdate);
		}
		#endregion
         
		#region Data Handling
		// ------------------------------------------------------------------------------
		public virtual void Init(DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow)
		{
			Init(dataRow, true);
		}

		// ------------------------------------------------------------------------------
		public virtual void Init(DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow, bool forUpdate)
		{
			// The entry starts unbound: m_DataRowId is set to Guid.Empty and the row is not
			// registered in DataRowStore, so UpdateDataSet creates a fresh row from it through
			// AddToDataSet.
			this.m_DataRowId = Guid.Empty;
			this.m_UserId_Is_Null = dataRow.IsUserIdNull();
			// The null test guards the typed getter, which throws on DBNull; for a null column,
			// m_UserId keeps its previous value.
			if ( !dataRow.IsUserIdNull()) this.m_UserId = dataRow.UserId;
			this.m_GroupId_Is_Null = dataRow.IsGroupIdNull();
			if ( !dataRow.IsGroupIdNull()) this.m_GroupId = dataRow.GroupId;
			this.m_Type_Is_Null = dataRow.IsTypeNull();
			if ( !dataRow.IsTypeNull()) this.m_Type = dataRow.Type;
			this.m_SignalToUserId_Is_Null = dataRow.IsSignalToUserIdNull();
			if ( !dataRow.IsSignalToUserIdNull()) this.m_SignalToUserId = dataRow.SignalToUserId;
			this.m_SignalToGroupId_Is_Null = dataRow.IsSignalToGroupIdNull();
			if ( !dataRow.IsSignalToGroupIdNull()) this.m_SignalToGroupId = dataRow.SignalToGroupId;
			// SignalToSiteId and SiteId are copied without a null check, and their _Is_Null flags
			// are not set by Init.
			this.m_SignalToSiteId = dataRow.SignalToSiteId;
			this.m_SiteId = dataRow.SiteId;
		}
		// ------------------------------------------------------------------------------
		public virtual DataSetIppbxServer.SignalRelationsAggregatedTypeRow CreateDataRow(DataSetIppbxServer.SignalRelationsAggregatedTypeDataTable dataTable)
		{
         // The new row has the table's schema but is not in the table until the caller adds it.
         DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow = dataTable.NewSignalRelationsAggregatedTypeRow();
			// Example: m_UserId_Is_Null true turns the column into DBNull whatever m_UserId holds,
			// while false with m_UserId 12 stores 12.
			if (this.m_UserId_Is_Null)
            {
               dataRow.SetUserIdNull();
            }
            else
            {
               dataRow.UserId = this.m_UserId;
            }
			if (this.m_GroupId_Is_Null)
            {
               dataRow.SetGroupIdNull();
            }
            else
            {
               dataRow.GroupId = this.m_GroupId;
            }
			if (this.m_SignalToUserId_Is_Null)
            {
               dataRow.SetSignalToUserIdNull();
            }
            else
            {
               dataRow.SignalToUserId = this.m_SignalToUserId;
            }
			if (this.m_SignalToGroupId_Is_Null)
            {
               dataRow.SetSignalToGroupIdNull();
            }
            else
            {
               dataRow.SignalToGroupId = this.m_SignalToGroupId;
            }
			dataRow.SignalToSiteId = this.m_SignalToSiteId;
			dataRow.SiteId = this.m_SiteId;
			return dataRow;
		}
         
        /// <summary>
        /// Delegates with SetNull true, so null flags in the entry clear the matching columns.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow)
        {
            ExecuteChanges(ref dataRow, true);
        }

        /// <summary>
        /// Only columns whose value differs are assigned. SetNull false keeps existing row values
        /// wherever the entry says null. Example: GroupId 4 in the row with m_GroupId_Is_Null true
        /// stays 4 with SetNull false and becomes DBNull with SetNull true.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow, bool SetNull)
        {
            DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
            try
            {
                #region Apply Change
                if (!this.m_UserId_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    // DBNull in the row counts as a difference, so any entry value, 0 included, is
                    // written over it.
                    if (dataRow.IsUserIdNull() || !this.m_UserId.Equals(dataRow.UserId))
                    {
                        dataRow.UserId = this.m_UserId;

                    }
                    #endregion
                }
                else
                {
                    #region //DataRow property IsNull is true.
                    if (!dataRow.IsUserIdNull())
                    {
                        if ( SetNull )
                        dataRow.SetUserIdNull();
                    }
                    #endregion
                }
                if (!this.m_GroupId_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    if (dataRow.IsGroupIdNull() || !this.m_GroupId.Equals(dataRow.GroupId))
                    {
                        dataRow.GroupId = this.m_GroupId;

                    }
                    #endregion
                }
                else
                {
                    #region //DataRow property IsNull is true.
                    if (!dataRow.IsGroupIdNull())
                    {
                        if ( SetNull )
                        dataRow.SetGroupIdNull();
                    }
                    #endregion
                }
                if (!this.m_SignalToUserId_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    if (dataRow.IsSignalToUserIdNull() || !this.m_SignalToUserId.Equals(dataRow.SignalToUserId))
                    {
                        dataRow.SignalToUserId = this.m_SignalToUserId;

                    }
                    #endregion
                }
                else
                {
                    #region //DataRow property IsNull is true.
                    if (!dataRow.IsSignalToUserIdNull())
                    {
                        if ( SetNull )
                        dataRow.SetSignalToUserIdNull();
                    }
                    #endregion
                }
                if (!this.m_SignalToGroupId_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    if (dataRow.IsSignalToGroupIdNull() || !this.m_SignalToGroupId.Equals(dataRow.SignalToGroupId))
                    {
                        dataRow.SignalToGroupId = this.m_SignalToGroupId;

                    }
                    #endregion
                }
                else
                {
                    #region //DataRow property IsNull is true.
                    if (!dataRow.IsSignalToGroupIdNull())
                    {
                        if ( SetNull )
                        dataRow.SetSignalToGroupIdNull();
                    }
                    #endregion
                }
                // SignalToSiteId and SiteId have no null branch and are compared as plain values.
                if (!this.m_SignalToSiteId.Equals(dataRow.SignalToSiteId))
                {
                    dataRow.SignalToSiteId = this.m_SignalToSiteId;

                }
                if (!this.m_SiteId.Equals(dataRow.SiteId))
                {
                    dataRow.SiteId = this.m_SiteId;

                }
                #endregion

            }
            catch (Exception)
            {
                // RejectChanges restores the row to its last accepted state, which discards all
                // pending edits on it, not just this call's, and then the exception is rethrown.
                if (dataRow != null)
                    dataRow.RejectChanges();
                throw;
            }
        }
        // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsAggregatedTypeRow GetBoundDataRow()
         {
            return GetBoundDataRow(true);
         }

         public virtual DataSetIppbxServer.SignalRelationsAggregatedTypeRow GetBoundDataRow(bool applyChanges)
         {
            // Looks up the stored row by m_DataRowId; for an unbound entry, the key is Guid.Empty.
            DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow = (DataSetIppbxServer.SignalRelationsAggregatedTypeRow)(DataRowStore.Instance[m_DataRowId].dataRow);
            // A detached row has left its table, so the entry can no longer be matched to live
            // data.
            if (dataRow.RowState == DataRowState.Detached)
               throw new SDBConcurrencyException("TSignalRelationsAggregatedTypeEntry is no longer valid.", false);

            // Deleted rows are returned without changes, since their columns cannot be written;
            // other rows receive the entry's values first.
            if (applyChanges && dataRow.RowState != DataRowState.Deleted )
               ExecuteChanges(ref dataRow );

            return dataRow;
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer GetBoundDataSet()
         {
            try
            {
               // Any exception from the lookup or cast is reported as the same concurrency error
               // used for a detached row.
               return (DataSetIppbxServer)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
            }
            catch (Exception)
            {
               throw new SDBConcurrencyException("TSignalRelationsAggregatedTypeEntry is no longer valid.", false);
            }
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsAggregatedTypeRow GetUnboundDataRow()
         {
            // A new DataSetIppbxServer supplies the table schema only; the row stays outside any
            // table.
            DataSetIppbxServer dataSet = new DataSetIppbxServer();
            return CreateDataRow(dataSet.SignalRelationsAggregatedType);
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsAggregatedTypeRow AddToDataSet(ref DataSetIppbxServer dataSet)
        {
            // The new row is added to the caller's table, and m_DataRowId is left as it was.
            DataSetIppbxServer.SignalRelationsAggregatedTypeRow dataRow = CreateDataRow(dataSet.SignalRelationsAggregatedType);
            dataSet.SignalRelationsAggregatedType.AddSignalRelationsAggregatedTypeRow(dataRow);
            return dataRow;
        }
        // ------------------------------------------------------------------------------
        public virtual void Delete()
        {
            
                    // Goes through GetBoundDataRow, so current values are applied before the row
                    // is deleted, and a detached or unknown row throws first.
                    GetBoundDataRow().Delete();
        }
        // ------------------------------------------------------------------------------
        public virtual void SetForeignKey()
        {
        }
         #endregion
      }
   }
}
