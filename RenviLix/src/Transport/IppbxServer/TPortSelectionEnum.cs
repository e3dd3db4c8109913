/*
 * Turns a set of PortSelection rows into an array of serializable entries and applies that array
 * back to a data set. Each constructor stages entries in the inherited objectList, then copies
 * them to PortSelectionEntries and starts the deleted-entries array empty. UpdateDataSet adds
 * unbound entries as new rows, syncs bound ones through GetBoundDataRow, and deletes the rows of
 * bound entries in the deleted array.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{
	[DataContract]
	public partial class TPortSelectionEnum : TEnum
	{
		#region Constructors

		public TPortSelectionEnum()
		{
		}

		public TPortSelectionEnum(DataSetIppbxServer dataSet)
			: this(dataSet, true)
		{
		}

		/// <summary>
		/// With forUpdate false the entries carry Guid.Empty, so UpdateDataSet appends them as new
		/// rows instead of updating their sources.
		/// </summary>
		public TPortSelectionEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{

			for (int i=0; i < dataSet.PortSelection.Rows.Count; i++)
			{

				objectList.Add(new TPortSelectionEnum.TPortSelectionEntry((DataSetIppbxServer.PortSelectionRow)dataSet.PortSelection.Rows[i], forUpdate));

			}

			PortSelectionEntries = new TPortSelectionEnum.TPortSelectionEntry[ objectList.Count ];

			for (int i=0; i < objectList.Count; i++)
			{
				PortSelectionEntries[i] = (TPortSelectionEnum.TPortSelectionEntry) objectList[i];
			}
			PortSelectionDeletedEntries = new TPortSelectionEnum.TPortSelectionEntry[0];
		}

		/// <summary>
		/// Entries made here are always bound; any row that is not a PortSelectionRow makes the
		/// cast throw.
		/// </summary>
		public TPortSelectionEnum(System.Data.DataRow[] rows) 
		{
			for (int i=0; i < rows.Length; i++)
			{
				objectList.Add(new TPortSelectionEnum.TPortSelectionEntry((DataSetIppbxServer.PortSelectionRow)rows[i] ) );
			}
			PortSelectionEntries = new TPortSelectionEnum.TPortSelectionEntry[ objectList.Count ];
			for (int i=0; i < objectList.Count; i++)
			{
				PortSelectionEntries[i] = (TPortSelectionEnum.TPortSelectionEntry) objectList[i];
			}
			PortSelectionDeletedEntries = new TPortSelectionEnum.TPortSelectionEntry[0];
		}

		public TPortSelectionEnum(System.Data.DataRow[] rows, bool forUpdate) 
		{
			for (int i=0; i < rows.Length; i++)
			{
				objectList.Add(new TPortSelectionEnum.TPortSelectionEntry((DataSetIppbxServer.PortSelectionRow)rows[i], forUpdate) );
			}
			PortSelectionEntries = new TPortSelectionEnum.TPortSelectionEntry[ objectList.Count ];
			for (int i=0; i < objectList.Count; i++)
			{
				PortSelectionEntries[i] = (TPortSelectionEnum.TPortSelectionEntry) objectList[i];
			}
			PortSelectionDeletedEntries = new TPortSelectionEnum.TPortSelectionEntry[0];
		}

		#endregion


		public partial class TPortSelectionEntry
		{
			#region Constructors

			public TPortSelectionEntry()
			{
			}

			public TPortSelectionEntry(DataSetIppbxServer.PortSelectionRow dataRow)
			{
				Init(dataRow, true);
			}

			public TPortSelectionEntry(DataSetIppbxServer.PortSelectionRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion
		}

		#region Data Contract

		[DataMember] public TPortSelectionEnum.TPortSelectionEntry[] PortSelectionEntries;
		[DataMember] public TPortSelectionEnum.TPortSelectionEntry[] PortSelectionDeletedEntries;
		#endregion

		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			// Live entries are processed before deleted ones, so an entry in both arrays is synced
			// and then deleted.
			for (int i=0; i < PortSelectionEntries.Length; i++)
			{
				if (PortSelectionEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PortSelectionEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					PortSelectionEntries[i].GetBoundDataRow();
				}
			}
			for (int i=0; i < PortSelectionDeletedEntries.Length; i++)
			{
				// Only bound deleted entries have a row to remove.
				if (!PortSelectionDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PortSelectionDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// There is no Guid.Empty check here, so any unbound entry in either array reaches
		/// GetBoundDataRow.
		/// </summary>
		public virtual void Delete()
		{
			for (int i=0; i < PortSelectionEntries.Length; i++)
			{
				PortSelectionEntries[i].Delete();
			}
			for (int i=0; i < PortSelectionDeletedEntries.Length; i++)
			{
				PortSelectionDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Calls each live entry's SetForeignKey, which has no body, so nothing changes.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int j = 0; j < PortSelectionEntries.Length; j++)
			{
				PortSelectionEntries[j].SetForeignKey();
			}
		}
	}
}
