/*
 * Turns a set of PortPublicNumbers rows into an array of serializable entries and applies that
 * array back to a data set. Each constructor first stages entries in the inherited objectList,
 * then copies them into PortPublicNumbersEntries and leaves the deleted-entries array empty.
 * UpdateDataSet sends each entry one of two ways: an unbound entry is added as a new row, and a
 * bound one is synced through GetBoundDataRow. Bound entries in the deleted array then remove
 * their rows.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{
	[DataContract]
	public partial class TPortPublicNumberEnum : TEnum
	{
		#region Constructors

		/// <summary>
		/// Leaves both entry arrays null.
		/// </summary>
		public TPortPublicNumberEnum()
		{
		}

		public TPortPublicNumberEnum(DataSetIppbxServer dataSet)
			: this(dataSet, true)
		{
		}

		/// <summary>
		/// With forUpdate false every entry has Guid.Empty, so UpdateDataSet adds copies instead of
		/// updating the originals. Example: load 3 rows unbound, call UpdateDataSet on the same
		/// set, and the table gains 3 new rows.
		/// </summary>
		public TPortPublicNumberEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{

			for (int i=0; i < dataSet.PortPublicNumbers.Rows.Count; i++)
			{

				objectList.Add(new TPortPublicNumberEnum.TPortPublicNumberEntry((DataSetIppbxServer.PortPublicNumbersRow)dataSet.PortPublicNumbers.Rows[i], forUpdate));

			}

			// The array is sized from objectList after the loop, so it also holds anything
			// objectList already contained.
			PortPublicNumbersEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[ objectList.Count ];

			for (int i=0; i < objectList.Count; i++)
			{
				PortPublicNumbersEntries[i] = (TPortPublicNumberEnum.TPortPublicNumberEntry) objectList[i];
			}
			PortPublicNumbersDeletedEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[0];
		}

		/// <summary>
		/// Entries made here are always bound, and each row must be a PortPublicNumbersRow or the
		/// cast throws.
		/// </summary>
		public TPortPublicNumberEnum(System.Data.DataRow[] rows) 
		{
			for (int i=0; i < rows.Length; i++)
			{
				objectList.Add(new TPortPublicNumberEnum.TPortPublicNumberEntry((DataSetIppbxServer.PortPublicNumbersRow)rows[i] ) );
			}
			PortPublicNumbersEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[ objectList.Count ];
			for (int i=0; i < objectList.Count; i++)
			{
				PortPublicNumbersEntries[i] = (TPortPublicNumberEnum.TPortPublicNumberEntry) objectList[i];
			}
			PortPublicNumbersDeletedEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[0];
		}

		public TPortPublicNumberEnum(System.Data.DataRow[] rows, bool forUpdate) 
		{
			for (int i=0; i < rows.Length; i++)
			{
				objectList.Add(new TPortPublicNumberEnum.TPortPublicNumberEntry((DataSetIppbxServer.PortPublicNumbersRow)rows[i], forUpdate) );
			}
			PortPublicNumbersEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[ objectList.Count ];
			for (int i=0; i < objectList.Count; i++)
			{
				PortPublicNumbersEntries[i] = (TPortPublicNumberEnum.TPortPublicNumberEntry) objectList[i];
			}
			PortPublicNumbersDeletedEntries = new TPortPublicNumberEnum.TPortPublicNumberEntry[0];
		}

		#endregion


		public partial class TPortPublicNumberEntry
		{
			#region Constructors

			public TPortPublicNumberEntry()
			{
			}

			public TPortPublicNumberEntry(DataSetIppbxServer.PortPublicNumbersRow dataRow)
			{
				Init(dataRow, true);
			}

			public TPortPublicNumberEntry(DataSetIppbxServer.PortPublicNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion
		}

		#region Data Contract

		[DataMember] public TPortPublicNumberEnum.TPortPublicNumberEntry[] PortPublicNumbersEntries;
		[DataMember] public TPortPublicNumberEnum.TPortPublicNumberEntry[] PortPublicNumbersDeletedEntries;
		#endregion

		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			// Live entries are handled before deleted ones, so a row whose entry sits in both
			// arrays is updated and then deleted.
			for (int i=0; i < PortPublicNumbersEntries.Length; i++)
			{
				if (PortPublicNumbersEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PortPublicNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					PortPublicNumbersEntries[i].GetBoundDataRow();
				}
			}
			for (int i=0; i < PortPublicNumbersDeletedEntries.Length; i++)
			{
				// An entry with Guid.Empty never had a row, so there is nothing to delete.
				if (!PortPublicNumbersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PortPublicNumbersDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Unlike UpdateDataSet this makes no Guid.Empty check, so every entry in both arrays must
		/// be bound.
		/// </summary>
		public virtual void Delete()
		{
			for (int i=0; i < PortPublicNumbersEntries.Length; i++)
			{
				PortPublicNumbersEntries[i].Delete();
			}
			for (int i=0; i < PortPublicNumbersDeletedEntries.Length; i++)
			{
				PortPublicNumbersDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Only live entries get the new PortID; the deleted entries keep theirs.
		/// </summary>
		public virtual void SetForeignKey(int valuePortID)
		{
			for (int j = 0; j < PortPublicNumbersEntries.Length; j++)
			{
				PortPublicNumbersEntries[j].SetForeignKey(valuePortID);
			}
		}
	}
}
