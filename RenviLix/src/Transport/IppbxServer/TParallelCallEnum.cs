/*
 * Wraps the rows of two typed ADO.NET tables, ParallelCalls in DataSetUserView and PBXPhonebook in
 * DataSetIppbxServer, as data-contract objects whose plain fields can be serialized and later
 * written back. Each enum class builds one entry per row by copying column values into fields, and
 * keeps two arrays: live entries and entries marked for deletion. An entry is either bound,
 * holding a Guid key that DataRowStore.Instance maps back to its source row, or unbound with
 * Guid.Empty. UpdateDataSet adds a new row for each unbound entry, pushes field values into the
 * row of each bound one through GetBoundDataRow and ExecuteChanges, and deletes the bound rows
 * listed as deleted. A bound row that has become detached raises SDBConcurrencyException.
 */
namespace RenviLix.Transport.IppbxServer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using LanvaNex;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;

    /// <summary>
    /// Collection of parallel-call entries for one DataSetUserView. The constructors fill the
    /// inherited objectList first and then copy it into ParallelCallsEntries, so both hold the same
    /// entries in the same order as the source rows.
    /// </summary>
    [DataContract]
    public class TParallelCallEnum : TEnum
    {

#region ** public attributes **

          /// <summary>
          /// Entries that UpdateDataSet turns into added or updated rows; SetForeignKey reaches
          /// only these.
          /// </summary>
          [DataMember]
          public TParallelCallEnum.TParallelCallEntry[] ParallelCallsEntries;
          /// <summary>
          /// Entries whose bound rows UpdateDataSet deletes. Every constructor sets this to an
          /// empty array, so it only gets content when assigned from outside, such as through
          /// deserialization.
          /// </summary>
          [DataMember]
          public TParallelCallEnum.TParallelCallEntry[] ParallelCallsDeletedEntries;

#endregion

#region ** public constructors **

          /// <summary>
          /// Leaves both arrays null; UpdateDataSet, Delete and SetForeignKey read their Length, so
          /// the arrays must be assigned before any of these is called.
          /// </summary>
          public TParallelCallEnum() {
          }

          /// <summary>
          /// Binds every entry to its row, as the forUpdate overload does with true.
          /// </summary>
          public TParallelCallEnum(LanvaNex.Datamanager.DataSetUserView dataSet):this(dataSet,true)
          {
          }

           /// <summary>
           /// forUpdate is passed to each entry, which binds to its row when it is true.
           /// </summary>
           public TParallelCallEnum(LanvaNex.Datamanager.DataSetUserView dataSet, bool forUpdate)

          {
              // Each row of dataSet.ParallelCalls is cast to ParallelCallsRow; a row of another
              // type would raise InvalidCastException here.
              int i;
              for (i = 0; (i < dataSet.ParallelCalls.Rows.Count); i++)
              {
                  this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow)(dataSet.ParallelCalls.Rows[i])), forUpdate));
              }
              // The array is sized from objectList after the loop, so with zero rows it is empty
              // rather than null.
              this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.ParallelCallsEntries[i] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[i]));
              }
              // A fresh enum starts with nothing marked for deletion.
              this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
          }

          /// <summary>
          /// Uses the one-argument entry constructor, which calls Init with true, so every entry is
          /// bound to its row.
          /// </summary>
          public TParallelCallEnum(DataRow[] rows)
          {
              int i;
              for (i = 0; (i < rows.Length); i++)
              {
                  // Each element of rows must be a ParallelCallsRow or the cast throws; the rows
                  // can come from any table of that type, not only from one dataset.
                  this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow)(rows[i]))));
              }
              this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.ParallelCallsEntries[i] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[i]));
              }
              this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
          }

          /// <summary>
          /// Same as the previous constructor but lets the caller pick whether entries bind to
          /// their rows.
          /// </summary>
          public TParallelCallEnum(DataRow[] rows, bool forUpdate)
          {
              int i;
              for (i = 0; (i < rows.Length); i++)
              {
                  this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow)(rows[i])), forUpdate));
              }
              this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.ParallelCallsEntries[i] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[i]));
              }
              this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
          }

#endregion

#region ** public functions **

          /// <summary>
          /// Writes the entries back into ds. An entry with an empty m_DataRowId gets a new row in
          /// ds; a bound entry is not added to ds but has its values applied to the row it is bound
          /// to, which can belong to another dataset. Deleted entries are processed after all live
          /// ones.
          /// </summary>
          public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUserView ds)
          {
              int i;
              for (i = 0; (i < this.ParallelCallsEntries.Length); i++)
              {
                  // Guid.Empty marks an entry that was built with forUpdate false or never read
                  // from a row, so it has no row to update.
                  if (this.ParallelCallsEntries[i].m_DataRowId.Equals(Guid.Empty))
                  {
                      this.ParallelCallsEntries[i].AddToDataSet(ref ds);
                  }
                  else
                  {
                      // The return value is dropped; the call is made for its side effect, since
                      // GetBoundDataRow with applyChanges true copies the entry's fields into the
                      // row, and it throws SDBConcurrencyException if that row has been detached.
                      this.ParallelCallsEntries[i].GetBoundDataRow();
                  }
              }
              // Unbound deleted entries are skipped because they have no row to delete; an entry
              // listed here that never reached the database needs no action.
              for (i = 0; (i < this.ParallelCallsDeletedEntries.Length); i++)
              {
                  if (!this.ParallelCallsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                  {
                      this.ParallelCallsDeletedEntries[i].Delete();
                  }
              }
          }

          /// <summary>
          /// Marks the row of every entry, live or deleted, for deletion. Each entry's Delete goes
          /// through GetBoundDataRow, so each one needs a bound row that is still attached.
          /// </summary>
          public virtual void Delete()
          {
              int i;
              for (i = 0; (i < this.ParallelCallsEntries.Length); i++)
              {
                  this.ParallelCallsEntries[i].Delete();
              }
              for (i = 0; (i < this.ParallelCallsDeletedEntries.Length); i++)
              {
                  this.ParallelCallsDeletedEntries[i].Delete();
              }
          }

          /// <summary>
          /// Stores valueUserID in every live entry; the value reaches the rows only on the next
          /// UpdateDataSet, through CreateDataRow or ExecuteChanges. Deleted entries keep their old
          /// value.
          /// </summary>
          public virtual void SetForeignKey(int valueUserID)
          {
              int i;
              for (i = 0; (i < this.ParallelCallsEntries.Length); i++)
              {
                  ParallelCallsEntries[i].SetForeignKey(valueUserID);
              }
          }

#endregion

#region ** public classes **

          /// <summary>
          /// Serializable copy of one ParallelCalls row: EntryID, UserID and Number, plus the key
          /// of the row it may be bound to.
          /// </summary>
          [DataContract]
         public class TParallelCallEntry
          {

        #region ** public attributes **

                /// <summary>
                /// Key into DataRowStore for the row this entry is bound to. Init sets it with forUpdate,
                /// else to Guid.Empty, so the entry counts as new.
                /// </summary>
                [DataMember]
                public System.Guid m_DataRowId;
                [DataMember]
                public int m_EntryID;
                /// <summary>
                /// The _Is_Null flags are data members but Init and the write-back methods of this
                /// entry neither set nor read them.
                /// </summary>
                [DataMember]
                public bool m_EntryID_Is_Null;
                [DataMember]
                public int m_UserID;
                [DataMember]
                public bool m_UserID_Is_Null;
                [DataMember]
                public string m_Number;
                [DataMember]
                public bool m_Number_Is_Null;

        #endregion

        #region ** public constructors **

                /// <summary>
                /// Leaves m_DataRowId at Guid.Empty, so an entry built this way counts as new in
                /// UpdateDataSet.
                /// </summary>
                public TParallelCallEntry() {
                }

                /// <summary>
                /// Binds to dataRow, as Init with true does.
                /// </summary>
                public TParallelCallEntry(LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow)
                {
                    Init(dataRow, true);
                }

                public TParallelCallEntry(LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow, bool forUpdate)
                {
                    Init(dataRow, forUpdate);
                }

        #endregion

        #region ** public functions **

                public virtual void Init(LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow)
                {
                    Init(dataRow, true);
                }

                /// <summary>
                /// Copies the row's three columns into fields and, when forUpdate is true,
                /// registers the row so the entry can find it later.
                /// </summary>
                public virtual void Init(LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow, bool forUpdate)
                {
                    // DataRowStore.Instance.Add returns the key under which the row is kept;
                    // GetBoundDataRow and GetBoundDataSet look the row up by this key.
                    if (forUpdate)
                        this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                    else
                        this.m_DataRowId = Guid.Empty;
                    // EntryID is read here but never written back by CreateDataRow or
                    // ExecuteChanges.
                    this.m_EntryID = dataRow.EntryID;
                    this.m_UserID = dataRow.UserID;
                    this.m_Number = dataRow.Number;
                }

                /// <summary>
                /// Builds a row with the table's schema from the entry's fields.
                /// NewParallelCallsRow returns a row that is not yet in the table; AddToDataSet
                /// adds it.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow CreateDataRow(LanvaNex.Datamanager.DataSetUserView.ParallelCallsDataTable dataTable)
                {
                    LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow;
                dataRow = dataTable.NewParallelCallsRow();
                    // Only UserID and Number are filled; EntryID stays at whatever the new row
                    // holds by default.
                    dataRow.UserID = this.m_UserID;
                    dataRow.Number = this.m_Number;
                    return dataRow;
                }

                /// <summary>
                /// Passes SetNull as true.
                /// </summary>
                internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow)
                {
                    ExecuteChanges(ref dataRow, true);
                }

                /// <summary>
                /// Copies UserID and Number into dataRow, writing a column only when its value
                /// differs. If any step throws, the row is reverted with RejectChanges and the
                /// exception is passed on.
                /// </summary>
                internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow, bool SetNull)
                {
                LanvaNex.Datamanager.DataSetUserView dataSetbase = ((LanvaNex.Datamanager.DataSetUserView)(dataRow.Table.DataSet));
                    try
                    {
                        // Each comparison is made before the assignment so that a column whose
                        // value already matches is not written.
                        if (!this.m_UserID.Equals(dataRow.UserID))
                        {
                            dataRow.UserID = this.m_UserID;
                        }
                        // m_Number.Equals is called on the field, so a null m_Number throws here;
                        // the catch below then rolls the row back and rethrows.
                        if (!this.m_Number.Equals(dataRow.Number))
                        {
                            dataRow.Number = this.m_Number;
                        }
                    }
                    catch (Exception)
                    {
                        // RejectChanges returns the row to its state at the last AcceptChanges,
                        // which also undoes changes made before this call, not only the ones from
                        // this method.
                        if ((dataRow != null))
                        {
                            dataRow.RejectChanges();
                        }
                        throw;
                    }
                }

                public virtual LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow GetBoundDataRow()
                {
                    return GetBoundDataRow(true);
                }

                /// <summary>
                /// Looks up the row registered under m_DataRowId and returns it, after first
                /// copying the entry's fields into it when applyChanges is true.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow GetBoundDataRow(bool applyChanges)
                {
                    LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow = ((LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                    // Detached means the row is no longer in any table, so the entry can no longer
                    // be written back; the caller gets SDBConcurrencyException instead.
                    if ((dataRow.RowState == DataRowState.Detached))
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TParallelCallEntry is no longer valid.", false);
                    }
                    // A row in the Deleted state is returned as it is, since its current values
                    // cannot be written in ADO.NET.
                    if ((applyChanges && (dataRow.RowState != DataRowState.Deleted)))
                    {
                        ExecuteChanges(ref dataRow);
                    }
                    return dataRow;
                }

                /// <summary>
                /// Returns the dataset that owns the bound row. Any exception raised while
                /// resolving the key, the row, its table or the dataset is replaced by
                /// SDBConcurrencyException.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetUserView GetBoundDataSet()
                {
                    try
                    {
                        return ((LanvaNex.Datamanager.DataSetUserView)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                    }
                    catch (Exception)
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TParallelCallEntry is no longer valid.", false);
                    }
                }

                /// <summary>
                /// Builds a row against a new, empty DataSetUserView; the row is not added to any
                /// table, so its RowState is Detached.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow GetUnboundDataRow()
                {
                    LanvaNex.Datamanager.DataSetUserView ds = new LanvaNex.Datamanager.DataSetUserView();
                    return (CreateDataRow(ds.ParallelCalls));
                }

                /// <summary>
                /// Creates a row from the fields and adds it to dataSet.ParallelCalls, returning
                /// it. m_DataRowId is not changed, so the entry stays unbound afterwards.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUserView dataSet)
                {
                    LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow row = CreateDataRow(dataSet.ParallelCalls);
                    dataSet.ParallelCalls.AddParallelCallsRow(row);
                    return row;
                }

                /// <summary>
                /// GetBoundDataRow is called with applyChanges true, so the entry's fields are
                /// written into the row before it is deleted. For a row in the Added state,
                /// DataRow.Delete removes it from the table; otherwise it is marked Deleted.
                /// </summary>
                public virtual void Delete()
                {
                    LanvaNex.Datamanager.DataSetUserView.ParallelCallsRow dataRow = GetBoundDataRow();
                    dataRow.Delete();
                }

                /// <summary>
                /// Only the field changes; the row is updated on a later UpdateDataSet.
                /// </summary>
                public virtual void SetForeignKey(int valueUserID)
                {
                        m_UserID = valueUserID;
                }

        #endregion
          }

#endregion
    }

    /// <summary>
    /// Collection of phonebook entries for one DataSetIppbxServer, built and written back in the
    /// same way as TParallelCallEnum but over the PBXPhonebook table.
    /// </summary>
    [DataContract]
     public class TPBXPhonebookEnum : TEnum
    {

#region ** public attributes **

          /// <summary>
          /// Entries that UpdateDataSet turns into added or updated rows.
          /// </summary>
          [DataMember]
          public TPBXPhonebookEnum.TPBXPhonebookEntry[] PBXPhonebookEntries;
          [DataMember]
          public TPBXPhonebookEnum.TPBXPhonebookEntry[] PBXPhonebookDeletedEntries;

#endregion

#region ** public constructors **

          public TPBXPhonebookEnum() {
          }

          /// <summary>
          /// Passes forUpdate as true, though TPBXPhonebookEntry.Init ignores this flag.
          /// </summary>
          public TPBXPhonebookEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet):this(dataSet,true)
          {
          }

           /// <summary>
           /// One entry per row of dataSet.PBXPhonebook, in row order; with zero rows both arrays
           /// end up empty.
           /// </summary>
           public TPBXPhonebookEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet, bool forUpdate)

          {
              int i;
              for (i = 0; (i < dataSet.PBXPhonebook.Rows.Count); i++)
              {
                  this.objectList.Add(new TPBXPhonebookEnum.TPBXPhonebookEntry(((LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow)(dataSet.PBXPhonebook.Rows[i])), forUpdate));
              }
              this.PBXPhonebookEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.PBXPhonebookEntries[i] = ((TPBXPhonebookEnum.TPBXPhonebookEntry)(this.objectList[i]));
              }
              this.PBXPhonebookDeletedEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[0];
          }

          /// <summary>
          /// Each element must be a PBXPhonebookRow or the cast throws InvalidCastException.
          /// </summary>
          public TPBXPhonebookEnum(DataRow[] rows)
          {
              int i;
              for (i = 0; (i < rows.Length); i++)
              {
                  this.objectList.Add(new TPBXPhonebookEnum.TPBXPhonebookEntry(((LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow)(rows[i]))));
              }
              this.PBXPhonebookEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.PBXPhonebookEntries[i] = ((TPBXPhonebookEnum.TPBXPhonebookEntry)(this.objectList[i]));
              }
              this.PBXPhonebookDeletedEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[0];
          }

          public TPBXPhonebookEnum(DataRow[] rows, bool forUpdate)
          {
              int i;
              for (i = 0; (i < rows.Length); i++)
              {
                  this.objectList.Add(new TPBXPhonebookEnum.TPBXPhonebookEntry(((LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow)(rows[i])), forUpdate));
              }
              this.PBXPhonebookEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[this.objectList.Count];
              for (i = 0; (i < this.objectList.Count); i++)
              {
                  this.PBXPhonebookEntries[i] = ((TPBXPhonebookEnum.TPBXPhonebookEntry)(this.objectList[i]));
              }
              this.PBXPhonebookDeletedEntries = new TPBXPhonebookEnum.TPBXPhonebookEntry[0];
          }

#endregion

#region ** public functions **

          /// <summary>
          /// Same write-back order as TParallelCallEnum.UpdateDataSet. Since Init always leaves
          /// m_DataRowId at Guid.Empty, every entry built by this class's constructors takes the
          /// AddToDataSet branch and is added to ds as a new row.
          /// </summary>
          public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer ds)
          {
              int i;
              for (i = 0; (i < this.PBXPhonebookEntries.Length); i++)
              {
                  // An entry takes the GetBoundDataRow branch only if m_DataRowId was set to a
                  // non-empty key from outside.
                  if (this.PBXPhonebookEntries[i].m_DataRowId.Equals(Guid.Empty))
                  {
                      this.PBXPhonebookEntries[i].AddToDataSet(ref ds);
                  }
                  else
                  {
                      this.PBXPhonebookEntries[i].GetBoundDataRow();
                  }
              }
              for (i = 0; (i < this.PBXPhonebookDeletedEntries.Length); i++)
              {
                  // Deleted entries with an empty key are skipped, so they have no effect on ds.
                  if (!this.PBXPhonebookDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                  {
                      this.PBXPhonebookDeletedEntries[i].Delete();
                  }
              }
          }

          /// <summary>
          /// Deletes the rows of every live and deleted entry through each entry's GetBoundDataRow,
          /// so every entry needs a key that resolves to an attached row.
          /// </summary>
          public virtual void Delete()
          {
              int i;
              for (i = 0; (i < this.PBXPhonebookEntries.Length); i++)
              {
                  this.PBXPhonebookEntries[i].Delete();
              }
              for (i = 0; (i < this.PBXPhonebookDeletedEntries.Length); i++)
              {
                  this.PBXPhonebookDeletedEntries[i].Delete();
              }
          }

          /// <summary>
          /// Takes no value and calls the entry method, whose body is empty, so this leaves every
          /// entry unchanged.
          /// </summary>
          public virtual void SetForeignKey()
          {
              int i;
              for (i = 0; (i < this.PBXPhonebookEntries.Length); i++)
              {
                  PBXPhonebookEntries[i].SetForeignKey();
              }
          }

#endregion

#region ** public classes **

          /// <summary>
          /// Serializable copy of one PBXPhonebook row. Columns the row may hold as null are paired
          /// with an _Is_Null flag, and the value field is meaningful only when its flag is false.
          /// </summary>
          [DataContract]
         public class TPBXPhonebookEntry
          {

        #region ** public attributes **

                /// <summary>
                /// Init sets this to Guid.Empty, so it is non-empty only when set from outside.
                /// </summary>
                [DataMember]
                public System.Guid m_DataRowId;
                [DataMember]
                public int m_UserID;
                /// <summary>
                /// Init does not set this flag or m_Name_Is_Null; UserID and Name are copied as
                /// plain values.
                /// </summary>
                [DataMember]
                public bool m_UserID_Is_Null;
                [DataMember]
                public string m_Name;
                [DataMember]
                public bool m_Name_Is_Null;
                [DataMember]
                public string m_Number;
                [DataMember]
                public bool m_Number_Is_Null;
                [DataMember]
                public int m_Hide;
                [DataMember]
                public bool m_Hide_Is_Null;
                [DataMember]
                public bool m_Editable;
                [DataMember]
                public bool m_Editable_Is_Null;
                [DataMember]
                public string m_Description;
                [DataMember]
                public bool m_Description_Is_Null;
                [DataMember]
                public int m_EditableEntryID;
                [DataMember]
                public bool m_EditableEntryID_Is_Null;
                [DataMember]
                public short m_UserStatus;
                [DataMember]
                public bool m_UserStatus_Is_Null;

        #endregion

        #region ** public constructors **

                /// <summary>
                /// Every field stays at its default, including all _Is_Null flags at false.
                /// </summary>
                public TPBXPhonebookEntry() {
                }

                public TPBXPhonebookEntry(LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow)
                {
                    Init(dataRow, true);
                }

                public TPBXPhonebookEntry(LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow, bool forUpdate)
                {
                    Init(dataRow, forUpdate);
                }

        #endregion

        #region ** public functions **

                public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow)
                {
                    Init(dataRow, true);
                }

                /// <summary>
                /// Copies the row's columns into fields. The forUpdate argument is not read, so the
                /// entry is unbound no matter which overload or constructor was used.
                /// </summary>
                public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow, bool forUpdate)
                {
                    // No row is registered in DataRowStore here, which is why GetBoundDataRow and
                    // Delete need a key assigned elsewhere.
                    this.m_DataRowId = Guid.Empty;
                    this.m_UserID = dataRow.UserID;
                    this.m_Name = dataRow.Name;
                    // The flag is read first and the value only when it is not null, because
                    // reading a null column through the typed property throws
                    // StrongTypingException. The value field then keeps its previous content,
                    // which is its default on a new entry.
                    this.m_Number_Is_Null = dataRow.IsNumberNull();
                    if ((dataRow.IsNumberNull() == false))
                    {
                        this.m_Number = dataRow.Number;
                    }
                    this.m_Hide_Is_Null = dataRow.IsHideNull();
                    if ((dataRow.IsHideNull() == false))
                    {
                        this.m_Hide = dataRow.Hide;
                    }
                    this.m_Editable_Is_Null = dataRow.IsEditableNull();
                    if ((dataRow.IsEditableNull() == false))
                    {
                        this.m_Editable = dataRow.Editable;
                    }
                    this.m_Description_Is_Null = dataRow.IsDescriptionNull();
                    if ((dataRow.IsDescriptionNull() == false))
                    {
                        this.m_Description = dataRow.Description;
                    }
                    this.m_EditableEntryID_Is_Null = dataRow.IsEditableEntryIDNull();
                    if ((dataRow.IsEditableEntryIDNull() == false))
                    {
                        this.m_EditableEntryID = dataRow.EditableEntryID;
                    }
                    this.m_UserStatus_Is_Null = dataRow.IsUserStatusNull();
                    if ((dataRow.IsUserStatusNull() == false))
                    {
                        this.m_UserStatus = dataRow.UserStatus;
                    }
                }

                /// <summary>
                /// Builds a new detached row from the entry; only Name and UserStatus are filled,
                /// and the other columns keep the new row's defaults until AddToDataSet puts the
                /// row into a table.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow CreateDataRow(LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookDataTable dataTable)
                {
                    LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow;
                dataRow = dataTable.NewPBXPhonebookRow();
                    dataRow.Name = this.m_Name;
                    // UserStatus follows its null flag: with the flag set the column is made null,
                    // otherwise m_UserStatus is stored.
                    if ((this.m_UserStatus_Is_Null == true))
                    {
                        dataRow.SetUserStatusNull();
                    }
                    else
                    {
                        dataRow.UserStatus = this.m_UserStatus;
                    }
                    return dataRow;
                }

                internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow)
                {
                    ExecuteChanges(ref dataRow, true);
                }

                /// <summary>
                /// Writes Name and UserStatus into dataRow, touching a column only when its value
                /// differs, and reverts the row with RejectChanges before rethrowing if a step
                /// fails.
                /// </summary>
                internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow, bool SetNull)
                {
                LanvaNex.Datamanager.DataSetIppbxServer dataSetbase = ((LanvaNex.Datamanager.DataSetIppbxServer)(dataRow.Table.DataSet));
                    try
                    {
                        // A null m_Name throws on this Equals call, which leads to the rollback in
                        // the catch block.
                        if (!this.m_Name.Equals(dataRow.Name))
                        {
                            dataRow.Name = this.m_Name;
                        }
                        // With a value in the entry, the column is written when the row holds null
                        // or a different number. Example: entry 3, row 5 gives 3; entry 3, row 3
                        // writes nothing.
                        if ((this.m_UserStatus_Is_Null == false))
                        {
                            if (((dataRow.IsUserStatusNull() == true) 
                                        || (this.m_UserStatus.Equals(dataRow.UserStatus) == false)))
                            {
                                dataRow.UserStatus = this.m_UserStatus;
                            }
                        }
                        else
                            if ((dataRow.IsUserStatusNull() == false))
                            {
                                // A null in the entry clears the row only when SetNull is true.
                                // Example: entry null and row 3 gives null with SetNull true, and
                                // the row keeps 3 with SetNull false. The one-argument overload
                                // passes true.
                                if ((SetNull == true))
                                {
                                    dataRow.SetUserStatusNull();
                                }
                            }
                    }
                    catch (Exception)
                    {
                        // RejectChanges reverts every change made since the row's last
                        // AcceptChanges, not only those from this call.
                        if ((dataRow != null))
                        {
                            dataRow.RejectChanges();
                        }
                        throw;
                    }
                }

                public virtual LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow GetBoundDataRow()
                {
                    return GetBoundDataRow(true);
                }

                /// <summary>
                /// Resolves m_DataRowId through DataRowStore.Instance and, when applyChanges is
                /// true and the row is not Deleted, applies the entry's fields through
                /// ExecuteChanges before returning the row.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow GetBoundDataRow(bool applyChanges)
                {
                    LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow = ((LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                    // A detached row cannot be written back, so this is reported as
                    // SDBConcurrencyException.
                    if ((dataRow.RowState == DataRowState.Detached))
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPBXPhonebookEntry is no longer valid.", false);
                    }
                    if ((applyChanges && (dataRow.RowState != DataRowState.Deleted)))
                    {
                        ExecuteChanges(ref dataRow);
                    }
                    return dataRow;
                }

                /// <summary>
                /// Any exception while resolving the key and walking from row to table to dataset
                /// is replaced by SDBConcurrencyException.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetIppbxServer GetBoundDataSet()
                {
                    try
                    {
                        return ((LanvaNex.Datamanager.DataSetIppbxServer)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                    }
                    catch (Exception)
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPBXPhonebookEntry is no longer valid.", false);
                    }
                }

                /// <summary>
                /// The returned row belongs to a throwaway DataSetIppbxServer and is not added to
                /// its table.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow GetUnboundDataRow()
                {
                    LanvaNex.Datamanager.DataSetIppbxServer ds = new LanvaNex.Datamanager.DataSetIppbxServer();
                    return (CreateDataRow(ds.PBXPhonebook));
                }

                /// <summary>
                /// Adds the row to dataSet.PBXPhonebook; m_DataRowId stays Guid.Empty, so the entry
                /// is still unbound afterwards.
                /// </summary>
                public virtual LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow AddToDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer dataSet)
                {
                    LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow row = CreateDataRow(dataSet.PBXPhonebook);
                    dataSet.PBXPhonebook.AddPBXPhonebookRow(row);
                    return row;
                }

                /// <summary>
                /// The entry's values are applied to the row before it is deleted, since
                /// GetBoundDataRow is called with applyChanges true.
                /// </summary>
                public virtual void Delete()
                {
                    LanvaNex.Datamanager.DataSetIppbxServer.PBXPhonebookRow dataRow = GetBoundDataRow();
                    dataRow.Delete();
                }

                /// <summary>
                /// Has no body, so calling it has no effect on the entry.
                /// </summary>
                public virtual void SetForeignKey()
                {
                }

        #endregion
          }

#endregion
    }
}
