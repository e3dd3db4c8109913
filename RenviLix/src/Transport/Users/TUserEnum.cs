/*
 * Converts rows of the Users table in a DataSetUser into serializable TUserEntry objects and
 * writes them back. Init copies each column into a value field and, for most columns, an _Is_Null
 * flag, and builds one child enum per related table. When forUpdate is true, Init registers the
 * source row in DataRowStore, and the Guid it gets back in m_DataRowId later ties the entry to
 * that row. TUserEnum.UpdateDataSet sends entries with an empty Guid through AddToDataSet, which
 * builds a fresh row and gives its UserID to the children. It sends bound entries through
 * GetBoundDataRow, whose ExecuteChanges writes the differing columns and lets each child enum
 * update the same data set. Entries in UsersDeletedEntries are deleted afterwards, children before
 * their user row.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using LanvaNex;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.Users
{
	/// <summary>
	/// EnumDataItem
	/// </summary>
	[DataContract]
	public class TUserEnum : TEnum
	{
		#region Class TUserEntry

		/// <summary>
		/// One user row in serializable form. Each nullable column has a value field and an
		/// _Is_Null flag. The flag, not the value field, decides whether CreateDataRow and
		/// ExecuteChanges write a value or a database null, so a flag set to true wins over
		/// whatever the value field holds.
		/// </summary>
		[DataContract]
		public class TUserEntry 
		{ 
			#region Fields

			/// <summary>
			/// Key into DataRowStore.Instance for the row this entry was loaded from. Guid.Empty
			/// means the entry is unbound: TUserEnum.UpdateDataSet then adds it as a new row
			/// instead of updating one, and skips it when it appears in the deleted list.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			/// <summary>
			/// Child collections built in Init from the related rows of the user row, one per
			/// related table. ExecuteChanges, AddToDataSet and Delete each act on a child enum only
			/// when it is non-null, so a null here keeps that table out of those operations.
			/// </summary>
			[DataMember]
	public TUserNTAccountEnum m_TUserNTAccountEnum;
			[DataMember]
	public TInternalNumberEnum m_TInternalNumberEnum;
			[DataMember]
	public TMembershipEnum m_TMembershipEnum;
			[DataMember]
	public TCurrentUserDeviceEnum m_TCurrentUserDeviceEnum;
			[DataMember]
	public TFaxForwardingEnum m_TFaxForwardingEnum;
			[DataMember]
	public TParallelCallEnum m_TParallelCallEnum;
			[DataMember]
	public TUserIntrusionNumberEnum m_TUserIntrusionNumberEnum;
			[DataMember]
	public TSubstitutedNumberEnum m_TSubstitutedNumberEnum;
			[DataMember]
	public TUserEmailAddressesEnum m_TUserEmailAddressesEnum;

			/// <summary>
			/// Filled from the row in Init and, for a new entry, read back from the row after
			/// AddToDataSet has added it. Neither CreateDataRow nor ExecuteChanges writes this
			/// field into the row.
			/// </summary>
			[DataMember]
	public System.Int32 m_UserID;

	[DataMember]
	public System.Boolean m_UserID_Is_Null;

			[DataMember]
	public System.String m_Name;

	[DataMember]
	public System.Boolean m_Name_Is_Null;

			/// <summary>
			/// Example of the value-and-flag pair: a row whose ACDEnabled is null gives
			/// m_ACDEnabled_Is_Null = true and leaves m_ACDEnabled at the value it held before
			/// Init, which is 0 on a new entry.
			/// </summary>
			[DataMember]
	public System.Int16 m_ACDEnabled;

	[DataMember]
	public System.Boolean m_ACDEnabled_Is_Null;

			[DataMember]
	public System.Int16 m_DefaultFwd;

	[DataMember]
	public System.Boolean m_DefaultFwd_Is_Null;

			[DataMember]
	public System.Int16 m_SuppressOwnNumber;

	[DataMember]
	public System.Boolean m_SuppressOwnNumber_Is_Null;

			[DataMember]
	public System.Int16 m_DelRedialListOnExit;

	[DataMember]
	public System.Boolean m_DelRedialListOnExit_Is_Null;

			[DataMember]
	public System.Int16 m_DelPhoneCallListOnExit;

	[DataMember]
	public System.Boolean m_DelPhoneCallListOnExit_Is_Null;

			[DataMember]
	public System.Int16 m_DelPhoneCBListOnExit;

	[DataMember]
	public System.Boolean m_DelPhoneCBListOnExit_Is_Null;

			[DataMember]
	public System.Int16 m_SecondCallEnabled;

	[DataMember]
	public System.Boolean m_SecondCallEnabled_Is_Null;

			[DataMember]
	public System.Int16 m_FwdSecCall;

	[DataMember]
	public System.Boolean m_FwdSecCall_Is_Null;

			[DataMember]
	public System.Int16 m_EnablePhoneCallList;

	[DataMember]
	public System.Boolean m_EnablePhoneCallList_Is_Null;

			[DataMember]
	public System.Int16 m_RedialImmediately;

	[DataMember]
	public System.Boolean m_RedialImmediately_Is_Null;

			[DataMember]
	public System.Int16 m_DisableLCRForNextCall;

	[DataMember]
	public System.Boolean m_DisableLCRForNextCall_Is_Null;

			[DataMember]
	public System.String m_DefaultFwdNum;

	[DataMember]
	public System.Boolean m_DefaultFwdNum_Is_Null;

			[DataMember]
	public System.Int32 m_MaxRedialListLen;

	[DataMember]
	public System.Boolean m_MaxRedialListLen_Is_Null;

			[DataMember]
	public System.Int32 m_MaxPhoneCallListLen;

	[DataMember]
	public System.Boolean m_MaxPhoneCallListLen_Is_Null;

			[DataMember]
	public System.String m_ScriptPath;

	[DataMember]
	public System.Boolean m_ScriptPath_Is_Null;

			[DataMember]
	public System.String m_Comment;

	[DataMember]
	public System.Boolean m_Comment_Is_Null;

			[DataMember]
	public System.String m_EMailAddr;

	[DataMember]
	public System.Boolean m_EMailAddr_Is_Null;

			[DataMember]
	public System.String m_ShortName;

	[DataMember]
	public System.Boolean m_ShortName_Is_Null;

			[DataMember]
	public System.String m_ObleRoPin;

	[DataMember]
	public System.Boolean m_ObleRoPin_Is_Null;

			/// <summary>
			/// Locked is copied and written as a plain value in Init, CreateDataRow and
			/// ExecuteChanges, with no null test on either side, so whatever this field holds is
			/// what reaches the row.
			/// </summary>
			[DataMember]
	public System.Boolean m_Locked;

	[DataMember]
	public System.Boolean m_Locked_Is_Null;

			[DataMember]
	public System.Boolean m_AutoLogin;

	[DataMember]
	public System.Boolean m_AutoLogin_Is_Null;

			[DataMember]
	public System.String m_AutoLoginPhone;

	[DataMember]
	public System.Boolean m_AutoLoginPhone_Is_Null;

			[DataMember]
	public System.Byte m_AutoLoginEndpoint;

	[DataMember]
	public System.Boolean m_AutoLoginEndpoint_Is_Null;

			[DataMember]
	public System.Int16 m_FwdOnBusy;

	[DataMember]
	public System.Boolean m_FwdOnBusy_Is_Null;

			[DataMember]
	public System.Int16 m_FwdOnNoAnswer;

	[DataMember]
	public System.Boolean m_FwdOnNoAnswer_Is_Null;

			[DataMember]
	public System.String m_FwdOnBusyNumber;

	[DataMember]
	public System.Boolean m_FwdOnBusyNumber_Is_Null;

			[DataMember]
	public System.String m_FwdOnNoAnswerNumber;

	[DataMember]
	public System.Boolean m_FwdOnNoAnswerNumber_Is_Null;

			[DataMember]
	public System.Int32 m_FwdOnNoAnswerTimeout;

	[DataMember]
	public System.Boolean m_FwdOnNoAnswerTimeout_Is_Null;

			[DataMember]
	public System.String m_VoiceMailFile;

	[DataMember]
	public System.Boolean m_VoiceMailFile_Is_Null;

			[DataMember]
	public System.Int32 m_MaxVoiceMailRecLen;

	[DataMember]
	public System.Boolean m_MaxVoiceMailRecLen_Is_Null;

			[DataMember]
	public System.String m_H323Alias;

	[DataMember]
	public System.Boolean m_H323Alias_Is_Null;

			[DataMember]
	public System.Boolean m_H323LoginAllowed;

	[DataMember]
	public System.Boolean m_H323LoginAllowed_Is_Null;

			[DataMember]
	public System.Int32 m_CurrentUserSituation;

	[DataMember]
	public System.Boolean m_CurrentUserSituation_Is_Null;

			[DataMember]
	public System.Byte m_FaxType;

	[DataMember]
	public System.Boolean m_FaxType_Is_Null;

			[DataMember]
	public System.String m_ExchangeMailbox;

	[DataMember]
	public System.Boolean m_ExchangeMailbox_Is_Null;

			[DataMember]
	public System.String m_ExchangeMailboxID;

	[DataMember]
	public System.Boolean m_ExchangeMailboxID_Is_Null;

			[DataMember]
	public System.DateTime m_LastFailedPINAuth;

	[DataMember]
	public System.Boolean m_LastFailedPINAuth_Is_Null;

			[DataMember]
	public System.Int32 m_NumFailedPINAuth;

	[DataMember]
	public System.Boolean m_NumFailedPINAuth_Is_Null;

			[DataMember]
	public System.Boolean m_CodecG711;

	[DataMember]
	public System.Boolean m_CodecG711_Is_Null;

			[DataMember]
	public System.Boolean m_CodecG729;

	[DataMember]
	public System.Boolean m_CodecG729_Is_Null;

			[DataMember]
	public System.Boolean m_CodecT38;

	[DataMember]
	public System.Boolean m_CodecT38_Is_Null;

			[DataMember]
	public System.DateTime m_LoginTime;

	[DataMember]
	public System.Boolean m_LoginTime_Is_Null;

			[DataMember]
	public System.Boolean m_ConferenceUser;

	[DataMember]
	public System.Boolean m_ConferenceUser_Is_Null;

			[DataMember]
	public System.Byte m_RecordingCodec;

	[DataMember]
	public System.Boolean m_RecordingCodec_Is_Null;

			[DataMember]
	public System.Boolean m_SIPLoginAllowed;

	[DataMember]
	public System.Boolean m_SIPLoginAllowed_Is_Null;

			[DataMember]
	public System.Byte m_SIPAuthMode;

	[DataMember]
	public System.Boolean m_SIPAuthMode_Is_Null;

			[DataMember]
	public System.Byte m_LoginDeviceType;

	[DataMember]
	public System.Boolean m_LoginDeviceType_Is_Null;

			[DataMember]
	public System.Int32 m_ProfileID;

	[DataMember]
	public System.Boolean m_ProfileID_Is_Null;

			[DataMember]
	public System.Int32 m_LocationID;

	[DataMember]
	public System.Boolean m_LocationID_Is_Null;

			[DataMember]
	public System.Int32 m_NewVoicemail;

	[DataMember]
	public System.Boolean m_NewVoicemail_Is_Null;

			[DataMember]
	public System.Int32 m_FeatureProfileID;

	[DataMember]
	public System.Boolean m_FeatureProfileID_Is_Null;

			[DataMember]
	public System.Boolean m_WindowsLoginAllowed;

	[DataMember]
	public System.Boolean m_WindowsLoginAllowed_Is_Null;

			[DataMember]
	public System.Int32 m_AdminProfileID;

	[DataMember]
	public System.Boolean m_AdminProfileID_Is_Null;

			[DataMember]
	public System.Boolean m_RIEnabled;

	[DataMember]
	public System.Boolean m_RIEnabled_Is_Null;

			[DataMember]
	public System.String m_RIServername;

	[DataMember]
	public System.Boolean m_RIServername_Is_Null;

			[DataMember]
	public System.String m_RIUsername;

	[DataMember]
	public System.Boolean m_RIUsername_Is_Null;

			/// <summary>
			/// Byte-array columns such as this one are kept as array references: Init stores the
			/// array the row's property returns, and CreateDataRow and ExecuteChanges pass this
			/// field's array back to the row.
			/// </summary>
			[DataMember]
	public System.Byte[] m_RIPassword;

	[DataMember]
	public System.Boolean m_RIPassword_Is_Null;

			[DataMember]
	public System.String m_RIFolder;

	[DataMember]
	public System.Boolean m_RIFolder_Is_Null;

			[DataMember]
	public System.Boolean m_RIUseSSL;

	[DataMember]
	public System.Boolean m_RIUseSSL_Is_Null;

			[DataMember]
	public System.Boolean m_RIUsePIN;

	[DataMember]
	public System.Boolean m_RIUsePIN_Is_Null;

			[DataMember]
	public System.Byte[] m_RIPIN;

	[DataMember]
	public System.Boolean m_RIPIN_Is_Null;

			[DataMember]
	public System.Boolean m_RIUseFromAddress;

	[DataMember]
	public System.Boolean m_RIUseFromAddress_Is_Null;

			[DataMember]
	public System.Boolean m_EnableParallelCalls;

	[DataMember]
	public System.Boolean m_EnableParallelCalls_Is_Null;

			[DataMember]
	public System.Boolean m_MobileExtensionEnabled;

	[DataMember]
	public System.Boolean m_MobileExtensionEnabled_Is_Null;

			[DataMember]
	public System.String m_NumberMobilePhone;

	[DataMember]
	public System.Boolean m_NumberMobilePhone_Is_Null;

			[DataMember]
	public System.Boolean m_IpPbxLoginAllowed;

	[DataMember]
	public System.Boolean m_IpPbxLoginAllowed_Is_Null;

			[DataMember]
	public System.Byte[] m_IpPbxPassword;

	[DataMember]
	public System.Boolean m_IpPbxPassword_Is_Null;

			[DataMember]
	public System.Boolean m_CodecG722;

	[DataMember]
	public System.Boolean m_CodecG722_Is_Null;

			[DataMember]
	public System.Int16 m_MediaEncryptionType;

	[DataMember]
	public System.Boolean m_MediaEncryptionType_Is_Null;

			[DataMember]
	public System.Boolean m_CodecTransparent;

	[DataMember]
	public System.Boolean m_CodecTransparent_Is_Null;

			[DataMember]
	public System.Boolean m_NoSupportOfInitialInvitesWithG711AndT38;

	[DataMember]
	public System.Boolean m_NoSupportOfInitialInvitesWithG711AndT38_Is_Null;

			[DataMember]
	public System.Boolean m_SupportsFaxmethod3;

	[DataMember]
	public System.Boolean m_SupportsFaxmethod3_Is_Null;

			[DataMember]
	public System.Boolean m_CodecG711_A_law;

	[DataMember]
	public System.Boolean m_CodecG711_A_law_Is_Null;

			[DataMember]
	public System.Int16 m_CodecPreferenceMode;

	[DataMember]
	public System.Boolean m_CodecPreferenceMode_Is_Null;

			[DataMember]
	public System.Boolean m_UseServerDefaultCodecs;

	[DataMember]
	public System.Boolean m_UseServerDefaultCodecs_Is_Null;

			[DataMember]
	public System.Boolean m_RecordingWizard;

	[DataMember]
	public System.Boolean m_RecordingWizard_Is_Null;

			[DataMember]
	public System.Boolean m_PasswordExpired;

	[DataMember]
	public System.Boolean m_PasswordExpired_Is_Null;

			[DataMember]
	public System.Byte m_PasswordPolicyEnabled;

	[DataMember]
	public System.Boolean m_PasswordPolicyEnabled_Is_Null;

			[DataMember]
	public System.String m_CertificateThumbprint;

	[DataMember]
	public System.Boolean m_CertificateThumbprint_Is_Null;

			[DataMember]
	public System.String m_Login;

	[DataMember]
	public System.Boolean m_Login_Is_Null;

			#endregion

			#region Constructors

			/// <summary>
			/// Default constructor.
			/// </summary>
			public TUserEntry() { }

			/// <summary>
			/// Constructor.
			/// Loads the TUserEntry from a data row.
			/// </summary>
			/// <param name="dataRow">the data row</param>
	public TUserEntry(DataSetUser.UsersRow dataRow) 
			{
				// The single-argument form passes true, so the row is registered in DataRowStore
				// and the entry can later be written back into it.
				Init(dataRow, true);
			}
			/// <summary>
			/// With forUpdate false, nothing is registered and m_DataRowId stays Guid.Empty, so
			/// TUserEnum.UpdateDataSet would treat this entry as a new row. The same flag is passed
			/// on to every child enum.
			/// </summary>
			public TUserEntry(DataSetUser.UsersRow dataRow, bool forUpdate) 
			{
				Init(dataRow, forUpdate);
			}
			#endregion

			#region Methods

			/// <summary>
			/// Initializes the TUserEntry from a data row.
			/// </summary>
			/// <param name="dataRow">the data row</param>
	public virtual void Init(DataSetUser.UsersRow dataRow)
			{
				// Same as Init(dataRow, true): the row is registered and the entry is bound to it.
				Init(dataRow, true);
			}
			/// <summary>
			/// Copies every column of dataRow into this entry and rebuilds all nine child enums
			/// from the row's related rows. Non-null columns overwrite their fields. For null
			/// columns only the flag is set and the old value field is kept, so calling Init again
			/// on a reused entry can leave stale values behind true flags.
			/// </summary>
			public virtual void Init(DataSetUser.UsersRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					// The store returns the Guid under which it keeps this row, and
					// GetBoundDataRow and GetBoundDataSet look the row up again by that key. Any
					// key the entry held before is replaced.
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = System.Guid.Empty;
				}

				// UserID and Name are read without a null test, unlike most of the columns below.
				m_UserID = dataRow.UserID;


				m_Name = dataRow.Name;



				// The flag is set from the null test before the typed getter is read. A typed
				// row's getter for a null column throws instead of returning a default, so the
				// value is copied only when the column holds one.
				m_ACDEnabled_Is_Null = dataRow.IsACDEnabledNull();
				if (!dataRow.IsACDEnabledNull())
				{
	m_ACDEnabled = dataRow.ACDEnabled;
	}

				m_DefaultFwd_Is_Null = dataRow.IsDefaultFwdNull();
				if (!dataRow.IsDefaultFwdNull())
				{
	m_DefaultFwd = dataRow.DefaultFwd;
	}

				m_SuppressOwnNumber_Is_Null = dataRow.IsSuppressOwnNumberNull();
				if (!dataRow.IsSuppressOwnNumberNull())
				{
	m_SuppressOwnNumber = dataRow.SuppressOwnNumber;
	}

				m_DelRedialListOnExit_Is_Null = dataRow.IsDelRedialListOnExitNull();
				if (!dataRow.IsDelRedialListOnExitNull())
				{
	m_DelRedialListOnExit = dataRow.DelRedialListOnExit;
	}

				m_DelPhoneCallListOnExit_Is_Null = dataRow.IsDelPhoneCallListOnExitNull();
				if (!dataRow.IsDelPhoneCallListOnExitNull())
				{
	m_DelPhoneCallListOnExit = dataRow.DelPhoneCallListOnExit;
	}

				m_DelPhoneCBListOnExit_Is_Null = dataRow.IsDelPhoneCBListOnExitNull();
				if (!dataRow.IsDelPhoneCBListOnExitNull())
				{
	m_DelPhoneCBListOnExit = dataRow.DelPhoneCBListOnExit;
	}

				m_SecondCallEnabled_Is_Null = dataRow.IsSecondCallEnabledNull();
				if (!dataRow.IsSecondCallEnabledNull())
				{
	m_SecondCallEnabled = dataRow.SecondCallEnabled;
	}

				m_FwdSecCall_Is_Null = dataRow.IsFwdSecCallNull();
				if (!dataRow.IsFwdSecCallNull())
				{
	m_FwdSecCall = dataRow.FwdSecCall;
	}

				m_EnablePhoneCallList_Is_Null = dataRow.IsEnablePhoneCallListNull();
				if (!dataRow.IsEnablePhoneCallListNull())
				{
	m_EnablePhoneCallList = dataRow.EnablePhoneCallList;
	}

				m_RedialImmediately_Is_Null = dataRow.IsRedialImmediatelyNull();
				if (!dataRow.IsRedialImmediatelyNull())
				{
	m_RedialImmediately = dataRow.RedialImmediately;
	}

				m_DisableLCRForNextCall_Is_Null = dataRow.IsDisableLCRForNextCallNull();
				if (!dataRow.IsDisableLCRForNextCallNull())
				{
	m_DisableLCRForNextCall = dataRow.DisableLCRForNextCall;
	}

				m_DefaultFwdNum_Is_Null = dataRow.IsDefaultFwdNumNull();
				if (!dataRow.IsDefaultFwdNumNull())
				{
	m_DefaultFwdNum = dataRow.DefaultFwdNum;
	}

				m_MaxRedialListLen_Is_Null = dataRow.IsMaxRedialListLenNull();
				if (!dataRow.IsMaxRedialListLenNull())
				{
	m_MaxRedialListLen = dataRow.MaxRedialListLen;
	}

				m_MaxPhoneCallListLen_Is_Null = dataRow.IsMaxPhoneCallListLenNull();
				if (!dataRow.IsMaxPhoneCallListLenNull())
				{
	m_MaxPhoneCallListLen = dataRow.MaxPhoneCallListLen;
	}

				m_ScriptPath_Is_Null = dataRow.IsScriptPathNull();
				if (!dataRow.IsScriptPathNull())
				{
	m_ScriptPath = dataRow.ScriptPath;
	}

				m_Comment_Is_Null = dataRow.IsCommentNull();
				if (!dataRow.IsCommentNull())
				{
	m_Comment = dataRow.Comment;
	}

				m_EMailAddr_Is_Null = dataRow.IsEMailAddrNull();
				if (!dataRow.IsEMailAddrNull())
				{
	m_EMailAddr = dataRow.EMailAddr;
	}

				m_ShortName_Is_Null = dataRow.IsShortNameNull();
				if (!dataRow.IsShortNameNull())
				{
	m_ShortName = dataRow.ShortName;
	}

				m_ObleRoPin_Is_Null = dataRow.IsObleRoPinNull();
				if (!dataRow.IsObleRoPinNull())
				{
	m_ObleRoPin = dataRow.ObleRoPin;
	}
	// Locked and AutoLogin have no null test; they are copied as plain values, like the other
	// unflagged columns further down.
	m_Locked = dataRow.Locked;
	m_AutoLogin = dataRow.AutoLogin;

				m_AutoLoginPhone_Is_Null = dataRow.IsAutoLoginPhoneNull();
				if (!dataRow.IsAutoLoginPhoneNull())
				{
	m_AutoLoginPhone = dataRow.AutoLoginPhone;
	}

				m_AutoLoginEndpoint_Is_Null = dataRow.IsAutoLoginEndpointNull();
				if (!dataRow.IsAutoLoginEndpointNull())
				{
	m_AutoLoginEndpoint = dataRow.AutoLoginEndpoint;
	}

				m_FwdOnBusy_Is_Null = dataRow.IsFwdOnBusyNull();
				if (!dataRow.IsFwdOnBusyNull())
				{
	m_FwdOnBusy = dataRow.FwdOnBusy;
	}

				m_FwdOnNoAnswer_Is_Null = dataRow.IsFwdOnNoAnswerNull();
				if (!dataRow.IsFwdOnNoAnswerNull())
				{
	m_FwdOnNoAnswer = dataRow.FwdOnNoAnswer;
	}

				m_FwdOnBusyNumber_Is_Null = dataRow.IsFwdOnBusyNumberNull();
				if (!dataRow.IsFwdOnBusyNumberNull())
				{
	m_FwdOnBusyNumber = dataRow.FwdOnBusyNumber;
	}

				m_FwdOnNoAnswerNumber_Is_Null = dataRow.IsFwdOnNoAnswerNumberNull();
				if (!dataRow.IsFwdOnNoAnswerNumberNull())
				{
	m_FwdOnNoAnswerNumber = dataRow.FwdOnNoAnswerNumber;
	}

				m_FwdOnNoAnswerTimeout_Is_Null = dataRow.IsFwdOnNoAnswerTimeoutNull();
				if (!dataRow.IsFwdOnNoAnswerTimeoutNull())
				{
	m_FwdOnNoAnswerTimeout = dataRow.FwdOnNoAnswerTimeout;
	}

				m_VoiceMailFile_Is_Null = dataRow.IsVoiceMailFileNull();
				if (!dataRow.IsVoiceMailFileNull())
				{
	m_VoiceMailFile = dataRow.VoiceMailFile;
	}

				m_MaxVoiceMailRecLen_Is_Null = dataRow.IsMaxVoiceMailRecLenNull();
				if (!dataRow.IsMaxVoiceMailRecLenNull())
				{
	m_MaxVoiceMailRecLen = dataRow.MaxVoiceMailRecLen;
	}

				m_H323Alias_Is_Null = dataRow.IsH323AliasNull();
				if (!dataRow.IsH323AliasNull())
				{
	m_H323Alias = dataRow.H323Alias;
	}
	// H323LoginAllowed is copied directly, between two flagged columns.
	m_H323LoginAllowed = dataRow.H323LoginAllowed;

				m_CurrentUserSituation_Is_Null = dataRow.IsCurrentUserSituationNull();
				if (!dataRow.IsCurrentUserSituationNull())
				{
	m_CurrentUserSituation = dataRow.CurrentUserSituation;
	}
	m_FaxType = dataRow.FaxType;

				m_ExchangeMailbox_Is_Null = dataRow.IsExchangeMailboxNull();
				if (!dataRow.IsExchangeMailboxNull())
				{
	m_ExchangeMailbox = dataRow.ExchangeMailbox;
	}

				m_ExchangeMailboxID_Is_Null = dataRow.IsExchangeMailboxIDNull();
				if (!dataRow.IsExchangeMailboxIDNull())
				{
	m_ExchangeMailboxID = dataRow.ExchangeMailboxID;
	}

				m_LastFailedPINAuth_Is_Null = dataRow.IsLastFailedPINAuthNull();
				if (!dataRow.IsLastFailedPINAuthNull())
				{
	m_LastFailedPINAuth = dataRow.LastFailedPINAuth;
	}

				m_NumFailedPINAuth_Is_Null = dataRow.IsNumFailedPINAuthNull();
				if (!dataRow.IsNumFailedPINAuthNull())
				{
	m_NumFailedPINAuth = dataRow.NumFailedPINAuth;
	}
	// The three codec flags are copied directly, with no null test.
	m_CodecG711 = dataRow.CodecG711;
	m_CodecG729 = dataRow.CodecG729;
	m_CodecT38 = dataRow.CodecT38;

				m_LoginTime_Is_Null = dataRow.IsLoginTimeNull();
				if (!dataRow.IsLoginTimeNull())
				{
	m_LoginTime = dataRow.LoginTime;
	}
	m_ConferenceUser = dataRow.ConferenceUser;

				m_RecordingCodec_Is_Null = dataRow.IsRecordingCodecNull();
				if (!dataRow.IsRecordingCodecNull())
				{
	m_RecordingCodec = dataRow.RecordingCodec;
	}
	// From SIPLoginAllowed to AdminProfileID every column is copied directly, with no null flag
	// read or set.
	m_SIPLoginAllowed = dataRow.SIPLoginAllowed;
	m_SIPAuthMode = dataRow.SIPAuthMode;
	m_LoginDeviceType = dataRow.LoginDeviceType;
	m_ProfileID = dataRow.ProfileID;
	m_LocationID = dataRow.LocationID;
	m_NewVoicemail = dataRow.NewVoicemail;
	m_FeatureProfileID = dataRow.FeatureProfileID;
	m_WindowsLoginAllowed = dataRow.WindowsLoginAllowed;
	m_AdminProfileID = dataRow.AdminProfileID;

				// All RI columns are nullable and each keeps its own flag, so any mix of set and
				// null values survives a round trip through CreateDataRow or ExecuteChanges.
				m_RIEnabled_Is_Null = dataRow.IsRIEnabledNull();
				if (!dataRow.IsRIEnabledNull())
				{
	m_RIEnabled = dataRow.RIEnabled;
	}

				m_RIServername_Is_Null = dataRow.IsRIServernameNull();
				if (!dataRow.IsRIServernameNull())
				{
	m_RIServername = dataRow.RIServername;
	}

				m_RIUsername_Is_Null = dataRow.IsRIUsernameNull();
				if (!dataRow.IsRIUsernameNull())
				{
	m_RIUsername = dataRow.RIUsername;
	}

				m_RIPassword_Is_Null = dataRow.IsRIPasswordNull();
				if (!dataRow.IsRIPasswordNull())
				{
	m_RIPassword = dataRow.RIPassword;
	}

				m_RIFolder_Is_Null = dataRow.IsRIFolderNull();
				if (!dataRow.IsRIFolderNull())
				{
	m_RIFolder = dataRow.RIFolder;
	}

				m_RIUseSSL_Is_Null = dataRow.IsRIUseSSLNull();
				if (!dataRow.IsRIUseSSLNull())
				{
	m_RIUseSSL = dataRow.RIUseSSL;
	}

				m_RIUsePIN_Is_Null = dataRow.IsRIUsePINNull();
				if (!dataRow.IsRIUsePINNull())
				{
	m_RIUsePIN = dataRow.RIUsePIN;
	}

				m_RIPIN_Is_Null = dataRow.IsRIPINNull();
				if (!dataRow.IsRIPINNull())
				{
	m_RIPIN = dataRow.RIPIN;
	}

				m_RIUseFromAddress_Is_Null = dataRow.IsRIUseFromAddressNull();
				if (!dataRow.IsRIUseFromAddressNull())
				{
	m_RIUseFromAddress = dataRow.RIUseFromAddress;
	}

				m_EnableParallelCalls_Is_Null = dataRow.IsEnableParallelCallsNull();
				if (!dataRow.IsEnableParallelCallsNull())
				{
	m_EnableParallelCalls = dataRow.EnableParallelCalls;
	}
	m_MobileExtensionEnabled = dataRow.MobileExtensionEnabled;

				m_NumberMobilePhone_Is_Null = dataRow.IsNumberMobilePhoneNull();
				if (!dataRow.IsNumberMobilePhoneNull())
				{
	m_NumberMobilePhone = dataRow.NumberMobilePhone;
	}
	m_IpPbxLoginAllowed = dataRow.IpPbxLoginAllowed;

				m_IpPbxPassword_Is_Null = dataRow.IsIpPbxPasswordNull();
				if (!dataRow.IsIpPbxPasswordNull())
				{
	m_IpPbxPassword = dataRow.IpPbxPassword;
	}
	// The block from CodecG722 to PasswordPolicyEnabled is copied directly, without flags.
	m_CodecG722 = dataRow.CodecG722;
	m_MediaEncryptionType = dataRow.MediaEncryptionType;
	m_CodecTransparent = dataRow.CodecTransparent;
	m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;
	m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;
	m_CodecG711_A_law = dataRow.CodecG711_A_law;
	m_CodecPreferenceMode = dataRow.CodecPreferenceMode;
	m_UseServerDefaultCodecs = dataRow.UseServerDefaultCodecs;
	m_RecordingWizard = dataRow.RecordingWizard;
	m_PasswordExpired = dataRow.PasswordExpired;
	m_PasswordPolicyEnabled = dataRow.PasswordPolicyEnabled;

				m_CertificateThumbprint_Is_Null = dataRow.IsCertificateThumbprintNull();
				if (!dataRow.IsCertificateThumbprintNull())
				{
	m_CertificateThumbprint = dataRow.CertificateThumbprint;
	}

				m_Login_Is_Null = dataRow.IsLoginNull();
				if (!dataRow.IsLoginNull())
				{
	m_Login = dataRow.Login;
	}
		DataRow[] UserNTAccountsRows;


		// Each related row set comes from the typed row's accessor and is wrapped in its child
		// enum with the same forUpdate flag, so the children are bound exactly when the parent is.
		// For example, a user with two NT account rows gets a TUserNTAccountEnum built from those
		// two rows.
		UserNTAccountsRows = dataRow.GetUserNTAccountsRows();
		m_TUserNTAccountEnum = new TUserNTAccountEnum(UserNTAccountsRows, forUpdate);

		DataRow[] InternalNumbersRows;


		InternalNumbersRows = dataRow.GetInternalNumbersRows();
		m_TInternalNumberEnum = new TInternalNumberEnum(InternalNumbersRows, forUpdate);

		DataRow[] MembershipRows;


		MembershipRows = dataRow.GetMembershipRows();
		m_TMembershipEnum = new TMembershipEnum(MembershipRows, forUpdate);

		DataRow[] CurrentUserDevicesRows;


		CurrentUserDevicesRows = dataRow.GetCurrentUserDevicesRows();
		m_TCurrentUserDeviceEnum = new TCurrentUserDeviceEnum(CurrentUserDevicesRows, forUpdate);

		DataRow[] FaxForwardingRows;


		FaxForwardingRows = dataRow.GetFaxForwardingRows();
		m_TFaxForwardingEnum = new TFaxForwardingEnum(FaxForwardingRows, forUpdate);

		DataRow[] ParallelCallsRows;


		ParallelCallsRows = dataRow.GetParallelCallsRows();
		m_TParallelCallEnum = new TParallelCallEnum(ParallelCallsRows, forUpdate);

		DataRow[] UserIntrusionNumbersRows;


		UserIntrusionNumbersRows = dataRow.GetUserIntrusionNumbersRows();
		m_TUserIntrusionNumberEnum = new TUserIntrusionNumberEnum(UserIntrusionNumbersRows, forUpdate);

		DataRow[] SubstitutedNumbersRows;


		SubstitutedNumbersRows = dataRow.GetSubstitutedNumbersRows();
		m_TSubstitutedNumberEnum = new TSubstitutedNumberEnum(SubstitutedNumbersRows, forUpdate);

		DataRow[] UserEmailAddressesRows;


		UserEmailAddressesRows = dataRow.GetUserEmailAddressesRows();
		m_TUserEmailAddressesEnum = new TUserEmailAddressesEnum(UserEmailAddressesRows, forUpdate);}

			/// <summary>
			/// Creates a new DataRow with the data of the current TUserEntry.
			/// </summary>
			/// <param name="dataTable">the data table</param>
			/// <returns>the DataRow</returns>
	public virtual DataSetUser.UsersRow CreateDataRow(DataSetUser.UsersDataTable dataTable)
			{
				// NewUsersRow returns a row with the table's schema and column defaults that is
				// not yet part of the table; adding it is left to the caller, as AddToDataSet
				// does.
				DataSetUser.UsersRow dataRow = dataTable.NewUsersRow();

				// UserID is not copied, so the new row keeps the UserID value NewUsersRow gave it.
				// Name is written without a null test.
				dataRow.Name = m_Name;
				// Every nullable column follows one rule. A true flag writes a database null
				// through the matching Set...Null call, and a false flag writes the value field.
				// Example: flag false with m_ACDEnabled = 1 gives ACDEnabled 1, and flag true
				// gives null whatever m_ACDEnabled holds.
				if (m_ACDEnabled_Is_Null)
				{
	dataRow.SetACDEnabledNull();
	}
				else
				{
	dataRow.ACDEnabled = m_ACDEnabled;
	}
				if (m_DefaultFwd_Is_Null)
				{
	dataRow.SetDefaultFwdNull();
	}
				else
				{
	dataRow.DefaultFwd = m_DefaultFwd;
	}
				if (m_SuppressOwnNumber_Is_Null)
				{
	dataRow.SetSuppressOwnNumberNull();
	}
				else
				{
	dataRow.SuppressOwnNumber = m_SuppressOwnNumber;
	}
				if (m_DelRedialListOnExit_Is_Null)
				{
	dataRow.SetDelRedialListOnExitNull();
	}
				else
				{
	dataRow.DelRedialListOnExit = m_DelRedialListOnExit;
	}
				if (m_DelPhoneCallListOnExit_Is_Null)
				{
	dataRow.SetDelPhoneCallListOnExitNull();
	}
				else
				{
	dataRow.DelPhoneCallListOnExit = m_DelPhoneCallListOnExit;
	}
				if (m_DelPhoneCBListOnExit_Is_Null)
				{
	dataRow.SetDelPhoneCBListOnExitNull();
	}
				else
				{
	dataRow.DelPhoneCBListOnExit = m_DelPhoneCBListOnExit;
	}
				if (m_SecondCallEnabled_Is_Null)
				{
	dataRow.SetSecondCallEnabledNull();
	}
				else
				{
	dataRow.SecondCallEnabled = m_SecondCallEnabled;
	}
				if (m_FwdSecCall_Is_Null)
				{
	dataRow.SetFwdSecCallNull();
	}
				else
				{
	dataRow.FwdSecCall = m_FwdSecCall;
	}
				if (m_EnablePhoneCallList_Is_Null)
				{
	dataRow.SetEnablePhoneCallListNull();
	}
				else
				{
	dataRow.EnablePhoneCallList = m_EnablePhoneCallList;
	}
				if (m_RedialImmediately_Is_Null)
				{
	dataRow.SetRedialImmediatelyNull();
	}
				else
				{
	dataRow.RedialImmediately = m_RedialImmediately;
	}
				if (m_DisableLCRForNextCall_Is_Null)
				{
	dataRow.SetDisableLCRForNextCallNull();
	}
				else
				{
	dataRow.DisableLCRForNextCall = m_DisableLCRForNextCall;
	}
				if (m_DefaultFwdNum_Is_Null)
				{
	dataRow.SetDefaultFwdNumNull();
	}
				else
				{
	dataRow.DefaultFwdNum = m_DefaultFwdNum;
	}
				if (m_MaxRedialListLen_Is_Null)
				{
	dataRow.SetMaxRedialListLenNull();
	}
				else
				{
	dataRow.MaxRedialListLen = m_MaxRedialListLen;
	}
				if (m_MaxPhoneCallListLen_Is_Null)
				{
	dataRow.SetMaxPhoneCallListLenNull();
	}
				else
				{
	dataRow.MaxPhoneCallListLen = m_MaxPhoneCallListLen;
	}
				if (m_ScriptPath_Is_Null)
				{
	dataRow.SetScriptPathNull();
	}
				else
				{
	dataRow.ScriptPath = m_ScriptPath;
	}
				if (m_Comment_Is_Null)
				{
	dataRow.SetCommentNull();
	}
				else
				{
	dataRow.Comment = m_Comment;
	}
				if (m_EMailAddr_Is_Null)
				{
	dataRow.SetEMailAddrNull();
	}
				else
				{
	dataRow.EMailAddr = m_EMailAddr;
	}
				if (m_ShortName_Is_Null)
				{
	dataRow.SetShortNameNull();
	}
				else
				{
	dataRow.ShortName = m_ShortName;
	}
				if (m_ObleRoPin_Is_Null)
				{
	dataRow.SetObleRoPinNull();
	}
				else
				{
	dataRow.ObleRoPin = m_ObleRoPin;
	}
				// Columns without a flag are copied as they are.
				dataRow.Locked = m_Locked;
				dataRow.AutoLogin = m_AutoLogin;
				if (m_AutoLoginPhone_Is_Null)
				{
	dataRow.SetAutoLoginPhoneNull();
	}
				else
				{
	dataRow.AutoLoginPhone = m_AutoLoginPhone;
	}
				if (m_AutoLoginEndpoint_Is_Null)
				{
	dataRow.SetAutoLoginEndpointNull();
	}
				else
				{
	dataRow.AutoLoginEndpoint = m_AutoLoginEndpoint;
	}
				if (m_FwdOnBusy_Is_Null)
				{
	dataRow.SetFwdOnBusyNull();
	}
				else
				{
	dataRow.FwdOnBusy = m_FwdOnBusy;
	}
				if (m_FwdOnNoAnswer_Is_Null)
				{
	dataRow.SetFwdOnNoAnswerNull();
	}
				else
				{
	dataRow.FwdOnNoAnswer = m_FwdOnNoAnswer;
	}
				if (m_FwdOnBusyNumber_Is_Null)
				{
	dataRow.SetFwdOnBusyNumberNull();
	}
				else
				{
	dataRow.FwdOnBusyNumber = m_FwdOnBusyNumber;
	}
				if (m_FwdOnNoAnswerNumber_Is_Null)
				{
	dataRow.SetFwdOnNoAnswerNumberNull();
	}
				else
				{
	dataRow.FwdOnNoAnswerNumber = m_FwdOnNoAnswerNumber;
	}
				if (m_FwdOnNoAnswerTimeout_Is_Null)
				{
	dataRow.SetFwdOnNoAnswerTimeoutNull();
	}
				else
				{
	dataRow.FwdOnNoAnswerTimeout = m_FwdOnNoAnswerTimeout;
	}
				if (m_VoiceMailFile_Is_Null)
				{
	dataRow.SetVoiceMailFileNull();
	}
				else
				{
	dataRow.VoiceMailFile = m_VoiceMailFile;
	}
				if (m_MaxVoiceMailRecLen_Is_Null)
				{
	dataRow.SetMaxVoiceMailRecLenNull();
	}
				else
				{
	dataRow.MaxVoiceMailRecLen = m_MaxVoiceMailRecLen;
	}
				if (m_H323Alias_Is_Null)
				{
	dataRow.SetH323AliasNull();
	}
				else
				{
	dataRow.H323Alias = m_H323Alias;
	}
				dataRow.H323LoginAllowed = m_H323LoginAllowed;
				if (m_CurrentUserSituation_Is_Null)
				{
	dataRow.SetCurrentUserSituationNull();
	}
				else
				{
	dataRow.CurrentUserSituation = m_CurrentUserSituation;
	}
				dataRow.FaxType = m_FaxType;
				if (m_ExchangeMailbox_Is_Null)
				{
	dataRow.SetExchangeMailboxNull();
	}
				else
				{
	dataRow.ExchangeMailbox = m_ExchangeMailbox;
	}
				if (m_ExchangeMailboxID_Is_Null)
				{
	dataRow.SetExchangeMailboxIDNull();
	}
				else
				{
	dataRow.ExchangeMailboxID = m_ExchangeMailboxID;
	}
				if (m_LastFailedPINAuth_Is_Null)
				{
	dataRow.SetLastFailedPINAuthNull();
	}
				else
				{
	dataRow.LastFailedPINAuth = m_LastFailedPINAuth;
	}
				if (m_NumFailedPINAuth_Is_Null)
				{
	dataRow.SetNumFailedPINAuthNull();
	}
				else
				{
	dataRow.NumFailedPINAuth = m_NumFailedPINAuth;
	}
				dataRow.CodecG711 = m_CodecG711;
				dataRow.CodecG729 = m_CodecG729;
				dataRow.CodecT38 = m_CodecT38;
				if (m_LoginTime_Is_Null)
				{
	dataRow.SetLoginTimeNull();
	}
				else
				{
	dataRow.LoginTime = m_LoginTime;
	}
				dataRow.ConferenceUser = m_ConferenceUser;
				if (m_RecordingCodec_Is_Null)
				{
	dataRow.SetRecordingCodecNull();
	}
				else
				{
	dataRow.RecordingCodec = m_RecordingCodec;
	}
				dataRow.SIPLoginAllowed = m_SIPLoginAllowed;
				dataRow.SIPAuthMode = m_SIPAuthMode;
				dataRow.LoginDeviceType = m_LoginDeviceType;
				dataRow.ProfileID = m_ProfileID;
				dataRow.LocationID = m_LocationID;
				dataRow.NewVoicemail = m_NewVoicemail;
				dataRow.FeatureProfileID = m_FeatureProfileID;
				dataRow.WindowsLoginAllowed = m_WindowsLoginAllowed;
				dataRow.AdminProfileID = m_AdminProfileID;
				if (m_RIEnabled_Is_Null)
				{
	dataRow.SetRIEnabledNull();
	}
				else
				{
	dataRow.RIEnabled = m_RIEnabled;
	}
				if (m_RIServername_Is_Null)
				{
	dataRow.SetRIServernameNull();
	}
				else
				{
	dataRow.RIServername = m_RIServername;
	}
				if (m_RIUsername_Is_Null)
				{
	dataRow.SetRIUsernameNull();
	}
				else
				{
	dataRow.RIUsername = m_RIUsername;
	}
				// The entry's own array is handed to the row.
				if (m_RIPassword_Is_Null)
				{
	dataRow.SetRIPasswordNull();
	}
				else
				{
	dataRow.RIPassword = m_RIPassword;
	}
				if (m_RIFolder_Is_Null)
				{
	dataRow.SetRIFolderNull();
	}
				else
				{
	dataRow.RIFolder = m_RIFolder;
	}
				if (m_RIUseSSL_Is_Null)
				{
	dataRow.SetRIUseSSLNull();
	}
				else
				{
	dataRow.RIUseSSL = m_RIUseSSL;
	}
				if (m_RIUsePIN_Is_Null)
				{
	dataRow.SetRIUsePINNull();
	}
				else
				{
	dataRow.RIUsePIN = m_RIUsePIN;
	}
				if (m_RIPIN_Is_Null)
				{
	dataRow.SetRIPINNull();
	}
				else
				{
	dataRow.RIPIN = m_RIPIN;
	}
				if (m_RIUseFromAddress_Is_Null)
				{
	dataRow.SetRIUseFromAddressNull();
	}
				else
				{
	dataRow.RIUseFromAddress = m_RIUseFromAddress;
	}
				if (m_EnableParallelCalls_Is_Null)
				{
	dataRow.SetEnableParallelCallsNull();
	}
				else
				{
	dataRow.EnableParallelCalls = m_EnableParallelCalls;
	}
				dataRow.MobileExtensionEnabled = m_MobileExtensionEnabled;
				if (m_NumberMobilePhone_Is_Null)
				{
	dataRow.SetNumberMobilePhoneNull();
	}
				else
				{
	dataRow.NumberMobilePhone = m_NumberMobilePhone;
	}
				dataRow.IpPbxLoginAllowed = m_IpPbxLoginAllowed;
				if (m_IpPbxPassword_Is_Null)
				{
	dataRow.SetIpPbxPasswordNull();
	}
				else
				{
	dataRow.IpPbxPassword = m_IpPbxPassword;
	}
				dataRow.CodecG722 = m_CodecG722;
				dataRow.MediaEncryptionType = m_MediaEncryptionType;
				dataRow.CodecTransparent = m_CodecTransparent;
				dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
				dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
				dataRow.CodecG711_A_law = m_CodecG711_A_law;
				dataRow.CodecPreferenceMode = m_CodecPreferenceMode;
				dataRow.UseServerDefaultCodecs = m_UseServerDefaultCodecs;
				dataRow.RecordingWizard = m_RecordingWizard;
				dataRow.PasswordExpired = m_PasswordExpired;
				dataRow.PasswordPolicyEnabled = m_PasswordPolicyEnabled;
				if (m_CertificateThumbprint_Is_Null)
				{
	dataRow.SetCertificateThumbprintNull();
	}
				else
				{
	dataRow.CertificateThumbprint = m_CertificateThumbprint;
	}
				if (m_Login_Is_Null)
				{
	dataRow.SetLoginNull();
	}
				else
				{
	dataRow.Login = m_Login;
	}
				// The child enums are not touched here. GetUnboundDataRow returns this row without
				// child data, and only AddToDataSet passes the new row's key on to the children.
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataSetUser.UsersRow dataRow)
			{
				// SetNull defaults to true, so a null flag in the entry clears the matching column
				// in the row.
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Brings a bound row in line with this entry column by column, then lets each child
			/// enum update the data set that holds the row. With SetNull false, a null flag means
			/// leave the column alone: only non-null entry values are written, and nothing is
			/// cleared.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UsersRow dataRow, bool SetNull)
			{
				// The data set is taken from the row itself, so the children update the same
				// DataSetUser that holds the bound row, whatever data set the caller was working
				// on.
				DataSetUser dataSet = (DataSetUser)dataRow.Table.DataSet;
				// The column writes and the child updates share one try, so a failure at any
				// point, a child's included, reverts this row before the exception propagates.
				try
				{
					// Name is compared through m_Name.Equals, so m_Name must not be null here. A
					// null throws inside the try, and the catch then rejects the row's changes and
					// rethrows.
					if (!m_Name.Equals(dataRow.Name))
					{
		dataRow.Name = m_Name;
		}



					// Nullable rule traced for ACDEnabled. Entry 1 with the row null or 0 writes
					// 1. Entry 1 with the row 1 writes nothing. An entry flagged null with the row
					// 1 clears the column when SetNull is true and leaves 1 when it is false. An
					// entry flagged null with the row null does nothing.
					if (!m_ACDEnabled_Is_Null)
					{
						// The row's null test comes first in the condition, so the typed getter,
						// which throws on a null column, is read only when the column holds a
						// value.
						if (dataRow.IsACDEnabledNull() || !m_ACDEnabled.Equals(dataRow.ACDEnabled))
						{
		dataRow.ACDEnabled = m_ACDEnabled;
		}
		}
					else
					{
						// Testing the row first means Set...Null is called only on a column that
						// currently holds a value.
						if (!dataRow.IsACDEnabledNull())
						{
							// SetNull decides whether a null in the entry is written into the row
							// or ignored.
							if (SetNull) dataRow.SetACDEnabledNull(); 
			}



		}
					if (!m_DefaultFwd_Is_Null)
					{
						if (dataRow.IsDefaultFwdNull() || !m_DefaultFwd.Equals(dataRow.DefaultFwd))
						{
		dataRow.DefaultFwd = m_DefaultFwd;
		}
		}
					else
					{
						if (!dataRow.IsDefaultFwdNull())
						{
							if (SetNull) dataRow.SetDefaultFwdNull(); 
			}



		}
					if (!m_SuppressOwnNumber_Is_Null)
					{
						if (dataRow.IsSuppressOwnNumberNull() || !m_SuppressOwnNumber.Equals(dataRow.SuppressOwnNumber))
						{
		dataRow.SuppressOwnNumber = m_SuppressOwnNumber;
		}
		}
					else
					{
						if (!dataRow.IsSuppressOwnNumberNull())
						{
							if (SetNull) dataRow.SetSuppressOwnNumberNull(); 
			}



		}
					if (!m_DelRedialListOnExit_Is_Null)
					{
						if (dataRow.IsDelRedialListOnExitNull() || !m_DelRedialListOnExit.Equals(dataRow.DelRedialListOnExit))
						{
		dataRow.DelRedialListOnExit = m_DelRedialListOnExit;
		}
		}
					else
					{
						if (!dataRow.IsDelRedialListOnExitNull())
						{
							if (SetNull) dataRow.SetDelRedialListOnExitNull(); 
			}



		}
					if (!m_DelPhoneCallListOnExit_Is_Null)
					{
						if (dataRow.IsDelPhoneCallListOnExitNull() || !m_DelPhoneCallListOnExit.Equals(dataRow.DelPhoneCallListOnExit))
						{
		dataRow.DelPhoneCallListOnExit = m_DelPhoneCallListOnExit;
		}
		}
					else
					{
						if (!dataRow.IsDelPhoneCallListOnExitNull())
						{
							if (SetNull) dataRow.SetDelPhoneCallListOnExitNull(); 
			}



		}
					if (!m_DelPhoneCBListOnExit_Is_Null)
					{
						if (dataRow.IsDelPhoneCBListOnExitNull() || !m_DelPhoneCBListOnExit.Equals(dataRow.DelPhoneCBListOnExit))
						{
		dataRow.DelPhoneCBListOnExit = m_DelPhoneCBListOnExit;
		}
		}
					else
					{
						if (!dataRow.IsDelPhoneCBListOnExitNull())
						{
							if (SetNull) dataRow.SetDelPhoneCBListOnExitNull(); 
			}



		}
					if (!m_SecondCallEnabled_Is_Null)
					{
						if (dataRow.IsSecondCallEnabledNull() || !m_SecondCallEnabled.Equals(dataRow.SecondCallEnabled))
						{
		dataRow.SecondCallEnabled = m_SecondCallEnabled;
		}
		}
					else
					{
						if (!dataRow.IsSecondCallEnabledNull())
						{
							if (SetNull) dataRow.SetSecondCallEnabledNull(); 
			}



		}
					if (!m_FwdSecCall_Is_Null)
					{
						if (dataRow.IsFwdSecCallNull() || !m_FwdSecCall.Equals(dataRow.FwdSecCall))
						{
		dataRow.FwdSecCall = m_FwdSecCall;
		}
		}
					else
					{
						if (!dataRow.IsFwdSecCallNull())
						{
							if (SetNull) dataRow.SetFwdSecCallNull(); 
			}



		}
					if (!m_EnablePhoneCallList_Is_Null)
					{
						if (dataRow.IsEnablePhoneCallListNull() || !m_EnablePhoneCallList.Equals(dataRow.EnablePhoneCallList))
						{
		dataRow.EnablePhoneCallList = m_EnablePhoneCallList;
		}
		}
					else
					{
						if (!dataRow.IsEnablePhoneCallListNull())
						{
							if (SetNull) dataRow.SetEnablePhoneCallListNull(); 
			}



		}
					if (!m_RedialImmediately_Is_Null)
					{
						if (dataRow.IsRedialImmediatelyNull() || !m_RedialImmediately.Equals(dataRow.RedialImmediately))
						{
		dataRow.RedialImmediately = m_RedialImmediately;
		}
		}
					else
					{
						if (!dataRow.IsRedialImmediatelyNull())
						{
							if (SetNull) dataRow.SetRedialImmediatelyNull(); 
			}



		}
					if (!m_DisableLCRForNextCall_Is_Null)
					{
						if (dataRow.IsDisableLCRForNextCallNull() || !m_DisableLCRForNextCall.Equals(dataRow.DisableLCRForNextCall))
						{
		dataRow.DisableLCRForNextCall = m_DisableLCRForNextCall;
		}
		}
					else
					{
						if (!dataRow.IsDisableLCRForNextCallNull())
						{
							if (SetNull) dataRow.SetDisableLCRForNextCallNull(); 
			}



		}
					if (!m_DefaultFwdNum_Is_Null)
					{
						// Strings compare by value with string.Equals, which is ordinal and
						// case-sensitive, so a change in letter case alone is written to the row.
						if (dataRow.IsDefaultFwdNumNull() || !m_DefaultFwdNum.Equals(dataRow.DefaultFwdNum))
						{
		dataRow.DefaultFwdNum = m_DefaultFwdNum;
		}
		}
					else
					{
						if (!dataRow.IsDefaultFwdNumNull())
						{
							if (SetNull) dataRow.SetDefaultFwdNumNull(); 
			}



		}
					if (!m_MaxRedialListLen_Is_Null)
					{
						if (dataRow.IsMaxRedialListLenNull() || !m_MaxRedialListLen.Equals(dataRow.MaxRedialListLen))
						{
		dataRow.MaxRedialListLen = m_MaxRedialListLen;
		}
		}
					else
					{
						if (!dataRow.IsMaxRedialListLenNull())
						{
							if (SetNull) dataRow.SetMaxRedialListLenNull(); 
			}



		}
					if (!m_MaxPhoneCallListLen_Is_Null)
					{
						if (dataRow.IsMaxPhoneCallListLenNull() || !m_MaxPhoneCallListLen.Equals(dataRow.MaxPhoneCallListLen))
						{
		dataRow.MaxPhoneCallListLen = m_MaxPhoneCallListLen;
		}
		}
					else
					{
						if (!dataRow.IsMaxPhoneCallListLenNull())
						{
							if (SetNull) dataRow.SetMaxPhoneCallListLenNull(); 
			}



		}
					if (!m_ScriptPath_Is_Null)
					{
						if (dataRow.IsScriptPathNull() || !m_ScriptPath.Equals(dataRow.ScriptPath))
						{
		dataRow.ScriptPath = m_ScriptPath;
		}
		}
					else
					{
						if (!dataRow.IsScriptPathNull())
						{
							if (SetNull) dataRow.SetScriptPathNull(); 
			}



		}
					if (!m_Comment_Is_Null)
					{
						if (dataRow.IsCommentNull() || !m_Comment.Equals(dataRow.Comment))
						{
		dataRow.Comment = m_Comment;
		}
		}
					else
					{
						if (!dataRow.IsCommentNull())
						{
							if (SetNull) dataRow.SetCommentNull(); 
			}



		}
					if (!m_EMailAddr_Is_Null)
					{
						if (dataRow.IsEMailAddrNull() || !m_EMailAddr.Equals(dataRow.EMailAddr))
						{
		dataRow.EMailAddr = m_EMailAddr;
		}
		}
					else
					{
						if (!dataRow.IsEMailAddrNull())
						{
							if (SetNull) dataRow.SetEMailAddrNull(); 
			}



		}
					if (!m_ShortName_Is_Null)
					{
						if (dataRow.IsShortNameNull() || !m_ShortName.Equals(dataRow.ShortName))
						{
		dataRow.ShortName = m_ShortName;
		}
		}
					else
					{
						if (!dataRow.IsShortNameNull())
						{
							if (SetNull) dataRow.SetShortNameNull(); 
			}



		}
					if (!m_ObleRoPin_Is_Null)
					{
						if (dataRow.IsObleRoPinNull() || !m_ObleRoPin.Equals(dataRow.ObleRoPin))
						{
		dataRow.ObleRoPin = m_ObleRoPin;
		}
		}
					else
					{
						if (!dataRow.IsObleRoPinNull())
						{
							if (SetNull) dataRow.SetObleRoPinNull(); 
			}



		}
					// Columns without a flag are compared and written directly, with no null
					// branch; SetNull has no effect on them.
					if (!m_Locked.Equals(dataRow.Locked))
					{
		dataRow.Locked = m_Locked;
		}
					if (!m_AutoLogin.Equals(dataRow.AutoLogin))
					{
		dataRow.AutoLogin = m_AutoLogin;
		}
					if (!m_AutoLoginPhone_Is_Null)
					{
						if (dataRow.IsAutoLoginPhoneNull() || !m_AutoLoginPhone.Equals(dataRow.AutoLoginPhone))
						{
		dataRow.AutoLoginPhone = m_AutoLoginPhone;
		}
		}
					else
					{
						if (!dataRow.IsAutoLoginPhoneNull())
						{
							if (SetNull) dataRow.SetAutoLoginPhoneNull(); 
			}



		}
					if (!m_AutoLoginEndpoint_Is_Null)
					{
						if (dataRow.IsAutoLoginEndpointNull() || !m_AutoLoginEndpoint.Equals(dataRow.AutoLoginEndpoint))
						{
		dataRow.AutoLoginEndpoint = m_AutoLoginEndpoint;
		}
		}
					else
					{
						if (!dataRow.IsAutoLoginEndpointNull())
						{
							if (SetNull) dataRow.SetAutoLoginEndpointNull(); 
			}



		}
					if (!m_FwdOnBusy_Is_Null)
					{
						if (dataRow.IsFwdOnBusyNull() || !m_FwdOnBusy.Equals(dataRow.FwdOnBusy))
						{
		dataRow.FwdOnBusy = m_FwdOnBusy;
		}
		}
					else
					{
						if (!dataRow.IsFwdOnBusyNull())
						{
							if (SetNull) dataRow.SetFwdOnBusyNull(); 
			}



		}
					if (!m_FwdOnNoAnswer_Is_Null)
					{
						if (dataRow.IsFwdOnNoAnswerNull() || !m_FwdOnNoAnswer.Equals(dataRow.FwdOnNoAnswer))
						{
		dataRow.FwdOnNoAnswer = m_FwdOnNoAnswer;
		}
		}
					else
					{
						if (!dataRow.IsFwdOnNoAnswerNull())
						{
							if (SetNull) dataRow.SetFwdOnNoAnswerNull(); 
			}



		}
					if (!m_FwdOnBusyNumber_Is_Null)
					{
						if (dataRow.IsFwdOnBusyNumberNull() || !m_FwdOnBusyNumber.Equals(dataRow.FwdOnBusyNumber))
						{
		dataRow.FwdOnBusyNumber = m_FwdOnBusyNumber;
		}
		}
					else
					{
						if (!dataRow.IsFwdOnBusyNumberNull())
						{
							if (SetNull) dataRow.SetFwdOnBusyNumberNull(); 
			}



		}
					if (!m_FwdOnNoAnswerNumber_Is_Null)
					{
						if (dataRow.IsFwdOnNoAnswerNumberNull() || !m_FwdOnNoAnswerNumber.Equals(dataRow.FwdOnNoAnswerNumber))
						{
		dataRow.FwdOnNoAnswerNumber = m_FwdOnNoAnswerNumber;
		}
		}
					else
					{
						if (!dataRow.IsFwdOnNoAnswerNumberNull())
						{
							if (SetNull) dataRow.SetFwdOnNoAnswerNumberNull(); 
			}



		}
					if (!m_FwdOnNoAnswerTimeout_Is_Null)
					{
						if (dataRow.IsFwdOnNoAnswerTimeoutNull() || !m_FwdOnNoAnswerTimeout.Equals(dataRow.FwdOnNoAnswerTimeout))
						{
		dataRow.FwdOnNoAnswerTimeout = m_FwdOnNoAnswerTimeout;
		}
		}
					else
					{
						if (!dataRow.IsFwdOnNoAnswerTimeoutNull())
						{
							if (SetNull) dataRow.SetFwdOnNoAnswerTimeoutNull(); 
			}



		}
					if (!m_VoiceMailFile_Is_Null)
					{
						if (dataRow.IsVoiceMailFileNull() || !m_VoiceMailFile.Equals(dataRow.VoiceMailFile))
						{
		dataRow.VoiceMailFile = m_VoiceMailFile;
		}
		}
					else
					{
						if (!dataRow.IsVoiceMailFileNull())
						{
							if (SetNull) dataRow.SetVoiceMailFileNull(); 
			}



		}
					if (!m_MaxVoiceMailRecLen_Is_Null)
					{
						if (dataRow.IsMaxVoiceMailRecLenNull() || !m_MaxVoiceMailRecLen.Equals(dataRow.MaxVoiceMailRecLen))
						{
		dataRow.MaxVoiceMailRecLen = m_MaxVoiceMailRecLen;
		}
		}
					else
					{
						if (!dataRow.IsMaxVoiceMailRecLenNull())
						{
							if (SetNull) dataRow.SetMaxVoiceMailRecLenNull(); 
			}



		}
					if (!m_H323Alias_Is_Null)
					{
						if (dataRow.IsH323AliasNull() || !m_H323Alias.Equals(dataRow.H323Alias))
						{
		dataRow.H323Alias = m_H323Alias;
		}
		}
					else
					{
						if (!dataRow.IsH323AliasNull())
						{
							if (SetNull) dataRow.SetH323AliasNull(); 
			}



		}
					if (!m_H323LoginAllowed.Equals(dataRow.H323LoginAllowed))
					{
		dataRow.H323LoginAllowed = m_H323LoginAllowed;
		}
					if (!m_CurrentUserSituation_Is_Null)
					{
						if (dataRow.IsCurrentUserSituationNull() || !m_CurrentUserSituation.Equals(dataRow.CurrentUserSituation))
						{
		dataRow.CurrentUserSituation = m_CurrentUserSituation;
		}
		}
					else
					{
						if (!dataRow.IsCurrentUserSituationNull())
						{
							if (SetNull) dataRow.SetCurrentUserSituationNull(); 
			}



		}
					if (!m_FaxType.Equals(dataRow.FaxType))
					{
		dataRow.FaxType = m_FaxType;
		}
					if (!m_ExchangeMailbox_Is_Null)
					{
						if (dataRow.IsExchangeMailboxNull() || !m_ExchangeMailbox.Equals(dataRow.ExchangeMailbox))
						{
		dataRow.ExchangeMailbox = m_ExchangeMailbox;
		}
		}
					else
					{
						if (!dataRow.IsExchangeMailboxNull())
						{
							if (SetNull) dataRow.SetExchangeMailboxNull(); 
			}



		}
					if (!m_ExchangeMailboxID_Is_Null)
					{
						if (dataRow.IsExchangeMailboxIDNull() || !m_ExchangeMailboxID.Equals(dataRow.ExchangeMailboxID))
						{
		dataRow.ExchangeMailboxID = m_ExchangeMailboxID;
		}
		}
					else
					{
						if (!dataRow.IsExchangeMailboxIDNull())
						{
							if (SetNull) dataRow.SetExchangeMailboxIDNull(); 
			}



		}
					if (!m_LastFailedPINAuth_Is_Null)
					{
						// DateTime.Equals compares ticks only, so a value with the same ticks but
						// a different Kind counts as equal and is not rewritten.
						if (dataRow.IsLastFailedPINAuthNull() || !m_LastFailedPINAuth.Equals(dataRow.LastFailedPINAuth))
						{
		dataRow.LastFailedPINAuth = m_LastFailedPINAuth;
		}
		}
					else
					{
						if (!dataRow.IsLastFailedPINAuthNull())
						{
							if (SetNull) dataRow.SetLastFailedPINAuthNull(); 
			}



		}
					if (!m_NumFailedPINAuth_Is_Null)
					{
						if (dataRow.IsNumFailedPINAuthNull() || !m_NumFailedPINAuth.Equals(dataRow.NumFailedPINAuth))
						{
		dataRow.NumFailedPINAuth = m_NumFailedPINAuth;
		}
		}
					else
					{
						if (!dataRow.IsNumFailedPINAuthNull())
						{
							if (SetNull) dataRow.SetNumFailedPINAuthNull(); 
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
					if (!m_LoginTime_Is_Null)
					{
						if (dataRow.IsLoginTimeNull() || !m_LoginTime.Equals(dataRow.LoginTime))
						{
		dataRow.LoginTime = m_LoginTime;
		}
		}
					else
					{
						if (!dataRow.IsLoginTimeNull())
						{
							if (SetNull) dataRow.SetLoginTimeNull(); 
			}



		}
					if (!m_ConferenceUser.Equals(dataRow.ConferenceUser))
					{
		dataRow.ConferenceUser = m_ConferenceUser;
		}
					if (!m_RecordingCodec_Is_Null)
					{
						if (dataRow.IsRecordingCodecNull() || !m_RecordingCodec.Equals(dataRow.RecordingCodec))
						{
		dataRow.RecordingCodec = m_RecordingCodec;
		}
		}
					else
					{
						if (!dataRow.IsRecordingCodecNull())
						{
							if (SetNull) dataRow.SetRecordingCodecNull(); 
			}



		}
					if (!m_SIPLoginAllowed.Equals(dataRow.SIPLoginAllowed))
					{
		dataRow.SIPLoginAllowed = m_SIPLoginAllowed;
		}
					if (!m_SIPAuthMode.Equals(dataRow.SIPAuthMode))
					{
		dataRow.SIPAuthMode = m_SIPAuthMode;
		}
					if (!m_LoginDeviceType.Equals(dataRow.LoginDeviceType))
					{
		dataRow.LoginDeviceType = m_LoginDeviceType;
		}
					if (!m_ProfileID.Equals(dataRow.ProfileID))
					{
		dataRow.ProfileID = m_ProfileID;
		}
					if (!m_LocationID.Equals(dataRow.LocationID))
					{
		dataRow.LocationID = m_LocationID;
		}
					if (!m_NewVoicemail.Equals(dataRow.NewVoicemail))
					{
		dataRow.NewVoicemail = m_NewVoicemail;
		}
					if (!m_FeatureProfileID.Equals(dataRow.FeatureProfileID))
					{
		dataRow.FeatureProfileID = m_FeatureProfileID;
		}
					if (!m_WindowsLoginAllowed.Equals(dataRow.WindowsLoginAllowed))
					{
		dataRow.WindowsLoginAllowed = m_WindowsLoginAllowed;
		}
					if (!m_AdminProfileID.Equals(dataRow.AdminProfileID))
					{
		dataRow.AdminProfileID = m_AdminProfileID;
		}
					if (!m_RIEnabled_Is_Null)
					{
						if (dataRow.IsRIEnabledNull() || !m_RIEnabled.Equals(dataRow.RIEnabled))
						{
		dataRow.RIEnabled = m_RIEnabled;
		}
		}
					else
					{
						if (!dataRow.IsRIEnabledNull())
						{
							if (SetNull) dataRow.SetRIEnabledNull(); 
			}



		}
					if (!m_RIServername_Is_Null)
					{
						if (dataRow.IsRIServernameNull() || !m_RIServername.Equals(dataRow.RIServername))
						{
		dataRow.RIServername = m_RIServername;
		}
		}
					else
					{
						if (!dataRow.IsRIServernameNull())
						{
							if (SetNull) dataRow.SetRIServernameNull(); 
			}



		}
					if (!m_RIUsername_Is_Null)
					{
						if (dataRow.IsRIUsernameNull() || !m_RIUsername.Equals(dataRow.RIUsername))
						{
		dataRow.RIUsername = m_RIUsername;
		}
		}
					else
					{
						if (!dataRow.IsRIUsernameNull())
						{
							if (SetNull) dataRow.SetRIUsernameNull(); 
			}



		}
					if (!m_RIPassword_Is_Null)
					{
						// For byte arrays, Equals compares references, not contents, so a
						// different array instance is written even when its bytes match the row's,
						// and the same instance is skipped.
						if (dataRow.IsRIPasswordNull() || !m_RIPassword.Equals(dataRow.RIPassword))
						{
		dataRow.RIPassword = m_RIPassword;
		}
		}
					else
					{
						if (!dataRow.IsRIPasswordNull())
						{
							if (SetNull) dataRow.SetRIPasswordNull(); 
			}



		}
					if (!m_RIFolder_Is_Null)
					{
						if (dataRow.IsRIFolderNull() || !m_RIFolder.Equals(dataRow.RIFolder))
						{
		dataRow.RIFolder = m_RIFolder;
		}
		}
					else
					{
						if (!dataRow.IsRIFolderNull())
						{
							if (SetNull) dataRow.SetRIFolderNull(); 
			}



		}
					if (!m_RIUseSSL_Is_Null)
					{
						if (dataRow.IsRIUseSSLNull() || !m_RIUseSSL.Equals(dataRow.RIUseSSL))
						{
		dataRow.RIUseSSL = m_RIUseSSL;
		}
		}
					else
					{
						if (!dataRow.IsRIUseSSLNull())
						{
							if (SetNull) dataRow.SetRIUseSSLNull(); 
			}



		}
					if (!m_RIUsePIN_Is_Null)
					{
						if (dataRow.IsRIUsePINNull() || !m_RIUsePIN.Equals(dataRow.RIUsePIN))
						{
		dataRow.RIUsePIN = m_RIUsePIN;
		}
		}
					else
					{
						if (!dataRow.IsRIUsePINNull())
						{
							if (SetNull) dataRow.SetRIUsePINNull(); 
			}



		}
					if (!m_RIPIN_Is_Null)
					{
						if (dataRow.IsRIPINNull() || !m_RIPIN.Equals(dataRow.RIPIN))
						{
		dataRow.RIPIN = m_RIPIN;
		}
		}
					else
					{
						if (!dataRow.IsRIPINNull())
						{
							if (SetNull) dataRow.SetRIPINNull(); 
			}



		}
					if (!m_RIUseFromAddress_Is_Null)
					{
						if (dataRow.IsRIUseFromAddressNull() || !m_RIUseFromAddress.Equals(dataRow.RIUseFromAddress))
						{
		dataRow.RIUseFromAddress = m_RIUseFromAddress;
		}
		}
					else
					{
						if (!dataRow.IsRIUseFromAddressNull())
						{
							if (SetNull) dataRow.SetRIUseFromAddressNull(); 
			}



		}
					if (!m_EnableParallelCalls_Is_Null)
					{
						if (dataRow.IsEnableParallelCallsNull() || !m_EnableParallelCalls.Equals(dataRow.EnableParallelCalls))
						{
		dataRow.EnableParallelCalls = m_EnableParallelCalls;
		}
		}
					else
					{
						if (!dataRow.IsEnableParallelCallsNull())
						{
							if (SetNull) dataRow.SetEnableParallelCallsNull(); 
			}



		}
					if (!m_MobileExtensionEnabled.Equals(dataRow.MobileExtensionEnabled))
					{
		dataRow.MobileExtensionEnabled = m_MobileExtensionEnabled;
		}
					if (!m_NumberMobilePhone_Is_Null)
					{
						if (dataRow.IsNumberMobilePhoneNull() || !m_NumberMobilePhone.Equals(dataRow.NumberMobilePhone))
						{
		dataRow.NumberMobilePhone = m_NumberMobilePhone;
		}
		}
					else
					{
						if (!dataRow.IsNumberMobilePhoneNull())
						{
							if (SetNull) dataRow.SetNumberMobilePhoneNull(); 
			}



		}
					if (!m_IpPbxLoginAllowed.Equals(dataRow.IpPbxLoginAllowed))
					{
		dataRow.IpPbxLoginAllowed = m_IpPbxLoginAllowed;
		}
					if (!m_IpPbxPassword_Is_Null)
					{
						// Same reference comparison as for the other byte-array columns.
						if (dataRow.IsIpPbxPasswordNull() || !m_IpPbxPassword.Equals(dataRow.IpPbxPassword))
						{
		dataRow.IpPbxPassword = m_IpPbxPassword;
		}
		}
					else
					{
						if (!dataRow.IsIpPbxPasswordNull())
						{
							if (SetNull) dataRow.SetIpPbxPasswordNull(); 
			}



		}
					if (!m_CodecG722.Equals(dataRow.CodecG722))
					{
		dataRow.CodecG722 = m_CodecG722;
		}
					if (!m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType))
					{
		dataRow.MediaEncryptionType = m_MediaEncryptionType;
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
					if (!m_UseServerDefaultCodecs.Equals(dataRow.UseServerDefaultCodecs))
					{
		dataRow.UseServerDefaultCodecs = m_UseServerDefaultCodecs;
		}
					if (!m_RecordingWizard.Equals(dataRow.RecordingWizard))
					{
		dataRow.RecordingWizard = m_RecordingWizard;
		}
					if (!m_PasswordExpired.Equals(dataRow.PasswordExpired))
					{
		dataRow.PasswordExpired = m_PasswordExpired;
		}
					if (!m_PasswordPolicyEnabled.Equals(dataRow.PasswordPolicyEnabled))
					{
		dataRow.PasswordPolicyEnabled = m_PasswordPolicyEnabled;
		}
					if (!m_CertificateThumbprint_Is_Null)
					{
						if (dataRow.IsCertificateThumbprintNull() || !m_CertificateThumbprint.Equals(dataRow.CertificateThumbprint))
						{
		dataRow.CertificateThumbprint = m_CertificateThumbprint;
		}
		}
					else
					{
						if (!dataRow.IsCertificateThumbprintNull())
						{
							if (SetNull) dataRow.SetCertificateThumbprintNull(); 
			}



		}
					if (!m_Login_Is_Null)
					{
						if (dataRow.IsLoginNull() || !m_Login.Equals(dataRow.Login))
						{
		dataRow.Login = m_Login;
		}
		}
					else
					{
						if (!dataRow.IsLoginNull())
						{
							if (SetNull) dataRow.SetLoginNull(); 
			}



		}if (m_TUserNTAccountEnum != null) {m_TUserNTAccountEnum.UpdateDataSet(ref dataSet);}
				// Like the NT account enum just before it, each remaining non-null child enum
				// updates the same data set in a fixed order, ending with the e-mail addresses; a
				// throw in one stops the ones after it.
				if (m_TInternalNumberEnum != null) {m_TInternalNumberEnum.UpdateDataSet(ref dataSet);}
				if (m_TMembershipEnum != null) {m_TMembershipEnum.UpdateDataSet(ref dataSet);}
				if (m_TCurrentUserDeviceEnum != null) {m_TCurrentUserDeviceEnum.UpdateDataSet(ref dataSet);}
				if (m_TFaxForwardingEnum != null) {m_TFaxForwardingEnum.UpdateDataSet(ref dataSet);}
				if (m_TParallelCallEnum != null) {m_TParallelCallEnum.UpdateDataSet(ref dataSet);}
				if (m_TUserIntrusionNumberEnum != null) {m_TUserIntrusionNumberEnum.UpdateDataSet(ref dataSet);}
				if (m_TSubstitutedNumberEnum != null) {m_TSubstitutedNumberEnum.UpdateDataSet(ref dataSet);}
				if (m_TUserEmailAddressesEnum != null) {m_TUserEmailAddressesEnum.UpdateDataSet(ref dataSet);}
}
				catch(System.Exception)
				{
					// RejectChanges returns the row to its last accepted values, discarding the
					// column writes made above as well as any earlier unaccepted edits to this
					// row.
					if (dataRow != null) dataRow.RejectChanges();
					// throw; rethrows the original exception with its stack trace, so callers see
					// the real cause rather than a wrapper.
					throw;
				}
			}

			/// <summary>
			/// Gets the data row bound to this TUserEntry.
			/// </summary>
			/// <returns>the data row</returns>
			public virtual DataSetUser.UsersRow GetBoundDataRow()
			{
				// The parameterless form applies the entry's values, so calling it for its side
				// effect writes the entry into its row; TUserEnum.UpdateDataSet relies on this.
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// Looks the row up in DataRowStore by m_DataRowId, refuses it if it has been detached,
			/// and, if asked, writes this entry into it before returning it.
			/// </summary>
			public virtual DataSetUser.UsersRow GetBoundDataRow(bool applyChanges)
			{
				// The cast relies on the store holding a UsersRow under this key, which Init
				// ensures for every entry it bound.
				DataSetUser.UsersRow dataRow = (DataSetUser.UsersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A row removed from its table is Detached, so the entry no longer has a live row
				// to work on, and the call fails with SDBConcurrencyException.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserEntry is no longer valid.", false);
				}
				// Columns of a row marked Deleted cannot be read or written in ADO.NET, so changes
				// are skipped and the deleted row is returned as it is. Delete passes false for
				// the same reason: it does not write edits into a row it is about to delete.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					// This uses the SetNull-true overload, so null flags in the entry clear the
					// matching columns.
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			/// <summary>
			/// Gets the strong-typed DataSet this entry is bound to.
			/// </summary>
			/// <returns>the data set</returns>
			public virtual DataSetUser GetBoundDataSet()
			{
				// Any failure, in the store lookup, the row or the cast, is reported as
				// SDBConcurrencyException, and the original exception is not kept.
				try
				{
					// Unlike GetBoundDataRow, this does not check RowState and writes nothing into
					// the row.
					return (DataSetUser)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (System.Exception)
				{
					throw new SDBConcurrencyException("TUserEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Gets an unbound data row from this TUserEntry.
			/// </summary>
			public	virtual DataSetUser.UsersRow GetUnboundDataRow()
			{
				// A new, empty DataSetUser supplies a table with the right schema. The row
				// returned is created from that table but not added to it, not registered in
				// DataRowStore, and carries no child data.
				DataSetUser dataSet = new DataSetUser();
				return CreateDataRow(dataSet.Users);
			}
			/// <summary>
			/// Adds the data row of this TUserEntry to a DataSet.
			/// </summary>
			/// <param name="dataSet">the data set to receive the data row</param>
	public virtual DataSetUser.UsersRow AddToDataSet(ref DataSetUser dataSet) 
			{
// Builds a new row from this entry, adds it to dataSet, and gives each child enum the row's UserID
// before that child adds or updates its own rows.
DataSetUser.UsersRow dataRow = this.CreateDataRow(dataSet.Users);
				// The row is added before UserID is read, so the value the children get is the one
				// the row holds once it is in the table.
				dataSet.Users.AddUsersRow(dataRow);
				// m_UserID is set again before each child block; the row does not change in
				// between, so every assignment stores the same value.
				m_UserID = dataRow.UserID;
				if (m_TUserNTAccountEnum != null) { 
					// Each child receives dataRow.UserID through SetForeignKey before its
					// UpdateDataSet call. If the two calls were swapped, the child would write its
					// rows before it had received the key.
					m_TUserNTAccountEnum.SetForeignKey(dataRow.UserID);
					m_TUserNTAccountEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TInternalNumberEnum != null) { 
					m_TInternalNumberEnum.SetForeignKey(dataRow.UserID);
					m_TInternalNumberEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TMembershipEnum != null) { 
					m_TMembershipEnum.SetForeignKey(dataRow.UserID);
					m_TMembershipEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TCurrentUserDeviceEnum != null) { 
					m_TCurrentUserDeviceEnum.SetForeignKey(dataRow.UserID);
					m_TCurrentUserDeviceEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TFaxForwardingEnum != null) { 
					m_TFaxForwardingEnum.SetForeignKey(dataRow.UserID);
					m_TFaxForwardingEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TParallelCallEnum != null) { 
					m_TParallelCallEnum.SetForeignKey(dataRow.UserID);
					m_TParallelCallEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TUserIntrusionNumberEnum != null) { 
					m_TUserIntrusionNumberEnum.SetForeignKey(dataRow.UserID);
					m_TUserIntrusionNumberEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TSubstitutedNumberEnum != null) { 
					m_TSubstitutedNumberEnum.SetForeignKey(dataRow.UserID);
					m_TSubstitutedNumberEnum.UpdateDataSet(ref dataSet);
				}
				m_UserID = dataRow.UserID;
				if (m_TUserEmailAddressesEnum != null) { 
					m_TUserEmailAddressesEnum.SetForeignKey(dataRow.UserID);
					m_TUserEmailAddressesEnum.UpdateDataSet(ref dataSet);
				}

				// The returned row is the one now in dataSet.Users.
				return dataRow;
	}

	/// <summary>
			/// Deletes the data row of this TUserEntry.
			/// </summary>
	public virtual void Delete() 
			{
				// Pending edits are not applied, so children the client added or removed are not
				// written first. Fetching the bound row throws if the row is detached, so a stale
				// entry fails before any child row is deleted.
				DataSetUser.UsersRow dataRow = this.GetBoundDataRow(false);
				// Children are deleted in the same order in which they are updated, and all of
				// them before the user row. If one child throws, the children before it stay
				// deleted and the user row is kept.
				if (m_TUserNTAccountEnum != null) { 
					m_TUserNTAccountEnum.Delete();
				}
				if (m_TInternalNumberEnum != null) { 
					m_TInternalNumberEnum.Delete();
				}
				if (m_TMembershipEnum != null) { 
					m_TMembershipEnum.Delete();
				}
				if (m_TCurrentUserDeviceEnum != null) { 
					m_TCurrentUserDeviceEnum.Delete();
				}
				if (m_TFaxForwardingEnum != null) { 
					m_TFaxForwardingEnum.Delete();
				}
				if (m_TParallelCallEnum != null) { 
					m_TParallelCallEnum.Delete();
				}
				if (m_TUserIntrusionNumberEnum != null) { 
					m_TUserIntrusionNumberEnum.Delete();
				}
				if (m_TSubstitutedNumberEnum != null) { 
					m_TSubstitutedNumberEnum.Delete();
				}
				if (m_TUserEmailAddressesEnum != null) { 
					m_TUserEmailAddressesEnum.Delete();
				}
				// DataRow.Delete marks a row Deleted, or removes it at once if it was added and
				// never accepted.
				dataRow.Delete();
			}

			/// <summary>
			/// Updates the foreign key of this entry with the primary key of its bound data row.
			/// </summary>
	public virtual void SetForeignKey()
			{}

			#endregion
	}
		#endregion

		#region Fields

		/// <summary>
		/// Entries that exist or are to be added. UpdateDataSet adds those with an empty
		/// m_DataRowId and updates the rest.
		/// </summary>
		[DataMember] 
		public TUserEntry[] UsersEntries;
		/// <summary>
		/// Entries whose rows UpdateDataSet is to delete. Each loading constructor starts this
		/// array empty, but the default constructor leaves both arrays null, so they must be set
		/// before UpdateDataSet, Delete or SetForeignKey runs.
		/// </summary>
		[DataMember] 
		public TUserEntry[] UsersDeletedEntries;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
	public TUserEnum() { }

	/// <summary>
		/// Constructor.
		/// Loads the TUserEnum from a DataSet.
		/// </summary>
		/// <param name="dataSet">a strong-typed DataSet</param>
public TUserEnum(DataSetUser dataSet) : this (dataSet, true) {}
		/// <summary>
		/// Wraps every row of dataSet.Users, in table order, in an entry built with the given
		/// forUpdate flag.
		/// </summary>
		public TUserEnum(DataSetUser dataSet, bool forUpdate) 
		{
			// Rows marked Deleted stay in Rows, and reading their columns in Init throws, so the
			// table must hold no deleted rows. Entries go into the inherited objectList first and
			// are then copied into UsersEntries, so both hold the same entries in the same order.
			for (int i = 0; i < dataSet.Users.Rows.Count; i++)
			{
				this.objectList.Add(new TUserEntry((DataSetUser.UsersRow)dataSet.Users.Rows[i], forUpdate));
			}
			// Example: three user rows give three entries in objectList and a three-element
			// UsersEntries with the same entries.
			this.UsersEntries = new TUserEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UsersEntries[i] = (TUserEntry)this.objectList[i];
			}
			// Nothing is marked for deletion at load time.
			this.UsersDeletedEntries = new TUserEntry[0];
		}
		/// <summary>
		/// Constructor.
		/// Loads the TUserEnum from a data row array.
		/// </summary>
		/// <param name="rows">a data row array</param>
		public TUserEnum(DataRow[] rows)
		{
			// Every element must be a UsersRow, or the cast fails with InvalidCastException. The
			// single-argument entry constructor binds each row, exactly as forUpdate true would.
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TUserEntry((DataSetUser.UsersRow)rows[i]));
			}
			this.UsersEntries = new TUserEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UsersEntries[i] = (TUserEntry)this.objectList[i];
			}
			this.UsersDeletedEntries = new TUserEntry[0];
		}
		/// <summary>
		/// Same as the constructor above, except that the forUpdate choice is passed to every
		/// entry.
		/// </summary>
		public TUserEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TUserEntry((DataSetUser.UsersRow)rows[i], forUpdate));
			}
			this.UsersEntries = new TUserEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UsersEntries[i] = (TUserEntry)this.objectList[i];
			}
			this.UsersDeletedEntries = new TUserEntry[0];
	}


		#endregion

		#region Methods

		/// <summary>
		/// Adds or modifies data rows in the strong-typed DataSet.
		/// </summary>
		/// <param name="ds">the DataSet to be modified</param>
	public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			// Adds and updates run before deletes. Example: entries A and B are bound, C has
			// Guid.Empty, and a bound D is in the deleted list. C is added to ds, A and B are
			// written into their bound rows, and then D and its children are deleted.
			for (int i = 0; i < this.UsersEntries.Length; i++)
			{
				// Guid.Empty marks an entry that was never bound, so it becomes a new row in ds.
				if (UsersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					UsersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is dropped; the call is made because it runs
					// ExecuteChanges. The bound row is updated in the data set that holds it,
					// which need not be ds.
					UsersEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.UsersDeletedEntries.Length; i++)
			{
				// An unbound deleted entry never had a row, so there is nothing to delete and it
				// is skipped.
				if (!UsersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					UsersDeletedEntries[i].Delete();
				}
			}
		}
	  
		/// <summary>
		/// Deletes the data rows of this TUserEnum.
		/// </summary>
	public virtual void Delete()
		{
			// Calls Delete on each entry in both arrays without a Guid.Empty test, so every entry
			// here must be bound; each entry deletes its children before its own row.
			for (int i = 0; i < UsersEntries.Length; i++)
			{
				UsersEntries[i].Delete();
			}
			for (int i = 0; i < UsersDeletedEntries.Length; i++)
			{
				UsersDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Updates the foreign key of the enumeration with the primary key of its bound data row.
		/// </summary>
	public virtual void SetForeignKey()
		{
	      // Forwards to each entry's SetForeignKey, which is virtual and has an empty body in
	      // TUserEntry, so only a subclass override gives the call an effect. UsersDeletedEntries
	      // is not visited.
	      for (int i = 0; i < UsersEntries.Length; i++)
	      {
	        UsersEntries[i].SetForeignKey();
	      }
      

    }

		#endregion
	}
}
