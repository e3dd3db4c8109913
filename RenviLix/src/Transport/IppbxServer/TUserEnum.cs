/*
 * Converts user rows of the typed DataSetUserView into serializable data-contract objects and
 * writes them back. TUserEnum holds an array of TUserEntry objects built from rows or from a whole
 * DataSet. Each entry copies every column into a value field, plus a null flag for nullable
 * columns, and carries four child collections built from the row's related rows. UpdateDataSet
 * walks the entries: an unbound entry becomes a new row through AddToDataSet, while a bound entry
 * finds its original row in DataRowStore.Instance by Guid and receives only the differing values.
 * Because binding goes through that store, a bound entry can only be written back while its row is
 * still registered there and still attached to its table.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;

namespace RenviLix.Transport.IppbxServer
{
	/// <summary>
	/// Serializable collection of user entries. UsersEntries holds the entries to add or update and
	/// UsersDeletedEntries holds the entries to remove. The constructors gather entries in
	/// objectList, which is inherited from TEnum, and then copy them into the serialized array.
	/// </summary>
	[DataContract]
	public class TUserEnum
						: TEnum
	{

		/// <summary>
		/// Entries for the user rows to add or update. After construction the array has one entry
		/// per input row, in the same order as the rows.
		/// </summary>
		[DataMember]
		public TUserEntry[] UsersEntries;

		/// <summary>
		/// Entries whose rows are to be removed. Every constructor here sets this to an empty
		/// array, so it only holds items if something assigns it after construction. UpdateDataSet
		/// deletes only the bound ones, while Delete calls Delete on every one.
		/// </summary>
		[DataMember]
		public TUserEntry[] UsersDeletedEntries;

		/// <summary>
		/// Leaves UsersEntries and UsersDeletedEntries null. UpdateDataSet and Delete read the
		/// Length of both arrays and SetForeignKey reads UsersEntries, so both arrays must be
		/// assigned before those methods are called.
		/// </summary>
		public TUserEnum()
		{
		}

		/// <summary>
		/// Uses forUpdate true, so every entry is registered in DataRowStore and can later update
		/// its source row.
		/// </summary>
		public TUserEnum(DataSetUserView dataSet)
			: this(dataSet, true)
		{
		}

		/// <summary>
		/// Builds one entry per row of dataSet.Users, in table order. With forUpdate true, each
		/// entry gets a Guid that points at its source row. With forUpdate false, each entry keeps
		/// Guid.Empty and is only a snapshot. For example, three rows with forUpdate false give
		/// three unbound entries, and passing them to UpdateDataSet adds three new rows instead of
		/// changing the originals.
		/// </summary>
		public TUserEnum(DataSetUserView dataSet, bool forUpdate)
		{
			// One counter serves both the staging loop and the copy loop.
			int i = 0;

			// Each row is cast to UsersRow, which is valid because the rows come from the typed
			// Users table itself.
			for(i=0; i < dataSet.Users.Rows.Count; i++) {
				objectList.Add(new TUserEntry((DataSetUserView.UsersRow)(dataSet.Users.Rows[i]), forUpdate));
			}
			// The array is sized from objectList after staging, and the array, not the list, is
			// what travels as a data member.
			UsersEntries = new TUserEntry[objectList.Count];

			for(i=0; i < objectList.Count; i++) {
				UsersEntries[i] = (TUserEntry)(objectList[i]);
			}

			// Max DB Concurrency (Update und Delete)
			UsersDeletedEntries = new TUserEntry[0];

		}// TUserEnum()

		/// <summary>
		/// Every element of rows must be a DataSetUserView.UsersRow, otherwise the cast throws
		/// InvalidCastException. This overload uses the single-argument TUserEntry constructor,
		/// which binds the entry (forUpdate true). An empty array gives an empty UsersEntries.
		/// </summary>
		public TUserEnum(DataRow[] rows)
		{
			int i = 0;

			for(i=0; i < rows.Length; i++) {
				// The single-argument entry constructor calls Init(row, true), so each row is
				// registered in DataRowStore.
				objectList.Add(new TUserEntry((DataSetUserView.UsersRow)(rows[i])));
			}
			// Copies the staged entries into the serialized array, as in the DataSet constructor.
			UsersEntries = new TUserEntry[objectList.Count];

			for(i=0; i < objectList.Count; i++) {
				UsersEntries[i] = (TUserEntry)(objectList[i]);
			}

			// Max DB Concurrency (Update und Delete)
			UsersDeletedEntries = new TUserEntry[0];

		}// TUserEnum()

		/// <summary>
		/// Same as the DataRow[] overload but lets the caller choose binding. It has the same
		/// (DataRow[], bool) shape that Init uses to build each child collection.
		/// </summary>
		public TUserEnum(DataRow[] rows, bool forUpdate)
		{
			int i = 0;

			for(i=0; i < rows.Length; i++) {
				// forUpdate is passed through to each entry, so the whole array is either bound or
				// unbound when built here.
				objectList.Add(new TUserEntry((DataSetUserView.UsersRow)(rows[i]), forUpdate));
			}
			// Array length equals rows.Length, since one entry was staged per row.
			UsersEntries = new TUserEntry[objectList.Count];

			for(i=0; i < objectList.Count; i++) {
				UsersEntries[i] = (TUserEntry)(objectList[i]);
			}

			// Max DB Concurrency (Update und Delete)
			UsersDeletedEntries = new TUserEntry[0];

		}// TUserEnum()

		/// <summary>
		/// Writes this collection into ds: first adds or updates UsersEntries, then removes
		/// UsersDeletedEntries. ds is passed by ref but not reassigned here; it is handed to
		/// AddToDataSet for new rows. Bound entries instead use the DataSet that owns their own
		/// stored row.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUserView ds)
		{
			int i = 0;

			// For a bound entry, GetBoundDataRow() with its default applyChanges true runs
			// ExecuteChanges on the stored row, so the call is made for that side effect and its
			// return value is ignored.
			for(i = 0; i < UsersEntries.Length; i++) {
				// Guid.Empty is the marker for "not yet bound"; Init binds an entry built from a
				// row for update.
				if(UsersEntries[i].m_DataRowId.Equals(Guid.Empty))
					UsersEntries[i].AddToDataSet(ref ds);
				else
					UsersEntries[i].GetBoundDataRow();
			}

			// Deletions run after the additions and updates.
			for(i = 0; i < UsersDeletedEntries.Length; i++) {
				// An unbound deleted entry has no stored row to resolve, so it is skipped instead
				// of being passed to Delete.
				if(!(UsersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty)))
					UsersDeletedEntries[i].Delete();
			}

		}// UpdateDataSet()

		/// <summary>
		/// Calls Delete on every entry in both arrays, with no check for Guid.Empty. Each entry
		/// resolves its row through GetBoundDataRow, applies pending values, deletes its child
		/// collections and then deletes its own row.
		/// </summary>
		public virtual void Delete()
		{
			int i = 0;

			// Live entries are deleted before the entries in UsersDeletedEntries.
			for(i = 0; i < UsersEntries.Length; i++)
				UsersEntries[i].Delete();

			for(i = 0; i < UsersDeletedEntries.Length; i++)
				UsersDeletedEntries[i].Delete();

		}// Delete()

		/// <summary>
		/// Forwards to each entry's parameterless SetForeignKey, whose body in TUserEntry is empty,
		/// so this call changes no entry unless a subclass overrides it. The child collections
		/// receive a key through SetForeignKey(int) in AddToDataSet instead.
		/// </summary>
		public virtual void SetForeignKey()
		{
			// Only UsersEntries is visited; deleted entries are not touched.
			for(int i = 0; i < UsersEntries.Length; i++)
				UsersEntries[i].SetForeignKey();
		}

		/// <summary>
		/// One user row flattened into public data members. m_DataRowId is the DataRowStore key of
		/// the source row, and Guid.Empty means unbound. A nullable column has a value field and a
		/// paired _Is_Null flag, and the flag, not the value, decides whether the column is null. A
		/// column read without a null check leaves its flag at false, and the value is copied
		/// directly in both directions.
		/// </summary>
		[DataContract]
		public class TUserEntry
		{

			// Declarations
			[DataMember]
			public Guid m_DataRowId;
			/// <summary>
			/// The four child collections are built in Init from the row's related rows, using the
			/// same forUpdate value. They stay null after the parameterless constructor, and every
			/// method here checks them for null before use.
			/// </summary>
			[DataMember]
			public TInternalNumberEnum m_TInternalNumberEnum;
			[DataMember]
			public TParallelCallEnum m_TParallelCallEnum;
			[DataMember]
			public TEnabledCRMRuleEnum m_TEnabledCRMRuleEnum;
			[DataMember]
			public TMobileIdentificationNumberEnum m_TMobileIdentificationNumberEnum;

			/// <summary>
			/// Set by Init from the source row and again by AddToDataSet from the newly added row.
			/// CreateDataRow does not write it back, so the row's own UserID comes from the table.
			/// </summary>
			[DataMember]
			public int
				m_UserID;
			[DataMember]
			public bool
				m_UserID_Is_Null;

			/// <summary>
			/// Read and written without a null check. ExecuteChanges calls m_Name.Equals, so a null
			/// m_Name makes it throw, reject the row's changes and rethrow.
			/// </summary>
			[DataMember]
			public String
				m_Name;
			[DataMember]
			public bool
				m_Name_Is_Null;

			/// <summary>
			/// The short columns follow the flag pattern. If ACDEnabled is NULL in the row, Init
			/// sets m_ACDEnabled_Is_Null true and leaves m_ACDEnabled at 0. CreateDataRow then
			/// calls SetACDEnabledNull instead of writing 0.
			/// </summary>
			[DataMember]
			public short
				m_ACDEnabled;
			[DataMember]
			public bool
				m_ACDEnabled_Is_Null;

			[DataMember]
			public short
				m_DefaultFwd;
			[DataMember]
			public bool
				m_DefaultFwd_Is_Null;

			[DataMember]
			public short
				m_SuppressOwnNumber;
			[DataMember]
			public bool
				m_SuppressOwnNumber_Is_Null;

			[DataMember]
			public short
				m_DelRedialListOnExit;
			[DataMember]
			public bool
				m_DelRedialListOnExit_Is_Null;

			[DataMember]
			public short
				m_DelPhoneCallListOnExit;
			[DataMember]
			public bool
				m_DelPhoneCallListOnExit_Is_Null;

			[DataMember]
			public short
				m_DelPhoneCBListOnExit;
			[DataMember]
			public bool
				m_DelPhoneCBListOnExit_Is_Null;

			[DataMember]
			public short
				m_SecondCallEnabled;
			[DataMember]
			public bool
				m_SecondCallEnabled_Is_Null;

			[DataMember]
			public short
				m_FwdSecCall;
			[DataMember]
			public bool
				m_FwdSecCall_Is_Null;

			[DataMember]
			public short
				m_EnablePhoneCallList;
			[DataMember]
			public bool
				m_EnablePhoneCallList_Is_Null;

			[DataMember]
			public short
				m_RedialImmediately;
			[DataMember]
			public bool
				m_RedialImmediately_Is_Null;

			[DataMember]
			public short
				m_DisableLCRForNextCall;
			[DataMember]
			public bool
				m_DisableLCRForNextCall_Is_Null;

			/// <summary>
			/// When non-null, this string is compared in ExecuteChanges with string.Equals, which
			/// is ordinal and case-sensitive, so "12" versus "12 " or a change of letter case both
			/// count as a difference.
			/// </summary>
			[DataMember]
			public String
				m_DefaultFwdNum;
			[DataMember]
			public bool
				m_DefaultFwdNum_Is_Null;

			/// <summary>
			/// An int column with a null flag. When null, the field holds 0 and the flag alone
			/// tells 0 from NULL.
			/// </summary>
			[DataMember]
			public int
				m_MaxRedialListLen;
			[DataMember]
			public bool
				m_MaxRedialListLen_Is_Null;

			[DataMember]
			public int
				m_MaxPhoneCallListLen;
			[DataMember]
			public bool
				m_MaxPhoneCallListLen_Is_Null;

			[DataMember]
			public String
				m_ScriptPath;
			[DataMember]
			public bool
				m_ScriptPath_Is_Null;

			[DataMember]
			public String
				m_Comment;
			[DataMember]
			public bool
				m_Comment_Is_Null;

			[DataMember]
			public String
				m_EMailAddr;
			[DataMember]
			public bool
				m_EMailAddr_Is_Null;

			[DataMember]
			public String
				m_ShortName;
			[DataMember]
			public bool
				m_ShortName_Is_Null;

			/// <summary>
			/// m_Locked is copied directly in all three directions, so m_Locked_Is_Null keeps its
			/// default false.
			/// </summary>
			[DataMember]
			public bool
				m_Locked;
			[DataMember]
			public bool
				m_Locked_Is_Null;

			[DataMember]
			public String
				m_ObleRoPin;
			[DataMember]
			public bool
				m_ObleRoPin_Is_Null;

			[DataMember]
			public bool
				m_AutoLogin;
			[DataMember]
			public bool
				m_AutoLogin_Is_Null;

			[DataMember]
			public String
				m_AutoLoginPhone;
			[DataMember]
			public bool
				m_AutoLoginPhone_Is_Null;

			/// <summary>
			/// A byte column under the same flag rule; the value stays 0 when the row holds NULL.
			/// </summary>
			[DataMember]
			public byte
				m_AutoLoginEndpoint;
			[DataMember]
			public bool
				m_AutoLoginEndpoint_Is_Null;

			[DataMember]
			public short
				m_FwdOnBusy;
			[DataMember]
			public bool
				m_FwdOnBusy_Is_Null;

			[DataMember]
			public short
				m_FwdOnNoAnswer;
			[DataMember]
			public bool
				m_FwdOnNoAnswer_Is_Null;

			[DataMember]
			public String
				m_FwdOnBusyNumber;
			[DataMember]
			public bool
				m_FwdOnBusyNumber_Is_Null;

			[DataMember]
			public String
				m_FwdOnNoAnswerNumber;
			[DataMember]
			public bool
				m_FwdOnNoAnswerNumber_Is_Null;

			[DataMember]
			public int
				m_FwdOnNoAnswerTimeout;
			[DataMember]
			public bool
				m_FwdOnNoAnswerTimeout_Is_Null;

			[DataMember]
			public String
				m_VoiceMailFile;
			[DataMember]
			public bool
				m_VoiceMailFile_Is_Null;

			[DataMember]
			public int
				m_MaxVoiceMailRecLen;
			[DataMember]
			public bool
				m_MaxVoiceMailRecLen_Is_Null;

			[DataMember]
			public String
				m_H323Alias;
			[DataMember]
			public bool
				m_H323Alias_Is_Null;

			[DataMember]
			public bool
				m_H323LoginAllowed;
			[DataMember]
			public bool
				m_H323LoginAllowed_Is_Null;

			[DataMember]
			public int
				m_CurrentUserSituation;
			[DataMember]
			public bool
				m_CurrentUserSituation_Is_Null;

			/// <summary>
			/// NewVoicemail is copied without a null check, so this flag stays false.
			/// </summary>
			[DataMember]
			public int
				m_NewVoicemail;
			[DataMember]
			public bool
				m_NewVoicemail_Is_Null;

			[DataMember]
			public byte
				m_FaxType;
			[DataMember]
			public bool
				m_FaxType_Is_Null;

			[DataMember]
			public String
				m_ExchangeMailbox;
			[DataMember]
			public bool
				m_ExchangeMailbox_Is_Null;

			[DataMember]
			public String
				m_ExchangeMailboxID;
			[DataMember]
			public bool
				m_ExchangeMailboxID_Is_Null;

			/// <summary>
			/// When the column is NULL, the field keeps default(DateTime), which is
			/// DateTime.MinValue, and only the flag marks it as absent.
			/// </summary>
			[DataMember]
			public DateTime
				m_LastFailedPINAuth;
			[DataMember]
			public bool
				m_LastFailedPINAuth_Is_Null;

			[DataMember]
			public int
				m_NumFailedPINAuth;
			[DataMember]
			public bool
				m_NumFailedPINAuth_Is_Null;

			[DataMember]
			public bool
				m_CodecG711;
			[DataMember]
			public bool
				m_CodecG711_Is_Null;

			[DataMember]
			public bool
				m_CodecT38;
			[DataMember]
			public bool
				m_CodecT38_Is_Null;

			[DataMember]
			public DateTime
				m_LoginTime;
			[DataMember]
			public bool
				m_LoginTime_Is_Null;

			[DataMember]
			public bool
				m_CodecG729;
			[DataMember]
			public bool
				m_CodecG729_Is_Null;

			[DataMember]
			public bool
				m_ConferenceUser;
			[DataMember]
			public bool
				m_ConferenceUser_Is_Null;

			[DataMember]
			public byte
				m_RecordingCodec;
			[DataMember]
			public bool
				m_RecordingCodec_Is_Null;

			[DataMember]
			public bool
				m_SIPLoginAllowed;
			[DataMember]
			public bool
				m_SIPLoginAllowed_Is_Null;

			[DataMember]
			public byte
				m_SIPAuthMode;
			[DataMember]
			public bool
				m_SIPAuthMode_Is_Null;

			[DataMember]
			public byte
				m_LoginDeviceType;
			[DataMember]
			public bool
				m_LoginDeviceType_Is_Null;

			/// <summary>
			/// The ProfileID, LocationID, FeatureProfileID and AdminProfileID columns are copied
			/// directly, with no null handling, by Init, CreateDataRow and ExecuteChanges.
			/// </summary>
			[DataMember]
			public int
				m_ProfileID;
			[DataMember]
			public bool
				m_ProfileID_Is_Null;

			[DataMember]
			public int
				m_LocationID;
			[DataMember]
			public bool
				m_LocationID_Is_Null;

			[DataMember]
			public int
				m_FeatureProfileID;
			[DataMember]
			public bool
				m_FeatureProfileID_Is_Null;

			[DataMember]
			public bool
				m_WindowsLoginAllowed;
			[DataMember]
			public bool
				m_WindowsLoginAllowed_Is_Null;

			[DataMember]
			public int
				m_AdminProfileID;
			[DataMember]
			public bool
				m_AdminProfileID_Is_Null;

			[DataMember]
			public bool
				m_RIEnabled;
			[DataMember]
			public bool
				m_RIEnabled_Is_Null;

			[DataMember]
			public String
				m_RIServername;
			[DataMember]
			public bool
				m_RIServername_Is_Null;

			[DataMember]
			public String
				m_RIUsername;
			[DataMember]
			public bool
				m_RIUsername_Is_Null;

			/// <summary>
			/// A byte-array column. ExecuteChanges compares arrays with Equals, which for arrays is
			/// reference equality, so a different array instance with the same bytes still counts
			/// as a change.
			/// </summary>
			[DataMember]
			public byte[]
				m_RIPassword;
			[DataMember]
			public bool
				m_RIPassword_Is_Null;

			[DataMember]
			public String
				m_RIFolder;
			[DataMember]
			public bool
				m_RIFolder_Is_Null;

			[DataMember]
			public bool
				m_RIUseSSL;
			[DataMember]
			public bool
				m_RIUseSSL_Is_Null;

			[DataMember]
			public bool
				m_RIUsePIN;
			[DataMember]
			public bool
				m_RIUsePIN_Is_Null;

			[DataMember]
			public byte[]
				m_RIPIN;
			[DataMember]
			public bool
				m_RIPIN_Is_Null;

			[DataMember]
			public bool
				m_RIUseFromAddress;
			[DataMember]
			public bool
				m_RIUseFromAddress_Is_Null;

			[DataMember]
			public bool
				m_EnableParallelCalls;
			[DataMember]
			public bool
				m_EnableParallelCalls_Is_Null;

			[DataMember]
			public bool
				m_MobileExtensionEnabled;
			[DataMember]
			public bool
				m_MobileExtensionEnabled_Is_Null;

			[DataMember]
			public String
				m_NumberMobilePhone;
			[DataMember]
			public bool
				m_NumberMobilePhone_Is_Null;

			/// <summary>
			/// A Guid column with a null flag. Guid.Equals compares values, so equal Guids are not
			/// rewritten.
			/// </summary>
			[DataMember]
			public Guid
				m_LoginID;
			[DataMember]
			public bool
				m_LoginID_Is_Null;

			[DataMember]
			public bool
				m_IpPbxLoginAllowed;
			[DataMember]
			public bool
				m_IpPbxLoginAllowed_Is_Null;

			[DataMember]
			public byte[]
				m_IpPbxPassword;
			[DataMember]
			public bool
				m_IpPbxPassword_Is_Null;

			/// <summary>
			/// A byte-array column handled like m_RIPassword in Init, CreateDataRow and
			/// ExecuteChanges.
			/// </summary>
			[DataMember]
			public byte[]
				m_PSK_D;
			[DataMember]
			public bool
				m_PSK_D_Is_Null;

			[DataMember]
			public byte[]
				m_PSK_S;
			[DataMember]
			public bool
				m_PSK_S_Is_Null;

			[DataMember]
			public bool
				m_CodecG722;
			[DataMember]
			public bool
				m_CodecG722_Is_Null;

			/// <summary>
			/// Copied directly in every direction, like the other non-nullable short columns.
			/// </summary>
			[DataMember]
			public short
				m_MediaEncryptionType;
			[DataMember]
			public bool
				m_MediaEncryptionType_Is_Null;

			[DataMember]
			public bool
				m_CodecTransparent;
			[DataMember]
			public bool
				m_CodecTransparent_Is_Null;

			[DataMember]
			public bool
				m_NoSupportOfInitialInvitesWithG711AndT38;
			[DataMember]
			public bool
				m_NoSupportOfInitialInvitesWithG711AndT38_Is_Null;

			[DataMember]
			public bool
				m_SupportsFaxmethod3;
			[DataMember]
			public bool
				m_SupportsFaxmethod3_Is_Null;

			[DataMember]
			public bool
				m_CodecG711_A_law;
			[DataMember]
			public bool
				m_CodecG711_A_law_Is_Null;

			[DataMember]
			public short
				m_CodecPreferenceMode;
			[DataMember]
			public bool
				m_CodecPreferenceMode_Is_Null;

			[DataMember]
			public bool
				m_UseServerDefaultCodecs;
			[DataMember]
			public bool
				m_UseServerDefaultCodecs_Is_Null;

			[DataMember]
			public String
				m_ControlledNumber;
			[DataMember]
			public bool
				m_ControlledNumber_Is_Null;

			[DataMember]
			public bool
				m_EnableDeliveryTo3pcc;
			[DataMember]
			public bool
				m_EnableDeliveryTo3pcc_Is_Null;

			[DataMember]
			public bool
				m_UseAsSystemPhone;
			[DataMember]
			public bool
				m_UseAsSystemPhone_Is_Null;

			[DataMember]
			public bool
				m_Use3pccAllowed;
			[DataMember]
			public bool
				m_Use3pccAllowed_Is_Null;

			// Initialisations

			public TUserEntry()
			{
			}

			/// <summary>
			/// Binds the entry to dataRow through Init(dataRow, true).
			/// </summary>
			public TUserEntry(DataSetUserView.UsersRow dataRow)
			{
				Init(dataRow, true);

			}// TUserEntry()

			/// <summary>
			/// forUpdate chooses between a bound entry that can update its row later and an unbound
			/// snapshot.
			/// </summary>
			public TUserEntry(DataSetUserView.UsersRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);

			}// TUserEntry()

			/// <summary>
			/// The single-argument overload binds, matching the single-argument constructor.
			/// </summary>
			public virtual void Init(DataSetUserView.UsersRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Fills the entry from dataRow in three steps. First it optionally registers the row
			/// in DataRowStore, then copies each column, then builds the child collections.
			/// Registration stores the Guid returned by DataRowStore.Instance.Add, and
			/// GetBoundDataRow, GetBoundDataSet and Delete later use that Guid to find this same
			/// row. Unbound entries get Guid.Empty, which UpdateDataSet treats as "add as new row".
			/// </summary>
			public virtual void Init(DataSetUserView.UsersRow dataRow, bool forUpdate)
			{
				//Database
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				// UserID and Name are read without a null check and their flags are not set.
				m_UserID = dataRow.UserID;
				m_Name = dataRow.Name;
				// The flag is always written, and the value only when non-null. A value field set
				// by an earlier Init therefore keeps that older value when the column is now NULL,
				// but the flag overrides it.
				m_ACDEnabled_Is_Null = dataRow.IsACDEnabledNull();
				if(!dataRow.IsACDEnabledNull())
					m_ACDEnabled = dataRow.ACDEnabled;
				m_DefaultFwd_Is_Null = dataRow.IsDefaultFwdNull();
				if(!dataRow.IsDefaultFwdNull())
					m_DefaultFwd = dataRow.DefaultFwd;
				m_SuppressOwnNumber_Is_Null = dataRow.IsSuppressOwnNumberNull();
				if(!dataRow.IsSuppressOwnNumberNull())
					m_SuppressOwnNumber = dataRow.SuppressOwnNumber;
				m_DelRedialListOnExit_Is_Null = dataRow.IsDelRedialListOnExitNull();
				if(!dataRow.IsDelRedialListOnExitNull())
					m_DelRedialListOnExit = dataRow.DelRedialListOnExit;
				m_DelPhoneCallListOnExit_Is_Null = dataRow.IsDelPhoneCallListOnExitNull();
				if(!dataRow.IsDelPhoneCallListOnExitNull())
					m_DelPhoneCallListOnExit = dataRow.DelPhoneCallListOnExit;
				m_DelPhoneCBListOnExit_Is_Null = dataRow.IsDelPhoneCBListOnExitNull();
				if(!dataRow.IsDelPhoneCBListOnExitNull())
					m_DelPhoneCBListOnExit = dataRow.DelPhoneCBListOnExit;
				m_SecondCallEnabled_Is_Null = dataRow.IsSecondCallEnabledNull();
				if(!dataRow.IsSecondCallEnabledNull())
					m_SecondCallEnabled = dataRow.SecondCallEnabled;
				m_FwdSecCall_Is_Null = dataRow.IsFwdSecCallNull();
				if(!dataRow.IsFwdSecCallNull())
					m_FwdSecCall = dataRow.FwdSecCall;
				m_EnablePhoneCallList_Is_Null = dataRow.IsEnablePhoneCallListNull();
				if(!dataRow.IsEnablePhoneCallListNull())
					m_EnablePhoneCallList = dataRow.EnablePhoneCallList;
				m_RedialImmediately_Is_Null = dataRow.IsRedialImmediatelyNull();
				if(!dataRow.IsRedialImmediatelyNull())
					m_RedialImmediately = dataRow.RedialImmediately;
				m_DisableLCRForNextCall_Is_Null = dataRow.IsDisableLCRForNextCallNull();
				if(!dataRow.IsDisableLCRForNextCallNull())
					m_DisableLCRForNextCall = dataRow.DisableLCRForNextCall;
				// String columns follow the same rule; a NULL column leaves the field null or at
				// its previous value, with the flag true.
				m_DefaultFwdNum_Is_Null = dataRow.IsDefaultFwdNumNull();
				if(!dataRow.IsDefaultFwdNumNull())
					m_DefaultFwdNum = dataRow.DefaultFwdNum;
				m_MaxRedialListLen_Is_Null = dataRow.IsMaxRedialListLenNull();
				if(!dataRow.IsMaxRedialListLenNull())
					m_MaxRedialListLen = dataRow.MaxRedialListLen;
				m_MaxPhoneCallListLen_Is_Null = dataRow.IsMaxPhoneCallListLenNull();
				if(!dataRow.IsMaxPhoneCallListLenNull())
					m_MaxPhoneCallListLen = dataRow.MaxPhoneCallListLen;
				m_ScriptPath_Is_Null = dataRow.IsScriptPathNull();
				if(!dataRow.IsScriptPathNull())
					m_ScriptPath = dataRow.ScriptPath;
				m_Comment_Is_Null = dataRow.IsCommentNull();
				if(!dataRow.IsCommentNull())
					m_Comment = dataRow.Comment;
				m_EMailAddr_Is_Null = dataRow.IsEMailAddrNull();
				if(!dataRow.IsEMailAddrNull())
					m_EMailAddr = dataRow.EMailAddr;
				m_ShortName_Is_Null = dataRow.IsShortNameNull();
				if(!dataRow.IsShortNameNull())
					m_ShortName = dataRow.ShortName;
				// Locked is read directly and its flag is left unset.
				m_Locked = dataRow.Locked;
				m_ObleRoPin_Is_Null = dataRow.IsObleRoPinNull();
				if(!dataRow.IsObleRoPinNull())
					m_ObleRoPin = dataRow.ObleRoPin;
				// AutoLogin is read directly and its flag is left unset.
				m_AutoLogin = dataRow.AutoLogin;
				m_AutoLoginPhone_Is_Null = dataRow.IsAutoLoginPhoneNull();
				if(!dataRow.IsAutoLoginPhoneNull())
					m_AutoLoginPhone = dataRow.AutoLoginPhone;
				m_AutoLoginEndpoint_Is_Null = dataRow.IsAutoLoginEndpointNull();
				if(!dataRow.IsAutoLoginEndpointNull())
					m_AutoLoginEndpoint = dataRow.AutoLoginEndpoint;
				m_FwdOnBusy_Is_Null = dataRow.IsFwdOnBusyNull();
				if(!dataRow.IsFwdOnBusyNull())
					m_FwdOnBusy = dataRow.FwdOnBusy;
				m_FwdOnNoAnswer_Is_Null = dataRow.IsFwdOnNoAnswerNull();
				if(!dataRow.IsFwdOnNoAnswerNull())
					m_FwdOnNoAnswer = dataRow.FwdOnNoAnswer;
				m_FwdOnBusyNumber_Is_Null = dataRow.IsFwdOnBusyNumberNull();
				if(!dataRow.IsFwdOnBusyNumberNull())
					m_FwdOnBusyNumber = dataRow.FwdOnBusyNumber;
				m_FwdOnNoAnswerNumber_Is_Null = dataRow.IsFwdOnNoAnswerNumberNull();
				if(!dataRow.IsFwdOnNoAnswerNumberNull())
					m_FwdOnNoAnswerNumber = dataRow.FwdOnNoAnswerNumber;
				m_FwdOnNoAnswerTimeout_Is_Null = dataRow.IsFwdOnNoAnswerTimeoutNull();
				if(!dataRow.IsFwdOnNoAnswerTimeoutNull())
					m_FwdOnNoAnswerTimeout = dataRow.FwdOnNoAnswerTimeout;
				m_VoiceMailFile_Is_Null = dataRow.IsVoiceMailFileNull();
				if(!dataRow.IsVoiceMailFileNull())
					m_VoiceMailFile = dataRow.VoiceMailFile;
				m_MaxVoiceMailRecLen_Is_Null = dataRow.IsMaxVoiceMailRecLenNull();
				if(!dataRow.IsMaxVoiceMailRecLenNull())
					m_MaxVoiceMailRecLen = dataRow.MaxVoiceMailRecLen;
				m_H323Alias_Is_Null = dataRow.IsH323AliasNull();
				if(!dataRow.IsH323AliasNull())
					m_H323Alias = dataRow.H323Alias;
				// H323LoginAllowed is read directly and its flag is left unset.
				m_H323LoginAllowed = dataRow.H323LoginAllowed;
				m_CurrentUserSituation_Is_Null = dataRow.IsCurrentUserSituationNull();
				if(!dataRow.IsCurrentUserSituationNull())
					m_CurrentUserSituation = dataRow.CurrentUserSituation;
				// NewVoicemail and FaxType are read directly, as are the later direct reads
				// without a flag.
				m_NewVoicemail = dataRow.NewVoicemail;
				m_FaxType = dataRow.FaxType;
				m_ExchangeMailbox_Is_Null = dataRow.IsExchangeMailboxNull();
				if(!dataRow.IsExchangeMailboxNull())
					m_ExchangeMailbox = dataRow.ExchangeMailbox;
				m_ExchangeMailboxID_Is_Null = dataRow.IsExchangeMailboxIDNull();
				if(!dataRow.IsExchangeMailboxIDNull())
					m_ExchangeMailboxID = dataRow.ExchangeMailboxID;
				// For a NULL column the DateTime field is left untouched and only the flag records
				// NULL.
				m_LastFailedPINAuth_Is_Null = dataRow.IsLastFailedPINAuthNull();
				if(!dataRow.IsLastFailedPINAuthNull())
					m_LastFailedPINAuth = dataRow.LastFailedPINAuth;
				m_NumFailedPINAuth_Is_Null = dataRow.IsNumFailedPINAuthNull();
				if(!dataRow.IsNumFailedPINAuthNull())
					m_NumFailedPINAuth = dataRow.NumFailedPINAuth;
				// The codec flags here are plain bool copies with no null check.
				m_CodecG711 = dataRow.CodecG711;
				m_CodecT38 = dataRow.CodecT38;
				m_LoginTime_Is_Null = dataRow.IsLoginTimeNull();
				if(!dataRow.IsLoginTimeNull())
					m_LoginTime = dataRow.LoginTime;
				m_CodecG729 = dataRow.CodecG729;
				m_ConferenceUser = dataRow.ConferenceUser;
				m_RecordingCodec_Is_Null = dataRow.IsRecordingCodecNull();
				if(!dataRow.IsRecordingCodecNull())
					m_RecordingCodec = dataRow.RecordingCodec;
				// From SIPLoginAllowed through AdminProfileID every column is copied directly.
				m_SIPLoginAllowed = dataRow.SIPLoginAllowed;
				m_SIPAuthMode = dataRow.SIPAuthMode;
				m_LoginDeviceType = dataRow.LoginDeviceType;
				m_ProfileID = dataRow.ProfileID;
				m_LocationID = dataRow.LocationID;
				m_FeatureProfileID = dataRow.FeatureProfileID;
				m_WindowsLoginAllowed = dataRow.WindowsLoginAllowed;
				m_AdminProfileID = dataRow.AdminProfileID;
				m_RIEnabled_Is_Null = dataRow.IsRIEnabledNull();
				if(!dataRow.IsRIEnabledNull())
					m_RIEnabled = dataRow.RIEnabled;
				m_RIServername_Is_Null = dataRow.IsRIServernameNull();
				if(!dataRow.IsRIServernameNull())
					m_RIServername = dataRow.RIServername;
				m_RIUsername_Is_Null = dataRow.IsRIUsernameNull();
				if(!dataRow.IsRIUsernameNull())
					m_RIUsername = dataRow.RIUsername;
				// Byte-array columns are taken from the row's typed getter only when non-null.
				m_RIPassword_Is_Null = dataRow.IsRIPasswordNull();
				if(!dataRow.IsRIPasswordNull())
					m_RIPassword = dataRow.RIPassword;
				m_RIFolder_Is_Null = dataRow.IsRIFolderNull();
				if(!dataRow.IsRIFolderNull())
					m_RIFolder = dataRow.RIFolder;
				m_RIUseSSL_Is_Null = dataRow.IsRIUseSSLNull();
				if(!dataRow.IsRIUseSSLNull())
					m_RIUseSSL = dataRow.RIUseSSL;
				m_RIUsePIN_Is_Null = dataRow.IsRIUsePINNull();
				if(!dataRow.IsRIUsePINNull())
					m_RIUsePIN = dataRow.RIUsePIN;
				m_RIPIN_Is_Null = dataRow.IsRIPINNull();
				if(!dataRow.IsRIPINNull())
					m_RIPIN = dataRow.RIPIN;
				m_RIUseFromAddress_Is_Null = dataRow.IsRIUseFromAddressNull();
				if(!dataRow.IsRIUseFromAddressNull())
					m_RIUseFromAddress = dataRow.RIUseFromAddress;
				m_EnableParallelCalls_Is_Null = dataRow.IsEnableParallelCallsNull();
				if(!dataRow.IsEnableParallelCallsNull())
					m_EnableParallelCalls = dataRow.EnableParallelCalls;
				// MobileExtensionEnabled is read directly and its flag is left unset.
				m_MobileExtensionEnabled = dataRow.MobileExtensionEnabled;
				m_NumberMobilePhone_Is_Null = dataRow.IsNumberMobilePhoneNull();
				if(!dataRow.IsNumberMobilePhoneNull())
					m_NumberMobilePhone = dataRow.NumberMobilePhone;
				m_LoginID_Is_Null = dataRow.IsLoginIDNull();
				if(!dataRow.IsLoginIDNull())
					m_LoginID = dataRow.LoginID;
				// IpPbxLoginAllowed is read directly and its flag is left unset.
				m_IpPbxLoginAllowed = dataRow.IpPbxLoginAllowed;
				m_IpPbxPassword_Is_Null = dataRow.IsIpPbxPasswordNull();
				if(!dataRow.IsIpPbxPasswordNull())
					m_IpPbxPassword = dataRow.IpPbxPassword;
				m_PSK_D_Is_Null = dataRow.IsPSK_DNull();
				if(!dataRow.IsPSK_DNull())
					m_PSK_D = dataRow.PSK_D;
				m_PSK_S_Is_Null = dataRow.IsPSK_SNull();
				if(!dataRow.IsPSK_SNull())
					m_PSK_S = dataRow.PSK_S;
				// The codec, encryption and preference columns here are copied directly with no
				// null flags.
				m_CodecG722 = dataRow.CodecG722;
				m_MediaEncryptionType = dataRow.MediaEncryptionType;
				m_CodecTransparent = dataRow.CodecTransparent;
				m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;
				m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;
				m_CodecG711_A_law = dataRow.CodecG711_A_law;
				m_CodecPreferenceMode = dataRow.CodecPreferenceMode;
				m_UseServerDefaultCodecs = dataRow.UseServerDefaultCodecs;
				m_ControlledNumber_Is_Null = dataRow.IsControlledNumberNull();
				if(!dataRow.IsControlledNumberNull())
					m_ControlledNumber = dataRow.ControlledNumber;
				m_EnableDeliveryTo3pcc_Is_Null = dataRow.IsEnableDeliveryTo3pccNull();
				if(!dataRow.IsEnableDeliveryTo3pccNull())
					m_EnableDeliveryTo3pcc = dataRow.EnableDeliveryTo3pcc;
				m_UseAsSystemPhone_Is_Null = dataRow.IsUseAsSystemPhoneNull();
				if(!dataRow.IsUseAsSystemPhoneNull())
					m_UseAsSystemPhone = dataRow.UseAsSystemPhone;
				m_Use3pccAllowed_Is_Null = dataRow.IsUse3pccAllowedNull();
				if(!dataRow.IsUse3pccAllowedNull())
					m_Use3pccAllowed = dataRow.Use3pccAllowed;
				// Relations
				TInternalNumberEnum tInternalNumberEnum;
				// Gets the related internal-number rows of this user row through the typed
				// DataSet's relation accessor; the result can be empty.
				DataRow[] drInternalNumbers = dataRow.GetInternalNumbersRows();
				// The child collection gets the same forUpdate value, so its entries are bound
				// exactly when this entry is bound.
				tInternalNumberEnum = new TInternalNumberEnum(drInternalNumbers, forUpdate);
				m_TInternalNumberEnum = tInternalNumberEnum;
				TParallelCallEnum tParallelCallEnum;
				// Parallel-call child rows are handled the same way as internal numbers.
				DataRow[] drParallelCalls = dataRow.GetParallelCallsRows();
				tParallelCallEnum = new TParallelCallEnum(drParallelCalls, forUpdate);
				m_TParallelCallEnum = tParallelCallEnum;
				TEnabledCRMRuleEnum tEnabledCRMRuleEnum;
				// Enabled CRM rule child rows are handled the same way.
				DataRow[] drEnabledCRMRules = dataRow.GetEnabledCRMRulesRows();
				tEnabledCRMRuleEnum = new TEnabledCRMRuleEnum(drEnabledCRMRules, forUpdate);
				m_TEnabledCRMRuleEnum = tEnabledCRMRuleEnum;
				TMobileIdentificationNumberEnum tMobileIdentificationNumberEnum;
				// Mobile identification number child rows are handled the same way, and this is
				// the last step of Init.
				DataRow[] drMobileIdentificationNumbers = dataRow.GetMobileIdentificationNumbersRows();
				tMobileIdentificationNumberEnum = new TMobileIdentificationNumberEnum(drMobileIdentificationNumbers, forUpdate);
				m_TMobileIdentificationNumberEnum = tMobileIdentificationNumberEnum;
			}

			/// <summary>
			/// Builds a new row in dataTable from this entry and returns it without adding it to
			/// the table. UserID is not assigned, so the row keeps the value the table gives it.
			/// Each null flag becomes a SetXNull call, and each other field is assigned. Callers
			/// add the row themselves, as AddToDataSet does, or use it on its own, as
			/// GetUnboundDataRow does.
			/// </summary>
			public virtual DataSetUserView.UsersRow CreateDataRow(
				DataSetUserView.UsersDataTable dataTable
			)
			{
				DataSetUserView.UsersRow dataRow;
				// NewUsersRow creates a row with the table's schema and defaults, detached until
				// it is added.
				dataRow = dataTable.NewUsersRow();
				// Name is assigned without a null check, matching how Init reads it.
				dataRow.Name = m_Name;
				// Each flag-guarded pair writes either NULL or the stored value, never both.
				if(m_ACDEnabled_Is_Null)
					dataRow.SetACDEnabledNull();
				else
					dataRow.ACDEnabled = m_ACDEnabled;
				if(m_DefaultFwd_Is_Null)
					dataRow.SetDefaultFwdNull();
				else
					dataRow.DefaultFwd = m_DefaultFwd;
				if(m_SuppressOwnNumber_Is_Null)
					dataRow.SetSuppressOwnNumberNull();
				else
					dataRow.SuppressOwnNumber = m_SuppressOwnNumber;
				if(m_DelRedialListOnExit_Is_Null)
					dataRow.SetDelRedialListOnExitNull();
				else
					dataRow.DelRedialListOnExit = m_DelRedialListOnExit;
				if(m_DelPhoneCallListOnExit_Is_Null)
					dataRow.SetDelPhoneCallListOnExitNull();
				else
					dataRow.DelPhoneCallListOnExit = m_DelPhoneCallListOnExit;
				if(m_DelPhoneCBListOnExit_Is_Null)
					dataRow.SetDelPhoneCBListOnExitNull();
				else
					dataRow.DelPhoneCBListOnExit = m_DelPhoneCBListOnExit;
				if(m_SecondCallEnabled_Is_Null)
					dataRow.SetSecondCallEnabledNull();
				else
					dataRow.SecondCallEnabled = m_SecondCallEnabled;
				if(m_FwdSecCall_Is_Null)
					dataRow.SetFwdSecCallNull();
				else
					dataRow.FwdSecCall = m_FwdSecCall;
				if(m_EnablePhoneCallList_Is_Null)
					dataRow.SetEnablePhoneCallListNull();
				else
					dataRow.EnablePhoneCallList = m_EnablePhoneCallList;
				if(m_RedialImmediately_Is_Null)
					dataRow.SetRedialImmediatelyNull();
				else
					dataRow.RedialImmediately = m_RedialImmediately;
				if(m_DisableLCRForNextCall_Is_Null)
					dataRow.SetDisableLCRForNextCallNull();
				else
					dataRow.DisableLCRForNextCall = m_DisableLCRForNextCall;
				if(m_DefaultFwdNum_Is_Null)
					dataRow.SetDefaultFwdNumNull();
				else
					dataRow.DefaultFwdNum = m_DefaultFwdNum;
				if(m_MaxRedialListLen_Is_Null)
					dataRow.SetMaxRedialListLenNull();
				else
					dataRow.MaxRedialListLen = m_MaxRedialListLen;
				if(m_MaxPhoneCallListLen_Is_Null)
					dataRow.SetMaxPhoneCallListLenNull();
				else
					dataRow.MaxPhoneCallListLen = m_MaxPhoneCallListLen;
				if(m_ScriptPath_Is_Null)
					dataRow.SetScriptPathNull();
				else
					dataRow.ScriptPath = m_ScriptPath;
				if(m_Comment_Is_Null)
					dataRow.SetCommentNull();
				else
					dataRow.Comment = m_Comment;
				if(m_EMailAddr_Is_Null)
					dataRow.SetEMailAddrNull();
				else
					dataRow.EMailAddr = m_EMailAddr;
				if(m_ShortName_Is_Null)
					dataRow.SetShortNameNull();
				else
					dataRow.ShortName = m_ShortName;
				// Locked is assigned directly with no null handling.
				dataRow.Locked = m_Locked;
				if(m_ObleRoPin_Is_Null)
					dataRow.SetObleRoPinNull();
				else
					dataRow.ObleRoPin = m_ObleRoPin;
				dataRow.AutoLogin = m_AutoLogin;
				if(m_AutoLoginPhone_Is_Null)
					dataRow.SetAutoLoginPhoneNull();
				else
					dataRow.AutoLoginPhone = m_AutoLoginPhone;
				if(m_AutoLoginEndpoint_Is_Null)
					dataRow.SetAutoLoginEndpointNull();
				else
					dataRow.AutoLoginEndpoint = m_AutoLoginEndpoint;
				if(m_FwdOnBusy_Is_Null)
					dataRow.SetFwdOnBusyNull();
				else
					dataRow.FwdOnBusy = m_FwdOnBusy;
				if(m_FwdOnNoAnswer_Is_Null)
					dataRow.SetFwdOnNoAnswerNull();
				else
					dataRow.FwdOnNoAnswer = m_FwdOnNoAnswer;
				if(m_FwdOnBusyNumber_Is_Null)
					dataRow.SetFwdOnBusyNumberNull();
				else
					dataRow.FwdOnBusyNumber = m_FwdOnBusyNumber;
				if(m_FwdOnNoAnswerNumber_Is_Null)
					dataRow.SetFwdOnNoAnswerNumberNull();
				else
					dataRow.FwdOnNoAnswerNumber = m_FwdOnNoAnswerNumber;
				if(m_FwdOnNoAnswerTimeout_Is_Null)
					dataRow.SetFwdOnNoAnswerTimeoutNull();
				else
					dataRow.FwdOnNoAnswerTimeout = m_FwdOnNoAnswerTimeout;
				if(m_VoiceMailFile_Is_Null)
					dataRow.SetVoiceMailFileNull();
				else
					dataRow.VoiceMailFile = m_VoiceMailFile;
				if(m_MaxVoiceMailRecLen_Is_Null)
					dataRow.SetMaxVoiceMailRecLenNull();
				else
					dataRow.MaxVoiceMailRecLen = m_MaxVoiceMailRecLen;
				if(m_H323Alias_Is_Null)
					dataRow.SetH323AliasNull();
				else
					dataRow.H323Alias = m_H323Alias;
				dataRow.H323LoginAllowed = m_H323LoginAllowed;
				if(m_CurrentUserSituation_Is_Null)
					dataRow.SetCurrentUserSituationNull();
				else
					dataRow.CurrentUserSituation = m_CurrentUserSituation;
				// NewVoicemail and FaxType are assigned directly, mirroring Init.
				dataRow.NewVoicemail = m_NewVoicemail;
				dataRow.FaxType = m_FaxType;
				if(m_ExchangeMailbox_Is_Null)
					dataRow.SetExchangeMailboxNull();
				else
					dataRow.ExchangeMailbox = m_ExchangeMailbox;
				if(m_ExchangeMailboxID_Is_Null)
					dataRow.SetExchangeMailboxIDNull();
				else
					dataRow.ExchangeMailboxID = m_ExchangeMailboxID;
				if(m_LastFailedPINAuth_Is_Null)
					dataRow.SetLastFailedPINAuthNull();
				else
					dataRow.LastFailedPINAuth = m_LastFailedPINAuth;
				if(m_NumFailedPINAuth_Is_Null)
					dataRow.SetNumFailedPINAuthNull();
				else
					dataRow.NumFailedPINAuth = m_NumFailedPINAuth;
				dataRow.CodecG711 = m_CodecG711;
				dataRow.CodecT38 = m_CodecT38;
				if(m_LoginTime_Is_Null)
					dataRow.SetLoginTimeNull();
				else
					dataRow.LoginTime = m_LoginTime;
				dataRow.CodecG729 = m_CodecG729;
				dataRow.ConferenceUser = m_ConferenceUser;
				if(m_RecordingCodec_Is_Null)
					dataRow.SetRecordingCodecNull();
				else
					dataRow.RecordingCodec = m_RecordingCodec;
				// The block from SIPLoginAllowed to AdminProfileID is assigned directly.
				dataRow.SIPLoginAllowed = m_SIPLoginAllowed;
				dataRow.SIPAuthMode = m_SIPAuthMode;
				dataRow.LoginDeviceType = m_LoginDeviceType;
				dataRow.ProfileID = m_ProfileID;
				dataRow.LocationID = m_LocationID;
				dataRow.FeatureProfileID = m_FeatureProfileID;
				dataRow.WindowsLoginAllowed = m_WindowsLoginAllowed;
				dataRow.AdminProfileID = m_AdminProfileID;
				if(m_RIEnabled_Is_Null)
					dataRow.SetRIEnabledNull();
				else
					dataRow.RIEnabled = m_RIEnabled;
				if(m_RIServername_Is_Null)
					dataRow.SetRIServernameNull();
				else
					dataRow.RIServername = m_RIServername;
				if(m_RIUsername_Is_Null)
					dataRow.SetRIUsernameNull();
				else
					dataRow.RIUsername = m_RIUsername;
				// A byte-array column is assigned as is when its flag is false.
				if(m_RIPassword_Is_Null)
					dataRow.SetRIPasswordNull();
				else
					dataRow.RIPassword = m_RIPassword;
				if(m_RIFolder_Is_Null)
					dataRow.SetRIFolderNull();
				else
					dataRow.RIFolder = m_RIFolder;
				if(m_RIUseSSL_Is_Null)
					dataRow.SetRIUseSSLNull();
				else
					dataRow.RIUseSSL = m_RIUseSSL;
				if(m_RIUsePIN_Is_Null)
					dataRow.SetRIUsePINNull();
				else
					dataRow.RIUsePIN = m_RIUsePIN;
				if(m_RIPIN_Is_Null)
					dataRow.SetRIPINNull();
				else
					dataRow.RIPIN = m_RIPIN;
				if(m_RIUseFromAddress_Is_Null)
					dataRow.SetRIUseFromAddressNull();
				else
					dataRow.RIUseFromAddress = m_RIUseFromAddress;
				if(m_EnableParallelCalls_Is_Null)
					dataRow.SetEnableParallelCallsNull();
				else
					dataRow.EnableParallelCalls = m_EnableParallelCalls;
				dataRow.MobileExtensionEnabled = m_MobileExtensionEnabled;
				if(m_NumberMobilePhone_Is_Null)
					dataRow.SetNumberMobilePhoneNull();
				else
					dataRow.NumberMobilePhone = m_NumberMobilePhone;
				if(m_LoginID_Is_Null)
					dataRow.SetLoginIDNull();
				else
					dataRow.LoginID = m_LoginID;
				dataRow.IpPbxLoginAllowed = m_IpPbxLoginAllowed;
				if(m_IpPbxPassword_Is_Null)
					dataRow.SetIpPbxPasswordNull();
				else
					dataRow.IpPbxPassword = m_IpPbxPassword;
				if(m_PSK_D_Is_Null)
					dataRow.SetPSK_DNull();
				else
					dataRow.PSK_D = m_PSK_D;
				// The codec and encryption columns here are assigned directly.
				dataRow.CodecG722 = m_CodecG722;
				dataRow.MediaEncryptionType = m_MediaEncryptionType;
				dataRow.CodecTransparent = m_CodecTransparent;
				dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
				dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
				dataRow.CodecG711_A_law = m_CodecG711_A_law;
				dataRow.CodecPreferenceMode = m_CodecPreferenceMode;
				dataRow.UseServerDefaultCodecs = m_UseServerDefaultCodecs;
				if(m_ControlledNumber_Is_Null)
					dataRow.SetControlledNumberNull();
				else
					dataRow.ControlledNumber = m_ControlledNumber;
				if(m_EnableDeliveryTo3pcc_Is_Null)
					dataRow.SetEnableDeliveryTo3pccNull();
				else
					dataRow.EnableDeliveryTo3pcc = m_EnableDeliveryTo3pcc;
				if(m_UseAsSystemPhone_Is_Null)
					dataRow.SetUseAsSystemPhoneNull();
				else
					dataRow.UseAsSystemPhone = m_UseAsSystemPhone;
				if(m_Use3pccAllowed_Is_Null)
					dataRow.SetUse3pccAllowedNull();
				else
					dataRow.Use3pccAllowed = m_Use3pccAllowed;
				// The returned row is detached unless the caller adds it.
				return dataRow;
			}

			/// <summary>
			/// Uses SetNull true, so a null flag in the entry clears a non-null column.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUserView.UsersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Pushes this entry's values into an existing bound row, then lets each child
			/// collection update the DataSet that owns the row. A column is written only when its
			/// value differs. For a nullable column there are three cases. If the entry has a value
			/// and the row is NULL or different, the value is written. If the entry is null and the
			/// row is not NULL, the column is cleared only when SetNull is true. Otherwise nothing
			/// happens. Any exception rejects this row's changes and is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUserView.UsersRow dataRow, bool SetNull)
			{
				// The owning DataSet is taken before the try, because the child UpdateDataSet
				// calls need it.
				DataSetUserView dataSet = (DataSetUserView)(dataRow.Table.DataSet);
				try {

				// A null m_Name throws NullReferenceException here, which reaches the catch below.
				if(!( m_Name.Equals(dataRow.Name)))
					dataRow.Name = m_Name;

					// Example: m_ACDEnabled 1 with a row value of 0 writes 1. m_ACDEnabled 1 with
					// a NULL row also writes 1. m_ACDEnabled 1 with a row value of 1 writes
					// nothing.
					if(!( m_ACDEnabled_Is_Null)) {
						// IsACDEnabledNull is checked first, so the typed getter is not read while
						// the column is NULL.
						if( (dataRow.IsACDEnabledNull()) || 
							(!( m_ACDEnabled.Equals(dataRow.ACDEnabled)))
						)
							dataRow.ACDEnabled = m_ACDEnabled;
					} else {
						// With SetNull false, a null flag in the entry leaves the row's existing
						// value alone; for example, a row value of 2 stays 2.
						if(!(dataRow.IsACDEnabledNull())) {
							if(SetNull)
								dataRow.SetACDEnabledNull();
						}
					}

					if(!( m_DefaultFwd_Is_Null)) {
						if( (dataRow.IsDefaultFwdNull()) || 
							(!( m_DefaultFwd.Equals(dataRow.DefaultFwd)))
						)
							dataRow.DefaultFwd = m_DefaultFwd;
					} else {
						if(!(dataRow.IsDefaultFwdNull())) {
							if(SetNull)
								dataRow.SetDefaultFwdNull();
						}
					}

					if(!( m_SuppressOwnNumber_Is_Null)) {
						if( (dataRow.IsSuppressOwnNumberNull()) || 
							(!( m_SuppressOwnNumber.Equals(dataRow.SuppressOwnNumber)))
						)
							dataRow.SuppressOwnNumber = m_SuppressOwnNumber;
					} else {
						if(!(dataRow.IsSuppressOwnNumberNull())) {
							if(SetNull)
								dataRow.SetSuppressOwnNumberNull();
						}
					}

					if(!( m_DelRedialListOnExit_Is_Null)) {
						if( (dataRow.IsDelRedialListOnExitNull()) || 
							(!( m_DelRedialListOnExit.Equals(dataRow.DelRedialListOnExit)))
						)
							dataRow.DelRedialListOnExit = m_DelRedialListOnExit;
					} else {
						if(!(dataRow.IsDelRedialListOnExitNull())) {
							if(SetNull)
								dataRow.SetDelRedialListOnExitNull();
						}
					}

					if(!( m_DelPhoneCallListOnExit_Is_Null)) {
						if( (dataRow.IsDelPhoneCallListOnExitNull()) || 
							(!( m_DelPhoneCallListOnExit.Equals(dataRow.DelPhoneCallListOnExit)))
						)
							dataRow.DelPhoneCallListOnExit = m_DelPhoneCallListOnExit;
					} else {
						if(!(dataRow.IsDelPhoneCallListOnExitNull())) {
							if(SetNull)
								dataRow.SetDelPhoneCallListOnExitNull();
						}
					}

					if(!( m_DelPhoneCBListOnExit_Is_Null)) {
						if( (dataRow.IsDelPhoneCBListOnExitNull()) || 
							(!( m_DelPhoneCBListOnExit.Equals(dataRow.DelPhoneCBListOnExit)))
						)
							dataRow.DelPhoneCBListOnExit = m_DelPhoneCBListOnExit;
					} else {
						if(!(dataRow.IsDelPhoneCBListOnExitNull())) {
							if(SetNull)
								dataRow.SetDelPhoneCBListOnExitNull();
						}
					}

					if(!( m_SecondCallEnabled_Is_Null)) {
						if( (dataRow.IsSecondCallEnabledNull()) || 
							(!( m_SecondCallEnabled.Equals(dataRow.SecondCallEnabled)))
						)
							dataRow.SecondCallEnabled = m_SecondCallEnabled;
					} else {
						if(!(dataRow.IsSecondCallEnabledNull())) {
							if(SetNull)
								dataRow.SetSecondCallEnabledNull();
						}
					}

					if(!( m_FwdSecCall_Is_Null)) {
						if( (dataRow.IsFwdSecCallNull()) || 
							(!( m_FwdSecCall.Equals(dataRow.FwdSecCall)))
						)
							dataRow.FwdSecCall = m_FwdSecCall;
					} else {
						if(!(dataRow.IsFwdSecCallNull())) {
							if(SetNull)
								dataRow.SetFwdSecCallNull();
						}
					}

					if(!( m_EnablePhoneCallList_Is_Null)) {
						if( (dataRow.IsEnablePhoneCallListNull()) || 
							(!( m_EnablePhoneCallList.Equals(dataRow.EnablePhoneCallList)))
						)
							dataRow.EnablePhoneCallList = m_EnablePhoneCallList;
					} else {
						if(!(dataRow.IsEnablePhoneCallListNull())) {
							if(SetNull)
								dataRow.SetEnablePhoneCallListNull();
						}
					}

					if(!( m_RedialImmediately_Is_Null)) {
						if( (dataRow.IsRedialImmediatelyNull()) || 
							(!( m_RedialImmediately.Equals(dataRow.RedialImmediately)))
						)
							dataRow.RedialImmediately = m_RedialImmediately;
					} else {
						if(!(dataRow.IsRedialImmediatelyNull())) {
							if(SetNull)
								dataRow.SetRedialImmediatelyNull();
						}
					}

					if(!( m_DisableLCRForNextCall_Is_Null)) {
						if( (dataRow.IsDisableLCRForNextCallNull()) || 
							(!( m_DisableLCRForNextCall.Equals(dataRow.DisableLCRForNextCall)))
						)
							dataRow.DisableLCRForNextCall = m_DisableLCRForNextCall;
					} else {
						if(!(dataRow.IsDisableLCRForNextCallNull())) {
							if(SetNull)
								dataRow.SetDisableLCRForNextCallNull();
						}
					}

					// string.Equals is an ordinal, case-sensitive comparison, so only an exact
					// character match skips the write.
					if(!( m_DefaultFwdNum_Is_Null)) {
						if( (dataRow.IsDefaultFwdNumNull()) || 
							(!( m_DefaultFwdNum.Equals(dataRow.DefaultFwdNum)))
						)
							dataRow.DefaultFwdNum = m_DefaultFwdNum;
					} else {
						if(!(dataRow.IsDefaultFwdNumNull())) {
							if(SetNull)
								dataRow.SetDefaultFwdNumNull();
						}
					}

					if(!( m_MaxRedialListLen_Is_Null)) {
						if( (dataRow.IsMaxRedialListLenNull()) || 
							(!( m_MaxRedialListLen.Equals(dataRow.MaxRedialListLen)))
						)
							dataRow.MaxRedialListLen = m_MaxRedialListLen;
					} else {
						if(!(dataRow.IsMaxRedialListLenNull())) {
							if(SetNull)
								dataRow.SetMaxRedialListLenNull();
						}
					}

					if(!( m_MaxPhoneCallListLen_Is_Null)) {
						if( (dataRow.IsMaxPhoneCallListLenNull()) || 
							(!( m_MaxPhoneCallListLen.Equals(dataRow.MaxPhoneCallListLen)))
						)
							dataRow.MaxPhoneCallListLen = m_MaxPhoneCallListLen;
					} else {
						if(!(dataRow.IsMaxPhoneCallListLenNull())) {
							if(SetNull)
								dataRow.SetMaxPhoneCallListLenNull();
						}
					}

					if(!( m_ScriptPath_Is_Null)) {
						if( (dataRow.IsScriptPathNull()) || 
							(!( m_ScriptPath.Equals(dataRow.ScriptPath)))
						)
							dataRow.ScriptPath = m_ScriptPath;
					} else {
						if(!(dataRow.IsScriptPathNull())) {
							if(SetNull)
								dataRow.SetScriptPathNull();
						}
					}

					// For example, with m_Comment_Is_Null true and the row Comment "x", SetNull
					// true clears it and SetNull false keeps "x".
					if(!( m_Comment_Is_Null)) {
						if( (dataRow.IsCommentNull()) || 
							(!( m_Comment.Equals(dataRow.Comment)))
						)
							dataRow.Comment = m_Comment;
					} else {
						if(!(dataRow.IsCommentNull())) {
							if(SetNull)
								dataRow.SetCommentNull();
						}
					}

					if(!( m_EMailAddr_Is_Null)) {
						if( (dataRow.IsEMailAddrNull()) || 
							(!( m_EMailAddr.Equals(dataRow.EMailAddr)))
						)
							dataRow.EMailAddr = m_EMailAddr;
					} else {
						if(!(dataRow.IsEMailAddrNull())) {
							if(SetNull)
								dataRow.SetEMailAddrNull();
						}
					}

					if(!( m_ShortName_Is_Null)) {
						if( (dataRow.IsShortNameNull()) || 
							(!( m_ShortName.Equals(dataRow.ShortName)))
						)
							dataRow.ShortName = m_ShortName;
					} else {
						if(!(dataRow.IsShortNameNull())) {
							if(SetNull)
								dataRow.SetShortNameNull();
						}
					}

				// Non-nullable columns use a simple compare-and-assign with no null branch.
				if(!( m_Locked.Equals(dataRow.Locked)))
					dataRow.Locked = m_Locked;

					if(!( m_ObleRoPin_Is_Null)) {
						if( (dataRow.IsObleRoPinNull()) || 
							(!( m_ObleRoPin.Equals(dataRow.ObleRoPin)))
						)
							dataRow.ObleRoPin = m_ObleRoPin;
					} else {
						if(!(dataRow.IsObleRoPinNull())) {
							if(SetNull)
								dataRow.SetObleRoPinNull();
						}
					}

				if(!( m_AutoLogin.Equals(dataRow.AutoLogin)))
					dataRow.AutoLogin = m_AutoLogin;

					if(!( m_AutoLoginPhone_Is_Null)) {
						if( (dataRow.IsAutoLoginPhoneNull()) || 
							(!( m_AutoLoginPhone.Equals(dataRow.AutoLoginPhone)))
						)
							dataRow.AutoLoginPhone = m_AutoLoginPhone;
					} else {
						if(!(dataRow.IsAutoLoginPhoneNull())) {
							if(SetNull)
								dataRow.SetAutoLoginPhoneNull();
						}
					}

					if(!( m_AutoLoginEndpoint_Is_Null)) {
						if( (dataRow.IsAutoLoginEndpointNull()) || 
							(!( m_AutoLoginEndpoint.Equals(dataRow.AutoLoginEndpoint)))
						)
							dataRow.AutoLoginEndpoint = m_AutoLoginEndpoint;
					} else {
						if(!(dataRow.IsAutoLoginEndpointNull())) {
							if(SetNull)
								dataRow.SetAutoLoginEndpointNull();
						}
					}

					if(!( m_FwdOnBusy_Is_Null)) {
						if( (dataRow.IsFwdOnBusyNull()) || 
							(!( m_FwdOnBusy.Equals(dataRow.FwdOnBusy)))
						)
							dataRow.FwdOnBusy = m_FwdOnBusy;
					} else {
						if(!(dataRow.IsFwdOnBusyNull())) {
							if(SetNull)
								dataRow.SetFwdOnBusyNull();
						}
					}

					if(!( m_FwdOnNoAnswer_Is_Null)) {
						if( (dataRow.IsFwdOnNoAnswerNull()) || 
							(!( m_FwdOnNoAnswer.Equals(dataRow.FwdOnNoAnswer)))
						)
							dataRow.FwdOnNoAnswer = m_FwdOnNoAnswer;
					} else {
						if(!(dataRow.IsFwdOnNoAnswerNull())) {
							if(SetNull)
								dataRow.SetFwdOnNoAnswerNull();
						}
					}

					if(!( m_FwdOnBusyNumber_Is_Null)) {
						if( (dataRow.IsFwdOnBusyNumberNull()) || 
							(!( m_FwdOnBusyNumber.Equals(dataRow.FwdOnBusyNumber)))
						)
							dataRow.FwdOnBusyNumber = m_FwdOnBusyNumber;
					} else {
						if(!(dataRow.IsFwdOnBusyNumberNull())) {
							if(SetNull)
								dataRow.SetFwdOnBusyNumberNull();
						}
					}

					if(!( m_FwdOnNoAnswerNumber_Is_Null)) {
						if( (dataRow.IsFwdOnNoAnswerNumberNull()) || 
							(!( m_FwdOnNoAnswerNumber.Equals(dataRow.FwdOnNoAnswerNumber)))
						)
							dataRow.FwdOnNoAnswerNumber = m_FwdOnNoAnswerNumber;
					} else {
						if(!(dataRow.IsFwdOnNoAnswerNumberNull())) {
							if(SetNull)
								dataRow.SetFwdOnNoAnswerNumberNull();
						}
					}

					if(!( m_FwdOnNoAnswerTimeout_Is_Null)) {
						if( (dataRow.IsFwdOnNoAnswerTimeoutNull()) || 
							(!( m_FwdOnNoAnswerTimeout.Equals(dataRow.FwdOnNoAnswerTimeout)))
						)
							dataRow.FwdOnNoAnswerTimeout = m_FwdOnNoAnswerTimeout;
					} else {
						if(!(dataRow.IsFwdOnNoAnswerTimeoutNull())) {
							if(SetNull)
								dataRow.SetFwdOnNoAnswerTimeoutNull();
						}
					}

					if(!( m_VoiceMailFile_Is_Null)) {
						if( (dataRow.IsVoiceMailFileNull()) || 
							(!( m_VoiceMailFile.Equals(dataRow.VoiceMailFile)))
						)
							dataRow.VoiceMailFile = m_VoiceMailFile;
					} else {
						if(!(dataRow.IsVoiceMailFileNull())) {
							if(SetNull)
								dataRow.SetVoiceMailFileNull();
						}
					}

					if(!( m_MaxVoiceMailRecLen_Is_Null)) {
						if( (dataRow.IsMaxVoiceMailRecLenNull()) || 
							(!( m_MaxVoiceMailRecLen.Equals(dataRow.MaxVoiceMailRecLen)))
						)
							dataRow.MaxVoiceMailRecLen = m_MaxVoiceMailRecLen;
					} else {
						if(!(dataRow.IsMaxVoiceMailRecLenNull())) {
							if(SetNull)
								dataRow.SetMaxVoiceMailRecLenNull();
						}
					}

					if(!( m_H323Alias_Is_Null)) {
						if( (dataRow.IsH323AliasNull()) || 
							(!( m_H323Alias.Equals(dataRow.H323Alias)))
						)
							dataRow.H323Alias = m_H323Alias;
					} else {
						if(!(dataRow.IsH323AliasNull())) {
							if(SetNull)
								dataRow.SetH323AliasNull();
						}
					}

				if(!( m_H323LoginAllowed.Equals(dataRow.H323LoginAllowed)))
					dataRow.H323LoginAllowed = m_H323LoginAllowed;

					if(!( m_CurrentUserSituation_Is_Null)) {
						if( (dataRow.IsCurrentUserSituationNull()) || 
							(!( m_CurrentUserSituation.Equals(dataRow.CurrentUserSituation)))
						)
							dataRow.CurrentUserSituation = m_CurrentUserSituation;
					} else {
						if(!(dataRow.IsCurrentUserSituationNull())) {
							if(SetNull)
								dataRow.SetCurrentUserSituationNull();
						}
					}

				// NewVoicemail and FaxType use the simple compare-and-assign form, matching their
				// direct copy in Init.
				if(!( m_NewVoicemail.Equals(dataRow.NewVoicemail)))
					dataRow.NewVoicemail = m_NewVoicemail;

				if(!( m_FaxType.Equals(dataRow.FaxType)))
					dataRow.FaxType = m_FaxType;

					if(!( m_ExchangeMailbox_Is_Null)) {
						if( (dataRow.IsExchangeMailboxNull()) || 
							(!( m_ExchangeMailbox.Equals(dataRow.ExchangeMailbox)))
						)
							dataRow.ExchangeMailbox = m_ExchangeMailbox;
					} else {
						if(!(dataRow.IsExchangeMailboxNull())) {
							if(SetNull)
								dataRow.SetExchangeMailboxNull();
						}
					}

					if(!( m_ExchangeMailboxID_Is_Null)) {
						if( (dataRow.IsExchangeMailboxIDNull()) || 
							(!( m_ExchangeMailboxID.Equals(dataRow.ExchangeMailboxID)))
						)
							dataRow.ExchangeMailboxID = m_ExchangeMailboxID;
					} else {
						if(!(dataRow.IsExchangeMailboxIDNull())) {
							if(SetNull)
								dataRow.SetExchangeMailboxIDNull();
						}
					}

					// DateTime.Equals compares Ticks only, so two times with the same ticks but a
					// different DateTimeKind are treated as equal and not rewritten.
					if(!( m_LastFailedPINAuth_Is_Null)) {
						if( (dataRow.IsLastFailedPINAuthNull()) || 
							(!( m_LastFailedPINAuth.Equals(dataRow.LastFailedPINAuth)))
						)
							dataRow.LastFailedPINAuth = m_LastFailedPINAuth;
					} else {
						if(!(dataRow.IsLastFailedPINAuthNull())) {
							if(SetNull)
								dataRow.SetLastFailedPINAuthNull();
						}
					}

					if(!( m_NumFailedPINAuth_Is_Null)) {
						if( (dataRow.IsNumFailedPINAuthNull()) || 
							(!( m_NumFailedPINAuth.Equals(dataRow.NumFailedPINAuth)))
						)
							dataRow.NumFailedPINAuth = m_NumFailedPINAuth;
					} else {
						if(!(dataRow.IsNumFailedPINAuthNull())) {
							if(SetNull)
								dataRow.SetNumFailedPINAuthNull();
						}
					}

				if(!( m_CodecG711.Equals(dataRow.CodecG711)))
					dataRow.CodecG711 = m_CodecG711;

				if(!( m_CodecT38.Equals(dataRow.CodecT38)))
					dataRow.CodecT38 = m_CodecT38;

					if(!( m_LoginTime_Is_Null)) {
						if( (dataRow.IsLoginTimeNull()) || 
							(!( m_LoginTime.Equals(dataRow.LoginTime)))
						)
							dataRow.LoginTime = m_LoginTime;
					} else {
						if(!(dataRow.IsLoginTimeNull())) {
							if(SetNull)
								dataRow.SetLoginTimeNull();
						}
					}

				if(!( m_CodecG729.Equals(dataRow.CodecG729)))
					dataRow.CodecG729 = m_CodecG729;

				if(!( m_ConferenceUser.Equals(dataRow.ConferenceUser)))
					dataRow.ConferenceUser = m_ConferenceUser;

					if(!( m_RecordingCodec_Is_Null)) {
						if( (dataRow.IsRecordingCodecNull()) || 
							(!( m_RecordingCodec.Equals(dataRow.RecordingCodec)))
						)
							dataRow.RecordingCodec = m_RecordingCodec;
					} else {
						if(!(dataRow.IsRecordingCodecNull())) {
							if(SetNull)
								dataRow.SetRecordingCodecNull();
						}
					}

				// The block from SIPLoginAllowed to AdminProfileID uses the simple form.
				if(!( m_SIPLoginAllowed.Equals(dataRow.SIPLoginAllowed)))
					dataRow.SIPLoginAllowed = m_SIPLoginAllowed;

				if(!( m_SIPAuthMode.Equals(dataRow.SIPAuthMode)))
					dataRow.SIPAuthMode = m_SIPAuthMode;

				if(!( m_LoginDeviceType.Equals(dataRow.LoginDeviceType)))
					dataRow.LoginDeviceType = m_LoginDeviceType;

				if(!( m_ProfileID.Equals(dataRow.ProfileID)))
					dataRow.ProfileID = m_ProfileID;

				if(!( m_LocationID.Equals(dataRow.LocationID)))
					dataRow.LocationID = m_LocationID;

				if(!( m_FeatureProfileID.Equals(dataRow.FeatureProfileID)))
					dataRow.FeatureProfileID = m_FeatureProfileID;

				if(!( m_WindowsLoginAllowed.Equals(dataRow.WindowsLoginAllowed)))
					dataRow.WindowsLoginAllowed = m_WindowsLoginAllowed;

				if(!( m_AdminProfileID.Equals(dataRow.AdminProfileID)))
					dataRow.AdminProfileID = m_AdminProfileID;

					if(!( m_RIEnabled_Is_Null)) {
						if( (dataRow.IsRIEnabledNull()) || 
							(!( m_RIEnabled.Equals(dataRow.RIEnabled)))
						)
							dataRow.RIEnabled = m_RIEnabled;
					} else {
						if(!(dataRow.IsRIEnabledNull())) {
							if(SetNull)
								dataRow.SetRIEnabledNull();
						}
					}

					if(!( m_RIServername_Is_Null)) {
						if( (dataRow.IsRIServernameNull()) || 
							(!( m_RIServername.Equals(dataRow.RIServername)))
						)
							dataRow.RIServername = m_RIServername;
					} else {
						if(!(dataRow.IsRIServernameNull())) {
							if(SetNull)
								dataRow.SetRIServernameNull();
						}
					}

					if(!( m_RIUsername_Is_Null)) {
						if( (dataRow.IsRIUsernameNull()) || 
							(!( m_RIUsername.Equals(dataRow.RIUsername)))
						)
							dataRow.RIUsername = m_RIUsername;
					} else {
						if(!(dataRow.IsRIUsernameNull())) {
							if(SetNull)
								dataRow.SetRIUsernameNull();
						}
					}

					// Arrays do not override Equals, so this is a reference comparison. An entry
					// that was deserialized or rebuilt holds a different array instance, so the
					// password is written back even when the bytes match.
					if(!( m_RIPassword_Is_Null)) {
						if( (dataRow.IsRIPasswordNull()) || 
							(!( m_RIPassword.Equals(dataRow.RIPassword)))
						)
							dataRow.RIPassword = m_RIPassword;
					} else {
						if(!(dataRow.IsRIPasswordNull())) {
							if(SetNull)
								dataRow.SetRIPasswordNull();
						}
					}

					if(!( m_RIFolder_Is_Null)) {
						if( (dataRow.IsRIFolderNull()) || 
							(!( m_RIFolder.Equals(dataRow.RIFolder)))
						)
							dataRow.RIFolder = m_RIFolder;
					} else {
						if(!(dataRow.IsRIFolderNull())) {
							if(SetNull)
								dataRow.SetRIFolderNull();
						}
					}

					if(!( m_RIUseSSL_Is_Null)) {
						if( (dataRow.IsRIUseSSLNull()) || 
							(!( m_RIUseSSL.Equals(dataRow.RIUseSSL)))
						)
							dataRow.RIUseSSL = m_RIUseSSL;
					} else {
						if(!(dataRow.IsRIUseSSLNull())) {
							if(SetNull)
								dataRow.SetRIUseSSLNull();
						}
					}

					if(!( m_RIUsePIN_Is_Null)) {
						if( (dataRow.IsRIUsePINNull()) || 
							(!( m_RIUsePIN.Equals(dataRow.RIUsePIN)))
						)
							dataRow.RIUsePIN = m_RIUsePIN;
					} else {
						if(!(dataRow.IsRIUsePINNull())) {
							if(SetNull)
								dataRow.SetRIUsePINNull();
						}
					}

					// The same reference comparison applies to the PIN bytes.
					if(!( m_RIPIN_Is_Null)) {
						if( (dataRow.IsRIPINNull()) || 
							(!( m_RIPIN.Equals(dataRow.RIPIN)))
						)
							dataRow.RIPIN = m_RIPIN;
					} else {
						if(!(dataRow.IsRIPINNull())) {
							if(SetNull)
								dataRow.SetRIPINNull();
						}
					}

					if(!( m_RIUseFromAddress_Is_Null)) {
						if( (dataRow.IsRIUseFromAddressNull()) || 
							(!( m_RIUseFromAddress.Equals(dataRow.RIUseFromAddress)))
						)
							dataRow.RIUseFromAddress = m_RIUseFromAddress;
					} else {
						if(!(dataRow.IsRIUseFromAddressNull())) {
							if(SetNull)
								dataRow.SetRIUseFromAddressNull();
						}
					}

					if(!( m_EnableParallelCalls_Is_Null)) {
						if( (dataRow.IsEnableParallelCallsNull()) || 
							(!( m_EnableParallelCalls.Equals(dataRow.EnableParallelCalls)))
						)
							dataRow.EnableParallelCalls = m_EnableParallelCalls;
					} else {
						if(!(dataRow.IsEnableParallelCallsNull())) {
							if(SetNull)
								dataRow.SetEnableParallelCallsNull();
						}
					}

				if(!( m_MobileExtensionEnabled.Equals(dataRow.MobileExtensionEnabled)))
					dataRow.MobileExtensionEnabled = m_MobileExtensionEnabled;

					if(!( m_NumberMobilePhone_Is_Null)) {
						if( (dataRow.IsNumberMobilePhoneNull()) || 
							(!( m_NumberMobilePhone.Equals(dataRow.NumberMobilePhone)))
						)
							dataRow.NumberMobilePhone = m_NumberMobilePhone;
					} else {
						if(!(dataRow.IsNumberMobilePhoneNull())) {
							if(SetNull)
								dataRow.SetNumberMobilePhoneNull();
						}
					}

					// Guid equality is by value, so an unchanged login ID is left as is.
					if(!( m_LoginID_Is_Null)) {
						if( (dataRow.IsLoginIDNull()) || 
							(!( m_LoginID.Equals(dataRow.LoginID)))
						)
							dataRow.LoginID = m_LoginID;
					} else {
						if(!(dataRow.IsLoginIDNull())) {
							if(SetNull)
								dataRow.SetLoginIDNull();
						}
					}

				if(!( m_IpPbxLoginAllowed.Equals(dataRow.IpPbxLoginAllowed)))
					dataRow.IpPbxLoginAllowed = m_IpPbxLoginAllowed;

					// Reference comparison again, as with RIPassword.
					if(!( m_IpPbxPassword_Is_Null)) {
						if( (dataRow.IsIpPbxPasswordNull()) || 
							(!( m_IpPbxPassword.Equals(dataRow.IpPbxPassword)))
						)
							dataRow.IpPbxPassword = m_IpPbxPassword;
					} else {
						if(!(dataRow.IsIpPbxPasswordNull())) {
							if(SetNull)
								dataRow.SetIpPbxPasswordNull();
						}
					}

					// Reference comparison again, as with RIPassword.
					if(!( m_PSK_D_Is_Null)) {
						if( (dataRow.IsPSK_DNull()) || 
							(!( m_PSK_D.Equals(dataRow.PSK_D)))
						)
							dataRow.PSK_D = m_PSK_D;
					} else {
						if(!(dataRow.IsPSK_DNull())) {
							if(SetNull)
								dataRow.SetPSK_DNull();
						}
					}

				// The codec, encryption and preference columns use the simple compare-and-assign
				// form.
				if(!( m_CodecG722.Equals(dataRow.CodecG722)))
					dataRow.CodecG722 = m_CodecG722;

				if(!( m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType)))
					dataRow.MediaEncryptionType = m_MediaEncryptionType;

				if(!( m_CodecTransparent.Equals(dataRow.CodecTransparent)))
					dataRow.CodecTransparent = m_CodecTransparent;

				if(!( m_NoSupportOfInitialInvitesWithG711AndT38.Equals(dataRow.NoSupportOfInitialInvitesWithG711AndT38)))
					dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;

				if(!( m_SupportsFaxmethod3.Equals(dataRow.SupportsFaxmethod3)))
					dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;

				if(!( m_CodecG711_A_law.Equals(dataRow.CodecG711_A_law)))
					dataRow.CodecG711_A_law = m_CodecG711_A_law;

				if(!( m_CodecPreferenceMode.Equals(dataRow.CodecPreferenceMode)))
					dataRow.CodecPreferenceMode = m_CodecPreferenceMode;

				if(!( m_UseServerDefaultCodecs.Equals(dataRow.UseServerDefaultCodecs)))
					dataRow.UseServerDefaultCodecs = m_UseServerDefaultCodecs;

					if(!( m_ControlledNumber_Is_Null)) {
						if( (dataRow.IsControlledNumberNull()) || 
							(!( m_ControlledNumber.Equals(dataRow.ControlledNumber)))
						)
							dataRow.ControlledNumber = m_ControlledNumber;
					} else {
						if(!(dataRow.IsControlledNumberNull())) {
							if(SetNull)
								dataRow.SetControlledNumberNull();
						}
					}

					if(!( m_EnableDeliveryTo3pcc_Is_Null)) {
						if( (dataRow.IsEnableDeliveryTo3pccNull()) || 
							(!( m_EnableDeliveryTo3pcc.Equals(dataRow.EnableDeliveryTo3pcc)))
						)
							dataRow.EnableDeliveryTo3pcc = m_EnableDeliveryTo3pcc;
					} else {
						if(!(dataRow.IsEnableDeliveryTo3pccNull())) {
							if(SetNull)
								dataRow.SetEnableDeliveryTo3pccNull();
						}
					}

					if(!( m_UseAsSystemPhone_Is_Null)) {
						if( (dataRow.IsUseAsSystemPhoneNull()) || 
							(!( m_UseAsSystemPhone.Equals(dataRow.UseAsSystemPhone)))
						)
							dataRow.UseAsSystemPhone = m_UseAsSystemPhone;
					} else {
						if(!(dataRow.IsUseAsSystemPhoneNull())) {
							if(SetNull)
								dataRow.SetUseAsSystemPhoneNull();
						}
					}

					// This is the last column block; the relation updates follow.
					if(!( m_Use3pccAllowed_Is_Null)) {
						if( (dataRow.IsUse3pccAllowedNull()) || 
							(!( m_Use3pccAllowed.Equals(dataRow.Use3pccAllowed)))
						)
							dataRow.Use3pccAllowed = m_Use3pccAllowed;
					} else {
						if(!(dataRow.IsUse3pccAllowedNull())) {
							if(SetNull)
								dataRow.SetUse3pccAllowedNull();
						}
					}

					// Relations

					if(m_TInternalNumberEnum != null)
						m_TInternalNumberEnum.UpdateDataSet(ref dataSet);


					// Each child collection, like the internal-number one just above, gets the
					// DataSet that owns this user row. The children therefore write into the same
					// DataSet, after all user columns are set.
					if(m_TParallelCallEnum != null)
						m_TParallelCallEnum.UpdateDataSet(ref dataSet);


					if(m_TEnabledCRMRuleEnum != null)
						m_TEnabledCRMRuleEnum.UpdateDataSet(ref dataSet);


					if(m_TMobileIdentificationNumberEnum != null)
						m_TMobileIdentificationNumberEnum.UpdateDataSet(ref dataSet);


				}//try
				catch(Exception) {
					// RejectChanges reverts this row to its state at the last AcceptChanges, which
					// also undoes changes made before this call. Child rows already changed by a
					// child UpdateDataSet are not reverted by this call.
					if(dataRow != null)
						dataRow.RejectChanges();
					// A bare throw rethrows the original exception with its stack trace.
					throw;
				}// catch()

			}// ExecuteChanges()

			/// <summary>
			/// Uses applyChanges true, so getting the row also pushes this entry's values into it;
			/// UpdateDataSet depends on this when it updates bound entries.
			/// </summary>
			public virtual DataSetUserView.UsersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// Finds the stored row by m_DataRowId. A detached row means the entry is no longer
			/// valid. A deleted row is returned unchanged. Any other row gets ExecuteChanges first
			/// when applyChanges is true. The entry must be bound, that is, built with forUpdate
			/// true.
			/// </summary>
			public virtual DataSetUserView.UsersRow GetBoundDataRow(bool applyChanges)
			{

				DataSetUserView.UsersRow dataRow;
				// The store is indexed by the Guid from Init, and its item exposes the registered
				// row through its dataRow member.
				dataRow = (DataSetUserView.UsersRow)(DataRowStore.Instance[this.m_DataRowId].dataRow);
				// A detached row has been removed from its table or never added, so writing to it
				// would not reach the DataSet.
				if(dataRow.RowState == DataRowState.Detached) {
					// The false argument is passed to SDBConcurrencyException as given.
					throw new SDBConcurrencyException("TUserEntry is no longer valid.", false);
				} else {
					// Standard: Aenderungen durch setzen der Daten.
					if(applyChanges  &&  (dataRow.RowState != DataRowState.Deleted))
						ExecuteChanges(ref dataRow);
				}
				// Returns the same row object that is held in the store.
				return dataRow;
			}// GetBoundDataRow()

			/// <summary>
			/// Returns the DataSet that owns this entry's stored row. Unlike GetBoundDataRow, it
			/// does not check RowState and applies no changes.
			/// </summary>
			public virtual DataSetUserView GetBoundDataSet()
			{
				try {
					// Resolves the store item, its row, the row's table and the table's DataSet in
					// one expression; a failure at any step lands in the catch.
					DataSetUserView dataSet = (DataSetUserView)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
					return dataSet;
				} catch(Exception){
					// Every failure, such as a missing store item or a null table or DataSet, is
					// reported as the same concurrency exception, and the original exception is
					// dropped.
					throw new SDBConcurrencyException("TUserEntry is no longer valid.", false);
				}
			}// GetBoundDataSet()

			/// <summary>
			/// Builds a row in a new empty DataSetUserView. The row is never added to that table,
			/// so it stays detached and is tied to no stored row.
			/// </summary>
			public virtual DataSetUserView.UsersRow GetUnboundDataRow()
			{
				// A fresh DataSet keeps the row away from any shared or stored DataSet.
				DataSetUserView dataSet = new DataSetUserView();
				return CreateDataRow(dataSet.Users);
			}// GetUnboundDataRow()

			/// <summary>
			/// Adds this entry as a new user row, then links and writes each child collection.
			/// m_DataRowId is not changed here, so the entry stays unbound.
			/// </summary>
			public virtual DataSetUserView.UsersRow AddToDataSet(ref DataSetUserView dataSet)
			{
				DataSetUserView.UsersRow dataRow;
				dataRow = CreateDataRow(dataSet.Users);
				// The row must be added before UserID is read, because CreateDataRow did not set
				// it and the table supplies it.
				dataSet.Users.AddUsersRow(dataRow);
				// UserID is read back after the add, so m_UserID matches the key the child rows
				// will use.
				this.m_UserID = dataRow.UserID;



				// Relations
				if(m_TInternalNumberEnum != null) {
					// The foreign key is set before the child UpdateDataSet, so child rows added
					// there carry the new user's ID. For example, if the new row gets UserID 42,
					// each internal-number entry is set to 42 before it is written.
					m_TInternalNumberEnum.SetForeignKey(dataRow.UserID);
					m_TInternalNumberEnum.UpdateDataSet(ref dataSet);
				}


				// This stores the same UserID again; nothing between these lines changes
				// dataRow.UserID.
				this.m_UserID = dataRow.UserID;
				if(m_TParallelCallEnum != null) {
					// Parallel-call children are given the parent's ID before they are written,
					// like internal numbers.
					m_TParallelCallEnum.SetForeignKey(dataRow.UserID);
					m_TParallelCallEnum.UpdateDataSet(ref dataSet);
				}


				this.m_UserID = dataRow.UserID;
				if(m_TEnabledCRMRuleEnum != null) {
					// CRM rule children follow the same set-key-then-update order.
					m_TEnabledCRMRuleEnum.SetForeignKey(dataRow.UserID);
					m_TEnabledCRMRuleEnum.UpdateDataSet(ref dataSet);
				}


				this.m_UserID = dataRow.UserID;
				if(m_TMobileIdentificationNumberEnum != null) {
					// Mobile identification number children follow the same order, and they are
					// the last.
					m_TMobileIdentificationNumberEnum.SetForeignKey(dataRow.UserID);
					m_TMobileIdentificationNumberEnum.UpdateDataSet(ref dataSet);
				}

				// The returned row belongs to dataSet.Users.
				return dataRow;
			}// AddToDataSet()

			/// <summary>
			/// Deletes this user and its children. The row is resolved first, then each child
			/// collection is deleted, and the user row is deleted last. The entry must be bound,
			/// since the row is found through DataRowStore.
			/// </summary>
			public virtual void  Delete()
			{
				DataSetUserView.UsersRow dataRow;
				// The default GetBoundDataRow applies this entry's pending values before the row
				// is deleted, and it throws if the row is detached.
				dataRow = GetBoundDataRow();

				// Children are deleted before the parent row is marked deleted.
				if(m_TInternalNumberEnum != null)
					m_TInternalNumberEnum.Delete();

				if(m_TParallelCallEnum != null)
					m_TParallelCallEnum.Delete();

				if(m_TEnabledCRMRuleEnum != null)
					m_TEnabledCRMRuleEnum.Delete();

				if(m_TMobileIdentificationNumberEnum != null)
					m_TMobileIdentificationNumberEnum.Delete();
				
				// DataRow.Delete marks an unchanged or modified row as Deleted, which is kept
				// until changes are accepted. A row that was only added and never accepted is
				// removed at once and becomes Detached.
				dataRow.Delete();

			}// Delete()

			/// <summary>
			/// Has an empty body. TUserEnum.SetForeignKey calls it for each entry; a user entry
			/// takes no parent key here.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}//TUserEntry
	}
}
