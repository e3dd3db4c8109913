/*
 * Turns the rows of a typed Locations table into serializable entry objects and writes the
 * entries' edits back to a dataset. Each constructor wraps every row in a TLocationEntry, gathers
 * them in the inherited objectList, then copies them into the LocationsEntries array that is
 * actually serialized. When forUpdate is true, each entry registers its source row in DataRowStore
 * and keeps the returned Guid. UpdateDataSet later uses that key to choose between adding a new
 * row (key is Guid.Empty) and resolving the stored row so field differences are applied. Each
 * entry also carries its child public access prefix rows, which are written after the parent row
 * and deleted before it.
 */
namespace RenviLix.Transport.Locations
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using SWConfigDataSharedLib.Exceptions;
    using LanvaNex.Datamanager;

    [DataContract()]
    public class TLocationEnum: TEnum
    {
	/// <summary>
	/// Current entries: UpdateDataSet adds those whose key is Guid.Empty as new rows and updates
	/// the rows bound to the rest.
	/// </summary>
	[DataMember] public TLocationEntry[] LocationsEntries;
	/// <summary>
	/// Entries the caller has removed; every constructor here sets it to an empty array, and
	/// UpdateDataSet deletes only those still bound to a stored row.
	/// </summary>
	[DataMember] public TLocationEntry[] LocationsDeletedEntries;

	/// <summary>
	/// Both arrays stay null here, and UpdateDataSet, Delete and SetForeignKey index them directly,
	/// so they must be assigned first, for example by deserialization.
	/// </summary>
	public TLocationEnum ()
	    : base ()
	{
	}
	/// <summary>
	/// Uses forUpdate = true, so every row is registered in DataRowStore and can later be updated
	/// or deleted.
	/// </summary>
	public TLocationEnum (DataSetLocations dataSet)
	    : this (dataSet, true)
	{
	}
	/// <summary>
	/// With forUpdate false, each entry's key is Guid.Empty, so a later UpdateDataSet inserts it as
	/// a new row instead of updating the row it came from.
	/// </summary>
	public TLocationEnum (DataSetLocations dataSet, bool forUpdate)
	{
	    // Rows is read through the DataTable base, and each row is cast to LocationsRow; Init
	    // reads every column, so rows whose fields cannot be read fail here.
	    for (int i = 0; i < ((DataTable)dataSet.Locations).Rows.Count; i++)
	    {
		objectList.Add (new TLocationEntry (((DataSetLocations.LocationsRow)((DataTable)dataSet.Locations).Rows[i]), forUpdate));
	    }
	    // The list is copied into a fixed array because the array is the data member. Three rows
	    // give an array of length 3, in table order.
	    LocationsEntries = new TLocationEntry[objectList.Count];
	    for (int i = 0; i < objectList.Count; i++)
		LocationsEntries[i] = (TLocationEntry)objectList[i];
	    // An empty array rather than null lets UpdateDataSet and Delete loop zero times without a
	    // null check.
	    LocationsDeletedEntries = new TLocationEntry[0];
	}
	/// <summary>
	/// Takes any set of rows, such as a child-row lookup. Each row must be a LocationsRow or the
	/// cast throws. Entries are always registered, because Init defaults forUpdate to true.
	/// </summary>
	public TLocationEnum (DataRow [] rows)
	{
	    for (int i = 0; i < rows.Length; i++)
	    {
		objectList.Add (new TLocationEntry((DataSetLocations.LocationsRow)rows[i]));
	    }
	    LocationsEntries = new TLocationEntry[objectList.Count];
	    for (int i = 0; i < objectList.Count; i++)
		LocationsEntries[i] = (TLocationEntry)objectList[i];
	    LocationsDeletedEntries = new TLocationEntry[0];
	}
	/// <summary>
	/// Same as the overload above, but forUpdate decides whether each row is registered for later
	/// write-back.
	/// </summary>
	public TLocationEnum (DataRow [] rows, bool forUpdate)
	{
	    for (int i = 0; i < rows.Length; i++)
	    {
		objectList.Add (new TLocationEntry((DataSetLocations.LocationsRow)rows[i], forUpdate));
	    }
	    LocationsEntries = new TLocationEntry[objectList.Count];
	    for (int i = 0; i < objectList.Count; i++)
		LocationsEntries[i] = (TLocationEntry)objectList[i];
	    LocationsDeletedEntries = new TLocationEntry[0];
	}

	/// <summary>
	/// New entries are inserted into ds. Bound entries are written through GetBoundDataRow, whose
	/// result is discarded because the call is made for its side effect of running ExecuteChanges
	/// on the row in that row's own dataset.
	/// </summary>
	public virtual void UpdateDataSet (ref DataSetLocations ds)
	{
	    for (int i = 0; i < LocationsEntries.Length; i++)
	    {
		// Guid.Empty means the entry never had a stored row, so a fresh row is created from its
		// fields.
		if (LocationsEntries[i].m_DataRowId.Equals (Guid.Empty))
		    LocationsEntries[i].AddToDataSet (ref ds);
		else
		    LocationsEntries[i].GetBoundDataRow ();
	    }
	    for (int i = 0; i < LocationsDeletedEntries.Length; i++)
	    {
		// An entry with an empty key was never in a dataset, so there is no row to remove.
		if (!LocationsDeletedEntries[i].m_DataRowId.Equals (Guid.Empty))
		    LocationsDeletedEntries[i].Delete ();
	    }
	}
	/// <summary>
	/// Deletes both current and removed entries. Each entry deletes its child prefixes and then its
	/// own row, through the stored key.
	/// </summary>
	public virtual void Delete ()
	{
	    for (int i = 0; i < LocationsEntries.Length; i++)
		LocationsEntries[i].Delete ();
	    for (int i = 0; i < LocationsDeletedEntries.Length; i++)
		LocationsDeletedEntries[i].Delete ();
	}
	/// <summary>
	/// Passes the call to each current entry. TLocationEntry.SetForeignKey has an empty body, so
	/// this changes nothing unless an entry type overrides it.
	/// </summary>
	public virtual void SetForeignKey ()
	{
	    for (int i = 0; i < LocationsEntries.Length; i++)
		LocationsEntries[i].SetForeignKey();
	}
	/// <summary>
	/// Flat copy of one Locations row. Nullable columns have a value field plus an _Is_Null flag,
	/// and the value means something only when the flag is false.
	/// </summary>
	[DataContract()]
	public class TLocationEntry
	{
	    /// <summary>
	    /// Key into DataRowStore for the source row; Guid.Empty marks an entry that is not bound to
	    /// any row.
	    /// </summary>
	    [DataMember] public Guid m_DataRowId;
	    /// <summary>
	    /// Child prefix rows of this location, built with the same forUpdate setting as the entry.
	    /// </summary>
	    [DataMember] public TPublicAccessPrefixEnum m_TPublicAccessPrefixEnum;

	    /// <summary>
	    /// Copied from the row but never written back by CreateDataRow; AddToDataSet reads it back
	    /// from the table after the insert.
	    /// </summary>
	    [DataMember] public int m_LocationID;
	    [DataMember] public bool m_LocationID_Is_Null;

	    [DataMember] public string m_Name;
	    [DataMember] public bool m_Name_Is_Null;

	    [DataMember] public string m_LongDistCallPrefix;
	    [DataMember] public bool m_LongDistCallPrefix_Is_Null;

	    [DataMember] public string m_InternationalCallPrefix;
	    [DataMember] public bool m_InternationalCallPrefix_Is_Null;

	    [DataMember] public string m_CountryCode;
	    [DataMember] public bool m_CountryCode_Is_Null;

	    [DataMember] public string m_AreaCode;
	    [DataMember] public bool m_AreaCode_Is_Null;

	    [DataMember] public int m_TimeZoneDelta;
	    [DataMember] public bool m_TimeZoneDelta_Is_Null;

	    [DataMember] public DateTime m_BeginDayLightSavingTime;
	    [DataMember] public bool m_BeginDayLightSavingTime_Is_Null;

	    [DataMember] public DateTime m_EndDayLightSavingTime;
	    [DataMember] public bool m_EndDayLightSavingTime_Is_Null;

	    [DataMember] public int m_DayLightSavingTimeDelta;
	    [DataMember] public bool m_DayLightSavingTimeDelta_Is_Null;

	    [DataMember] public int m_TimeZoneIndex;
	    [DataMember] public bool m_TimeZoneIndex_Is_Null;

	    [DataMember] public int m_InternalNumberIDForUndeliverableCalls;
	    [DataMember] public bool m_InternalNumberIDForUndeliverableCalls_Is_Null;

	    [DataMember] public string m_Description;
	    [DataMember] public bool m_Description_Is_Null;

	    [DataMember] public string m_DefaultPublicAccessPrefix;
	    [DataMember] public bool m_DefaultPublicAccessPrefix_Is_Null;

	    [DataMember] public int m_MaxInterlocationCalls;
	    [DataMember] public bool m_MaxInterlocationCalls_Is_Null;

	    [DataMember] public string m_SystemTimeZoneID;
	    [DataMember] public bool m_SystemTimeZoneID_Is_Null;

	    [DataMember] public bool m_UndeliverableCallNumberNeedsConfigurarion;
	    [DataMember] public bool m_UndeliverableCallNumberNeedsConfigurarion_Is_Null;

	    [DataMember] public int m_ExternalNumberIDForUndeliverableCalls;
	    [DataMember] public bool m_ExternalNumberIDForUndeliverableCalls_Is_Null;

	    public TLocationEntry ()
	    {
	    }
	    public TLocationEntry (DataSetLocations.LocationsRow dataRow)
	    {
		Init(dataRow);
	    }
	    public TLocationEntry (DataSetLocations.LocationsRow dataRow, bool forUpdate)
	    {
		Init(dataRow, forUpdate);
	    }
	    public virtual void Init (DataSetLocations.LocationsRow dataRow)
	    {
		Init (dataRow, true);
	    }
	    /// <summary>
	    /// Non-nullable columns are read directly. Nullable ones are checked with IsXNull first,
	    /// because the typed getter throws on DBNull. When a column is null, its value field keeps
	    /// its default and its flag is true.
	    /// </summary>
	    public virtual void Init (DataSetLocations.LocationsRow dataRow, bool forUpdate)
	    {
		if (forUpdate)
		    m_DataRowId = DataRowStore.Instance.Add (dataRow);
		else
		    m_DataRowId = Guid.Empty;

		m_LocationID = dataRow.LocationID;
		m_Name = dataRow.Name;
		m_LongDistCallPrefix = dataRow.LongDistCallPrefix;
		m_InternationalCallPrefix = dataRow.InternationalCallPrefix;
		m_CountryCode = dataRow.CountryCode;
		m_AreaCode = dataRow.AreaCode;
		m_TimeZoneDelta = dataRow.TimeZoneDelta;
		// For example, a row with no daylight-saving start gives a flag of true and leaves
		// m_BeginDayLightSavingTime at DateTime.MinValue.
		m_BeginDayLightSavingTime_Is_Null = dataRow.IsBeginDayLightSavingTimeNull();
		if (!dataRow.IsBeginDayLightSavingTimeNull())
		    m_BeginDayLightSavingTime = dataRow.BeginDayLightSavingTime;
		m_EndDayLightSavingTime_Is_Null = dataRow.IsEndDayLightSavingTimeNull();
		if (!dataRow.IsEndDayLightSavingTimeNull())
		    m_EndDayLightSavingTime = dataRow.EndDayLightSavingTime;
		m_DayLightSavingTimeDelta_Is_Null = dataRow.IsDayLightSavingTimeDeltaNull();
		if (!dataRow.IsDayLightSavingTimeDeltaNull())
		    m_DayLightSavingTimeDelta = dataRow.DayLightSavingTimeDelta;
		m_TimeZoneIndex = dataRow.TimeZoneIndex;
		m_InternalNumberIDForUndeliverableCalls_Is_Null = dataRow.IsInternalNumberIDForUndeliverableCallsNull();
		if (!dataRow.IsInternalNumberIDForUndeliverableCallsNull())
		    m_InternalNumberIDForUndeliverableCalls = dataRow.InternalNumberIDForUndeliverableCalls;
		m_Description_Is_Null = dataRow.IsDescriptionNull();
		if (!dataRow.IsDescriptionNull())
		    m_Description = dataRow.Description;
		m_DefaultPublicAccessPrefix = dataRow.DefaultPublicAccessPrefix;
		m_MaxInterlocationCalls_Is_Null = dataRow.IsMaxInterlocationCallsNull();
		if (!dataRow.IsMaxInterlocationCallsNull())
		    m_MaxInterlocationCalls = dataRow.MaxInterlocationCalls;
		m_SystemTimeZoneID = dataRow.SystemTimeZoneID;
		m_UndeliverableCallNumberNeedsConfigurarion = dataRow.UndeliverableCallNumberNeedsConfigurarion;
		m_ExternalNumberIDForUndeliverableCalls_Is_Null = dataRow.IsExternalNumberIDForUndeliverableCallsNull();
		if (!dataRow.IsExternalNumberIDForUndeliverableCallsNull())
		    m_ExternalNumberIDForUndeliverableCalls = dataRow.ExternalNumberIDForUndeliverableCalls;
		DataRow [] rows;
		
		// Child rows come through the dataset relation from this location row. They are wrapped
		// with the same forUpdate, so their binding matches the parent's.
		DataRow [] xrows = dataRow.GetPublicAccessPrefixRows();
		rows = xrows;
		
		m_TPublicAccessPrefixEnum = new TPublicAccessPrefixEnum (rows, forUpdate);
	    }
	    /// <summary>
	    /// NewLocationsRow yields a detached row with the table's schema and defaults. It is filled
	    /// but not added; the caller decides whether to add it.
	    /// </summary>
	    public virtual DataSetLocations.LocationsRow CreateDataRow (DataSetLocations.LocationsDataTable dataTable)
	    {
		DataSetLocations.LocationsRow dataRow = dataTable.NewLocationsRow();
		
		// LocationID is not assigned, so the table supplies it when the row is added.
		dataRow.Name = m_Name;
		dataRow.LongDistCallPrefix = m_LongDistCallPrefix;
		dataRow.InternationalCallPrefix = m_InternationalCallPrefix;
		dataRow.CountryCode = m_CountryCode;
		dataRow.AreaCode = m_AreaCode;
		dataRow.TimeZoneDelta = m_TimeZoneDelta;
		// Each nullable column follows one pattern: a true flag stores DBNull, otherwise the value
		// is copied.
		if (m_BeginDayLightSavingTime_Is_Null)
		    dataRow.SetBeginDayLightSavingTimeNull();
		else
		    dataRow.BeginDayLightSavingTime = m_BeginDayLightSavingTime;
		if (m_EndDayLightSavingTime_Is_Null)
		    dataRow.SetEndDayLightSavingTimeNull();
		else
		    dataRow.EndDayLightSavingTime = m_EndDayLightSavingTime;
		if (m_DayLightSavingTimeDelta_Is_Null)
		    dataRow.SetDayLightSavingTimeDeltaNull();
		else
		    dataRow.DayLightSavingTimeDelta = m_DayLightSavingTimeDelta;
		dataRow.TimeZoneIndex = m_TimeZoneIndex;
		if (m_InternalNumberIDForUndeliverableCalls_Is_Null)
		    dataRow.SetInternalNumberIDForUndeliverableCallsNull();
		else
		    dataRow.InternalNumberIDForUndeliverableCalls = m_InternalNumberIDForUndeliverableCalls;
		if (m_Description_Is_Null)
		    dataRow.SetDescriptionNull();
		else
		    dataRow.Description = m_Description;
		dataRow.DefaultPublicAccessPrefix = m_DefaultPublicAccessPrefix;
		if (m_MaxInterlocationCalls_Is_Null)
		    dataRow.SetMaxInterlocationCallsNull();
		else
		    dataRow.MaxInterlocationCalls = m_MaxInterlocationCalls;
		dataRow.SystemTimeZoneID = m_SystemTimeZoneID;
		dataRow.UndeliverableCallNumberNeedsConfigurarion = m_UndeliverableCallNumberNeedsConfigurarion;
		if (m_ExternalNumberIDForUndeliverableCalls_Is_Null)
		    dataRow.SetExternalNumberIDForUndeliverableCallsNull();
		else
		    dataRow.ExternalNumberIDForUndeliverableCalls = m_ExternalNumberIDForUndeliverableCalls;

		return dataRow;
	    }
	    /// <summary>
	    /// Defaults SetNull to true, so a flag set on the entry clears the matching column in the
	    /// row.
	    /// </summary>
	    internal virtual void ExecuteChanges (ref DataSetLocations.LocationsRow dataRow)
	    {
		ExecuteChanges(ref dataRow, true);
	    }	
	    /// <summary>
	    /// Writes the entry's fields into the bound row, assigning a column only when its value
	    /// differs so that unchanged columns are left untouched.
	    /// </summary>
	    internal virtual void ExecuteChanges (ref DataSetLocations.LocationsRow dataRow, bool SetNull)
	    {
		DataSetLocations ds;
		// The row's own dataset is used so that child prefix updates land in the same dataset as
		// the parent row.
		ds = ((DataSetLocations)dataRow.Table.DataSet);
		try
		{
		    // Equals is called on the entry's value, so a null m_Name or other null string field
		    // throws here, and the catch then rejects the row's changes.
		    if (!m_Name.Equals(dataRow.Name ))
			dataRow.Name = m_Name;
		    if (!m_LongDistCallPrefix.Equals(dataRow.LongDistCallPrefix ))
			dataRow.LongDistCallPrefix = m_LongDistCallPrefix;
		    if (!m_InternationalCallPrefix.Equals(dataRow.InternationalCallPrefix ))
			dataRow.InternationalCallPrefix = m_InternationalCallPrefix;
		    if (!m_CountryCode.Equals(dataRow.CountryCode ))
			dataRow.CountryCode = m_CountryCode;
		    if (!m_AreaCode.Equals(dataRow.AreaCode ))
			dataRow.AreaCode = m_AreaCode;
		    if (!m_TimeZoneDelta.Equals(dataRow.TimeZoneDelta ))
			dataRow.TimeZoneDelta = m_TimeZoneDelta;
		    // Value present: write it when the row is null or holds a different value. Flag set:
		    // clear the column only if SetNull is true, otherwise keep the row's value.
		    if (!m_BeginDayLightSavingTime_Is_Null)
		    {
			if (dataRow.IsBeginDayLightSavingTimeNull() || !m_BeginDayLightSavingTime.Equals(dataRow.BeginDayLightSavingTime))
			    dataRow.BeginDayLightSavingTime = m_BeginDayLightSavingTime;
		    }
		    else
		    {
			if (!dataRow.IsBeginDayLightSavingTimeNull())
			    if (SetNull)
				dataRow.SetBeginDayLightSavingTimeNull();
		    }
		    if (!m_EndDayLightSavingTime_Is_Null)
		    {
			if (dataRow.IsEndDayLightSavingTimeNull() || !m_EndDayLightSavingTime.Equals(dataRow.EndDayLightSavingTime))
			    dataRow.EndDayLightSavingTime = m_EndDayLightSavingTime;
		    }
		    else
		    {
			if (!dataRow.IsEndDayLightSavingTimeNull())
			    if (SetNull)
				dataRow.SetEndDayLightSavingTimeNull();
		    }
		    if (!m_DayLightSavingTimeDelta_Is_Null)
		    {
			if (dataRow.IsDayLightSavingTimeDeltaNull() || !m_DayLightSavingTimeDelta.Equals(dataRow.DayLightSavingTimeDelta))
			    dataRow.DayLightSavingTimeDelta = m_DayLightSavingTimeDelta;
		    }
		    else
		    {
			if (!dataRow.IsDayLightSavingTimeDeltaNull())
			    if (SetNull)
				dataRow.SetDayLightSavingTimeDeltaNull();
		    }
		    if (!m_TimeZoneIndex.Equals(dataRow.TimeZoneIndex ))
			dataRow.TimeZoneIndex = m_TimeZoneIndex;
		    if (!m_InternalNumberIDForUndeliverableCalls_Is_Null)
		    {
			if (dataRow.IsInternalNumberIDForUndeliverableCallsNull() || !m_InternalNumberIDForUndeliverableCalls.Equals(dataRow.InternalNumberIDForUndeliverableCalls))
			    dataRow.InternalNumberIDForUndeliverableCalls = m_InternalNumberIDForUndeliverableCalls;
		    }
		    else
		    {
			if (!dataRow.IsInternalNumberIDForUndeliverableCallsNull())
			    if (SetNull)
				dataRow.SetInternalNumberIDForUndeliverableCallsNull();
		    }
		    if (!m_Description_Is_Null)
		    {
			if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
			    dataRow.Description = m_Description;
		    }
		    else
		    {
			if (!dataRow.IsDescriptionNull())
			    if (SetNull)
				dataRow.SetDescriptionNull();
		    }
		    if (!m_DefaultPublicAccessPrefix.Equals(dataRow.DefaultPublicAccessPrefix ))
			dataRow.DefaultPublicAccessPrefix = m_DefaultPublicAccessPrefix;
		    if (!m_MaxInterlocationCalls_Is_Null)
		    {
			if (dataRow.IsMaxInterlocationCallsNull() || !m_MaxInterlocationCalls.Equals(dataRow.MaxInterlocationCalls))
			    dataRow.MaxInterlocationCalls = m_MaxInterlocationCalls;
		    }
		    else
		    {
			if (!dataRow.IsMaxInterlocationCallsNull())
			    if (SetNull)
				dataRow.SetMaxInterlocationCallsNull();
		    }
		    if (!m_SystemTimeZoneID.Equals(dataRow.SystemTimeZoneID ))
			dataRow.SystemTimeZoneID = m_SystemTimeZoneID;
		    if (!m_UndeliverableCallNumberNeedsConfigurarion.Equals(dataRow.UndeliverableCallNumberNeedsConfigurarion ))
			dataRow.UndeliverableCallNumberNeedsConfigurarion = m_UndeliverableCallNumberNeedsConfigurarion;
		    if (!m_ExternalNumberIDForUndeliverableCalls_Is_Null)
		    {
			if (dataRow.IsExternalNumberIDForUndeliverableCallsNull() || !m_ExternalNumberIDForUndeliverableCalls.Equals(dataRow.ExternalNumberIDForUndeliverableCalls))
			    dataRow.ExternalNumberIDForUndeliverableCalls = m_ExternalNumberIDForUndeliverableCalls;
		    }
		    else
		    {
			if (!dataRow.IsExternalNumberIDForUndeliverableCallsNull())
			    if (SetNull)
				dataRow.SetExternalNumberIDForUndeliverableCallsNull();
		    }
		    // The child update runs inside the try, so a failure among the prefixes also rolls
		    // back this row.
		    if (m_TPublicAccessPrefixEnum != null)
			m_TPublicAccessPrefixEnum.UpdateDataSet(ref ds);
		}
		catch (Exception)
		{
		    if (dataRow != null)
			dataRow.RejectChanges ();
		    throw;
		}
	    }
	    public virtual DataSetLocations.LocationsRow GetBoundDataRow ()
	    {
		return GetBoundDataRow(true);
	    }
	    /// <summary>
	    /// Resolves the stored row by key. A detached row means it was removed from its table,
	    /// which is reported as a concurrency exception. A row marked Deleted is returned without
	    /// edits, because writing to a deleted row throws.
	    /// </summary>
	    public virtual DataSetLocations.LocationsRow GetBoundDataRow (bool applyChanges)
	    {
		DataSetLocations.LocationsRow dataRow = (DataSetLocations.LocationsRow)DataRowStore.Instance[m_DataRowId].dataRow;
		if (dataRow.RowState == DataRowState.Detached)
		    throw new SDBConcurrencyException ("TLocationEntry is no longer valid.", false);
		if (applyChanges && dataRow.RowState != DataRowState.Deleted)
		    ExecuteChanges(ref dataRow);
		return dataRow;
	    }
	    /// <summary>
	    /// Any failure, such as an unknown key or a row with no table or dataset, is turned into
	    /// the same concurrency exception.
	    /// </summary>
	    public virtual DataSetLocations GetBoundDataSet ()
	    {
		try
		{
		    return (DataSetLocations)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
		}
		catch (Exception)
		{
		    throw new SDBConcurrencyException ("TLocationEntry is no longer valid.", false);
		}
	    }
	    /// <summary>
	    /// Builds the row in a new, empty dataset and leaves it detached, so its values can be read
	    /// without touching any bound data.
	    /// </summary>
	    public virtual DataSetLocations.LocationsRow GetUnboundDataRow()
	    {
		DataSetLocations ds = new DataSetLocations();
		return CreateDataRow(ds.Locations);
	    }
	    /// <summary>
	    /// The row is added before the children are processed, because the children's foreign key
	    /// is the LocationID assigned on add. m_DataRowId is not set here, so the entry itself
	    /// stays unbound.
	    /// </summary>
	    public virtual DataSetLocations.LocationsRow AddToDataSet (ref DataSetLocations dataSet)
	    {
		DataSetLocations.LocationsRow dataRow = CreateDataRow(dataSet.Locations);

		dataSet.Locations.AddLocationsRow (dataRow);
		// Reads back the key the table assigned, so the entry reflects the inserted row.
		m_LocationID = dataRow.LocationID;
		if (m_TPublicAccessPrefixEnum != null)
		{
		    m_TPublicAccessPrefixEnum.SetForeignKey(dataRow.LocationID);
		    m_TPublicAccessPrefixEnum.UpdateDataSet(ref dataSet);
		}
		return dataRow;
	    }
	    /// <summary>
	    /// The row is resolved without applying pending changes, so prefixes the client added or
	    /// removed are not written first; it fails if the entry is detached. The child prefixes
	    /// are deleted before the parent row.
	    /// </summary>
	    public virtual void Delete ()
	    {
		DataSetLocations.LocationsRow dataRow = GetBoundDataRow(false);
		if (m_TPublicAccessPrefixEnum != null)
		    m_TPublicAccessPrefixEnum.Delete();
		dataRow.Delete();
	    }
	    /// <summary>
	    /// Has no body; TLocationEnum.SetForeignKey reaches entries only through this method.
	    /// </summary>
	    public virtual void SetForeignKey ()
	    {
	    }
	}
    }
}
