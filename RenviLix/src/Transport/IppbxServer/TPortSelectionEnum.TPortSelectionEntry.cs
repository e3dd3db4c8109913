/*
 * Carries one PortSelection row as a serializable entry and writes it back to a data set. Init
 * copies the columns into the fields, storing each nullable one as a value plus an _Is_Null flag.
 * When binding is asked for, it also stores the row in DataRowStore under a Guid. CreateDataRow
 * builds a new row from the fields, and ExecuteChanges updates the row found through that Guid.
 * Both write Number, PortID, the two trunk flags, Description and SuppressNumber, changing only
 * columns that differ or whose nullness differs.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{
	public partial class TPortSelectionEnum
	{
		[DataContract]
		public partial class TPortSelectionEntry
		{
			#region Data Contract

			/// <summary>
			/// Key into DataRowStore for the source row; Guid.Empty marks an unbound entry that the
			/// enclosing UpdateDataSet adds as new.
			/// </summary>
			[DataMember] public Guid m_DataRowId;
			[DataMember] public string m_Number;
			[DataMember] public bool m_Number_Is_Null;
			[DataMember] public int m_PortID;
			[DataMember] public bool m_PortID_Is_Null;
			[DataMember] public bool m_NumberIsConfiguredOnTrunk;
			[DataMember] public bool m_NumberIsConfiguredOnTrunk_Is_Null;
			[DataMember] public bool m_NumberIsConfiguredOnTrunkAmbiguous;
			[DataMember] public bool m_NumberIsConfiguredOnTrunkAmbiguous_Is_Null;
			[DataMember] public int m_MatchType;
			[DataMember] public bool m_MatchType_Is_Null;
			[DataMember] public string m_Description;
			[DataMember] public bool m_Description_Is_Null;
			[DataMember] public string m_SuppressNumber;
			[DataMember] public bool m_SuppressNumber_Is_Null;
			[DataMember] public string m_NetworkNumber;
			[DataMember] public bool m_NetworkNumber_Is_Null;
			#endregion

			#region Init Methods

			public virtual void Init(DataSetIppbxServer.PortSelectionRow dataRow)
			{
				Init(dataRow, true);
			}

			public virtual void Init(DataSetIppbxServer.PortSelectionRow dataRow, bool forUpdate)
			{
				// Bound to its row with forUpdate; else empty, so the entry counts as new.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;

				// The flag is set before the value, and a null column leaves the field at its
				// prior value, null for a fresh entry's string.
				m_Number_Is_Null = dataRow.IsNumberNull();
				if ( ! dataRow.IsNumberNull() )
				{
					m_Number = dataRow.Number;
				}

				// PortID is read with no null check, and m_PortID_Is_Null is not set here.
				m_PortID = dataRow.PortID;

				m_NumberIsConfiguredOnTrunk_Is_Null = dataRow.IsNumberIsConfiguredOnTrunkNull();
				if ( ! dataRow.IsNumberIsConfiguredOnTrunkNull() )
				{
					m_NumberIsConfiguredOnTrunk = dataRow.NumberIsConfiguredOnTrunk;
				}
				m_NumberIsConfiguredOnTrunkAmbiguous_Is_Null = dataRow.IsNumberIsConfiguredOnTrunkAmbiguousNull();
				if ( ! dataRow.IsNumberIsConfiguredOnTrunkAmbiguousNull() )
				{
					m_NumberIsConfiguredOnTrunkAmbiguous = dataRow.NumberIsConfiguredOnTrunkAmbiguous;
				}
				// MatchType and NetworkNumber are captured here, but neither CreateDataRow nor
				// ExecuteChanges below writes them.
				m_MatchType_Is_Null = dataRow.IsMatchTypeNull();
				if ( ! dataRow.IsMatchTypeNull() )
				{
					m_MatchType = dataRow.MatchType;
				}
				m_Description_Is_Null = dataRow.IsDescriptionNull();
				if ( ! dataRow.IsDescriptionNull() )
				{
					m_Description = dataRow.Description;
				}
				m_SuppressNumber_Is_Null = dataRow.IsSuppressNumberNull();
				if ( ! dataRow.IsSuppressNumberNull() )
				{
					m_SuppressNumber = dataRow.SuppressNumber;
				}
				m_NetworkNumber_Is_Null = dataRow.IsNetworkNumberNull();
				if ( ! dataRow.IsNetworkNumberNull() )
				{
					m_NetworkNumber = dataRow.NetworkNumber;
				}
			}
			#endregion

			#region CreateDataRow

			/// <summary>
			/// Columns not assigned here keep the values NewPortSelectionRow gives them, and the
			/// row stays detached until it is added.
			/// </summary>
			public virtual DataSetIppbxServer.PortSelectionRow CreateDataRow(DataSetIppbxServer.PortSelectionDataTable dataTable)
			{

				DataSetIppbxServer.PortSelectionRow newDataRow = dataTable.NewPortSelectionRow();

				// A true flag sets the column to null whatever the field holds.
				if (m_Number_Is_Null)
				{
					newDataRow.SetNumberNull();
				}
				else
				{
					newDataRow.Number = m_Number;
				}

				newDataRow.PortID = m_PortID;

				if (m_NumberIsConfiguredOnTrunk_Is_Null)
				{
					newDataRow.SetNumberIsConfiguredOnTrunkNull();
				}
				else
				{
					newDataRow.NumberIsConfiguredOnTrunk = m_NumberIsConfiguredOnTrunk;
				}
				if (m_NumberIsConfiguredOnTrunkAmbiguous_Is_Null)
				{
					newDataRow.SetNumberIsConfiguredOnTrunkAmbiguousNull();
				}
				else
				{
					newDataRow.NumberIsConfiguredOnTrunkAmbiguous = m_NumberIsConfiguredOnTrunkAmbiguous;
				}
				if (m_Description_Is_Null)
				{
					newDataRow.SetDescriptionNull();
				}
				else
				{
					newDataRow.Description = m_Description;
				}
				if (m_SuppressNumber_Is_Null)
				{
					newDataRow.SetSuppressNumberNull();
				}
				else
				{
					newDataRow.SuppressNumber = m_SuppressNumber;
				}

				return newDataRow;
			}
			#endregion

			#region ExecuteChanges

			internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortSelectionRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// SetNull false lets an entry null leave an existing row value in place; the
			/// one-argument overload passes true.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortSelectionRow dataRow, bool SetNull)
			{
				DataSetIppbxServer dataSet = (DataSetIppbxServer) dataRow.Table.DataSet;

				try
				{
				// string.Equals is ordinal and case-sensitive, so "ABC" against "abc" counts as a
				// change and is written.
				if ( ! m_Number_Is_Null)
				{
					if(dataRow.IsNumberNull() || !m_Number.Equals(dataRow.Number))
					{
						dataRow.Number = m_Number;
					}
				}
				else
				{
					// The column is cleared only if the row has a value and SetNull is true.
					// Example: entry null, row holding a number, SetNull true, so the column
					// becomes null.
					if(!dataRow.IsNumberNull())
					{
						if (SetNull)
						{
							dataRow.SetNumberNull();
						}
					}
				}

				// PortID is compared as a plain int, since it has no null handling here.
				if ( ! m_PortID.Equals(dataRow.PortID))
				{
					dataRow.PortID = m_PortID;
				}

				// Both trunk flags follow the same rule: a present value is written when the row
				// is null or different, and an entry null clears the column only under SetNull.
				if ( ! m_NumberIsConfiguredOnTrunk_Is_Null)
				{
					if(dataRow.IsNumberIsConfiguredOnTrunkNull() || !m_NumberIsConfiguredOnTrunk.Equals(dataRow.NumberIsConfiguredOnTrunk))
					{
						dataRow.NumberIsConfiguredOnTrunk = m_NumberIsConfiguredOnTrunk;
					}
				}
				else
				{
					if(!dataRow.IsNumberIsConfiguredOnTrunkNull())
					{
						if (SetNull)
						{
							dataRow.SetNumberIsConfiguredOnTrunkNull();
						}
					}
				}
				if ( ! m_NumberIsConfiguredOnTrunkAmbiguous_Is_Null)
				{
					if(dataRow.IsNumberIsConfiguredOnTrunkAmbiguousNull() || !m_NumberIsConfiguredOnTrunkAmbiguous.Equals(dataRow.NumberIsConfiguredOnTrunkAmbiguous))
					{
						dataRow.NumberIsConfiguredOnTrunkAmbiguous = m_NumberIsConfiguredOnTrunkAmbiguous;
					}
				}
				else
				{
					if(!dataRow.IsNumberIsConfiguredOnTrunkAmbiguousNull())
					{
						if (SetNull)
						{
							dataRow.SetNumberIsConfiguredOnTrunkAmbiguousNull();
						}
					}
				}
				if ( ! m_Description_Is_Null)
				{
					if(dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
					{
						dataRow.Description = m_Description;
					}
				}
				else
				{
					if(!dataRow.IsDescriptionNull())
					{
						if (SetNull)
						{
							dataRow.SetDescriptionNull();
						}
					}
				}
				if ( ! m_SuppressNumber_Is_Null)
				{
					if(dataRow.IsSuppressNumberNull() || !m_SuppressNumber.Equals(dataRow.SuppressNumber))
					{
						dataRow.SuppressNumber = m_SuppressNumber;
					}
				}
				else
				{
					if(!dataRow.IsSuppressNumberNull())
					{
						if (SetNull)
						{
							dataRow.SetSuppressNumberNull();
						}
					}
				}

				}
			catch (Exception)
			{
				// On failure the row is rolled back to its last accepted state, which also
				// discards earlier unaccepted edits, and the exception is rethrown.
				if (dataRow != null)
				{
					dataRow.RejectChanges();
				}
					throw;
				}
			}
			#endregion

			#region GetBoundDataRow

			public virtual DataSetIppbxServer.PortSelectionRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// A detached row is reported as SDBConcurrencyException. A deleted row is returned
			/// untouched, since writing its fields would throw.
			/// </summary>
			public virtual DataSetIppbxServer.PortSelectionRow GetBoundDataRow(bool applyChanges)
			{
				DataSetIppbxServer.PortSelectionRow dataRow = (DataSetIppbxServer.PortSelectionRow
					) DataRowStore.Instance[m_DataRowId].dataRow;

				if (dataRow.RowState == System.Data.DataRowState.Detached)
				{
					throw new SDBConcurrencyException(
						"TPortSelectionEntry is no longer valid.", false);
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
			/// Any failure while resolving the stored row, its table or its data set becomes
			/// SDBConcurrencyException.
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
						"TPortSelectionEntry is no longer valid.", false);
				}
			}
			#endregion

			#region GetUnboundDataRow

			/// <summary>
			/// The row is made in a temporary data set and never added to its table.
			/// </summary>
			public virtual DataSetIppbxServer.PortSelectionRow GetUnboundDataRow()
			{
				DataSetIppbxServer tempDataSet = new DataSetIppbxServer();
				return CreateDataRow(tempDataSet.PortSelection);
			}
			#endregion

			#region AddToDataSet

			/// <summary>
			/// Unlike GetUnboundDataRow, this appends the row to the given set's table so it is
			/// saved with that set.
			/// </summary>
			public virtual DataSetIppbxServer.PortSelectionRow AddToDataSet(ref DataSetIppbxServer dataSet)
			{
				DataSetIppbxServer.PortSelectionRow dataRow = CreateDataRow(dataSet.PortSelection);
				dataSet.PortSelection.AddPortSelectionRow(dataRow);
				return dataRow;
			}
			#endregion

			#region Delete

			/// <summary>
			/// GetBoundDataRow(true) writes pending values first, then the row is marked deleted.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}
			#endregion

			#region SetForeignKey

			/// <summary>
			/// Has no body, so the entry's PortID stays as it was loaded.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
			#endregion
		}

	}
}
