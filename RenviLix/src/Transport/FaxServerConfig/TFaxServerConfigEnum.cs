/*
 * Moves fax-server configuration rows between a typed DataSetFaxServer and serializable transport
 * objects, in both directions. The constructors turn each FaxServerConfig row into a
 * TFaxServerConfigEntry through Init. Init copies every column together with a separate null flag
 * and builds channel and printer child enums. When forUpdate is true, Init also registers the
 * source row in the DataRowStore singleton under a Guid kept in m_DataRowId. On the way back,
 * UpdateDataSet adds entries whose Guid is empty through AddToDataSet and CreateDataRow. For bound
 * entries it pushes edits into their stored rows through GetBoundDataRow and ExecuteChanges, and
 * it deletes the rows behind bound entries in the deleted array.
 */
using System;
using System.Data;

using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.FaxServerConfig
{
    /// <summary>
    /// The outer contract carries two arrays of entries: the live ones and those marked for
    /// deletion. Each constructor first collects entries in the inherited objectList and then
    /// copies them into FaxServerConfigEntries, which is the member that gets serialized.
    /// UpdateDataSet, Delete and SetForeignKey later walk that array.
    /// </summary>
    [System.Runtime.Serialization.DataContract]

    public class TFaxServerConfigEnum : TEnum
    {
        /// <summary>
        /// Array of data to serialize
        /// </summary>
        [System.Runtime.Serialization.DataMember]

        public TFaxServerConfigEntry[] FaxServerConfigEntries;

        /// <summary>
        /// Array of deleted data
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public TFaxServerConfigEntry[] FaxServerConfigDeletedEntries;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TFaxServerConfigEnum()
            : base()
        {
        }

        /// <summary>
        /// Constructor that returns the entire object representation of the data.
        /// </summary>
        public TFaxServerConfigEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// Constructor that returns the entire object representation of the data.
        /// </summary>
        public TFaxServerConfigEnum(DataSetFaxServer dataSet, bool forUpdate)
        {
            // Walks every row of the FaxServerConfig table in row order, so entry i matches
            // Rows[i]. A row that is not a FaxServerConfigRow becomes null after the as cast, and
            // Init then fails on it, so the table must hold only typed rows.
            for (int i = 0; i < dataSet.FaxServerConfig.Rows.Count; i++)
            {
                // The two-argument entry constructor passes forUpdate straight to Init. A data set
                // given through the one-argument constructor above therefore yields bound entries.
                // Passing false yields entries with Guid.Empty, which UpdateDataSet would later
                // add as new rows instead of editing these ones.
                objectList.Add(new TFaxServerConfigEntry(dataSet.FaxServerConfig.Rows[i] as DataSetFaxServer.FaxServerConfigRow, forUpdate));
            }
            // The array is sized from objectList after the loop, so its length is the list's full
            // count. With three table rows and a list that started empty, the array holds three
            // entries.
            FaxServerConfigEntries = new TFaxServerConfigEntry[objectList.Count] ;

            // The as cast gives null for an item that is not a TFaxServerConfigEntry. Every item
            // the loop above added is one, so those slots are filled in the same order as the
            // table rows.
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxServerConfigEntries[i] = objectList[i] as TFaxServerConfigEntry;
            }

            // An empty array rather than null, because UpdateDataSet and Delete read
            // FaxServerConfigDeletedEntries.Length without a null test. A freshly built enum
            // therefore starts with nothing to delete, and callers move entries into this array
            // themselves.
            FaxServerConfigDeletedEntries = new TFaxServerConfigEntry[0];
        }

        /// <summary>
        /// Constructor for subset of rows.
        /// </summary>
        public TFaxServerConfigEnum(DataRow[] rows)
        {
            // Builds entries only from the rows given, keeping their order. This overload uses the
            // one-argument entry constructor, which calls Init with forUpdate true, so every row
            // is registered in DataRowStore and every entry is bound. An empty array gives zero
            // entries; a null array throws at rows.Length.
            for (int i = 0; i < rows.Length; i++)
            {
                // A row of any other DataRow type turns into null through the as cast, and Init
                // then fails on it.
                objectList.Add(new TFaxServerConfigEntry(rows[i] as DataSetFaxServer.FaxServerConfigRow));
            }
            // Sized after the loop from objectList. Two rows given here produce an array of two
            // entries, where entry 0 comes from rows[0] and entry 1 from rows[1].
            FaxServerConfigEntries = new TFaxServerConfigEntry[objectList.Count];

            for (int i = 0; i < objectList.Count; i++)
            {
                FaxServerConfigEntries[i] = objectList[i] as TFaxServerConfigEntry;
            }
            // Starts empty for the same reason as in the table constructor: the update and delete
            // loops read its Length directly.
            FaxServerConfigDeletedEntries = new TFaxServerConfigEntry[0];
        }


		/// <param name="rows">A subset of data rows to use.</param>
        /// <param name="forUpdate">True if the entries will be updated and the data rows to update should be stored.</param>
        public TFaxServerConfigEnum(DataRow[] rows, bool forUpdate)
        {
            // Same as the overload above except that the caller decides binding. With false, each
            // entry's m_DataRowId is Guid.Empty. A later UpdateDataSet then adds fresh rows
            // holding these values instead of editing the rows passed in here.
            for (int i = 0; i < rows.Length; i++)
            {
                // forUpdate is handed on unchanged to each entry and, through Init, to that
                // entry's channel and printer child enums.
                objectList.Add(new TFaxServerConfigEntry(rows[i] as DataSetFaxServer.FaxServerConfigRow, forUpdate));
            }
            // Length equals objectList.Count once all rows are added; for five rows the array has
            // slots 0 to 4.
            FaxServerConfigEntries = new TFaxServerConfigEntry[objectList.Count];

            for (int i = 0; i < objectList.Count; i++)
            {
                FaxServerConfigEntries[i] = objectList[i] as TFaxServerConfigEntry;
            }
            // Left empty so that UpdateDataSet and Delete can iterate it with no null check.
            FaxServerConfigDeletedEntries = new TFaxServerConfigEntry[0];
        }

		/// <summary>
		/// Updates the DataSet with the array of FaxServerConfigEntries.
		/// </summary>
		/// <remarks>Precondition: DataSet has be cleared before calling this.</remarks>
		public virtual void UpdateDataSet(ref DataSetFaxServer ds)
        {
            // The Guid decides the path for each live entry. Guid.Empty marks an entry never
            // registered in DataRowStore, and it is written as a brand-new row into ds. Any other
            // value is treated as bound: its changes go into the stored row, which belongs to the
            // data set it was registered from, not necessarily ds. The row returned by
            // GetBoundDataRow is discarded; the call is made for its side effects.
            for (int i = 0; i < FaxServerConfigEntries.Length; i++)
            {
                // Guid equality compares the full value, so only an exact Guid.Empty counts as
                // new. Any registered id, even one DataRowStore no longer knows, goes down the
                // update branch.
                if (FaxServerConfigEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // New entry so add to Data Set
                    FaxServerConfigEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Existing entry so perform update
                    FaxServerConfigEntries[i].GetBoundDataRow();
                }
            }
            // Deleted entries are processed after the live ones, so new rows and edits are already
            // in place before rows are removed. An entry with Guid.Empty never had a stored row,
            // so it is skipped and simply dropped.
            for (int i = 0; i < FaxServerConfigDeletedEntries.Length; i++)
            {
                if (!FaxServerConfigDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // The entry's Delete first calls GetBoundDataRow, which writes any pending
                    // field changes into the row. It then deletes the channel and printer children
                    // and finally the row itself. A row that is already Detached makes this throw
                    // SDBConcurrencyException.
                    FaxServerConfigDeletedEntries[i].Delete();

                }
            }
        }

        /// <summary>
        /// Deletes the entries.
        /// </summary>
        public virtual void Delete()
        {
            // Deletes the rows behind both arrays, live entries first. Unlike UpdateDataSet, there
            // is no Guid.Empty test here. Each entry in either array must therefore be bound,
            // since its Delete looks up its row by m_DataRowId.
            for (int i = 0; i < FaxServerConfigEntries.Length; i++)
            {
                FaxServerConfigEntries[i].Delete();
            }
            // The deleted array is walked with the same per-entry Delete, which cascades to each
            // entry's children before removing its own row.
            for (int i = 0; i < FaxServerConfigDeletedEntries.Length; i++)
            {
                FaxServerConfigDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards to the parameterless SetForeignKey of each live entry only; entries in
        /// FaxServerConfigDeletedEntries are not visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < FaxServerConfigEntries.Length; i++)
            {
                FaxServerConfigEntries[i].SetForeignKey();
            }
        }

        /// <summary>
        /// This is a data contract type used internal to the tranport data.
        /// It is not an enumeration, but the data passed for serialization.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        public class TFaxServerConfigEntry
        {

            /// <summary>
            /// Key into DataRowStore for the row this entry was read from. Guid.Empty means the
            /// entry is not bound, and UpdateDataSet will add it as a new row. As a DataMember the
            /// Guid is serialized with the other fields, so the link to the stored row travels with
            /// the entry.
            /// </summary>
            [System.Runtime.Serialization.DataMember]

            public System.Guid m_DataRowId;


            // A transport enumeration useful for the acquiring child entities
            [System.Runtime.Serialization.DataMember]
            public TFaxChannelEnum m_TFaxChannelEnum;


            // A transport enumeration useful for the acquiring child entities
            [System.Runtime.Serialization.DataMember]
            public TFaxPrinterEnum m_TFaxPrinterEnum;


			/// <summary>Gets or sets the ServerID.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_ServerID;

			/// <summary>Gets or sets a value indicating whether the ServerID is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ServerID_Is_Null;


			/// <summary>Gets or sets the H323Alias.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_H323Alias;

			/// <summary>Gets or sets a value indicating whether the H323Alias is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_H323Alias_Is_Null;


			/// <summary>Gets or sets the QueueScanInterval.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_QueueScanInterval;

			/// <summary>Gets or sets a value indicating whether the QueueScanInterval is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_QueueScanInterval_Is_Null;


			/// <summary>Gets or sets the Bps.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_Bps;

			/// <summary>Gets or sets a value indicating whether the Bps is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_Bps_Is_Null;


			/// <summary>Gets or sets the FaxHeader.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_FaxHeader;

			/// <summary>Gets or sets a value indicating whether the FaxHeader is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeader_Is_Null;


			/// <summary>Gets or sets the DBLevel.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DBLevel;

			/// <summary>Gets or sets a value indicating whether the DBLevel is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DBLevel_Is_Null;


			/// <summary>Gets or sets the JournalIncomingEnabled.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_JournalIncomingEnabled;

			/// <summary>Gets or sets a value indicating whether the JournalIncomingEnabled is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalIncomingEnabled_Is_Null;


			/// <summary>Gets or sets the JournalOutgoingEnabled.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_JournalOutgoingEnabled;

			/// <summary>Gets or sets a value indicating whether the JournalOutgoingEnabled is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalOutgoingEnabled_Is_Null;


			/// <summary>Gets or sets the JournalScheduleType.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_JournalScheduleType;

			/// <summary>Gets or sets a value indicating whether the JournalScheduleType is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalScheduleType_Is_Null;


			/// <summary>Gets or sets the JournalScheduleData.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_JournalScheduleData;

			/// <summary>Gets or sets a value indicating whether the JournalScheduleData is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalScheduleData_Is_Null;


			/// <summary>Gets or sets the JournalPrinterName.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_JournalPrinterName;

			/// <summary>Gets or sets a value indicating whether the JournalPrinterName is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalPrinterName_Is_Null;


			/// <summary>Gets or sets the JournalPrinterGateway.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_JournalPrinterGateway;

			/// <summary>Gets or sets a value indicating whether the JournalPrinterGateway is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_JournalPrinterGateway_Is_Null;


			/// <summary>Gets or sets the TxConfAllowAttachEntireFax.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_TxConfAllowAttachEntireFax;

			/// <summary>Gets or sets a value indicating whether the TxConfAllowAttachEntireFax is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllowAttachEntireFax_Is_Null;


			/// <summary>Gets or sets the TxConfAllowKeepInErrorFaxesFolder.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_TxConfAllowKeepInErrorFaxesFolder;

			/// <summary>Gets or sets a value indicating whether the TxConfAllowKeepInErrorFaxesFolder is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllowKeepInErrorFaxesFolder_Is_Null;


			/// <summary>Gets or sets the TxConfAllowKeepInSentFaxesFolder.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_TxConfAllowKeepInSentFaxesFolder;

			/// <summary>Gets or sets a value indicating whether the TxConfAllowKeepInSentFaxesFolder is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllowKeepInSentFaxesFolder_Is_Null;


			/// <summary>Gets or sets the TxConfAllToEmailEnabled.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_TxConfAllToEmailEnabled;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToEmailEnabled is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToEmailEnabled_Is_Null;


			/// <summary>Gets or sets the TxConfAllToEmailMode.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_TxConfAllToEmailMode;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToEmailMode is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToEmailMode_Is_Null;


			/// <summary>Gets or sets the TxConfAllToEmailAddress.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_TxConfAllToEmailAddress;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToEmailAddress is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToEmailAddress_Is_Null;


			/// <summary>Gets or sets the TxConfAllToEmailAttachmentFormat.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_TxConfAllToEmailAttachmentFormat;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToEmailAttachmentFormat is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToEmailAttachmentFormat_Is_Null;


			/// <summary>Gets or sets the TxConfAllToPrinterEnabled.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_TxConfAllToPrinterEnabled;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToPrinterEnabled is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToPrinterEnabled_Is_Null;


			/// <summary>Gets or sets the TxConfAllToPrinterMode.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_TxConfAllToPrinterMode;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToPrinterMode is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToPrinterMode_Is_Null;


			/// <summary>Gets or sets the TxConfAllToPrinterName.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_TxConfAllToPrinterName;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToPrinterName is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToPrinterName_Is_Null;


			/// <summary>Gets or sets the TxConfAllToPrinterGateway.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_TxConfAllToPrinterGateway;

			/// <summary>Gets or sets a value indicating whether the TxConfAllToPrinterGateway is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_TxConfAllToPrinterGateway_Is_Null;


			/// <summary>Gets or sets the CoverFontFace.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_CoverFontFace;

			/// <summary>Gets or sets a value indicating whether the CoverFontFace is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverFontFace_Is_Null;


			/// <summary>Gets or sets the CoverFontSize.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverFontSize;

			/// <summary>Gets or sets a value indicating whether the CoverFontSize is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverFontSize_Is_Null;


			/// <summary>Gets or sets the CoverFontItalic.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_CoverFontItalic;

			/// <summary>Gets or sets a value indicating whether the CoverFontItalic is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverFontItalic_Is_Null;


			/// <summary>Gets or sets the CoverFontUnderline.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_CoverFontUnderline;

			/// <summary>Gets or sets a value indicating whether the CoverFontUnderline is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverFontUnderline_Is_Null;


			/// <summary>Gets or sets the CoverFontWeight.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverFontWeight;

			/// <summary>Gets or sets a value indicating whether the CoverFontWeight is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverFontWeight_Is_Null;


			/// <summary>Gets or sets the CoverMarginTop.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverMarginTop;

			/// <summary>Gets or sets a value indicating whether the CoverMarginTop is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverMarginTop_Is_Null;


			/// <summary>Gets or sets the CoverMarginBottom.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverMarginBottom;

			/// <summary>Gets or sets a value indicating whether the CoverMarginBottom is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverMarginBottom_Is_Null;


			/// <summary>Gets or sets the CoverMarginLeft.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverMarginLeft;

			/// <summary>Gets or sets a value indicating whether the CoverMarginLeft is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverMarginLeft_Is_Null;


			/// <summary>Gets or sets the CoverMarginRight.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_CoverMarginRight;

			/// <summary>Gets or sets a value indicating whether the CoverMarginRight is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverMarginRight_Is_Null;


			/// <summary>Gets or sets the CoverPageFile.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_CoverPageFile;

			/// <summary>Gets or sets a value indicating whether the CoverPageFile is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverPageFile_Is_Null;


			/// <summary>Gets or sets the CoverGraphicHeader.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_CoverGraphicHeader;

			/// <summary>Gets or sets a value indicating whether the CoverGraphicHeader is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverGraphicHeader_Is_Null;


			/// <summary>Gets or sets the CoverGraphicFooter.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_CoverGraphicFooter;

			/// <summary>Gets or sets a value indicating whether the CoverGraphicFooter is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_CoverGraphicFooter_Is_Null;


			/// <summary>Gets or sets the ActivityLogType.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_ActivityLogType;

			/// <summary>Gets or sets a value indicating whether the ActivityLogType is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ActivityLogType_Is_Null;


			/// <summary>Gets or sets the ActivityLogPath.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_ActivityLogPath;

			/// <summary>Gets or sets a value indicating whether the ActivityLogPath is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ActivityLogPath_Is_Null;


			/// <summary>Gets or sets the ActivityLogFileName.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_ActivityLogFileName;

			/// <summary>Gets or sets a value indicating whether the ActivityLogFileName is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ActivityLogFileName_Is_Null;


			/// <summary>Gets or sets the ActivityLogSize.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_ActivityLogSize;

			/// <summary>Gets or sets a value indicating whether the ActivityLogSize is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ActivityLogSize_Is_Null;


			/// <summary>Gets or sets the ActivityLogDBString.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_ActivityLogDBString;

			/// <summary>Gets or sets a value indicating whether the ActivityLogDBString is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_ActivityLogDBString_Is_Null;


			/// <summary>Gets or sets the LastJournalPrintTime.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.DateTime m_LastJournalPrintTime;

			/// <summary>Gets or sets a value indicating whether the LastJournalPrintTime is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_LastJournalPrintTime_Is_Null;


			/// <summary>Gets or sets the DefaultTextFontFace.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_DefaultTextFontFace;

			/// <summary>Gets or sets a value indicating whether the DefaultTextFontFace is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextFontFace_Is_Null;


			/// <summary>Gets or sets the DefaultTextFontSize.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextFontSize;

			/// <summary>Gets or sets a value indicating whether the DefaultTextFontSize is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextFontSize_Is_Null;


			/// <summary>Gets or sets the DefaultTextFontItalic.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_DefaultTextFontItalic;

			/// <summary>Gets or sets a value indicating whether the DefaultTextFontItalic is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextFontItalic_Is_Null;


			/// <summary>Gets or sets the DefaultTextFontUnderline.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_DefaultTextFontUnderline;

			/// <summary>Gets or sets a value indicating whether the DefaultTextFontUnderline is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextFontUnderline_Is_Null;


			/// <summary>Gets or sets the DefaultTextFontWeight.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextFontWeight;

			/// <summary>Gets or sets a value indicating whether the DefaultTextFontWeight is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextFontWeight_Is_Null;


			/// <summary>Gets or sets the DefaultTextMarginTop.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextMarginTop;

			/// <summary>Gets or sets a value indicating whether the DefaultTextMarginTop is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextMarginTop_Is_Null;


			/// <summary>Gets or sets the DefaultTextMarginBottom.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextMarginBottom;

			/// <summary>Gets or sets a value indicating whether the DefaultTextMarginBottom is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextMarginBottom_Is_Null;


			/// <summary>Gets or sets the DefaultTextMarginLeft.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextMarginLeft;

			/// <summary>Gets or sets a value indicating whether the DefaultTextMarginLeft is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextMarginLeft_Is_Null;


			/// <summary>Gets or sets the DefaultTextMarginRight.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_DefaultTextMarginRight;

			/// <summary>Gets or sets a value indicating whether the DefaultTextMarginRight is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_DefaultTextMarginRight_Is_Null;


			/// <summary>Gets or sets the FaxHeaderFontFace.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.String m_FaxHeaderFontFace;

			/// <summary>Gets or sets a value indicating whether the FaxHeaderFontFace is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeaderFontFace_Is_Null;


			/// <summary>Gets or sets the FaxHeaderFontSize.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_FaxHeaderFontSize;

			/// <summary>Gets or sets a value indicating whether the FaxHeaderFontSize is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeaderFontSize_Is_Null;


			/// <summary>Gets or sets the FaxHeaderFontItalic.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_FaxHeaderFontItalic;

			/// <summary>Gets or sets a value indicating whether the FaxHeaderFontItalic is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeaderFontItalic_Is_Null;


			/// <summary>Gets or sets the FaxHeaderFontUnderline.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Boolean m_FaxHeaderFontUnderline;

			/// <summary>Gets or sets a value indicating whether the FaxHeaderFontUnderline is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeaderFontUnderline_Is_Null;


			/// <summary>Gets or sets the FaxHeaderFontWeight.</summary>
			[System.Runtime.Serialization.DataMember]


            public System.Int32 m_FaxHeaderFontWeight;

			/// <summary>Gets or sets a value indicating whether the FaxHeaderFontWeight is null.</summary>
			[System.Runtime.Serialization.DataMember]


            public bool m_FaxHeaderFontWeight_Is_Null;


            /// <summary>
            /// Default constructor.
            /// </summary>
            public TFaxServerConfigEntry()
            {
                // No default updates
            }

			/// <summary>
			/// Constructor. 
			/// </summary>
			/// <param name="dataRow">Data row to copy.</param>
			public TFaxServerConfigEntry(DataSetFaxServer.FaxServerConfigRow dataRow)
            {
                // Binds the entry: forUpdate is true, so the row is registered in DataRowStore and
                // later edits can be written back to that same row.
                Init(dataRow, true);
            }

			/// <summary>
			/// Constructor. 
			/// </summary>
			/// <param name="dataRow">Data row to copy.</param>
            /// <param name="forUpdate">True is the data row is to be updated.</param>
			public TFaxServerConfigEntry(DataSetFaxServer.FaxServerConfigRow dataRow, bool forUpdate)
            {
                // forUpdate is passed on unchanged. With false the entry is a stand-alone copy:
                // m_DataRowId is Guid.Empty and the children are built the same way.
                Init(dataRow, forUpdate);
            }

			/// <summary>
			/// Initializer. 
			/// </summary>
			/// <param name="dataRow">Data row to copy.</param>
            public virtual void Init(DataSetFaxServer.FaxServerConfigRow dataRow)
            {
                // Calling Init on an existing entry registers the row again and replaces
                // m_DataRowId with the Guid that Add returns. It also overwrites every copied
                // field and both child enums.
                Init(dataRow, true);
            }

			/// <summary>
			/// Initializer. 
			/// </summary>
			/// <param name="dataRow">Data row to copy.</param>
            /// <param name="forUpdate">True is the data row is to be updated.</param>
			public virtual void Init(DataSetFaxServer.FaxServerConfigRow dataRow, bool forUpdate)
            {
                // Binding is decided before any field is copied. With forUpdate true, the row is
                // stored and its Guid kept; GetBoundDataRow, GetBoundDataSet and Delete later use
                // that Guid to find the row. With false, the entry can only reach a data set again
                // as a new row.
                if (forUpdate)
                {
                    // The row is handed over as a plain DataRow. After serialization, the returned
                    // Guid is the only link between this entry and that row.
                    m_DataRowId = DataRowStore.Instance.Add(dataRow as DataRow);
                }
                else
                {
                    // A stand alone transport entry is being created. 
                    m_DataRowId = System.Guid.Empty;
                }
	
				// Copy over simple fields (Not the rowguid column)
				m_ServerID = dataRow.ServerID;
				
				// H323Alias, like ServerID above it, is read with no null test, so
				// m_H323Alias_Is_Null keeps its default false. CreateDataRow and ExecuteChanges
				// also write this column without consulting that flag.
				m_H323Alias = dataRow.H323Alias;
				
				// Nullable columns follow one pattern: the flag is always set, but the value only
				// when the column holds data. A null column therefore leaves the field at its type
				// default. A null QueueScanInterval gives flag true and m_QueueScanInterval 0; a
				// stored 30 gives flag false and 30.
				m_QueueScanInterval_Is_Null = dataRow.IsQueueScanIntervalNull();
				if (!dataRow.IsQueueScanIntervalNull())
				{
					m_QueueScanInterval = dataRow.QueueScanInterval;
				}
				
				// Only the flag tells a null Bps apart from a real 0, because both leave m_Bps at
				// 0.
				m_Bps_Is_Null = dataRow.IsBpsNull();
				if (!dataRow.IsBpsNull())
				{
					m_Bps = dataRow.Bps;
				}
				
				// For string columns, a null column leaves m_FaxHeader null with the flag true. An
				// empty string is copied with the flag false, so null and empty stay distinct.
				m_FaxHeader_Is_Null = dataRow.IsFaxHeaderNull();
				if (!dataRow.IsFaxHeaderNull())
				{
					m_FaxHeader = dataRow.FaxHeader;
				}
				
				// DBLevel is an Int32 column; a null column reads back as 0 with m_DBLevel_Is_Null
				// set.
				m_DBLevel_Is_Null = dataRow.IsDBLevelNull();
				if (!dataRow.IsDBLevelNull())
				{
					m_DBLevel = dataRow.DBLevel;
				}
				
				// For Boolean columns, a null column and a stored false both leave
				// m_JournalIncomingEnabled false. Only m_JournalIncomingEnabled_Is_Null separates
				// the two cases.
				m_JournalIncomingEnabled_Is_Null = dataRow.IsJournalIncomingEnabledNull();
				if (!dataRow.IsJournalIncomingEnabledNull())
				{
					m_JournalIncomingEnabled = dataRow.JournalIncomingEnabled;
				}
				
				// Copied independently of the incoming flag above. A row may have incoming
				// journaling null and outgoing set, and each flag records only its own column.
				m_JournalOutgoingEnabled_Is_Null = dataRow.IsJournalOutgoingEnabledNull();
				if (!dataRow.IsJournalOutgoingEnabledNull())
				{
					m_JournalOutgoingEnabled = dataRow.JournalOutgoingEnabled;
				}
				
				// JournalScheduleType and JournalScheduleData are checked separately, so the entry
				// can hold a type with null data or data with a null type, exactly as the row has
				// them.
				m_JournalScheduleType_Is_Null = dataRow.IsJournalScheduleTypeNull();
				if (!dataRow.IsJournalScheduleTypeNull())
				{
					m_JournalScheduleType = dataRow.JournalScheduleType;
				}
				
				m_JournalScheduleData_Is_Null = dataRow.IsJournalScheduleDataNull();
				if (!dataRow.IsJournalScheduleDataNull())
				{
					m_JournalScheduleData = dataRow.JournalScheduleData;
				}
				
				// JournalPrinterName and JournalPrinterGateway are string columns. A null column
				// leaves the field null and its flag true.
				m_JournalPrinterName_Is_Null = dataRow.IsJournalPrinterNameNull();
				if (!dataRow.IsJournalPrinterNameNull())
				{
					m_JournalPrinterName = dataRow.JournalPrinterName;
				}
				
				m_JournalPrinterGateway_Is_Null = dataRow.IsJournalPrinterGatewayNull();
				if (!dataRow.IsJournalPrinterGatewayNull())
				{
					m_JournalPrinterGateway = dataRow.JournalPrinterGateway;
				}
				
				// The TxConf columns mix Boolean, Int32 and String types but all use the
				// flag-then-value pattern. A null Boolean among them reads back as false with its
				// flag true.
				m_TxConfAllowAttachEntireFax_Is_Null = dataRow.IsTxConfAllowAttachEntireFaxNull();
				if (!dataRow.IsTxConfAllowAttachEntireFaxNull())
				{
					m_TxConfAllowAttachEntireFax = dataRow.TxConfAllowAttachEntireFax;
				}
				
				// Keep-in-error and keep-in-sent below are separate Boolean columns. Each is
				// copied and flagged on its own.
				m_TxConfAllowKeepInErrorFaxesFolder_Is_Null = dataRow.IsTxConfAllowKeepInErrorFaxesFolderNull();
				if (!dataRow.IsTxConfAllowKeepInErrorFaxesFolderNull())
				{
					m_TxConfAllowKeepInErrorFaxesFolder = dataRow.TxConfAllowKeepInErrorFaxesFolder;
				}
				
				m_TxConfAllowKeepInSentFaxesFolder_Is_Null = dataRow.IsTxConfAllowKeepInSentFaxesFolderNull();
				if (!dataRow.IsTxConfAllowKeepInSentFaxesFolderNull())
				{
					m_TxConfAllowKeepInSentFaxesFolder = dataRow.TxConfAllowKeepInSentFaxesFolder;
				}
				
				// A non-null TxConfAllToEmailEnabled does not force the mode, address or
				// attachment format to be non-null. Each of the four is copied and flagged
				// independently.
				m_TxConfAllToEmailEnabled_Is_Null = dataRow.IsTxConfAllToEmailEnabledNull();
				if (!dataRow.IsTxConfAllToEmailEnabledNull())
				{
					m_TxConfAllToEmailEnabled = dataRow.TxConfAllToEmailEnabled;
				}
				
				m_TxConfAllToEmailMode_Is_Null = dataRow.IsTxConfAllToEmailModeNull();
				if (!dataRow.IsTxConfAllToEmailModeNull())
				{
					m_TxConfAllToEmailMode = dataRow.TxConfAllToEmailMode;
				}
				
				// The address is a string column; a null column leaves m_TxConfAllToEmailAddress
				// null rather than empty.
				m_TxConfAllToEmailAddress_Is_Null = dataRow.IsTxConfAllToEmailAddressNull();
				if (!dataRow.IsTxConfAllToEmailAddressNull())
				{
					m_TxConfAllToEmailAddress = dataRow.TxConfAllToEmailAddress;
				}
				
				m_TxConfAllToEmailAttachmentFormat_Is_Null = dataRow.IsTxConfAllToEmailAttachmentFormatNull();
				if (!dataRow.IsTxConfAllToEmailAttachmentFormatNull())
				{
					m_TxConfAllToEmailAttachmentFormat = dataRow.TxConfAllToEmailAttachmentFormat;
				}
				
				// The four TxConfAllToPrinter columns behave like the e-mail group: enabled flag,
				// Int32 mode, and two strings, each with its own null flag.
				m_TxConfAllToPrinterEnabled_Is_Null = dataRow.IsTxConfAllToPrinterEnabledNull();
				if (!dataRow.IsTxConfAllToPrinterEnabledNull())
				{
					m_TxConfAllToPrinterEnabled = dataRow.TxConfAllToPrinterEnabled;
				}
				
				m_TxConfAllToPrinterMode_Is_Null = dataRow.IsTxConfAllToPrinterModeNull();
				if (!dataRow.IsTxConfAllToPrinterModeNull())
				{
					m_TxConfAllToPrinterMode = dataRow.TxConfAllToPrinterMode;
				}
				
				m_TxConfAllToPrinterName_Is_Null = dataRow.IsTxConfAllToPrinterNameNull();
				if (!dataRow.IsTxConfAllToPrinterNameNull())
				{
					m_TxConfAllToPrinterName = dataRow.TxConfAllToPrinterName;
				}
				
				m_TxConfAllToPrinterGateway_Is_Null = dataRow.IsTxConfAllToPrinterGatewayNull();
				if (!dataRow.IsTxConfAllToPrinterGatewayNull())
				{
					m_TxConfAllToPrinterGateway = dataRow.TxConfAllToPrinterGateway;
				}
				
				// Cover font columns follow: the face is a string, size and weight are Int32, and
				// italic and underline are Boolean. A CoverFontSize of 12 is copied as 12; a null
				// size leaves 0 with the flag true.
				m_CoverFontFace_Is_Null = dataRow.IsCoverFontFaceNull();
				if (!dataRow.IsCoverFontFaceNull())
				{
					m_CoverFontFace = dataRow.CoverFontFace;
				}
				
				m_CoverFontSize_Is_Null = dataRow.IsCoverFontSizeNull();
				if (!dataRow.IsCoverFontSizeNull())
				{
					m_CoverFontSize = dataRow.CoverFontSize;
				}
				
				// Italic and underline are Boolean, so a null column and false look the same in
				// the value field; the flag carries the difference.
				m_CoverFontItalic_Is_Null = dataRow.IsCoverFontItalicNull();
				if (!dataRow.IsCoverFontItalicNull())
				{
					m_CoverFontItalic = dataRow.CoverFontItalic;
				}
				
				m_CoverFontUnderline_Is_Null = dataRow.IsCoverFontUnderlineNull();
				if (!dataRow.IsCoverFontUnderlineNull())
				{
					m_CoverFontUnderline = dataRow.CoverFontUnderline;
				}
				
				m_CoverFontWeight_Is_Null = dataRow.IsCoverFontWeightNull();
				if (!dataRow.IsCoverFontWeightNull())
				{
					m_CoverFontWeight = dataRow.CoverFontWeight;
				}
				
				// The four cover margins are copied one by one. With top 10 and a null bottom, the
				// entry holds 10 and 0, and only m_CoverMarginBottom_Is_Null marks that 0 as
				// absent.
				m_CoverMarginTop_Is_Null = dataRow.IsCoverMarginTopNull();
				if (!dataRow.IsCoverMarginTopNull())
				{
					m_CoverMarginTop = dataRow.CoverMarginTop;
				}
				
				m_CoverMarginBottom_Is_Null = dataRow.IsCoverMarginBottomNull();
				if (!dataRow.IsCoverMarginBottomNull())
				{
					m_CoverMarginBottom = dataRow.CoverMarginBottom;
				}
				
				m_CoverMarginLeft_Is_Null = dataRow.IsCoverMarginLeftNull();
				if (!dataRow.IsCoverMarginLeftNull())
				{
					m_CoverMarginLeft = dataRow.CoverMarginLeft;
				}
				
				m_CoverMarginRight_Is_Null = dataRow.IsCoverMarginRightNull();
				if (!dataRow.IsCoverMarginRightNull())
				{
					m_CoverMarginRight = dataRow.CoverMarginRight;
				}
				
				// CoverPageFile, CoverGraphicHeader and CoverGraphicFooter are strings. Null
				// columns leave the fields null.
				m_CoverPageFile_Is_Null = dataRow.IsCoverPageFileNull();
				if (!dataRow.IsCoverPageFileNull())
				{
					m_CoverPageFile = dataRow.CoverPageFile;
				}
				
				m_CoverGraphicHeader_Is_Null = dataRow.IsCoverGraphicHeaderNull();
				if (!dataRow.IsCoverGraphicHeaderNull())
				{
					m_CoverGraphicHeader = dataRow.CoverGraphicHeader;
				}
				
				m_CoverGraphicFooter_Is_Null = dataRow.IsCoverGraphicFooterNull();
				if (!dataRow.IsCoverGraphicFooterNull())
				{
					m_CoverGraphicFooter = dataRow.CoverGraphicFooter;
				}
				
					// ActivityLogType is read with no null test, so m_ActivityLogType_Is_Null
					// stays false. CreateDataRow and ExecuteChanges also write this column
					// unconditionally.
					m_ActivityLogType = dataRow.ActivityLogType;
				
				// The remaining activity-log columns are nullable again: path, file name and DB
				// string are strings, and size is Int32.
				m_ActivityLogPath_Is_Null = dataRow.IsActivityLogPathNull();
				if (!dataRow.IsActivityLogPathNull())
				{
					m_ActivityLogPath = dataRow.ActivityLogPath;
				}
				
				m_ActivityLogFileName_Is_Null = dataRow.IsActivityLogFileNameNull();
				if (!dataRow.IsActivityLogFileNameNull())
				{
					m_ActivityLogFileName = dataRow.ActivityLogFileName;
				}
				
				// A null ActivityLogSize leaves 0 in m_ActivityLogSize with its flag true; a
				// stored 1024 is copied as 1024.
				m_ActivityLogSize_Is_Null = dataRow.IsActivityLogSizeNull();
				if (!dataRow.IsActivityLogSizeNull())
				{
					m_ActivityLogSize = dataRow.ActivityLogSize;
				}
				
				m_ActivityLogDBString_Is_Null = dataRow.IsActivityLogDBStringNull();
				if (!dataRow.IsActivityLogDBStringNull())
				{
					m_ActivityLogDBString = dataRow.ActivityLogDBString;
				}
				
				// A null LastJournalPrintTime leaves the field at default(DateTime), which is
				// DateTime.MinValue. Code reading the entry must test the flag rather than compare
				// the value.
				m_LastJournalPrintTime_Is_Null = dataRow.IsLastJournalPrintTimeNull();
				if (!dataRow.IsLastJournalPrintTimeNull())
				{
					m_LastJournalPrintTime = dataRow.LastJournalPrintTime;
				}
				
				// Default text font and margin columns repeat the cover layout: one string face,
				// Int32 size and weight, and Boolean italic and underline.
				m_DefaultTextFontFace_Is_Null = dataRow.IsDefaultTextFontFaceNull();
				if (!dataRow.IsDefaultTextFontFaceNull())
				{
					m_DefaultTextFontFace = dataRow.DefaultTextFontFace;
				}
				
				m_DefaultTextFontSize_Is_Null = dataRow.IsDefaultTextFontSizeNull();
				if (!dataRow.IsDefaultTextFontSizeNull())
				{
					m_DefaultTextFontSize = dataRow.DefaultTextFontSize;
				}
				
				// Boolean column: a null column reads back as false with
				// m_DefaultTextFontItalic_Is_Null true.
				m_DefaultTextFontItalic_Is_Null = dataRow.IsDefaultTextFontItalicNull();
				if (!dataRow.IsDefaultTextFontItalicNull())
				{
					m_DefaultTextFontItalic = dataRow.DefaultTextFontItalic;
				}
				
				m_DefaultTextFontUnderline_Is_Null = dataRow.IsDefaultTextFontUnderlineNull();
				if (!dataRow.IsDefaultTextFontUnderlineNull())
				{
					m_DefaultTextFontUnderline = dataRow.DefaultTextFontUnderline;
				}
				
				m_DefaultTextFontWeight_Is_Null = dataRow.IsDefaultTextFontWeightNull();
				if (!dataRow.IsDefaultTextFontWeightNull())
				{
					m_DefaultTextFontWeight = dataRow.DefaultTextFontWeight;
				}
				
				// Default text margins are four independent Int32 columns. Any mix of null and set
				// values is kept exactly, for example top 5 with the others null.
				m_DefaultTextMarginTop_Is_Null = dataRow.IsDefaultTextMarginTopNull();
				if (!dataRow.IsDefaultTextMarginTopNull())
				{
					m_DefaultTextMarginTop = dataRow.DefaultTextMarginTop;
				}
				
				m_DefaultTextMarginBottom_Is_Null = dataRow.IsDefaultTextMarginBottomNull();
				if (!dataRow.IsDefaultTextMarginBottomNull())
				{
					m_DefaultTextMarginBottom = dataRow.DefaultTextMarginBottom;
				}
				
				m_DefaultTextMarginLeft_Is_Null = dataRow.IsDefaultTextMarginLeftNull();
				if (!dataRow.IsDefaultTextMarginLeftNull())
				{
					m_DefaultTextMarginLeft = dataRow.DefaultTextMarginLeft;
				}
				
				m_DefaultTextMarginRight_Is_Null = dataRow.IsDefaultTextMarginRightNull();
				if (!dataRow.IsDefaultTextMarginRightNull())
				{
					m_DefaultTextMarginRight = dataRow.DefaultTextMarginRight;
				}
				
				// FaxHeader font columns use the same face, size, italic, underline and weight
				// layout as the other two font groups.
				m_FaxHeaderFontFace_Is_Null = dataRow.IsFaxHeaderFontFaceNull();
				if (!dataRow.IsFaxHeaderFontFaceNull())
				{
					m_FaxHeaderFontFace = dataRow.FaxHeaderFontFace;
				}
				
				m_FaxHeaderFontSize_Is_Null = dataRow.IsFaxHeaderFontSizeNull();
				if (!dataRow.IsFaxHeaderFontSizeNull())
				{
					m_FaxHeaderFontSize = dataRow.FaxHeaderFontSize;
				}
				
				m_FaxHeaderFontItalic_Is_Null = dataRow.IsFaxHeaderFontItalicNull();
				if (!dataRow.IsFaxHeaderFontItalicNull())
				{
					m_FaxHeaderFontItalic = dataRow.FaxHeaderFontItalic;
				}
				
				m_FaxHeaderFontUnderline_Is_Null = dataRow.IsFaxHeaderFontUnderlineNull();
				if (!dataRow.IsFaxHeaderFontUnderlineNull())
				{
					m_FaxHeaderFontUnderline = dataRow.FaxHeaderFontUnderline;
				}
				
				// Last simple column. After it, only the child collections remain, and they are
				// built from related rows rather than from columns.
				m_FaxHeaderFontWeight_Is_Null = dataRow.IsFaxHeaderFontWeightNull();
				if (!dataRow.IsFaxHeaderFontWeightNull())
				{
					m_FaxHeaderFontWeight = dataRow.FaxHeaderFontWeight;
				}
				
				// Copy over child entities
				DataRow[] dataRowLink_FaxChannelRows;
			
				// Both child row arrays are fetched through the typed row's relation accessors and
				// wrapped in their own transport enums.
				DataRow[] dataRowLink_FaxPrinterRows;
			
				// The relation accessor returns the FaxChannels rows related to this row. An empty
				// array is passed on as is.
				dataRowLink_FaxChannelRows = dataRow.GetFaxChannelsRows();
				// The same forUpdate is passed down, so child entries are bound exactly when the
				// parent is. A stand-alone parent carries stand-alone children, which AddToDataSet
				// later hands to the child UpdateDataSet.
				m_TFaxChannelEnum = new TFaxChannelEnum(dataRowLink_FaxChannelRows, forUpdate);
				
				// Printer rows come through the second relation accessor, independently of the
				// channel rows.
				dataRowLink_FaxPrinterRows = dataRow.GetFaxPrintersRows();
				// Built with the same forUpdate as the channels, so both child enums agree with
				// the parent on binding.
				m_TFaxPrinterEnum = new TFaxPrinterEnum(dataRowLink_FaxPrinterRows, forUpdate);
				
		    }

        	/// <summary>
        	/// Creates a new data row in the given data table holding the values of the transport entry, without child data rows.
        	/// </summary>
        	/// <param name="dataTable">Should be the entire data table belonging to the data row set.</param>
        	/// <returns>The new data row holding the values of the transport entry.</returns>
			public virtual DataSetFaxServer.FaxServerConfigRow CreateDataRow(DataSetFaxServer.FaxServerConfigDataTable dataTable)
        	{
            	// NewFaxServerConfigRow creates a row with the table's schema and column defaults
            	// but does not add it, so the row stays Detached until AddToDataSet adds it.
            	// ServerID is not assigned; the row keeps whatever value the table gives a new
            	// row. No child rows are created here.
            	DataSetFaxServer.FaxServerConfigRow dataRow = dataTable.NewFaxServerConfigRow();
                // Written without a null flag check, which matches Init: Init never sets
                // m_H323Alias_Is_Null.
                dataRow.H323Alias = m_H323Alias;
                // For each nullable column the flag wins. When it is true, the value field is
                // ignored and the column is set to DBNull through its SetNull method; otherwise
                // the value is written. Flag false with 30 gives QueueScanInterval 30, and flag
                // true with 30 gives a null column.
                if (m_QueueScanInterval_Is_Null)
                {
                    dataRow.SetQueueScanIntervalNull();
                }
                else
                {
                    dataRow.QueueScanInterval = m_QueueScanInterval;
                }
                // A Bps of 0 with the flag false is written as 0, not as null; only the flag
                // produces a null column.
                if (m_Bps_Is_Null)
                {
                    dataRow.SetBpsNull();
                }
                else
                {
                    dataRow.Bps = m_Bps;
                }
                // An empty FaxHeader string with the flag false is written as an empty string, so
                // the round trip keeps null and empty distinct.
                if (m_FaxHeader_Is_Null)
                {
                    dataRow.SetFaxHeaderNull();
                }
                else
                {
                    dataRow.FaxHeader = m_FaxHeader;
                }
                // DBLevel follows the same rule: the flag picks SetDBLevelNull, and otherwise the
                // Int32 is written even when it is 0.
                if (m_DBLevel_Is_Null)
                {
                    dataRow.SetDBLevelNull();
                }
                else
                {
                    dataRow.DBLevel = m_DBLevel;
                }
                // For Boolean columns, flag false with value false writes false. Flag true writes
                // DBNull whatever the value field holds.
                if (m_JournalIncomingEnabled_Is_Null)
                {
                    dataRow.SetJournalIncomingEnabledNull();
                }
                else
                {
                    dataRow.JournalIncomingEnabled = m_JournalIncomingEnabled;
                }
                if (m_JournalOutgoingEnabled_Is_Null)
                {
                    dataRow.SetJournalOutgoingEnabledNull();
                }
                else
                {
                    dataRow.JournalOutgoingEnabled = m_JournalOutgoingEnabled;
                }
                // Schedule type and data are written independently, so a row can end up with one
                // null and the other set.
                if (m_JournalScheduleType_Is_Null)
                {
                    dataRow.SetJournalScheduleTypeNull();
                }
                else
                {
                    dataRow.JournalScheduleType = m_JournalScheduleType;
                }
                if (m_JournalScheduleData_Is_Null)
                {
                    dataRow.SetJournalScheduleDataNull();
                }
                else
                {
                    dataRow.JournalScheduleData = m_JournalScheduleData;
                }
                // Printer name and gateway are separate strings; each flag controls only its own
                // column.
                if (m_JournalPrinterName_Is_Null)
                {
                    dataRow.SetJournalPrinterNameNull();
                }
                else
                {
                    dataRow.JournalPrinterName = m_JournalPrinterName;
                }
                if (m_JournalPrinterGateway_Is_Null)
                {
                    dataRow.SetJournalPrinterGatewayNull();
                }
                else
                {
                    dataRow.JournalPrinterGateway = m_JournalPrinterGateway;
                }
                // The TxConf group is written in the same order as Init reads it. Every column is
                // controlled by its own _Is_Null flag.
                if (m_TxConfAllowAttachEntireFax_Is_Null)
                {
                    dataRow.SetTxConfAllowAttachEntireFaxNull();
                }
                else
                {
                    dataRow.TxConfAllowAttachEntireFax = m_TxConfAllowAttachEntireFax;
                }
                if (m_TxConfAllowKeepInErrorFaxesFolder_Is_Null)
                {
                    dataRow.SetTxConfAllowKeepInErrorFaxesFolderNull();
                }
                else
                {
                    dataRow.TxConfAllowKeepInErrorFaxesFolder = m_TxConfAllowKeepInErrorFaxesFolder;
                }
                if (m_TxConfAllowKeepInSentFaxesFolder_Is_Null)
                {
                    dataRow.SetTxConfAllowKeepInSentFaxesFolderNull();
                }
                else
                {
                    dataRow.TxConfAllowKeepInSentFaxesFolder = m_TxConfAllowKeepInSentFaxesFolder;
                }
                // The e-mail settings are four separate columns. Setting the enabled flag to true
                // does not make this method fill in mode, address or format.
                if (m_TxConfAllToEmailEnabled_Is_Null)
                {
                    dataRow.SetTxConfAllToEmailEnabledNull();
                }
                else
                {
                    dataRow.TxConfAllToEmailEnabled = m_TxConfAllToEmailEnabled;
                }
                if (m_TxConfAllToEmailMode_Is_Null)
                {
                    dataRow.SetTxConfAllToEmailModeNull();
                }
                else
                {
                    dataRow.TxConfAllToEmailMode = m_TxConfAllToEmailMode;
                }
                if (m_TxConfAllToEmailAddress_Is_Null)
                {
                    dataRow.SetTxConfAllToEmailAddressNull();
                }
                else
                {
                    dataRow.TxConfAllToEmailAddress = m_TxConfAllToEmailAddress;
                }
                if (m_TxConfAllToEmailAttachmentFormat_Is_Null)
                {
                    dataRow.SetTxConfAllToEmailAttachmentFormatNull();
                }
                else
                {
                    dataRow.TxConfAllToEmailAttachmentFormat = m_TxConfAllToEmailAttachmentFormat;
                }
                // The printer settings mirror the e-mail group: enabled, mode, name and gateway,
                // each written or nulled on its own.
                if (m_TxConfAllToPrinterEnabled_Is_Null)
                {
                    dataRow.SetTxConfAllToPrinterEnabledNull();
                }
                else
                {
                    dataRow.TxConfAllToPrinterEnabled = m_TxConfAllToPrinterEnabled;
                }
                if (m_TxConfAllToPrinterMode_Is_Null)
                {
                    dataRow.SetTxConfAllToPrinterModeNull();
                }
                else
                {
                    dataRow.TxConfAllToPrinterMode = m_TxConfAllToPrinterMode;
                }
                if (m_TxConfAllToPrinterName_Is_Null)
                {
                    dataRow.SetTxConfAllToPrinterNameNull();
                }
                else
                {
                    dataRow.TxConfAllToPrinterName = m_TxConfAllToPrinterName;
                }
                if (m_TxConfAllToPrinterGateway_Is_Null)
                {
                    dataRow.SetTxConfAllToPrinterGatewayNull();
                }
                else
                {
                    dataRow.TxConfAllToPrinterGateway = m_TxConfAllToPrinterGateway;
                }
                // Cover font columns begin here. A size of 12 with its flag false becomes
                // CoverFontSize 12.
                if (m_CoverFontFace_Is_Null)
                {
                    dataRow.SetCoverFontFaceNull();
                }
                else
                {
                    dataRow.CoverFontFace = m_CoverFontFace;
                }
                if (m_CoverFontSize_Is_Null)
                {
                    dataRow.SetCoverFontSizeNull();
                }
                else
                {
                    dataRow.CoverFontSize = m_CoverFontSize;
                }
                if (m_CoverFontItalic_Is_Null)
                {
                    dataRow.SetCoverFontItalicNull();
                }
                else
                {
                    dataRow.CoverFontItalic = m_CoverFontItalic;
                }
                if (m_CoverFontUnderline_Is_Null)
                {
                    dataRow.SetCoverFontUnderlineNull();
                }
                else
                {
                    dataRow.CoverFontUnderline = m_CoverFontUnderline;
                }
                if (m_CoverFontWeight_Is_Null)
                {
                    dataRow.SetCoverFontWeightNull();
                }
                else
                {
                    dataRow.CoverFontWeight = m_CoverFontWeight;
                }
                // Each margin is set or nulled on its own; top 10 with bottom flagged null gives a
                // row with top 10 and a null bottom.
                if (m_CoverMarginTop_Is_Null)
                {
                    dataRow.SetCoverMarginTopNull();
                }
                else
                {
                    dataRow.CoverMarginTop = m_CoverMarginTop;
                }
                if (m_CoverMarginBottom_Is_Null)
                {
                    dataRow.SetCoverMarginBottomNull();
                }
                else
                {
                    dataRow.CoverMarginBottom = m_CoverMarginBottom;
                }
                if (m_CoverMarginLeft_Is_Null)
                {
                    dataRow.SetCoverMarginLeftNull();
                }
                else
                {
                    dataRow.CoverMarginLeft = m_CoverMarginLeft;
                }
                if (m_CoverMarginRight_Is_Null)
                {
                    dataRow.SetCoverMarginRightNull();
                }
                else
                {
                    dataRow.CoverMarginRight = m_CoverMarginRight;
                }
                // The cover page file and the graphic header and footer are strings handled by the
                // same flag rule.
                if (m_CoverPageFile_Is_Null)
                {
                    dataRow.SetCoverPageFileNull();
                }
                else
                {
                    dataRow.CoverPageFile = m_CoverPageFile;
                }
                if (m_CoverGraphicHeader_Is_Null)
                {
                    dataRow.SetCoverGraphicHeaderNull();
                }
                else
                {
                    dataRow.CoverGraphicHeader = m_CoverGraphicHeader;
                }
                if (m_CoverGraphicFooter_Is_Null)
                {
                    dataRow.SetCoverGraphicFooterNull();
                }
                else
                {
                    dataRow.CoverGraphicFooter = m_CoverGraphicFooter;
                }
                // ActivityLogType has no null flag check, mirroring Init, so the Int32 in the
                // entry is always written, 0 included.
                dataRow.ActivityLogType = m_ActivityLogType;
                // The other activity-log columns go back to the flag rule.
                if (m_ActivityLogPath_Is_Null)
                {
                    dataRow.SetActivityLogPathNull();
                }
                else
                {
                    dataRow.ActivityLogPath = m_ActivityLogPath;
                }
                if (m_ActivityLogFileName_Is_Null)
                {
                    dataRow.SetActivityLogFileNameNull();
                }
                else
                {
                    dataRow.ActivityLogFileName = m_ActivityLogFileName;
                }
                if (m_ActivityLogSize_Is_Null)
                {
                    dataRow.SetActivityLogSizeNull();
                }
                else
                {
                    dataRow.ActivityLogSize = m_ActivityLogSize;
                }
                if (m_ActivityLogDBString_Is_Null)
                {
                    dataRow.SetActivityLogDBStringNull();
                }
                else
                {
                    dataRow.ActivityLogDBString = m_ActivityLogDBString;
                }
                // With the flag false, the DateTime is written as stored, including
                // DateTime.MinValue if the entry was never filled.
                if (m_LastJournalPrintTime_Is_Null)
                {
                    dataRow.SetLastJournalPrintTimeNull();
                }
                else
                {
                    dataRow.LastJournalPrintTime = m_LastJournalPrintTime;
                }
                // Default text font columns follow, in the same order as in Init.
                if (m_DefaultTextFontFace_Is_Null)
                {
                    dataRow.SetDefaultTextFontFaceNull();
                }
                else
                {
                    dataRow.DefaultTextFontFace = m_DefaultTextFontFace;
                }
                if (m_DefaultTextFontSize_Is_Null)
                {
                    dataRow.SetDefaultTextFontSizeNull();
                }
                else
                {
                    dataRow.DefaultTextFontSize = m_DefaultTextFontSize;
                }
                if (m_DefaultTextFontItalic_Is_Null)
                {
                    dataRow.SetDefaultTextFontItalicNull();
                }
                else
                {
                    dataRow.DefaultTextFontItalic = m_DefaultTextFontItalic;
                }
                if (m_DefaultTextFontUnderline_Is_Null)
                {
                    dataRow.SetDefaultTextFontUnderlineNull();
                }
                else
                {
                    dataRow.DefaultTextFontUnderline = m_DefaultTextFontUnderline;
                }
                if (m_DefaultTextFontWeight_Is_Null)
                {
                    dataRow.SetDefaultTextFontWeightNull();
                }
                else
                {
                    dataRow.DefaultTextFontWeight = m_DefaultTextFontWeight;
                }
                // Default text margins: four Int32 columns, each nulled or written independently.
                if (m_DefaultTextMarginTop_Is_Null)
                {
                    dataRow.SetDefaultTextMarginTopNull();
                }
                else
                {
                    dataRow.DefaultTextMarginTop = m_DefaultTextMarginTop;
                }
                if (m_DefaultTextMarginBottom_Is_Null)
                {
                    dataRow.SetDefaultTextMarginBottomNull();
                }
                else
                {
                    dataRow.DefaultTextMarginBottom = m_DefaultTextMarginBottom;
                }
                if (m_DefaultTextMarginLeft_Is_Null)
                {
                    dataRow.SetDefaultTextMarginLeftNull();
                }
                else
                {
                    dataRow.DefaultTextMarginLeft = m_DefaultTextMarginLeft;
                }
                if (m_DefaultTextMarginRight_Is_Null)
                {
                    dataRow.SetDefaultTextMarginRightNull();
                }
                else
                {
                    dataRow.DefaultTextMarginRight = m_DefaultTextMarginRight;
                }
                // FaxHeader font columns come last among the simple fields.
                if (m_FaxHeaderFontFace_Is_Null)
                {
                    dataRow.SetFaxHeaderFontFaceNull();
                }
                else
                {
                    dataRow.FaxHeaderFontFace = m_FaxHeaderFontFace;
                }
                if (m_FaxHeaderFontSize_Is_Null)
                {
                    dataRow.SetFaxHeaderFontSizeNull();
                }
                else
                {
                    dataRow.FaxHeaderFontSize = m_FaxHeaderFontSize;
                }
                if (m_FaxHeaderFontItalic_Is_Null)
                {
                    dataRow.SetFaxHeaderFontItalicNull();
                }
                else
                {
                    dataRow.FaxHeaderFontItalic = m_FaxHeaderFontItalic;
                }
                if (m_FaxHeaderFontUnderline_Is_Null)
                {
                    dataRow.SetFaxHeaderFontUnderlineNull();
                }
                else
                {
                    dataRow.FaxHeaderFontUnderline = m_FaxHeaderFontUnderline;
                }
                // Final column. After this the row holds every simple value of the entry, but its
                // ServerID and child rows are untouched.
                if (m_FaxHeaderFontWeight_Is_Null)
                {
                    dataRow.SetFaxHeaderFontWeightNull();
                }
                else
                {
                    dataRow.FaxHeaderFontWeight = m_FaxHeaderFontWeight;
                }

            	// Returns the detached row. AddToDataSet adds it to its table, while
            	// GetUnboundDataRow returns it as is.
            	return dataRow;
        	}

            /// <summary>
            /// DataRow level update changes.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxServerConfigRow dataRow)
            {
                // Defaults to setting the field to null in the data row.
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// DataRow level update changes.
            /// </summary>
            /// <param name="SetNull">Indicates whether to set the field to null in the data row.</param>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxServerConfigRow dataRow, bool SetNull)
            {

            	// The owning data set is taken from the row itself and later handed to the child
            	// enums. Children are therefore updated in the same DataSetFaxServer as this row,
            	// whichever data set the caller started from.
            	DataSetFaxServer ds = dataRow.Table.DataSet as DataSetFaxServer;

        		// Every write runs inside the try, so a failure on any column or in a child update
        		// reaches the catch, which reverts this row. A null m_H323Alias makes the Equals
        		// call below throw and also ends up there.
        		try
            	{
					// Check and update simple fields who's value differs from that in the data row.

					if (!m_H323Alias.Equals(dataRow.H323Alias))
					{
	                    // Written only when different. String.Equals is ordinal and
	                    // case-sensitive, so changing case alone, for example alias to ALIAS,
	                    // counts as a change.
	                    dataRow.H323Alias = m_H323Alias;
					}

                    // Three cases per nullable column. If the entry has a value and the row is
                    // null or differs, the value is written. If the entry is null and the row is
                    // not, the column is nulled when SetNull allows. If both are null or equal,
                    // nothing is written. For example, entry 30 against row 20 writes 30, and
                    // entry 30 against row 30 writes nothing.
                    if (!m_QueueScanInterval_Is_Null)
                    {
                        // The null test runs first, so the typed getter is never read on a DBNull
                        // column, which would throw.
                        if ((dataRow.IsQueueScanIntervalNull() ||
                            !m_QueueScanInterval.Equals(dataRow.QueueScanInterval)))
                        {
                            dataRow.QueueScanInterval = m_QueueScanInterval;
                        }
                    }
                    else if (!dataRow.IsQueueScanIntervalNull())
                    {
                        // A null in the entry clears the column only when SetNull is true. The
                        // one-argument overload, which GetBoundDataRow uses, passes true. With
                        // SetNull false, a null entry value leaves the stored value, say 20, in
                        // place.
                        if (SetNull)
                        {
                            dataRow.SetQueueScanIntervalNull();
                        }
                    }

                    // Bps example: entry 9600 against a null column writes 9600; entry 9600
                    // against 9600 leaves the row alone.
                    if (!m_Bps_Is_Null)
                    {
                        if ((dataRow.IsBpsNull() ||
                            !m_Bps.Equals(dataRow.Bps)))
                        {
                            dataRow.Bps = m_Bps;
                        }
                    }
                    else if (!dataRow.IsBpsNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetBpsNull();
                        }
                    }

                    // FaxHeader uses ordinal string equality. A trailing space is enough to
                    // trigger a write.
                    if (!m_FaxHeader_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderNull() ||
                            !m_FaxHeader.Equals(dataRow.FaxHeader)))
                        {
                            dataRow.FaxHeader = m_FaxHeader;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderNull();
                        }
                    }

                    // DBLevel compares Int32 values; entry flag true against a stored 2 nulls the
                    // column when SetNull is true.
                    if (!m_DBLevel_Is_Null)
                    {
                        if ((dataRow.IsDBLevelNull() ||
                            !m_DBLevel.Equals(dataRow.DBLevel)))
                        {
                            dataRow.DBLevel = m_DBLevel;
                        }
                    }
                    else if (!dataRow.IsDBLevelNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDBLevelNull();
                        }
                    }

                    // Boolean example: entry true against a stored false writes true. Entry
                    // flagged null against a stored false clears it when SetNull is true.
                    if (!m_JournalIncomingEnabled_Is_Null)
                    {
                        if ((dataRow.IsJournalIncomingEnabledNull() ||
                            !m_JournalIncomingEnabled.Equals(dataRow.JournalIncomingEnabled)))
                        {
                            dataRow.JournalIncomingEnabled = m_JournalIncomingEnabled;
                        }
                    }
                    else if (!dataRow.IsJournalIncomingEnabledNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalIncomingEnabledNull();
                        }
                    }

                    // Outgoing journaling is compared separately from incoming, so either can
                    // change without touching the other.
                    if (!m_JournalOutgoingEnabled_Is_Null)
                    {
                        if ((dataRow.IsJournalOutgoingEnabledNull() ||
                            !m_JournalOutgoingEnabled.Equals(dataRow.JournalOutgoingEnabled)))
                        {
                            dataRow.JournalOutgoingEnabled = m_JournalOutgoingEnabled;
                        }
                    }
                    else if (!dataRow.IsJournalOutgoingEnabledNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalOutgoingEnabledNull();
                        }
                    }

                    // Schedule type is an Int32 compared by value.
                    if (!m_JournalScheduleType_Is_Null)
                    {
                        if ((dataRow.IsJournalScheduleTypeNull() ||
                            !m_JournalScheduleType.Equals(dataRow.JournalScheduleType)))
                        {
                            dataRow.JournalScheduleType = m_JournalScheduleType;
                        }
                    }
                    else if (!dataRow.IsJournalScheduleTypeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalScheduleTypeNull();
                        }
                    }

                    // Schedule data is a string compared ordinally.
                    if (!m_JournalScheduleData_Is_Null)
                    {
                        if ((dataRow.IsJournalScheduleDataNull() ||
                            !m_JournalScheduleData.Equals(dataRow.JournalScheduleData)))
                        {
                            dataRow.JournalScheduleData = m_JournalScheduleData;
                        }
                    }
                    else if (!dataRow.IsJournalScheduleDataNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalScheduleDataNull();
                        }
                    }

                    // Printer name and gateway are compared as strings, each with its own null
                    // handling.
                    if (!m_JournalPrinterName_Is_Null)
                    {
                        if ((dataRow.IsJournalPrinterNameNull() ||
                            !m_JournalPrinterName.Equals(dataRow.JournalPrinterName)))
                        {
                            dataRow.JournalPrinterName = m_JournalPrinterName;
                        }
                    }
                    else if (!dataRow.IsJournalPrinterNameNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalPrinterNameNull();
                        }
                    }

                    if (!m_JournalPrinterGateway_Is_Null)
                    {
                        if ((dataRow.IsJournalPrinterGatewayNull() ||
                            !m_JournalPrinterGateway.Equals(dataRow.JournalPrinterGateway)))
                        {
                            dataRow.JournalPrinterGateway = m_JournalPrinterGateway;
                        }
                    }
                    else if (!dataRow.IsJournalPrinterGatewayNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetJournalPrinterGatewayNull();
                        }
                    }

                    // The TxConf group uses the same three-case rule. Only columns whose value or
                    // nullness differs are written.
                    if (!m_TxConfAllowAttachEntireFax_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllowAttachEntireFaxNull() ||
                            !m_TxConfAllowAttachEntireFax.Equals(dataRow.TxConfAllowAttachEntireFax)))
                        {
                            dataRow.TxConfAllowAttachEntireFax = m_TxConfAllowAttachEntireFax;
                        }
                    }
                    else if (!dataRow.IsTxConfAllowAttachEntireFaxNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllowAttachEntireFaxNull();
                        }
                    }

                    if (!m_TxConfAllowKeepInErrorFaxesFolder_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllowKeepInErrorFaxesFolderNull() ||
                            !m_TxConfAllowKeepInErrorFaxesFolder.Equals(dataRow.TxConfAllowKeepInErrorFaxesFolder)))
                        {
                            dataRow.TxConfAllowKeepInErrorFaxesFolder = m_TxConfAllowKeepInErrorFaxesFolder;
                        }
                    }
                    else if (!dataRow.IsTxConfAllowKeepInErrorFaxesFolderNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllowKeepInErrorFaxesFolderNull();
                        }
                    }

                    if (!m_TxConfAllowKeepInSentFaxesFolder_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllowKeepInSentFaxesFolderNull() ||
                            !m_TxConfAllowKeepInSentFaxesFolder.Equals(dataRow.TxConfAllowKeepInSentFaxesFolder)))
                        {
                            dataRow.TxConfAllowKeepInSentFaxesFolder = m_TxConfAllowKeepInSentFaxesFolder;
                        }
                    }
                    else if (!dataRow.IsTxConfAllowKeepInSentFaxesFolderNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllowKeepInSentFaxesFolderNull();
                        }
                    }

                    // The e-mail columns are compared one by one. A change to the enabled flag
                    // alone writes just that column.
                    if (!m_TxConfAllToEmailEnabled_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToEmailEnabledNull() ||
                            !m_TxConfAllToEmailEnabled.Equals(dataRow.TxConfAllToEmailEnabled)))
                        {
                            dataRow.TxConfAllToEmailEnabled = m_TxConfAllToEmailEnabled;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToEmailEnabledNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToEmailEnabledNull();
                        }
                    }

                    if (!m_TxConfAllToEmailMode_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToEmailModeNull() ||
                            !m_TxConfAllToEmailMode.Equals(dataRow.TxConfAllToEmailMode)))
                        {
                            dataRow.TxConfAllToEmailMode = m_TxConfAllToEmailMode;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToEmailModeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToEmailModeNull();
                        }
                    }

                    if (!m_TxConfAllToEmailAddress_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToEmailAddressNull() ||
                            !m_TxConfAllToEmailAddress.Equals(dataRow.TxConfAllToEmailAddress)))
                        {
                            dataRow.TxConfAllToEmailAddress = m_TxConfAllToEmailAddress;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToEmailAddressNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToEmailAddressNull();
                        }
                    }

                    if (!m_TxConfAllToEmailAttachmentFormat_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToEmailAttachmentFormatNull() ||
                            !m_TxConfAllToEmailAttachmentFormat.Equals(dataRow.TxConfAllToEmailAttachmentFormat)))
                        {
                            dataRow.TxConfAllToEmailAttachmentFormat = m_TxConfAllToEmailAttachmentFormat;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToEmailAttachmentFormatNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToEmailAttachmentFormatNull();
                        }
                    }

                    // The printer group follows the same rule, column by column.
                    if (!m_TxConfAllToPrinterEnabled_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToPrinterEnabledNull() ||
                            !m_TxConfAllToPrinterEnabled.Equals(dataRow.TxConfAllToPrinterEnabled)))
                        {
                            dataRow.TxConfAllToPrinterEnabled = m_TxConfAllToPrinterEnabled;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToPrinterEnabledNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToPrinterEnabledNull();
                        }
                    }

                    if (!m_TxConfAllToPrinterMode_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToPrinterModeNull() ||
                            !m_TxConfAllToPrinterMode.Equals(dataRow.TxConfAllToPrinterMode)))
                        {
                            dataRow.TxConfAllToPrinterMode = m_TxConfAllToPrinterMode;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToPrinterModeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToPrinterModeNull();
                        }
                    }

                    if (!m_TxConfAllToPrinterName_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToPrinterNameNull() ||
                            !m_TxConfAllToPrinterName.Equals(dataRow.TxConfAllToPrinterName)))
                        {
                            dataRow.TxConfAllToPrinterName = m_TxConfAllToPrinterName;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToPrinterNameNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToPrinterNameNull();
                        }
                    }

                    if (!m_TxConfAllToPrinterGateway_Is_Null)
                    {
                        if ((dataRow.IsTxConfAllToPrinterGatewayNull() ||
                            !m_TxConfAllToPrinterGateway.Equals(dataRow.TxConfAllToPrinterGateway)))
                        {
                            dataRow.TxConfAllToPrinterGateway = m_TxConfAllToPrinterGateway;
                        }
                    }
                    else if (!dataRow.IsTxConfAllToPrinterGatewayNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetTxConfAllToPrinterGatewayNull();
                        }
                    }

                    // Cover font columns: face by ordinal string equality, and size, weight,
                    // italic and underline by value.
                    if (!m_CoverFontFace_Is_Null)
                    {
                        if ((dataRow.IsCoverFontFaceNull() ||
                            !m_CoverFontFace.Equals(dataRow.CoverFontFace)))
                        {
                            dataRow.CoverFontFace = m_CoverFontFace;
                        }
                    }
                    else if (!dataRow.IsCoverFontFaceNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverFontFaceNull();
                        }
                    }

                    if (!m_CoverFontSize_Is_Null)
                    {
                        if ((dataRow.IsCoverFontSizeNull() ||
                            !m_CoverFontSize.Equals(dataRow.CoverFontSize)))
                        {
                            dataRow.CoverFontSize = m_CoverFontSize;
                        }
                    }
                    else if (!dataRow.IsCoverFontSizeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverFontSizeNull();
                        }
                    }

                    if (!m_CoverFontItalic_Is_Null)
                    {
                        if ((dataRow.IsCoverFontItalicNull() ||
                            !m_CoverFontItalic.Equals(dataRow.CoverFontItalic)))
                        {
                            dataRow.CoverFontItalic = m_CoverFontItalic;
                        }
                    }
                    else if (!dataRow.IsCoverFontItalicNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverFontItalicNull();
                        }
                    }

                    if (!m_CoverFontUnderline_Is_Null)
                    {
                        if ((dataRow.IsCoverFontUnderlineNull() ||
                            !m_CoverFontUnderline.Equals(dataRow.CoverFontUnderline)))
                        {
                            dataRow.CoverFontUnderline = m_CoverFontUnderline;
                        }
                    }
                    else if (!dataRow.IsCoverFontUnderlineNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverFontUnderlineNull();
                        }
                    }

                    if (!m_CoverFontWeight_Is_Null)
                    {
                        if ((dataRow.IsCoverFontWeightNull() ||
                            !m_CoverFontWeight.Equals(dataRow.CoverFontWeight)))
                        {
                            dataRow.CoverFontWeight = m_CoverFontWeight;
                        }
                    }
                    else if (!dataRow.IsCoverFontWeightNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverFontWeightNull();
                        }
                    }

                    // Cover margins are compared independently. Changing top from 10 to 12 writes
                    // only CoverMarginTop.
                    if (!m_CoverMarginTop_Is_Null)
                    {
                        if ((dataRow.IsCoverMarginTopNull() ||
                            !m_CoverMarginTop.Equals(dataRow.CoverMarginTop)))
                        {
                            dataRow.CoverMarginTop = m_CoverMarginTop;
                        }
                    }
                    else if (!dataRow.IsCoverMarginTopNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverMarginTopNull();
                        }
                    }

                    if (!m_CoverMarginBottom_Is_Null)
                    {
                        if ((dataRow.IsCoverMarginBottomNull() ||
                            !m_CoverMarginBottom.Equals(dataRow.CoverMarginBottom)))
                        {
                            dataRow.CoverMarginBottom = m_CoverMarginBottom;
                        }
                    }
                    else if (!dataRow.IsCoverMarginBottomNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverMarginBottomNull();
                        }
                    }

                    if (!m_CoverMarginLeft_Is_Null)
                    {
                        if ((dataRow.IsCoverMarginLeftNull() ||
                            !m_CoverMarginLeft.Equals(dataRow.CoverMarginLeft)))
                        {
                            dataRow.CoverMarginLeft = m_CoverMarginLeft;
                        }
                    }
                    else if (!dataRow.IsCoverMarginLeftNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverMarginLeftNull();
                        }
                    }

                    if (!m_CoverMarginRight_Is_Null)
                    {
                        if ((dataRow.IsCoverMarginRightNull() ||
                            !m_CoverMarginRight.Equals(dataRow.CoverMarginRight)))
                        {
                            dataRow.CoverMarginRight = m_CoverMarginRight;
                        }
                    }
                    else if (!dataRow.IsCoverMarginRightNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverMarginRightNull();
                        }
                    }

                    // Page file, graphic header and graphic footer strings are compared ordinally.
                    if (!m_CoverPageFile_Is_Null)
                    {
                        if ((dataRow.IsCoverPageFileNull() ||
                            !m_CoverPageFile.Equals(dataRow.CoverPageFile)))
                        {
                            dataRow.CoverPageFile = m_CoverPageFile;
                        }
                    }
                    else if (!dataRow.IsCoverPageFileNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverPageFileNull();
                        }
                    }

                    if (!m_CoverGraphicHeader_Is_Null)
                    {
                        if ((dataRow.IsCoverGraphicHeaderNull() ||
                            !m_CoverGraphicHeader.Equals(dataRow.CoverGraphicHeader)))
                        {
                            dataRow.CoverGraphicHeader = m_CoverGraphicHeader;
                        }
                    }
                    else if (!dataRow.IsCoverGraphicHeaderNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverGraphicHeaderNull();
                        }
                    }

                    if (!m_CoverGraphicFooter_Is_Null)
                    {
                        if ((dataRow.IsCoverGraphicFooterNull() ||
                            !m_CoverGraphicFooter.Equals(dataRow.CoverGraphicFooter)))
                        {
                            dataRow.CoverGraphicFooter = m_CoverGraphicFooter;
                        }
                    }
                    else if (!dataRow.IsCoverGraphicFooterNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetCoverGraphicFooterNull();
                        }
                    }

				// ActivityLogType has no null branch. The entry's Int32 is compared directly with
				// the row's, matching Init and CreateDataRow, which also ignore its flag.
				if (!m_ActivityLogType.Equals(dataRow.ActivityLogType))
				{
                    dataRow.ActivityLogType = m_ActivityLogType;
				}

                    // The rest of the activity-log columns return to the three-case rule.
                    if (!m_ActivityLogPath_Is_Null)
                    {
                        if ((dataRow.IsActivityLogPathNull() ||
                            !m_ActivityLogPath.Equals(dataRow.ActivityLogPath)))
                        {
                            dataRow.ActivityLogPath = m_ActivityLogPath;
                        }
                    }
                    else if (!dataRow.IsActivityLogPathNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetActivityLogPathNull();
                        }
                    }

                    if (!m_ActivityLogFileName_Is_Null)
                    {
                        if ((dataRow.IsActivityLogFileNameNull() ||
                            !m_ActivityLogFileName.Equals(dataRow.ActivityLogFileName)))
                        {
                            dataRow.ActivityLogFileName = m_ActivityLogFileName;
                        }
                    }
                    else if (!dataRow.IsActivityLogFileNameNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetActivityLogFileNameNull();
                        }
                    }

                    // ActivityLogSize example: entry 2048 against a stored 1024 writes 2048.
                    if (!m_ActivityLogSize_Is_Null)
                    {
                        if ((dataRow.IsActivityLogSizeNull() ||
                            !m_ActivityLogSize.Equals(dataRow.ActivityLogSize)))
                        {
                            dataRow.ActivityLogSize = m_ActivityLogSize;
                        }
                    }
                    else if (!dataRow.IsActivityLogSizeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetActivityLogSizeNull();
                        }
                    }

                    if (!m_ActivityLogDBString_Is_Null)
                    {
                        if ((dataRow.IsActivityLogDBStringNull() ||
                            !m_ActivityLogDBString.Equals(dataRow.ActivityLogDBString)))
                        {
                            dataRow.ActivityLogDBString = m_ActivityLogDBString;
                        }
                    }
                    else if (!dataRow.IsActivityLogDBStringNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetActivityLogDBStringNull();
                        }
                    }

                    // DateTime.Equals compares only Ticks, so two times with equal ticks but
                    // different Kind count as equal and are not rewritten.
                    if (!m_LastJournalPrintTime_Is_Null)
                    {
                        if ((dataRow.IsLastJournalPrintTimeNull() ||
                            !m_LastJournalPrintTime.Equals(dataRow.LastJournalPrintTime)))
                        {
                            dataRow.LastJournalPrintTime = m_LastJournalPrintTime;
                        }
                    }
                    else if (!dataRow.IsLastJournalPrintTimeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetLastJournalPrintTimeNull();
                        }
                    }

                    // Default text font columns, compared with the same rules as the cover font
                    // group.
                    if (!m_DefaultTextFontFace_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextFontFaceNull() ||
                            !m_DefaultTextFontFace.Equals(dataRow.DefaultTextFontFace)))
                        {
                            dataRow.DefaultTextFontFace = m_DefaultTextFontFace;
                        }
                    }
                    else if (!dataRow.IsDefaultTextFontFaceNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextFontFaceNull();
                        }
                    }

                    if (!m_DefaultTextFontSize_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextFontSizeNull() ||
                            !m_DefaultTextFontSize.Equals(dataRow.DefaultTextFontSize)))
                        {
                            dataRow.DefaultTextFontSize = m_DefaultTextFontSize;
                        }
                    }
                    else if (!dataRow.IsDefaultTextFontSizeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextFontSizeNull();
                        }
                    }

                    if (!m_DefaultTextFontItalic_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextFontItalicNull() ||
                            !m_DefaultTextFontItalic.Equals(dataRow.DefaultTextFontItalic)))
                        {
                            dataRow.DefaultTextFontItalic = m_DefaultTextFontItalic;
                        }
                    }
                    else if (!dataRow.IsDefaultTextFontItalicNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextFontItalicNull();
                        }
                    }

                    if (!m_DefaultTextFontUnderline_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextFontUnderlineNull() ||
                            !m_DefaultTextFontUnderline.Equals(dataRow.DefaultTextFontUnderline)))
                        {
                            dataRow.DefaultTextFontUnderline = m_DefaultTextFontUnderline;
                        }
                    }
                    else if (!dataRow.IsDefaultTextFontUnderlineNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextFontUnderlineNull();
                        }
                    }

                    if (!m_DefaultTextFontWeight_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextFontWeightNull() ||
                            !m_DefaultTextFontWeight.Equals(dataRow.DefaultTextFontWeight)))
                        {
                            dataRow.DefaultTextFontWeight = m_DefaultTextFontWeight;
                        }
                    }
                    else if (!dataRow.IsDefaultTextFontWeightNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextFontWeightNull();
                        }
                    }

                    // Default text margins, each compared and written independently.
                    if (!m_DefaultTextMarginTop_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextMarginTopNull() ||
                            !m_DefaultTextMarginTop.Equals(dataRow.DefaultTextMarginTop)))
                        {
                            dataRow.DefaultTextMarginTop = m_DefaultTextMarginTop;
                        }
                    }
                    else if (!dataRow.IsDefaultTextMarginTopNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextMarginTopNull();
                        }
                    }

                    if (!m_DefaultTextMarginBottom_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextMarginBottomNull() ||
                            !m_DefaultTextMarginBottom.Equals(dataRow.DefaultTextMarginBottom)))
                        {
                            dataRow.DefaultTextMarginBottom = m_DefaultTextMarginBottom;
                        }
                    }
                    else if (!dataRow.IsDefaultTextMarginBottomNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextMarginBottomNull();
                        }
                    }

                    if (!m_DefaultTextMarginLeft_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextMarginLeftNull() ||
                            !m_DefaultTextMarginLeft.Equals(dataRow.DefaultTextMarginLeft)))
                        {
                            dataRow.DefaultTextMarginLeft = m_DefaultTextMarginLeft;
                        }
                    }
                    else if (!dataRow.IsDefaultTextMarginLeftNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextMarginLeftNull();
                        }
                    }

                    if (!m_DefaultTextMarginRight_Is_Null)
                    {
                        if ((dataRow.IsDefaultTextMarginRightNull() ||
                            !m_DefaultTextMarginRight.Equals(dataRow.DefaultTextMarginRight)))
                        {
                            dataRow.DefaultTextMarginRight = m_DefaultTextMarginRight;
                        }
                    }
                    else if (!dataRow.IsDefaultTextMarginRightNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultTextMarginRightNull();
                        }
                    }

                    // FaxHeader font columns close the list of simple fields.
                    if (!m_FaxHeaderFontFace_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderFontFaceNull() ||
                            !m_FaxHeaderFontFace.Equals(dataRow.FaxHeaderFontFace)))
                        {
                            dataRow.FaxHeaderFontFace = m_FaxHeaderFontFace;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderFontFaceNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderFontFaceNull();
                        }
                    }

                    if (!m_FaxHeaderFontSize_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderFontSizeNull() ||
                            !m_FaxHeaderFontSize.Equals(dataRow.FaxHeaderFontSize)))
                        {
                            dataRow.FaxHeaderFontSize = m_FaxHeaderFontSize;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderFontSizeNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderFontSizeNull();
                        }
                    }

                    if (!m_FaxHeaderFontItalic_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderFontItalicNull() ||
                            !m_FaxHeaderFontItalic.Equals(dataRow.FaxHeaderFontItalic)))
                        {
                            dataRow.FaxHeaderFontItalic = m_FaxHeaderFontItalic;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderFontItalicNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderFontItalicNull();
                        }
                    }

                    if (!m_FaxHeaderFontUnderline_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderFontUnderlineNull() ||
                            !m_FaxHeaderFontUnderline.Equals(dataRow.FaxHeaderFontUnderline)))
                        {
                            dataRow.FaxHeaderFontUnderline = m_FaxHeaderFontUnderline;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderFontUnderlineNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderFontUnderlineNull();
                        }
                    }

                    // Last simple field. Every column write above happens before the children are
                    // touched.
                    if (!m_FaxHeaderFontWeight_Is_Null)
                    {
                        if ((dataRow.IsFaxHeaderFontWeightNull() ||
                            !m_FaxHeaderFontWeight.Equals(dataRow.FaxHeaderFontWeight)))
                        {
                            dataRow.FaxHeaderFontWeight = m_FaxHeaderFontWeight;
                        }
                    }
                    else if (!dataRow.IsFaxHeaderFontWeightNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetFaxHeaderFontWeightNull();
                        }
                    }


                    // Propagate the update changes to the child entities
                	if (null != m_TFaxChannelEnum)
			        {
				       // The child enums write their own changes into ds, the data set of this
				       // row. This call sits inside the try, so a child failure also sends this
				       // row through RejectChanges.
				       m_TFaxChannelEnum.UpdateDataSet(ref ds);
			        }

                    if (null != m_TFaxPrinterEnum)
                    {
                        // Printers are updated after channels. A failure here comes after the
                        // channel updates have already been applied.
                        m_TFaxPrinterEnum.UpdateDataSet(ref ds);
                    }
              }
              catch (Exception)
              {
                // There was some sort of error, so put the data in a consistent state
                if (null != dataRow)
                {
                  // RejectChanges restores this row to its values as of its last AcceptChanges,
                  // undoing more than this call's writes if earlier edits were pending. Rows in
                  // the child tables are not reverted by it. A row still in the Added state is
                  // detached by it.
                  dataRow.RejectChanges();
                }
                // The bare throw rethrows the original exception with its stack trace intact,
                // after the row has been reverted.
                throw ;
              }
            }

            /// <summary>
            /// Return the corresponding data row to this transport object
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow GetBoundDataRow()
            {
                // The default overload applies the entry's changes, so asking for the bound row
                // also writes every pending edit into it.
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Return the corresponding data row to this transport object
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow GetBoundDataRow(bool applyChanges)
            {
            	// The row is found only through m_DataRowId, so the entry must be bound. If the
            	// stored row is not a FaxServerConfigRow, the as cast gives null and the RowState
            	// read below fails.
            	DataSetFaxServer.FaxServerConfigRow dataRow = DataRowStore.Instance[m_DataRowId].dataRow  as DataSetFaxServer.FaxServerConfigRow;
                // A Detached row is no longer in any table, for example after RejectChanges on a
                // row that was Added. The entry can no longer be written back, so
                // SDBConcurrencyException signals a stale entry.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    // Then we are dealing with a stale transport object.
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxServerConfigEntry is no longer valid.",false);
                }
                // A Deleted row's current values cannot be read in ADO.NET, so changes are skipped
                // for it and the row is returned as is.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                	ExecuteChanges(ref dataRow);
                }
                // Returns the stored row itself, so callers act on the same row that DataRowStore
                // holds.
                return dataRow;
            }

        	/// <summary>
        	/// Returns the corresponding DataSet that the data row is part of.
        	/// </summary>
			public virtual DataSetFaxServer GetBoundDataSet()
        	{
        		// Any exception from the lookup or the property chain is replaced by
        		// SDBConcurrencyException, so callers see one error type for a missing or stale
        		// row. Unlike GetBoundDataRow, this neither checks RowState nor applies changes.
        		try 
        		{
					// The data set is found through the stored row's table.
					return DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet as DataSetFaxServer;
        		}
        		catch (Exception)
        		{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxServerConfigEntry is no longer valid.",false);
        		}
        	}

            /// <summary>
            /// Return a new data row that is not joined to the data set containing updated values.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow GetUnboundDataRow()
            {
            	// Builds a row from the entry's fields alone, ignoring m_DataRowId and any stored
            	// row. A new, empty DataSetFaxServer is created on each call. The row belongs to
            	// that set's table but is never added to it, and no child data is included.
            	DataSetFaxServer ds = new DataSetFaxServer();
            	
                // CreateDataRow leaves ServerID unassigned, so this row carries the table's
                // new-row value for it, not m_ServerID.
                return CreateDataRow(ds.FaxServerConfig);
            }

        	/// <summary>
        	/// Creates a new data row to store the updated data and appends it to the data row.
        	/// </summary>
        	/// <param name="dataSet">DataSet to add the data to</param>
        	public virtual DataSetFaxServer.FaxServerConfigRow AddToDataSet(ref DataSetFaxServer dataSet)
        	{
        		// The row is filled from the entry's fields before it is added, so values and
        		// nulls are in place when it enters the table.
        		DataSetFaxServer.FaxServerConfigRow dataRow = CreateDataRow(dataSet.FaxServerConfig);

        		// ServerID is read back only after the add, so the entry holds the key the table
        		// gave the row. m_DataRowId is not changed here, so the entry remains unbound.
        		dataSet.FaxServerConfig.AddFaxServerConfigRow(dataRow);
        		// Copy the value back to the transport object so that it has the correct precondition for an 
        		// update later.
        		m_ServerID = dataRow.ServerID;

			    // Channels are handled before printers. The new parent's ServerID is passed to the
			    // children before their UpdateDataSet runs, so whatever key the children take from
			    // it is in place when their rows are written.
			    if (null != m_TFaxChannelEnum)
			    {
				    // dataRow.ServerID is read from the added row, not from the value the entry
				    // carried in.
				    m_TFaxChannelEnum.SetForeignKey(dataRow.ServerID);
				    // Uses the same data set as the parent, so parent and child rows end up in one
				    // DataSetFaxServer.
				    m_TFaxChannelEnum.UpdateDataSet(ref dataSet);
			    }

			    // Copy the value back to the transport object so that it has the correct precondition for an 
				// update later.
				m_ServerID = dataRow.ServerID;
			    // Printers get the same ServerID and the same data set as the channels.
			    if (null != m_TFaxPrinterEnum)
			    {
				    // The key is set before the update, in the same order as for the channels.
				    m_TFaxPrinterEnum.SetForeignKey(dataRow.ServerID);
				    m_TFaxPrinterEnum.UpdateDataSet(ref dataSet);
			    }

        		// Returns the added row, which is now in dataSet.FaxServerConfig.
        		return dataRow;
        	}

            /// <summary>
            /// Delete the FaxServerConfigEntry.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow applies pending field changes before the delete, and throws
                // SDBConcurrencyException if the row is Detached. Children are deleted before this
                // row. In ADO.NET, Delete on an Added row removes it from its table at once, while
                // any other row is marked Deleted.
                DataSetFaxServer.FaxServerConfigRow dataRow = GetBoundDataRow();

				// Delete all child objects
			    if (null != m_TFaxChannelEnum)
			    {
				    // Channel entries are deleted through their own enum, which removes their rows
				    // before the parent row goes.
				    m_TFaxChannelEnum.Delete();
			    }
			    if (null != m_TFaxPrinterEnum)
			    {
				    // Printer entries follow the channels, still before the parent row is deleted.
				    m_TFaxPrinterEnum.Delete();
			    }
  
				// Delete this object
                dataRow.Delete();
            }

            /// <summary>
            /// Called for each live entry by the enclosing enum's SetForeignKey. The body is empty
            /// here, and since the method is virtual, a derived entry type can override it.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
