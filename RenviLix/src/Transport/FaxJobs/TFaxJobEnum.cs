//Name of the Data Namespace:         Datamanager
//Contains(filter):                   True
//Recurse subfolders:                 False
//Language:                           CS
//XmlSerialization:                   vero
//Generate TransportClasses for WCF:  vero
//Initialize IDs:                     False

//Type of the class:                  Class
//Is Partial Entry Transport Class:   false



using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace RenviLix.Transport.FaxJobs
{
	//TableName:                      FaxJobs
	//DataSetName:                    RelationalDataSet
	//BinaryRelativePath:             ..\SHARED
	//DataSetClassName:               DataSetFaxServer
	//NameSpace:                      Datamanager
	//NamespaceTransport:             Transport 
	//NooverwriteCustom:              False
	/// <summary>
    ///Represents the ENUM for the Table or View FaxJobs.
    ///</summary>
    [DataContract]
	public class TFaxJobEnum : TEnum
	{
        #region  Member Variables
				/// <summary>
				/// Live job entries, kept in the order the constructor read them. UpdateDataSet,
				/// Delete and SetForeignKey each index into this array without a null test, so it
				/// must be set before any of them runs. On the wire it is simply an array, so a
				/// caller may add entries, remove them or replace the whole array between
				/// constructing the enum and calling UpdateDataSet.
				/// </summary>
				[DataMember]
        	 public TFaxJobEntry[] FaxJobsEntries;
				/// <summary>
				/// Entries whose bound rows UpdateDataSet deletes and Delete deletes
				/// unconditionally. No code in this class moves an entry from FaxJobsEntries into
				/// this array, so it holds only what the caller or the incoming message puts there.
				/// Every constructor except the parameterless one starts it as a zero-length array.
				/// </summary>
				[DataMember]
        	 public TFaxJobEntry[] FaxJobsDeletedEntries;
        #endregion

        #region Non Standard Public Constructors
        /// <summary>
        /// Leaves both entry arrays null; they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey is called.
        /// </summary>
        public TFaxJobEnum()
            : base()
        {
        }

        /// <summary>
        /// Defaults to forUpdate true, so every entry is bound to its row.
        /// </summary>
        public TFaxJobEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet) : this(dataSet, true)
        { 
        }
			/// <summary>
			/// Copies every FaxJobs row into an entry. With forUpdate true, each row is registered
			/// in DataRowStore so the entry can later be written back; with false, the entries
			/// carry an empty id and UpdateDataSet would add them as new rows.
			/// </summary>
			public TFaxJobEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet, bool forUpdate)
            : this()
        {
            // One counter serves both loops below; the second loop resets it to zero before
            // reusing it.
            int i;
            // Rows are read in the table's own order, so FaxJobsEntries[k] comes from
            // dataSet.FaxJobs.Rows[k] for every k. A table with no rows yields a zero-length
            // FaxJobsEntries, not null.
            for (i = 0; i < dataSet.FaxJobs.Rows.Count; i++)
            {
                // Each new entry also builds its own attachment enum from the row's child rows
                // inside Init, so this one loop copies the whole job-and-attachment tree. With
                // forUpdate true, each job row also gets its own DataRowStore registration. For
                // example, three rows cause three Add calls on the store.
                this.objectList.Add((new TFaxJobEntry(((LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow)(dataSet.FaxJobs.Rows[i])), forUpdate)));
            }

            // The array is filled from objectList only after every row has been read. It is a
            // separate container, so adding to objectList later does not grow FaxJobsEntries,
            // although both hold the same entry objects.
            this.FaxJobsEntries = new TFaxJobEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                // The cast cannot fail here, because the loop above added only TFaxJobEntry
                // instances.
                FaxJobsEntries[i] = ((TFaxJobEntry)(this.objectList[i]));
            }
            // An empty array rather than null, so the loops in UpdateDataSet and Delete can run on
            // a fresh enum.
            this.FaxJobsDeletedEntries = new TFaxJobEntry[0];
        }

        /// <summary>
        /// Each row must be a FaxJobsRow, or the cast throws InvalidCastException. Entries are
        /// bound, because the single-argument entry constructor passes forUpdate true.
        /// </summary>
        public TFaxJobEnum(System.Data.DataRow[] rows)
            : this()
        {
            // Same two-pass build as the data-set constructor. The rows need not be all the rows
            // of one table, and they can be in any order.
            int i;
			// A null rows array throws NullReferenceException on Length before any entry is built.
			// A zero-length array gives an empty FaxJobsEntries.
			for (i = 0; i < rows.Length; i++)
            {
                // Entries keep the order of the rows argument. If the same row appears twice in
                // the array, two separate entries are bound to that one row. An UpdateDataSet
                // would then apply both entries' values to it in array order, so the later entry's
                // values end up in the row.
                this.objectList.Add((new TFaxJobEntry(((LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow)(rows[i])))));
            }
            // The array is sized after the loop, so its length equals the number of rows passed
            // in.
            this.FaxJobsEntries = new TFaxJobEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
            {
                // Only references are copied, so objectList and FaxJobsEntries share the same
                // entry objects.
                FaxJobsEntries[i] = ((TFaxJobEntry)(this.objectList[i]));
            }

            // Gives the same starting state as the other constructors, so the deleted-entries
            // loops can run.
            this.FaxJobsDeletedEntries = new TFaxJobEntry[0];
        }

        /// <summary>
        /// Same as the constructor above, but the caller chooses whether the entries are bound to
        /// their rows.
        /// </summary>
        public TFaxJobEnum(System.Data.DataRow[] rows, bool forUpdate)
            : this()
        {
            // This is the general form of the row-array constructor; the overload above behaves
            // like this one with forUpdate true.
            int i;
			for (i = 0; i < rows.Length; i++)
            {
                // With forUpdate false, each entry gets an empty id, so passing these entries to
                // UpdateDataSet inserts copies instead of editing the rows. CreateDataRow does not
                // copy JobID, so each copy gets whatever key the table assigns to a new row.
                this.objectList.Add((new TFaxJobEntry(((LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow)(rows[i])), forUpdate)));
            }
            // As in the other constructors, the array length equals the number of rows converted.
            this.FaxJobsEntries = new TFaxJobEntry[this.objectList.Count];
			for (i = 0; i < this.objectList.Count; i++)
            {
                // Only references are copied; the entry objects are shared with objectList.
                FaxJobsEntries[i] = ((TFaxJobEntry)(this.objectList[i]));
            }

            // Starts with no deleted entries, so UpdateDataSet on a freshly built enum deletes
            // nothing.
            this.FaxJobsDeletedEntries = new TFaxJobEntry[0];
        }
        #endregion

        #region IEnum Members

		/// <summary>
		/// Writes client edits back into the data set. An entry with an empty row id was never
		/// bound to a row, so it is added as a new job; a bound entry has its changes applied to
		/// its row through GetBoundDataRow.
		/// </summary>
		public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetFaxServer ds) 
		{
			// All additions and updates run before any deletion below. AddToDataSet does not set
			// m_DataRowId, so an entry added here still has an empty id afterwards, and calling
			// UpdateDataSet again on the same enum adds it again. If one entry throws, for example
			// a detached bound row, the loop stops: earlier entries are already applied to ds and
			// later ones are not.
			for (int i = 0; i < this.FaxJobsEntries.Length; i++)
			{
				// An empty id comes from entries built with forUpdate false or created on the
				// client, and makes this entry a new row.
				if (this.FaxJobsEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					//row unused and unbound
					this.FaxJobsEntries[i].AddToDataSet(ref ds);
				} else {
					// The returned row is not needed; the call is made for its side effect of
					// copying the entry's values into the bound row.
					FaxJobsEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with an empty row id was never in the data set, so there is nothing
			// to remove and it is skipped.
			for (int i = 0; i < this.FaxJobsDeletedEntries.Length; i++)
			{
				// Example: with two deleted entries, one bound and one with an empty id, exactly
				// one job row and its attachments are deleted.
				if (!this.FaxJobsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					//is a deleted row
					this.FaxJobsDeletedEntries[i].Delete();
				} 
			}			
		}


		/// <summary>
		/// Deletes the bound row of every entry in both arrays. Each entry must still be bound,
		/// because Delete on an entry with an empty id has no row to look up.
		/// </summary>
		public virtual void Delete() 
		{
			// Live entries are deleted first, then the entries in the deleted list. Both lists use
			// the same per-entry Delete, and neither loop filters out empty ids, unlike the
			// deletion loop in UpdateDataSet.
			for (int i = 0; i < this.FaxJobsEntries.Length; i++)
			{
				// Each call deletes that job's attachments and then the job row. If a call throws,
				// the entries before it are already deleted in the data set and the ones after it
				// are untouched.
				this.FaxJobsEntries[i].Delete();
			}
			// The deleted list is processed here even though UpdateDataSet also deletes its bound
			// entries. The caller therefore chooses one path or the other for a given enum.
			for (int i = 0; i < this.FaxJobsDeletedEntries.Length; i++)
			{
				this.FaxJobsDeletedEntries[i].Delete();
			}
		}

	   
		/// <summary>
		/// The job entry's SetForeignKey does nothing, so this call changes nothing for jobs. It is
		/// kept so the enum has the same shape as child enums.
		/// </summary>
		public virtual void SetForeignKey() 
		{
			// Only live entries are visited; entries in FaxJobsDeletedEntries are not passed to
			// SetForeignKey.
			for (int i = 0; i < this.FaxJobsEntries.Length; i++)
			{
				this.FaxJobsEntries[i].SetForeignKey();
			}
		}

        #endregion

        #region DataTransport Class
        /// <summary>
        /// Serializable copy of one FaxJobs row, with its attachments. A field whose _Is_Null flag
        /// is true has no value in the row, and the value field is then left at its default.
        /// </summary>
        [DataContract]
        public class TFaxJobEntry
        {
            #region  Member Variables
            /// <summary>
            /// Key into DataRowStore for the row this entry was read from. An empty id means the
            /// entry is not bound to any row.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
						/// <summary>
						/// Attachments of this job. Init always sets this field, while the
						/// parameterless constructor leaves it null. ExecuteChanges, AddToDataSet
						/// and Delete each test it for null before using it, so a job with no
						/// attachment enum is still added, updated and deleted.
						/// </summary>
						[DataMember]
			public TFaxAttachmentEnum m_TFaxAttachmentEnum;
						/// <summary>
						/// Key read from the row by Init and overwritten with the table's key in
						/// AddToDataSet. CreateDataRow and ExecuteChanges never write it back, so
						/// changing it on an entry has no effect on any row.
						/// </summary>
						[DataMember]
			public int m_JobID;
						[DataMember]
			public bool m_JobID_Is_Null;
						/// <summary>
						/// JobType, CreationDate and OwnerType are read without an IsNull test and
						/// always written. Their _Is_Null flags are ignored by Init, CreateDataRow
						/// and ExecuteChanges alike.
						/// </summary>
						[DataMember]
			public string m_JobType;
						[DataMember]
			public bool m_JobType_Is_Null;
						[DataMember]
			public System.DateTime m_CreationDate;
						[DataMember]
			public bool m_CreationDate_Is_Null;
						[DataMember]
			public int m_OwnerType;
						[DataMember]
			public bool m_OwnerType_Is_Null;
						/// <summary>
						/// OwnerID is the first column whose null flag is used. Init sets the flag
						/// from the row, CreateDataRow writes a null when the flag is true, and
						/// ExecuteChanges clears the row's value only when SetNull allows it.
						/// </summary>
						[DataMember]
			public int m_OwnerID;
						[DataMember]
			public bool m_OwnerID_Is_Null;
						/// <summary>
						/// DestinationType and Destination, like Priority through RetryMode and
						/// Status with StatusString, are copied in both directions without null
						/// handling. Their flags therefore never change any row.
						/// </summary>
						[DataMember]
			public int m_DestinationType;
						[DataMember]
			public bool m_DestinationType_Is_Null;
						[DataMember]
			public string m_Destination;
						[DataMember]
			public bool m_Destination_Is_Null;
						[DataMember]
			public string m_DestinationData;
						[DataMember]
			public bool m_DestinationData_Is_Null;
						[DataMember]
			public string m_Description;
						[DataMember]
			public bool m_Description_Is_Null;
						[DataMember]
			public int m_Priority;
						[DataMember]
			public bool m_Priority_Is_Null;
						[DataMember]
			public bool m_IsLocked;
						[DataMember]
			public bool m_IsLocked_Is_Null;
						[DataMember]
			public int m_RetryLimit;
						[DataMember]
			public bool m_RetryLimit_Is_Null;
						[DataMember]
			public int m_RetryInterval;
						[DataMember]
			public bool m_RetryInterval_Is_Null;
						[DataMember]
			public int m_RetryMode;
						[DataMember]
			public bool m_RetryMode_Is_Null;
						/// <summary>
						/// Nullable DateTime column. When the flag is true, the value field is not
						/// set by Init and keeps default(DateTime) or whatever an earlier Init left
						/// in it, so the value must only be read when the flag is false.
						/// </summary>
						[DataMember]
			public System.DateTime m_SendReceiveTime;
						[DataMember]
			public bool m_SendReceiveTime_Is_Null;
						[DataMember]
			public int m_Status;
						[DataMember]
			public bool m_Status_Is_Null;
						[DataMember]
			public string m_StatusString;
						[DataMember]
			public bool m_StatusString_Is_Null;
						[DataMember]
			public System.DateTime m_ScheduledTime;
						[DataMember]
			public bool m_ScheduledTime_Is_Null;
						[DataMember]
			public int m_ChannelID;
						[DataMember]
			public bool m_ChannelID_Is_Null;
						[DataMember]
			public string m_SenderStationID;
						[DataMember]
			public bool m_SenderStationID_Is_Null;
						[DataMember]
			public string m_RecipientStationID;
						[DataMember]
			public bool m_RecipientStationID_Is_Null;
						/// <summary>
						/// TotalTries, TotalTime, LastTime, Pages, PageDelivered and LastFaxRate
						/// all follow the nullable pattern. A zero in the value field means a
						/// stored zero only when the flag is false; with the flag true, the same
						/// zero means no value.
						/// </summary>
						[DataMember]
			public int m_TotalTries;
						[DataMember]
			public bool m_TotalTries_Is_Null;
						[DataMember]
			public int m_TotalTime;
						[DataMember]
			public bool m_TotalTime_Is_Null;
						[DataMember]
			public int m_LastTime;
						[DataMember]
			public bool m_LastTime_Is_Null;
						[DataMember]
			public int m_Pages;
						[DataMember]
			public bool m_Pages_Is_Null;
						[DataMember]
			public int m_PageDelivered;
						[DataMember]
			public bool m_PageDelivered_Is_Null;
						[DataMember]
			public int m_LastFaxRate;
						[DataMember]
			public bool m_LastFaxRate_Is_Null;
						[DataMember]
			public string m_CallingNumber;
						[DataMember]
			public bool m_CallingNumber_Is_Null;
						[DataMember]
			public string m_CalledNumber;
						[DataMember]
			public bool m_CalledNumber_Is_Null;
						[DataMember]
			public string m_SenderName;
						[DataMember]
			public bool m_SenderName_Is_Null;
						[DataMember]
			public string m_SenderOrganization;
						[DataMember]
			public bool m_SenderOrganization_Is_Null;
						[DataMember]
			public string m_SenderDepartment;
						[DataMember]
			public bool m_SenderDepartment_Is_Null;
						[DataMember]
			public string m_SenderEmail;
						[DataMember]
			public bool m_SenderEmail_Is_Null;
						[DataMember]
			public string m_SenderAddress;
						[DataMember]
			public bool m_SenderAddress_Is_Null;
						[DataMember]
			public string m_SenderFaxNumber;
						[DataMember]
			public bool m_SenderFaxNumber_Is_Null;
						[DataMember]
			public string m_SenderVoiceNumber;
						[DataMember]
			public bool m_SenderVoiceNumber_Is_Null;
						[DataMember]
			public string m_RecipientName;
						[DataMember]
			public bool m_RecipientName_Is_Null;
						[DataMember]
			public string m_RecipientOrganization;
						[DataMember]
			public bool m_RecipientOrganization_Is_Null;
						[DataMember]
			public string m_RecipientDepartment;
						[DataMember]
			public bool m_RecipientDepartment_Is_Null;
						[DataMember]
			public string m_RecipientEmail;
						[DataMember]
			public bool m_RecipientEmail_Is_Null;
						[DataMember]
			public string m_RecipientAddress;
						[DataMember]
			public bool m_RecipientAddress_Is_Null;
						[DataMember]
			public string m_RecipientFaxNumber;
						[DataMember]
			public bool m_RecipientFaxNumber_Is_Null;
						[DataMember]
			public string m_RecipientVoiceNumber;
						[DataMember]
			public bool m_RecipientVoiceNumber_Is_Null;
						[DataMember]
			public System.DateTime m_HeaderTime;
						[DataMember]
			public bool m_HeaderTime_Is_Null;
						[DataMember]
			public int m_FaxResolution;
						[DataMember]
			public bool m_FaxResolution_Is_Null;
						[DataMember]
			public string m_LetterHeadFirst;
						[DataMember]
			public bool m_LetterHeadFirst_Is_Null;
						[DataMember]
			public string m_LetterHeadFollowing;
						[DataMember]
			public bool m_LetterHeadFollowing_Is_Null;
						/// <summary>
						/// KeepSent and KeepFailed are nullable bools, so each field pair has three
						/// states: flag true for no value, or flag false with the value true or
						/// false.
						/// </summary>
						[DataMember]
			public bool m_KeepSent;
						[DataMember]
			public bool m_KeepSent_Is_Null;
						[DataMember]
			public bool m_KeepFailed;
						[DataMember]
			public bool m_KeepFailed_Is_Null;
						[DataMember]
			public int m_SucceedConfirmationToEmailMode;
						[DataMember]
			public bool m_SucceedConfirmationToEmailMode_Is_Null;
						[DataMember]
			public int m_SucceedConfirmationToEmailAttachmentFormat;
						[DataMember]
			public bool m_SucceedConfirmationToEmailAttachmentFormat_Is_Null;
						[DataMember]
			public int m_SucceedConfirmationToPrinterMode;
						[DataMember]
			public bool m_SucceedConfirmationToPrinterMode_Is_Null;
						[DataMember]
			public string m_FailedNotificationPrinterName;
						[DataMember]
			public bool m_FailedNotificationPrinterName_Is_Null;
						[DataMember]
			public int m_FailedNotificationToPrinterMode;
						[DataMember]
			public bool m_FailedNotificationToPrinterMode_Is_Null;
						[DataMember]
			public string m_SucceedConfirmationPrinterName;
						[DataMember]
			public bool m_SucceedConfirmationPrinterName_Is_Null;
						[DataMember]
			public int m_FailedNotificationToEmailMode;
						[DataMember]
			public bool m_FailedNotificationToEmailMode_Is_Null;
						[DataMember]
			public int m_FailedNotificationToEmailAttachmentFormat;
						[DataMember]
			public bool m_FailedNotificationToEmailAttachmentFormat_Is_Null;
						/// <summary>
						/// The four _Enabled booleans are required columns. They are copied without
						/// null checks and compared directly, so their _Is_Null flags have no
						/// effect anywhere in this class.
						/// </summary>
						[DataMember]
			public bool m_SucceedConfirmationToEmailEnabled;
						[DataMember]
			public bool m_SucceedConfirmationToEmailEnabled_Is_Null;
						[DataMember]
			public bool m_SucceedConfirmationToPrinterEnabled;
						[DataMember]
			public bool m_SucceedConfirmationToPrinterEnabled_Is_Null;
						[DataMember]
			public bool m_FailedNotificationToEmailEnabled;
						[DataMember]
			public bool m_FailedNotificationToEmailEnabled_Is_Null;
						[DataMember]
			public bool m_FailedNotificationToPrinterEnabled;
						[DataMember]
			public bool m_FailedNotificationToPrinterEnabled_Is_Null;
						[DataMember]
			public string m_SucceedConfirmationPrinterGateway;
						[DataMember]
			public bool m_SucceedConfirmationPrinterGateway_Is_Null;
						[DataMember]
			public string m_FailedNotificationPrinterGateway;
						[DataMember]
			public bool m_FailedNotificationPrinterGateway_Is_Null;
            #endregion

            #region Non Standard Public Constructors
            /// <summary>
            /// Used when an entry is built on the client or filled by hand. m_DataRowId is
            /// Guid.Empty and m_TFaxAttachmentEnum is null, so UpdateDataSet adds such an entry as
            /// a new job with no attachments. DataContract deserialization does not run this
            /// constructor; the fields come from the message instead.
            /// </summary>
            public TFaxJobEntry()
            {
            }

            /// <summary>
            /// Binds the entry: Init registers the row in DataRowStore and keeps the returned id.
            /// </summary>
            public TFaxJobEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate false, the entry is a snapshot with an empty id. A later
            /// UpdateDataSet inserts it as a new row instead of editing this one.
            /// </summary>
            public TFaxJobEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            #endregion
        
            #region IEntry
			/// <summary>
			/// Bound initialisation, the same as the one-argument constructor.
			/// </summary>
			public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Init can be called again on an existing entry. For a column that is null this time,
			/// only the flag is overwritten and the value field keeps its earlier content. With
			/// forUpdate true, a second call runs DataRowStore.Add again and replaces m_DataRowId
			/// with the new result.
			/// </summary>
			public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow, bool forUpdate)
			{
				// Registering the row is what allows ExecuteChanges and Delete to find it later
				// through m_DataRowId.
				if (forUpdate) 
					this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add((System.Data.DataRow)dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;
				
				// Columns read here without an IsNull check have no _Is_Null flag set from the
				// row, so their flags always stay false.
				this.m_JobID = dataRow.JobID;
				// Strings are immutable, so later edits to the row's columns do not reach the
				// entry, and edits to the entry do not reach the row until ExecuteChanges or
				// CreateDataRow runs.
				this.m_JobType = dataRow.JobType;
				// These columns are read with no null guard. The row must therefore hold values in
				// JobType, CreationDate, OwnerType, DestinationType, Destination, Priority,
				// IsLocked, the three retry columns, Status and StatusString, or the typed getter
				// throws partway through Init.
				this.m_CreationDate = dataRow.CreationDate;
				this.m_OwnerType = dataRow.OwnerType;
				this.m_OwnerID_Is_Null = dataRow.IsOwnerIDNull();
				// The value is only read when present, because a typed row getter throws on a null
				// column.
				if (!dataRow.IsOwnerIDNull()) 
					this.m_OwnerID = dataRow.OwnerID;
				
				this.m_DestinationType = dataRow.DestinationType;
				this.m_Destination = dataRow.Destination;
				this.m_DestinationData_Is_Null = dataRow.IsDestinationDataNull();
				if (!dataRow.IsDestinationDataNull()) 
					this.m_DestinationData = dataRow.DestinationData;
				
				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				if (!dataRow.IsDescriptionNull()) 
					this.m_Description = dataRow.Description;
				
				// The retry and priority values are copied as plain ints with no range check, so
				// any value stored in the row is accepted.
				this.m_Priority = dataRow.Priority;
				this.m_IsLocked = dataRow.IsLocked;
				this.m_RetryLimit = dataRow.RetryLimit;
				this.m_RetryInterval = dataRow.RetryInterval;
				this.m_RetryMode = dataRow.RetryMode;
				this.m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
				if (!dataRow.IsSendReceiveTimeNull()) 
					this.m_SendReceiveTime = dataRow.SendReceiveTime;
				
				this.m_Status = dataRow.Status;
				this.m_StatusString = dataRow.StatusString;
				this.m_ScheduledTime_Is_Null = dataRow.IsScheduledTimeNull();
				if (!dataRow.IsScheduledTimeNull()) 
					this.m_ScheduledTime = dataRow.ScheduledTime;
				
				// ChannelID uses the same flag-then-value pair as OwnerID. The IsNull call runs
				// twice, once to set the flag and once to guard the read.
				this.m_ChannelID_Is_Null = dataRow.IsChannelIDNull();
				if (!dataRow.IsChannelIDNull()) 
					this.m_ChannelID = dataRow.ChannelID;
				
				this.m_SenderStationID_Is_Null = dataRow.IsSenderStationIDNull();
				if (!dataRow.IsSenderStationIDNull()) 
					this.m_SenderStationID = dataRow.SenderStationID;
				
				this.m_RecipientStationID_Is_Null = dataRow.IsRecipientStationIDNull();
				if (!dataRow.IsRecipientStationIDNull()) 
					this.m_RecipientStationID = dataRow.RecipientStationID;
				
				this.m_TotalTries_Is_Null = dataRow.IsTotalTriesNull();
				if (!dataRow.IsTotalTriesNull()) 
					this.m_TotalTries = dataRow.TotalTries;
				
				this.m_TotalTime_Is_Null = dataRow.IsTotalTimeNull();
				if (!dataRow.IsTotalTimeNull()) 
					this.m_TotalTime = dataRow.TotalTime;
				
				this.m_LastTime_Is_Null = dataRow.IsLastTimeNull();
				if (!dataRow.IsLastTimeNull()) 
					this.m_LastTime = dataRow.LastTime;
				
				this.m_Pages_Is_Null = dataRow.IsPagesNull();
				if (!dataRow.IsPagesNull()) 
					this.m_Pages = dataRow.Pages;
				
				this.m_PageDelivered_Is_Null = dataRow.IsPageDeliveredNull();
				if (!dataRow.IsPageDeliveredNull()) 
					this.m_PageDelivered = dataRow.PageDelivered;
				
				this.m_LastFaxRate_Is_Null = dataRow.IsLastFaxRateNull();
				if (!dataRow.IsLastFaxRateNull()) 
					this.m_LastFaxRate = dataRow.LastFaxRate;
				
				this.m_CallingNumber_Is_Null = dataRow.IsCallingNumberNull();
				if (!dataRow.IsCallingNumberNull()) 
					this.m_CallingNumber = dataRow.CallingNumber;
				
				this.m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
				if (!dataRow.IsCalledNumberNull()) 
					this.m_CalledNumber = dataRow.CalledNumber;
				
				this.m_SenderName_Is_Null = dataRow.IsSenderNameNull();
				if (!dataRow.IsSenderNameNull()) 
					this.m_SenderName = dataRow.SenderName;
				
				this.m_SenderOrganization_Is_Null = dataRow.IsSenderOrganizationNull();
				if (!dataRow.IsSenderOrganizationNull()) 
					this.m_SenderOrganization = dataRow.SenderOrganization;
				
				this.m_SenderDepartment_Is_Null = dataRow.IsSenderDepartmentNull();
				if (!dataRow.IsSenderDepartmentNull()) 
					this.m_SenderDepartment = dataRow.SenderDepartment;
				
				this.m_SenderEmail_Is_Null = dataRow.IsSenderEmailNull();
				if (!dataRow.IsSenderEmailNull()) 
					this.m_SenderEmail = dataRow.SenderEmail;
				
				this.m_SenderAddress_Is_Null = dataRow.IsSenderAddressNull();
				if (!dataRow.IsSenderAddressNull()) 
					this.m_SenderAddress = dataRow.SenderAddress;
				
				this.m_SenderFaxNumber_Is_Null = dataRow.IsSenderFaxNumberNull();
				if (!dataRow.IsSenderFaxNumberNull()) 
					this.m_SenderFaxNumber = dataRow.SenderFaxNumber;
				
				this.m_SenderVoiceNumber_Is_Null = dataRow.IsSenderVoiceNumberNull();
				if (!dataRow.IsSenderVoiceNumberNull()) 
					this.m_SenderVoiceNumber = dataRow.SenderVoiceNumber;
				
				this.m_RecipientName_Is_Null = dataRow.IsRecipientNameNull();
				if (!dataRow.IsRecipientNameNull()) 
					this.m_RecipientName = dataRow.RecipientName;
				
				this.m_RecipientOrganization_Is_Null = dataRow.IsRecipientOrganizationNull();
				if (!dataRow.IsRecipientOrganizationNull()) 
					this.m_RecipientOrganization = dataRow.RecipientOrganization;
				
				this.m_RecipientDepartment_Is_Null = dataRow.IsRecipientDepartmentNull();
				if (!dataRow.IsRecipientDepartmentNull()) 
					this.m_RecipientDepartment = dataRow.RecipientDepartment;
				
				this.m_RecipientEmail_Is_Null = dataRow.IsRecipientEmailNull();
				if (!dataRow.IsRecipientEmailNull()) 
					this.m_RecipientEmail = dataRow.RecipientEmail;
				
				this.m_RecipientAddress_Is_Null = dataRow.IsRecipientAddressNull();
				if (!dataRow.IsRecipientAddressNull()) 
					this.m_RecipientAddress = dataRow.RecipientAddress;
				
				this.m_RecipientFaxNumber_Is_Null = dataRow.IsRecipientFaxNumberNull();
				if (!dataRow.IsRecipientFaxNumberNull()) 
					this.m_RecipientFaxNumber = dataRow.RecipientFaxNumber;
				
				this.m_RecipientVoiceNumber_Is_Null = dataRow.IsRecipientVoiceNumberNull();
				if (!dataRow.IsRecipientVoiceNumberNull()) 
					this.m_RecipientVoiceNumber = dataRow.RecipientVoiceNumber;
				
				this.m_HeaderTime_Is_Null = dataRow.IsHeaderTimeNull();
				if (!dataRow.IsHeaderTimeNull()) 
					this.m_HeaderTime = dataRow.HeaderTime;
				
				this.m_FaxResolution_Is_Null = dataRow.IsFaxResolutionNull();
				if (!dataRow.IsFaxResolutionNull()) 
					this.m_FaxResolution = dataRow.FaxResolution;
				
				this.m_LetterHeadFirst_Is_Null = dataRow.IsLetterHeadFirstNull();
				if (!dataRow.IsLetterHeadFirstNull()) 
					this.m_LetterHeadFirst = dataRow.LetterHeadFirst;
				
				this.m_LetterHeadFollowing_Is_Null = dataRow.IsLetterHeadFollowingNull();
				if (!dataRow.IsLetterHeadFollowingNull()) 
					this.m_LetterHeadFollowing = dataRow.LetterHeadFollowing;
				
				// KeepSent and KeepFailed are bools but still guarded by IsNull, unlike the four
				// _Enabled columns further down, which are read directly.
				this.m_KeepSent_Is_Null = dataRow.IsKeepSentNull();
				if (!dataRow.IsKeepSentNull()) 
					this.m_KeepSent = dataRow.KeepSent;
				
				this.m_KeepFailed_Is_Null = dataRow.IsKeepFailedNull();
				if (!dataRow.IsKeepFailedNull()) 
					this.m_KeepFailed = dataRow.KeepFailed;
				
				this.m_SucceedConfirmationToEmailMode_Is_Null = dataRow.IsSucceedConfirmationToEmailModeNull();
				if (!dataRow.IsSucceedConfirmationToEmailModeNull()) 
					this.m_SucceedConfirmationToEmailMode = dataRow.SucceedConfirmationToEmailMode;
				
				this.m_SucceedConfirmationToEmailAttachmentFormat_Is_Null = dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull();
				if (!dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull()) 
					this.m_SucceedConfirmationToEmailAttachmentFormat = dataRow.SucceedConfirmationToEmailAttachmentFormat;
				
				this.m_SucceedConfirmationToPrinterMode_Is_Null = dataRow.IsSucceedConfirmationToPrinterModeNull();
				if (!dataRow.IsSucceedConfirmationToPrinterModeNull()) 
					this.m_SucceedConfirmationToPrinterMode = dataRow.SucceedConfirmationToPrinterMode;
				
				this.m_FailedNotificationPrinterName_Is_Null = dataRow.IsFailedNotificationPrinterNameNull();
				if (!dataRow.IsFailedNotificationPrinterNameNull()) 
					this.m_FailedNotificationPrinterName = dataRow.FailedNotificationPrinterName;
				
				this.m_FailedNotificationToPrinterMode_Is_Null = dataRow.IsFailedNotificationToPrinterModeNull();
				if (!dataRow.IsFailedNotificationToPrinterModeNull()) 
					this.m_FailedNotificationToPrinterMode = dataRow.FailedNotificationToPrinterMode;
				
				this.m_SucceedConfirmationPrinterName_Is_Null = dataRow.IsSucceedConfirmationPrinterNameNull();
				if (!dataRow.IsSucceedConfirmationPrinterNameNull()) 
					this.m_SucceedConfirmationPrinterName = dataRow.SucceedConfirmationPrinterName;
				
				this.m_FailedNotificationToEmailMode_Is_Null = dataRow.IsFailedNotificationToEmailModeNull();
				if (!dataRow.IsFailedNotificationToEmailModeNull()) 
					this.m_FailedNotificationToEmailMode = dataRow.FailedNotificationToEmailMode;
				
				this.m_FailedNotificationToEmailAttachmentFormat_Is_Null = dataRow.IsFailedNotificationToEmailAttachmentFormatNull();
				if (!dataRow.IsFailedNotificationToEmailAttachmentFormatNull()) 
					this.m_FailedNotificationToEmailAttachmentFormat = dataRow.FailedNotificationToEmailAttachmentFormat;
				
				// These four flags are read without a null check, so their _Is_Null fields are
				// never set from the row.
				this.m_SucceedConfirmationToEmailEnabled = dataRow.SucceedConfirmationToEmailEnabled;
				this.m_SucceedConfirmationToPrinterEnabled = dataRow.SucceedConfirmationToPrinterEnabled;
				this.m_FailedNotificationToEmailEnabled = dataRow.FailedNotificationToEmailEnabled;
				this.m_FailedNotificationToPrinterEnabled = dataRow.FailedNotificationToPrinterEnabled;
				this.m_SucceedConfirmationPrinterGateway_Is_Null = dataRow.IsSucceedConfirmationPrinterGatewayNull();
				if (!dataRow.IsSucceedConfirmationPrinterGatewayNull()) 
					this.m_SucceedConfirmationPrinterGateway = dataRow.SucceedConfirmationPrinterGateway;
				
				this.m_FailedNotificationPrinterGateway_Is_Null = dataRow.IsFailedNotificationPrinterGatewayNull();
				if (!dataRow.IsFailedNotificationPrinterGatewayNull()) 
					this.m_FailedNotificationPrinterGateway = dataRow.FailedNotificationPrinterGateway;
				
                    	// Declared separately and then assigned from children below; both names
                    	// refer to the same array.
                    	System.Data.DataRow[] selectedrows;
				// Attachments get the same forUpdate setting as the job, so a bound job has bound
				// attachments and an unbound job has unbound ones.
				System.Data.DataRow[] children = dataRow.GetFaxAttachmentsRows();
				// GetFaxAttachmentsRows follows the data set relation from this job row, so only
				// attachment rows in the same data set as the job are found. A job with no child
				// rows still gets an attachment enum, built from an empty array.
				selectedrows = children;this.m_TFaxAttachmentEnum = new TFaxAttachmentEnum(selectedrows, forUpdate);
				

			}
							

			/// <summary>
			/// Builds a new row from the entry but does not add it to the table; AddToDataSet or
			/// the caller adds it. JobID is not set, so the row keeps whatever JobID the table
			/// gives a new row.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow CreateDataRow(LanvaNex.Datamanager.DataSetFaxServer.FaxJobsDataTable dataTable)
			{
				// NewFaxJobsRow returns a row with the table's schema and default values. Its
				// RowState is Detached until it is added, so it is not yet counted in the table's
				// Rows.
				LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow = dataTable.NewFaxJobsRow();
				
				// Required columns are assigned directly; only the nullable columns below branch
				// on their flags.
				dataRow.JobType = this.m_JobType;
				dataRow.CreationDate = this.m_CreationDate;
				dataRow.OwnerType = this.m_OwnerType;
				// A true flag writes a null to the column, whatever the value field holds.
				if (this.m_OwnerID_Is_Null)
					dataRow.SetOwnerIDNull();
				else
					dataRow.OwnerID = this.m_OwnerID;
				
				dataRow.DestinationType = this.m_DestinationType;
				dataRow.Destination = this.m_Destination;
				if (this.m_DestinationData_Is_Null)
					dataRow.SetDestinationDataNull();
				else
					dataRow.DestinationData = this.m_DestinationData;
				
				if (this.m_Description_Is_Null)
					dataRow.SetDescriptionNull();
				else
					dataRow.Description = this.m_Description;
				
				// Priority, IsLocked and the retry values are written exactly as they stand in the
				// entry, with no range checks.
				dataRow.Priority = this.m_Priority;
				dataRow.IsLocked = this.m_IsLocked;
				dataRow.RetryLimit = this.m_RetryLimit;
				dataRow.RetryInterval = this.m_RetryInterval;
				dataRow.RetryMode = this.m_RetryMode;
				if (this.m_SendReceiveTime_Is_Null)
					dataRow.SetSendReceiveTimeNull();
				else
					dataRow.SendReceiveTime = this.m_SendReceiveTime;
				
				dataRow.Status = this.m_Status;
				dataRow.StatusString = this.m_StatusString;
				if (this.m_ScheduledTime_Is_Null)
					dataRow.SetScheduledTimeNull();
				else
					dataRow.ScheduledTime = this.m_ScheduledTime;
				
				if (this.m_ChannelID_Is_Null)
					dataRow.SetChannelIDNull();
				else
					dataRow.ChannelID = this.m_ChannelID;
				
				if (this.m_SenderStationID_Is_Null)
					dataRow.SetSenderStationIDNull();
				else
					dataRow.SenderStationID = this.m_SenderStationID;
				
				if (this.m_RecipientStationID_Is_Null)
					dataRow.SetRecipientStationIDNull();
				else
					dataRow.RecipientStationID = this.m_RecipientStationID;
				
				if (this.m_TotalTries_Is_Null)
					dataRow.SetTotalTriesNull();
				else
					dataRow.TotalTries = this.m_TotalTries;
				
				if (this.m_TotalTime_Is_Null)
					dataRow.SetTotalTimeNull();
				else
					dataRow.TotalTime = this.m_TotalTime;
				
				if (this.m_LastTime_Is_Null)
					dataRow.SetLastTimeNull();
				else
					dataRow.LastTime = this.m_LastTime;
				
				if (this.m_Pages_Is_Null)
					dataRow.SetPagesNull();
				else
					dataRow.Pages = this.m_Pages;
				
				if (this.m_PageDelivered_Is_Null)
					dataRow.SetPageDeliveredNull();
				else
					dataRow.PageDelivered = this.m_PageDelivered;
				
				if (this.m_LastFaxRate_Is_Null)
					dataRow.SetLastFaxRateNull();
				else
					dataRow.LastFaxRate = this.m_LastFaxRate;
				
				if (this.m_CallingNumber_Is_Null)
					dataRow.SetCallingNumberNull();
				else
					dataRow.CallingNumber = this.m_CallingNumber;
				
				if (this.m_CalledNumber_Is_Null)
					dataRow.SetCalledNumberNull();
				else
					dataRow.CalledNumber = this.m_CalledNumber;
				
				if (this.m_SenderName_Is_Null)
					dataRow.SetSenderNameNull();
				else
					dataRow.SenderName = this.m_SenderName;
				
				if (this.m_SenderOrganization_Is_Null)
					dataRow.SetSenderOrganizationNull();
				else
					dataRow.SenderOrganization = this.m_SenderOrganization;
				
				if (this.m_SenderDepartment_Is_Null)
					dataRow.SetSenderDepartmentNull();
				else
					dataRow.SenderDepartment = this.m_SenderDepartment;
				
				if (this.m_SenderEmail_Is_Null)
					dataRow.SetSenderEmailNull();
				else
					dataRow.SenderEmail = this.m_SenderEmail;
				
				if (this.m_SenderAddress_Is_Null)
					dataRow.SetSenderAddressNull();
				else
					dataRow.SenderAddress = this.m_SenderAddress;
				
				if (this.m_SenderFaxNumber_Is_Null)
					dataRow.SetSenderFaxNumberNull();
				else
					dataRow.SenderFaxNumber = this.m_SenderFaxNumber;
				
				if (this.m_SenderVoiceNumber_Is_Null)
					dataRow.SetSenderVoiceNumberNull();
				else
					dataRow.SenderVoiceNumber = this.m_SenderVoiceNumber;
				
				if (this.m_RecipientName_Is_Null)
					dataRow.SetRecipientNameNull();
				else
					dataRow.RecipientName = this.m_RecipientName;
				
				if (this.m_RecipientOrganization_Is_Null)
					dataRow.SetRecipientOrganizationNull();
				else
					dataRow.RecipientOrganization = this.m_RecipientOrganization;
				
				if (this.m_RecipientDepartment_Is_Null)
					dataRow.SetRecipientDepartmentNull();
				else
					dataRow.RecipientDepartment = this.m_RecipientDepartment;
				
				if (this.m_RecipientEmail_Is_Null)
					dataRow.SetRecipientEmailNull();
				else
					dataRow.RecipientEmail = this.m_RecipientEmail;
				
				if (this.m_RecipientAddress_Is_Null)
					dataRow.SetRecipientAddressNull();
				else
					dataRow.RecipientAddress = this.m_RecipientAddress;
				
				if (this.m_RecipientFaxNumber_Is_Null)
					dataRow.SetRecipientFaxNumberNull();
				else
					dataRow.RecipientFaxNumber = this.m_RecipientFaxNumber;
				
				if (this.m_RecipientVoiceNumber_Is_Null)
					dataRow.SetRecipientVoiceNumberNull();
				else
					dataRow.RecipientVoiceNumber = this.m_RecipientVoiceNumber;
				
				if (this.m_HeaderTime_Is_Null)
					dataRow.SetHeaderTimeNull();
				else
					dataRow.HeaderTime = this.m_HeaderTime;
				
				if (this.m_FaxResolution_Is_Null)
					dataRow.SetFaxResolutionNull();
				else
					dataRow.FaxResolution = this.m_FaxResolution;
				
				if (this.m_LetterHeadFirst_Is_Null)
					dataRow.SetLetterHeadFirstNull();
				else
					dataRow.LetterHeadFirst = this.m_LetterHeadFirst;
				
				if (this.m_LetterHeadFollowing_Is_Null)
					dataRow.SetLetterHeadFollowingNull();
				else
					dataRow.LetterHeadFollowing = this.m_LetterHeadFollowing;
				
				if (this.m_KeepSent_Is_Null)
					dataRow.SetKeepSentNull();
				else
					dataRow.KeepSent = this.m_KeepSent;
				
				if (this.m_KeepFailed_Is_Null)
					dataRow.SetKeepFailedNull();
				else
					dataRow.KeepFailed = this.m_KeepFailed;
				
				if (this.m_SucceedConfirmationToEmailMode_Is_Null)
					dataRow.SetSucceedConfirmationToEmailModeNull();
				else
					dataRow.SucceedConfirmationToEmailMode = this.m_SucceedConfirmationToEmailMode;
				
				if (this.m_SucceedConfirmationToEmailAttachmentFormat_Is_Null)
					dataRow.SetSucceedConfirmationToEmailAttachmentFormatNull();
				else
					dataRow.SucceedConfirmationToEmailAttachmentFormat = this.m_SucceedConfirmationToEmailAttachmentFormat;
				
				if (this.m_SucceedConfirmationToPrinterMode_Is_Null)
					dataRow.SetSucceedConfirmationToPrinterModeNull();
				else
					dataRow.SucceedConfirmationToPrinterMode = this.m_SucceedConfirmationToPrinterMode;
				
				if (this.m_FailedNotificationPrinterName_Is_Null)
					dataRow.SetFailedNotificationPrinterNameNull();
				else
					dataRow.FailedNotificationPrinterName = this.m_FailedNotificationPrinterName;
				
				if (this.m_FailedNotificationToPrinterMode_Is_Null)
					dataRow.SetFailedNotificationToPrinterModeNull();
				else
					dataRow.FailedNotificationToPrinterMode = this.m_FailedNotificationToPrinterMode;
				
				if (this.m_SucceedConfirmationPrinterName_Is_Null)
					dataRow.SetSucceedConfirmationPrinterNameNull();
				else
					dataRow.SucceedConfirmationPrinterName = this.m_SucceedConfirmationPrinterName;
				
				if (this.m_FailedNotificationToEmailMode_Is_Null)
					dataRow.SetFailedNotificationToEmailModeNull();
				else
					dataRow.FailedNotificationToEmailMode = this.m_FailedNotificationToEmailMode;
				
				if (this.m_FailedNotificationToEmailAttachmentFormat_Is_Null)
					dataRow.SetFailedNotificationToEmailAttachmentFormatNull();
				else
					dataRow.FailedNotificationToEmailAttachmentFormat = this.m_FailedNotificationToEmailAttachmentFormat;
				
				// The four _Enabled columns are written from their value fields alone, so an entry
				// built by the parameterless constructor writes false to each of them.
				dataRow.SucceedConfirmationToEmailEnabled = this.m_SucceedConfirmationToEmailEnabled;
				dataRow.SucceedConfirmationToPrinterEnabled = this.m_SucceedConfirmationToPrinterEnabled;
				dataRow.FailedNotificationToEmailEnabled = this.m_FailedNotificationToEmailEnabled;
				dataRow.FailedNotificationToPrinterEnabled = this.m_FailedNotificationToPrinterEnabled;
				if (this.m_SucceedConfirmationPrinterGateway_Is_Null)
					dataRow.SetSucceedConfirmationPrinterGatewayNull();
				else
					dataRow.SucceedConfirmationPrinterGateway = this.m_SucceedConfirmationPrinterGateway;
				
				if (this.m_FailedNotificationPrinterGateway_Is_Null)
					dataRow.SetFailedNotificationPrinterGatewayNull();
				else
					dataRow.FailedNotificationPrinterGateway = this.m_FailedNotificationPrinterGateway;
				
                    	
				

                // The caller decides whether and where the row is added. AddToDataSet adds it to
                // the table, while GetUnboundDataRow never does.
                return dataRow;
            }

			
			/// <summary>
			/// Defaults SetNull to true, so null flags on the entry clear the matching values in
			/// the row.
			/// </summary>
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow)
			{
				// GetBoundDataRow uses this overload, so the bound updates made by UpdateDataSet
				// always clear row values whose entry flag is true.
				ExecuteChanges(ref dataRow, true);
			}	
			
			/// <summary>
			/// Copies the entry into an existing row. Each column is assigned only when it differs
			/// from the row, so unchanged columns are not written. With SetNull false, a null flag
			/// on the entry leaves the row's current value in place instead of clearing it.
			/// </summary>
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow, bool SetNull)
			{
				// The attachments are written into the same data set that holds this job row.
				LanvaNex.Datamanager.DataSetFaxServer ds = (LanvaNex.Datamanager.DataSetFaxServer)dataRow.Table.DataSet;
				// The try covers every comparison, every assignment and the attachment update, so
				// any exception from them reaches the catch. RejectChanges restores the row's
				// original version, which also drops edits made to this row before ExecuteChanges
				// was called. For a row still in the Added state, RejectChanges removes it from
				// its table.
				try
				{
				
				        	
				// JobID is never compared or written here, so the row keeps its key.
				if (!this.m_JobType.Equals(dataRow.JobType))
				{
					dataRow.JobType = this.m_JobType;
				}

				// DateTime.Equals compares ticks only, so two values that differ only in Kind
				// count as equal and the row is left unchanged.
				if (!this.m_CreationDate.Equals(dataRow.CreationDate))
				{
					dataRow.CreationDate = this.m_CreationDate;
				}

				if (!this.m_OwnerType.Equals(dataRow.OwnerType))
				{
					dataRow.OwnerType = this.m_OwnerType;
				}

				// A present value is written when the row is null or holds a different value; a
				// null flag clears the row only when SetNull is true.
				if (!this.m_OwnerID_Is_Null)
				{
					// The IsNull test comes first and || stops there, so OwnerID is read only from
					// a row that holds a value. Example: entry 7 with a null row writes 7; entry 7
					// with row 7 writes nothing; entry 7 with row 9 writes 7.
					if (dataRow.IsOwnerIDNull() || !this.m_OwnerID.Equals(dataRow.OwnerID))
					{
						dataRow.OwnerID = this.m_OwnerID;
					}
				}
				else if(!dataRow.IsOwnerIDNull())
				{
					// With SetNull false this branch does nothing, so a null in the entry never
					// removes a value already in the row.
					if(SetNull)
						dataRow.SetOwnerIDNull();
				}
				if (!this.m_DestinationType.Equals(dataRow.DestinationType))
				{
					dataRow.DestinationType = this.m_DestinationType;
				}

				// String.Equals is ordinal and case-sensitive, so a change in letter case alone
				// counts as different and is written.
				if (!this.m_Destination.Equals(dataRow.Destination))
				{
					dataRow.Destination = this.m_Destination;
				}

				if (!this.m_DestinationData_Is_Null)
				{
					if (dataRow.IsDestinationDataNull() || !this.m_DestinationData.Equals(dataRow.DestinationData))
					{
						dataRow.DestinationData = this.m_DestinationData;
					}
				}
				else if(!dataRow.IsDestinationDataNull())
				{
					if(SetNull)
						dataRow.SetDestinationDataNull();
				}
				if (!this.m_Description_Is_Null)
				{
					if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description))
					{
						dataRow.Description = this.m_Description;
					}
				}
				else if(!dataRow.IsDescriptionNull())
				{
					if(SetNull)
						dataRow.SetDescriptionNull();
				}
				if (!this.m_Priority.Equals(dataRow.Priority))
				{
					dataRow.Priority = this.m_Priority;
				}

				if (!this.m_IsLocked.Equals(dataRow.IsLocked))
				{
					dataRow.IsLocked = this.m_IsLocked;
				}

				if (!this.m_RetryLimit.Equals(dataRow.RetryLimit))
				{
					dataRow.RetryLimit = this.m_RetryLimit;
				}

				if (!this.m_RetryInterval.Equals(dataRow.RetryInterval))
				{
					dataRow.RetryInterval = this.m_RetryInterval;
				}

				if (!this.m_RetryMode.Equals(dataRow.RetryMode))
				{
					dataRow.RetryMode = this.m_RetryMode;
				}

				if (!this.m_SendReceiveTime_Is_Null)
				{
					if (dataRow.IsSendReceiveTimeNull() || !this.m_SendReceiveTime.Equals(dataRow.SendReceiveTime))
					{
						dataRow.SendReceiveTime = this.m_SendReceiveTime;
					}
				}
				else if(!dataRow.IsSendReceiveTimeNull())
				{
					if(SetNull)
						dataRow.SetSendReceiveTimeNull();
				}
				if (!this.m_Status.Equals(dataRow.Status))
				{
					dataRow.Status = this.m_Status;
				}

				// StatusString is compared the same way as Destination, with no null flag
				// involved.
				if (!this.m_StatusString.Equals(dataRow.StatusString))
				{
					dataRow.StatusString = this.m_StatusString;
				}

				if (!this.m_ScheduledTime_Is_Null)
				{
					if (dataRow.IsScheduledTimeNull() || !this.m_ScheduledTime.Equals(dataRow.ScheduledTime))
					{
						dataRow.ScheduledTime = this.m_ScheduledTime;
					}
				}
				else if(!dataRow.IsScheduledTimeNull())
				{
					if(SetNull)
						dataRow.SetScheduledTimeNull();
				}
				if (!this.m_ChannelID_Is_Null)
				{
					// Example: entry flag true and row ChannelID 3 gives a null row value with
					// SetNull true and leaves 3 with SetNull false. Entry flag false with value 5
					// and a null row writes 5 whatever SetNull is.
					if (dataRow.IsChannelIDNull() || !this.m_ChannelID.Equals(dataRow.ChannelID))
					{
						dataRow.ChannelID = this.m_ChannelID;
					}
				}
				else if(!dataRow.IsChannelIDNull())
				{
					if(SetNull)
						dataRow.SetChannelIDNull();
				}
				if (!this.m_SenderStationID_Is_Null)
				{
					if (dataRow.IsSenderStationIDNull() || !this.m_SenderStationID.Equals(dataRow.SenderStationID))
					{
						dataRow.SenderStationID = this.m_SenderStationID;
					}
				}
				else if(!dataRow.IsSenderStationIDNull())
				{
					if(SetNull)
						dataRow.SetSenderStationIDNull();
				}
				if (!this.m_RecipientStationID_Is_Null)
				{
					if (dataRow.IsRecipientStationIDNull() || !this.m_RecipientStationID.Equals(dataRow.RecipientStationID))
					{
						dataRow.RecipientStationID = this.m_RecipientStationID;
					}
				}
				else if(!dataRow.IsRecipientStationIDNull())
				{
					if(SetNull)
						dataRow.SetRecipientStationIDNull();
				}
				if (!this.m_TotalTries_Is_Null)
				{
					if (dataRow.IsTotalTriesNull() || !this.m_TotalTries.Equals(dataRow.TotalTries))
					{
						dataRow.TotalTries = this.m_TotalTries;
					}
				}
				else if(!dataRow.IsTotalTriesNull())
				{
					if(SetNull)
						dataRow.SetTotalTriesNull();
				}
				if (!this.m_TotalTime_Is_Null)
				{
					if (dataRow.IsTotalTimeNull() || !this.m_TotalTime.Equals(dataRow.TotalTime))
					{
						dataRow.TotalTime = this.m_TotalTime;
					}
				}
				else if(!dataRow.IsTotalTimeNull())
				{
					if(SetNull)
						dataRow.SetTotalTimeNull();
				}
				if (!this.m_LastTime_Is_Null)
				{
					if (dataRow.IsLastTimeNull() || !this.m_LastTime.Equals(dataRow.LastTime))
					{
						dataRow.LastTime = this.m_LastTime;
					}
				}
				else if(!dataRow.IsLastTimeNull())
				{
					if(SetNull)
						dataRow.SetLastTimeNull();
				}
				if (!this.m_Pages_Is_Null)
				{
					if (dataRow.IsPagesNull() || !this.m_Pages.Equals(dataRow.Pages))
					{
						dataRow.Pages = this.m_Pages;
					}
				}
				else if(!dataRow.IsPagesNull())
				{
					if(SetNull)
						dataRow.SetPagesNull();
				}
				if (!this.m_PageDelivered_Is_Null)
				{
					if (dataRow.IsPageDeliveredNull() || !this.m_PageDelivered.Equals(dataRow.PageDelivered))
					{
						dataRow.PageDelivered = this.m_PageDelivered;
					}
				}
				else if(!dataRow.IsPageDeliveredNull())
				{
					if(SetNull)
						dataRow.SetPageDeliveredNull();
				}
				if (!this.m_LastFaxRate_Is_Null)
				{
					if (dataRow.IsLastFaxRateNull() || !this.m_LastFaxRate.Equals(dataRow.LastFaxRate))
					{
						dataRow.LastFaxRate = this.m_LastFaxRate;
					}
				}
				else if(!dataRow.IsLastFaxRateNull())
				{
					if(SetNull)
						dataRow.SetLastFaxRateNull();
				}
				if (!this.m_CallingNumber_Is_Null)
				{
					if (dataRow.IsCallingNumberNull() || !this.m_CallingNumber.Equals(dataRow.CallingNumber))
					{
						dataRow.CallingNumber = this.m_CallingNumber;
					}
				}
				else if(!dataRow.IsCallingNumberNull())
				{
					if(SetNull)
						dataRow.SetCallingNumberNull();
				}
				if (!this.m_CalledNumber_Is_Null)
				{
					if (dataRow.IsCalledNumberNull() || !this.m_CalledNumber.Equals(dataRow.CalledNumber))
					{
						dataRow.CalledNumber = this.m_CalledNumber;
					}
				}
				else if(!dataRow.IsCalledNumberNull())
				{
					if(SetNull)
						dataRow.SetCalledNumberNull();
				}
				if (!this.m_SenderName_Is_Null)
				{
					if (dataRow.IsSenderNameNull() || !this.m_SenderName.Equals(dataRow.SenderName))
					{
						dataRow.SenderName = this.m_SenderName;
					}
				}
				else if(!dataRow.IsSenderNameNull())
				{
					if(SetNull)
						dataRow.SetSenderNameNull();
				}
				if (!this.m_SenderOrganization_Is_Null)
				{
					if (dataRow.IsSenderOrganizationNull() || !this.m_SenderOrganization.Equals(dataRow.SenderOrganization))
					{
						dataRow.SenderOrganization = this.m_SenderOrganization;
					}
				}
				else if(!dataRow.IsSenderOrganizationNull())
				{
					if(SetNull)
						dataRow.SetSenderOrganizationNull();
				}
				if (!this.m_SenderDepartment_Is_Null)
				{
					if (dataRow.IsSenderDepartmentNull() || !this.m_SenderDepartment.Equals(dataRow.SenderDepartment))
					{
						dataRow.SenderDepartment = this.m_SenderDepartment;
					}
				}
				else if(!dataRow.IsSenderDepartmentNull())
				{
					if(SetNull)
						dataRow.SetSenderDepartmentNull();
				}
				if (!this.m_SenderEmail_Is_Null)
				{
					if (dataRow.IsSenderEmailNull() || !this.m_SenderEmail.Equals(dataRow.SenderEmail))
					{
						dataRow.SenderEmail = this.m_SenderEmail;
					}
				}
				else if(!dataRow.IsSenderEmailNull())
				{
					if(SetNull)
						dataRow.SetSenderEmailNull();
				}
				if (!this.m_SenderAddress_Is_Null)
				{
					if (dataRow.IsSenderAddressNull() || !this.m_SenderAddress.Equals(dataRow.SenderAddress))
					{
						dataRow.SenderAddress = this.m_SenderAddress;
					}
				}
				else if(!dataRow.IsSenderAddressNull())
				{
					if(SetNull)
						dataRow.SetSenderAddressNull();
				}
				if (!this.m_SenderFaxNumber_Is_Null)
				{
					if (dataRow.IsSenderFaxNumberNull() || !this.m_SenderFaxNumber.Equals(dataRow.SenderFaxNumber))
					{
						dataRow.SenderFaxNumber = this.m_SenderFaxNumber;
					}
				}
				else if(!dataRow.IsSenderFaxNumberNull())
				{
					if(SetNull)
						dataRow.SetSenderFaxNumberNull();
				}
				if (!this.m_SenderVoiceNumber_Is_Null)
				{
					if (dataRow.IsSenderVoiceNumberNull() || !this.m_SenderVoiceNumber.Equals(dataRow.SenderVoiceNumber))
					{
						dataRow.SenderVoiceNumber = this.m_SenderVoiceNumber;
					}
				}
				else if(!dataRow.IsSenderVoiceNumberNull())
				{
					if(SetNull)
						dataRow.SetSenderVoiceNumberNull();
				}
				if (!this.m_RecipientName_Is_Null)
				{
					if (dataRow.IsRecipientNameNull() || !this.m_RecipientName.Equals(dataRow.RecipientName))
					{
						dataRow.RecipientName = this.m_RecipientName;
					}
				}
				else if(!dataRow.IsRecipientNameNull())
				{
					if(SetNull)
						dataRow.SetRecipientNameNull();
				}
				if (!this.m_RecipientOrganization_Is_Null)
				{
					if (dataRow.IsRecipientOrganizationNull() || !this.m_RecipientOrganization.Equals(dataRow.RecipientOrganization))
					{
						dataRow.RecipientOrganization = this.m_RecipientOrganization;
					}
				}
				else if(!dataRow.IsRecipientOrganizationNull())
				{
					if(SetNull)
						dataRow.SetRecipientOrganizationNull();
				}
				if (!this.m_RecipientDepartment_Is_Null)
				{
					if (dataRow.IsRecipientDepartmentNull() || !this.m_RecipientDepartment.Equals(dataRow.RecipientDepartment))
					{
						dataRow.RecipientDepartment = this.m_RecipientDepartment;
					}
				}
				else if(!dataRow.IsRecipientDepartmentNull())
				{
					if(SetNull)
						dataRow.SetRecipientDepartmentNull();
				}
				if (!this.m_RecipientEmail_Is_Null)
				{
					if (dataRow.IsRecipientEmailNull() || !this.m_RecipientEmail.Equals(dataRow.RecipientEmail))
					{
						dataRow.RecipientEmail = this.m_RecipientEmail;
					}
				}
				else if(!dataRow.IsRecipientEmailNull())
				{
					if(SetNull)
						dataRow.SetRecipientEmailNull();
				}
				if (!this.m_RecipientAddress_Is_Null)
				{
					if (dataRow.IsRecipientAddressNull() || !this.m_RecipientAddress.Equals(dataRow.RecipientAddress))
					{
						dataRow.RecipientAddress = this.m_RecipientAddress;
					}
				}
				else if(!dataRow.IsRecipientAddressNull())
				{
					if(SetNull)
						dataRow.SetRecipientAddressNull();
				}
				if (!this.m_RecipientFaxNumber_Is_Null)
				{
					if (dataRow.IsRecipientFaxNumberNull() || !this.m_RecipientFaxNumber.Equals(dataRow.RecipientFaxNumber))
					{
						dataRow.RecipientFaxNumber = this.m_RecipientFaxNumber;
					}
				}
				else if(!dataRow.IsRecipientFaxNumberNull())
				{
					if(SetNull)
						dataRow.SetRecipientFaxNumberNull();
				}
				if (!this.m_RecipientVoiceNumber_Is_Null)
				{
					if (dataRow.IsRecipientVoiceNumberNull() || !this.m_RecipientVoiceNumber.Equals(dataRow.RecipientVoiceNumber))
					{
						dataRow.RecipientVoiceNumber = this.m_RecipientVoiceNumber;
					}
				}
				else if(!dataRow.IsRecipientVoiceNumberNull())
				{
					if(SetNull)
						dataRow.SetRecipientVoiceNumberNull();
				}
				if (!this.m_HeaderTime_Is_Null)
				{
					if (dataRow.IsHeaderTimeNull() || !this.m_HeaderTime.Equals(dataRow.HeaderTime))
					{
						dataRow.HeaderTime = this.m_HeaderTime;
					}
				}
				else if(!dataRow.IsHeaderTimeNull())
				{
					if(SetNull)
						dataRow.SetHeaderTimeNull();
				}
				if (!this.m_FaxResolution_Is_Null)
				{
					if (dataRow.IsFaxResolutionNull() || !this.m_FaxResolution.Equals(dataRow.FaxResolution))
					{
						dataRow.FaxResolution = this.m_FaxResolution;
					}
				}
				else if(!dataRow.IsFaxResolutionNull())
				{
					if(SetNull)
						dataRow.SetFaxResolutionNull();
				}
				if (!this.m_LetterHeadFirst_Is_Null)
				{
					if (dataRow.IsLetterHeadFirstNull() || !this.m_LetterHeadFirst.Equals(dataRow.LetterHeadFirst))
					{
						dataRow.LetterHeadFirst = this.m_LetterHeadFirst;
					}
				}
				else if(!dataRow.IsLetterHeadFirstNull())
				{
					if(SetNull)
						dataRow.SetLetterHeadFirstNull();
				}
				if (!this.m_LetterHeadFollowing_Is_Null)
				{
					if (dataRow.IsLetterHeadFollowingNull() || !this.m_LetterHeadFollowing.Equals(dataRow.LetterHeadFollowing))
					{
						dataRow.LetterHeadFollowing = this.m_LetterHeadFollowing;
					}
				}
				else if(!dataRow.IsLetterHeadFollowingNull())
				{
					if(SetNull)
						dataRow.SetLetterHeadFollowingNull();
				}
				// For KeepSent, false with the flag false is a real value and is written over a
				// null row. Only the flag, never the bool value, decides whether the result is
				// null.
				if (!this.m_KeepSent_Is_Null)
				{
					if (dataRow.IsKeepSentNull() || !this.m_KeepSent.Equals(dataRow.KeepSent))
					{
						dataRow.KeepSent = this.m_KeepSent;
					}
				}
				else if(!dataRow.IsKeepSentNull())
				{
					if(SetNull)
						dataRow.SetKeepSentNull();
				}
				if (!this.m_KeepFailed_Is_Null)
				{
					if (dataRow.IsKeepFailedNull() || !this.m_KeepFailed.Equals(dataRow.KeepFailed))
					{
						dataRow.KeepFailed = this.m_KeepFailed;
					}
				}
				else if(!dataRow.IsKeepFailedNull())
				{
					if(SetNull)
						dataRow.SetKeepFailedNull();
				}
				if (!this.m_SucceedConfirmationToEmailMode_Is_Null)
				{
					if (dataRow.IsSucceedConfirmationToEmailModeNull() || !this.m_SucceedConfirmationToEmailMode.Equals(dataRow.SucceedConfirmationToEmailMode))
					{
						dataRow.SucceedConfirmationToEmailMode = this.m_SucceedConfirmationToEmailMode;
					}
				}
				else if(!dataRow.IsSucceedConfirmationToEmailModeNull())
				{
					if(SetNull)
						dataRow.SetSucceedConfirmationToEmailModeNull();
				}
				if (!this.m_SucceedConfirmationToEmailAttachmentFormat_Is_Null)
				{
					if (dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull() || !this.m_SucceedConfirmationToEmailAttachmentFormat.Equals(dataRow.SucceedConfirmationToEmailAttachmentFormat))
					{
						dataRow.SucceedConfirmationToEmailAttachmentFormat = this.m_SucceedConfirmationToEmailAttachmentFormat;
					}
				}
				else if(!dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull())
				{
					if(SetNull)
						dataRow.SetSucceedConfirmationToEmailAttachmentFormatNull();
				}
				if (!this.m_SucceedConfirmationToPrinterMode_Is_Null)
				{
					if (dataRow.IsSucceedConfirmationToPrinterModeNull() || !this.m_SucceedConfirmationToPrinterMode.Equals(dataRow.SucceedConfirmationToPrinterMode))
					{
						dataRow.SucceedConfirmationToPrinterMode = this.m_SucceedConfirmationToPrinterMode;
					}
				}
				else if(!dataRow.IsSucceedConfirmationToPrinterModeNull())
				{
					if(SetNull)
						dataRow.SetSucceedConfirmationToPrinterModeNull();
				}
				if (!this.m_FailedNotificationPrinterName_Is_Null)
				{
					if (dataRow.IsFailedNotificationPrinterNameNull() || !this.m_FailedNotificationPrinterName.Equals(dataRow.FailedNotificationPrinterName))
					{
						dataRow.FailedNotificationPrinterName = this.m_FailedNotificationPrinterName;
					}
				}
				else if(!dataRow.IsFailedNotificationPrinterNameNull())
				{
					if(SetNull)
						dataRow.SetFailedNotificationPrinterNameNull();
				}
				if (!this.m_FailedNotificationToPrinterMode_Is_Null)
				{
					if (dataRow.IsFailedNotificationToPrinterModeNull() || !this.m_FailedNotificationToPrinterMode.Equals(dataRow.FailedNotificationToPrinterMode))
					{
						dataRow.FailedNotificationToPrinterMode = this.m_FailedNotificationToPrinterMode;
					}
				}
				else if(!dataRow.IsFailedNotificationToPrinterModeNull())
				{
					if(SetNull)
						dataRow.SetFailedNotificationToPrinterModeNull();
				}
				if (!this.m_SucceedConfirmationPrinterName_Is_Null)
				{
					if (dataRow.IsSucceedConfirmationPrinterNameNull() || !this.m_SucceedConfirmationPrinterName.Equals(dataRow.SucceedConfirmationPrinterName))
					{
						dataRow.SucceedConfirmationPrinterName = this.m_SucceedConfirmationPrinterName;
					}
				}
				else if(!dataRow.IsSucceedConfirmationPrinterNameNull())
				{
					if(SetNull)
						dataRow.SetSucceedConfirmationPrinterNameNull();
				}
				if (!this.m_FailedNotificationToEmailMode_Is_Null)
				{
					if (dataRow.IsFailedNotificationToEmailModeNull() || !this.m_FailedNotificationToEmailMode.Equals(dataRow.FailedNotificationToEmailMode))
					{
						dataRow.FailedNotificationToEmailMode = this.m_FailedNotificationToEmailMode;
					}
				}
				else if(!dataRow.IsFailedNotificationToEmailModeNull())
				{
					if(SetNull)
						dataRow.SetFailedNotificationToEmailModeNull();
				}
				if (!this.m_FailedNotificationToEmailAttachmentFormat_Is_Null)
				{
					if (dataRow.IsFailedNotificationToEmailAttachmentFormatNull() || !this.m_FailedNotificationToEmailAttachmentFormat.Equals(dataRow.FailedNotificationToEmailAttachmentFormat))
					{
						dataRow.FailedNotificationToEmailAttachmentFormat = this.m_FailedNotificationToEmailAttachmentFormat;
					}
				}
				else if(!dataRow.IsFailedNotificationToEmailAttachmentFormatNull())
				{
					if(SetNull)
						dataRow.SetFailedNotificationToEmailAttachmentFormatNull();
				}
				// Required column: the row value is read and compared directly, with no null
				// handling.
				if (!this.m_SucceedConfirmationToEmailEnabled.Equals(dataRow.SucceedConfirmationToEmailEnabled))
				{
					dataRow.SucceedConfirmationToEmailEnabled = this.m_SucceedConfirmationToEmailEnabled;
				}

				if (!this.m_SucceedConfirmationToPrinterEnabled.Equals(dataRow.SucceedConfirmationToPrinterEnabled))
				{
					dataRow.SucceedConfirmationToPrinterEnabled = this.m_SucceedConfirmationToPrinterEnabled;
				}

				if (!this.m_FailedNotificationToEmailEnabled.Equals(dataRow.FailedNotificationToEmailEnabled))
				{
					dataRow.FailedNotificationToEmailEnabled = this.m_FailedNotificationToEmailEnabled;
				}

				if (!this.m_FailedNotificationToPrinterEnabled.Equals(dataRow.FailedNotificationToPrinterEnabled))
				{
					dataRow.FailedNotificationToPrinterEnabled = this.m_FailedNotificationToPrinterEnabled;
				}

				if (!this.m_SucceedConfirmationPrinterGateway_Is_Null)
				{
					if (dataRow.IsSucceedConfirmationPrinterGatewayNull() || !this.m_SucceedConfirmationPrinterGateway.Equals(dataRow.SucceedConfirmationPrinterGateway))
					{
						dataRow.SucceedConfirmationPrinterGateway = this.m_SucceedConfirmationPrinterGateway;
					}
				}
				else if(!dataRow.IsSucceedConfirmationPrinterGatewayNull())
				{
					if(SetNull)
						dataRow.SetSucceedConfirmationPrinterGatewayNull();
				}
				if (!this.m_FailedNotificationPrinterGateway_Is_Null)
				{
					if (dataRow.IsFailedNotificationPrinterGatewayNull() || !this.m_FailedNotificationPrinterGateway.Equals(dataRow.FailedNotificationPrinterGateway))
					{
						dataRow.FailedNotificationPrinterGateway = this.m_FailedNotificationPrinterGateway;
					}
				}
				else if(!dataRow.IsFailedNotificationPrinterGatewayNull())
				{
					if(SetNull)
						dataRow.SetFailedNotificationPrinterGatewayNull();
				}
				
                    	
				// Attachments are updated after the job's own columns, inside the same try block,
				// so a failure there also rolls back the job row.
				if (this.m_TFaxAttachmentEnum != null) this.m_TFaxAttachmentEnum.UpdateDataSet(ref ds);
				
				}
				catch (System.Exception)
				{
				// Bugfix 20070514
				// Dataloss detection: In case the SQL transaction is already gone, we will lose all the row changes made above; 
				// therefore, we must discard them to keep the database from beeing flagged as inconsistent or corrupted at the very next update.
				if (dataRow != null) dataRow.RejectChanges() ;
					// The exception is rethrown after the rollback, so callers still see the
					// failure.
					throw;
				}
			}

			/// <summary>
			/// Default overload: writes the entry's values into the row before returning it.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			
			/// <summary>
			/// Looks up the bound row and, when applyChanges is true, first writes the entry's
			/// values into it.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow GetBoundDataRow(bool applyChanges)
			{
				// The store maps m_DataRowId to the registered row. Ids created by Init always
				// refer to a FaxJobsRow, which the cast relies on.
				LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow = (LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A detached row has left its table, so the entry no longer matches any stored job
				// and the call fails with a concurrency exception.
				if (dataRow.RowState == System.Data.DataRowState.Detached)
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxJobEntry is no longer valid.",false);
				// A row already marked deleted is returned as it is, because its values cannot be
				// changed.
				if (applyChanges && dataRow.RowState != System.Data.DataRowState.Deleted)
				{
					// ExecuteChanges never reassigns its ref argument, so the same row object is
					// returned. If ExecuteChanges throws, its row changes are rejected and the
					// exception leaves this method.
					this.ExecuteChanges(ref dataRow);
				}
				// The row is returned in whatever state it now has: Deleted when it was already
				// marked, otherwise with the entry's values applied when applyChanges was true.
				return dataRow;
			}
			
			/// <summary>
			/// Any failure in the lookup, including an unknown id, is reported as the same
			/// concurrency exception.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetFaxServer GetBoundDataSet()
			{
                // The store lookup, the row, its table and the cast to the typed data set all sit
                // inside the try. A failing lookup and a failing cast therefore surface as the
                // same concurrency exception.
                try
				{
					return (LanvaNex.Datamanager.DataSetFaxServer)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (System.Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxJobEntry is no longer valid.",false);
				}		
			}
			
            /// <summary>
            /// The row belongs to a new, empty data set and is never added to its table, so it is
            /// linked to nothing in the main data set.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow GetUnboundDataRow()
			{
				// A fresh data set is created on every call, so two calls return rows that belong
				// to two unrelated data sets.
				LanvaNex.Datamanager.DataSetFaxServer dataSet = new LanvaNex.Datamanager.DataSetFaxServer();
				// Only the job columns are copied; m_TFaxAttachmentEnum is not used, so no
				// attachment rows are created next to the unbound row.
				return CreateDataRow(dataSet.FaxJobs);
			}

            /// <summary>
            /// Adds the entry as a new job row, then adds its attachments in the same data set.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetFaxServer dataSet)
            {
                // CreateDataRow fills every column except JobID, which keeps the value the table
                // gives a new row.
                LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow = this.CreateDataRow(dataSet.FaxJobs);
                // If adding fails, for example on a constraint, m_JobID and the attachments are
                // left untouched, because the lines after this one do not run.
                dataSet.FaxJobs.AddFaxJobsRow(dataRow);
				// The entry takes the JobID the row holds once it is in the table, so the entry
				// and its attachments refer to the stored key.
				m_JobID = dataRow.JobID;
								// The foreign key is set before the attachments are added, so they
								// point at the new job's JobID.
								if (this.m_TFaxAttachmentEnum != null) this.m_TFaxAttachmentEnum.SetForeignKey(dataRow.JobID);
				// The attachments are written into the same data set as the job, through their
				// enum's own UpdateDataSet.
				if (this.m_TFaxAttachmentEnum != null) this.m_TFaxAttachmentEnum.UpdateDataSet(ref dataSet); 

                // The returned row is now in the table with RowState Added; the entry itself still
                // has an empty m_DataRowId.
                return dataRow;
            }

            /// <summary>
            /// The row is resolved without applying the entry's pending values, so attachments the
            /// client added or removed are not written first; an entry with an empty id cannot be deleted.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow(false) still throws the concurrency exception for a detached
                // row. A job whose row has left its table therefore fails here, before any
                // attachment is deleted.
                LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow dataRow = (LanvaNex.Datamanager.DataSetFaxServer.FaxJobsRow)this.GetBoundDataRow(false);
				// Attachments are deleted before the job row that they belong to.
				if (this.m_TFaxAttachmentEnum != null) m_TFaxAttachmentEnum.Delete();
                // For a row in the Added state, Delete removes it from the table at once. Any
                // other row is marked Deleted and stays in the table until changes are accepted.
                dataRow.Delete();
            }

			/// <summary>
			/// Jobs have no parent row in this data set, so there is no key to set here.
			/// </summary>
			public virtual void SetForeignKey() 
			{
			}

		
			#endregion
		}
        #endregion
    }
}
