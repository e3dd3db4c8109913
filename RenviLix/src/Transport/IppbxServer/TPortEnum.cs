/*
 * Moves port rows of a DataSetIppbxServer into serializable TPortEntry objects and writes such
 * objects back into a DataSet. The constructors read the rows. The forUpdate flag decides whether
 * each entry is registered in DataRowStore under a Guid or left with Guid.Empty, and each entry
 * then builds its five child collections from the row's related rows. On the way back,
 * UpdateDataSet routes unbound entries to AddToDataSet, which adds a new row and hands its keys to
 * the children. It routes bound entries through GetBoundDataRow and ExecuteChanges, which write
 * only differing columns and then update the children. DataRowStore is the shared state that ties
 * an entry to its row, so update of an existing row and delete both need entries that were bound
 * when they were read.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RenviLix.Transport.IppbxServer
{
    /// <summary>
    /// Transport container for a set of port rows sent over WCF. PortEntries holds current and new
    /// entries; PortDeletedEntries holds entries the client wants removed.
    /// </summary>
    [DataContract]
    public class TPortEnum : TEnum
    {
        /// <summary>
        /// Filled in the same order as the source rows, so entry i reflects row i. UpdateDataSet,
        /// Delete and SetForeignKey all index this array without a null check.
        /// </summary>
        [DataMember]
        public TPortEntry[] PortEntries;

        /// <summary>
        /// UpdateDataSet deletes only those entries here whose m_DataRowId is not Guid.Empty, while
        /// Delete calls Delete on every one of them. Like PortEntries, it is looped over without a
        /// null check.
        /// </summary>
        [DataMember]
        public TPortEntry[] PortDeletedEntries;

        /// <summary>
        /// Leaves both arrays null, so a caller using this constructor must assign PortEntries and
        /// PortDeletedEntries before calling UpdateDataSet, Delete or SetForeignKey, because each
        /// of them loops over the arrays.
        /// </summary>
        public TPortEnum()
        {
        }

        /// <summary>
        /// Binds every entry to its row, which suits a read-then-update round trip. Passing false
        /// instead yields entries that UpdateDataSet would insert as new rows.
        /// </summary>
        public TPortEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
        { }

        /// <summary>
        /// forUpdate is passed to each entry and on to its child collections; the constructor
        /// taking only a DataSet uses true.
        /// </summary>
        public TPortEnum(DataSetIppbxServer dataSet, bool forUpdate)
        {
            // Entries are first gathered in the inherited objectList and then copied into the
            // typed PortEntries array that is serialized. For a Port table with three rows,
            // entries 0 to 2 follow table rows 0 to 2, and an empty table gives a non-null array
            // of length zero.
            for (int i = 0; i < dataSet.Port.Rows.Count; i++)
            {
                // Each entry reads the row's columns and its child rows during construction. With
                // forUpdate true it also registers the row in DataRowStore.
                objectList.Add(new TPortEnum.TPortEntry(dataSet.Port[i], forUpdate));
            }

            PortEntries = new TPortEntry[objectList.Count];

            for (int i = 0; i < objectList.Count; i++)
            {
                // The cast holds for every item that this constructor added to objectList.
                PortEntries[i] = (TPortEntry)objectList[i];
            }

            // A freshly read set never has pending deletes, so the deleted list starts empty
            // rather than null, which UpdateDataSet and Delete rely on when they loop over it.
            PortDeletedEntries = new TPortEntry[0];
        }

        /// <summary>
        /// Each DataRow is cast to PortRow, so an array holding rows of another table fails at the
        /// cast. The one-argument TPortEntry constructor used here binds every entry, the same as
        /// forUpdate true.
        /// </summary>
        public TPortEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortEnum.TPortEntry((DataSetIppbxServer.PortRow)rows[i]));
            }

            PortEntries = new TPortEntry[objectList.Count];

            for (int i = 0; i < objectList.Count; i++)
            {
                PortEntries[i] = (TPortEntry)objectList[i];
            }

            PortDeletedEntries = new TPortEntry[0];
        }

        /// <summary>
        /// Same as the previous constructor, but the caller chooses forUpdate. Init calls
        /// constructors of this shape on the child collection types to pass its own forUpdate down.
        /// </summary>
        public TPortEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortEnum.TPortEntry((DataSetIppbxServer.PortRow)rows[i], forUpdate));
            }

            PortEntries = new TPortEntry[objectList.Count];

            for (int i = 0; i < objectList.Count; i++)
            {
                PortEntries[i] = (TPortEntry)objectList[i];
            }

            PortDeletedEntries = new TPortEntry[0];
        }

        /// <summary>
        /// The ds parameter is used only for inserts through AddToDataSet. Bound entries are
        /// written into whichever DataSet holds their registered row. Example: with PortEntries
        /// [unbound A, bound B] and PortDeletedEntries [unbound C, bound D], A and its children are
        /// added to ds.Port, B's row is updated in place, C is skipped, and D's children and row
        /// are deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            for (int i = 0; i < PortEntries.Length; i++)
            {
                // Guid.Empty marks an entry that was never bound to a stored row, so it is
                // inserted as new; any other id means an existing row whose changes
                // GetBoundDataRow applies in place.
                if (PortEntries[i].m_DataRowId.Equals(Guid.Empty))
                    PortEntries[i].AddToDataSet(ref ds);
                else
                    PortEntries[i].GetBoundDataRow();
            }

            // Deleted entries that were never bound have no row to remove, so only bound ones are
            // deleted; new entries must be handled first so their rows exist before any deletes
            // run.
            for (int i = 0; i < PortDeletedEntries.Length; i++)
            {
                // TPortEntry.Delete binds the row again with changes applied, so ExecuteChanges
                // runs on the row before its child rows and the row itself are removed.
                if (!PortDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                    PortDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Deletes every entry in both lists; each entry must be bound to a stored row, since
        /// TPortEntry.Delete looks its row up first.
        /// </summary>
        public virtual void Delete()
        {
            // Current entries are handled before the deleted list. For each entry the child rows
            // are removed before the port row.
            for (int i = 0; i < PortEntries.Length; i++)
                PortEntries[i].Delete();

            for (int i = 0; i < PortDeletedEntries.Length; i++)
                PortDeletedEntries[i].Delete();
        }

        /// <summary>
        /// Every call here reaches the empty TPortEntry.SetForeignKey, so nothing in the entries
        /// changes.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < PortEntries.Length; i++)
                PortEntries[i].SetForeignKey();
        }


        /// <summary>
        /// One port or port bundle row with its child collections. Every nullable column has a
        /// companion _Is_Null flag, because a WCF client cannot tell a null from an unset value for
        /// value types.
        /// </summary>
        [DataContract]
        public class TPortEntry
        {
            /// <summary>
            /// Key into DataRowStore that Init sets when forUpdate is true. GetBoundDataRow,
            /// GetBoundDataSet and Delete look the row up through it. AddToDataSet does not assign
            /// it, so an entry it inserts stays at Guid.Empty.
            /// </summary>
            [DataMember]
            public Guid m_DataRowId;

            /// <summary>
            /// Built by Init from the port row's related rows with the same forUpdate. A client may
            /// send this or the other four collections as null, and ExecuteChanges, AddToDataSet
            /// and Delete each skip a null collection.
            /// </summary>
            [DataMember]
            public TPortParameterEnum m_TPortParameterEnum;

            [DataMember]
            public TPortNumberRangeEnum m_TPortNumberRangeEnum;

            [DataMember]
            public TPortPublicNumberEnum m_TPortPublicNumberEnum;

            /// <summary>
            /// This collection and the one below are keyed by the bundle rather than the port.
            /// AddToDataSet hands them PortBundleID instead of PortID.
            /// </summary>
            [DataMember]
            public TPortBundleParameterEnum m_TPortBundleParameterEnum;

            [DataMember]
            public TPortBundleLineOutNumReplEnum m_TPortBundleLineOutNumReplEnum;

            /// <summary>
            /// Read from the row by Init and overwritten by AddToDataSet with the value of the
            /// newly added row. CreateDataRow never writes it and ExecuteChanges never compares it,
            /// since the bound row already identifies the port.
            /// </summary>
            [DataMember]
            public int m_PortID;

            /// <summary>
            /// Init sets thirteen _Is_Null flags, those of NonMatchingNumberCallingNumber,
            /// Description, MasterPBXPublicAccessPrefix, AccessPrefix, the four number conversions,
            /// PortDescription, PortBundleDescription, PSK_S, PSK_D and DefaultSIPRealm. This flag
            /// and the others for directly copied columns are neither set by Init nor read by
            /// CreateDataRow or ExecuteChanges.
            /// </summary>
            [DataMember]
            public bool m_PortID_Is_Null;

            /// <summary>
            /// Written to new rows and compared on updates like any other column. After an insert,
            /// AddToDataSet reads it back and passes it as the foreign key to the two bundle child
            /// collections.
            /// </summary>
            [DataMember]
            public int m_PortBundleID;

            [DataMember]
            public bool m_PortBundleID_Is_Null;

            [DataMember]
            public string m_Host;

            [DataMember]
            public bool m_Host_Is_Null;

            [DataMember]
            public byte m_NonMatchingNumberBehavior;

            [DataMember]
            public bool m_NonMatchingNumberBehavior_Is_Null;

            /// <summary>
            /// When the row's column is null, Init leaves this string unassigned and sets the flag
            /// below. CreateDataRow then calls SetNonMatchingNumberCallingNumberNull and ignores
            /// the string.
            /// </summary>
            [DataMember]
            public string m_NonMatchingNumberCallingNumber;

            [DataMember]
            public bool m_NonMatchingNumberCallingNumber_Is_Null;

            [DataMember]
            public int m_MaxIncommingCalls;

            [DataMember]
            public bool m_MaxIncommingCalls_Is_Null;

            [DataMember]
            public int m_MaxOutgoingCalls;

            [DataMember]
            public bool m_MaxOutgoingCalls_Is_Null;

            [DataMember]
            public int m_MaxCalls;

            [DataMember]
            public bool m_MaxCalls_Is_Null;

            [DataMember]
            public bool m_Enabled;

            [DataMember]
            public bool m_Enabled_Is_Null;

            [DataMember]
            public string m_Description;

            [DataMember]
            public bool m_Description_Is_Null;

            /// <summary>
            /// The codec switches are plain bools copied in both directions. They are written on
            /// update only when they differ from the row.
            /// </summary>
            [DataMember]
            public bool m_CodecG711;

            [DataMember]
            public bool m_CodecG711_Is_Null;

            [DataMember]
            public bool m_CodecG729;

            [DataMember]
            public bool m_CodecG729_Is_Null;

            [DataMember]
            public bool m_CodecT38;

            [DataMember]
            public bool m_CodecT38_Is_Null;

            [DataMember]
            public string m_MasterPBXPublicAccessPrefix;

            [DataMember]
            public bool m_MasterPBXPublicAccessPrefix_Is_Null;

            [DataMember]
            public int m_LocationID;

            [DataMember]
            public bool m_LocationID_Is_Null;

            [DataMember]
            public int m_ProfileID;

            [DataMember]
            public bool m_ProfileID_Is_Null;

            [DataMember]
            public bool m_EnableLCR;

            [DataMember]
            public bool m_EnableLCR_Is_Null;

            [DataMember]
            public string m_AccessPrefix;

            [DataMember]
            public bool m_AccessPrefix_Is_Null;

            [DataMember]
            public short m_PortBundleType;

            [DataMember]
            public bool m_PortBundleType_Is_Null;

            [DataMember]
            public string m_ProviderID;

            [DataMember]
            public bool m_ProviderID_Is_Null;

            [DataMember]
            public bool m_CustomProviderSettingsEnabled;

            [DataMember]
            public bool m_CustomProviderSettingsEnabled_Is_Null;

            [DataMember]
            public string m_ProviderSettingsName;

            [DataMember]
            public bool m_ProviderSettingsName_Is_Null;

            [DataMember]
            public string m_OutBoundCalledNumberConversion;

            [DataMember]
            public bool m_OutBoundCalledNumberConversion_Is_Null;

            [DataMember]
            public string m_OutBoundCallingNumberConversion;

            [DataMember]
            public bool m_OutBoundCallingNumberConversion_Is_Null;

            [DataMember]
            public string m_InBoundCalledNumberConversion;

            [DataMember]
            public bool m_InBoundCalledNumberConversion_Is_Null;

            [DataMember]
            public string m_InBoundCallingNumberConversion;

            [DataMember]
            public bool m_InBoundCallingNumberConversion_Is_Null;

            [DataMember]
            public bool m_EnableCallRecording;

            [DataMember]
            public bool m_EnableCallRecording_Is_Null;

            [DataMember]
            public string m_PortName;

            [DataMember]
            public bool m_PortName_Is_Null;

            [DataMember]
            public string m_PortDescription;

            [DataMember]
            public bool m_PortDescription_Is_Null;

            [DataMember]
            public string m_PortBundleName;

            [DataMember]
            public bool m_PortBundleName_Is_Null;

            [DataMember]
            public string m_PortBundleDescription;

            [DataMember]
            public bool m_PortBundleDescription_Is_Null;

            [DataMember]
            public string m_Name;

            [DataMember]
            public bool m_Name_Is_Null;

            [DataMember]
            public bool m_CodecG722;

            [DataMember]
            public bool m_CodecG722_Is_Null;

            /// <summary>
            /// Init reads this column together with its flag. It is the one nullable column that is
            /// taken from the row but not written back by CreateDataRow or ExecuteChanges.
            /// </summary>
            [DataMember]
            public byte[] m_PSK_S;

            [DataMember]
            public bool m_PSK_S_Is_Null;

            [DataMember]
            public byte[] m_PSK_D;

            [DataMember]
            public bool m_PSK_D_Is_Null;

            /// <summary>
            /// Copied and compared as its raw numeric column value. This code applies no range
            /// check to it, nor to the other numeric type and mode fields below.
            /// </summary>
            [DataMember]
            public short m_MediaEncryptionType;

            [DataMember]
            public bool m_MediaEncryptionType_Is_Null;

            [DataMember]
            public int m_SiteConnectionType;

            [DataMember]
            public bool m_SiteConnectionType_Is_Null;

            [DataMember]
            public int m_TransportDataType;

            [DataMember]
            public bool m_TransportDataType_Is_Null;

            [DataMember]
            public int m_SyncDataType;

            [DataMember]
            public bool m_SyncDataType_Is_Null;

            [DataMember]
            public bool m_CodecTransparent;

            [DataMember]
            public bool m_CodecTransparent_Is_Null;

            [DataMember]
            public bool m_NoSupportOfInitialInvitesWithG711AndT38;

            [DataMember]
            public bool m_NoSupportOfInitialInvitesWithG711AndT38_Is_Null;

            [DataMember]
            public bool m_SupportsFaxmethod3;

            [DataMember]
            public bool m_SupportsFaxmethod3_Is_Null;

            [DataMember]
            public bool m_CodecG711_A_law;

            [DataMember]
            public bool m_CodecG711_A_law_Is_Null;

            [DataMember]
            public short m_CodecPreferenceMode;

            [DataMember]
            public bool m_CodecPreferenceMode_Is_Null;

            /// <summary>
            /// Nullable like the other flagged strings. Init, CreateDataRow and ExecuteChanges all
            /// treat it through its _Is_Null companion.
            /// </summary>
            [DataMember]
            public string m_DefaultSIPRealm;

            [DataMember]
            public bool m_DefaultSIPRealm_Is_Null;


            /// <summary>
            /// Leaves every field at its default: m_DataRowId is Guid.Empty and the child
            /// collections are null. Unless the fields are assigned, UpdateDataSet therefore
            /// inserts the entry as a new row with no child rows.
            /// </summary>
            public TPortEntry()
            {
            }

            /// <summary>
            /// Goes through Init(dataRow), which binds the row to the entry the same as forUpdate
            /// true.
            /// </summary>
            public TPortEntry(DataSetIppbxServer.PortRow dataRow)
            {
                Init(dataRow);
            }

            public TPortEntry(DataSetIppbxServer.PortRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            /// <summary>
            /// Reads the row for update, the same as passing true.
            /// </summary>
            public virtual void Init(DataSetIppbxServer.PortRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Reads every column of the row and then the five child collections, in that order.
            /// Registration in DataRowStore happens first, so an exception while reading columns
            /// leaves the row already registered.
            /// </summary>
            public virtual void Init(DataSetIppbxServer.PortRow dataRow, bool forUpdate)
            {
                // With forUpdate the row is registered in DataRowStore and the entry is bound to it;
                // without it UpdateDataSet treats the entry as a new row to insert.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;

                // Columns read without an Is...Null check go straight through the typed
                // properties. A typed DataSet property throws when its column holds DBNull, so
                // each of these columns must have a value in the row.
                m_PortID = dataRow.PortID;
                m_PortBundleID = dataRow.PortBundleID;
                m_Host = dataRow.Host;
                m_NonMatchingNumberBehavior = dataRow.NonMatchingNumberBehavior;

                // The flag is stored before the read, and the typed property is only touched when
                // the column has a value. This avoids the exception a typed property raises on
                // DBNull.
                m_NonMatchingNumberCallingNumber_Is_Null = dataRow.IsNonMatchingNumberCallingNumberNull();
                if (!dataRow.IsNonMatchingNumberCallingNumberNull())
                {
                    m_NonMatchingNumberCallingNumber = dataRow.NonMatchingNumberCallingNumber;
                }
                m_MaxIncommingCalls = dataRow.MaxIncommingCalls;
                m_MaxOutgoingCalls = dataRow.MaxOutgoingCalls;
                m_MaxCalls = dataRow.MaxCalls;
                m_Enabled = dataRow.Enabled;

                m_Description_Is_Null = dataRow.IsDescriptionNull();
                if (!dataRow.IsDescriptionNull())
                {
                    m_Description = dataRow.Description;
                }
                m_CodecG711 = dataRow.CodecG711;
                m_CodecG729 = dataRow.CodecG729;
                m_CodecT38 = dataRow.CodecT38;

                m_MasterPBXPublicAccessPrefix_Is_Null = dataRow.IsMasterPBXPublicAccessPrefixNull();
                if (!dataRow.IsMasterPBXPublicAccessPrefixNull())
                {
                    m_MasterPBXPublicAccessPrefix = dataRow.MasterPBXPublicAccessPrefix;
                }
                m_LocationID = dataRow.LocationID;
                m_ProfileID = dataRow.ProfileID;
                m_EnableLCR = dataRow.EnableLCR;

                m_AccessPrefix_Is_Null = dataRow.IsAccessPrefixNull();
                if (!dataRow.IsAccessPrefixNull())
                {
                    m_AccessPrefix = dataRow.AccessPrefix;
                }
                m_PortBundleType = dataRow.PortBundleType;
                m_ProviderID = dataRow.ProviderID;
                m_CustomProviderSettingsEnabled = dataRow.CustomProviderSettingsEnabled;
                m_ProviderSettingsName = dataRow.ProviderSettingsName;

                m_OutBoundCalledNumberConversion_Is_Null = dataRow.IsOutBoundCalledNumberConversionNull();
                if (!dataRow.IsOutBoundCalledNumberConversionNull())
                {
                    m_OutBoundCalledNumberConversion = dataRow.OutBoundCalledNumberConversion;
                }
                m_OutBoundCallingNumberConversion_Is_Null = dataRow.IsOutBoundCallingNumberConversionNull();
                if (!dataRow.IsOutBoundCallingNumberConversionNull())
                {
                    m_OutBoundCallingNumberConversion = dataRow.OutBoundCallingNumberConversion;
                }
                m_InBoundCalledNumberConversion_Is_Null = dataRow.IsInBoundCalledNumberConversionNull();
                if (!dataRow.IsInBoundCalledNumberConversionNull())
                {
                    m_InBoundCalledNumberConversion = dataRow.InBoundCalledNumberConversion;
                }
                m_InBoundCallingNumberConversion_Is_Null = dataRow.IsInBoundCallingNumberConversionNull();
                if (!dataRow.IsInBoundCallingNumberConversionNull())
                {
                    m_InBoundCallingNumberConversion = dataRow.InBoundCallingNumberConversion;
                }
                m_EnableCallRecording = dataRow.EnableCallRecording;
                m_PortName = dataRow.PortName;

                m_PortDescription_Is_Null = dataRow.IsPortDescriptionNull();
                if (!dataRow.IsPortDescriptionNull())
                {
                    m_PortDescription = dataRow.PortDescription;
                }
                m_PortBundleName = dataRow.PortBundleName;

                m_PortBundleDescription_Is_Null = dataRow.IsPortBundleDescriptionNull();
                if (!dataRow.IsPortBundleDescriptionNull())
                {
                    m_PortBundleDescription = dataRow.PortBundleDescription;
                }
                m_Name = dataRow.Name;
                m_CodecG722 = dataRow.CodecG722;

                m_PSK_S_Is_Null = dataRow.IsPSK_SNull();
                if (!dataRow.IsPSK_SNull())
                {
                    m_PSK_S = dataRow.PSK_S;
                }
                m_PSK_D_Is_Null = dataRow.IsPSK_DNull();
                if (!dataRow.IsPSK_DNull())
                {
                    m_PSK_D = dataRow.PSK_D;
                }
                m_MediaEncryptionType = dataRow.MediaEncryptionType;
                m_SiteConnectionType = dataRow.SiteConnectionType;
                m_TransportDataType = dataRow.TransportDataType;
                m_SyncDataType = dataRow.SyncDataType;
                m_CodecTransparent = dataRow.CodecTransparent;
                m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;
                m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;
                m_CodecG711_A_law = dataRow.CodecG711_A_law;
                m_CodecPreferenceMode = dataRow.CodecPreferenceMode;

                m_DefaultSIPRealm_Is_Null = dataRow.IsDefaultSIPRealmNull();
                if (!dataRow.IsDefaultSIPRealmNull())
                {
                    m_DefaultSIPRealm = dataRow.DefaultSIPRealm;
                }

                // init the contained tables
                DataRow[] dataRowArray;

                // The Get...Rows calls follow relations defined in DataSetIppbxServer. Because
                // each child collection receives the same forUpdate, a bound port also binds its
                // children, and an unbound port gets children that AddToDataSet will insert.
                dataRowArray = dataRow.GetPortParametersRows();
                m_TPortParameterEnum = new TPortParameterEnum(dataRowArray, forUpdate);

                dataRowArray = dataRow.GetPortNumberRangesRows();
                m_TPortNumberRangeEnum = new TPortNumberRangeEnum(dataRowArray, forUpdate);

                dataRowArray = dataRow.GetPortPublicNumbersRows();
                m_TPortPublicNumberEnum = new TPortPublicNumberEnum(dataRowArray, forUpdate);

                // Bundle-level rows are also reached through a relation from this port row, though
                // AddToDataSet later keys them by PortBundleID.
                dataRowArray = dataRow.GetPortBundleParametersRows();
                m_TPortBundleParameterEnum = new TPortBundleParameterEnum(dataRowArray, forUpdate);

                dataRowArray = dataRow.GetPortBundleLineOutNumReplsRows();
                m_TPortBundleLineOutNumReplEnum = new TPortBundleLineOutNumReplEnum(dataRowArray, forUpdate);
            }

            /// <summary>
            /// Returns a row made by NewPortRow that has not been added to any table. AddToDataSet
            /// adds it, while GetUnboundDataRow returns it unadded. Child collections are not
            /// touched here.
            /// </summary>
            public virtual DataSetIppbxServer.PortRow CreateDataRow(DataSetIppbxServer.PortDataTable dataTable)
            {
                // PortID is not copied; it is left to the table to generate and is read back after
                // the row is added in AddToDataSet.
                DataSetIppbxServer.PortRow dataRow = dataTable.NewPortRow();

                // insert a new row
                dataRow.PortBundleID = m_PortBundleID;
                // Non-nullable columns are copied directly. The nullable ones below go through
                // their _Is_Null flag, so a true flag writes DBNull whatever text the field holds.
                dataRow.Host = m_Host;
                dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;

                if (m_NonMatchingNumberCallingNumber_Is_Null)
                {
                    dataRow.SetNonMatchingNumberCallingNumberNull();
                }
                else
                {
                    dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;
                }
                dataRow.MaxIncommingCalls = m_MaxIncommingCalls;
                dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;
                dataRow.MaxCalls = m_MaxCalls;
                dataRow.Enabled = m_Enabled;
                if (m_Description_Is_Null)
                {
                    dataRow.SetDescriptionNull();
                }
                else
                {
                    dataRow.Description = m_Description;
                }
                dataRow.CodecG711 = m_CodecG711;
                dataRow.CodecG729 = m_CodecG729;
                dataRow.CodecT38 = m_CodecT38;
                if (m_MasterPBXPublicAccessPrefix_Is_Null)
                {
                    dataRow.SetMasterPBXPublicAccessPrefixNull();
                }
                else
                {
                    dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;
                }
                dataRow.LocationID = m_LocationID;
                dataRow.ProfileID = m_ProfileID;
                dataRow.EnableLCR = m_EnableLCR;
                if (m_AccessPrefix_Is_Null)
                {
                    dataRow.SetAccessPrefixNull();
                }
                else
                {
                    dataRow.AccessPrefix = m_AccessPrefix;
                }
                dataRow.PortBundleType = m_PortBundleType;
                dataRow.ProviderID = m_ProviderID;
                dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;
                dataRow.ProviderSettingsName = m_ProviderSettingsName;

                if (m_OutBoundCalledNumberConversion_Is_Null)
                {
                    dataRow.SetOutBoundCalledNumberConversionNull();
                }
                else
                {
                    dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;
                }
                if (m_OutBoundCallingNumberConversion_Is_Null)
                {
                    dataRow.SetOutBoundCallingNumberConversionNull();
                }
                else
                {
                    dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;
                }
                if (m_InBoundCalledNumberConversion_Is_Null)
                {
                    dataRow.SetInBoundCalledNumberConversionNull();
                }
                else
                {
                    dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;
                }
                if (m_InBoundCallingNumberConversion_Is_Null)
                {
                    dataRow.SetInBoundCallingNumberConversionNull();
                }
                else
                {
                    dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;
                }
                dataRow.EnableCallRecording = m_EnableCallRecording;
                dataRow.PortName = m_PortName;
                if (m_PortDescription_Is_Null)
                {
                    dataRow.SetPortDescriptionNull();
                }
                else
                {
                    dataRow.PortDescription = m_PortDescription;
                }
                dataRow.PortBundleName = m_PortBundleName;
                if (m_PortBundleDescription_Is_Null)
                {
                    dataRow.SetPortBundleDescriptionNull();
                }
                else
                {
                    dataRow.PortBundleDescription = m_PortBundleDescription;
                }
                dataRow.Name = m_Name;
                dataRow.CodecG722 = m_CodecG722;
                // Only PSK_D is written to a new row; PSK_S is read by Init but never set here or
                // in ExecuteChanges, so it stays at the table default.
                if (m_PSK_D_Is_Null)
                {
                    dataRow.SetPSK_DNull();
                }
                else
                {
                    dataRow.PSK_D = m_PSK_D;
                }
                dataRow.MediaEncryptionType = m_MediaEncryptionType;
                dataRow.SiteConnectionType = m_SiteConnectionType;
                dataRow.TransportDataType = m_TransportDataType;
                dataRow.SyncDataType = m_SyncDataType;
                dataRow.CodecTransparent = m_CodecTransparent;
                dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
                dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
                dataRow.CodecG711_A_law = m_CodecG711_A_law;
                dataRow.CodecPreferenceMode = m_CodecPreferenceMode;
                if (m_DefaultSIPRealm_Is_Null)
                {
                    dataRow.SetDefaultSIPRealmNull();
                }
                else
                {
                    dataRow.DefaultSIPRealm = m_DefaultSIPRealm;
                }
                // The row now carries the entry's column values but is still outside the table's
                // Rows collection.
                return dataRow;
            }

            /// <summary>
            /// Applies changes with SetNull true, so nulls sent by the client clear the matching
            /// columns.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortRow dataRow)
            {
                // This is the form GetBoundDataRow uses, so values from a client always overwrite
                // the row, including clearing columns the client sent as null.
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Copies the entry's values onto an existing row, touching a column only when its
            /// value differs so unchanged columns keep their original version. With SetNull false,
            /// a null in the entry leaves a non-null column as it is instead of clearing it.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.PortRow dataRow, bool SetNull)
            {
                // The owning DataSet is needed so child collections can insert and update their
                // rows in the same set as this port.
                DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;

                // Every write below sits inside the try. A failure partway, such as one raised by
                // a child collection's UpdateDataSet, reaches the catch with some columns already
                // changed.
                try
                {
                    // only change DataRow by Value           
                    if (!m_PortBundleID.Equals(dataRow.PortBundleID))
                    {
                        dataRow.PortBundleID = m_PortBundleID;
                    }

                    // string.Equals is an ordinal, case-sensitive comparison, so a host differing
                    // only in letter case counts as a change and is written.
                    if (!m_Host.Equals(dataRow.Host))
                    {
                        dataRow.Host = m_Host;
                    }

                    if (!m_NonMatchingNumberBehavior.Equals(dataRow.NonMatchingNumberBehavior))
                    {
                        dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;
                    }

                    // For nullable columns the _Is_Null flag decides: when false the value is
                    // written if the column is null or differs; when true the column is cleared
                    // only if SetNull allows it.
                    if (!m_NonMatchingNumberCallingNumber_Is_Null)
                    {
                        // Example: the flag is false and the row is null, so the value is written.
                        // The flag is false, the row holds "123" and the field holds "123", so
                        // nothing is written. The flag is true, the row holds "123" and SetNull is
                        // false, so the row keeps "123".
                        if (dataRow.IsNonMatchingNumberCallingNumberNull() || !m_NonMatchingNumberCallingNumber.Equals(dataRow.NonMatchingNumberCallingNumber))
                        {
                            dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;
                        }
                    }
                    else if (!dataRow.IsNonMatchingNumberCallingNumberNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetNonMatchingNumberCallingNumberNull();
                        }
                    }
                    // Numeric and bool columns compare by value, so an unchanged count leaves the
                    // column's current and original versions equal.
                    if (!m_MaxIncommingCalls.Equals(dataRow.MaxIncommingCalls))
                    {
                        dataRow.MaxIncommingCalls = m_MaxIncommingCalls;
                    }

                    if (!m_MaxOutgoingCalls.Equals(dataRow.MaxOutgoingCalls))
                    {
                        dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;
                    }

                    if (!m_MaxCalls.Equals(dataRow.MaxCalls))
                    {
                        dataRow.MaxCalls = m_MaxCalls;
                    }

                    if (!m_Enabled.Equals(dataRow.Enabled))
                    {
                        dataRow.Enabled = m_Enabled;
                    }

                    if (!m_Description_Is_Null)
                    {
                        if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
                        {
                            dataRow.Description = m_Description;
                        }
                    }
                    else if (!dataRow.IsDescriptionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDescriptionNull();
                        }
                    }
                    if (!m_CodecG711.Equals(dataRow.CodecG711))
                    {
                        dataRow.CodecG711 = m_CodecG711;
                    }

                    if (!m_CodecG729.Equals(dataRow.CodecG729))
                    {
                        dataRow.CodecG729 = m_CodecG729;
                    }

                    if (!m_CodecT38.Equals(dataRow.CodecT38))
                    {
                        dataRow.CodecT38 = m_CodecT38;
                    }

                    if (!m_MasterPBXPublicAccessPrefix_Is_Null)
                    {
                        if (dataRow.IsMasterPBXPublicAccessPrefixNull() || !m_MasterPBXPublicAccessPrefix.Equals(dataRow.MasterPBXPublicAccessPrefix))
                        {
                            dataRow.MasterPBXPublicAccessPrefix = m_MasterPBXPublicAccessPrefix;
                        }
                    }
                    else if (!dataRow.IsMasterPBXPublicAccessPrefixNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetMasterPBXPublicAccessPrefixNull();
                        }
                    }
                    if (!m_LocationID.Equals(dataRow.LocationID))
                    {
                        dataRow.LocationID = m_LocationID;
                    }

                    if (!m_ProfileID.Equals(dataRow.ProfileID))
                    {
                        dataRow.ProfileID = m_ProfileID;
                    }

                    if (!m_EnableLCR.Equals(dataRow.EnableLCR))
                    {
                        dataRow.EnableLCR = m_EnableLCR;
                    }

                    if (!m_AccessPrefix_Is_Null)
                    {
                        if (dataRow.IsAccessPrefixNull() || !m_AccessPrefix.Equals(dataRow.AccessPrefix))
                        {
                            dataRow.AccessPrefix = m_AccessPrefix;
                        }
                    }
                    else if (!dataRow.IsAccessPrefixNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetAccessPrefixNull();
                        }
                    }
                    if (!m_PortBundleType.Equals(dataRow.PortBundleType))
                    {
                        dataRow.PortBundleType = m_PortBundleType;
                    }

                    // ProviderID and ProviderSettingsName are compared as non-nullable strings
                    // with ordinal equality, the same as Host.
                    if (!m_ProviderID.Equals(dataRow.ProviderID))
                    {
                        dataRow.ProviderID = m_ProviderID;
                    }

                    if (!m_CustomProviderSettingsEnabled.Equals(dataRow.CustomProviderSettingsEnabled))
                    {
                        dataRow.CustomProviderSettingsEnabled = m_CustomProviderSettingsEnabled;
                    }

                    if (!m_ProviderSettingsName.Equals(dataRow.ProviderSettingsName))
                    {
                        dataRow.ProviderSettingsName = m_ProviderSettingsName;
                    }

                    if (!m_OutBoundCalledNumberConversion_Is_Null)
                    {
                        if (dataRow.IsOutBoundCalledNumberConversionNull() || !m_OutBoundCalledNumberConversion.Equals(dataRow.OutBoundCalledNumberConversion))
                        {
                            dataRow.OutBoundCalledNumberConversion = m_OutBoundCalledNumberConversion;
                        }
                    }
                    else if (!dataRow.IsOutBoundCalledNumberConversionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetOutBoundCalledNumberConversionNull();
                        }
                    }
                    if (!m_OutBoundCallingNumberConversion_Is_Null)
                    {
                        if (dataRow.IsOutBoundCallingNumberConversionNull() || !m_OutBoundCallingNumberConversion.Equals(dataRow.OutBoundCallingNumberConversion))
                        {
                            dataRow.OutBoundCallingNumberConversion = m_OutBoundCallingNumberConversion;
                        }
                    }
                    else if (!dataRow.IsOutBoundCallingNumberConversionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetOutBoundCallingNumberConversionNull();
                        }
                    }
                    if (!m_InBoundCalledNumberConversion_Is_Null)
                    {
                        if (dataRow.IsInBoundCalledNumberConversionNull() || !m_InBoundCalledNumberConversion.Equals(dataRow.InBoundCalledNumberConversion))
                        {
                            dataRow.InBoundCalledNumberConversion = m_InBoundCalledNumberConversion;
                        }
                    }
                    else if (!dataRow.IsInBoundCalledNumberConversionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetInBoundCalledNumberConversionNull();
                        }
                    }
                    if (!m_InBoundCallingNumberConversion_Is_Null)
                    {
                        if (dataRow.IsInBoundCallingNumberConversionNull() || !m_InBoundCallingNumberConversion.Equals(dataRow.InBoundCallingNumberConversion))
                        {
                            dataRow.InBoundCallingNumberConversion = m_InBoundCallingNumberConversion;
                        }
                    }
                    else if (!dataRow.IsInBoundCallingNumberConversionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetInBoundCallingNumberConversionNull();
                        }
                    }
                    if (!m_EnableCallRecording.Equals(dataRow.EnableCallRecording))
                    {
                        dataRow.EnableCallRecording = m_EnableCallRecording;
                    }

                    if (!m_PortName.Equals(dataRow.PortName))
                    {
                        dataRow.PortName = m_PortName;
                    }

                    if (!m_PortDescription_Is_Null)
                    {
                        if (dataRow.IsPortDescriptionNull() || !m_PortDescription.Equals(dataRow.PortDescription))
                        {
                            dataRow.PortDescription = m_PortDescription;
                        }
                    }
                    else if (!dataRow.IsPortDescriptionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetPortDescriptionNull();
                        }
                    }
                    if (!m_PortBundleName.Equals(dataRow.PortBundleName))
                    {
                        dataRow.PortBundleName = m_PortBundleName;
                    }

                    if (!m_PortBundleDescription_Is_Null)
                    {
                        if (dataRow.IsPortBundleDescriptionNull() || !m_PortBundleDescription.Equals(dataRow.PortBundleDescription))
                        {
                            dataRow.PortBundleDescription = m_PortBundleDescription;
                        }
                    }
                    else if (!dataRow.IsPortBundleDescriptionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetPortBundleDescriptionNull();
                        }
                    }
                    if (!m_Name.Equals(dataRow.Name))
                    {
                        dataRow.Name = m_Name;
                    }

                    if (!m_CodecG722.Equals(dataRow.CodecG722))
                    {
                        dataRow.CodecG722 = m_CodecG722;
                    }

                    // byte[].Equals compares references, not contents, so a key with identical
                    // bytes but a different array still counts as changed and is written again.
                    if (!m_PSK_D_Is_Null)
                    {
                        if (dataRow.IsPSK_DNull() || !m_PSK_D.Equals(dataRow.PSK_D))
                        {
                            dataRow.PSK_D = m_PSK_D;
                        }
                    }
                    else if (!dataRow.IsPSK_DNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetPSK_DNull();
                        }
                    }
                    if (!m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType))
                    {
                        dataRow.MediaEncryptionType = m_MediaEncryptionType;
                    }

                    if (!m_SiteConnectionType.Equals(dataRow.SiteConnectionType))
                    {
                        dataRow.SiteConnectionType = m_SiteConnectionType;
                    }

                    if (!m_TransportDataType.Equals(dataRow.TransportDataType))
                    {
                        dataRow.TransportDataType = m_TransportDataType;
                    }

                    if (!m_SyncDataType.Equals(dataRow.SyncDataType))
                    {
                        dataRow.SyncDataType = m_SyncDataType;
                    }

                    if (!m_CodecTransparent.Equals(dataRow.CodecTransparent))
                    {
                        dataRow.CodecTransparent = m_CodecTransparent;
                    }

                    if (!m_NoSupportOfInitialInvitesWithG711AndT38.Equals(dataRow.NoSupportOfInitialInvitesWithG711AndT38))
                    {
                        dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
                    }

                    if (!m_SupportsFaxmethod3.Equals(dataRow.SupportsFaxmethod3))
                    {
                        dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
                    }

                    if (!m_CodecG711_A_law.Equals(dataRow.CodecG711_A_law))
                    {
                        dataRow.CodecG711_A_law = m_CodecG711_A_law;
                    }

                    if (!m_CodecPreferenceMode.Equals(dataRow.CodecPreferenceMode))
                    {
                        dataRow.CodecPreferenceMode = m_CodecPreferenceMode;
                    }

                    if (!m_DefaultSIPRealm_Is_Null)
                    {
                        if (dataRow.IsDefaultSIPRealmNull() || !m_DefaultSIPRealm.Equals(dataRow.DefaultSIPRealm))
                        {
                            dataRow.DefaultSIPRealm = m_DefaultSIPRealm;
                        }
                    }
                    else if (!dataRow.IsDefaultSIPRealmNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultSIPRealmNull();
                        }
                    }

                    // update the contained tables
                    if (m_TPortParameterEnum != null)
                        m_TPortParameterEnum.UpdateDataSet(ref ds);
                    // Each non-null child collection applies its own inserts, updates and deletes
                    // against ds, the DataSet that holds this row. A null collection leaves that
                    // kind of child row as it is.
                    if (m_TPortNumberRangeEnum != null)
                        m_TPortNumberRangeEnum.UpdateDataSet(ref ds);
                    if (m_TPortPublicNumberEnum != null)
                        m_TPortPublicNumberEnum.UpdateDataSet(ref ds);
                    if (m_TPortBundleParameterEnum != null)
                        m_TPortBundleParameterEnum.UpdateDataSet(ref ds);
                    if (m_TPortBundleLineOutNumReplEnum != null)
                        m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref ds);
                }
                catch (Exception)
                {
                    // RejectChanges restores this row to its values as of its last AcceptChanges,
                    // which also drops edits made before this call. Child rows already changed by
                    // the collections above are not rolled back by it.
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    // A bare throw passes the original exception and its stack trace on to the
                    // caller, after the row has been reset.
                    throw;
                }
            }

            /// <summary>
            /// Binds the row with changes applied. UpdateDataSet and Delete both rely on this, so
            /// every bind writes the entry's values into the row.
            /// </summary>
            public virtual DataSetIppbxServer.PortRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// With applyChanges false, the caller gets the stored row exactly as it is, without
            /// the entry's values written into it.
            /// </summary>
            public virtual DataSetIppbxServer.PortRow GetBoundDataRow(bool applyChanges)
            {
                // Looks up the row registered under m_DataRowId in DataRowStore; the id is only
                // meaningful for entries that were bound to a row there, never for Guid.Empty
                // entries created by Init.
                DataSetIppbxServer.PortRow dataRow = (DataSetIppbxServer.PortRow)DataRowStore.Instance[m_DataRowId].dataRow;

                // A detached row has been removed from its table, so the entry no longer maps to
                // stored data and is reported as a concurrency failure instead of being written.
                if (dataRow.RowState == DataRowState.Detached)
                    throw new SDBConcurrencyException("TPortEntry is no longer valid.", false);
                // Changes are only applied to live rows; writing to a row already marked Deleted
                // would throw, so a deleted row is returned as it stands.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    // ExecuteChanges receives the local reference, and on any failure it rejects
                    // the row's changes and rethrows, so this method then throws as well.
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Unlike GetBoundDataRow, this does not check the row's RowState. It only needs the id
            /// to resolve to a row whose table belongs to a DataSet.
            /// </summary>
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    // Any failure to reach the row or its DataSet, such as an id no longer in the
                    // store, is reported as the entry being no longer valid.
                    return (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    // The original exception is replaced, so the caller sees the same exception
                    // type as for a detached row in GetBoundDataRow.
                    throw new SDBConcurrencyException("TPortEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row in a fresh, empty DataSet so the values can be inspected without
            /// adding anything to a shared set.
            /// </summary>
            public virtual DataSetIppbxServer.PortRow GetUnboundDataRow()
            {
                // The new DataSet exists only to supply a Port table of the right schema. The
                // returned row is never added to it, and child rows are not built.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();

                return CreateDataRow(dataSet.Port);
            }

            /// <summary>
            /// Adds a new port row, then takes back the generated keys so the entry and its
            /// children refer to the stored row.
            /// </summary>
            public virtual DataSetIppbxServer.PortRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                // The entry's values go into a new row of the target table's schema. Its children
                // are written only after the row is added and its keys are read back.
                DataSetIppbxServer.PortRow dataRow = CreateDataRow(dataSet.Port);
                // The row must be added to the table before PortID is read, since the generated
                // key is assigned on add.
                dataSet.Port.AddPortRow(dataRow);

                // push generated values to web service container
                m_PortID = dataRow.PortID;

                // update the contained tables
                if (m_TPortParameterEnum != null)
                {
                    // Children need the generated PortID as their foreign key before they are
                    // written, or they would point at a key that does not exist.
                    m_TPortParameterEnum.SetForeignKey(dataRow.PortID);
                    // The child collection's unbound entries are inserted into dataSet. Its bound
                    // entries are updated in whatever DataSet holds their own rows.
                    m_TPortParameterEnum.UpdateDataSet(ref dataSet);
                }

                // push generated values to web service container
                m_PortID = dataRow.PortID;

                // update the contained tables
                if (m_TPortNumberRangeEnum != null)
                {
                    // Same pattern as the parameters above: number ranges are keyed by the new
                    // row's PortID before they are written.
                    m_TPortNumberRangeEnum.SetForeignKey(dataRow.PortID);
                    m_TPortNumberRangeEnum.UpdateDataSet(ref dataSet);
                }

                // push generated values to web service container
                m_PortID = dataRow.PortID;

                // update the contained tables
                if (m_TPortPublicNumberEnum != null)
                {
                    // Public numbers likewise take the new row's PortID as their foreign key
                    // before UpdateDataSet writes them.
                    m_TPortPublicNumberEnum.SetForeignKey(dataRow.PortID);
                    m_TPortPublicNumberEnum.UpdateDataSet(ref dataSet);
                }

                // push generated values to web service container
                m_PortBundleID = dataRow.PortBundleID;

                // update the contained tables
                if (m_TPortBundleParameterEnum != null)
                {
                    // Bundle-level children are keyed by PortBundleID rather than PortID, so they
                    // take the bundle key from the row.
                    m_TPortBundleParameterEnum.SetForeignKey(dataRow.PortBundleID);
                    // PortBundleID comes from the entry through CreateDataRow, so the value passed
                    // here is the one the client sent, read back from the added row.
                    m_TPortBundleParameterEnum.UpdateDataSet(ref dataSet);
                }

                // push generated values to web service container
                m_PortBundleID = dataRow.PortBundleID;

                // update the contained tables
                if (m_TPortBundleLineOutNumReplEnum != null)
                {
                    // Line-out number replacements are keyed by the same PortBundleID as the
                    // bundle parameters above.
                    m_TPortBundleLineOutNumReplEnum.SetForeignKey(dataRow.PortBundleID);
                    m_TPortBundleLineOutNumReplEnum.UpdateDataSet(ref dataSet);
                }

                // The entry's m_DataRowId is still Guid.Empty at this point, so the entry is not
                // bound to the row it just added.
                return dataRow;
            }

            /// <summary>
            /// Binding the row first applies pending changes and throws if the row is gone, so
            /// nothing is deleted for an entry that no longer maps to stored data.
            /// </summary>
            public virtual void Delete()
            {
                // Binding with changes applied runs ExecuteChanges first. Each child collection's
                // UpdateDataSet therefore runs before its Delete below.
                DataSetIppbxServer.PortRow dataRow = GetBoundDataRow();

                // in contained tables, execute the delete directly to remove the rows also in the dataset
                if (m_TPortParameterEnum != null)
                    m_TPortParameterEnum.Delete();
                if (m_TPortNumberRangeEnum != null)
                    m_TPortNumberRangeEnum.Delete();
                if (m_TPortPublicNumberEnum != null)
                    m_TPortPublicNumberEnum.Delete();
                if (m_TPortBundleParameterEnum != null)
                    m_TPortBundleParameterEnum.Delete();
                if (m_TPortBundleLineOutNumReplEnum != null)
                    m_TPortBundleLineOutNumReplEnum.Delete();

                // The port row goes last, after its children. DataRow.Delete removes a row that
                // was only added, and marks an existing row as Deleted so that it is removed on
                // the next update of the data source.
                dataRow.Delete();
            }

            /// <summary>
            /// The port table is a root table with no parent key, so there is no foreign key to
            /// set.
            /// </summary>
            public virtual void SetForeignKey()
            {
                // Nothing to do for root table objects
            }
        }
    }
}
