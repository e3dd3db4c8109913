/*
 * Turns the SignalRelations table of a DataSetIppbxServer into an array of serializable entries,
 * one per row, and writes edited entries back into a DataSet. Each TSignalRelationEntry copies one
 * row's columns and pairs each nullable column with an _Is_Null flag. When an entry is built for
 * update, it registers its row in DataRowStore and keeps the returned Guid in m_DataRowId.
 * UpdateDataSet adds a new row for each entry whose key is Guid.Empty, pushes differing values
 * into the stored row for every other entry, and then deletes the rows behind
 * SignalRelationsDeletedEntries. A stored row that has become detached is reported as an
 * SDBConcurrencyException.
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
    public class TSignalRelationEnum : TEnum
    {
       /// <summary>
       /// Entries built from the source rows, in row order; UpdateDataSet adds or updates a row for
       /// each of them.
       /// </summary>
       [DataMember()]
        public TSignalRelationEntry[] SignalRelationsEntries;
       /// <summary>
       /// Entries whose rows UpdateDataSet removes. Every constructor that reads rows sets this to
       /// an empty array, so the loops over it never meet null. The parameterless constructor
       /// leaves both arrays null until something assigns them, for example deserialization.
       /// </summary>
       [DataMember()]
        public TSignalRelationEntry[] SignalRelationsDeletedEntries;

       // ------------------------------------------------------------------------------
        public TSignalRelationEnum()
            : base()
        {
        }
       /// <summary>
       /// Reads the whole table with forUpdate true, so every entry is bound to its row through
       /// DataRowStore.
       /// </summary>
       public TSignalRelationEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
       {
       }
        /// <summary>
        /// forUpdate is passed on to each entry. With false, every entry keeps Guid.Empty, and
        /// UpdateDataSet would later add it as a new row instead of updating the source row.
        /// </summary>
        public TSignalRelationEnum(DataSetIppbxServer dataSet, bool forUpdate)
            : base()
        {
            int i;
            // Rows are taken by index, so the entries keep the table's order; each row is cast to
            // the typed SignalRelationsRow.
            for (i = 0; i < dataSet.SignalRelations.Rows.Count; i++)
            {
                objectList.Add(new TSignalRelationEntry((DataSetIppbxServer.SignalRelationsRow)dataSet.SignalRelations.Rows[i], forUpdate));
            }
            // The collected objects are copied into the typed array that is serialized; with zero
            // rows it is an empty array, not null.
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }

            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
      }
      // ------------------------------------------------------------------------------
      public TSignalRelationEnum(DataRow[] rows)
            : base()
        {
            int i;
            for (i = 0; i < rows.Length; i++)
      {
                // Uses the one-argument entry constructor, which binds with forUpdate true; a row
                // from another table fails the cast with InvalidCastException.
                objectList.Add(new TSignalRelationEntry((DataSetIppbxServer.SignalRelationsRow)rows[i]));
      }
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }

            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
        }
      // ------------------------------------------------------------------------------
      public TSignalRelationEnum(DataRow[] rows, bool forUpdate)
            : base()
        {
            int i;
            for (i = 0; i < rows.Length; i++)
      {
                // Same as the previous constructor, except the caller chooses whether the entries
                // are bound; with forUpdate false they are plain copies.
                objectList.Add(new TSignalRelationEntry((DataSetIppbxServer.SignalRelationsRow)rows[i], forUpdate));
      }
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }

            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
        }
      // ------------------------------------------------------------------------------
      public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
      {
            int i;
            // An entry with an empty key is new, and AddToDataSet appends a row built from its
            // fields to ds. An entry with a key calls GetBoundDataRow, which applies its values to
            // the stored row. That row belongs to the DataSet it was registered from, which need
            // not be ds.
            for (i = 0; i < SignalRelationsEntries.Length; i++)
      {
            if (SignalRelationsEntries[i].m_DataRowId.Equals(Guid.Empty))
            {
               SignalRelationsEntries[i].AddToDataSet(ref ds);
            }
            else
            {
               SignalRelationsEntries[i].GetBoundDataRow();
            }
      }
      // Deletions run after all adds and updates; a deleted entry that was never bound has no row
      // to remove and is skipped.
      for (i = 0; i < SignalRelationsDeletedEntries.Length; i++)
      {
            if (!SignalRelationsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
            {
               SignalRelationsDeletedEntries[i].Delete();
            }
      }
      }
      // ------------------------------------------------------------------------------
      public virtual void Delete()
      {
         int i;
         // There is no empty-key check here: every entry, live or deleted, goes through its own
         // Delete, which looks up its row in DataRowStore by m_DataRowId.
         for (i = 0; i < SignalRelationsEntries.Length; i++)
         {
            SignalRelationsEntries[i].Delete();
         }


         for (i = 0; i < SignalRelationsDeletedEntries.Length; i++)
         {
            SignalRelationsDeletedEntries[i].Delete();
         }

      }
      // ------------------------------------------------------------------------------
      public virtual void SetForeignKey()
      {
         // Only live entries are visited; the entry's SetForeignKey has an empty body, so this
         // changes no data.
         for (int i = 0; i < SignalRelationsEntries.Length; i++)
         {
            SignalRelationsEntries[i].SetForeignKey();
         }
      }
      
      // ------------------------------------------------------------------------------
      [DataContract()]
      public class TSignalRelationEntry 
      {
        /// <summary>
        /// Key returned by DataRowStore.Instance.Add for the source row; Guid.Empty marks an entry
        /// that is bound to no stored row.
        /// </summary>
        [DataMember()]
        public Guid m_DataRowId;
		[DataMember()]
		public Int32 m_SigRelID;
[DataMember()]
		public bool m_SigRelID_Is_Null;
		/// <summary>
		/// Each nullable column travels as a value plus an _Is_Null flag. When the flag is true,
		/// Init does not read the value from the row, and CreateDataRow and ExecuteChanges ignore
		/// it.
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
		[DataMember()]
		public Guid m_GlobalID;

        [DataMember()]

        public bool m_GlobalID_Is_Null;
		#region Constructors
		 // ------------------------------------------------------------------------------
		 public TSignalRelationEntry()
		 {
		 }
		// ------------------------------------------------------------------------------
		public TSignalRelationEntry(DataSetIppbxServer.SignalRelationsRow dataRow)
		{
			// Defaults to forUpdate true, so the row is registered in DataRowStore.
			Init(dataRow, true);
		}
		// ------------------------------------------------------------------------------
		public TSignalRelationEntry(DataSetIppbxServer.SignalRelationsRow dataRow, bool forUpdate)
		{
			Init(dataRow, forUpdate);
		}
		#endregion
         
		#region Data Handling
		// ------------------------------------------------------------------------------
		public virtual void Init(DataSetIppbxServer.SignalRelationsRow dataRow)
		{
			Init(dataRow, true);
		}

		// ------------------------------------------------------------------------------
		public virtual void Init(DataSetIppbxServer.SignalRelationsRow dataRow, bool forUpdate)
		{
			// Registering the row lets later calls find it again through GetBoundDataRow,
			// including calls on a deserialized copy that carries the same m_DataRowId.
			if (forUpdate)
				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
			else
				this.m_DataRowId = Guid.Empty;
			// SigRelID, Type, SignalToSiteId and SiteId are read without a null check, and their
			// _Is_Null flags are never set here, so those flags keep their default false.
			this.m_SigRelID = dataRow.SigRelID;
			this.m_UserId_Is_Null = dataRow.IsUserIdNull();
			// The null test comes first because reading a DBNull column through a typed property
			// throws; for a null column, m_UserId keeps its previous value.
			if ( !dataRow.IsUserIdNull()) this.m_UserId = dataRow.UserId;
			this.m_GroupId_Is_Null = dataRow.IsGroupIdNull();
			if ( !dataRow.IsGroupIdNull()) this.m_GroupId = dataRow.GroupId;
			this.m_Type = dataRow.Type;
			this.m_SignalToUserId_Is_Null = dataRow.IsSignalToUserIdNull();
			if ( !dataRow.IsSignalToUserIdNull()) this.m_SignalToUserId = dataRow.SignalToUserId;
			this.m_SignalToGroupId_Is_Null = dataRow.IsSignalToGroupIdNull();
			if ( !dataRow.IsSignalToGroupIdNull()) this.m_SignalToGroupId = dataRow.SignalToGroupId;
			this.m_SignalToSiteId = dataRow.SignalToSiteId;
			this.m_SiteId = dataRow.SiteId;
			this.m_GlobalID_Is_Null = dataRow.IsGlobalIDNull();
			if ( !dataRow.IsGlobalIDNull()) this.m_GlobalID = dataRow.GlobalID;
		}
		// ------------------------------------------------------------------------------
		public virtual DataSetIppbxServer.SignalRelationsRow CreateDataRow(DataSetIppbxServer.SignalRelationsDataTable dataTable)
		{
         // NewSignalRelationsRow gives a row with the table's schema that is not yet in the table;
         // the caller decides whether to add it.
         DataSetIppbxServer.SignalRelationsRow dataRow = dataTable.NewSignalRelationsRow();
			// Example: with m_UserId_Is_Null true and m_UserId 7, the column becomes DBNull and
			// the 7 is dropped.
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
			dataRow.Type = this.m_Type;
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
			if (this.m_GlobalID_Is_Null)
            {
               dataRow.SetGlobalIDNull();
            }
            else
            {
               dataRow.GlobalID = this.m_GlobalID;
            }
			return dataRow;
		}
         
        /// <summary>
        /// Applies the entry's values with SetNull true, so columns the entry marks as null are
        /// cleared in the row.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetIppbxServer.SignalRelationsRow dataRow)
        {
            ExecuteChanges(ref dataRow, true);
        }

        /// <summary>
        /// A column is written only when its value differs from the entry, so matching columns are
        /// not assigned. With SetNull false, a null in the entry never clears the row. Example:
        /// m_UserId_Is_Null true and a row holding 5 leaves 5 with SetNull false, but gives DBNull
        /// with SetNull true.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetIppbxServer.SignalRelationsRow dataRow, bool SetNull)
        {
            DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
            try
            {
                #region Apply Change
                if (!this.m_UserId_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    // A DBNull row value counts as different, so an entry value of 0 still
                    // replaces a null column.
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
                // Type, SignalToSiteId and SiteId have no null branch; they are always compared
                // and copied as plain values.
                if (!this.m_Type.Equals(dataRow.Type))
                {
                    dataRow.Type = this.m_Type;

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
                if (!this.m_SignalToSiteId.Equals(dataRow.SignalToSiteId))
                {
                    dataRow.SignalToSiteId = this.m_SignalToSiteId;

                }
                if (!this.m_SiteId.Equals(dataRow.SiteId))
                {
                    dataRow.SiteId = this.m_SiteId;

                }
                if (!this.m_GlobalID_Is_Null)
                {
                    #region //DataRow property IsNull is false.
                    if (dataRow.IsGlobalIDNull() || !this.m_GlobalID.Equals(dataRow.GlobalID))
                    {
                        dataRow.GlobalID = this.m_GlobalID;

                    }
                    #endregion
                }
                else
                {
                    #region //DataRow property IsNull is true.
                    if (!dataRow.IsGlobalIDNull())
                    {
                        if ( SetNull )
                        dataRow.SetGlobalIDNull();
                    }
                    #endregion
                }
                #endregion

            }
            catch (Exception)
            {
                // RejectChanges returns the row to its state at the last AcceptChanges. This
                // undoes every pending edit on the row, not only the ones made in this call,
                // before the original exception is rethrown.
                if (dataRow != null)
                    dataRow.RejectChanges();
                throw;
            }
        }
        // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsRow GetBoundDataRow()
         {
            return GetBoundDataRow(true);
         }

         public virtual DataSetIppbxServer.SignalRelationsRow GetBoundDataRow(bool applyChanges)
         {
            // The stored row is found by m_DataRowId, and its RowState decides what happens next.
            DataSetIppbxServer.SignalRelationsRow dataRow = (DataSetIppbxServer.SignalRelationsRow)(DataRowStore.Instance[m_DataRowId].dataRow);
            // A detached row is no longer in a table, so the entry is reported as stale.
            if (dataRow.RowState == DataRowState.Detached)
               throw new SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);

            // A row already marked Deleted is returned unchanged, since writing to a deleted row's
            // columns throws; any other state gets the entry's values through ExecuteChanges.
            if (applyChanges && dataRow.RowState != DataRowState.Deleted )
               ExecuteChanges(ref dataRow );

            return dataRow;
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer GetBoundDataSet()
         {
            try
            {
               // Any failure in the lookup is turned into the same SDBConcurrencyException that
               // GetBoundDataRow uses for a detached row.
               return (DataSetIppbxServer)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
            }
            catch (Exception)
            {
               throw new SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);
            }
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsRow GetUnboundDataRow()
         {
            // A new DataSetIppbxServer only supplies the table schema; the returned row is never
            // added to it.
            DataSetIppbxServer dataSet = new DataSetIppbxServer();
            return CreateDataRow(dataSet.SignalRelations);
         }
         // ------------------------------------------------------------------------------
         public virtual DataSetIppbxServer.SignalRelationsRow AddToDataSet(ref DataSetIppbxServer dataSet)
        {
            // The row is appended to the caller's table, but m_DataRowId is not updated, so the
            // entry itself stays unbound.
            DataSetIppbxServer.SignalRelationsRow dataRow = CreateDataRow(dataSet.SignalRelations);
            dataSet.SignalRelations.AddSignalRelationsRow(dataRow);
            return dataRow;
        }
        // ------------------------------------------------------------------------------
        public virtual void Delete()
        {
            
                    // GetBoundDataRow first applies the entry's current values and then the row is
                    // deleted; a detached row throws before anything is deleted.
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
