/*
 * Converts the rows of a DataSetGlobalConfig into serializable data-contract objects and writes
 * edits made to those objects back into rows. TGlobalConfigEnum builds one TGlobalConfigEntry per
 * row, either from a whole dataset or from an array of rows. Each entry copies every column into a
 * public field, with a paired _Is_Null flag for columns that may hold DBNull. When an entry is
 * built for update, it registers its source row in DataRowStore and keeps the returned Guid, which
 * GetBoundDataRow later uses to find that row and push the entry's values into it through
 * ExecuteChanges. UpdateDataSet then adds entries without a Guid as new rows, applies changes to
 * bound rows, and deletes the rows listed as deleted.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.GlobalConfig
{
	/// <summary>
	/// TGlobalConfigEntry is declared inside this class, so code outside it names the entry type as
	/// TGlobalConfigEnum.TGlobalConfigEntry.
	/// </summary>
	[DataContract]
	public class TGlobalConfigEnum : TEnum
	{

		/// <summary>
		/// Holds one entry per source row, in the order the rows were read. A dataset or row array
		/// with no rows gives an empty array, not null.
		/// </summary>
		[DataMember]
		public TGlobalConfigEntry[] GlobalConfigEntries;

		/// <summary>
		/// Holds entries whose rows are to be removed. Every constructor with arguments sets this
		/// to an empty array, so UpdateDataSet and Delete only remove rows from it after a caller
		/// has filled it.
		/// </summary>
		[DataMember]
		public TGlobalConfigEntry[] GlobalConfigDeletedEntries;

		/// <summary>
		/// Leaves both arrays null until they are assigned, so calling UpdateDataSet, Delete or
		/// SetForeignKey on an instance built this way, without setting the arrays first, throws
		/// NullReferenceException.
		/// </summary>
		public TGlobalConfigEnum() {}


		/// <summary>
		/// Passes forUpdate as true, so every entry is bound to its row through DataRowStore and
		/// can later be written back.
		/// </summary>
		public TGlobalConfigEnum(DataSetGlobalConfig dataSet)
			:
			this(dataSet, true) {}

		/// <summary>
		/// Reads GlobalConfig.Rows by index and wraps each row in an entry. With forUpdate true,
		/// each row is registered in DataRowStore so the entry can find it again. With forUpdate
		/// false, every entry keeps Guid.Empty, and UpdateDataSet would add each one as a new row
		/// instead of updating the original.
		/// </summary>
		public TGlobalConfigEnum(DataSetGlobalConfig dataSet, bool forUpdate)
		{
			
			// For example, a table of three rows yields three entries, with GlobalConfigEntries[0]
			// taken from Rows[0].
			for(int i = 0;i < dataSet.GlobalConfig.Rows.Count;i++)
			{
				// The cast to GlobalConfigRow holds because the rows come from the typed
				// GlobalConfig table.
				objectList.Add(new TGlobalConfigEntry((DataSetGlobalConfig.GlobalConfigRow)dataSet.GlobalConfig.Rows[i], forUpdate));
			}
			// objectList is inherited from TEnum and is not a data member of this class. The
			// entries are copied into this typed array, which is the one that gets serialized.
			GlobalConfigEntries = new TGlobalConfigEntry[objectList.Count];
			for(int i = 0;i < objectList.Count;i++)
			{
				GlobalConfigEntries[i] = (TGlobalConfigEntry)objectList[i];
			}
			// A new wrapper carries no deletions.
			GlobalConfigDeletedEntries = new TGlobalConfigEntry[0];		

		}

	
		/// <summary>
		/// Accepts plain DataRow objects and casts each one. A row from any other table type throws
		/// InvalidCastException before the arrays are set, and a null array throws on rows.Length.
		/// The one-argument entry constructor binds every entry, as forUpdate true would.
		/// </summary>
		public TGlobalConfigEnum(DataRow[] rows)
		{
			
			for(int i = 0;i < rows.Length;i++)
			{
                // Uses the entry constructor that defaults forUpdate to true.
                objectList.Add(new TGlobalConfigEntry((DataSetGlobalConfig.GlobalConfigRow)rows[i]));
			}
			GlobalConfigEntries = new TGlobalConfigEntry[objectList.Count];
			for(int i = 0;i < objectList.Count;i++)
			{
				GlobalConfigEntries[i] = (TGlobalConfigEntry)objectList[i];
			}
			GlobalConfigDeletedEntries = new TGlobalConfigEntry[0];		

		}

	
		/// <summary>
		/// Same as the row-array constructor above, but the caller chooses whether entries are
		/// bound (forUpdate true) or left with Guid.Empty (false).
		/// </summary>
		public TGlobalConfigEnum(DataRow[] rows, bool forUpdate)
		{
			
			for(int i = 0;i < rows.Length;i++)
			{
                objectList.Add(new TGlobalConfigEntry((DataSetGlobalConfig.GlobalConfigRow)rows[i], forUpdate));
			}
			GlobalConfigEntries = new TGlobalConfigEntry[objectList.Count];
			for(int i = 0;i < objectList.Count;i++)
			{
				GlobalConfigEntries[i] = (TGlobalConfigEntry)objectList[i];
			}
			GlobalConfigDeletedEntries = new TGlobalConfigEntry[0];		

		}

		/// <summary>
		/// Writes all entries into data rows, handling the main array first and the deleted array
		/// second. An entry whose Guid is empty becomes a new row in ds. A bound entry updates its
		/// stored row, which is the row it was read from and may belong to a different dataset than
		/// ds. The ref parameter is never reassigned here; ds is only passed on to AddToDataSet.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetGlobalConfig ds)
		{
			for(int i = 0; i < GlobalConfigEntries.Length; i++)
			{ 
				// Guid.Empty is the marker for an entry that was never bound, either because it
				// was built with forUpdate false or because it was created fresh by the
				// parameterless constructor.
				if(GlobalConfigEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					// AddToDataSet does not change m_DataRowId, so calling UpdateDataSet again
					// with the same entry adds a second row.
					GlobalConfigEntries[i].AddToDataSet(ref ds);
				}
				else
				{ 
					// The returned row is ignored; the call is made for its side effect.
					// GetBoundDataRow(true) runs ExecuteChanges with SetNull true, so a set
					// _Is_Null flag clears the matching column. A row that has since been detached
					// raises SDBConcurrencyException here.
					GlobalConfigEntries[i].GetBoundDataRow();
				}
			}
			for(int i = 0; i < GlobalConfigDeletedEntries.Length; i++)
			{ 
				// An entry with Guid.Empty has no stored row, so there is nothing to delete and it
				// is skipped.
				if(!GlobalConfigDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					GlobalConfigDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Deletes the rows of every entry in both arrays, using each entry's Delete, which applies
		/// the entry's values and then deletes the row. Unlike UpdateDataSet, there is no
		/// Guid.Empty check here, so every entry in either array is looked up in DataRowStore by
		/// its id.
		/// </summary>
		public virtual void Delete()
		{
			for(int i = 0; i < GlobalConfigEntries.Length; i++)
			{ 
				GlobalConfigEntries[i].Delete();
			}
			for(int i = 0; i < GlobalConfigDeletedEntries.Length; i++)
			{ 
				GlobalConfigDeletedEntries[i].Delete();
			}
			
		}

		/// <summary>
		/// Forwards to each entry in GlobalConfigEntries only; the deleted entries are not visited.
		/// The entry method shown below has an empty body, so this call changes nothing.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for(int i = 0; i < GlobalConfigEntries.Length; i++)
				{
					GlobalConfigEntries[i].SetForeignKey();
				}
		}
		
	/// <summary>
	/// Represents one GlobalConfig row as public fields, so it can cross a service boundary. Most
	/// columns that allow DBNull use a value field plus an _Is_Null flag. When the flag is true,
	/// Init leaves the value field at its default, and both CreateDataRow and ExecuteChanges treat
	/// the column as null without reading the value.
	/// </summary>
	[DataContract]
	public class TGlobalConfigEntry 
     { 
	
	
		/// <summary>
		/// Key returned by DataRowStore.Instance.Add for the row this entry came from. Guid.Empty
		/// means the entry is bound to no row; GetBoundDataRow, GetBoundDataSet and Delete all rely
		/// on a real key.
		/// </summary>
		[DataMember]
		public Guid m_DataRowId;


		/// <summary>
		/// Copied without a null check, and ExecuteChanges calls Equals on this field, so a null
		/// here throws there. The row changes are then rolled back and the exception is rethrown.
		/// </summary>
		[DataMember]
		public string m_NumberRangeStart ;

		[DataMember]
		public bool m_NumberRangeStart_Is_Null;


		[DataMember]
		public string m_NumberRangeEnd ;

		[DataMember]
		public bool m_NumberRangeEnd_Is_Null;

		
		/// <summary>
		/// The flag and value pairs from here on follow one pattern. For example, a DBNull
		/// DefaultVoiceMailFile gives a flag of true and a value of null, and CreateDataRow then
		/// calls SetDefaultVoiceMailFileNull instead of assigning the string.
		/// </summary>
		[DataMember]
		public bool m_DefaultVoiceMailFile_Is_Null;

		[DataMember]
		public string m_DefaultVoiceMailFile;


		[DataMember]
		public bool m_DefaultRedialListLen_Is_Null;

		[DataMember]
		public int m_DefaultRedialListLen;


		[DataMember]
		public bool m_DefaultPhoneCallListLen_Is_Null;

		[DataMember]
		public int m_DefaultPhoneCallListLen;


		[DataMember]
		public bool m_LCROwnProviderRateId_Is_Null;

		[DataMember]
		public string m_LCROwnProviderRateId;


		/// <summary>
		/// Columns read without an IsNull check, such as this one, come straight from the typed
		/// getter.
		/// </summary>
		[DataMember]
		public bool m_LCREnabled ;

		[DataMember]
		public bool m_LCREnabled_Is_Null;


		[DataMember]
		public bool m_MailServer_Is_Null;

		[DataMember]
		public string m_MailServer;


		[DataMember]
		public bool m_SMTPUser_Is_Null;

		[DataMember]
		public string m_SMTPUser;


		[DataMember]
		public bool m_SMTPPassword_Is_Null;

		[DataMember]
		public byte[] m_SMTPPassword;


		[DataMember]
		public bool m_UseSMTPAuthentication ;

		[DataMember]
		public bool m_UseSMTPAuthentication_Is_Null;


		[DataMember]
		public bool m_VoiceMailSenderAddress_Is_Null;

		[DataMember]
		public string m_VoiceMailSenderAddress;


		[DataMember]
		public bool m_HoldMusicFile_Is_Null;

		[DataMember]
		public string m_HoldMusicFile;


		[DataMember]
		public byte m_LogCDRMode ;

		[DataMember]
		public bool m_LogCDRMode_Is_Null;


		[DataMember]
		public bool m_CDRFileFolder_Is_Null;

		[DataMember]
		public string m_CDRFileFolder;


		[DataMember]
		public bool m_MaxCDRFileSize_Is_Null;

		[DataMember]
		public int m_MaxCDRFileSize;


		[DataMember]
		public bool m_DefaultSkinFileName_Is_Null;

		[DataMember]
		public string m_DefaultSkinFileName;


		[DataMember]
		public bool m_FTPServerName_Is_Null;

		[DataMember]
		public string m_FTPServerName;


		[DataMember]
		public bool m_FTPUserName_Is_Null;

		[DataMember]
		public string m_FTPUserName;


		[DataMember]
		public bool m_FTPPassword_Is_Null;

		[DataMember]
		public byte[] m_FTPPassword;


		[DataMember]
		public bool m_FTPFirmwarePath_Is_Null;

		[DataMember]
		public string m_FTPFirmwarePath;


		[DataMember]
		public bool m_FirmwareUpdateEnabled ;

		[DataMember]
		public bool m_FirmwareUpdateEnabled_Is_Null;


		[DataMember]
		public bool m_ChargingUnitValue_Is_Null;

		/// <summary>
		/// ExecuteChanges compares this value with float.Equals, which is exact. A value that
		/// differs from the row only in its last bit still counts as a change and is written.
		/// </summary>
		[DataMember]
		public float m_ChargingUnitValue;


		[DataMember]
		public bool m_ChargingUnitCurrency_Is_Null;

		[DataMember]
		public string m_ChargingUnitCurrency;


		[DataMember]
		public bool m_VoicemailRetrievalDefaultSSL ;

		[DataMember]
		public bool m_VoicemailRetrievalDefaultSSL_Is_Null;


		[DataMember]
		public bool m_LastCallId_Is_Null;

		[DataMember]
		public int m_LastCallId;


		[DataMember]
		public bool m_LastCDRFileId_Is_Null;

		[DataMember]
		public int m_LastCDRFileId;


		[DataMember]
		public bool m_HoldmusicVolume_Is_Null;

		[DataMember]
		public short m_HoldmusicVolume;


		[DataMember]
		public byte m_SIPAuthMode ;

		[DataMember]
		public bool m_SIPAuthMode_Is_Null;


		[DataMember]
		public byte m_LoginDeviceType ;

		[DataMember]
		public bool m_LoginDeviceType_Is_Null;


		[DataMember]
		public bool m_NonDeliverableNumber_Is_Null;

		[DataMember]
		public string m_NonDeliverableNumber;


		[DataMember]
		public bool m_CDRDBConn_Is_Null;

		[DataMember]
		public string m_CDRDBConn;


		[DataMember]
		public byte m_HiddenCDRNumberDigits ;

		[DataMember]
		public bool m_HiddenCDRNumberDigits_Is_Null;


		[DataMember]
		public int m_EntryID ;

		[DataMember]
		public bool m_EntryID_Is_Null;


		[DataMember]
		public bool m_SmtpWithTls ;

		[DataMember]
		public bool m_SmtpWithTls_Is_Null;


		[DataMember]
		public int m_SmtpPort ;

		[DataMember]
		public bool m_SmtpPort_Is_Null;


		[DataMember]
		public bool m_RecDirections_Is_Null;

		[DataMember]
		public byte m_RecDirections;


		[DataMember]
		public bool m_RecAutoNumbers_Is_Null;

		[DataMember]
		public string m_RecAutoNumbers;


		[DataMember]
		public bool m_RecAll_Is_Null;

		[DataMember]
		public bool m_RecAll;


		[DataMember]
		public bool m_RecDTMFOff_Is_Null;

		[DataMember]
		public string m_RecDTMFOff;


		[DataMember]
		public bool m_RecDTMFOn_Is_Null;

		[DataMember]
		public string m_RecDTMFOn;


		[DataMember]
		public bool m_RecCodec_Is_Null;

		[DataMember]
		public byte m_RecCodec;


		[DataMember]
		public bool m_RecFolder_Is_Null;

		[DataMember]
		public string m_RecFolder;


		[DataMember]
		public bool m_RecEnabled_Is_Null;

		[DataMember]
		public bool m_RecEnabled;


		[DataMember]
		public bool m_DefaultSIPRealm_Is_Null;

		[DataMember]
		public string m_DefaultSIPRealm;


		[DataMember]
		public bool m_VoiceMailRecCodec_Is_Null;

		[DataMember]
		public byte m_VoiceMailRecCodec;


		[DataMember]
		public bool m_DefaultConversationRecordingPath_Is_Null;

		[DataMember]
		public string m_DefaultConversationRecordingPath;


		[DataMember]
		public bool m_StunServer_Is_Null;

		[DataMember]
		public string m_StunServer;


		[DataMember]
		public bool m_StunServerPort_Is_Null;

		[DataMember]
		public short m_StunServerPort;


		[DataMember]
		public short m_MediaEncryptionType ;

		[DataMember]
		public bool m_MediaEncryptionType_Is_Null;


		[DataMember]
		public bool m_TransparentCodecModeDisabled ;

		[DataMember]
		public bool m_TransparentCodecModeDisabled_Is_Null;


		[DataMember]
		public bool m_Default_CodecG711 ;

		[DataMember]
		public bool m_Default_CodecG711_Is_Null;


		[DataMember]
		public bool m_Default_CodecG711_A_law ;

		[DataMember]
		public bool m_Default_CodecG711_A_law_Is_Null;


		[DataMember]
		public bool m_Default_CodecG722 ;

		[DataMember]
		public bool m_Default_CodecG722_Is_Null;


		[DataMember]
		public bool m_Default_CodecG729 ;

		[DataMember]
		public bool m_Default_CodecG729_Is_Null;


		[DataMember]
		public bool m_Default_CodecT38 ;

		[DataMember]
		public bool m_Default_CodecT38_Is_Null;


		[DataMember]
		public bool m_Default_CodecTransparentMode ;

		[DataMember]
		public bool m_Default_CodecTransparentMode_Is_Null;


		[DataMember]
		public byte m_DefaultPasswordPolicyEnabled ;

		[DataMember]
		public bool m_DefaultPasswordPolicyEnabled_Is_Null;


		[DataMember]
		public byte m_DefaultInitialPasswordExpiration ;

		[DataMember]
		public bool m_DefaultInitialPasswordExpiration_Is_Null;


		[DataMember]
		public short m_MaxFailedLoginAttempts ;

		[DataMember]
		public bool m_MaxFailedLoginAttempts_Is_Null;


		[DataMember]
		public bool m_CDRFileRotation ;

		[DataMember]
		public bool m_CDRFileRotation_Is_Null;


		[DataMember]
		public bool m_CDRFileRotationLastWrite_Is_Null;

		/// <summary>
		/// DateTime.Equals compares ticks only and ignores Kind. A local time and a UTC time with
		/// the same ticks therefore count as equal in ExecuteChanges, and no write happens.
		/// </summary>
		[DataMember]
		public DateTime m_CDRFileRotationLastWrite;


		[DataMember]
		public bool m_CDRFileRotationPostfix_Is_Null;

		[DataMember]
		public DateTime m_CDRFileRotationPostfix;


		/// <summary>
		/// Read and compared without a null check, the same as NumberRangeStart.
		/// </summary>
		[DataMember]
		public string m_TenantDomain ;

		[DataMember]
		public bool m_TenantDomain_Is_Null;


		[DataMember]
		public int m_CDRRetentionDays ;

		[DataMember]
		public bool m_CDRRetentionDays_Is_Null;


		[DataMember]
		public int m_MessagingSystem ;

		[DataMember]
		public bool m_MessagingSystem_Is_Null;

        /// <summary>
        /// Keeps m_DataRowId at Guid.Empty, so an entry built this way and filled by hand counts as
        /// new in UpdateDataSet.
        /// </summary>
        public TGlobalConfigEntry() {}

		/// <summary>
		/// Binds the entry to dataRow, as Init(dataRow, true) does.
		/// </summary>
		public TGlobalConfigEntry(DataSetGlobalConfig.GlobalConfigRow dataRow)
		{
			Init(dataRow, true);
		}

		/// <summary>
		/// With forUpdate false, the fields are filled but the row is not registered, so the entry
		/// cannot be written back to this row later.
		/// </summary>
		public TGlobalConfigEntry(DataSetGlobalConfig.GlobalConfigRow dataRow, bool forUpdate)
		{
			Init(dataRow, forUpdate);
		}

		/// <summary>
		/// Re-initializes an existing instance as a bound copy of dataRow. This registers the row
		/// again and replaces the previous m_DataRowId.
		/// </summary>
		public virtual void Init(DataSetGlobalConfig.GlobalConfigRow dataRow)
		{
			Init (dataRow, true);
		}

		/// <summary>
		/// Copies every column of dataRow into the fields. Typed DataSet getters throw
		/// StrongTypingException on a DBNull column, so each nullable column is checked with its
		/// IsXNull method before it is read. Columns read directly, without a check, must hold a
		/// value, or this method throws partway through filling the fields.
		/// </summary>
		public virtual void Init(DataSetGlobalConfig.GlobalConfigRow dataRow, bool forUpdate)
		{
			if(forUpdate)
			{
			 	// The Guid returned here is the only link back to the row. GetBoundDataRow and
			 	// GetBoundDataSet use it to fetch the row from DataRowStore.Instance.
			 	m_DataRowId = DataRowStore.Instance.Add(dataRow);
			}
			else
			{
			 	// An unbound entry keeps no link to its source row.
			 	m_DataRowId = Guid.Empty;
			}
			m_NumberRangeStart = dataRow.NumberRangeStart;
			m_NumberRangeEnd = dataRow.NumberRangeEnd;
			// The flag is set before the guarded read. When the column is DBNull,
			// m_DefaultVoiceMailFile keeps its default, which is null for a new entry or the
			// earlier value if Init is called again on the same instance.
			m_DefaultVoiceMailFile_Is_Null = dataRow.IsDefaultVoiceMailFileNull();
			if(!dataRow.IsDefaultVoiceMailFileNull())
			{
				m_DefaultVoiceMailFile = dataRow.DefaultVoiceMailFile;
			}
			m_DefaultRedialListLen_Is_Null = dataRow.IsDefaultRedialListLenNull();
			if(!dataRow.IsDefaultRedialListLenNull())
			{
				m_DefaultRedialListLen = dataRow.DefaultRedialListLen;
			}
			m_DefaultPhoneCallListLen_Is_Null = dataRow.IsDefaultPhoneCallListLenNull();
			if(!dataRow.IsDefaultPhoneCallListLenNull())
			{
				m_DefaultPhoneCallListLen = dataRow.DefaultPhoneCallListLen;
			}
			m_LCROwnProviderRateId_Is_Null = dataRow.IsLCROwnProviderRateIdNull();
			if(!dataRow.IsLCROwnProviderRateIdNull())
			{
				m_LCROwnProviderRateId = dataRow.LCROwnProviderRateId;
			}
			// Not guarded by IsLCREnabledNull, so m_LCREnabled_Is_Null is not set here and stays
			// at its existing value.
			m_LCREnabled = dataRow.LCREnabled;
			m_MailServer_Is_Null = dataRow.IsMailServerNull();
			if(!dataRow.IsMailServerNull())
			{
				m_MailServer = dataRow.MailServer;
			}
			m_SMTPUser_Is_Null = dataRow.IsSMTPUserNull();
			if(!dataRow.IsSMTPUserNull())
			{
				m_SMTPUser = dataRow.SMTPUser;
			}
			m_SMTPPassword_Is_Null = dataRow.IsSMTPPasswordNull();
			if(!dataRow.IsSMTPPasswordNull())
			{
				// The byte array is stored in the field as the typed getter returns it.
				m_SMTPPassword = dataRow.SMTPPassword;
			}
			m_UseSMTPAuthentication = dataRow.UseSMTPAuthentication;
			m_VoiceMailSenderAddress_Is_Null = dataRow.IsVoiceMailSenderAddressNull();
			if(!dataRow.IsVoiceMailSenderAddressNull())
			{
				m_VoiceMailSenderAddress = dataRow.VoiceMailSenderAddress;
			}
			m_HoldMusicFile_Is_Null = dataRow.IsHoldMusicFileNull();
			if(!dataRow.IsHoldMusicFileNull())
			{
				m_HoldMusicFile = dataRow.HoldMusicFile;
			}
			m_LogCDRMode = dataRow.LogCDRMode;
			m_CDRFileFolder_Is_Null = dataRow.IsCDRFileFolderNull();
			if(!dataRow.IsCDRFileFolderNull())
			{
				m_CDRFileFolder = dataRow.CDRFileFolder;
			}
			m_MaxCDRFileSize_Is_Null = dataRow.IsMaxCDRFileSizeNull();
			if(!dataRow.IsMaxCDRFileSizeNull())
			{
				m_MaxCDRFileSize = dataRow.MaxCDRFileSize;
			}
			m_DefaultSkinFileName_Is_Null = dataRow.IsDefaultSkinFileNameNull();
			if(!dataRow.IsDefaultSkinFileNameNull())
			{
				m_DefaultSkinFileName = dataRow.DefaultSkinFileName;
			}
			m_FTPServerName_Is_Null = dataRow.IsFTPServerNameNull();
			if(!dataRow.IsFTPServerNameNull())
			{
				m_FTPServerName = dataRow.FTPServerName;
			}
			m_FTPUserName_Is_Null = dataRow.IsFTPUserNameNull();
			if(!dataRow.IsFTPUserNameNull())
			{
				m_FTPUserName = dataRow.FTPUserName;
			}
			m_FTPPassword_Is_Null = dataRow.IsFTPPasswordNull();
			if(!dataRow.IsFTPPasswordNull())
			{
				m_FTPPassword = dataRow.FTPPassword;
			}
			m_FTPFirmwarePath_Is_Null = dataRow.IsFTPFirmwarePathNull();
			if(!dataRow.IsFTPFirmwarePathNull())
			{
				m_FTPFirmwarePath = dataRow.FTPFirmwarePath;
			}
			m_FirmwareUpdateEnabled = dataRow.FirmwareUpdateEnabled;
			m_ChargingUnitValue_Is_Null = dataRow.IsChargingUnitValueNull();
			if(!dataRow.IsChargingUnitValueNull())
			{
				m_ChargingUnitValue = dataRow.ChargingUnitValue;
			}
			m_ChargingUnitCurrency_Is_Null = dataRow.IsChargingUnitCurrencyNull();
			if(!dataRow.IsChargingUnitCurrencyNull())
			{
				m_ChargingUnitCurrency = dataRow.ChargingUnitCurrency;
			}
			m_VoicemailRetrievalDefaultSSL = dataRow.VoicemailRetrievalDefaultSSL;
			m_LastCallId_Is_Null = dataRow.IsLastCallIdNull();
			if(!dataRow.IsLastCallIdNull())
			{
				m_LastCallId = dataRow.LastCallId;
			}
			m_LastCDRFileId_Is_Null = dataRow.IsLastCDRFileIdNull();
			if(!dataRow.IsLastCDRFileIdNull())
			{
				m_LastCDRFileId = dataRow.LastCDRFileId;
			}
			m_HoldmusicVolume_Is_Null = dataRow.IsHoldmusicVolumeNull();
			if(!dataRow.IsHoldmusicVolumeNull())
			{
				m_HoldmusicVolume = dataRow.HoldmusicVolume;
			}
			m_SIPAuthMode = dataRow.SIPAuthMode;
			m_LoginDeviceType = dataRow.LoginDeviceType;
			m_NonDeliverableNumber_Is_Null = dataRow.IsNonDeliverableNumberNull();
			if(!dataRow.IsNonDeliverableNumberNull())
			{
				m_NonDeliverableNumber = dataRow.NonDeliverableNumber;
			}
			m_CDRDBConn_Is_Null = dataRow.IsCDRDBConnNull();
			if(!dataRow.IsCDRDBConnNull())
			{
				m_CDRDBConn = dataRow.CDRDBConn;
			}
			m_HiddenCDRNumberDigits = dataRow.HiddenCDRNumberDigits;
			// EntryID is read here, but CreateDataRow and ExecuteChanges never write it back to a
			// row.
			m_EntryID = dataRow.EntryID;
			m_SmtpWithTls = dataRow.SmtpWithTls;
			m_SmtpPort = dataRow.SmtpPort;
			m_RecDirections_Is_Null = dataRow.IsRecDirectionsNull();
			if(!dataRow.IsRecDirectionsNull())
			{
				m_RecDirections = dataRow.RecDirections;
			}
			m_RecAutoNumbers_Is_Null = dataRow.IsRecAutoNumbersNull();
			if(!dataRow.IsRecAutoNumbersNull())
			{
				m_RecAutoNumbers = dataRow.RecAutoNumbers;
			}
			m_RecAll_Is_Null = dataRow.IsRecAllNull();
			if(!dataRow.IsRecAllNull())
			{
				m_RecAll = dataRow.RecAll;
			}
			m_RecDTMFOff_Is_Null = dataRow.IsRecDTMFOffNull();
			if(!dataRow.IsRecDTMFOffNull())
			{
				m_RecDTMFOff = dataRow.RecDTMFOff;
			}
			m_RecDTMFOn_Is_Null = dataRow.IsRecDTMFOnNull();
			if(!dataRow.IsRecDTMFOnNull())
			{
				m_RecDTMFOn = dataRow.RecDTMFOn;
			}
			m_RecCodec_Is_Null = dataRow.IsRecCodecNull();
			if(!dataRow.IsRecCodecNull())
			{
				m_RecCodec = dataRow.RecCodec;
			}
			m_RecFolder_Is_Null = dataRow.IsRecFolderNull();
			if(!dataRow.IsRecFolderNull())
			{
				m_RecFolder = dataRow.RecFolder;
			}
			m_RecEnabled_Is_Null = dataRow.IsRecEnabledNull();
			if(!dataRow.IsRecEnabledNull())
			{
				m_RecEnabled = dataRow.RecEnabled;
			}
			m_DefaultSIPRealm_Is_Null = dataRow.IsDefaultSIPRealmNull();
			if(!dataRow.IsDefaultSIPRealmNull())
			{
				m_DefaultSIPRealm = dataRow.DefaultSIPRealm;
			}
			m_VoiceMailRecCodec_Is_Null = dataRow.IsVoiceMailRecCodecNull();
			if(!dataRow.IsVoiceMailRecCodecNull())
			{
				m_VoiceMailRecCodec = dataRow.VoiceMailRecCodec;
			}
			m_DefaultConversationRecordingPath_Is_Null = dataRow.IsDefaultConversationRecordingPathNull();
			if(!dataRow.IsDefaultConversationRecordingPathNull())
			{
				m_DefaultConversationRecordingPath = dataRow.DefaultConversationRecordingPath;
			}
			m_StunServer_Is_Null = dataRow.IsStunServerNull();
			if(!dataRow.IsStunServerNull())
			{
				m_StunServer = dataRow.StunServer;
			}
			m_StunServerPort_Is_Null = dataRow.IsStunServerPortNull();
			if(!dataRow.IsStunServerPortNull())
			{
				m_StunServerPort = dataRow.StunServerPort;
			}
			// The block of codec, password-policy and rotation columns below is copied without
			// null checks, and each is written back directly by CreateDataRow.
			m_MediaEncryptionType = dataRow.MediaEncryptionType;
			m_TransparentCodecModeDisabled = dataRow.TransparentCodecModeDisabled;
			m_Default_CodecG711 = dataRow.Default_CodecG711;
			m_Default_CodecG711_A_law = dataRow.Default_CodecG711_A_law;
			m_Default_CodecG722 = dataRow.Default_CodecG722;
			m_Default_CodecG729 = dataRow.Default_CodecG729;
			m_Default_CodecT38 = dataRow.Default_CodecT38;
			m_Default_CodecTransparentMode = dataRow.Default_CodecTransparentMode;
			m_DefaultPasswordPolicyEnabled = dataRow.DefaultPasswordPolicyEnabled;
			m_DefaultInitialPasswordExpiration = dataRow.DefaultInitialPasswordExpiration;
			m_MaxFailedLoginAttempts = dataRow.MaxFailedLoginAttempts;
			m_CDRFileRotation = dataRow.CDRFileRotation;
			// For example, a row with no last-write time gives a flag of true and leaves
			// m_CDRFileRotationLastWrite at DateTime.MinValue on a new entry.
			m_CDRFileRotationLastWrite_Is_Null = dataRow.IsCDRFileRotationLastWriteNull();
			if(!dataRow.IsCDRFileRotationLastWriteNull())
			{
				m_CDRFileRotationLastWrite = dataRow.CDRFileRotationLastWrite;
			}
			m_CDRFileRotationPostfix_Is_Null = dataRow.IsCDRFileRotationPostfixNull();
			if(!dataRow.IsCDRFileRotationPostfixNull())
			{
				m_CDRFileRotationPostfix = dataRow.CDRFileRotationPostfix;
			}
			// The last three columns are read directly, the same as NumberRangeStart.
			m_TenantDomain = dataRow.TenantDomain;
			m_CDRRetentionDays = dataRow.CDRRetentionDays;
			m_MessagingSystem = dataRow.MessagingSystem;
		}

		/// <summary>
		/// Builds a new row from the fields, using the schema of dataTable. The row is returned
		/// without being added to the table, so its RowState is Detached until a caller such as
		/// AddToDataSet adds it. For each nullable pair, the flag chooses between SetXNull and
		/// assigning the value.
		/// </summary>
		public virtual DataSetGlobalConfig.GlobalConfigRow CreateDataRow(DataSetGlobalConfig.GlobalConfigDataTable dataTable)
		{
			// NewGlobalConfigRow fills columns with the table's default values. Every column
			// assigned below overwrites its default.
			DataSetGlobalConfig.GlobalConfigRow row = dataTable.NewGlobalConfigRow();			
			row.NumberRangeStart = m_NumberRangeStart;
			row.NumberRangeEnd = m_NumberRangeEnd;
			// For example, m_DefaultVoiceMailFile_Is_Null true gives DBNull in the row, even if
			// m_DefaultVoiceMailFile holds a string.
			if(m_DefaultVoiceMailFile_Is_Null)
			{
				row.SetDefaultVoiceMailFileNull();
			}
			else
			{
				row.DefaultVoiceMailFile = m_DefaultVoiceMailFile;
			}
			if(m_DefaultRedialListLen_Is_Null)
			{
				row.SetDefaultRedialListLenNull();
			}
			else
			{
				row.DefaultRedialListLen = m_DefaultRedialListLen;
			}
			if(m_DefaultPhoneCallListLen_Is_Null)
			{
				row.SetDefaultPhoneCallListLenNull();
			}
			else
			{
				row.DefaultPhoneCallListLen = m_DefaultPhoneCallListLen;
			}
			if(m_LCROwnProviderRateId_Is_Null)
			{
				row.SetLCROwnProviderRateIdNull();
			}
			else
			{
				row.LCROwnProviderRateId = m_LCROwnProviderRateId;
			}
			row.LCREnabled = m_LCREnabled;
			if(m_MailServer_Is_Null)
			{
				row.SetMailServerNull();
			}
			else
			{
				row.MailServer = m_MailServer;
			}
			if(m_SMTPUser_Is_Null)
			{
				row.SetSMTPUserNull();
			}
			else
			{
				row.SMTPUser = m_SMTPUser;
			}
			if(m_SMTPPassword_Is_Null)
			{
				row.SetSMTPPasswordNull();
			}
			else
			{
				row.SMTPPassword = m_SMTPPassword;
			}
			row.UseSMTPAuthentication = m_UseSMTPAuthentication;
			if(m_VoiceMailSenderAddress_Is_Null)
			{
				row.SetVoiceMailSenderAddressNull();
			}
			else
			{
				row.VoiceMailSenderAddress = m_VoiceMailSenderAddress;
			}
			if(m_HoldMusicFile_Is_Null)
			{
				row.SetHoldMusicFileNull();
			}
			else
			{
				row.HoldMusicFile = m_HoldMusicFile;
			}
			row.LogCDRMode = m_LogCDRMode;
			if(m_CDRFileFolder_Is_Null)
			{
				row.SetCDRFileFolderNull();
			}
			else
			{
				row.CDRFileFolder = m_CDRFileFolder;
			}
			if(m_MaxCDRFileSize_Is_Null)
			{
				row.SetMaxCDRFileSizeNull();
			}
			else
			{
				row.MaxCDRFileSize = m_MaxCDRFileSize;
			}
			if(m_DefaultSkinFileName_Is_Null)
			{
				row.SetDefaultSkinFileNameNull();
			}
			else
			{
				row.DefaultSkinFileName = m_DefaultSkinFileName;
			}
			if(m_FTPServerName_Is_Null)
			{
				row.SetFTPServerNameNull();
			}
			else
			{
				row.FTPServerName = m_FTPServerName;
			}
			if(m_FTPUserName_Is_Null)
			{
				row.SetFTPUserNameNull();
			}
			else
			{
				row.FTPUserName = m_FTPUserName;
			}
			if(m_FTPPassword_Is_Null)
			{
				row.SetFTPPasswordNull();
			}
			else
			{
				row.FTPPassword = m_FTPPassword;
			}
			if(m_FTPFirmwarePath_Is_Null)
			{
				row.SetFTPFirmwarePathNull();
			}
			else
			{
				row.FTPFirmwarePath = m_FTPFirmwarePath;
			}
			row.FirmwareUpdateEnabled = m_FirmwareUpdateEnabled;
			if(m_ChargingUnitValue_Is_Null)
			{
				row.SetChargingUnitValueNull();
			}
			else
			{
				row.ChargingUnitValue = m_ChargingUnitValue;
			}
			if(m_ChargingUnitCurrency_Is_Null)
			{
				row.SetChargingUnitCurrencyNull();
			}
			else
			{
				row.ChargingUnitCurrency = m_ChargingUnitCurrency;
			}
			row.VoicemailRetrievalDefaultSSL = m_VoicemailRetrievalDefaultSSL;
			if(m_LastCallId_Is_Null)
			{
				row.SetLastCallIdNull();
			}
			else
			{
				row.LastCallId = m_LastCallId;
			}
			if(m_LastCDRFileId_Is_Null)
			{
				row.SetLastCDRFileIdNull();
			}
			else
			{
				row.LastCDRFileId = m_LastCDRFileId;
			}
			if(m_HoldmusicVolume_Is_Null)
			{
				row.SetHoldmusicVolumeNull();
			}
			else
			{
				row.HoldmusicVolume = m_HoldmusicVolume;
			}
			row.SIPAuthMode = m_SIPAuthMode;
			row.LoginDeviceType = m_LoginDeviceType;
			if(m_NonDeliverableNumber_Is_Null)
			{
				row.SetNonDeliverableNumberNull();
			}
			else
			{
				row.NonDeliverableNumber = m_NonDeliverableNumber;
			}
			if(m_CDRDBConn_Is_Null)
			{
				row.SetCDRDBConnNull();
			}
			else
			{
				row.CDRDBConn = m_CDRDBConn;
			}
			row.HiddenCDRNumberDigits = m_HiddenCDRNumberDigits;
			row.SmtpWithTls = m_SmtpWithTls;
			// SmtpPort is written without a null branch, even though the entry has a flag field
			// for it.
			row.SmtpPort = m_SmtpPort;
			if(m_RecDirections_Is_Null)
			{
				row.SetRecDirectionsNull();
			}
			else
			{
				row.RecDirections = m_RecDirections;
			}
			if(m_RecAutoNumbers_Is_Null)
			{
				row.SetRecAutoNumbersNull();
			}
			else
			{
				row.RecAutoNumbers = m_RecAutoNumbers;
			}
			if(m_RecAll_Is_Null)
			{
				row.SetRecAllNull();
			}
			else
			{
				row.RecAll = m_RecAll;
			}
			if(m_RecDTMFOff_Is_Null)
			{
				row.SetRecDTMFOffNull();
			}
			else
			{
				row.RecDTMFOff = m_RecDTMFOff;
			}
			if(m_RecDTMFOn_Is_Null)
			{
				row.SetRecDTMFOnNull();
			}
			else
			{
				row.RecDTMFOn = m_RecDTMFOn;
			}
			if(m_RecCodec_Is_Null)
			{
				row.SetRecCodecNull();
			}
			else
			{
				row.RecCodec = m_RecCodec;
			}
			if(m_RecFolder_Is_Null)
			{
				row.SetRecFolderNull();
			}
			else
			{
				row.RecFolder = m_RecFolder;
			}
			if(m_RecEnabled_Is_Null)
			{
				row.SetRecEnabledNull();
			}
			else
			{
				row.RecEnabled = m_RecEnabled;
			}
			if(m_DefaultSIPRealm_Is_Null)
			{
				row.SetDefaultSIPRealmNull();
			}
			else
			{
				row.DefaultSIPRealm = m_DefaultSIPRealm;
			}
			if(m_VoiceMailRecCodec_Is_Null)
			{
				row.SetVoiceMailRecCodecNull();
			}
			else
			{
				row.VoiceMailRecCodec = m_VoiceMailRecCodec;
			}
			if(m_DefaultConversationRecordingPath_Is_Null)
			{
				row.SetDefaultConversationRecordingPathNull();
			}
			else
			{
				row.DefaultConversationRecordingPath = m_DefaultConversationRecordingPath;
			}
			if(m_StunServer_Is_Null)
			{
				row.SetStunServerNull();
			}
			else
			{
				row.StunServer = m_StunServer;
			}
			if(m_StunServerPort_Is_Null)
			{
				row.SetStunServerPortNull();
			}
			else
			{
				row.StunServerPort = m_StunServerPort;
			}
			// Plain assignments for columns that this entry carries without a null flag check.
			row.MediaEncryptionType = m_MediaEncryptionType;
			row.TransparentCodecModeDisabled = m_TransparentCodecModeDisabled;
			row.Default_CodecG711 = m_Default_CodecG711;
			row.Default_CodecG711_A_law = m_Default_CodecG711_A_law;
			row.Default_CodecG722 = m_Default_CodecG722;
			row.Default_CodecG729 = m_Default_CodecG729;
			row.Default_CodecT38 = m_Default_CodecT38;
			row.Default_CodecTransparentMode = m_Default_CodecTransparentMode;
			row.DefaultPasswordPolicyEnabled = m_DefaultPasswordPolicyEnabled;
			row.DefaultInitialPasswordExpiration = m_DefaultInitialPasswordExpiration;
			row.MaxFailedLoginAttempts = m_MaxFailedLoginAttempts;
			row.CDRFileRotation = m_CDRFileRotation;
			if(m_CDRFileRotationLastWrite_Is_Null)
			{
				row.SetCDRFileRotationLastWriteNull();
			}
			else
			{
				row.CDRFileRotationLastWrite = m_CDRFileRotationLastWrite;
			}
			if(m_CDRFileRotationPostfix_Is_Null)
			{
				row.SetCDRFileRotationPostfixNull();
			}
			else
			{
				row.CDRFileRotationPostfix = m_CDRFileRotationPostfix;
			}
			// A null TenantDomain is assigned as is; what the typed setter does with it depends on
			// the column definition.
			row.TenantDomain = m_TenantDomain;
			row.CDRRetentionDays = m_CDRRetentionDays;
			row.MessagingSystem = m_MessagingSystem;
			return row;			
		}

		/// <summary>
		/// Applies the changes with SetNull true, so an entry flag set to null clears the matching
		/// column in the row.
		/// </summary>
		internal virtual void ExecuteChanges(ref DataSetGlobalConfig.GlobalConfigRow dataRow)
		{
			ExecuteChanges (ref dataRow, true);
		}

		/// <summary>
		/// Makes dataRow match the entry, assigning a column only when its value differs. Columns
		/// that already match are not written. With SetNull false, a null flag on the entry leaves
		/// the row's value in place. This supports partial updates, where the entry only states the
		/// columns it sets.
		/// </summary>
		internal virtual void ExecuteChanges(ref DataSetGlobalConfig.GlobalConfigRow dataRow, bool SetNull)
		{
			DataSetGlobalConfig dataSet = (DataSetGlobalConfig)dataRow.Table.DataSet;
			// Any exception from a comparison or a setter inside this block is caught below, so a
			// failed update does not leave the row half changed.
			try 
			{
				// Equals is called on the entry's field, so a null m_NumberRangeStart throws
				// NullReferenceException here, which the catch handles.
				if(!m_NumberRangeStart.Equals(dataRow.NumberRangeStart))
				{
					dataRow.NumberRangeStart = m_NumberRangeStart;
				}
				if(!m_NumberRangeEnd.Equals(dataRow.NumberRangeEnd))
				{
					dataRow.NumberRangeEnd = m_NumberRangeEnd;
				}
				// There are four cases for a nullable pair. Entry value "a" with a null row
				// column: assign "a". Entry "a" with row "a": nothing changes. Entry null with row
				// "b": the column is cleared only when SetNull is true. Entry null with a null row
				// column: nothing changes.
				if(!m_DefaultVoiceMailFile_Is_Null)
				{
					// The row's IsNull check comes first, so the typed getter is never read on a
					// DBNull column. Reading it would throw StrongTypingException.
					if ( dataRow.IsDefaultVoiceMailFileNull() || !m_DefaultVoiceMailFile.Equals(dataRow.DefaultVoiceMailFile))
					{
						dataRow.DefaultVoiceMailFile = m_DefaultVoiceMailFile;
					}
				}
				else if(!dataRow.IsDefaultVoiceMailFileNull())
				{
					// A false SetNull means an entry-side null does not overwrite a stored value.
					if(SetNull)
					{
						dataRow.SetDefaultVoiceMailFileNull();
					}
				}
				if(!m_DefaultRedialListLen_Is_Null)
				{
					if ( dataRow.IsDefaultRedialListLenNull() || !m_DefaultRedialListLen.Equals(dataRow.DefaultRedialListLen))
					{
						dataRow.DefaultRedialListLen = m_DefaultRedialListLen;
					}
				}
				else if(!dataRow.IsDefaultRedialListLenNull())
				{
					if(SetNull)
					{
						dataRow.SetDefaultRedialListLenNull();
					}
				}
				if(!m_DefaultPhoneCallListLen_Is_Null)
				{
					if ( dataRow.IsDefaultPhoneCallListLenNull() || !m_DefaultPhoneCallListLen.Equals(dataRow.DefaultPhoneCallListLen))
					{
						dataRow.DefaultPhoneCallListLen = m_DefaultPhoneCallListLen;
					}
				}
				else if(!dataRow.IsDefaultPhoneCallListLenNull())
				{
					if(SetNull)
					{
						dataRow.SetDefaultPhoneCallListLenNull();
					}
				}
				if(!m_LCROwnProviderRateId_Is_Null)
				{
					if ( dataRow.IsLCROwnProviderRateIdNull() || !m_LCROwnProviderRateId.Equals(dataRow.LCROwnProviderRateId))
					{
						dataRow.LCROwnProviderRateId = m_LCROwnProviderRateId;
					}
				}
				else if(!dataRow.IsLCROwnProviderRateIdNull())
				{
					if(SetNull)
					{
						dataRow.SetLCROwnProviderRateIdNull();
					}
				}
				// Non-nullable columns are compared and assigned directly, with no flag involved.
				if(!m_LCREnabled.Equals(dataRow.LCREnabled))
				{
					dataRow.LCREnabled = m_LCREnabled;
				}
				if(!m_MailServer_Is_Null)
				{
					if ( dataRow.IsMailServerNull() || !m_MailServer.Equals(dataRow.MailServer))
					{
						dataRow.MailServer = m_MailServer;
					}
				}
				else if(!dataRow.IsMailServerNull())
				{
					if(SetNull)
					{
						dataRow.SetMailServerNull();
					}
				}
				if(!m_SMTPUser_Is_Null)
				{
					if ( dataRow.IsSMTPUserNull() || !m_SMTPUser.Equals(dataRow.SMTPUser))
					{
						dataRow.SMTPUser = m_SMTPUser;
					}
				}
				else if(!dataRow.IsSMTPUserNull())
				{
					if(SetNull)
					{
						dataRow.SetSMTPUserNull();
					}
				}
				if(!m_SMTPPassword_Is_Null)
				{
					// Equals on a byte array compares references, not contents.
					if ( dataRow.IsSMTPPasswordNull() || !m_SMTPPassword.Equals(dataRow.SMTPPassword))
					{
						dataRow.SMTPPassword = m_SMTPPassword;
					}
				}
				else if(!dataRow.IsSMTPPasswordNull())
				{
					if(SetNull)
					{
						dataRow.SetSMTPPasswordNull();
					}
				}
				if(!m_UseSMTPAuthentication.Equals(dataRow.UseSMTPAuthentication))
				{
					dataRow.UseSMTPAuthentication = m_UseSMTPAuthentication;
				}
				if(!m_VoiceMailSenderAddress_Is_Null)
				{
					if ( dataRow.IsVoiceMailSenderAddressNull() || !m_VoiceMailSenderAddress.Equals(dataRow.VoiceMailSenderAddress))
					{
						dataRow.VoiceMailSenderAddress = m_VoiceMailSenderAddress;
					}
				}
				else if(!dataRow.IsVoiceMailSenderAddressNull())
				{
					if(SetNull)
					{
						dataRow.SetVoiceMailSenderAddressNull();
					}
				}
				if(!m_HoldMusicFile_Is_Null)
				{
					if ( dataRow.IsHoldMusicFileNull() || !m_HoldMusicFile.Equals(dataRow.HoldMusicFile))
					{
						dataRow.HoldMusicFile = m_HoldMusicFile;
					}
				}
				else if(!dataRow.IsHoldMusicFileNull())
				{
					if(SetNull)
					{
						dataRow.SetHoldMusicFileNull();
					}
				}
				if(!m_LogCDRMode.Equals(dataRow.LogCDRMode))
				{
					dataRow.LogCDRMode = m_LogCDRMode;
				}
				if(!m_CDRFileFolder_Is_Null)
				{
					if ( dataRow.IsCDRFileFolderNull() || !m_CDRFileFolder.Equals(dataRow.CDRFileFolder))
					{
						dataRow.CDRFileFolder = m_CDRFileFolder;
					}
				}
				else if(!dataRow.IsCDRFileFolderNull())
				{
					if(SetNull)
					{
						dataRow.SetCDRFileFolderNull();
					}
				}
				if(!m_MaxCDRFileSize_Is_Null)
				{
					if ( dataRow.IsMaxCDRFileSizeNull() || !m_MaxCDRFileSize.Equals(dataRow.MaxCDRFileSize))
					{
						dataRow.MaxCDRFileSize = m_MaxCDRFileSize;
					}
				}
				else if(!dataRow.IsMaxCDRFileSizeNull())
				{
					if(SetNull)
					{
						dataRow.SetMaxCDRFileSizeNull();
					}
				}
				if(!m_DefaultSkinFileName_Is_Null)
				{
					if ( dataRow.IsDefaultSkinFileNameNull() || !m_DefaultSkinFileName.Equals(dataRow.DefaultSkinFileName))
					{
						dataRow.DefaultSkinFileName = m_DefaultSkinFileName;
					}
				}
				else if(!dataRow.IsDefaultSkinFileNameNull())
				{
					if(SetNull)
					{
						dataRow.SetDefaultSkinFileNameNull();
					}
				}
				if(!m_FTPServerName_Is_Null)
				{
					if ( dataRow.IsFTPServerNameNull() || !m_FTPServerName.Equals(dataRow.FTPServerName))
					{
						dataRow.FTPServerName = m_FTPServerName;
					}
				}
				else if(!dataRow.IsFTPServerNameNull())
				{
					if(SetNull)
					{
						dataRow.SetFTPServerNameNull();
					}
				}
				if(!m_FTPUserName_Is_Null)
				{
					if ( dataRow.IsFTPUserNameNull() || !m_FTPUserName.Equals(dataRow.FTPUserName))
					{
						dataRow.FTPUserName = m_FTPUserName;
					}
				}
				else if(!dataRow.IsFTPUserNameNull())
				{
					if(SetNull)
					{
						dataRow.SetFTPUserNameNull();
					}
				}
				if(!m_FTPPassword_Is_Null)
				{
					if ( dataRow.IsFTPPasswordNull() || !m_FTPPassword.Equals(dataRow.FTPPassword))
					{
						dataRow.FTPPassword = m_FTPPassword;
					}
				}
				else if(!dataRow.IsFTPPasswordNull())
				{
					if(SetNull)
					{
						dataRow.SetFTPPasswordNull();
					}
				}
				if(!m_FTPFirmwarePath_Is_Null)
				{
					if ( dataRow.IsFTPFirmwarePathNull() || !m_FTPFirmwarePath.Equals(dataRow.FTPFirmwarePath))
					{
						dataRow.FTPFirmwarePath = m_FTPFirmwarePath;
					}
				}
				else if(!dataRow.IsFTPFirmwarePathNull())
				{
					if(SetNull)
					{
						dataRow.SetFTPFirmwarePathNull();
					}
				}
				if(!m_FirmwareUpdateEnabled.Equals(dataRow.FirmwareUpdateEnabled))
				{
					dataRow.FirmwareUpdateEnabled = m_FirmwareUpdateEnabled;
				}
				if(!m_ChargingUnitValue_Is_Null)
				{
					if ( dataRow.IsChargingUnitValueNull() || !m_ChargingUnitValue.Equals(dataRow.ChargingUnitValue))
					{
						dataRow.ChargingUnitValue = m_ChargingUnitValue;
					}
				}
				else if(!dataRow.IsChargingUnitValueNull())
				{
					if(SetNull)
					{
						dataRow.SetChargingUnitValueNull();
					}
				}
				if(!m_ChargingUnitCurrency_Is_Null)
				{
					if ( dataRow.IsChargingUnitCurrencyNull() || !m_ChargingUnitCurrency.Equals(dataRow.ChargingUnitCurrency))
					{
						dataRow.ChargingUnitCurrency = m_ChargingUnitCurrency;
					}
				}
				else if(!dataRow.IsChargingUnitCurrencyNull())
				{
					if(SetNull)
					{
						dataRow.SetChargingUnitCurrencyNull();
					}
				}
				if(!m_VoicemailRetrievalDefaultSSL.Equals(dataRow.VoicemailRetrievalDefaultSSL))
				{
					dataRow.VoicemailRetrievalDefaultSSL = m_VoicemailRetrievalDefaultSSL;
				}
				if(!m_LastCallId_Is_Null)
				{
					if ( dataRow.IsLastCallIdNull() || !m_LastCallId.Equals(dataRow.LastCallId))
					{
						dataRow.LastCallId = m_LastCallId;
					}
				}
				else if(!dataRow.IsLastCallIdNull())
				{
					if(SetNull)
					{
						dataRow.SetLastCallIdNull();
					}
				}
				if(!m_LastCDRFileId_Is_Null)
				{
					if ( dataRow.IsLastCDRFileIdNull() || !m_LastCDRFileId.Equals(dataRow.LastCDRFileId))
					{
						dataRow.LastCDRFileId = m_LastCDRFileId;
					}
				}
				else if(!dataRow.IsLastCDRFileIdNull())
				{
					if(SetNull)
					{
						dataRow.SetLastCDRFileIdNull();
					}
				}
				if(!m_HoldmusicVolume_Is_Null)
				{
					if ( dataRow.IsHoldmusicVolumeNull() || !m_HoldmusicVolume.Equals(dataRow.HoldmusicVolume))
					{
						dataRow.HoldmusicVolume = m_HoldmusicVolume;
					}
				}
				else if(!dataRow.IsHoldmusicVolumeNull())
				{
					if(SetNull)
					{
						dataRow.SetHoldmusicVolumeNull();
					}
				}
				if(!m_SIPAuthMode.Equals(dataRow.SIPAuthMode))
				{
					dataRow.SIPAuthMode = m_SIPAuthMode;
				}
				if(!m_LoginDeviceType.Equals(dataRow.LoginDeviceType))
				{
					dataRow.LoginDeviceType = m_LoginDeviceType;
				}
				if(!m_NonDeliverableNumber_Is_Null)
				{
					if ( dataRow.IsNonDeliverableNumberNull() || !m_NonDeliverableNumber.Equals(dataRow.NonDeliverableNumber))
					{
						dataRow.NonDeliverableNumber = m_NonDeliverableNumber;
					}
				}
				else if(!dataRow.IsNonDeliverableNumberNull())
				{
					if(SetNull)
					{
						dataRow.SetNonDeliverableNumberNull();
					}
				}
				if(!m_CDRDBConn_Is_Null)
				{
					if ( dataRow.IsCDRDBConnNull() || !m_CDRDBConn.Equals(dataRow.CDRDBConn))
					{
						dataRow.CDRDBConn = m_CDRDBConn;
					}
				}
				else if(!dataRow.IsCDRDBConnNull())
				{
					if(SetNull)
					{
						dataRow.SetCDRDBConnNull();
					}
				}
				if(!m_HiddenCDRNumberDigits.Equals(dataRow.HiddenCDRNumberDigits))
				{
					dataRow.HiddenCDRNumberDigits = m_HiddenCDRNumberDigits;
				}
				if(!m_SmtpWithTls.Equals(dataRow.SmtpWithTls))
				{
					dataRow.SmtpWithTls = m_SmtpWithTls;
				}
				if(!m_SmtpPort.Equals(dataRow.SmtpPort))
				{
					dataRow.SmtpPort = m_SmtpPort;
				}
				if(!m_RecDirections_Is_Null)
				{
					if ( dataRow.IsRecDirectionsNull() || !m_RecDirections.Equals(dataRow.RecDirections))
					{
						dataRow.RecDirections = m_RecDirections;
					}
				}
				else if(!dataRow.IsRecDirectionsNull())
				{
					if(SetNull)
					{
						dataRow.SetRecDirectionsNull();
					}
				}
				if(!m_RecAutoNumbers_Is_Null)
				{
					if ( dataRow.IsRecAutoNumbersNull() || !m_RecAutoNumbers.Equals(dataRow.RecAutoNumbers))
					{
						dataRow.RecAutoNumbers = m_RecAutoNumbers;
					}
				}
				else if(!dataRow.IsRecAutoNumbersNull())
				{
					if(SetNull)
					{
						dataRow.SetRecAutoNumbersNull();
					}
				}
				if(!m_RecAll_Is_Null)
				{
					if ( dataRow.IsRecAllNull() || !m_RecAll.Equals(dataRow.RecAll))
					{
						dataRow.RecAll = m_RecAll;
					}
				}
				else if(!dataRow.IsRecAllNull())
				{
					if(SetNull)
					{
						dataRow.SetRecAllNull();
					}
				}
				if(!m_RecDTMFOff_Is_Null)
				{
					if ( dataRow.IsRecDTMFOffNull() || !m_RecDTMFOff.Equals(dataRow.RecDTMFOff))
					{
						dataRow.RecDTMFOff = m_RecDTMFOff;
					}
				}
				else if(!dataRow.IsRecDTMFOffNull())
				{
					if(SetNull)
					{
						dataRow.SetRecDTMFOffNull();
					}
				}
				if(!m_RecDTMFOn_Is_Null)
				{
					if ( dataRow.IsRecDTMFOnNull() || !m_RecDTMFOn.Equals(dataRow.RecDTMFOn))
					{
						dataRow.RecDTMFOn = m_RecDTMFOn;
					}
				}
				else if(!dataRow.IsRecDTMFOnNull())
				{
					if(SetNull)
					{
						dataRow.SetRecDTMFOnNull();
					}
				}
				if(!m_RecCodec_Is_Null)
				{
					if ( dataRow.IsRecCodecNull() || !m_RecCodec.Equals(dataRow.RecCodec))
					{
						dataRow.RecCodec = m_RecCodec;
					}
				}
				else if(!dataRow.IsRecCodecNull())
				{
					if(SetNull)
					{
						dataRow.SetRecCodecNull();
					}
				}
				if(!m_RecFolder_Is_Null)
				{
					if ( dataRow.IsRecFolderNull() || !m_RecFolder.Equals(dataRow.RecFolder))
					{
						dataRow.RecFolder = m_RecFolder;
					}
				}
				else if(!dataRow.IsRecFolderNull())
				{
					if(SetNull)
					{
						dataRow.SetRecFolderNull();
					}
				}
				if(!m_RecEnabled_Is_Null)
				{
					if ( dataRow.IsRecEnabledNull() || !m_RecEnabled.Equals(dataRow.RecEnabled))
					{
						dataRow.RecEnabled = m_RecEnabled;
					}
				}
				else if(!dataRow.IsRecEnabledNull())
				{
					if(SetNull)
					{
						dataRow.SetRecEnabledNull();
					}
				}
				if(!m_DefaultSIPRealm_Is_Null)
				{
					if ( dataRow.IsDefaultSIPRealmNull() || !m_DefaultSIPRealm.Equals(dataRow.DefaultSIPRealm))
					{
						dataRow.DefaultSIPRealm = m_DefaultSIPRealm;
					}
				}
				else if(!dataRow.IsDefaultSIPRealmNull())
				{
					if(SetNull)
					{
						dataRow.SetDefaultSIPRealmNull();
					}
				}
				if(!m_VoiceMailRecCodec_Is_Null)
				{
					if ( dataRow.IsVoiceMailRecCodecNull() || !m_VoiceMailRecCodec.Equals(dataRow.VoiceMailRecCodec))
					{
						dataRow.VoiceMailRecCodec = m_VoiceMailRecCodec;
					}
				}
				else if(!dataRow.IsVoiceMailRecCodecNull())
				{
					if(SetNull)
					{
						dataRow.SetVoiceMailRecCodecNull();
					}
				}
				if(!m_DefaultConversationRecordingPath_Is_Null)
				{
					if ( dataRow.IsDefaultConversationRecordingPathNull() || !m_DefaultConversationRecordingPath.Equals(dataRow.DefaultConversationRecordingPath))
					{
						dataRow.DefaultConversationRecordingPath = m_DefaultConversationRecordingPath;
					}
				}
				else if(!dataRow.IsDefaultConversationRecordingPathNull())
				{
					if(SetNull)
					{
						dataRow.SetDefaultConversationRecordingPathNull();
					}
				}
				if(!m_StunServer_Is_Null)
				{
					if ( dataRow.IsStunServerNull() || !m_StunServer.Equals(dataRow.StunServer))
					{
						dataRow.StunServer = m_StunServer;
					}
				}
				else if(!dataRow.IsStunServerNull())
				{
					if(SetNull)
					{
						dataRow.SetStunServerNull();
					}
				}
				if(!m_StunServerPort_Is_Null)
				{
					if ( dataRow.IsStunServerPortNull() || !m_StunServerPort.Equals(dataRow.StunServerPort))
					{
						dataRow.StunServerPort = m_StunServerPort;
					}
				}
				else if(!dataRow.IsStunServerPortNull())
				{
					if(SetNull)
					{
						dataRow.SetStunServerPortNull();
					}
				}
				if(!m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType))
				{
					dataRow.MediaEncryptionType = m_MediaEncryptionType;
				}
				if(!m_TransparentCodecModeDisabled.Equals(dataRow.TransparentCodecModeDisabled))
				{
					dataRow.TransparentCodecModeDisabled = m_TransparentCodecModeDisabled;
				}
				if(!m_Default_CodecG711.Equals(dataRow.Default_CodecG711))
				{
					dataRow.Default_CodecG711 = m_Default_CodecG711;
				}
				if(!m_Default_CodecG711_A_law.Equals(dataRow.Default_CodecG711_A_law))
				{
					dataRow.Default_CodecG711_A_law = m_Default_CodecG711_A_law;
				}
				if(!m_Default_CodecG722.Equals(dataRow.Default_CodecG722))
				{
					dataRow.Default_CodecG722 = m_Default_CodecG722;
				}
				if(!m_Default_CodecG729.Equals(dataRow.Default_CodecG729))
				{
					dataRow.Default_CodecG729 = m_Default_CodecG729;
				}
				if(!m_Default_CodecT38.Equals(dataRow.Default_CodecT38))
				{
					dataRow.Default_CodecT38 = m_Default_CodecT38;
				}
				if(!m_Default_CodecTransparentMode.Equals(dataRow.Default_CodecTransparentMode))
				{
					dataRow.Default_CodecTransparentMode = m_Default_CodecTransparentMode;
				}
				if(!m_DefaultPasswordPolicyEnabled.Equals(dataRow.DefaultPasswordPolicyEnabled))
				{
					dataRow.DefaultPasswordPolicyEnabled = m_DefaultPasswordPolicyEnabled;
				}
				if(!m_DefaultInitialPasswordExpiration.Equals(dataRow.DefaultInitialPasswordExpiration))
				{
					dataRow.DefaultInitialPasswordExpiration = m_DefaultInitialPasswordExpiration;
				}
				if(!m_MaxFailedLoginAttempts.Equals(dataRow.MaxFailedLoginAttempts))
				{
					dataRow.MaxFailedLoginAttempts = m_MaxFailedLoginAttempts;
				}
				if(!m_CDRFileRotation.Equals(dataRow.CDRFileRotation))
				{
					dataRow.CDRFileRotation = m_CDRFileRotation;
				}
				if(!m_CDRFileRotationLastWrite_Is_Null)
				{
					if ( dataRow.IsCDRFileRotationLastWriteNull() || !m_CDRFileRotationLastWrite.Equals(dataRow.CDRFileRotationLastWrite))
					{
						dataRow.CDRFileRotationLastWrite = m_CDRFileRotationLastWrite;
					}
				}
				else if(!dataRow.IsCDRFileRotationLastWriteNull())
				{
					if(SetNull)
					{
						dataRow.SetCDRFileRotationLastWriteNull();
					}
				}
				if(!m_CDRFileRotationPostfix_Is_Null)
				{
					if ( dataRow.IsCDRFileRotationPostfixNull() || !m_CDRFileRotationPostfix.Equals(dataRow.CDRFileRotationPostfix))
					{
						dataRow.CDRFileRotationPostfix = m_CDRFileRotationPostfix;
					}
				}
				else if(!dataRow.IsCDRFileRotationPostfixNull())
				{
					if(SetNull)
					{
						dataRow.SetCDRFileRotationPostfixNull();
					}
				}
				// A null m_TenantDomain throws here and leads to the rollback below.
				if(!m_TenantDomain.Equals(dataRow.TenantDomain))
				{
					dataRow.TenantDomain = m_TenantDomain;
				}
				if(!m_CDRRetentionDays.Equals(dataRow.CDRRetentionDays))
				{
					dataRow.CDRRetentionDays = m_CDRRetentionDays;
				}
				if(!m_MessagingSystem.Equals(dataRow.MessagingSystem))
				{
					dataRow.MessagingSystem = m_MessagingSystem;
				}
			}
			catch(System.Exception)
			{
				// DataRow.RejectChanges reverts the row to its state at the last AcceptChanges. It
				// undoes every pending edit on the row, including edits made before this call, and
				// an Added row is removed from its table. The original exception is then rethrown
				// unchanged.
				if(dataRow != null) dataRow.RejectChanges();
				throw;
			}
		}

		/// <summary>
		/// Fetches the bound row and writes this entry's values into it.
		/// </summary>
		public virtual DataSetGlobalConfig.GlobalConfigRow GetBoundDataRow()
		{
			return GetBoundDataRow(true);
		}

		/// <summary>
		/// Looks up the row stored under m_DataRowId. A Detached row counts as invalid, so a
		/// concurrency exception is raised instead of editing a row that is no longer in its table.
		/// With applyChanges false, the row comes back exactly as stored, which lets a caller read
		/// it without changing it.
		/// </summary>
		public virtual DataSetGlobalConfig.GlobalConfigRow GetBoundDataRow(bool applyChanges)
		{
			DataSetGlobalConfig.GlobalConfigRow dataRow = (DataSetGlobalConfig.GlobalConfigRow)DataRowStore.Instance[m_DataRowId].dataRow;
			// Detached means the row was removed from its table after the entry was bound, or was
			// never added to a table.
			if(dataRow.RowState == DataRowState.Detached)
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TGlobalConfigEntry is no longer valid.", false);
			}
			// A Deleted row is returned without changes, because ADO.NET throws
			// DeletedRowInaccessibleException when a deleted row's current values are read, and
			// ExecuteChanges reads them.
			if(applyChanges && dataRow.RowState != DataRowState.Deleted)
			{
			 	ExecuteChanges(ref dataRow);
			}
			return dataRow;
		}

		/// <summary>
		/// Returns the dataset that owns the bound row. Any failure, whether a failed lookup or a
		/// row with no table, is turned into the same SDBConcurrencyException, so callers only need
		/// to handle that one type.
		/// </summary>
		public virtual DataSetGlobalConfig GetBoundDataSet()
		{
			try
			{
				return (DataSetGlobalConfig)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
			}
			catch(System.Exception)
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TGlobalConfigEntry is no longer valid.", false);
			}
		}

		/// <summary>
		/// Creates a fresh, empty DataSetGlobalConfig for each call, and returns a Detached row
		/// built from the fields. Nothing is registered, and the entry's binding does not change.
		/// </summary>
		public virtual DataSetGlobalConfig.GlobalConfigRow GetUnboundDataRow()
		{
			DataSetGlobalConfig dataSet = new DataSetGlobalConfig();
			return CreateDataRow(dataSet.GlobalConfig);
		}

		/// <summary>
		/// Adds a new row built from the fields to dataSet.GlobalConfig and returns it. The new row
		/// is not registered in DataRowStore, and m_DataRowId is not updated, so the entry stays
		/// unbound. The ref parameter is not reassigned.
		/// </summary>
		public virtual DataSetGlobalConfig.GlobalConfigRow AddToDataSet(ref DataSetGlobalConfig dataSet)
		{
			DataSetGlobalConfig.GlobalConfigRow row = CreateDataRow(dataSet.GlobalConfig);
			dataSet.GlobalConfig.AddGlobalConfigRow(row);
			return row;
		}

		/// <summary>
		/// Applies the entry's values through GetBoundDataRow(true), then deletes the row. In
		/// ADO.NET, deleting an Added row removes it from the table, while an Unchanged or Modified
		/// row is marked Deleted until changes are accepted. A detached row raises
		/// SDBConcurrencyException before anything is deleted.
		/// </summary>
		public virtual void Delete()
		{
			GetBoundDataRow().Delete(); 
		}

		/// <summary>
		/// The body is empty, so calls from TGlobalConfigEnum.SetForeignKey have no effect on the
		/// entry.
		/// </summary>
		public virtual void SetForeignKey()
		{
		}
		}
	}
}
