/*
 * Maps the rows of the active-calls table in IpPbxSrvRCW.DataSetActiveCalls to serializable
 * data-contract objects and back. TActiveCallEntry copies one row's columns into public fields,
 * each paired with an _Is_Null flag. From those fields it can build a new row, or write them onto
 * an existing row that it finds through DataRowStore by m_DataRowId. TActiveCallEnum builds a set
 * of entries from a data set or a row array and exposes them as ActiveCallsEntries, next to
 * ActiveCallsDeletedEntries. Its UpdateDataSet pushes the entries back: entries without a row id
 * become new rows, bound entries apply their fields to their stored rows, and bound deleted
 * entries delete their rows.
 */
namespace RenviLix.Transport.Admin {

[System.Runtime.Serialization.DataContractAttribute()]
public class TActiveCallEnum : TEnum {
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public TActiveCallEntry[] ActiveCallsEntries = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public TActiveCallEntry[] ActiveCallsDeletedEntries = null;
	
    /// <summary>
    /// Leaves both arrays null until they are assigned.
    /// </summary>
    public TActiveCallEnum() {}

	/// <summary>
	/// Defaults forUpdate to true.
	/// </summary>
	public TActiveCallEnum(IpPbxSrvRCW.DataSetActiveCalls dataSet) : this(dataSet, true) {}

	/// <summary>
	/// Builds one entry per row of dataSet.ActiveCalls, in table order; for a table of 3 rows,
	/// ActiveCallsEntries gets length 3 and ActiveCallsDeletedEntries gets length 0. Each new entry
	/// starts with an empty m_DataRowId, see Init.
	/// </summary>
	public TActiveCallEnum(IpPbxSrvRCW.DataSetActiveCalls dataSet, bool forUpdate) {
		for (int i = 0; i < dataSet.ActiveCalls.Rows.Count; i++) {
            this.objectList.Add(new TActiveCallEntry((IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow)dataSet.ActiveCalls.Rows[i], forUpdate));
		}
		ActiveCallsEntries = new TActiveCallEntry[objectList.Count];
		for (int i = 0; i < objectList.Count; i++) {
			ActiveCallsEntries[i] = (TActiveCallEntry) objectList[i];
		}
		ActiveCallsDeletedEntries = new TActiveCallEntry[0];
	}

	/// <summary>
	/// Same as the data-set constructor but over a row array; every element must be an
	/// ActiveCallsRow, or the cast throws InvalidCastException.
	/// </summary>
	public TActiveCallEnum(System.Data.DataRow[] rows) {
		for (int i = 0; i < rows.Length; i++) {
			// forUpdate reaches the entry as true through its one-argument constructor.
			this.objectList.Add(new TActiveCallEntry((IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow)rows[i]));
		}
		ActiveCallsEntries = new TActiveCallEntry[objectList.Count];
		for (int i = 0; i < objectList.Count; i++) {
			ActiveCallsEntries[i] = (TActiveCallEntry) objectList[i];
		}
		ActiveCallsDeletedEntries = new TActiveCallEntry[0];
	}

	/// <summary>
	/// Row-array variant that passes forUpdate on to each entry.
	/// </summary>
	public TActiveCallEnum(System.Data.DataRow[] rows, bool forUpdate) {
		for (int i = 0; i < rows.Length; i++) {
			this.objectList.Add(new TActiveCallEntry((IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow)rows[i], forUpdate));
		}
		ActiveCallsEntries = new TActiveCallEntry[objectList.Count];
		for (int i = 0; i < objectList.Count; i++) {
			ActiveCallsEntries[i] = (TActiveCallEntry) objectList[i];
		}
		ActiveCallsDeletedEntries = new TActiveCallEntry[0];
	}
	/// <summary>
	/// Works in two passes. Example: an entry with an empty m_DataRowId gets a new Added row in ds,
	/// while an entry with a stored id has GetBoundDataRow apply its differing fields to that row,
	/// or throw if the row is Detached. Then each deleted entry with a stored id deletes its row;
	/// deleted entries with an empty id are skipped.
	/// </summary>
	public virtual void UpdateDataSet(ref IpPbxSrvRCW.DataSetActiveCalls ds) {
		for (int i = 0; i < ActiveCallsEntries.Length; i++) {
			if (ActiveCallsEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
				ActiveCallsEntries[i].AddToDataSet(ref ds);
			}
			else {
				// The returned row is discarded; the call is made for the ExecuteChanges it runs
				// on the bound row.
				ActiveCallsEntries[i].GetBoundDataRow();
			}
		}
		for (int i = 0; i < ActiveCallsDeletedEntries.Length; i++) {
			if ((!ActiveCallsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))) {
				ActiveCallsDeletedEntries[i].Delete();
			}
		}
	}

	/// <summary>
	/// Each entry resolves its row through GetBoundDataRow, so every entry in both arrays needs an
	/// m_DataRowId that DataRowStore can resolve.
	/// </summary>
	public virtual void Delete() {
		for (int i = 0; i < ActiveCallsEntries.Length; i++) {
			ActiveCallsEntries[i].Delete();
		}
		for (int i = 0; i < ActiveCallsDeletedEntries.Length; i++) {
			ActiveCallsDeletedEntries[i].Delete();
		}
	}

	/// <summary>
	/// Forwards to current entries only; deleted entries are not visited.
	/// </summary>
	public virtual void SetForeignKey() {
		for (int i = 0; i < ActiveCallsEntries.Length; i++) {
			ActiveCallsEntries[i].SetForeignKey();
		}
	}



[System.Runtime.Serialization.DataContractAttribute()]
public class TActiveCallEntry {
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public System.Guid m_DataRowId;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_OriginationNumber = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_OriginationNumber_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_DestinationNumber = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_DestinationNumber_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_OriginationName = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_OriginationName_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_DestinationName = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_DestinationName_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_OriginationDeviceName = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_OriginationDeviceName_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_DestinationDeviceName = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_DestinationDeviceName_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public int m_CallStatus;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_CallStatus_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_Charges = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_Charges_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public System.DateTime m_Start;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_Start_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public long m_Duration;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_Duration_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_ProjectNumber = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_ProjectNumber_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_CalledNumber = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_CalledNumber_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public string m_CalledName = null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_CalledName_Is_Null;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public uint m_CallID;
	
	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool m_CallID_Is_Null;

	
    /// <summary>
    /// Leaves every flag false, so CreateDataRow on such an entry writes the field values instead
    /// of calling the Set...Null methods.
    /// </summary>
    public TActiveCallEntry() {}

	public TActiveCallEntry(IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow) {
		Init(dataRow, true);
	}

	public TActiveCallEntry(IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow, bool forUpdate) {
		Init(dataRow, forUpdate);
	}

	public virtual void Init(IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow) {
		Init(dataRow, true);
	}

	/// <summary>
	/// Copies a column only when the row reports it non-null, because reading a typed DataSet
	/// property of a null column throws StrongTypingException; that is why each read is guarded.
	/// </summary>
	public virtual void Init(IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow, bool forUpdate) {

			// An entry built from a row is unbound even if it was bound before, so UpdateDataSet
			// would add it as a new row unless an id is assigned afterwards.
			m_DataRowId = System.Guid.Empty;
			
			// When the column is null the field keeps its previous value, which on a fresh entry
			// is null.
			m_OriginationNumber_Is_Null = dataRow.IsOriginationNumberNull();
			if (!dataRow.IsOriginationNumberNull()) {
					m_OriginationNumber = dataRow.OriginationNumber;
			}
			
			m_DestinationNumber_Is_Null = dataRow.IsDestinationNumberNull();
			if (!dataRow.IsDestinationNumberNull()) {
					m_DestinationNumber = dataRow.DestinationNumber;
			}
			
			m_OriginationName_Is_Null = dataRow.IsOriginationNameNull();
			if (!dataRow.IsOriginationNameNull()) {
					m_OriginationName = dataRow.OriginationName;
			}
			
			m_DestinationName_Is_Null = dataRow.IsDestinationNameNull();
			if (!dataRow.IsDestinationNameNull()) {
					m_DestinationName = dataRow.DestinationName;
			}
			
			m_OriginationDeviceName_Is_Null = dataRow.IsOriginationDeviceNameNull();
			if (!dataRow.IsOriginationDeviceNameNull()) {
					m_OriginationDeviceName = dataRow.OriginationDeviceName;
			}
			
			m_DestinationDeviceName_Is_Null = dataRow.IsDestinationDeviceNameNull();
			if (!dataRow.IsDestinationDeviceNameNull()) {
					m_DestinationDeviceName = dataRow.DestinationDeviceName;
			}
			
			m_CallStatus_Is_Null = dataRow.IsCallStatusNull();
			if (!dataRow.IsCallStatusNull()) {
					m_CallStatus = dataRow.CallStatus;
			}
			
			m_Charges_Is_Null = dataRow.IsChargesNull();
			if (!dataRow.IsChargesNull()) {
					m_Charges = dataRow.Charges;
			}
			
			m_Start_Is_Null = dataRow.IsStartNull();
			if (!dataRow.IsStartNull()) {
					m_Start = dataRow.Start;
			}
			
			m_Duration_Is_Null = dataRow.IsDurationNull();
			if (!dataRow.IsDurationNull()) {
					m_Duration = dataRow.Duration;
			}
			
			m_ProjectNumber_Is_Null = dataRow.IsProjectNumberNull();
			if (!dataRow.IsProjectNumberNull()) {
					m_ProjectNumber = dataRow.ProjectNumber;
			}
			
			m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
			if (!dataRow.IsCalledNumberNull()) {
					m_CalledNumber = dataRow.CalledNumber;
			}
			
			m_CalledName_Is_Null = dataRow.IsCalledNameNull();
			if (!dataRow.IsCalledNameNull()) {
					m_CalledName = dataRow.CalledName;
			}
			
			m_CallID_Is_Null = dataRow.IsCallIDNull();
			if (!dataRow.IsCallIDNull()) {
					m_CallID = dataRow.CallID;
			}
	}

	/// <summary>
	/// Builds a row from dataTable's schema and fills it, mapping true flags to the typed
	/// Set...Null calls and copying every other field unchanged. The row is not added to the table,
	/// so it stays Detached until a caller adds it, as AddToDataSet does.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow CreateDataRow(IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsDataTable dataTable) {

		IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow = dataTable.NewActiveCallsRow();

		if (m_OriginationNumber_Is_Null) {
			dataRow.SetOriginationNumberNull();
		}
		else {
			dataRow.OriginationNumber = m_OriginationNumber;
		}
		if (m_DestinationNumber_Is_Null) {
			dataRow.SetDestinationNumberNull();
		}
		else {
			dataRow.DestinationNumber = m_DestinationNumber;
		}
		if (m_OriginationName_Is_Null) {
			dataRow.SetOriginationNameNull();
		}
		else {
			dataRow.OriginationName = m_OriginationName;
		}
		if (m_DestinationName_Is_Null) {
			dataRow.SetDestinationNameNull();
		}
		else {
			dataRow.DestinationName = m_DestinationName;
		}
		if (m_OriginationDeviceName_Is_Null) {
			dataRow.SetOriginationDeviceNameNull();
		}
		else {
			dataRow.OriginationDeviceName = m_OriginationDeviceName;
		}
		if (m_DestinationDeviceName_Is_Null) {
			dataRow.SetDestinationDeviceNameNull();
		}
		else {
			dataRow.DestinationDeviceName = m_DestinationDeviceName;
		}
		if (m_CallStatus_Is_Null) {
			dataRow.SetCallStatusNull();
		}
		else {
			dataRow.CallStatus = m_CallStatus;
		}
		if (m_Charges_Is_Null) {
			dataRow.SetChargesNull();
		}
		else {
			dataRow.Charges = m_Charges;
		}
		if (m_Start_Is_Null) {
			dataRow.SetStartNull();
		}
		else {
			dataRow.Start = m_Start;
		}
		if (m_Duration_Is_Null) {
			dataRow.SetDurationNull();
		}
		else {
			dataRow.Duration = m_Duration;
		}
		if (m_ProjectNumber_Is_Null) {
			dataRow.SetProjectNumberNull();
		}
		else {
			dataRow.ProjectNumber = m_ProjectNumber;
		}
		if (m_CalledNumber_Is_Null) {
			dataRow.SetCalledNumberNull();
		}
		else {
			dataRow.CalledNumber = m_CalledNumber;
		}
		if (m_CalledName_Is_Null) {
			dataRow.SetCalledNameNull();
		}
		else {
			dataRow.CalledName = m_CalledName;
		}
		if (m_CallID_Is_Null) {
			dataRow.SetCallIDNull();
		}
		else {
			dataRow.CallID = m_CallID;
		}

		return dataRow;
	}

	/// <summary>
	/// Defaults SetNull to true, so fields flagged null clear the row's column.
	/// </summary>
	internal virtual void ExecuteChanges(ref IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow) {
		ExecuteChanges(ref dataRow, true);
	}

	/// <summary>
	/// Brings an existing row in line with the entry, writing a column only when the row's value is
	/// null or differs. Example: m_Duration 90 against a row Duration of 60 writes 90, while equal
	/// values are left alone. When the entry field is flagged null and the row's value is not,
	/// SetNull true clears the column and SetNull false keeps it; for example, a null m_Charges
	/// then leaves Charges at its current text.
	/// </summary>
	internal virtual void ExecuteChanges(ref IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow, bool SetNull) {
		IpPbxSrvRCW.DataSetActiveCalls dataSet = (IpPbxSrvRCW.DataSetActiveCalls)dataRow.Table.DataSet;
		try {

			if (!m_OriginationNumber_Is_Null) {
				// A false flag needs a non-null string; with a null string, Equals throws and
				// control goes to the catch.
				if (dataRow.IsOriginationNumberNull() || (!m_OriginationNumber.Equals(dataRow.OriginationNumber))) {
					dataRow.OriginationNumber = m_OriginationNumber;
				}
			}
			else {
				if (!dataRow.IsOriginationNumberNull()) {
					if (SetNull) {
						dataRow.SetOriginationNumberNull();
					}
				}
			}

			if (!m_DestinationNumber_Is_Null) {
				if (dataRow.IsDestinationNumberNull() || (!m_DestinationNumber.Equals(dataRow.DestinationNumber))) {
					dataRow.DestinationNumber = m_DestinationNumber;
				}
			}
			else {
				if (!dataRow.IsDestinationNumberNull()) {
					if (SetNull) {
						dataRow.SetDestinationNumberNull();
					}
				}
			}

			if (!m_OriginationName_Is_Null) {
				if (dataRow.IsOriginationNameNull() || (!m_OriginationName.Equals(dataRow.OriginationName))) {
					dataRow.OriginationName = m_OriginationName;
				}
			}
			else {
				if (!dataRow.IsOriginationNameNull()) {
					if (SetNull) {
						dataRow.SetOriginationNameNull();
					}
				}
			}

			if (!m_DestinationName_Is_Null) {
				if (dataRow.IsDestinationNameNull() || (!m_DestinationName.Equals(dataRow.DestinationName))) {
					dataRow.DestinationName = m_DestinationName;
				}
			}
			else {
				if (!dataRow.IsDestinationNameNull()) {
					if (SetNull) {
						dataRow.SetDestinationNameNull();
					}
				}
			}

			if (!m_OriginationDeviceName_Is_Null) {
				if (dataRow.IsOriginationDeviceNameNull() || (!m_OriginationDeviceName.Equals(dataRow.OriginationDeviceName))) {
					dataRow.OriginationDeviceName = m_OriginationDeviceName;
				}
			}
			else {
				if (!dataRow.IsOriginationDeviceNameNull()) {
					if (SetNull) {
						dataRow.SetOriginationDeviceNameNull();
					}
				}
			}

			if (!m_DestinationDeviceName_Is_Null) {
				if (dataRow.IsDestinationDeviceNameNull() || (!m_DestinationDeviceName.Equals(dataRow.DestinationDeviceName))) {
					dataRow.DestinationDeviceName = m_DestinationDeviceName;
				}
			}
			else {
				if (!dataRow.IsDestinationDeviceNameNull()) {
					if (SetNull) {
						dataRow.SetDestinationDeviceNameNull();
					}
				}
			}

			if (!m_CallStatus_Is_Null) {
				if (dataRow.IsCallStatusNull() || (!m_CallStatus.Equals(dataRow.CallStatus))) {
					dataRow.CallStatus = m_CallStatus;
				}
			}
			else {
				if (!dataRow.IsCallStatusNull()) {
					if (SetNull) {
						dataRow.SetCallStatusNull();
					}
				}
			}

			if (!m_Charges_Is_Null) {
				if (dataRow.IsChargesNull() || (!m_Charges.Equals(dataRow.Charges))) {
					dataRow.Charges = m_Charges;
				}
			}
			else {
				if (!dataRow.IsChargesNull()) {
					if (SetNull) {
						dataRow.SetChargesNull();
					}
				}
			}

			if (!m_Start_Is_Null) {
				if (dataRow.IsStartNull() || (!m_Start.Equals(dataRow.Start))) {
					dataRow.Start = m_Start;
				}
			}
			else {
				if (!dataRow.IsStartNull()) {
					if (SetNull) {
						dataRow.SetStartNull();
					}
				}
			}

			if (!m_Duration_Is_Null) {
				if (dataRow.IsDurationNull() || (!m_Duration.Equals(dataRow.Duration))) {
					dataRow.Duration = m_Duration;
				}
			}
			else {
				if (!dataRow.IsDurationNull()) {
					if (SetNull) {
						dataRow.SetDurationNull();
					}
				}
			}

			if (!m_ProjectNumber_Is_Null) {
				if (dataRow.IsProjectNumberNull() || (!m_ProjectNumber.Equals(dataRow.ProjectNumber))) {
					dataRow.ProjectNumber = m_ProjectNumber;
				}
			}
			else {
				if (!dataRow.IsProjectNumberNull()) {
					if (SetNull) {
						dataRow.SetProjectNumberNull();
					}
				}
			}

			if (!m_CalledNumber_Is_Null) {
				if (dataRow.IsCalledNumberNull() || (!m_CalledNumber.Equals(dataRow.CalledNumber))) {
					dataRow.CalledNumber = m_CalledNumber;
				}
			}
			else {
				if (!dataRow.IsCalledNumberNull()) {
					if (SetNull) {
						dataRow.SetCalledNumberNull();
					}
				}
			}

			if (!m_CalledName_Is_Null) {
				if (dataRow.IsCalledNameNull() || (!m_CalledName.Equals(dataRow.CalledName))) {
					dataRow.CalledName = m_CalledName;
				}
			}
			else {
				if (!dataRow.IsCalledNameNull()) {
					if (SetNull) {
						dataRow.SetCalledNameNull();
					}
				}
			}

			if (!m_CallID_Is_Null) {
				if (dataRow.IsCallIDNull() || (!m_CallID.Equals(dataRow.CallID))) {
					dataRow.CallID = m_CallID;
				}
			}
			else {
				if (!dataRow.IsCallIDNull()) {
					if (SetNull) {
						dataRow.SetCallIDNull();
					}
				}
			}
			
		}
		catch (System.Exception) {
			// RejectChanges returns the row to its last accepted values, which also drops edits
			// made before this call. The bare throw then rethrows the original exception with its
			// stack trace.
			if (dataRow != null) {
				dataRow.RejectChanges();
			}
			throw;
		}
	}

	/// <summary>
	/// Applies the entry's fields to the row by default.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow GetBoundDataRow() {
		return GetBoundDataRow(true);
	}

	/// <summary>
	/// Looks the row up in DataRowStore by m_DataRowId. A Detached row is not in a table, and that
	/// is reported as SDBConcurrencyException. A Deleted row is returned without applying changes,
	/// since its current values can't be read or written. With applyChanges false, the row is
	/// returned untouched.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow GetBoundDataRow(bool applyChanges) {
        IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow;
		                dataRow = (IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;

		if (dataRow.RowState == System.Data.DataRowState.Detached) {
			throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TActiveCallEntry is no longer valid.", false);
		}
		
		if (applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted)) {
			ExecuteChanges(ref dataRow);
		}

		return dataRow;
	}

	/// <summary>
	/// Any exception from the lookup chain is replaced by SDBConcurrencyException, and the original
	/// exception is not kept.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls GetBoundDataSet() {
		try {
			return (IpPbxSrvRCW.DataSetActiveCalls)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
		}
		catch (System.Exception) {
			throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TActiveCallEntry is no longer valid.", false);
		}
	}

	/// <summary>
	/// Builds a copy of the entry inside a fresh, empty data set. The row is never added to that
	/// table, so it stays Detached and is not tied to m_DataRowId.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow GetUnboundDataRow() {
		IpPbxSrvRCW.DataSetActiveCalls dataSet = new IpPbxSrvRCW.DataSetActiveCalls();
		return CreateDataRow(dataSet.ActiveCalls);
	}

	/// <summary>
	/// Adds a new row built from the fields to dataSet, so its RowState becomes Added; m_DataRowId
	/// is not changed, so this call alone leaves the entry unbound.
	/// </summary>
	public virtual IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow AddToDataSet(ref IpPbxSrvRCW.DataSetActiveCalls dataSet) {
		IpPbxSrvRCW.DataSetActiveCalls.ActiveCallsRow dataRow = CreateDataRow(dataSet.ActiveCalls);
		dataSet.ActiveCalls.AddActiveCallsRow(dataRow);
		return dataRow;
	}

	public virtual void Delete() {
		// GetBoundDataRow() first applies the entry's fields, then the row is marked Deleted; a
		// row still in the Added state is removed from its table instead, as DataRow.Delete does.
		GetBoundDataRow().Delete();
	}

	public virtual void SetForeignKey() {
	}

}



}


}
