/*
 * Carries one PortPublicNumbers row as a serializable entry and writes it back to a data set. Init
 * copies the row's columns into the fields. When binding is asked for, it also stores the row in
 * DataRowStore and keeps the returned Guid in m_DataRowId. GetBoundDataRow later finds that row by
 * the Guid and calls ExecuteChanges, which copies back only the fields that differ from the row.
 * CreateDataRow, GetUnboundDataRow and AddToDataSet build a fresh row from the fields instead.
 * UserID and GroupID travel as a value plus an _Is_Null flag, so a database null survives
 * serialization.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{
	public partial class TPortPublicNumberEnum
	{
		[DataContract]
		public partial class TPortPublicNumberEntry
		{
			#region Data Contract

			/// <summary>
			/// Key into DataRowStore for the source row; Guid.Empty means the entry is not bound,
			/// and the enclosing UpdateDataSet then adds it as a new row.
			/// </summary>
			[DataMember] public Guid m_DataRowId;
			[DataMember] public bool m_HidePublic;
			/// <summary>
			/// Each _Is_Null flag pairs with the field above it; Init sets only the UserID and
			/// GroupID flags.
			/// </summary>
			[DataMember] public bool m_HidePublic_Is_Null;
			[DataMember] public string m_PublicNumber;
			[DataMember] public bool m_PublicNumber_Is_Null;
			[DataMember] public string m_InternalNumber;
			[DataMember] public bool m_InternalNumber_Is_Null;
			[DataMember] public bool m_HideInternal;
			[DataMember] public bool m_HideInternal_Is_Null;
			[DataMember] public int m_UserID;
			[DataMember] public bool m_UserID_Is_Null;
			[DataMember] public int m_GroupID;
			[DataMember] public bool m_GroupID_Is_Null;
			[DataMember] public int m_PortID;
			[DataMember] public bool m_PortID_Is_Null;
			#endregion

			#region Init Methods

			public virtual void Init(DataSetIppbxServer.PortPublicNumbersRow dataRow)
			{
				Init(dataRow, true);
			}

			public virtual void Init(DataSetIppbxServer.PortPublicNumbersRow dataRow, bool forUpdate)
			{
				// With forUpdate the entry is bound to its row; without it the id is empty.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;

				m_HidePublic = dataRow.HidePublic;

				m_PublicNumber = dataRow.PublicNumber;

				m_InternalNumber = dataRow.InternalNumber;

				m_HideInternal = dataRow.HideInternal;

				// The flag is recorded first and the value is copied only when present, so a null
				// UserID leaves m_UserID at its prior value, 0 for a fresh entry.
				m_UserID_Is_Null = dataRow.IsUserIDNull();
				if ( ! dataRow.IsUserIDNull() )
				{
					m_UserID = dataRow.UserID;
				}
				m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if ( ! dataRow.IsGroupIDNull() )
				{
					m_GroupID = dataRow.GroupID;
				}

				m_PortID = dataRow.PortID;

			}
			#endregion

			#region CreateDataRow

			/// <summary>
			/// The new row is detached until a caller adds it to the table, as AddToDataSet does.
			/// </summary>
			public virtual DataSetIppbxServer.PortPublicNumbersRow CreateDataRow(DataSetIppbxServer.PortPublicNumbersDataTable dataTable)
			{

				DataSetIppbxServer.PortPublicNumbersRow newDataRow = dataTable.NewPortPublicNumbersRow();

				newDataRow.HidePublic = m_HidePublic;

				newDataRow.PublicNumber = m_PublicNumber;

				newDataRow.InternalNumber = m_InternalNumber;

				newDataRow.HideInternal = m_HideInternal;

				// The flag decides: with m_UserID_Is_Null true, whatever m_UserID holds is not
				// written and the column is set to null.
				if (m_UserID_Is_Null)
				{
					newDataRow.SetUserIDNull();
				}
				else
				{
					newDataRow.UserID = m_UserID;
				}
				if (m_GroupID_Is_Null)
				{
					newDataRow.SetGroupIDNull();
				}
				else
				{
					newDataRow.GroupID = m_GroupID;
				}

				newDataRow.PortID = m_PortID;

				return newDataRow;
			}
			#endregion

			#region ExecuteChanges

			internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortPublicNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Assigns only columns whose values differ, so a column that already matches is left
			/// untouched.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortPublicNumbersRow dataRow, bool SetNull)
			{
				DataSetIppbxServer dataSet = (DataSetIppbxServer) dataRow.Table.DataSet;

				try
				{
				if ( ! m_HidePublic.Equals(dataRow.HidePublic))
				{
					dataRow.HidePublic = m_HidePublic;
				}

				if ( ! m_PublicNumber.Equals(dataRow.PublicNumber))
				{
					dataRow.PublicNumber = m_PublicNumber;
				}

				if ( ! m_InternalNumber.Equals(dataRow.InternalNumber))
				{
					dataRow.InternalNumber = m_InternalNumber;
				}

				if ( ! m_HideInternal.Equals(dataRow.HideInternal))
				{
					dataRow.HideInternal = m_HideInternal;
				}

				// A present value is written when the row is null or different; an entry null
				// clears the column only when SetNull is true. Example: entry UserID null, row
				// UserID 7, SetNull false, so the row keeps 7.
				if ( ! m_UserID_Is_Null)
				{
					if(dataRow.IsUserIDNull() || !m_UserID.Equals(dataRow.UserID))
					{
						dataRow.UserID = m_UserID;
					}
				}
				else
				{
					if(!dataRow.IsUserIDNull())
					{
						if (SetNull)
						{
							dataRow.SetUserIDNull();
						}
					}
				}
				if ( ! m_GroupID_Is_Null)
				{
					if(dataRow.IsGroupIDNull() || !m_GroupID.Equals(dataRow.GroupID))
					{
						dataRow.GroupID = m_GroupID;
					}
				}
				else
				{
					if(!dataRow.IsGroupIDNull())
					{
						if (SetNull)
						{
							dataRow.SetGroupIDNull();
						}
					}
				}

				if ( ! m_PortID.Equals(dataRow.PortID))
				{
					dataRow.PortID = m_PortID;
				}

				}
			catch (Exception)
			{
				// RejectChanges rolls the row back to its last accepted values, which also drops
				// edits made before this call, and then the exception is rethrown.
				if (dataRow != null)
				{
					dataRow.RejectChanges();
				}
					throw;
				}
			}
			#endregion

			#region GetBoundDataRow

			public virtual DataSetIppbxServer.PortPublicNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// A detached row was removed from its table and is reported as
			/// SDBConcurrencyException. A deleted row is returned without changes, because ADO.NET
			/// throws when a deleted row's fields are written.
			/// </summary>
			public virtual DataSetIppbxServer.PortPublicNumbersRow GetBoundDataRow(bool applyChanges)
			{
				DataSetIppbxServer.PortPublicNumbersRow dataRow = (DataSetIppbxServer.PortPublicNumbersRow
					) DataRowStore.Instance[m_DataRowId].dataRow;

				if (dataRow.RowState == System.Data.DataRowState.Detached)
				{
					throw new SDBConcurrencyException(
						"TPortPublicNumberEntry is no longer valid.", false);
				}
				if (applyChanges && dataRow.RowState != System.Data.DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			#endregion

			#region GetBoundDataSet

			/// <summary>
			/// Any exception while resolving the stored row, its table or its data set is rethrown
			/// as SDBConcurrencyException.
			/// </summary>
			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					return  (DataSetIppbxServer) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException(
						"TPortPublicNumberEntry is no longer valid.", false);
				}
			}
			#endregion

			#region GetUnboundDataRow

			/// <summary>
			/// The row belongs to a throwaway data set and is never added to its table.
			/// </summary>
			public virtual DataSetIppbxServer.PortPublicNumbersRow GetUnboundDataRow()
			{
				DataSetIppbxServer tempDataSet = new DataSetIppbxServer();
				return CreateDataRow(tempDataSet.PortPublicNumbers);
			}
			#endregion

			#region AddToDataSet

			public virtual DataSetIppbxServer.PortPublicNumbersRow AddToDataSet(ref DataSetIppbxServer dataSet)
			{
				DataSetIppbxServer.PortPublicNumbersRow dataRow = CreateDataRow(dataSet.PortPublicNumbers);
				dataSet.PortPublicNumbers.AddPortPublicNumbersRow(dataRow);
				return dataRow;
			}
			#endregion

			#region Delete

			/// <summary>
			/// Goes through GetBoundDataRow(true), so pending field values are written before the
			/// row is marked deleted; a detached row throws first.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}
			#endregion

			#region SetForeignKey

			/// <summary>
			/// Only sets the field; a bound row gets the new PortID at its next ExecuteChanges.
			/// </summary>
			public virtual void SetForeignKey(int valuePortID)
			{
				m_PortID = valuePortID;
			}
			#endregion
		}

	}
}
