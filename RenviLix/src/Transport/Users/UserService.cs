/*
 * Moves rows of the InternalNumbersWithOwnersView and PublicNumbersWithOwnersView tables of a
 * DataSetUser into serializable objects and back. Each enum class holds an array of entries, one
 * per row, plus an array of entries to delete; each entry class is nested in its enum and copies
 * the row's columns into public fields. An entry built for update registers its row in
 * DataRowStore.Instance and keeps the returned Guid in m_DataRowId, which later calls use to find
 * that same row again. UpdateDataSet on an enum adds rows for unregistered entries, writes fields
 * back into registered rows through GetBoundDataRow and ExecuteChanges, and deletes the registered
 * rows listed as deleted.
 */
using LanvaNex.Datamanager;
using System;
using System.Data;

namespace RenviLix.Transport.Users
{
	/// <summary>
	/// Serializable set of internal-number entries; objectList only stages entries in the
	/// constructors before they are copied into InternalNumbersWithOwnersViewEntries.
	/// </summary>
	[System.Runtime.Serialization.DataContract()]
  public class TInternalNumbersWithOwnersViewEnum : TEnum
  {


    /// <summary>
    /// One entry per source row, in the order of the table or array given to the constructor.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
	 public  TInternalNumbersWithOwnersViewEntry[] InternalNumbersWithOwnersViewEntries;


    /// <summary>
    /// Every constructor sets this to an empty array, so only code that assigns the field puts
    /// entries here for UpdateDataSet to delete.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
	 public  TInternalNumbersWithOwnersViewEntry[] InternalNumbersWithOwnersViewDeletedEntries;


	/// <summary>
	/// Leaves both arrays null; UpdateDataSet and Delete read Length on both, and SetForeignKey on
	/// the first, so they must be set before those calls.
	/// </summary>
	public TInternalNumbersWithOwnersViewEnum() {}

	/// <summary>
	/// forUpdate defaults to true here, so every entry is bound to its row.
	/// </summary>
	public TInternalNumbersWithOwnersViewEnum(DataSetUser dataSet):this(dataSet, true)
	{
	}

	/// <summary>
	/// Walks the rows in index order, so a table with 0 rows yields two empty arrays rather than
	/// null; with forUpdate false every entry carries Guid.Empty and later counts as a new row.
	/// </summary>
	public TInternalNumbersWithOwnersViewEnum(DataSetUser dataSet, bool forUpdate)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < dataSet.InternalNumbersWithOwnersView.Rows.Count; l_Ctr++)
		{
			// The cast needs each row to be an InternalNumbersWithOwnersViewRow.
			objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)dataSet.InternalNumbersWithOwnersView.Rows[l_Ctr], forUpdate));
		}
		InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			InternalNumbersWithOwnersViewEntries[l_Ctr] = (TInternalNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
	}

	/// <summary>
	/// Entries made through the one-argument entry constructor are bound, the same as forUpdate
	/// true; a row of any other type makes the cast throw InvalidCastException.
	/// </summary>
	public TInternalNumbersWithOwnersViewEnum(DataRow[] rows)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < rows.Length; l_Ctr++)
		{
			objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)rows[l_Ctr]));
		}
		InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			InternalNumbersWithOwnersViewEntries[l_Ctr] = (TInternalNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
	}

	/// <summary>
	/// With forUpdate false no row in the array is registered in DataRowStore.
	/// </summary>
	public TInternalNumbersWithOwnersViewEnum(DataRow[] rows, bool forUpdate)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < rows.Length; l_Ctr++)
		{
			objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)rows[l_Ctr], forUpdate));
		}
		InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			InternalNumbersWithOwnersViewEntries[l_Ctr] = (TInternalNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
	}

	/// <summary>
	/// An unbound entry is appended to ds as a new row, while a bound entry is written into the row
	/// it came from, which may belong to a different DataSetUser than ds. Example: an enum built
	/// with forUpdate false from 3 rows holds 3 entries with Guid.Empty, so this call appends 3
	/// rows to ds and changes no existing row.
	/// </summary>
	public virtual void UpdateDataSet(ref DataSetUser ds)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < InternalNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			// An empty m_DataRowId means the entry has no bound row, so a new row is added.
			// Entries built by the constructors of this class without forUpdate take this branch.
			if(InternalNumbersWithOwnersViewEntries[l_Ctr].m_DataRowId.Equals(Guid.Empty))
			{
				InternalNumbersWithOwnersViewEntries[l_Ctr].AddToDataSet(ref ds);
			}
			else
			{
				// GetBoundDataRow applies changes by default, so this call copies the edited
				// fields into the bound row; it throws SDBConcurrencyException for a detached row,
				// leaving earlier entries already written.
				DataSetUser.InternalNumbersWithOwnersViewRow dr = InternalNumbersWithOwnersViewEntries[l_Ctr].GetBoundDataRow();
			}
		}
		// Deletions run after all additions and updates; an entry with Guid.Empty never had a row,
		// so it is skipped rather than looked up.
		for(l_Ctr = 0; l_Ctr < InternalNumbersWithOwnersViewDeletedEntries.Length; l_Ctr++)
		{
			if(! InternalNumbersWithOwnersViewDeletedEntries[l_Ctr].m_DataRowId.Equals(Guid.Empty))
			{
				InternalNumbersWithOwnersViewDeletedEntries[l_Ctr].Delete();
			}
		}
	}

	/// <summary>
	/// Makes no Guid.Empty check, so each entry in both arrays is looked up as bound.
	/// </summary>
	public virtual void Delete()
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < InternalNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			// Each entry first applies its field changes through GetBoundDataRow and then marks
			// its row deleted.
			InternalNumbersWithOwnersViewEntries[l_Ctr].Delete();
		}
		for(l_Ctr = 0; l_Ctr < InternalNumbersWithOwnersViewDeletedEntries.Length; l_Ctr++)
		{
			InternalNumbersWithOwnersViewDeletedEntries[l_Ctr].Delete();
		}
	}

	/// <summary>
	/// Each entry's SetForeignKey has an empty body, so this loop changes no data.
	/// </summary>
	public virtual void SetForeignKey()
	{
		for(int l_Ctr = 0; l_Ctr < InternalNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			InternalNumbersWithOwnersViewEntries[l_Ctr].SetForeignKey();
		}
	}

  /// <summary>
  /// Serializable copy of one view row; each column has a value field and an _Is_Null flag, and
  /// m_DataRowId can tie the copy to the live row it was read from.
  /// </summary>
  [System.Runtime.Serialization.DataContract()]
  public class TInternalNumbersWithOwnersViewEntry
  {
    /// <summary>
    /// Key returned by DataRowStore.Instance.Add when built for update; Guid.Empty marks an entry
    /// with no row, which UpdateDataSet adds as new.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
    public Guid m_DataRowId;

    /// <summary>
    /// Like m_OwnerID, m_IsGroup and m_PublicNumberList, this is read by Init but written back by
    /// neither CreateDataRow nor ExecuteChanges, so editing it changes no row.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
    public int m_InternalNumberID;
    /// <summary>
    /// Of the _Is_Null flags here, Init sets only m_IsGroup_Is_Null and m_PublicNumberList_Is_Null;
    /// the others keep their value, false on a new entry.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
    public bool m_InternalNumberID_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public string m_Number;
    [System.Runtime.Serialization.DataMember()]
    public bool m_Number_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_Hide;
    [System.Runtime.Serialization.DataMember()]
    public bool m_Hide_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public int m_OwnerID;
    [System.Runtime.Serialization.DataMember()]
    public bool m_OwnerID_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public string m_OwnerName;
    [System.Runtime.Serialization.DataMember()]
    public bool m_OwnerName_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_IsGroup;
    [System.Runtime.Serialization.DataMember()]
    public bool m_IsGroup_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public string m_PublicNumberList;
    [System.Runtime.Serialization.DataMember()]
    public bool m_PublicNumberList_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_IsFaxNumber;
    [System.Runtime.Serialization.DataMember()]
    public bool m_IsFaxNumber_Is_Null;

    /// <summary>
    /// m_DataRowId stays Guid.Empty, so UpdateDataSet treats such an entry as a new row.
    /// </summary>
    public TInternalNumbersWithOwnersViewEntry()
    {}

    public TInternalNumbersWithOwnersViewEntry(DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
    {
      Init(dataRow, true);
    }

    public TInternalNumbersWithOwnersViewEntry(DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool forUpdate)
    {
      Init(dataRow, forUpdate);
    }

    /// <summary>
    /// Re-reads every field and registers the row again, replacing m_DataRowId with the key Add
    /// returns.
    /// </summary>
    public virtual void Init(DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
    {
      Init(dataRow, true);
    }

    /// <summary>
    /// InternalNumberID, Number, Hide, OwnerID, OwnerName and IsFaxNumber are read without a null
    /// check; IsGroup and PublicNumberList are read only when the row holds a value.
    /// </summary>
    public virtual void Init(DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool forUpdate)
    {
      // With forUpdate the entry is bound to its row; without it the key is empty.
      if (forUpdate)
        m_DataRowId = DataRowStore.Instance.Add(dataRow);
      else
        m_DataRowId = Guid.Empty;
                m_InternalNumberID = dataRow.InternalNumberID;
                m_Number = dataRow.Number;
                m_Hide = dataRow.Hide;
                m_OwnerID = dataRow.OwnerID;
                m_OwnerName = dataRow.OwnerName;
                // When IsGroup is null the flag is true and m_IsGroup keeps its old value, false
                // on a new entry, so readers must check the flag first.
                m_IsGroup_Is_Null = ((dataRow.IsIsGroupNull()));
                if(! dataRow.IsIsGroupNull())
                {
            m_IsGroup = dataRow.IsGroup;
                }
                // On a new entry m_PublicNumberList stays null when the column is null.
                m_PublicNumberList_Is_Null = ((dataRow.IsPublicNumberListNull()));
                if(! dataRow.IsPublicNumberListNull())
                {
            m_PublicNumberList = dataRow.PublicNumberList;
                }
                m_IsFaxNumber = dataRow.IsFaxNumber;
                    }

    /// <summary>
    /// Fills a new row of dataTable from Number, Hide, OwnerName and IsFaxNumber only; the ID and
    /// other columns are not set here, and the row is not added to the table, which AddToDataSet
    /// does.
    /// </summary>
    public virtual DataSetUser.InternalNumbersWithOwnersViewRow CreateDataRow(DataSetUser.InternalNumbersWithOwnersViewDataTable dataTable)
    {
            DataSetUser.InternalNumbersWithOwnersViewRow dataRow = dataTable.NewInternalNumbersWithOwnersViewRow();
      dataRow.Number = m_Number;

      dataRow.Hide = m_Hide;

      dataRow.OwnerName = m_OwnerName;

      dataRow.IsFaxNumber = m_IsFaxNumber;

      return dataRow;
    }

    internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
    {
      ExecuteChanges(ref dataRow, true);
    }

    /// <summary>
    /// Writes each of the four round-tripped fields only when it differs from the row. If any step
    /// throws, RejectChanges returns the row to its last accepted values, dropping earlier edits
    /// too and detaching a row still in the Added state, and the exception is passed on.
    /// </summary>
    internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool SetNull)
    {
      DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;

      try
      {

                // Equals is an instance call, so a null m_Number raises NullReferenceException
                // here, which the catch turns into a rollback and rethrow.
                if (!m_Number.Equals(dataRow.Number))
                {
          dataRow.Number = m_Number;
                }
                if (!m_Hide.Equals(dataRow.Hide))
                {
          dataRow.Hide = m_Hide;
                }
                if (!m_OwnerName.Equals(dataRow.OwnerName))
                {
          dataRow.OwnerName = m_OwnerName;
                }
                if (!m_IsFaxNumber.Equals(dataRow.IsFaxNumber))
                {
          dataRow.IsFaxNumber = m_IsFaxNumber;
                }
            }
      catch(Exception)
      {
        if(dataRow != null)
        {
          dataRow.RejectChanges();
        } 
        throw;
      }
    }

    public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetBoundDataRow()
    {
            return GetBoundDataRow(true);
    }

        /// <summary>
        /// A Detached row, such as one removed from its table, raises SDBConcurrencyException
        /// because the entry can no longer be written back. A Deleted row is returned without
        /// ExecuteChanges, since ADO.NET throws when fields of a deleted row are set.
        /// </summary>
        public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetBoundDataRow(bool applyChanges)
        {
            DataSetUser.InternalNumbersWithOwnersViewRow dataRow = (DataSetUser.InternalNumbersWithOwnersViewRow)DataRowStore.Instance[m_DataRowId].dataRow;

            if (dataRow.RowState == DataRowState.Detached)
            {
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumbersWithOwnersViewEntry is no longer valid.", false);
            }

            if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
            {
                ExecuteChanges(ref dataRow);
                }

            return dataRow;
        }

        /// <summary>
        /// Any failure in the lookup or in following Table and DataSet is reported as
        /// SDBConcurrencyException, so a missing row looks the same as a stale entry.
        /// </summary>
        public virtual DataSetUser GetBoundDataSet()
    {
      try
      {
        return (DataSetUser)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
      }
      catch(Exception)
      {
        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumbersWithOwnersViewEntry is no longer valid.", false);
      }
    }

    /// <summary>
    /// The row belongs to a new, otherwise empty DataSetUser and is never added, so it stays
    /// detached and apart from any bound data set.
    /// </summary>
    public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetUnboundDataRow()
    {
      DataSetUser dataSet = new DataSetUser();
      return CreateDataRow (dataSet.InternalNumbersWithOwnersView);
    }

    /// <summary>
    /// The entry keeps its m_DataRowId and is not bound to the new row, so a second UpdateDataSet
    /// on the same unbound entry adds another row.
    /// </summary>
    public virtual DataSetUser.InternalNumbersWithOwnersViewRow AddToDataSet(ref DataSetUser dataSet)
    {
            DataSetUser.InternalNumbersWithOwnersViewRow dataRow = CreateDataRow(dataSet.InternalNumbersWithOwnersView);
      dataSet.InternalNumbersWithOwnersView.AddInternalNumbersWithOwnersViewRow(dataRow);
      return dataRow;
    }

    /// <summary>
    /// A row still in the Added state is removed outright by DataRow.Delete and becomes Detached,
    /// so a later GetBoundDataRow on this entry throws SDBConcurrencyException.
    /// </summary>
    public virtual void Delete()
    {
      DataSetUser.InternalNumbersWithOwnersViewRow dataRow = GetBoundDataRow();
      dataRow.Delete();
    }

    public virtual void SetForeignKey()
    {
    }
  }
}

	/// <summary>
	/// Same structure as the internal-number enum, over the PublicNumbersWithOwnersView table.
	/// </summary>
	[System.Runtime.Serialization.DataContract()]
  public class TPublicNumbersWithOwnersViewEnum : TEnum
  {


    [System.Runtime.Serialization.DataMember()]
	 public  TPublicNumbersWithOwnersViewEntry[] PublicNumbersWithOwnersViewEntries;


    /// <summary>
    /// Every constructor leaves this empty; only code that assigns it adds rows for UpdateDataSet
    /// to delete.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
	 public  TPublicNumbersWithOwnersViewEntry[] PublicNumbersWithOwnersViewDeletedEntries;


	/// <summary>
	/// Leaves both arrays null; UpdateDataSet and Delete read both lengths, so they must be set
	/// first.
	/// </summary>
	public TPublicNumbersWithOwnersViewEnum() {}

	public TPublicNumbersWithOwnersViewEnum(DataSetUser dataSet):this(dataSet, true)
	{
	}

	/// <summary>
	/// With forUpdate false no row is registered and every entry counts as a new row in
	/// UpdateDataSet.
	/// </summary>
	public TPublicNumbersWithOwnersViewEnum(DataSetUser dataSet, bool forUpdate)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < dataSet.PublicNumbersWithOwnersView.Rows.Count; l_Ctr++)
		{
			objectList.Add(new TPublicNumbersWithOwnersViewEntry((DataSetUser.PublicNumbersWithOwnersViewRow)dataSet.PublicNumbersWithOwnersView.Rows[l_Ctr], forUpdate));
		}
		PublicNumbersWithOwnersViewEntries = new TPublicNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			PublicNumbersWithOwnersViewEntries[l_Ctr] = (TPublicNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		PublicNumbersWithOwnersViewDeletedEntries = new TPublicNumbersWithOwnersViewEntry[0];
	}

	/// <summary>
	/// Entries made here are always bound; a row of another type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	public TPublicNumbersWithOwnersViewEnum(DataRow[] rows)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < rows.Length; l_Ctr++)
		{
			objectList.Add(new TPublicNumbersWithOwnersViewEntry((DataSetUser.PublicNumbersWithOwnersViewRow)rows[l_Ctr]));
		}
		PublicNumbersWithOwnersViewEntries = new TPublicNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			PublicNumbersWithOwnersViewEntries[l_Ctr] = (TPublicNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		PublicNumbersWithOwnersViewDeletedEntries = new TPublicNumbersWithOwnersViewEntry[0];
	}

	public TPublicNumbersWithOwnersViewEnum(DataRow[] rows, bool forUpdate)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < rows.Length; l_Ctr++)
		{
			objectList.Add(new TPublicNumbersWithOwnersViewEntry((DataSetUser.PublicNumbersWithOwnersViewRow)rows[l_Ctr], forUpdate));
		}
		PublicNumbersWithOwnersViewEntries = new TPublicNumbersWithOwnersViewEntry[objectList.Count];
		for(l_Ctr = 0; l_Ctr < objectList.Count; l_Ctr++)
		{
			PublicNumbersWithOwnersViewEntries[l_Ctr] = (TPublicNumbersWithOwnersViewEntry)objectList[l_Ctr];
		}
		PublicNumbersWithOwnersViewDeletedEntries = new TPublicNumbersWithOwnersViewEntry[0];
	}

	/// <summary>
	/// Example: 2 bound entries and 1 deleted entry with Guid.Empty lead to 2 GetBoundDataRow
	/// calls, no new rows in ds and no deletion.
	/// </summary>
	public virtual void UpdateDataSet(ref DataSetUser ds)
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < PublicNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			if(PublicNumbersWithOwnersViewEntries[l_Ctr].m_DataRowId.Equals(Guid.Empty))
			{
				PublicNumbersWithOwnersViewEntries[l_Ctr].AddToDataSet(ref ds);
			}
			else
			{
				// Called for its effect of applying the entry's fields to the bound row through
				// ExecuteChanges.
				DataSetUser.PublicNumbersWithOwnersViewRow dr = PublicNumbersWithOwnersViewEntries[l_Ctr].GetBoundDataRow();
			}
		}
		for(l_Ctr = 0; l_Ctr < PublicNumbersWithOwnersViewDeletedEntries.Length; l_Ctr++)
		{
			if(! PublicNumbersWithOwnersViewDeletedEntries[l_Ctr].m_DataRowId.Equals(Guid.Empty))
			{
				PublicNumbersWithOwnersViewDeletedEntries[l_Ctr].Delete();
			}
		}
	}

	/// <summary>
	/// Unlike UpdateDataSet, no Guid.Empty check is made, so each entry in both arrays is looked up
	/// as bound.
	/// </summary>
	public virtual void Delete()
	{
		int l_Ctr = 0;
		for(l_Ctr = 0; l_Ctr < PublicNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			PublicNumbersWithOwnersViewEntries[l_Ctr].Delete();
		}
		for(l_Ctr = 0; l_Ctr < PublicNumbersWithOwnersViewDeletedEntries.Length; l_Ctr++)
		{
			PublicNumbersWithOwnersViewDeletedEntries[l_Ctr].Delete();
		}
	}

	public virtual void SetForeignKey()
	{
		for(int l_Ctr = 0; l_Ctr < PublicNumbersWithOwnersViewEntries.Length; l_Ctr++)
		{
			PublicNumbersWithOwnersViewEntries[l_Ctr].SetForeignKey();
		}
	}

  /// <summary>
  /// Serializable copy of one public-number view row; except for the three public-number columns,
  /// each column is read only when the row holds a value, and its _Is_Null flag records whether it
  /// did.
  /// </summary>
  [System.Runtime.Serialization.DataContract()]
  public class TPublicNumbersWithOwnersViewEntry
  {
    [System.Runtime.Serialization.DataMember()]
    public Guid m_DataRowId;

    [System.Runtime.Serialization.DataMember()]
    public string m_PublicNumber;
    /// <summary>
    /// Init sets only the internal-number, owner and group flags; the three public-number flags
    /// keep their value, false on a new entry.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
    public bool m_PublicNumber_Is_Null;

    /// <summary>
    /// m_PublicNumberID, m_InternalNumberID, m_OwnerID and m_IsGroup are read from the row but
    /// never written back by CreateDataRow or ExecuteChanges.
    /// </summary>
    [System.Runtime.Serialization.DataMember()]
    public int m_PublicNumberID;
    [System.Runtime.Serialization.DataMember()]
    public bool m_PublicNumberID_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_PublicHide;
    [System.Runtime.Serialization.DataMember()]
    public bool m_PublicHide_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public string m_InternalNumber;
    [System.Runtime.Serialization.DataMember()]
    public bool m_InternalNumber_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public int m_InternalNumberID;
    [System.Runtime.Serialization.DataMember()]
    public bool m_InternalNumberID_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_InternalHide;
    [System.Runtime.Serialization.DataMember()]
    public bool m_InternalHide_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public int m_OwnerID;
    [System.Runtime.Serialization.DataMember()]
    public bool m_OwnerID_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public string m_OwnerName;
    [System.Runtime.Serialization.DataMember()]
    public bool m_OwnerName_Is_Null;

    [System.Runtime.Serialization.DataMember()]
    public bool m_IsGroup;
    [System.Runtime.Serialization.DataMember()]
    public bool m_IsGroup_Is_Null;

    public TPublicNumbersWithOwnersViewEntry()
    {}

    public TPublicNumbersWithOwnersViewEntry(DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
    {
      Init(dataRow, true);
    }

    public TPublicNumbersWithOwnersViewEntry(DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool forUpdate)
    {
      Init(dataRow, forUpdate);
    }

    public virtual void Init(DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
    {
      Init(dataRow, true);
    }

    public virtual void Init(DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool forUpdate)
    {
      // PublicNumber, PublicNumberID and PublicHide are read without a null check; each of the
      // other six columns is read only when present.
      if (forUpdate)
        m_DataRowId = DataRowStore.Instance.Add(dataRow);
      else
        m_DataRowId = Guid.Empty;
                m_PublicNumber = dataRow.PublicNumber;
                m_PublicNumberID = dataRow.PublicNumberID;
                m_PublicHide = dataRow.PublicHide;
                // A public number with no internal number has nulls in every internal number
                // and owner column, so those are read only when set, like IsGroup.
                m_InternalNumber_Is_Null = ((dataRow.IsInternalNumberNull()));
                if(! dataRow.IsInternalNumberNull())
                {
            m_InternalNumber = dataRow.InternalNumber;
                }
                m_InternalNumberID_Is_Null = ((dataRow.IsInternalNumberIDNull()));
                if(! dataRow.IsInternalNumberIDNull())
                {
            m_InternalNumberID = dataRow.InternalNumberID;
                }
                m_InternalHide_Is_Null = ((dataRow.IsInternalHideNull()));
                if(! dataRow.IsInternalHideNull())
                {
            m_InternalHide = dataRow.InternalHide;
                }
                m_OwnerID_Is_Null = ((dataRow.IsOwnerIDNull()));
                if(! dataRow.IsOwnerIDNull())
                {
            m_OwnerID = dataRow.OwnerID;
                }
                // A null OwnerName leaves m_OwnerName null on a new entry, which matters because
                // ExecuteChanges calls Equals on it.
                m_OwnerName_Is_Null = ((dataRow.IsOwnerNameNull()));
                if(! dataRow.IsOwnerNameNull())
                {
            m_OwnerName = dataRow.OwnerName;
                }
                m_IsGroup_Is_Null = ((dataRow.IsIsGroupNull()));
                if(! dataRow.IsIsGroupNull())
                {
            m_IsGroup = dataRow.IsGroup;
                }
                    }

    /// <summary>
    /// Writes PublicNumber, PublicHide, InternalNumber, InternalHide and OwnerName into a new row
    /// that is not yet added; when m_InternalHide_Is_Null is true, m_InternalHide's current value,
    /// false on a new entry, is written rather than a null.
    /// </summary>
    public virtual DataSetUser.PublicNumbersWithOwnersViewRow CreateDataRow(DataSetUser.PublicNumbersWithOwnersViewDataTable dataTable)
    {
            DataSetUser.PublicNumbersWithOwnersViewRow dataRow = dataTable.NewPublicNumbersWithOwnersViewRow();
      dataRow.PublicNumber = m_PublicNumber;

      dataRow.PublicHide = m_PublicHide;

      dataRow.InternalNumber = m_InternalNumber;

      dataRow.InternalHide = m_InternalHide;

      dataRow.OwnerName = m_OwnerName;

      return dataRow;
    }

    internal virtual void ExecuteChanges(ref DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
    {
      ExecuteChanges(ref dataRow, true);
    }

    /// <summary>
    /// Compares and writes the same five fields CreateDataRow sets, each only when it differs; on
    /// any exception the row's uncommitted edits are rejected and the exception rethrown.
    /// </summary>
    internal virtual void ExecuteChanges(ref DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool SetNull)
    {
      DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;

      try
      {

                if (!m_PublicNumber.Equals(dataRow.PublicNumber))
                {
          dataRow.PublicNumber = m_PublicNumber;
                }
                if (!m_PublicHide.Equals(dataRow.PublicHide))
                {
          dataRow.PublicHide = m_PublicHide;
                }
                // An entry read from a row with no internal number has a null m_InternalNumber, so
                // this Equals call throws NullReferenceException and the catch rolls the row back.
                if (!m_InternalNumber.Equals(dataRow.InternalNumber))
                {
          dataRow.InternalNumber = m_InternalNumber;
                }
                if (!m_InternalHide.Equals(dataRow.InternalHide))
                {
          dataRow.InternalHide = m_InternalHide;
                }
                if (!m_OwnerName.Equals(dataRow.OwnerName))
                {
          dataRow.OwnerName = m_OwnerName;
                }
            }
      catch(Exception)
      {
        if(dataRow != null)
        {
          dataRow.RejectChanges();
        } 
        throw;
      }
    }

    public virtual DataSetUser.PublicNumbersWithOwnersViewRow GetBoundDataRow()
    {
            return GetBoundDataRow(true);
    }

        /// <summary>
        /// A Detached row raises SDBConcurrencyException; a Deleted row is returned as it is,
        /// skipping ExecuteChanges.
        /// </summary>
        public virtual DataSetUser.PublicNumbersWithOwnersViewRow GetBoundDataRow(bool applyChanges)
        {
            DataSetUser.PublicNumbersWithOwnersViewRow dataRow = (DataSetUser.PublicNumbersWithOwnersViewRow)DataRowStore.Instance[m_DataRowId].dataRow;

            if (dataRow.RowState == DataRowState.Detached)
            {
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumbersWithOwnersViewEntry is no longer valid.", false);
            }

            if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
            {
                ExecuteChanges(ref dataRow);
                }

            return dataRow;
        }

        /// <summary>
        /// Wraps any lookup or navigation failure in SDBConcurrencyException.
        /// </summary>
        public virtual DataSetUser GetBoundDataSet()
    {
      try
      {
        return (DataSetUser)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
      }
      catch(Exception)
      {
        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumbersWithOwnersViewEntry is no longer valid.", false);
      }
    }

    /// <summary>
    /// The row belongs to a new DataSetUser and is never added, so it stays detached.
    /// </summary>
    public virtual DataSetUser.PublicNumbersWithOwnersViewRow GetUnboundDataRow()
    {
      DataSetUser dataSet = new DataSetUser();
      return CreateDataRow (dataSet.PublicNumbersWithOwnersView);
    }

    /// <summary>
    /// The entry stays unbound, so a second UpdateDataSet adds another row.
    /// </summary>
    public virtual DataSetUser.PublicNumbersWithOwnersViewRow AddToDataSet(ref DataSetUser dataSet)
    {
            DataSetUser.PublicNumbersWithOwnersViewRow dataRow = CreateDataRow(dataSet.PublicNumbersWithOwnersView);
      dataSet.PublicNumbersWithOwnersView.AddPublicNumbersWithOwnersViewRow(dataRow);
      return dataRow;
    }

    /// <summary>
    /// Fields are applied before deleting; an Added row becomes Detached, after which lookups
    /// through this entry throw SDBConcurrencyException.
    /// </summary>
    public virtual void Delete()
    {
      DataSetUser.PublicNumbersWithOwnersViewRow dataRow = GetBoundDataRow();
      dataRow.Delete();
    }

    /// <summary>
    /// Empty body, reached through the enum's SetForeignKey.
    /// </summary>
    public virtual void SetForeignKey()
    {
    }
  }
}

}
