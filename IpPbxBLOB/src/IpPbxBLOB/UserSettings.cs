/*
 * Maps a user's settings between public managed fields and a native SClPrivateUserAttributes
 * record, and through that record to and from a byte BLOB. LoadSettings copies the record into the
 * fields, rebuilding each collection with its Set...Number helper before filling it. SaveSettings
 * goes the other way and resizes each native vector to the managed array's length. GetBLOB and
 * GetSizeOfBLOB save first, so their result reflects the current fields; SetBLOB parses into the
 * record and then loads. The instance owns the native record until Dispose releases it, after
 * which none of the BLOB methods may be used.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace IpPbxBLOB
{
	/// <summary>
	/// Holds one user's settings as public fields that callers read and write directly. The native
	/// record is touched only inside LoadSettings, SaveSettings and the BLOB methods, so edits to
	/// the fields reach a BLOB only when GetBLOB or GetSizeOfBLOB runs.
	/// </summary>
	public class UserSettings : IDisposable
	{
		/// <summary>
		/// These three private counts belong to arrays that have no public count field. The
		/// Set...Number helpers update them and op_Assign copies them, but SaveSettings takes each
		/// count from the array's Length, so they never feed the BLOB.
		/// </summary>
		private int m_iNumberOfRedirectionKeys = 0;
		private int m_iNumberOfSpecialRelationEntries = 0;
		private int m_iNumberOfRingingSoundSettingEntries = 0;

		/// <summary>
		/// The native record owned by this instance. It is created in the default constructor, read
		/// by LoadSettings and written by SaveSettings, and ReleaseBlob frees it and resets it to
		/// null.
		/// </summary>
		protected unsafe SClPrivateUserAttributes* m_Blob = null;

		/// <summary>
		/// Set by SetLineKeyNumber while loading. SaveSettings overwrites it with
		/// m_LineKeySettings.Length, so changing this count without resizing the array has no
		/// effect on the BLOB.
		/// </summary>
		public int m_iNumberOfLineKeys;
		public CLineKeySetting[] m_LineKeySettings;
		/// <summary>
		/// Like the line key count, this is overwritten from the array's Length on save.
		/// </summary>
		public int m_iNumberOfNameKeys;
		public CNameKeySetting[] m_NameKeySettings;

		/// <summary>
		/// Flag-like settings are held as int and copied to and from native fields without
		/// conversion, so any value the record holds survives a load followed by a save.
		/// </summary>
		public int m_bPhoneControl;
		public int m_bDefaultForwardImmediately;
		/// <summary>
		/// The dial number strings are read through Convertwchar_tToString, so a successful load
		/// leaves them non-null. On save each one goes through Marshal.StringToHGlobalUni.
		/// </summary>
		public string m_sDefaultForwardImmediatelyDialNumber;
		public int m_bDefaultForwardImmediatelyToVoicemail;
		public int m_bTemporaryForwardImmediately;
		public string m_sTemporaryForwardImmediatelyDialNumber;
		public int m_bTemporaryForwardImmediatelyToVoicemail;
		public int m_bForwardDelayed;
		public int m_iForwardDelayedTimeout;
		public string m_sForwardDelayedDialnumber;
		public int m_bForwardDelayedToVoicemail;
		public int m_bForwardOnBusy;
		public string m_sForwardOnBusyDialnumber;
		public int m_bForwardOnBusyToVoicemail;
		/// <summary>
		/// The load and save code reads and writes only DialNumber for each entry. On save, the
		/// array's Length becomes nRedirectionHistory.
		/// </summary>
		public CHistoryEntry[] m_RedirectionHistoryArray;
		public int m_bRecordingEnabled;
		public int m_bRecordAllCalls;
		public int m_bStoreCallbackToSeparateFile;
		public string m_szRecordedCallsFolder;
		public int m_bAppSharingAllowed;
		public int m_bAppSharingEnabled;
		public int m_bUseVanityNumbers;

		public int m_bEditSkinModeAllowed;
		public int m_bSkinChangeAllowed;
		public int m_bMaximizeOnSecondCall;
		public int m_bDontShowEnterEditDlg;
		public int m_bMinimizeToTrayIcon;
		public int m_bCallNotificationInTray;
		public int m_bCallNotificationInTrayN;
		public int m_bMinimizeWhenInactive;
		public int m_bAlwaysOnTop;
		public int m_bPopUpOnIncomingCall;
		public int m_bPopUpWhenActive;
		public int m_bAcceptCallsWithReturn;
		public int m_bEnableNumLock;
		public int m_bTransferViaHookOn;
		public string m_szSkinName;
		public int m_iDefaultCheckVoicemail;
		public string m_szRingingSoundInternal;
		public string m_szRingingSoundExternal;
		public int m_iRingingInternalInterval;
		public int m_iRingingExternalInterval;
		public int m_iRingingInternalLevel;
		public int m_iRingingExternalLevel;
		/// <summary>
		/// Loaded from and saved to the native field bNotification, not to a field of matching
		/// name.
		/// </summary>
		public int m_bSignalGroupNotificationCall;
		public int m_bEnableKnockingSound;
		public int m_iCtiRingingMode;

		public int m_bUsePhoneHeadset;
		public int m_bEnableCallRoutingManager;
		public int m_bEnableGraphicalScriptEditor;
		public int m_bEnableMobileExtensionUse;
		public int m_bEnableLocalSettings;
		public int m_bEnableSoundWizard;
		public int m_bEnableUserProfile;
		public int m_bEnableForwardings;
		public int m_bEnableEditGlobalPhonebook;

		/// <summary>
		/// These map to the native UserDefinedEncryptionAllowed and UserVideoAllowed, which carry
		/// no b prefix.
		/// </summary>
		public int m_bUserDefinedEncryptionAllowed;
		public int m_bUserVideoAllowed;

		public int m_bUseIMClientAllowed;
		public int m_bUploadOwnUserPictureAllowed;
		public int m_bChangeOwnUserPictureAllowed;
		/// <summary>
		/// Maps to the native field bChangeLineNumbers.
		/// </summary>
		public int m_bChangeLineNumbersAllowed;

		/// <summary>
		/// Stored natively as int. The uint cast on load and the int cast on save keep all 32 bits,
		/// so 4294967295 here is stored as -1 in the record and reads back as 4294967295.
		/// </summary>
		public uint m_CtiMasterLastIP;
		public uint m_CtiSlaveLastIP;

		/// <summary>
		/// Overwritten from m_UrlKeySettings.Length on save.
		/// </summary>
		public int m_iNumberOfUrlKeys;
		public CUrlSetting[] m_UrlKeySettings;
		/// <summary>
		/// Overwritten from m_HotkeySettings.Length on save.
		/// </summary>
		public int m_iNumberOfHotkeys;
		public HotKeyStruct[] m_HotkeySettings;
		/// <summary>
		/// Overwritten from m_PhoneSettings.Length on save.
		/// </summary>
		public int m_iNumberOfPhoneSettings;
		public CPhoneSettings[] m_PhoneSettings;
		/// <summary>
		/// On save, the array's Length becomes nSpecialRelation. On load, nSpecialRelation sizes
		/// the array again.
		/// </summary>
		public CSpecialRelation[] m_SpecialRelation;
		/// <summary>
		/// The native side has no count field for this collection. The vector's Size() decides the
		/// length on load, and the array Length is the Resize target on save.
		/// </summary>
		public CRingingSoundSetting[] m_RingingSoundArray;
		/// <summary>
		/// Overwritten from m_Tabs.Length on save.
		/// </summary>
		public int m_iNumberOfTabs;
		public CTab[] m_Tabs;
		/// <summary>
		/// Rebuilt from pCallbackItems.Size() on load. On save it is overwritten from the array's
		/// Length and used only to resize the native vector.
		/// </summary>
		public int m_iNumberOfCallbackOnBusyItems;
		public CCallbackOnBusyItem[] m_CallbackOnBusyItems;

		public int m_bAlwaysAutoredial;
		public int m_iAutoredialTimeout;
		/// <summary>
		/// Saved as six integer parts down to the second, so milliseconds are lost on a round trip.
		/// A load whose stored year is below 2000, or whose month or day is below 1, sets
		/// DateTime.Now instead.
		/// </summary>
		public DateTime m_LatestCallerTimeStamp;
		/// <summary>
		/// Uses the same storage and fallback as m_LatestCallerTimeStamp, taken from the
		/// LatestCallbackRequest parts of the record.
		/// </summary>
		public DateTime m_LatestCallbackRequestTimeStamp;

		/// <summary>
		/// Creates the native record with its defaults and fills the fields from it, so GetBLOB on a
		/// new instance gives the default BLOB. The two arrays whose Set...Number helper reads the
		/// old Length start empty.
		/// </summary>
		public unsafe UserSettings()
		{
			m_LineKeySettings = new CLineKeySetting[0];
			m_PhoneSettings = new CPhoneSettings[0];
			// LoadSettings dereferences m_Blob, so the record must exist before the call below.
			m_Blob = SClPrivateUserAttributes.New();
			LoadSettings();
		}

		/// <summary>
		/// Builds the copy from another instance's managed fields through op_Assign. objother must
		/// not be null, because op_Assign reads its arrays straight away.
		/// </summary>
		public UserSettings(UserSettings objother)
		{
			if (this != objother)
			{
				op_Assign(objother);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Assign(UserSettings objother)
		{
			m_HotkeySettings = new HotKeyStruct[objother.m_HotkeySettings.Length];
			// Arrays are taken by reference, so afterwards both instances share the same arrays
			// and the same element objects. Changing an element through one instance is seen
			// through the other.
			m_HotkeySettings = objother.m_HotkeySettings;
			m_LineKeySettings = new CLineKeySetting[objother.m_LineKeySettings.Length];
			m_LineKeySettings = objother.m_LineKeySettings;
			m_NameKeySettings = new CNameKeySetting[objother.m_NameKeySettings.Length];
			m_NameKeySettings = objother.m_NameKeySettings;
			m_PhoneSettings = new CPhoneSettings[objother.m_PhoneSettings.Length];
			m_PhoneSettings = objother.m_PhoneSettings;
			m_UrlKeySettings = new CUrlSetting[objother.m_UrlKeySettings.Length];
			m_UrlKeySettings = objother.m_UrlKeySettings;
			m_RedirectionHistoryArray = new CHistoryEntry[objother.m_RedirectionHistoryArray.Length];
			m_RedirectionHistoryArray = objother.m_RedirectionHistoryArray;
			m_SpecialRelation = new CSpecialRelation[objother.m_SpecialRelation.Length];
			m_SpecialRelation = objother.m_SpecialRelation;
			m_RingingSoundArray = new CRingingSoundSetting[objother.m_RingingSoundArray.Length];
			m_RingingSoundArray = objother.m_RingingSoundArray;
			m_Tabs = new CTab[objother.m_Tabs.Length];
			m_Tabs = objother.m_Tabs;
			// Counts are copied as stored, not recomputed from the arrays. SaveSettings recomputes
			// the public ones from Length in any case.
			m_iNumberOfTabs = objother.m_iNumberOfTabs;
			m_iNumberOfLineKeys = objother.m_iNumberOfLineKeys;
			m_iNumberOfNameKeys = objother.m_iNumberOfNameKeys;
			m_iNumberOfUrlKeys = objother.m_iNumberOfUrlKeys;
			m_iNumberOfHotkeys = objother.m_iNumberOfHotkeys;
			m_iNumberOfPhoneSettings = objother.m_iNumberOfPhoneSettings;
			m_bPhoneControl = objother.m_bPhoneControl;
			m_bDefaultForwardImmediately = objother.m_bDefaultForwardImmediately;
			m_bDefaultForwardImmediatelyToVoicemail = objother.m_bDefaultForwardImmediatelyToVoicemail;
			m_bTemporaryForwardImmediately = objother.m_bTemporaryForwardImmediately;
			m_bTemporaryForwardImmediatelyToVoicemail = objother.m_bTemporaryForwardImmediatelyToVoicemail;
			m_bForwardDelayed = objother.m_bForwardDelayed;
			m_iForwardDelayedTimeout = objother.m_iForwardDelayedTimeout;
			m_bForwardDelayedToVoicemail = objother.m_bForwardDelayedToVoicemail;
			m_bForwardOnBusy = objother.m_bForwardOnBusy;
			m_bForwardOnBusyToVoicemail = objother.m_bForwardOnBusyToVoicemail;
			m_bRecordingEnabled = objother.m_bRecordingEnabled;
			m_bRecordAllCalls = objother.m_bRecordAllCalls;
			m_bStoreCallbackToSeparateFile = objother.m_bStoreCallbackToSeparateFile;
			m_bAppSharingAllowed = objother.m_bAppSharingAllowed;
			m_bAppSharingEnabled = objother.m_bAppSharingEnabled;
			m_bUseVanityNumbers = objother.m_bUseVanityNumbers;
			m_bEditSkinModeAllowed = objother.m_bEditSkinModeAllowed;
			m_bSkinChangeAllowed = objother.m_bSkinChangeAllowed;
			m_bMaximizeOnSecondCall = objother.m_bMaximizeOnSecondCall;
			m_bDontShowEnterEditDlg = objother.m_bDontShowEnterEditDlg;
			m_bMinimizeToTrayIcon = objother.m_bMinimizeToTrayIcon;
			m_bCallNotificationInTray = objother.m_bCallNotificationInTray;
			m_bCallNotificationInTrayN = objother.m_bCallNotificationInTrayN;
			m_bMinimizeWhenInactive = objother.m_bMinimizeWhenInactive;
			m_bAlwaysOnTop = objother.m_bAlwaysOnTop;
			m_bPopUpOnIncomingCall = objother.m_bPopUpOnIncomingCall;
			m_bPopUpWhenActive = objother.m_bPopUpWhenActive;
			m_bAcceptCallsWithReturn = objother.m_bAcceptCallsWithReturn;
			m_bEnableNumLock = objother.m_bEnableNumLock;
			m_bTransferViaHookOn = objother.m_bTransferViaHookOn;
			m_iDefaultCheckVoicemail = objother.m_iDefaultCheckVoicemail;
			m_iRingingInternalInterval = objother.m_iRingingInternalInterval;
			m_iRingingExternalInterval = objother.m_iRingingExternalInterval;
			m_iRingingInternalLevel = objother.m_iRingingInternalLevel;
			m_iRingingExternalLevel = objother.m_iRingingExternalLevel;
			m_bSignalGroupNotificationCall = objother.m_bSignalGroupNotificationCall;
			m_bEnableKnockingSound = objother.m_bEnableKnockingSound;
			m_iCtiRingingMode = objother.m_iCtiRingingMode;
			m_bUsePhoneHeadset = objother.m_bUsePhoneHeadset;
			m_bEnableCallRoutingManager = objother.m_bEnableCallRoutingManager;
			m_bEnableGraphicalScriptEditor = objother.m_bEnableGraphicalScriptEditor;
			m_bEnableMobileExtensionUse = objother.m_bEnableMobileExtensionUse;
			m_bEnableLocalSettings = objother.m_bEnableLocalSettings;
			m_bEnableSoundWizard = objother.m_bEnableSoundWizard;
			m_bEnableUserProfile = objother.m_bEnableUserProfile;
			m_bEnableForwardings = objother.m_bEnableForwardings;
			m_bUserDefinedEncryptionAllowed = objother.m_bUserDefinedEncryptionAllowed;
			m_bUserVideoAllowed = objother.m_bUserVideoAllowed;
			m_bUseIMClientAllowed = objother.m_bUseIMClientAllowed;
			m_bUploadOwnUserPictureAllowed = objother.m_bUploadOwnUserPictureAllowed;
			m_bChangeOwnUserPictureAllowed = objother.m_bChangeOwnUserPictureAllowed;
			m_bChangeLineNumbersAllowed = objother.m_bChangeLineNumbersAllowed;
			m_CtiMasterLastIP = objother.m_CtiMasterLastIP;
			m_CtiSlaveLastIP = objother.m_CtiSlaveLastIP;
			m_LatestCallerTimeStamp = objother.m_LatestCallerTimeStamp;
			m_LatestCallbackRequestTimeStamp = objother.m_LatestCallbackRequestTimeStamp;
			m_bAlwaysAutoredial = objother.m_bAlwaysAutoredial;
			m_iAutoredialTimeout = objother.m_iAutoredialTimeout;
			m_bEnableEditGlobalPhonebook = objother.m_bEnableEditGlobalPhonebook;
			// The private counts are copied too, which keeps them in step with the shared arrays
			// above.
			m_iNumberOfRedirectionKeys = objother.m_iNumberOfRedirectionKeys;
			m_iNumberOfSpecialRelationEntries = objother.m_iNumberOfSpecialRelationEntries;
			m_iNumberOfRingingSoundSettingEntries = objother.m_iNumberOfRingingSoundSettingEntries;

			// Strings are immutable, so sharing these references behaves like copying them.
			m_sDefaultForwardImmediatelyDialNumber = objother.m_sDefaultForwardImmediatelyDialNumber;
			m_sTemporaryForwardImmediatelyDialNumber = objother.m_sTemporaryForwardImmediatelyDialNumber;
			m_sForwardDelayedDialnumber = objother.m_sForwardDelayedDialnumber;
			m_sForwardOnBusyDialnumber = objother.m_sForwardOnBusyDialnumber;
			m_szRecordedCallsFolder = objother.m_szRecordedCallsFolder;
			m_szSkinName = objother.m_szSkinName;
			m_szRingingSoundInternal = objother.m_szRingingSoundInternal;
			m_szRingingSoundExternal = objother.m_szRingingSoundExternal;
			// There is no failure result. The return value is always true, and an error shows up
			// only as an exception from the reads above.
			return true;
		}

		/// <summary>
		/// Frees the native record. The pointer is set to null afterwards, so a second call skips
		/// Delete and only reassigns null.
		/// </summary>
		private unsafe void ReleaseBlob()
		{
			if ((int) m_Blob != 0)
			{
				m_Blob->Delete(1u);
			}
			m_Blob = (SClPrivateUserAttributes*) null;
		}

		/// <summary>
		/// Turns a null-terminated UTF-16 buffer into a managed string by reading up to the first
		/// zero char. A buffer holding a, b and then a zero gives "ab". A null pointer throws
		/// instead of producing null, so every string loaded through this method is non-null.
		/// </summary>
		private unsafe string Convertwchar_tToString(char* s)
		{
			string result = null;
			if ((int) s == 0)
			{
				throw new Exception("You need to pass a non-null __wchar_t*");
			}

			// The string constructor copies the characters, so the result keeps no pointer into
			// the native record.
			result = new string(s);
			return result;
		}

		/// <summary>
		/// Replaces m_LineKeySettings with LineKeyNumber new CLineKeySetting objects and stores the
		/// count. For 3 it builds three new entries and returns 3. For a negative value it changes
		/// nothing and returns -1. With a non-negative count, values are never carried over from
		/// earlier entries.
		/// </summary>
		private int SetLineKeyNumber(int LineKeyNumber)
		{
			int result = -1;
			int i = 0;
			i = m_LineKeySettings.Length;
			if (LineKeyNumber >= 0)
			{
				m_LineKeySettings = new CLineKeySetting[LineKeyNumber];
				{
					var forEndVar = LineKeyNumber;
					for (i = 0; i < forEndVar; i++)
					{
						m_LineKeySettings[i] = new CLineKeySetting();
					}
				}
				result = LineKeyNumber;
				m_iNumberOfLineKeys = result;
			}
			return result;
		}

		/// <summary>
		/// Works like SetLineKeyNumber for URL keys. A non-negative count gives that many new
		/// CUrlSetting entries and updates m_iNumberOfUrlKeys; a negative count returns -1 and
		/// leaves both untouched. It never reads the old array, so m_UrlKeySettings may be null
		/// beforehand.
		/// </summary>
		private int SetUrlKeyNumber(int UrlKeyNumber)
		{
			int result = -1;
			if (UrlKeyNumber >= 0)
			{
				m_UrlKeySettings = new CUrlSetting[UrlKeyNumber];
				{
					var forEndVar = UrlKeyNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_UrlKeySettings[i] = new CUrlSetting();
					}
				}
				result = UrlKeyNumber;
				m_iNumberOfUrlKeys = result;
			}
			return result;
		}

		/// <summary>
		/// Builds new HotKeyStruct objects for a non-negative count. LoadSettings then compares
		/// each new object with the record to decide Dirty. A negative count returns -1 and changes
		/// nothing.
		/// </summary>
		private int SetHotkeyNumber(int HotkeyNumber)
		{
			int result = -1;
			if (HotkeyNumber >= 0)
			{
				m_HotkeySettings = new HotKeyStruct[HotkeyNumber];
				{
					var forEndVar = HotkeyNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_HotkeySettings[i] = new HotKeyStruct();
					}
				}
				result = HotkeyNumber;
				m_iNumberOfHotkeys = result;
			}
			return result;
		}

		/// <summary>
		/// Builds the name key array like the other helpers, but sets m_iNumberOfNameKeys and the
		/// return value outside the range check. For -2 the array stays as it was, the count
		/// becomes -2 and -2 is returned, and the loop in LoadSettings then runs zero times.
		/// </summary>
		private int SetNameKeyNumber(int NameKeyNumber)
		{
			int result = -1;
			if (NameKeyNumber >= 0)
			{
				m_NameKeySettings = new CNameKeySetting[NameKeyNumber];
				{
					var forEndVar = NameKeyNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_NameKeySettings[i] = new CNameKeySetting();
					}
				}
			}
			result = NameKeyNumber;
			m_iNumberOfNameKeys = result;
			return result;
		}

		/// <summary>
		/// The phone settings counterpart of SetLineKeyNumber. Each new CPhoneSettings still needs
		/// SetProgKeyNumber before its key list can be filled, which LoadSettings does next.
		/// </summary>
		private int SetPhoneSettingsNumber(int PhoneSettingsNumber)
		{
			int result = -1;
			int i = 0;
			i = m_PhoneSettings.Length;
			if (PhoneSettingsNumber >= 0)
			{
				m_PhoneSettings = new CPhoneSettings[PhoneSettingsNumber];
				{
					var forEndVar = PhoneSettingsNumber;
					for (i = 0; i < forEndVar; i++)
					{
						m_PhoneSettings[i] = new CPhoneSettings();
					}
				}
				result = PhoneSettingsNumber;
				m_iNumberOfPhoneSettings = result;
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the redirection history with new CHistoryEntry objects and records the count in
		/// the private m_iNumberOfRedirectionKeys. A negative count returns -1 and changes nothing.
		/// </summary>
		private int SetRedirectionHistoryNumber(int nRedirectionHistoryNumber)
		{
			int result = -1;
			if (nRedirectionHistoryNumber >= 0)
			{
				m_RedirectionHistoryArray = new CHistoryEntry[nRedirectionHistoryNumber];
				{
					var forEndVar = nRedirectionHistoryNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_RedirectionHistoryArray[i] = new CHistoryEntry();
					}
				}
				result = nRedirectionHistoryNumber;
				m_iNumberOfRedirectionKeys = result;
			}
			return result;
		}


		/// <summary>
		/// The ringing sound counterpart. LoadSettings passes pRingingSoundSettings.Size(), so this
		/// count comes from the native vector itself.
		/// </summary>
		private int SetRingingSoundSettingsNumber(int nRingingSoundSettingsNumber)
		{
			int result = -1;
			if (nRingingSoundSettingsNumber >= 0)
			{
				m_RingingSoundArray = new CRingingSoundSetting[nRingingSoundSettingsNumber];
				{
					var forEndVar = nRingingSoundSettingsNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_RingingSoundArray[i] = new CRingingSoundSetting();
					}
				}
				result = nRingingSoundSettingsNumber;
				m_iNumberOfRingingSoundSettingEntries = result;
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the special relation array and its private count. A negative count returns -1
		/// and changes nothing.
		/// </summary>
		private int SetSpecialRelationNumber(int nSpecialRelationNumber)
		{
			int result = -1;
			if (nSpecialRelationNumber >= 0)
			{
				m_SpecialRelation = new CSpecialRelation[nSpecialRelationNumber];

				{
					var forEndVar = nSpecialRelationNumber;
					for (int i = 0; i < forEndVar; i++)
					{
						m_SpecialRelation[i] = new CSpecialRelation();
					}
				}
				result = nSpecialRelationNumber;
				m_iNumberOfSpecialRelationEntries = result;
			}
			return result;
		}

		/// <summary>
		/// Rebuilds m_Tabs and m_iNumberOfTabs. A negative count returns -1 and changes nothing.
		/// </summary>
		private int SetTabCount(int numberOfTabs)
		{
			int result = -1;
			if (numberOfTabs >= 0)
			{
				m_Tabs = new CTab[numberOfTabs];
				{
					var forEndVar = numberOfTabs;
					for (int i = 0; i < forEndVar; i++)
					{
						m_Tabs[i] = new CTab();
					}
				}
				result = numberOfTabs;
				m_iNumberOfTabs = result;
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the callback items and their count from the size LoadSettings reads off
		/// pCallbackItems. A negative count returns -1 and changes nothing.
		/// </summary>
		private int SetCallbackItemCount(int numberOfCallbacks)
		{
			int result = -1;
			if (numberOfCallbacks >= 0)
			{
				m_CallbackOnBusyItems = new CCallbackOnBusyItem[numberOfCallbacks];
				{
					var forEndVar = numberOfCallbacks;
					for (int i = 0; i < forEndVar; i++)
					{
						m_CallbackOnBusyItems[i] = new CCallbackOnBusyItem();
					}
				}
				result = numberOfCallbacks;
				m_iNumberOfCallbackOnBusyItems = result;
			}
			return result;
		}
		/// <summary>
		/// Copies the native record into the fields section by section, in the same order
		/// SaveSettings writes them. Each collection is rebuilt by its helper from the record's
		/// count or vector size and then filled, so managed entries match native entries by index.
		/// A null string buffer makes Convertwchar_tToString throw partway through, leaving earlier
		/// fields updated and later ones not. UserBitmapPathValidated and Dirty are derived here,
		/// not read from the record.
		/// </summary>
		private unsafe void LoadSettings()
		{
			int i;
			int keyIndex;
			bool nameKeyHotkeyChanged;
			bool hotkeyChanged;

			CProgKeySetting prgSS;
			string szUserBitmap = null;
			System.DateTime LatestCallerTimeStamp;
			System.DateTime LatestCallbackRequestTimeStamp;


			szUserBitmap = null;
			prgSS = null;
			// The loop indexes pLineKeys up to nLineKeys, so the native vector must hold at least
			// that many entries. SaveSettings keeps this true by resizing it to the same count it
			// stores.
			SetLineKeyNumber(m_Blob->nLineKeys);
			{
				var lineKeyCount = m_iNumberOfLineKeys;
				for (i = 0; i < lineKeyCount; i++)
				{
					m_LineKeySettings[i].HideDialNumber = m_Blob->pLineKeys[i].HideDialNumber;

					m_LineKeySettings[i].Title = Convertwchar_tToString((char*) m_Blob->pLineKeys[i].Title.GetBuffer());

					m_LineKeySettings[i].ExtensionInComing = Convertwchar_tToString((char*) m_Blob->pLineKeys[i].ExtensionInComing.GetBuffer());

					m_LineKeySettings[i].ExtensionOutGoing = Convertwchar_tToString((char*) m_Blob->pLineKeys[i].ExtensionOutGoing.GetBuffer());
					m_LineKeySettings[i].EnableWrapUpTime = m_Blob->pLineKeys[i].EnableWrapUpTime;
					m_LineKeySettings[i].WrapUpTimeout = m_Blob->pLineKeys[i].WrapUpTimeout;
					m_LineKeySettings[i].LineDisabled = m_Blob->pLineKeys[i].LineDisabled;
					m_LineKeySettings[i].DefaultLine = m_Blob->pLineKeys[i].DefaultLine;
					m_LineKeySettings[i].ExtOutByAdmin = m_Blob->pLineKeys[i].ExtOutByAdmin;
				}
			}
			SetNameKeyNumber(m_Blob->nNameKeys);
			{
				var nameKeyCount = m_iNumberOfNameKeys;
				for (i = 0; i < nameKeyCount; i++)
				{

					m_NameKeySettings[i].DialNumber = Convertwchar_tToString((char*) m_Blob->pNameKeys[i].DialNumber.GetBuffer());
					m_NameKeySettings[i].DeleteBeforeDial = m_Blob->pNameKeys[i].DeleteBeforeDial;
					m_NameKeySettings[i].DialImmediately = m_Blob->pNameKeys[i].DialImmediately;
					m_NameKeySettings[i].DirectCall = m_Blob->pNameKeys[i].DirectCall;

					m_NameKeySettings[i].Title = Convertwchar_tToString((char*) m_Blob->pNameKeys[i].Title.GetBuffer());

					// The bitmap path is replaced only when it differs from the entry's value. The
					// entry was just created by SetNameKeyNumber, so the comparison is against
					// CNameKeySetting's initial UserBitmap.
					szUserBitmap = Convertwchar_tToString((char*) m_Blob->pNameKeys[i].UserBitmap.GetBuffer());
					if (szUserBitmap != m_NameKeySettings[i].UserBitmap)
					{
						m_NameKeySettings[i].UserBitmap = szUserBitmap;
						// A changed path clears UserBitmapPathValidated, while an unchanged path
						// keeps the entry's initial flag.
						m_NameKeySettings[i].UserBitmapPathValidated = false;
					}


					// Any of the six hotkey parts that differs from the new entry's value marks
					// the hotkey as changed. For example, a difference in ScanCode alone is
					// enough.
					nameKeyHotkeyChanged = false;
					// HotkeyStructure
					if (m_NameKeySettings[i].m_pHotKeyStruct.Alt != m_Blob->pNameKeys[i].Alt)
					{
						nameKeyHotkeyChanged = true;
					}
					if (m_NameKeySettings[i].m_pHotKeyStruct.Ctrl != m_Blob->pNameKeys[i].Ctrl)
					{
						nameKeyHotkeyChanged = true;
					}
					if (m_NameKeySettings[i].m_pHotKeyStruct.Shift != m_Blob->pNameKeys[i].Shift)
					{
						nameKeyHotkeyChanged = true;
					}
					if (m_NameKeySettings[i].m_pHotKeyStruct.Command != m_Blob->pNameKeys[i].Command)
					{
						nameKeyHotkeyChanged = true;
					}
					if (m_NameKeySettings[i].m_pHotKeyStruct.ScanCode != m_Blob->pNameKeys[i].ScanCode)
					{
						nameKeyHotkeyChanged = true;
					}
					if (m_NameKeySettings[i].m_pHotKeyStruct.Key != m_Blob->pNameKeys[i].Key)
					{
						nameKeyHotkeyChanged = true;
					}
					// The values are copied whatever the comparison found; the comparison only
					// decides Dirty.
					m_NameKeySettings[i].m_pHotKeyStruct.Alt = m_Blob->pNameKeys[i].Alt;
					m_NameKeySettings[i].m_pHotKeyStruct.Ctrl = m_Blob->pNameKeys[i].Ctrl;
					m_NameKeySettings[i].m_pHotKeyStruct.Shift = m_Blob->pNameKeys[i].Shift;
					m_NameKeySettings[i].m_pHotKeyStruct.Command = m_Blob->pNameKeys[i].Command;
					m_NameKeySettings[i].m_pHotKeyStruct.ScanCode = m_Blob->pNameKeys[i].ScanCode;
					m_NameKeySettings[i].m_pHotKeyStruct.Key = m_Blob->pNameKeys[i].Key;
					// This method only raises Dirty and never clears it.
					if (nameKeyHotkeyChanged)
					{
						m_NameKeySettings[i].m_pHotKeyStruct.Dirty = true;
					}
				}
			}
			// Scalar settings copy straight across, with casts only where the native type differs.
			m_bPhoneControl = m_Blob->bPhoneControl;
			m_bDefaultForwardImmediately = m_Blob->bDefaultForwardImmediately;
			m_sDefaultForwardImmediatelyDialNumber = Convertwchar_tToString((char*) m_Blob->DefaultForwardImmediatelyDialNumber.GetBuffer());
			m_bDefaultForwardImmediatelyToVoicemail = m_Blob->bDefaultForwardImmediatelyToVoicemail;
			m_bTemporaryForwardImmediately = m_Blob->bTemporaryForwardImmediately;
			m_sTemporaryForwardImmediatelyDialNumber = Convertwchar_tToString((char*) m_Blob->TemporaryForwardImmediatelyDialNumber.GetBuffer());
			m_bTemporaryForwardImmediatelyToVoicemail = m_Blob->bTemporaryForwardImmediatelyToVoicemail;
			m_bForwardDelayed = m_Blob->bForwardDelayed;
			m_iForwardDelayedTimeout = m_Blob->ForwardDelayedTimeout;
			m_sForwardDelayedDialnumber = Convertwchar_tToString((char*) m_Blob->ForwardDelayedDialnumber.GetBuffer());
			m_bForwardDelayedToVoicemail = m_Blob->bForwardDelayedToVoicemail;
			m_bForwardOnBusy = m_Blob->bForwardOnBusy;
			m_sForwardOnBusyDialnumber = Convertwchar_tToString((char*) m_Blob->ForwardOnBusyDialnumber.GetBuffer());
			m_bForwardOnBusyToVoicemail = m_Blob->bForwardOnBusyToVoicemail;
			m_bAlwaysAutoredial = m_Blob->bAlwaysAutoredial;
			m_iAutoredialTimeout = m_Blob->AutoredialTimeout;
			// The loop below re-reads nRedirectionHistory instead of the stored count. For a
			// non-negative value the two agree; for a negative value the helper keeps the old
			// array and the loop runs zero times.
			SetRedirectionHistoryNumber(m_Blob->nRedirectionHistory);
			{
				var redirectionHistoryCount = m_Blob->nRedirectionHistory;
				for (i = 0; i < redirectionHistoryCount; i++)
				{
					m_RedirectionHistoryArray[i].DialNumber = Convertwchar_tToString((char*) m_Blob->pRedirectionHistory[i].DialNumber.GetBuffer());
				}
			}
			m_bRecordAllCalls = m_Blob->bRecordAllCalls;
			m_bRecordingEnabled = m_Blob->bRecordingEnabled;
			m_bStoreCallbackToSeparateFile = m_Blob->bStoreCallbackToSeparateFile;
			m_szRecordedCallsFolder = Convertwchar_tToString((char*) m_Blob->RecordedCallsFolder.GetBuffer());
			m_bAppSharingAllowed = m_Blob->bAppSharingAllowed;
			m_bAppSharingEnabled = m_Blob->bAppSharingEnabled;
			m_bUseVanityNumbers = m_Blob->bUseVanityNumbers;
			m_bEditSkinModeAllowed = m_Blob->bEditSkinModeAllowed;
			m_bSkinChangeAllowed = m_Blob->bSkinChangeAllowed;
			m_bMaximizeOnSecondCall = m_Blob->bMaximizeOnSecondCall;
			m_bDontShowEnterEditDlg = m_Blob->bDontShowEnterEditDlg;
			m_bMinimizeToTrayIcon = m_Blob->bMinimizeToTrayIcon;
			m_bCallNotificationInTray = m_Blob->bCallNotificationInTray;
			m_bCallNotificationInTrayN = m_Blob->bCallNotificationInTrayN;
			m_bMinimizeWhenInactive = m_Blob->bMinimizeWhenInactive;
			m_bAlwaysOnTop = m_Blob->bAlwaysOnTop;
			m_bPopUpOnIncomingCall = m_Blob->bPopUpOnIncomingCall;
			m_bPopUpWhenActive = m_Blob->bPopUpWhenActive;
			m_bAcceptCallsWithReturn = m_Blob->bAcceptCallsWithReturn;
			m_bEnableNumLock = m_Blob->bEnableNumLock;
			m_bTransferViaHookOn = m_Blob->bTransferViaHookOn;
			m_iDefaultCheckVoicemail = m_Blob->DefaultCheckVoicemail;
			m_szSkinName = Convertwchar_tToString((char*) m_Blob->szSkinName.GetBuffer());
			m_szRingingSoundInternal = Convertwchar_tToString((char*) m_Blob->szRingingSoundInternal.GetBuffer());
			m_szRingingSoundExternal = Convertwchar_tToString((char*) m_Blob->szRingingSoundExternal.GetBuffer());
			m_iRingingInternalInterval = m_Blob->nRingingInternalInterval;
			m_iRingingExternalInterval = m_Blob->nRingingExternalInterval;
			m_iRingingInternalLevel = m_Blob->nRingingInternalLevel;
			m_iRingingExternalLevel = m_Blob->nRingingExternalLevel;
			m_bSignalGroupNotificationCall = m_Blob->bNotification;
			m_bEnableKnockingSound = m_Blob->bEnableKnockingSound;
			m_iCtiRingingMode = m_Blob->CtiRingingMode;
			m_bUsePhoneHeadset = m_Blob->bUsePhoneHeadset;
			m_bEnableCallRoutingManager = m_Blob->bEnableCallRoutingManager;
			m_bEnableGraphicalScriptEditor = m_Blob->bEnableGraphicalScriptEditor;
			m_bEnableMobileExtensionUse = m_Blob->bEnableMobileExtensionUse;
			m_bEnableLocalSettings = m_Blob->bEnableLocalSettings;
			m_bEnableSoundWizard = m_Blob->bEnableSoundWizard;
			m_bEnableUserProfile = m_Blob->bEnableUserProfile;
			m_bEnableForwardings = m_Blob->bEnableForwardings;
			m_bEnableEditGlobalPhonebook = m_Blob->bEnableEditGlobalPhonebook;
			m_bUserDefinedEncryptionAllowed = m_Blob->UserDefinedEncryptionAllowed;
			m_bUserVideoAllowed = m_Blob->UserVideoAllowed;
			m_bUseIMClientAllowed = m_Blob->bUseIMClientAllowed;
			m_bUploadOwnUserPictureAllowed = m_Blob->bUploadOwnUserPictureAllowed;
			m_bChangeOwnUserPictureAllowed = m_Blob->bChangeOwnUserPictureAllowed;
			m_bChangeLineNumbersAllowed = m_Blob->bChangeLineNumbers;
			m_CtiMasterLastIP = (uint) m_Blob->CtiMasterLastIP;
			m_CtiSlaveLastIP = (uint) m_Blob->CtiSlaveLastIP;
			// URL keys follow the same rebuild-then-fill pattern, with nUrlKeys as the count.
			SetUrlKeyNumber(m_Blob->nUrlKeys);
			{
				var urlKeyCount = m_iNumberOfUrlKeys;
				for (i = 0; i < urlKeyCount; i++)
				{
					m_UrlKeySettings[i].CommandLine = Convertwchar_tToString((char*) m_Blob->pUrlKeys[i].CommandLine.GetBuffer());
					m_UrlKeySettings[i].CurrentDirectory = Convertwchar_tToString((char*) m_Blob->pUrlKeys[i].CurrentDirectory.GetBuffer());
					m_UrlKeySettings[i].Title = Convertwchar_tToString((char*) m_Blob->pUrlKeys[i].Title.GetBuffer());
					// Uses the same changed-path check as name keys, except that
					// UserBitmapPathValidated is an integer here and is reset to 0.
					szUserBitmap = Convertwchar_tToString((char*) m_Blob->pUrlKeys[i].UserBitmap.GetBuffer());
					if (szUserBitmap != m_UrlKeySettings[i].UserBitmap)
					{
						m_UrlKeySettings[i].UserBitmap = szUserBitmap;
						m_UrlKeySettings[i].UserBitmapPathValidated = 0;
					}
				}
			}
			// Tabs are read from the Tabs vector with nTabs as the count. GroupID and PageNumber
			// copy as plain values.
			SetTabCount(m_Blob->nTabs);
			{
				var tabCount = m_iNumberOfTabs;
				for (i = 0; i < tabCount; i++)
				{
					m_Tabs[i].Title = Convertwchar_tToString((char*) m_Blob->Tabs[i].Title.GetBuffer());
					m_Tabs[i].GroupID = m_Blob->Tabs[i].GroupID;
					m_Tabs[i].PageNumber = m_Blob->Tabs[i].PageNumber;
				}
			}
			// Callback items have no count field. Size() is read once for the helper and again for
			// the loop bound on the unchanged record, so the two reads agree.
			SetCallbackItemCount(m_Blob->pCallbackItems.Size());
			{
				var callbackItemCount = m_Blob->pCallbackItems.Size();
				for (i = 0; i < callbackItemCount; i++)
				{
					// The date parts are copied as separate integers and no DateTime is built from
					// them, so parts outside a valid date pass through unchanged.
					m_CallbackOnBusyItems[i].ItemId = m_Blob->pCallbackItems[i].ItemId;
					m_CallbackOnBusyItems[i].Year = m_Blob->pCallbackItems[i].Year;
					m_CallbackOnBusyItems[i].Month = m_Blob->pCallbackItems[i].Month;
					m_CallbackOnBusyItems[i].Day = m_Blob->pCallbackItems[i].Day;
					m_CallbackOnBusyItems[i].Hour = m_Blob->pCallbackItems[i].Hour;
					m_CallbackOnBusyItems[i].Minute = m_Blob->pCallbackItems[i].Minute;
					m_CallbackOnBusyItems[i].Second = m_Blob->pCallbackItems[i].Second;
					m_CallbackOnBusyItems[i].PeersNumber = Convertwchar_tToString((char*) m_Blob->pCallbackItems[i].PeersNumber.GetBuffer());
					// The native PeersName field feeds PeersPbxUserName.
					m_CallbackOnBusyItems[i].PeersPbxUserName = Convertwchar_tToString((char*) m_Blob->pCallbackItems[i].PeersName.GetBuffer());
					m_CallbackOnBusyItems[i].PeerUserId = m_Blob->pCallbackItems[i].PeerUserId;
					m_CallbackOnBusyItems[i].OwnExtension = Convertwchar_tToString((char*) m_Blob->pCallbackItems[i].OwnExtension.GetBuffer());
					m_CallbackOnBusyItems[i].Signaled = m_Blob->pCallbackItems[i].Signaled;
					m_CallbackOnBusyItems[i].OwnLine = m_Blob->pCallbackItems[i].OwnLine;
				}
			}
			SetPhoneSettingsNumber(m_Blob->nPhoneSettings);
			{
				var phoneSettingsCount = m_iNumberOfPhoneSettings;
				for (i = 0; i < phoneSettingsCount; i++)
				{
					m_PhoneSettings[i].PhoneType = Convertwchar_tToString((char*) m_Blob->pPhoneSettings[i].PhoneType.GetBuffer());
					// NumberOfProgKeys is set from nProgKeys before SetProgKeyNumber runs. The
					// loop then indexes m_ProgKeySettings up to nProgKeys, so that array must be
					// at least that long after the call.
					m_PhoneSettings[i].NumberOfProgKeys = m_Blob->pPhoneSettings[i].nProgKeys;
					m_PhoneSettings[i].SetProgKeyNumber(m_Blob->pPhoneSettings[i].nProgKeys);
					{
						var progKeyCount = m_Blob->pPhoneSettings[i].nProgKeys;
						for (keyIndex = 0; keyIndex < progKeyCount; keyIndex++)
						{
							// A slot is skipped when the managed entry is null or the native
							// element compares equal to null, which leaves the managed entry as
							// SetProgKeyNumber made it.
							prgSS = m_PhoneSettings[i].m_ProgKeySettings[keyIndex];
							if (prgSS != null)
							{
								if (!(m_Blob->pPhoneSettings[i].pProgKeys[keyIndex] == null))
								{
									prgSS.ItspKeyCode = m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].ItspKeyCode;
									prgSS.SortOfKey = m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].SortOfKey;
									prgSS.Mapping = m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].Mapping;
								}
							}
						}
						// These per-phone values sit after the key loop inside the same block.
						// They are copied once per phone, not once per key, and also when
						// nProgKeys is zero.
						m_PhoneSettings[i].RingingToneInternal = m_Blob->pPhoneSettings[i].RingingToneInternal;
						m_PhoneSettings[i].VolumeOfRingingToneInternal = m_Blob->pPhoneSettings[i].VolumeOfRingingToneInternal;
						m_PhoneSettings[i].RingingToneExternal = m_Blob->pPhoneSettings[i].RingingToneExternal;
						m_PhoneSettings[i].VolumeOfRingingToneExternal = m_Blob->pPhoneSettings[i].VolumeOfRingingToneExternal;
						m_PhoneSettings[i].VolumeOfHandsfreeSpeaker = m_Blob->pPhoneSettings[i].VolumeOfHandsfreeSpeaker;
						m_PhoneSettings[i].VolumeOfHandsetSpeaker = m_Blob->pPhoneSettings[i].VolumeOfHandsetSpeaker;
						m_PhoneSettings[i].VolumeOfHeadsetSpeaker = m_Blob->pPhoneSettings[i].VolumeOfHeadsetSpeaker;
						m_PhoneSettings[i].VolumeOfHandsfreeMicrophone = m_Blob->pPhoneSettings[i].VolumeOfHandsfreeMicrophone;
						m_PhoneSettings[i].LcdContrastValue = m_Blob->pPhoneSettings[i].LcdContrastValue;
						m_PhoneSettings[i].LabelContrastValue = m_Blob->pPhoneSettings[i].LabelContrastValue;
						m_PhoneSettings[i].OptionLabelContrastValue1 = m_Blob->pPhoneSettings[i].OptionLabelContrastValue1;
						m_PhoneSettings[i].OptionLabelContrastValue2 = m_Blob->pPhoneSettings[i].OptionLabelContrastValue2;
						m_PhoneSettings[i].OptionLabelContrastValue3 = m_Blob->pPhoneSettings[i].OptionLabelContrastValue3;
						m_PhoneSettings[i].OptionLabelContrastValue4 = m_Blob->pPhoneSettings[i].OptionLabelContrastValue4;
						// SelfLabelingFlags is reinterpreted from int to uint with its bit pattern
						// kept.
						m_PhoneSettings[i].SelfLabelingFlags = (uint) m_Blob->pPhoneSettings[i].SelfLabelingFlags;
					}
				}
			}
			// Hotkeys use nHotKeys as the count and pHotKeys as the source.
			SetHotkeyNumber(m_Blob->nHotKeys);
			{
				var hotkeyCount = m_iNumberOfHotkeys;
				for (i = 0; i < hotkeyCount; i++)
				{
					// Dirty reflects a difference from the new HotKeyStruct that SetHotkeyNumber
					// created, not from the values of a previous load.
					hotkeyChanged = false;
					if (m_HotkeySettings[i].Ctrl != m_Blob->pHotKeys[i].Ctrl)
					{
						hotkeyChanged = true;
					}
					if (m_HotkeySettings[i].Shift != m_Blob->pHotKeys[i].Shift)
					{
						hotkeyChanged = true;
					}
					if (m_HotkeySettings[i].Alt != m_Blob->pHotKeys[i].Alt)
					{
						hotkeyChanged = true;
					}
					if (m_HotkeySettings[i].Key != m_Blob->pHotKeys[i].Key)
					{
						hotkeyChanged = true;
					}
					if (m_HotkeySettings[i].ScanCode != m_Blob->pHotKeys[i].ScanCode)
					{
						hotkeyChanged = true;
					}
					if (m_HotkeySettings[i].Command != m_Blob->pHotKeys[i].Command)
					{
						hotkeyChanged = true;
					}
					m_HotkeySettings[i].Ctrl = m_Blob->pHotKeys[i].Ctrl;
					m_HotkeySettings[i].Shift = m_Blob->pHotKeys[i].Shift;
					m_HotkeySettings[i].Alt = m_Blob->pHotKeys[i].Alt;
					m_HotkeySettings[i].Key = m_Blob->pHotKeys[i].Key;
					m_HotkeySettings[i].ScanCode = m_Blob->pHotKeys[i].ScanCode;
					m_HotkeySettings[i].Command = m_Blob->pHotKeys[i].Command;
					if (hotkeyChanged)
					{
						m_HotkeySettings[i].Dirty = true;
					}
				}
			}
			// The ringing sound count comes from the vector size, as it does for callback items.
			SetRingingSoundSettingsNumber(m_Blob->pRingingSoundSettings.Size());
			{
				var ringingSoundCount = m_Blob->pRingingSoundSettings.Size();
				for (i = 0; i < ringingSoundCount; i++)
				{
					m_RingingSoundArray[i].Name = Convertwchar_tToString((char*) m_Blob->pRingingSoundSettings[i].Name.GetBuffer());
					m_RingingSoundArray[i].Number = Convertwchar_tToString((char*) m_Blob->pRingingSoundSettings[i].Number.GetBuffer());
					m_RingingSoundArray[i].FileName = Convertwchar_tToString((char*) m_Blob->pRingingSoundSettings[i].FileName.GetBuffer());
					m_RingingSoundArray[i].RingingInterval = m_Blob->pRingingSoundSettings[i].RingingInterval;
					m_RingingSoundArray[i].SWWaveEndpoingRingingLevel = (uint) m_Blob->pRingingSoundSettings[i].SWWaveEndpoingRingingLevel;
				}
			}
			// The loop below re-reads nSpecialRelation; as with the redirection history, a
			// negative value leaves the old array and the loop runs zero times.
			SetSpecialRelationNumber(m_Blob->nSpecialRelation);
			{
				var specialRelationCount = m_Blob->nSpecialRelation;
				for (i = 0; i < specialRelationCount; i++)
				{
					// Both values are reinterpreted from int to uint with their bits unchanged.
					m_SpecialRelation[i].PartnerUserId = (uint) m_Blob->pSpecialRelation[i].PartnerUserId;
					m_SpecialRelation[i].RelationType = (uint) m_Blob->pSpecialRelation[i].RelationType;
				}
			}

			// The stored timestamp is used only when the year is at least 2000 and the month and
			// day are at least 1; a record with year 0, for example, falls back to DateTime.Now.
			// Hour, minute and second are not checked, so an hour of 24, or a day past the end of
			// its month, makes the DateTime constructor throw ArgumentOutOfRangeException.
			if (m_Blob->LatestCallerTimeYear >= 2000 && m_Blob->LatestCallerTimeMonth >= 1 && m_Blob->LatestCallerDate >= 1)
			{
				LatestCallerTimeStamp = new System.DateTime(m_Blob->LatestCallerTimeYear, m_Blob->LatestCallerTimeMonth, m_Blob->LatestCallerDate, m_Blob->LatestCallerHour, m_Blob->LatestCallerMinute, m_Blob->LatestCallerSecond);
				m_LatestCallerTimeStamp = LatestCallerTimeStamp;
			}
			else
			{
				// The fallback is the local time at load. SaveSettings writes it back, so a record
				// without a usable timestamp gains one on the next save.
				LatestCallerTimeStamp = DateTime.Now;
				m_LatestCallerTimeStamp = LatestCallerTimeStamp;
			}
			// The callback request timestamp gets the same checks from its own parts.
			if (m_Blob->LatestCallbackRequestYear >= 2000 && m_Blob->LatestCallbackRequestMonth >= 1 && m_Blob->LatestCallbackRequestDate >= 1)
			{
				LatestCallbackRequestTimeStamp = new System.DateTime(m_Blob->LatestCallbackRequestYear, m_Blob->LatestCallbackRequestMonth, m_Blob->LatestCallbackRequestDate, m_Blob->LatestCallbackRequestHour, m_Blob->LatestCallbackRequestMinute, m_Blob->LatestCallbackRequestSecond);
				m_LatestCallbackRequestTimeStamp = LatestCallbackRequestTimeStamp;
			}
			else
			{
				// Falls back to the current time in the same way; the reused local only carries
				// the value into the field.
				LatestCallerTimeStamp = DateTime.Now;
				m_LatestCallbackRequestTimeStamp = LatestCallerTimeStamp;
			}

		}
		/// <summary>
		/// Writes the fields back into the native record in the order LoadSettings reads them. Each
		/// collection count is taken from its managed array's Length and the native vector is
		/// resized to it, so the arrays decide what is stored, not the m_iNumberOf... fields. A
		/// null array throws at its Length. Each string goes into a temporary unmanaged UTF-16
		/// buffer from Marshal.StringToHGlobalUni, is passed to the native Assign, and the buffer
		/// is freed straight after.
		/// </summary>
		private unsafe void SaveSettings()
		{
			int i;
			int keyIndex;
			IntPtr strp = default(IntPtr);
			CPhoneSettings pPhoneSettings;
			CCallbackOnBusyItem pCallbackOnBusyItem;
			CNameKeySetting pNameKeySetting;
			CLineKeySetting pLineKeySetting = null;
			pNameKeySetting = null;
			HotKeyStruct phk;
			CProgKeySetting prgSS;
			CUrlSetting pCUrlSetting = null;
			CTab pTab = null;
			pCallbackOnBusyItem = null;
			pPhoneSettings = null;
			prgSS = null;
			phk = null;
			strp = default(IntPtr);

			// Refreshing the public count from Length keeps it equal to what goes into nLineKeys.
			m_iNumberOfLineKeys = m_LineKeySettings.Length;
			m_Blob->nLineKeys = m_iNumberOfLineKeys;
			// nLineKeys and the vector size are set to the same value, which LoadSettings relies
			// on when it indexes pLineKeys.
			m_Blob->pLineKeys.Resize(m_iNumberOfLineKeys);
			{
				var lineKeyCount = m_iNumberOfLineKeys;
				for (i = 0; i < lineKeyCount; i++)
				{
					pLineKeySetting = m_LineKeySettings[i];
					m_Blob->pLineKeys[i].HideDialNumber = pLineKeySetting.HideDialNumber;
					// Each string gets its own buffer, which is allocated, assigned and freed
					// before the next string, so at most one temporary buffer is alive at a time.
					strp = Marshal.StringToHGlobalUni(pLineKeySetting.Title);
					m_Blob->pLineKeys[i].Title.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pLineKeySetting.ExtensionOutGoing);
					m_Blob->pLineKeys[i].ExtensionOutGoing.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pLineKeySetting.ExtensionInComing);
					m_Blob->pLineKeys[i].ExtensionInComing.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->pLineKeys[i].EnableWrapUpTime = pLineKeySetting.EnableWrapUpTime;
					m_Blob->pLineKeys[i].WrapUpTimeout = pLineKeySetting.WrapUpTimeout;
					m_Blob->pLineKeys[i].LineDisabled = pLineKeySetting.LineDisabled;
					m_Blob->pLineKeys[i].DefaultLine = pLineKeySetting.DefaultLine;
					m_Blob->pLineKeys[i].ExtOutByAdmin = pLineKeySetting.ExtOutByAdmin;
				}
			}
			// Name keys follow the same pattern as line keys, with the count taken from
			// m_NameKeySettings.Length.
			m_iNumberOfNameKeys = m_NameKeySettings.Length;
			m_Blob->nNameKeys = m_iNumberOfNameKeys;
			m_Blob->pNameKeys.Resize(m_iNumberOfNameKeys);
			{
				var nameKeyCount = m_iNumberOfNameKeys;
				for (i = 0; i < nameKeyCount; i++)
				{
					// Entries must not be null, because every access below dereferences
					// pNameKeySetting and its m_pHotKeyStruct.
					pNameKeySetting = m_NameKeySettings[i];
					strp = Marshal.StringToHGlobalUni(pNameKeySetting.DialNumber);
					m_Blob->pNameKeys[i].DialNumber.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->pNameKeys[i].DeleteBeforeDial = pNameKeySetting.DeleteBeforeDial;
					m_Blob->pNameKeys[i].DialImmediately = pNameKeySetting.DialImmediately;
					m_Blob->pNameKeys[i].DirectCall = pNameKeySetting.DirectCall;
					strp = Marshal.StringToHGlobalUni(pNameKeySetting.Title);
					m_Blob->pNameKeys[i].Title.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pNameKeySetting.UserBitmap);
					m_Blob->pNameKeys[i].UserBitmap.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					// The hotkey parts are flattened into the native name key entry. Dirty and
					// UserBitmapPathValidated are not written and exist only on the managed side.
					m_Blob->pNameKeys[i].Alt = pNameKeySetting.m_pHotKeyStruct.Alt;
					m_Blob->pNameKeys[i].Ctrl = pNameKeySetting.m_pHotKeyStruct.Ctrl;
					m_Blob->pNameKeys[i].Shift = pNameKeySetting.m_pHotKeyStruct.Shift;
					m_Blob->pNameKeys[i].Command = pNameKeySetting.m_pHotKeyStruct.Command;
					m_Blob->pNameKeys[i].ScanCode = pNameKeySetting.m_pHotKeyStruct.ScanCode;
					m_Blob->pNameKeys[i].Key = pNameKeySetting.m_pHotKeyStruct.Key;
				}
			}
			m_Blob->bPhoneControl = m_bPhoneControl;
			m_Blob->bDefaultForwardImmediately = m_bDefaultForwardImmediately;
			// For a null string, StringToHGlobalUni returns IntPtr.Zero, and that zero pointer is
			// what Assign receives.
			strp = Marshal.StringToHGlobalUni(m_sDefaultForwardImmediatelyDialNumber);
			m_Blob->DefaultForwardImmediatelyDialNumber.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->bDefaultForwardImmediatelyToVoicemail = m_bDefaultForwardImmediatelyToVoicemail;
			m_Blob->bTemporaryForwardImmediately = m_bTemporaryForwardImmediately;
			strp = Marshal.StringToHGlobalUni(m_sTemporaryForwardImmediatelyDialNumber);
			m_Blob->TemporaryForwardImmediatelyDialNumber.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->bTemporaryForwardImmediatelyToVoicemail = m_bTemporaryForwardImmediatelyToVoicemail;
			m_Blob->bForwardDelayed = m_bForwardDelayed;
			m_Blob->ForwardDelayedTimeout = m_iForwardDelayedTimeout;
			strp = Marshal.StringToHGlobalUni(m_sForwardDelayedDialnumber);
			m_Blob->ForwardDelayedDialnumber.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->bForwardDelayedToVoicemail = m_bForwardDelayedToVoicemail;
			m_Blob->bForwardOnBusy = m_bForwardOnBusy;
			strp = Marshal.StringToHGlobalUni(m_sForwardOnBusyDialnumber);
			m_Blob->ForwardOnBusyDialnumber.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->bForwardOnBusyToVoicemail = m_bForwardOnBusyToVoicemail;
			m_Blob->bAlwaysAutoredial = m_bAlwaysAutoredial;
			m_Blob->AutoredialTimeout = m_iAutoredialTimeout;
			// The redirection history count is written from the array's Length, not from the
			// private m_iNumberOfRedirectionKeys.
			m_Blob->nRedirectionHistory = m_RedirectionHistoryArray.Length;
			m_Blob->pRedirectionHistory.Resize(m_Blob->nRedirectionHistory);
			{
				var redirectionHistoryCount = m_Blob->nRedirectionHistory;
				for (i = 0; i < redirectionHistoryCount; i++)
				{
					strp = Marshal.StringToHGlobalUni(m_RedirectionHistoryArray[i].DialNumber);
					m_Blob->pRedirectionHistory[i].DialNumber.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
				}
			}
			m_Blob->bRecordingEnabled = m_bRecordingEnabled;
			m_Blob->bRecordAllCalls = m_bRecordAllCalls;
			m_Blob->bStoreCallbackToSeparateFile = m_bStoreCallbackToSeparateFile;
			strp = Marshal.StringToHGlobalUni(m_szRecordedCallsFolder);
			m_Blob->RecordedCallsFolder.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->bAppSharingAllowed = m_bAppSharingAllowed;
			m_Blob->bAppSharingEnabled = m_bAppSharingEnabled;
			m_Blob->bUseVanityNumbers = m_bUseVanityNumbers;
			m_Blob->bEditSkinModeAllowed = m_bEditSkinModeAllowed;
			m_Blob->bSkinChangeAllowed = m_bSkinChangeAllowed;
			m_Blob->bMaximizeOnSecondCall = m_bMaximizeOnSecondCall;
			m_Blob->bDontShowEnterEditDlg = m_bDontShowEnterEditDlg;
			m_Blob->bMinimizeToTrayIcon = m_bMinimizeToTrayIcon;
			m_Blob->bCallNotificationInTray = m_bCallNotificationInTray;
			m_Blob->bCallNotificationInTrayN = m_bCallNotificationInTrayN;
			m_Blob->bMinimizeWhenInactive = m_bMinimizeWhenInactive;
			m_Blob->bAlwaysOnTop = m_bAlwaysOnTop;
			m_Blob->bPopUpOnIncomingCall = m_bPopUpOnIncomingCall;
			m_Blob->bPopUpWhenActive = m_bPopUpWhenActive;
			m_Blob->bAcceptCallsWithReturn = m_bAcceptCallsWithReturn;
			m_Blob->bEnableNumLock = m_bEnableNumLock;
			m_Blob->bTransferViaHookOn = m_bTransferViaHookOn;
			m_Blob->DefaultCheckVoicemail = m_iDefaultCheckVoicemail;
			strp = Marshal.StringToHGlobalUni(m_szSkinName);
			m_Blob->szSkinName.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			strp = Marshal.StringToHGlobalUni(m_szRingingSoundInternal);
			m_Blob->szRingingSoundInternal.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			strp = Marshal.StringToHGlobalUni(m_szRingingSoundExternal);
			m_Blob->szRingingSoundExternal.Assign((char*) strp.ToPointer());
			Marshal.FreeHGlobal(strp);
			m_Blob->nRingingInternalInterval = m_iRingingInternalInterval;
			m_Blob->nRingingExternalInterval = m_iRingingExternalInterval;
			m_Blob->nRingingInternalLevel = m_iRingingInternalLevel;
			m_Blob->nRingingExternalLevel = m_iRingingExternalLevel;
			m_Blob->bNotification = m_bSignalGroupNotificationCall;
			m_Blob->bEnableKnockingSound = m_bEnableKnockingSound;
			m_Blob->CtiRingingMode = m_iCtiRingingMode;
			m_Blob->bUsePhoneHeadset = m_bUsePhoneHeadset;
			m_Blob->bEnableCallRoutingManager = m_bEnableCallRoutingManager;
			m_Blob->bEnableGraphicalScriptEditor = m_bEnableGraphicalScriptEditor;
			m_Blob->bEnableMobileExtensionUse = m_bEnableMobileExtensionUse;
			m_Blob->bEnableLocalSettings = m_bEnableLocalSettings;
			m_Blob->bEnableSoundWizard = m_bEnableSoundWizard;
			m_Blob->bEnableUserProfile = m_bEnableUserProfile;
			m_Blob->bEnableForwardings = m_bEnableForwardings;
			m_Blob->bEnableEditGlobalPhonebook = m_bEnableEditGlobalPhonebook;
			m_Blob->UserDefinedEncryptionAllowed = m_bUserDefinedEncryptionAllowed;
			m_Blob->UserVideoAllowed = m_bUserVideoAllowed;
			m_Blob->bUseIMClientAllowed = m_bUseIMClientAllowed;
			m_Blob->bUploadOwnUserPictureAllowed = m_bUploadOwnUserPictureAllowed;
			m_Blob->bChangeOwnUserPictureAllowed = m_bChangeOwnUserPictureAllowed;
			m_Blob->bChangeLineNumbers = m_bChangeLineNumbersAllowed;
			m_Blob->CtiMasterLastIP = (int) m_CtiMasterLastIP;
			m_Blob->CtiSlaveLastIP = (int) m_CtiSlaveLastIP;
			// Only the four strings are stored for each URL key; UserBitmapPathValidated stays on
			// the managed side.
			m_iNumberOfUrlKeys = m_UrlKeySettings.Length;
			m_Blob->nUrlKeys = m_iNumberOfUrlKeys;
			m_Blob->pUrlKeys.Resize(m_iNumberOfUrlKeys);
			{
				var urlKeyCount = m_iNumberOfUrlKeys;
				for (i = 0; i < urlKeyCount; i++)
				{
					// Entries must not be null, since each string read below dereferences
					// pCUrlSetting.
					pCUrlSetting = m_UrlKeySettings[i];
					strp = Marshal.StringToHGlobalUni(pCUrlSetting.CommandLine);
					m_Blob->pUrlKeys[i].CommandLine.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pCUrlSetting.CurrentDirectory);
					m_Blob->pUrlKeys[i].CurrentDirectory.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pCUrlSetting.Title);
					m_Blob->pUrlKeys[i].Title.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pCUrlSetting.UserBitmap);
					m_Blob->pUrlKeys[i].UserBitmap.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
				}
			}
			// Tabs store Title, GroupID and PageNumber, and their count comes from m_Tabs.Length.
			m_iNumberOfTabs = m_Tabs.Length;
			m_Blob->nTabs = m_iNumberOfTabs;
			m_Blob->Tabs.Resize(m_iNumberOfTabs);
			{
				var tabCount = m_iNumberOfTabs;
				for (i = 0; i < tabCount; i++)
				{
					pTab = m_Tabs[i];
					strp = Marshal.StringToHGlobalUni(pTab.Title);
					m_Blob->Tabs[i].Title.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->Tabs[i].GroupID = pTab.GroupID;
					m_Blob->Tabs[i].PageNumber = pTab.PageNumber;
				}
			}
			// Callback items are stored only by resizing pCallbackItems. There is no count field
			// to set, which matches the Size() read on load.
			m_iNumberOfCallbackOnBusyItems = m_CallbackOnBusyItems.Length;
			m_Blob->pCallbackItems.Resize(m_iNumberOfCallbackOnBusyItems);
			{
				var callbackItemCount = m_iNumberOfCallbackOnBusyItems;
				for (i = 0; i < callbackItemCount; i++)
				{
					pCallbackOnBusyItem = m_CallbackOnBusyItems[i];
					m_Blob->pCallbackItems[i].ItemId = pCallbackOnBusyItem.ItemId;
					// The date parts are written as plain integers, and nothing checks that they
					// form a valid date.
					m_Blob->pCallbackItems[i].Year = pCallbackOnBusyItem.Year;
					m_Blob->pCallbackItems[i].Month = pCallbackOnBusyItem.Month;
					m_Blob->pCallbackItems[i].Day = pCallbackOnBusyItem.Day;
					m_Blob->pCallbackItems[i].Hour = pCallbackOnBusyItem.Hour;
					m_Blob->pCallbackItems[i].Minute = pCallbackOnBusyItem.Minute;
					m_Blob->pCallbackItems[i].Second = pCallbackOnBusyItem.Second;
					strp = Marshal.StringToHGlobalUni(pCallbackOnBusyItem.PeersNumber);
					m_Blob->pCallbackItems[i].PeersNumber.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(pCallbackOnBusyItem.PeersPbxUserName);
					m_Blob->pCallbackItems[i].PeersName.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->pCallbackItems[i].PeerUserId = pCallbackOnBusyItem.PeerUserId;
					strp = Marshal.StringToHGlobalUni(pCallbackOnBusyItem.OwnExtension);
					m_Blob->pCallbackItems[i].OwnExtension.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->pCallbackItems[i].Signaled = pCallbackOnBusyItem.Signaled;
					m_Blob->pCallbackItems[i].OwnLine = pCallbackOnBusyItem.OwnLine;
				}
			}
			// The phone settings count comes from m_PhoneSettings.Length and is written both to
			// nPhoneSettings and to the vector size.
			m_iNumberOfPhoneSettings = m_PhoneSettings.Length;
			m_Blob->nPhoneSettings = m_iNumberOfPhoneSettings;
			m_Blob->pPhoneSettings.Resize(m_iNumberOfPhoneSettings);
			{
				var phoneSettingsCount = m_iNumberOfPhoneSettings;
				for (i = 0; i < phoneSettingsCount; i++)
				{
					pPhoneSettings = m_PhoneSettings[i];
					// A null phone entry is skipped, so nothing is written into its native slot
					// after the resize.
					if (pPhoneSettings != null)
					{
						strp = Marshal.StringToHGlobalUni(pPhoneSettings.PhoneType);
						m_Blob->pPhoneSettings[i].PhoneType.Assign((char*) strp.ToPointer());
						Marshal.FreeHGlobal(strp);
						// nProgKeys comes from NumberOfProgKeys, not from
						// m_ProgKeySettings.Length. The loop indexes that array up to
						// NumberOfProgKeys, so the array must be at least that long.
						m_Blob->pPhoneSettings[i].nProgKeys = pPhoneSettings.NumberOfProgKeys;
						m_Blob->pPhoneSettings[i].pProgKeys.Resize(m_Blob->pPhoneSettings[i].nProgKeys);
						{
							var progKeyCount = m_Blob->pPhoneSettings[i].nProgKeys;
							for (keyIndex = 0; keyIndex < progKeyCount; keyIndex++)
							{
								prgSS = pPhoneSettings.m_ProgKeySettings[keyIndex];
								// A null managed key, or a native element that compares equal to
								// null, is skipped.
								if (prgSS != null)
								{
									if (!(m_Blob->pPhoneSettings[i].pProgKeys[keyIndex] == null))
									{
										m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].ItspKeyCode = prgSS.ItspKeyCode;
										m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].SortOfKey = prgSS.SortOfKey;
										m_Blob->pPhoneSettings[i].pProgKeys[keyIndex].Mapping = prgSS.Mapping;
									}
								}
							}
							// The per-phone values are written once per phone after the key loop,
							// also when the phone has no keys.
							m_Blob->pPhoneSettings[i].RingingToneInternal = pPhoneSettings.RingingToneInternal;
							m_Blob->pPhoneSettings[i].VolumeOfRingingToneInternal = pPhoneSettings.VolumeOfRingingToneInternal;
							m_Blob->pPhoneSettings[i].RingingToneExternal = pPhoneSettings.RingingToneExternal;
							m_Blob->pPhoneSettings[i].VolumeOfRingingToneExternal = pPhoneSettings.VolumeOfRingingToneExternal;
							m_Blob->pPhoneSettings[i].VolumeOfHandsfreeSpeaker = pPhoneSettings.VolumeOfHandsfreeSpeaker;
							m_Blob->pPhoneSettings[i].VolumeOfHandsetSpeaker = pPhoneSettings.VolumeOfHandsetSpeaker;
							m_Blob->pPhoneSettings[i].VolumeOfHeadsetSpeaker = pPhoneSettings.VolumeOfHeadsetSpeaker;
							m_Blob->pPhoneSettings[i].VolumeOfHandsfreeMicrophone = pPhoneSettings.VolumeOfHandsfreeMicrophone;
							m_Blob->pPhoneSettings[i].LcdContrastValue = pPhoneSettings.LcdContrastValue;
							m_Blob->pPhoneSettings[i].LabelContrastValue = pPhoneSettings.LabelContrastValue;
							m_Blob->pPhoneSettings[i].OptionLabelContrastValue1 = pPhoneSettings.OptionLabelContrastValue1;
							m_Blob->pPhoneSettings[i].OptionLabelContrastValue2 = pPhoneSettings.OptionLabelContrastValue2;
							m_Blob->pPhoneSettings[i].OptionLabelContrastValue3 = pPhoneSettings.OptionLabelContrastValue3;
							m_Blob->pPhoneSettings[i].OptionLabelContrastValue4 = pPhoneSettings.OptionLabelContrastValue4;
							m_Blob->pPhoneSettings[i].SelfLabelingFlags = (int) pPhoneSettings.SelfLabelingFlags;
						}
					}
				}
			}
			// The hotkey count comes from m_HotkeySettings.Length. Every entry must be non-null
			// because phk is dereferenced directly.
			m_iNumberOfHotkeys = m_HotkeySettings.Length;
			m_Blob->nHotKeys = m_iNumberOfHotkeys;
			m_Blob->pHotKeys.Resize(m_iNumberOfHotkeys);
			{
				var hotkeyCount = m_iNumberOfHotkeys;
				for (i = 0; i < hotkeyCount; i++)
				{
					phk = m_HotkeySettings[i];
					m_Blob->pHotKeys[i].Ctrl = phk.Ctrl;
					m_Blob->pHotKeys[i].Shift = phk.Shift;
					m_Blob->pHotKeys[i].Alt = phk.Alt;
					m_Blob->pHotKeys[i].Key = phk.Key;
					m_Blob->pHotKeys[i].ScanCode = phk.ScanCode;
					m_Blob->pHotKeys[i].Command = phk.Command;
				}
			}
			// Ringing sounds have no count field. The Resize alone carries the length, which
			// LoadSettings reads back through Size().
			m_Blob->pRingingSoundSettings.Resize(m_RingingSoundArray.Length);
			{
				var ringingSoundCount = m_RingingSoundArray.Length;
				for (i = 0; i < ringingSoundCount; i++)
				{
					strp = Marshal.StringToHGlobalUni(m_RingingSoundArray[i].Name);
					m_Blob->pRingingSoundSettings[i].Name.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(m_RingingSoundArray[i].Number);
					m_Blob->pRingingSoundSettings[i].Number.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					strp = Marshal.StringToHGlobalUni(m_RingingSoundArray[i].FileName);
					m_Blob->pRingingSoundSettings[i].FileName.Assign((char*) strp.ToPointer());
					Marshal.FreeHGlobal(strp);
					m_Blob->pRingingSoundSettings[i].RingingInterval = m_RingingSoundArray[i].RingingInterval;
					m_Blob->pRingingSoundSettings[i].SWWaveEndpoingRingingLevel = (int) m_RingingSoundArray[i].SWWaveEndpoingRingingLevel;
				}
			}
			// nSpecialRelation comes from the array's Length and also sizes pSpecialRelation, so
			// the two match when LoadSettings indexes the vector.
			m_Blob->nSpecialRelation = m_SpecialRelation.Length;
			m_Blob->pSpecialRelation.Resize(m_Blob->nSpecialRelation);
			{
				var specialRelationCount = m_Blob->nSpecialRelation;
				for (i = 0; i < specialRelationCount; i++)
				{
					m_Blob->pSpecialRelation[i].PartnerUserId = (int) m_SpecialRelation[i].PartnerUserId;
					m_Blob->pSpecialRelation[i].RelationType = (int) m_SpecialRelation[i].RelationType;
				}
			}
			// Timestamps are split into six integer parts, and milliseconds and DateTimeKind are
			// dropped. A DateTime with year 1, such as default(DateTime), is written as it is; on
			// the next load it fails the year check and becomes DateTime.Now.
			m_Blob->LatestCallerTimeYear = m_LatestCallerTimeStamp.Year;
			m_Blob->LatestCallerTimeMonth = m_LatestCallerTimeStamp.Month;
			m_Blob->LatestCallerDate = m_LatestCallerTimeStamp.Day;
			m_Blob->LatestCallerHour = m_LatestCallerTimeStamp.Hour;
			m_Blob->LatestCallerMinute = m_LatestCallerTimeStamp.Minute;
			m_Blob->LatestCallerSecond = m_LatestCallerTimeStamp.Second;
			m_Blob->LatestCallbackRequestYear = m_LatestCallbackRequestTimeStamp.Year;
			m_Blob->LatestCallbackRequestMonth = m_LatestCallbackRequestTimeStamp.Month;
			m_Blob->LatestCallbackRequestDate = m_LatestCallbackRequestTimeStamp.Day;
			m_Blob->LatestCallbackRequestHour = m_LatestCallbackRequestTimeStamp.Hour;
			m_Blob->LatestCallbackRequestMinute = m_LatestCallbackRequestTimeStamp.Minute;
			m_Blob->LatestCallbackRequestSecond = m_LatestCallbackRequestTimeStamp.Second;

		}
		/// <summary>
		/// Writes the fields into the native record and returns the record as a BLOB.
		/// </summary>
		public unsafe byte[] GetBLOB()
		{
			// Without this step the BLOB would show the record as last loaded, not later changes
			// to the fields.
			SaveSettings();
			return m_Blob->GetBLOB();
		}

		/// <summary>
		/// Reads the BLOB into the native record and fills the fields from it. A BLOB that does not
		/// parse throws before LoadSettings changes any field.
		/// </summary>
		public unsafe void SetBLOB(byte[] blob)
		{
			m_Blob->SetBLOB(blob);
			// Loading rebuilds the collection arrays, so entry objects taken from this instance
			// before SetBLOB are no longer the ones it holds.
			LoadSettings();
		}

		/// <summary>
		/// Reports the BLOB size for the current fields. SaveSettings runs first so the record
		/// matches them, and the native size is narrowed to int. Like GetBLOB, it writes the fields
		/// into m_Blob as a side effect.
		/// </summary>
		public unsafe int GetSizeOfBLOB()
		{
			SaveSettings();
			return (int) m_Blob->GetSize();
		}
		/// <summary>
		/// Releases the native record only on the disposing path; with false nothing is freed here.
		/// After release m_Blob is null, so GetBLOB, SetBLOB and GetSizeOfBLOB must not be called
		/// on a disposed instance.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if (disposing)
			{
				ReleaseBlob();
			}
		}
		/// <summary>
		/// Releases the record and then tells the GC not to run a finalizer for this object.
		/// Calling it twice is harmless because ReleaseBlob checks the pointer before deleting.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
