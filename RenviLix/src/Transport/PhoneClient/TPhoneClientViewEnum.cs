/*
 * Moves rows of the PhoneClientView table of a typed data set across a data contract boundary, and
 * writes edited values back into rows. The outer enum turns a data set or a row array into an
 * array of entries. Each entry copies the row's columns into public fields, and most nullable
 * columns are paired with an _Is_Null flag. An entry built for update registers its row in the
 * process-wide DataRowStore and keeps the Guid it gets back. GetBoundDataRow later uses that Guid
 * to find the row and push changed fields into it through ExecuteChanges. UpdateDataSet sends
 * unbound entries to CreateDataRow and AddToDataSet, applies bound entries in place, and deletes
 * bound entries from the deleted array.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RenviLix.Transport.PhoneClient
{
  /// <summary>
  /// Serializable collection wrapper. The constructors fill the inherited objectList and then
  /// mirror it into the typed PhoneClientViewEntries array. That array is the member that gets
  /// serialized, and it is the one that UpdateDataSet, Delete and SetForeignKey walk.
  /// </summary>
  [DataContract]
  public class TPhoneClientViewEnum : TEnum
  {
    /// <summary>
    /// Entries that UpdateDataSet either adds as new rows or applies to their bound rows. The
    /// constructors store them in the same order as the source rows.
    /// </summary>
    [DataMember]
    public TPhoneClientViewEntry[] PhoneClientViewEntries;
    /// <summary>
    /// Entries whose rows UpdateDataSet deletes. Every constructor leaves this array empty; entries
    /// get into it only when this public field is assigned or filled through its data member.
    /// </summary>
    [DataMember]
    public TPhoneClientViewEntry[] PhoneClientViewDeletedEntries;

    /// <summary>
    /// Leaves both arrays null. Until they are assigned, UpdateDataSet, Delete and SetForeignKey
    /// throw NullReferenceException when they read Length.
    /// </summary>
    public TPhoneClientViewEnum() : base()
    {
    }

    /// <summary>
    /// Passes forUpdate as true, so every entry is bound to its row in DataRowStore.
    /// </summary>
    public TPhoneClientViewEnum(LanvaNex.Datamanager.DataSetPhoneClient dataSet) : this(dataSet, true)
    {
    }

    /// <summary>
    /// Builds one entry per row of dataSet.PhoneClientView, in row order. With forUpdate, each row
    /// is registered in DataRowStore and its entry can later write back to it. Without it, the
    /// entries carry Guid.Empty and UpdateDataSet adds them as new rows.
    /// </summary>
    public TPhoneClientViewEnum(LanvaNex.Datamanager.DataSetPhoneClient dataSet, bool forUpdate)
    {
      int i;

      // Rows also lists rows in the Deleted state, and reading their columns inside Init throws.
      // The table must therefore hold no pending deletions when this runs. An empty table gives an
      // empty entry array that is not null.
      for (i = 0; i < dataSet.PhoneClientView.Rows.Count; i++)
      {
        // The cast throws InvalidCastException for any row that is not a PhoneClientViewRow. Init
        // may throw partway through the loop, and entries built before that point stay in
        // objectList.
        this.objectList.Add(new TPhoneClientViewEntry((LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow)dataSet.PhoneClientView.Rows[i], forUpdate));
      }

      // objectList is untyped, so its entries are copied into a typed array for the data contract.
      // Both collections hold the same entry objects. Adding or removing an entry in one
      // collection afterwards does not change the other.
      this.PhoneClientViewEntries = new TPhoneClientViewEntry[this.objectList.Count];

      for(i=0;i<this.objectList.Count;i++)
      {
        this.PhoneClientViewEntries[i] = (TPhoneClientViewEntry)this.objectList[i];
      }

      // A zero-length array instead of null lets the loops in UpdateDataSet and Delete run without
      // a null check.
      this.PhoneClientViewDeletedEntries = new TPhoneClientViewEntry[0];
    }

    /// <summary>
    /// Each row goes through the one-argument entry constructor, which calls Init with forUpdate
    /// true, so these entries are always bound to their rows. rows must not be null; an empty array
    /// gives empty entry arrays.
    /// </summary>
    public TPhoneClientViewEnum(DataRow[] rows)
    {
      int i;
      for (i = 0; i < rows.Length; i++)
      {
        // The rows do not have to come from one data set. DataRowStore keeps each row itself, so a
        // later GetBoundDataRow reaches the row wherever it lives.
        this.objectList.Add(new TPhoneClientViewEntry((LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow)rows[i]));
      }

      this.PhoneClientViewEntries = new TPhoneClientViewEntry[this.objectList.Count];

      for(i=0;i<this.objectList.Count;i++)
      {
        this.PhoneClientViewEntries[i] = (TPhoneClientViewEntry)this.objectList[i];
      }

      this.PhoneClientViewDeletedEntries = new TPhoneClientViewEntry[0];
    }

    /// <summary>
    /// Same as the rows-only constructor, but the caller chooses whether to bind. With forUpdate
    /// false, the next UpdateDataSet turns these entries into new rows instead of editing the
    /// source rows.
    /// </summary>
    public TPhoneClientViewEnum(DataRow[] rows, bool forUpdate)
    {
      int i;

      for (i = 0; i < rows.Length; i++)
      {
        this.objectList.Add(new TPhoneClientViewEntry((LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow)rows[i], forUpdate));
      }

      this.PhoneClientViewEntries = new TPhoneClientViewEntry[this.objectList.Count];

      for(i=0;i<this.objectList.Count;i++)
      {
        this.PhoneClientViewEntries[i] = (TPhoneClientViewEntry)this.objectList[i];
      }

      this.PhoneClientViewDeletedEntries = new TPhoneClientViewEntry[0];
    }

    /// <summary>
    /// Writes the entries back in two passes. First, entries with Guid.Empty get a fresh row in ds,
    /// and bound entries push their field values into the row they were read from, which need not
    /// belong to ds. Then bound entries in the deleted array have their rows deleted. ds is passed
    /// on by ref, but no method here assigns it a new data set. An exception stops the pass, and
    /// rows already added or changed stay that way.
    /// </summary>
    public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetPhoneClient ds)
    {
      int i;

      for (i = 0; i < this.PhoneClientViewEntries.Length; i++)
      {
        // Guid.Empty marks an entry that has no stored row yet; Init binds an entry built from a
        // row for update.
        if (this.PhoneClientViewEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          // AddToDataSet does not store the new row's id in m_DataRowId. The entry therefore still
          // counts as new afterwards, and running UpdateDataSet again on the same enum adds a
          // second row for it.
          this.PhoneClientViewEntries[i].AddToDataSet(ref ds);
        }
        else
        {
          // Called only for its side effect: GetBoundDataRow runs ExecuteChanges on the stored row
          // unless that row is already Deleted. It throws SDBConcurrencyException if the row has
          // been detached from its table. The returned row is discarded.
          this.PhoneClientViewEntries[i].GetBoundDataRow();
        }
      }

      // Entries with Guid.Empty never had a stored row, so there is nothing to delete and they are
      // skipped.
      for (i = 0; i < this.PhoneClientViewDeletedEntries.Length; i++)
      {
        if (!this.PhoneClientViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          // The entry's Delete first writes its fields into the row through GetBoundDataRow and
          // then deletes the row. A row in the Added state leaves its table; other rows are marked
          // Deleted until changes are accepted.
          this.PhoneClientViewDeletedEntries[i].Delete();
        }
      }
    }
    /// <summary>
    /// Deletes the bound rows of the entries in both arrays. Unlike UpdateDataSet, it does not
    /// check for Guid.Empty, so every entry here must be bound to a row the store still holds. An
    /// exception from one entry stops the loop, and the rows deleted before it stay deleted.
    /// </summary>
    public virtual void Delete()
    {
      for (int i = 0; i < this.PhoneClientViewEntries.Length; i++)
      {
        this.PhoneClientViewEntries[i].Delete();
      }
      for (int i = 0; i < this.PhoneClientViewDeletedEntries.Length; i++)
      {
        this.PhoneClientViewDeletedEntries[i].Delete();
      }
    }

    /// <summary>
    /// Forwards only to the entries in PhoneClientViewEntries; deleted entries are not visited. The
    /// entry method in this class has an empty body, so for plain entries the call changes nothing.
    /// </summary>
    public virtual void SetForeignKey()
    {
      for (int i = 0; i < this.PhoneClientViewEntries.Length; i++)
      {
        this.PhoneClientViewEntries[i].SetForeignKey();
      }
    }

    /// <summary>
    /// Flat, serializable copy of one PhoneClientView row. For most nullable columns, a value field
    /// is paired with an _Is_Null flag. The flag, not the value, says whether the column is null;
    /// while the flag is set, the value keeps its default or an old value. m_DataRowId links the
    /// entry to its source row through DataRowStore.
    /// </summary>
    [DataContract]
    public class TPhoneClientViewEntry
    {
      /// <summary>
      /// Key into DataRowStore.Instance, set by Init when forUpdate is true; Guid.Empty means
      /// unbound. GetBoundDataRow, GetBoundDataSet and Delete look the row up with it.
      /// UpdateDataSet checks it for Guid.Empty to decide between adding a row and updating one.
      /// </summary>
      [DataMember]
      public Guid m_DataRowId;
      /// <summary>
      /// Filled by Init only. Neither CreateDataRow nor ExecuteChanges writes UserID, so a new row
      /// takes its UserID from the table's column settings, and changes to this field never reach a
      /// row.
      /// </summary>
      [DataMember]
      public int m_UserID;
      /// <summary>
      /// Init reads UserID without a null check and never assigns this flag, so it stays false, and
      /// no method here reads it. The same holds for every flag whose column Init copies without an
      /// Is...Null test.
      /// </summary>
      [DataMember]
      public bool m_UserID_Is_Null;
      /// <summary>
      /// Has no working null flag. CreateDataRow assigns it directly, and ExecuteChanges writes it
      /// whenever the string differs from the row's value in an ordinal comparison.
      /// </summary>
      [DataMember]
      public string m_Name;
      [DataMember]
      public bool m_Name_Is_Null;
      /// <summary>
      /// Model for the nullable pairs that follow. While m_bDefaultFwd_Is_Null is true,
      /// CreateDataRow writes DBNull and ExecuteChanges may clear the row's value, whatever this
      /// field holds.
      /// </summary>
      [DataMember]
      public short m_bDefaultFwd;
      [DataMember]
      public bool m_bDefaultFwd_Is_Null;
      [DataMember]
      public short m_bSuppressOwnNumber;
      [DataMember]
      public bool m_bSuppressOwnNumber_Is_Null;
      [DataMember]
      public short m_bSecondaryCallEnabled;
      [DataMember]
      public bool m_bSecondaryCallEnabled_Is_Null;
      [DataMember]
      public short m_bForwardSecondaryCall;
      [DataMember]
      public bool m_bForwardSecondaryCall_Is_Null;
      [DataMember]
      public short m_bEnablePhoneCallList;
      [DataMember]
      public bool m_bEnablePhoneCallList_Is_Null;
      [DataMember]
      public short m_bRedialImmediately;
      [DataMember]
      public bool m_bRedialImmediately_Is_Null;
      [DataMember]
      public string m_DefaultFwdNumber;
      [DataMember]
      public bool m_DefaultFwdNumber_Is_Null;
      [DataMember]
      public int m_MaxRedialListLen;
      [DataMember]
      public bool m_MaxRedialListLen_Is_Null;
      [DataMember]
      public int m_MaxPhoneCallListLen;
      [DataMember]
      public bool m_MaxPhoneCallListLen_Is_Null;
      [DataMember]
      public string m_EMailAddress;
      [DataMember]
      public bool m_EMailAddress_Is_Null;
      [DataMember]
      public string m_ShortName;
      [DataMember]
      public bool m_ShortName_Is_Null;
      [DataMember]
      public string m_ObleRoPin;
      [DataMember]
      public bool m_ObleRoPin_Is_Null;
      /// <summary>
      /// bLocked is copied without a null check, and m_bLocked_Is_Null is never set. CreateDataRow
      /// and ExecuteChanges write bLocked straight through, so an entry cannot set this column to
      /// null.
      /// </summary>
      [DataMember]
      public bool m_bLocked;
      [DataMember]
      public bool m_bLocked_Is_Null;
      [DataMember]
      public bool m_bAutoLogin;
      [DataMember]
      public bool m_bAutoLogin_Is_Null;
      [DataMember]
      public string m_AutoLoginPhone;
      [DataMember]
      public bool m_AutoLoginPhone_Is_Null;
      [DataMember]
      public byte m_AutoLoginEndpoint;
      [DataMember]
      public bool m_AutoLoginEndpoint_Is_Null;
      [DataMember]
      public short m_bFwdOnBusy;
      [DataMember]
      public bool m_bFwdOnBusy_Is_Null;
      [DataMember]
      public short m_bFwdOnNoAnswer;
      [DataMember]
      public bool m_bFwdOnNoAnswer_Is_Null;
      [DataMember]
      public string m_FwdOnBusyNumber;
      [DataMember]
      public bool m_FwdOnBusyNumber_Is_Null;
      [DataMember]
      public string m_FwdOnNoAnswerNumber;
      [DataMember]
      public bool m_FwdOnNoAnswerNumber_Is_Null;
      [DataMember]
      public int m_FwdOnNoAnswerTimeout;
      [DataMember]
      public bool m_FwdOnNoAnswerTimeout_Is_Null;
      [DataMember]
      public string m_VoiceMailFile;
      [DataMember]
      public bool m_VoiceMailFile_Is_Null;
      [DataMember]
      public string m_H323Alias;
      [DataMember]
      public bool m_H323Alias_Is_Null;
      [DataMember]
      public int m_MaxVoiceMailRecLen;
      [DataMember]
      public bool m_MaxVoiceMailRecLen_Is_Null;
      [DataMember]
      public bool m_bH323LoginAllowed;
      [DataMember]
      public bool m_bH323LoginAllowed_Is_Null;
      [DataMember]
      public int m_NewVoicemail;
      [DataMember]
      public bool m_NewVoicemail_Is_Null;
      /// <summary>
      /// ExecuteChanges compares this value with DateTime inequality, which looks only at ticks and
      /// ignores Kind. A value that differs from the row only in Kind is therefore not written.
      /// </summary>
      [DataMember]
      public DateTime m_LastFailedPINAuth;
      [DataMember]
      public bool m_LastFailedPINAuth_Is_Null;
      [DataMember]
      public int m_NumFailedPINAuth;
      [DataMember]
      public bool m_NumFailedPINAuth_Is_Null;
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
      public bool m_bConferenceUser;
      [DataMember]
      public bool m_bConferenceUser_Is_Null;
      [DataMember]
      public byte m_RecordingCodec;
      [DataMember]
      public bool m_RecordingCodec_Is_Null;
      [DataMember]
      public byte m_SIPAuthMode;
      [DataMember]
      public bool m_SIPAuthMode_Is_Null;
      [DataMember]
      public byte m_LoginDeviceType;
      [DataMember]
      public bool m_LoginDeviceType_Is_Null;
      [DataMember]
      public string m_LongDistCallPrefix;
      [DataMember]
      public bool m_LongDistCallPrefix_Is_Null;
      [DataMember]
      public string m_InternationalCallPrefix;
      [DataMember]
      public bool m_InternationalCallPrefix_Is_Null;
      [DataMember]
      public string m_CountryCode;
      [DataMember]
      public bool m_CountryCode_Is_Null;
      [DataMember]
      public string m_AreaCode;
      [DataMember]
      public bool m_AreaCode_Is_Null;
      [DataMember]
      public int m_TimeZoneDelta;
      [DataMember]
      public bool m_TimeZoneDelta_Is_Null;
      [DataMember]
      public int m_DayLightSavingTimeDelta;
      [DataMember]
      public bool m_DayLightSavingTimeDelta_Is_Null;
      [DataMember]
      public string m_DefaultPublicAccessPrefix;
      [DataMember]
      public bool m_DefaultPublicAccessPrefix_Is_Null;
      /// <summary>
      /// Filled by Init only. Neither CreateDataRow nor ExecuteChanges writes PublicAccessPrefixes,
      /// so changing this field or its flag affects no row.
      /// </summary>
      [DataMember]
      public string m_PublicAccessPrefixes;
      [DataMember]
      public bool m_PublicAccessPrefixes_Is_Null;
      [DataMember]
      public string m_DefaultVoiceMailFile;
      [DataMember]
      public bool m_DefaultVoiceMailFile_Is_Null;
      [DataMember]
      public byte m_DefaultVoiceMailRecCodec;
      [DataMember]
      public bool m_DefaultVoiceMailRecCodec_Is_Null;
      [DataMember]
      public string m_VoiceMailSenderAddress;
      [DataMember]
      public bool m_VoiceMailSenderAddress_Is_Null;
      [DataMember]
      public string m_VoiceMailServer;
      [DataMember]
      public bool m_VoiceMailServer_Is_Null;
      [DataMember]
      public string m_DefaultHoldMusicFile;
      [DataMember]
      public bool m_DefaultHoldMusicFile_Is_Null;
      [DataMember]
      public string m_DefaultSkinFileName;
      [DataMember]
      public bool m_DefaultSkinFileName_Is_Null;
      [DataMember]
      public short m_DefaultHoldmusicVolume;
      [DataMember]
      public bool m_DefaultHoldmusicVolume_Is_Null;
      [DataMember]
      public byte m_DefaultLoginDeviceType;
      [DataMember]
      public bool m_DefaultLoginDeviceType_Is_Null;
      [DataMember]
      public byte m_DefaultSIPAuthMode;
      [DataMember]
      public bool m_DefaultSIPAuthMode_Is_Null;
      [DataMember]
      public string m_DefaultSIPRealm;
      [DataMember]
      public bool m_DefaultSIPRealm_Is_Null;
      [DataMember]
      public string m_DefaultConversationRecordingPath;
      [DataMember]
      public bool m_DefaultConversationRecordingPath_Is_Null;
      [DataMember]
      public string m_StunServer;
      [DataMember]
      public bool m_StunServer_Is_Null;
      [DataMember]
      public short m_StunServerPort;
      [DataMember]
      public bool m_StunServerPort_Is_Null;
      /// <summary>
      /// Filled by Init only, like m_PublicAccessPrefixes: neither write-back method touches
      /// IntrusionNumbers.
      /// </summary>
      [DataMember]
      public string m_IntrusionNumbers;
      [DataMember]
      public bool m_IntrusionNumbers_Is_Null;
      [DataMember]
      public DateTime m_BeginDayLightSavingTime;
      [DataMember]
      public bool m_BeginDayLightSavingTime_Is_Null;
      [DataMember]
      public DateTime m_EndDayLightSavingTime;
      [DataMember]
      public bool m_EndDayLightSavingTime_Is_Null;
      [DataMember]
      public bool m_bWindowsLoginAllowed;
      [DataMember]
      public bool m_bWindowsLoginAllowed_Is_Null;
      [DataMember]
      public bool m_RIEnabled;
      [DataMember]
      public bool m_RIEnabled_Is_Null;
      [DataMember]
      public string m_RIServername;
      [DataMember]
      public bool m_RIServername_Is_Null;
      [DataMember]
      public string m_RIUsername;
      [DataMember]
      public bool m_RIUsername_Is_Null;
      /// <summary>
      /// byte[] value. ExecuteChanges compares it with != on array references, not contents. An
      /// array that is a different instance is written back even when its bytes equal the row's;
      /// only the same instance counts as unchanged.
      /// </summary>
      [DataMember]
      public byte[] m_RIPassword;
      [DataMember]
      public bool m_RIPassword_Is_Null;
      [DataMember]
      public string m_RIFolder;
      [DataMember]
      public bool m_RIFolder_Is_Null;
      [DataMember]
      public bool m_RIUseSSL;
      [DataMember]
      public bool m_RIUseSSL_Is_Null;
      [DataMember]
      public bool m_RIUsePIN;
      [DataMember]
      public bool m_RIUsePIN_Is_Null;
      /// <summary>
      /// Compared by reference in ExecuteChanges, like m_RIPassword.
      /// </summary>
      [DataMember]
      public byte[] m_RIPIN;
      [DataMember]
      public bool m_RIPIN_Is_Null;
      [DataMember]
      public bool m_RIUseFromAddress;
      [DataMember]
      public bool m_RIUseFromAddress_Is_Null;
      [DataMember]
      public bool m_EnableParallelCalls;
      [DataMember]
      public bool m_EnableParallelCalls_Is_Null;
      [DataMember]
      public bool m_MobileExtensionEnabled;
      [DataMember]
      public bool m_MobileExtensionEnabled_Is_Null;
      [DataMember]
      public string m_NumberMobilePhone;
      [DataMember]
      public bool m_NumberMobilePhone_Is_Null;
      [DataMember]
      public bool m_IpPbxLoginAllowed;
      [DataMember]
      public bool m_IpPbxLoginAllowed_Is_Null;
      [DataMember]
      public bool m_CodecG722;
      [DataMember]
      public bool m_CodecG722_Is_Null;
      [DataMember]
      public short m_UserMediaEncryptionType;
      [DataMember]
      public bool m_UserMediaEncryptionType_Is_Null;
      [DataMember]
      public short m_ServerMediaEncryptionType;
      [DataMember]
      public bool m_ServerMediaEncryptionType_Is_Null;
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
      [DataMember]
      public bool m_IsAway;
      [DataMember]
      public bool m_IsAway_Is_Null;
      [DataMember]
      public string m_AwayText;
      [DataMember]
      public bool m_AwayText_Is_Null;
      /// <summary>
      /// Filled by Init only, like m_PublicAccessPrefixes. The write-back methods skip
      /// iLocalSiteID, and they also skip DoNotDisturb, LocationID, CertificateAvailable, both
      /// profile ID and name pairs, UserEmailAddress and Comment.
      /// </summary>
      [DataMember]
      public int m_iLocalSiteID;
      [DataMember]
      public bool m_iLocalSiteID_Is_Null;
      [DataMember]
      public bool m_DoNotDisturb;
      [DataMember]
      public bool m_DoNotDisturb_Is_Null;
      [DataMember]
      public bool m_RecordingWizard;
      [DataMember]
      public bool m_RecordingWizard_Is_Null;
      /// <summary>
      /// LocationID is read without a null check and never written back. Its flag is never set or
      /// read.
      /// </summary>
      [DataMember]
      public int m_LocationID;
      [DataMember]
      public bool m_LocationID_Is_Null;
      [DataMember]
      public bool m_PasswordExpired;
      [DataMember]
      public bool m_PasswordExpired_Is_Null;
      [DataMember]
      public byte m_PasswordPolicyEnabled;
      [DataMember]
      public bool m_PasswordPolicyEnabled_Is_Null;
      [DataMember]
      public string m_CertificateThumbprint;
      [DataMember]
      public bool m_CertificateThumbprint_Is_Null;
      /// <summary>
      /// Read without a null check, and neither CreateDataRow nor ExecuteChanges writes it.
      /// </summary>
      [DataMember]
      public bool m_CertificateAvailable;
      [DataMember]
      public bool m_CertificateAvailable_Is_Null;
      [DataMember]
      public int m_CallAccessProfileID;
      [DataMember]
      public bool m_CallAccessProfileID_Is_Null;
      [DataMember]
      public string m_CallAccessProfileName;
      [DataMember]
      public bool m_CallAccessProfileName_Is_Null;
      [DataMember]
      public int m_AdminProfileID;
      [DataMember]
      public bool m_AdminProfileID_Is_Null;
      [DataMember]
      public string m_AdminProfileName;
      [DataMember]
      public bool m_AdminProfileName_Is_Null;
      [DataMember]
      public string m_UserEmailAddress;
      [DataMember]
      public bool m_UserEmailAddress_Is_Null;
      [DataMember]
      public string m_Comment;
      [DataMember]
      public bool m_Comment_Is_Null;
      [DataMember]
      public bool m_SIPLoginAllowed;
      [DataMember]
      public bool m_SIPLoginAllowed_Is_Null;
      [DataMember]
      public bool m_IsPasswordPolicyDefault;
      [DataMember]
      public bool m_IsPasswordPolicyDefault_Is_Null;
      [DataMember]
      public string m_Login;
      [DataMember]
      public bool m_Login_Is_Null;
      /// <summary>
      /// Init, CreateDataRow and ExecuteChanges copy LocationName directly; its flag is never set
      /// or read.
      /// </summary>
      [DataMember]
      public string m_LocationName;
      [DataMember]
      public bool m_LocationName_Is_Null;
      [DataMember]
      public string m_TenantDomain;
      [DataMember]
      public bool m_TenantDomain_Is_Null;
      [DataMember]
      public int m_MessagingSystem;
      [DataMember]
      public bool m_MessagingSystem_Is_Null;

      /// <summary>
      /// Leaves m_DataRowId at Guid.Empty and every field at its default, so UpdateDataSet treats
      /// the entry as new. Every _Is_Null flag starts false, so CreateDataRow writes the default
      /// value of each nullable field unless the caller sets its flag.
      /// </summary>
      public TPhoneClientViewEntry() : base()
      {
      }

      /// <summary>
      /// Binds the entry to dataRow, because Init is called with forUpdate true.
      /// </summary>
      public TPhoneClientViewEntry(LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow)
      {
        this.Init(dataRow, true);
      }
      
      /// <summary>
      /// Delegates to Init. forUpdate binds the entry to its row and does not change which fields are copied.
      /// </summary>
      public TPhoneClientViewEntry(LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow, bool forUpdate)
      {
        this.Init(dataRow, forUpdate);
      }
                            

      /// <summary>
      /// Re-reads dataRow with binding on. It calls DataRowStore.Instance.Add again and replaces
      /// m_DataRowId with the Guid that call returns.
      /// </summary>
      public virtual void Init(LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow)
      {
        this.Init(dataRow, true);
      }
      
      /// <summary>
      /// Copies every column of dataRow into the fields; with forUpdate the entry is bound to the
      /// row, else m_DataRowId is Guid.Empty. For a nullable column the flag is always set, but the value
      /// field is only assigned when the column is not null. If Init is called again on an already
      /// populated entry, a column that is now null keeps the stale value from the earlier call.
      /// Readers must therefore check the flag and not the value.
      /// </summary>
      public virtual void Init(LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow, bool forUpdate)
      {
        // With forUpdate the entry is bound to its row; without it UpdateDataSet treats the entry
        // as new.
        if (forUpdate)
          this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
        else
          this.m_DataRowId = Guid.Empty;
        // UserID and Name are read without an Is...Null test. On a typed row, reading a column
        // that holds DBNull through its property throws StrongTypingException, so these columns
        // must hold values.
        this.m_UserID = dataRow.UserID;
        this.m_Name = dataRow.Name;
        // The Is...Null test has to come before the property read, because the typed getter throws
        // on DBNull. The flag is written first, and the value only when there is one.
        this.m_bDefaultFwd_Is_Null = dataRow.IsbDefaultFwdNull();
        if (!this.m_bDefaultFwd_Is_Null)
        {
          this.m_bDefaultFwd = dataRow.bDefaultFwd;
        }
        this.m_bSuppressOwnNumber_Is_Null = dataRow.IsbSuppressOwnNumberNull();
        if (!this.m_bSuppressOwnNumber_Is_Null)
        {
          this.m_bSuppressOwnNumber = dataRow.bSuppressOwnNumber;
        }
        this.m_bSecondaryCallEnabled_Is_Null = dataRow.IsbSecondaryCallEnabledNull();
        if (!this.m_bSecondaryCallEnabled_Is_Null)
        {
          this.m_bSecondaryCallEnabled = dataRow.bSecondaryCallEnabled;
        }
        this.m_bForwardSecondaryCall_Is_Null = dataRow.IsbForwardSecondaryCallNull();
        if (!this.m_bForwardSecondaryCall_Is_Null)
        {
          this.m_bForwardSecondaryCall = dataRow.bForwardSecondaryCall;
        }
        this.m_bEnablePhoneCallList_Is_Null = dataRow.IsbEnablePhoneCallListNull();
        if (!this.m_bEnablePhoneCallList_Is_Null)
        {
          this.m_bEnablePhoneCallList = dataRow.bEnablePhoneCallList;
        }
        this.m_bRedialImmediately_Is_Null = dataRow.IsbRedialImmediatelyNull();
        if (!this.m_bRedialImmediately_Is_Null)
        {
          this.m_bRedialImmediately = dataRow.bRedialImmediately;
        }
        this.m_DefaultFwdNumber_Is_Null = dataRow.IsDefaultFwdNumberNull();
        if (!this.m_DefaultFwdNumber_Is_Null)
        {
          this.m_DefaultFwdNumber = dataRow.DefaultFwdNumber;
        }
        this.m_MaxRedialListLen_Is_Null = dataRow.IsMaxRedialListLenNull();
        if (!this.m_MaxRedialListLen_Is_Null)
        {
          this.m_MaxRedialListLen = dataRow.MaxRedialListLen;
        }
        this.m_MaxPhoneCallListLen_Is_Null = dataRow.IsMaxPhoneCallListLenNull();
        if (!this.m_MaxPhoneCallListLen_Is_Null)
        {
          this.m_MaxPhoneCallListLen = dataRow.MaxPhoneCallListLen;
        }
        this.m_EMailAddress_Is_Null = dataRow.IsEMailAddressNull();
        if (!this.m_EMailAddress_Is_Null)
        {
          this.m_EMailAddress = dataRow.EMailAddress;
        }
        this.m_ShortName_Is_Null = dataRow.IsShortNameNull();
        if (!this.m_ShortName_Is_Null)
        {
          this.m_ShortName = dataRow.ShortName;
        }
        this.m_ObleRoPin_Is_Null = dataRow.IsObleRoPinNull();
        if (!this.m_ObleRoPin_Is_Null)
        {
          this.m_ObleRoPin = dataRow.ObleRoPin;
        }
        // bLocked and bAutoLogin have no null test. A DBNull in either makes Init throw, leaving
        // the earlier fields filled and m_DataRowId already set.
        this.m_bLocked = dataRow.bLocked;
        this.m_bAutoLogin = dataRow.bAutoLogin;
        this.m_AutoLoginPhone_Is_Null = dataRow.IsAutoLoginPhoneNull();
        if (!this.m_AutoLoginPhone_Is_Null)
        {
          this.m_AutoLoginPhone = dataRow.AutoLoginPhone;
        }
        this.m_AutoLoginEndpoint_Is_Null = dataRow.IsAutoLoginEndpointNull();
        if (!this.m_AutoLoginEndpoint_Is_Null)
        {
          this.m_AutoLoginEndpoint = dataRow.AutoLoginEndpoint;
        }
        this.m_bFwdOnBusy_Is_Null = dataRow.IsbFwdOnBusyNull();
        if (!this.m_bFwdOnBusy_Is_Null)
        {
          this.m_bFwdOnBusy = dataRow.bFwdOnBusy;
        }
        this.m_bFwdOnNoAnswer_Is_Null = dataRow.IsbFwdOnNoAnswerNull();
        if (!this.m_bFwdOnNoAnswer_Is_Null)
        {
          this.m_bFwdOnNoAnswer = dataRow.bFwdOnNoAnswer;
        }
        this.m_FwdOnBusyNumber_Is_Null = dataRow.IsFwdOnBusyNumberNull();
        if (!this.m_FwdOnBusyNumber_Is_Null)
        {
          this.m_FwdOnBusyNumber = dataRow.FwdOnBusyNumber;
        }
        this.m_FwdOnNoAnswerNumber_Is_Null = dataRow.IsFwdOnNoAnswerNumberNull();
        if (!this.m_FwdOnNoAnswerNumber_Is_Null)
        {
          this.m_FwdOnNoAnswerNumber = dataRow.FwdOnNoAnswerNumber;
        }
        this.m_FwdOnNoAnswerTimeout_Is_Null = dataRow.IsFwdOnNoAnswerTimeoutNull();
        if (!this.m_FwdOnNoAnswerTimeout_Is_Null)
        {
          this.m_FwdOnNoAnswerTimeout = dataRow.FwdOnNoAnswerTimeout;
        }
        this.m_VoiceMailFile_Is_Null = dataRow.IsVoiceMailFileNull();
        if (!this.m_VoiceMailFile_Is_Null)
        {
          this.m_VoiceMailFile = dataRow.VoiceMailFile;
        }
        this.m_H323Alias_Is_Null = dataRow.IsH323AliasNull();
        if (!this.m_H323Alias_Is_Null)
        {
          this.m_H323Alias = dataRow.H323Alias;
        }
        this.m_MaxVoiceMailRecLen_Is_Null = dataRow.IsMaxVoiceMailRecLenNull();
        if (!this.m_MaxVoiceMailRecLen_Is_Null)
        {
          this.m_MaxVoiceMailRecLen = dataRow.MaxVoiceMailRecLen;
        }
        // bH323LoginAllowed and NewVoicemail are read directly and have no null flag in use.
        this.m_bH323LoginAllowed = dataRow.bH323LoginAllowed;
        this.m_NewVoicemail = dataRow.NewVoicemail;
        this.m_LastFailedPINAuth_Is_Null = dataRow.IsLastFailedPINAuthNull();
        if (!this.m_LastFailedPINAuth_Is_Null)
        {
          this.m_LastFailedPINAuth = dataRow.LastFailedPINAuth;
        }
        this.m_NumFailedPINAuth_Is_Null = dataRow.IsNumFailedPINAuthNull();
        if (!this.m_NumFailedPINAuth_Is_Null)
        {
          this.m_NumFailedPINAuth = dataRow.NumFailedPINAuth;
        }
        // The four columns from CodecG711 to bConferenceUser are copied without null tests.
        this.m_CodecG711 = dataRow.CodecG711;
        this.m_CodecG729 = dataRow.CodecG729;
        this.m_CodecT38 = dataRow.CodecT38;
        this.m_bConferenceUser = dataRow.bConferenceUser;
        this.m_RecordingCodec_Is_Null = dataRow.IsRecordingCodecNull();
        if (!this.m_RecordingCodec_Is_Null)
        {
          this.m_RecordingCodec = dataRow.RecordingCodec;
        }
        // The columns from SIPAuthMode to TimeZoneDelta are read without null tests, so the prefix
        // and code strings never carry a null flag.
        this.m_SIPAuthMode = dataRow.SIPAuthMode;
        this.m_LoginDeviceType = dataRow.LoginDeviceType;
        this.m_LongDistCallPrefix = dataRow.LongDistCallPrefix;
        this.m_InternationalCallPrefix = dataRow.InternationalCallPrefix;
        this.m_CountryCode = dataRow.CountryCode;
        this.m_AreaCode = dataRow.AreaCode;
        this.m_TimeZoneDelta = dataRow.TimeZoneDelta;
        this.m_DayLightSavingTimeDelta_Is_Null = dataRow.IsDayLightSavingTimeDeltaNull();
        if (!this.m_DayLightSavingTimeDelta_Is_Null)
        {
          this.m_DayLightSavingTimeDelta = dataRow.DayLightSavingTimeDelta;
        }
        // DefaultPublicAccessPrefix has no null test, while the next column, PublicAccessPrefixes,
        // has one.
        this.m_DefaultPublicAccessPrefix = dataRow.DefaultPublicAccessPrefix;
        this.m_PublicAccessPrefixes_Is_Null = dataRow.IsPublicAccessPrefixesNull();
        if (!this.m_PublicAccessPrefixes_Is_Null)
        {
          this.m_PublicAccessPrefixes = dataRow.PublicAccessPrefixes;
        }
        this.m_DefaultVoiceMailFile_Is_Null = dataRow.IsDefaultVoiceMailFileNull();
        if (!this.m_DefaultVoiceMailFile_Is_Null)
        {
          this.m_DefaultVoiceMailFile = dataRow.DefaultVoiceMailFile;
        }
        this.m_DefaultVoiceMailRecCodec_Is_Null = dataRow.IsDefaultVoiceMailRecCodecNull();
        if (!this.m_DefaultVoiceMailRecCodec_Is_Null)
        {
          this.m_DefaultVoiceMailRecCodec = dataRow.DefaultVoiceMailRecCodec;
        }
        this.m_VoiceMailSenderAddress_Is_Null = dataRow.IsVoiceMailSenderAddressNull();
        if (!this.m_VoiceMailSenderAddress_Is_Null)
        {
          this.m_VoiceMailSenderAddress = dataRow.VoiceMailSenderAddress;
        }
        this.m_VoiceMailServer_Is_Null = dataRow.IsVoiceMailServerNull();
        if (!this.m_VoiceMailServer_Is_Null)
        {
          this.m_VoiceMailServer = dataRow.VoiceMailServer;
        }
        this.m_DefaultHoldMusicFile_Is_Null = dataRow.IsDefaultHoldMusicFileNull();
        if (!this.m_DefaultHoldMusicFile_Is_Null)
        {
          this.m_DefaultHoldMusicFile = dataRow.DefaultHoldMusicFile;
        }
        this.m_DefaultSkinFileName_Is_Null = dataRow.IsDefaultSkinFileNameNull();
        if (!this.m_DefaultSkinFileName_Is_Null)
        {
          this.m_DefaultSkinFileName = dataRow.DefaultSkinFileName;
        }
        this.m_DefaultHoldmusicVolume_Is_Null = dataRow.IsDefaultHoldmusicVolumeNull();
        if (!this.m_DefaultHoldmusicVolume_Is_Null)
        {
          this.m_DefaultHoldmusicVolume = dataRow.DefaultHoldmusicVolume;
        }
        // DefaultLoginDeviceType and DefaultSIPAuthMode are read directly, with no null test.
        this.m_DefaultLoginDeviceType = dataRow.DefaultLoginDeviceType;
        this.m_DefaultSIPAuthMode = dataRow.DefaultSIPAuthMode;
        this.m_DefaultSIPRealm_Is_Null = dataRow.IsDefaultSIPRealmNull();
        if (!this.m_DefaultSIPRealm_Is_Null)
        {
          this.m_DefaultSIPRealm = dataRow.DefaultSIPRealm;
        }
        this.m_DefaultConversationRecordingPath_Is_Null = dataRow.IsDefaultConversationRecordingPathNull();
        if (!this.m_DefaultConversationRecordingPath_Is_Null)
        {
          this.m_DefaultConversationRecordingPath = dataRow.DefaultConversationRecordingPath;
        }
        this.m_StunServer_Is_Null = dataRow.IsStunServerNull();
        if (!this.m_StunServer_Is_Null)
        {
          this.m_StunServer = dataRow.StunServer;
        }
        this.m_StunServerPort_Is_Null = dataRow.IsStunServerPortNull();
        if (!this.m_StunServerPort_Is_Null)
        {
          this.m_StunServerPort = dataRow.StunServerPort;
        }
        this.m_IntrusionNumbers_Is_Null = dataRow.IsIntrusionNumbersNull();
        if (!this.m_IntrusionNumbers_Is_Null)
        {
          this.m_IntrusionNumbers = dataRow.IntrusionNumbers;
        }
        this.m_BeginDayLightSavingTime_Is_Null = dataRow.IsBeginDayLightSavingTimeNull();
        if (!this.m_BeginDayLightSavingTime_Is_Null)
        {
          this.m_BeginDayLightSavingTime = dataRow.BeginDayLightSavingTime;
        }
        this.m_EndDayLightSavingTime_Is_Null = dataRow.IsEndDayLightSavingTimeNull();
        if (!this.m_EndDayLightSavingTime_Is_Null)
        {
          this.m_EndDayLightSavingTime = dataRow.EndDayLightSavingTime;
        }
        this.m_bWindowsLoginAllowed = dataRow.bWindowsLoginAllowed;
        this.m_RIEnabled_Is_Null = dataRow.IsRIEnabledNull();
        if (!this.m_RIEnabled_Is_Null)
        {
          this.m_RIEnabled = dataRow.RIEnabled;
        }
        this.m_RIServername_Is_Null = dataRow.IsRIServernameNull();
        if (!this.m_RIServername_Is_Null)
        {
          this.m_RIServername = dataRow.RIServername;
        }
        this.m_RIUsername_Is_Null = dataRow.IsRIUsernameNull();
        if (!this.m_RIUsername_Is_Null)
        {
          this.m_RIUsername = dataRow.RIUsername;
        }
        this.m_RIPassword_Is_Null = dataRow.IsRIPasswordNull();
        if (!this.m_RIPassword_Is_Null)
        {
          this.m_RIPassword = dataRow.RIPassword;
        }
        this.m_RIFolder_Is_Null = dataRow.IsRIFolderNull();
        if (!this.m_RIFolder_Is_Null)
        {
          this.m_RIFolder = dataRow.RIFolder;
        }
        this.m_RIUseSSL_Is_Null = dataRow.IsRIUseSSLNull();
        if (!this.m_RIUseSSL_Is_Null)
        {
          this.m_RIUseSSL = dataRow.RIUseSSL;
        }
        this.m_RIUsePIN_Is_Null = dataRow.IsRIUsePINNull();
        if (!this.m_RIUsePIN_Is_Null)
        {
          this.m_RIUsePIN = dataRow.RIUsePIN;
        }
        this.m_RIPIN_Is_Null = dataRow.IsRIPINNull();
        if (!this.m_RIPIN_Is_Null)
        {
          this.m_RIPIN = dataRow.RIPIN;
        }
        this.m_RIUseFromAddress_Is_Null = dataRow.IsRIUseFromAddressNull();
        if (!this.m_RIUseFromAddress_Is_Null)
        {
          this.m_RIUseFromAddress = dataRow.RIUseFromAddress;
        }
        this.m_EnableParallelCalls_Is_Null = dataRow.IsEnableParallelCallsNull();
        if (!this.m_EnableParallelCalls_Is_Null)
        {
          this.m_EnableParallelCalls = dataRow.EnableParallelCalls;
        }
        // MobileExtensionEnabled is read directly, while NumberMobilePhone, which follows, is
        // null-checked.
        this.m_MobileExtensionEnabled = dataRow.MobileExtensionEnabled;
        this.m_NumberMobilePhone_Is_Null = dataRow.IsNumberMobilePhoneNull();
        if (!this.m_NumberMobilePhone_Is_Null)
        {
          this.m_NumberMobilePhone = dataRow.NumberMobilePhone;
        }
        // Every column from IpPbxLoginAllowed to CodecPreferenceMode is copied without a null
        // test.
        this.m_IpPbxLoginAllowed = dataRow.IpPbxLoginAllowed;
        this.m_CodecG722 = dataRow.CodecG722;
        this.m_UserMediaEncryptionType = dataRow.UserMediaEncryptionType;
        this.m_ServerMediaEncryptionType = dataRow.ServerMediaEncryptionType;
        this.m_CodecTransparent = dataRow.CodecTransparent;
        this.m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;
        this.m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;
        this.m_CodecG711_A_law = dataRow.CodecG711_A_law;
        this.m_CodecPreferenceMode = dataRow.CodecPreferenceMode;
        this.m_IsAway_Is_Null = dataRow.IsIsAwayNull();
        if (!this.m_IsAway_Is_Null)
        {
          this.m_IsAway = dataRow.IsAway;
        }
        this.m_AwayText_Is_Null = dataRow.IsAwayTextNull();
        if (!this.m_AwayText_Is_Null)
        {
          this.m_AwayText = dataRow.AwayText;
        }
        this.m_iLocalSiteID_Is_Null = dataRow.IsiLocalSiteIDNull();
        if (!this.m_iLocalSiteID_Is_Null)
        {
          this.m_iLocalSiteID = dataRow.iLocalSiteID;
        }
        this.m_DoNotDisturb_Is_Null = dataRow.IsDoNotDisturbNull();
        if (!this.m_DoNotDisturb_Is_Null)
        {
          this.m_DoNotDisturb = dataRow.DoNotDisturb;
        }
        // RecordingWizard, LocationID, PasswordExpired and PasswordPolicyEnabled are read without
        // null tests.
        this.m_RecordingWizard = dataRow.RecordingWizard;
        this.m_LocationID = dataRow.LocationID;
        this.m_PasswordExpired = dataRow.PasswordExpired;
        this.m_PasswordPolicyEnabled = dataRow.PasswordPolicyEnabled;
        this.m_CertificateThumbprint_Is_Null = dataRow.IsCertificateThumbprintNull();
        if (!this.m_CertificateThumbprint_Is_Null)
        {
          this.m_CertificateThumbprint = dataRow.CertificateThumbprint;
        }
        this.m_CertificateAvailable = dataRow.CertificateAvailable;
        this.m_CallAccessProfileID_Is_Null = dataRow.IsCallAccessProfileIDNull();
        if (!this.m_CallAccessProfileID_Is_Null)
        {
          this.m_CallAccessProfileID = dataRow.CallAccessProfileID;
        }
        this.m_CallAccessProfileName_Is_Null = dataRow.IsCallAccessProfileNameNull();
        if (!this.m_CallAccessProfileName_Is_Null)
        {
          this.m_CallAccessProfileName = dataRow.CallAccessProfileName;
        }
        this.m_AdminProfileID_Is_Null = dataRow.IsAdminProfileIDNull();
        if (!this.m_AdminProfileID_Is_Null)
        {
          this.m_AdminProfileID = dataRow.AdminProfileID;
        }
        this.m_AdminProfileName_Is_Null = dataRow.IsAdminProfileNameNull();
        if (!this.m_AdminProfileName_Is_Null)
        {
          this.m_AdminProfileName = dataRow.AdminProfileName;
        }
        this.m_UserEmailAddress_Is_Null = dataRow.IsUserEmailAddressNull();
        if (!this.m_UserEmailAddress_Is_Null)
        {
          this.m_UserEmailAddress = dataRow.UserEmailAddress;
        }
        this.m_Comment_Is_Null = dataRow.IsCommentNull();
        if (!this.m_Comment_Is_Null)
        {
          this.m_Comment = dataRow.Comment;
        }
        this.m_SIPLoginAllowed = dataRow.SIPLoginAllowed;
        this.m_IsPasswordPolicyDefault_Is_Null = dataRow.IsIsPasswordPolicyDefaultNull();
        if (!this.m_IsPasswordPolicyDefault_Is_Null)
        {
          this.m_IsPasswordPolicyDefault = dataRow.IsPasswordPolicyDefault;
        }
        this.m_Login_Is_Null = dataRow.IsLoginNull();
        if (!this.m_Login_Is_Null)
        {
          this.m_Login = dataRow.Login;
        }
        this.m_LocationName = dataRow.LocationName;
        this.m_TenantDomain_Is_Null = dataRow.IsTenantDomainNull();
        if (!this.m_TenantDomain_Is_Null)
        {
          this.m_TenantDomain = dataRow.TenantDomain;
        }
        // MessagingSystem is the last column read. When Init returns, every field is filled and,
        // with forUpdate, the row is already registered in the store.
        this.m_MessagingSystem = dataRow.MessagingSystem;
      }
      
      /// <summary>
      /// Builds a new row in dataTable from the entry but does not add it to the table.
      /// AddToDataSet adds it; GetUnboundDataRow leaves it detached. Columns this method does not
      /// write keep the table's defaults: UserID and the columns listed at m_PublicAccessPrefixes,
      /// m_IntrusionNumbers and m_iLocalSiteID.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow CreateDataRow(LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewDataTable dataTable)
      {
        // NewPhoneClientViewRow returns a Detached row that already has the table's schema and
        // column defaults.
        LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow = dataTable.NewPhoneClientViewRow();
        dataRow.Name = this.m_Name;
        // A set flag becomes DBNull through the generated Set...Null method, because the typed
        // property accepts only a real value. With the flag clear, the value field is written as
        // it is, whatever Init or the client left in it. Example: flag true with value 1 gives
        // DBNull; flag false with value 0 gives 0.
        if (this.m_bDefaultFwd_Is_Null)
        {
          dataRow.SetbDefaultFwdNull();
        }
        else
        {
          dataRow.bDefaultFwd = this.m_bDefaultFwd;
        }
        if (this.m_bSuppressOwnNumber_Is_Null)
        {
          dataRow.SetbSuppressOwnNumberNull();
        }
        else
        {
          dataRow.bSuppressOwnNumber = this.m_bSuppressOwnNumber;
        }
        if (this.m_bSecondaryCallEnabled_Is_Null)
        {
          dataRow.SetbSecondaryCallEnabledNull();
        }
        else
        {
          dataRow.bSecondaryCallEnabled = this.m_bSecondaryCallEnabled;
        }
        if (this.m_bForwardSecondaryCall_Is_Null)
        {
          dataRow.SetbForwardSecondaryCallNull();
        }
        else
        {
          dataRow.bForwardSecondaryCall = this.m_bForwardSecondaryCall;
        }
        if (this.m_bEnablePhoneCallList_Is_Null)
        {
          dataRow.SetbEnablePhoneCallListNull();
        }
        else
        {
          dataRow.bEnablePhoneCallList = this.m_bEnablePhoneCallList;
        }
        if (this.m_bRedialImmediately_Is_Null)
        {
          dataRow.SetbRedialImmediatelyNull();
        }
        else
        {
          dataRow.bRedialImmediately = this.m_bRedialImmediately;
        }
        if (this.m_DefaultFwdNumber_Is_Null)
        {
          dataRow.SetDefaultFwdNumberNull();
        }
        else
        {
          dataRow.DefaultFwdNumber = this.m_DefaultFwdNumber;
        }
        if (this.m_MaxRedialListLen_Is_Null)
        {
          dataRow.SetMaxRedialListLenNull();
        }
        else
        {
          dataRow.MaxRedialListLen = this.m_MaxRedialListLen;
        }
        if (this.m_MaxPhoneCallListLen_Is_Null)
        {
          dataRow.SetMaxPhoneCallListLenNull();
        }
        else
        {
          dataRow.MaxPhoneCallListLen = this.m_MaxPhoneCallListLen;
        }
        if (this.m_EMailAddress_Is_Null)
        {
          dataRow.SetEMailAddressNull();
        }
        else
        {
          dataRow.EMailAddress = this.m_EMailAddress;
        }
        if (this.m_ShortName_Is_Null)
        {
          dataRow.SetShortNameNull();
        }
        else
        {
          dataRow.ShortName = this.m_ShortName;
        }
        if (this.m_ObleRoPin_Is_Null)
        {
          dataRow.SetObleRoPinNull();
        }
        else
        {
          dataRow.ObleRoPin = this.m_ObleRoPin;
        }
        // Non-nullable columns are assigned directly, and their _Is_Null flags are not consulted.
        dataRow.bLocked = this.m_bLocked;
        dataRow.bAutoLogin = this.m_bAutoLogin;
        if (this.m_AutoLoginPhone_Is_Null)
        {
          dataRow.SetAutoLoginPhoneNull();
        }
        else
        {
          dataRow.AutoLoginPhone = this.m_AutoLoginPhone;
        }
        if (this.m_AutoLoginEndpoint_Is_Null)
        {
          dataRow.SetAutoLoginEndpointNull();
        }
        else
        {
          dataRow.AutoLoginEndpoint = this.m_AutoLoginEndpoint;
        }
        if (this.m_bFwdOnBusy_Is_Null)
        {
          dataRow.SetbFwdOnBusyNull();
        }
        else
        {
          dataRow.bFwdOnBusy = this.m_bFwdOnBusy;
        }
        if (this.m_bFwdOnNoAnswer_Is_Null)
        {
          dataRow.SetbFwdOnNoAnswerNull();
        }
        else
        {
          dataRow.bFwdOnNoAnswer = this.m_bFwdOnNoAnswer;
        }
        if (this.m_FwdOnBusyNumber_Is_Null)
        {
          dataRow.SetFwdOnBusyNumberNull();
        }
        else
        {
          dataRow.FwdOnBusyNumber = this.m_FwdOnBusyNumber;
        }
        if (this.m_FwdOnNoAnswerNumber_Is_Null)
        {
          dataRow.SetFwdOnNoAnswerNumberNull();
        }
        else
        {
          dataRow.FwdOnNoAnswerNumber = this.m_FwdOnNoAnswerNumber;
        }
        if (this.m_FwdOnNoAnswerTimeout_Is_Null)
        {
          dataRow.SetFwdOnNoAnswerTimeoutNull();
        }
        else
        {
          dataRow.FwdOnNoAnswerTimeout = this.m_FwdOnNoAnswerTimeout;
        }
        if (this.m_VoiceMailFile_Is_Null)
        {
          dataRow.SetVoiceMailFileNull();
        }
        else
        {
          dataRow.VoiceMailFile = this.m_VoiceMailFile;
        }
        if (this.m_H323Alias_Is_Null)
        {
          dataRow.SetH323AliasNull();
        }
        else
        {
          dataRow.H323Alias = this.m_H323Alias;
        }
        if (this.m_MaxVoiceMailRecLen_Is_Null)
        {
          dataRow.SetMaxVoiceMailRecLenNull();
        }
        else
        {
          dataRow.MaxVoiceMailRecLen = this.m_MaxVoiceMailRecLen;
        }
        dataRow.bH323LoginAllowed = this.m_bH323LoginAllowed;
        dataRow.NewVoicemail = this.m_NewVoicemail;
        if (this.m_LastFailedPINAuth_Is_Null)
        {
          dataRow.SetLastFailedPINAuthNull();
        }
        else
        {
          dataRow.LastFailedPINAuth = this.m_LastFailedPINAuth;
        }
        if (this.m_NumFailedPINAuth_Is_Null)
        {
          dataRow.SetNumFailedPINAuthNull();
        }
        else
        {
          dataRow.NumFailedPINAuth = this.m_NumFailedPINAuth;
        }
        dataRow.CodecG711 = this.m_CodecG711;
        dataRow.CodecG729 = this.m_CodecG729;
        dataRow.CodecT38 = this.m_CodecT38;
        dataRow.bConferenceUser = this.m_bConferenceUser;
        if (this.m_RecordingCodec_Is_Null)
        {
          dataRow.SetRecordingCodecNull();
        }
        else
        {
          dataRow.RecordingCodec = this.m_RecordingCodec;
        }
        dataRow.SIPAuthMode = this.m_SIPAuthMode;
        dataRow.LoginDeviceType = this.m_LoginDeviceType;
        dataRow.LongDistCallPrefix = this.m_LongDistCallPrefix;
        dataRow.InternationalCallPrefix = this.m_InternationalCallPrefix;
        dataRow.CountryCode = this.m_CountryCode;
        dataRow.AreaCode = this.m_AreaCode;
        dataRow.TimeZoneDelta = this.m_TimeZoneDelta;
        if (this.m_DayLightSavingTimeDelta_Is_Null)
        {
          dataRow.SetDayLightSavingTimeDeltaNull();
        }
        else
        {
          dataRow.DayLightSavingTimeDelta = this.m_DayLightSavingTimeDelta;
        }
        // PublicAccessPrefixes, which comes next in Init, is not written, so the new row holds the
        // table default for it.
        dataRow.DefaultPublicAccessPrefix = this.m_DefaultPublicAccessPrefix;
        if (this.m_DefaultVoiceMailFile_Is_Null)
        {
          dataRow.SetDefaultVoiceMailFileNull();
        }
        else
        {
          dataRow.DefaultVoiceMailFile = this.m_DefaultVoiceMailFile;
        }
        if (this.m_DefaultVoiceMailRecCodec_Is_Null)
        {
          dataRow.SetDefaultVoiceMailRecCodecNull();
        }
        else
        {
          dataRow.DefaultVoiceMailRecCodec = this.m_DefaultVoiceMailRecCodec;
        }
        if (this.m_VoiceMailSenderAddress_Is_Null)
        {
          dataRow.SetVoiceMailSenderAddressNull();
        }
        else
        {
          dataRow.VoiceMailSenderAddress = this.m_VoiceMailSenderAddress;
        }
        if (this.m_VoiceMailServer_Is_Null)
        {
          dataRow.SetVoiceMailServerNull();
        }
        else
        {
          dataRow.VoiceMailServer = this.m_VoiceMailServer;
        }
        if (this.m_DefaultHoldMusicFile_Is_Null)
        {
          dataRow.SetDefaultHoldMusicFileNull();
        }
        else
        {
          dataRow.DefaultHoldMusicFile = this.m_DefaultHoldMusicFile;
        }
        if (this.m_DefaultSkinFileName_Is_Null)
        {
          dataRow.SetDefaultSkinFileNameNull();
        }
        else
        {
          dataRow.DefaultSkinFileName = this.m_DefaultSkinFileName;
        }
        if (this.m_DefaultHoldmusicVolume_Is_Null)
        {
          dataRow.SetDefaultHoldmusicVolumeNull();
        }
        else
        {
          dataRow.DefaultHoldmusicVolume = this.m_DefaultHoldmusicVolume;
        }
        dataRow.DefaultLoginDeviceType = this.m_DefaultLoginDeviceType;
        dataRow.DefaultSIPAuthMode = this.m_DefaultSIPAuthMode;
        if (this.m_DefaultSIPRealm_Is_Null)
        {
          dataRow.SetDefaultSIPRealmNull();
        }
        else
        {
          dataRow.DefaultSIPRealm = this.m_DefaultSIPRealm;
        }
        if (this.m_DefaultConversationRecordingPath_Is_Null)
        {
          dataRow.SetDefaultConversationRecordingPathNull();
        }
        else
        {
          dataRow.DefaultConversationRecordingPath = this.m_DefaultConversationRecordingPath;
        }
        if (this.m_StunServer_Is_Null)
        {
          dataRow.SetStunServerNull();
        }
        else
        {
          dataRow.StunServer = this.m_StunServer;
        }
        if (this.m_StunServerPort_Is_Null)
        {
          dataRow.SetStunServerPortNull();
        }
        else
        {
          dataRow.StunServerPort = this.m_StunServerPort;
        }
        // IntrusionNumbers is not written between StunServerPort and the daylight-saving columns.
        if (this.m_BeginDayLightSavingTime_Is_Null)
        {
          dataRow.SetBeginDayLightSavingTimeNull();
        }
        else
        {
          dataRow.BeginDayLightSavingTime = this.m_BeginDayLightSavingTime;
        }
        if (this.m_EndDayLightSavingTime_Is_Null)
        {
          dataRow.SetEndDayLightSavingTimeNull();
        }
        else
        {
          dataRow.EndDayLightSavingTime = this.m_EndDayLightSavingTime;
        }
        dataRow.bWindowsLoginAllowed = this.m_bWindowsLoginAllowed;
        if (this.m_RIEnabled_Is_Null)
        {
          dataRow.SetRIEnabledNull();
        }
        else
        {
          dataRow.RIEnabled = this.m_RIEnabled;
        }
        if (this.m_RIServername_Is_Null)
        {
          dataRow.SetRIServernameNull();
        }
        else
        {
          dataRow.RIServername = this.m_RIServername;
        }
        if (this.m_RIUsername_Is_Null)
        {
          dataRow.SetRIUsernameNull();
        }
        else
        {
          dataRow.RIUsername = this.m_RIUsername;
        }
        if (this.m_RIPassword_Is_Null)
        {
          dataRow.SetRIPasswordNull();
        }
        else
        {
          dataRow.RIPassword = this.m_RIPassword;
        }
        if (this.m_RIFolder_Is_Null)
        {
          dataRow.SetRIFolderNull();
        }
        else
        {
          dataRow.RIFolder = this.m_RIFolder;
        }
        if (this.m_RIUseSSL_Is_Null)
        {
          dataRow.SetRIUseSSLNull();
        }
        else
        {
          dataRow.RIUseSSL = this.m_RIUseSSL;
        }
        if (this.m_RIUsePIN_Is_Null)
        {
          dataRow.SetRIUsePINNull();
        }
        else
        {
          dataRow.RIUsePIN = this.m_RIUsePIN;
        }
        if (this.m_RIPIN_Is_Null)
        {
          dataRow.SetRIPINNull();
        }
        else
        {
          dataRow.RIPIN = this.m_RIPIN;
        }
        if (this.m_RIUseFromAddress_Is_Null)
        {
          dataRow.SetRIUseFromAddressNull();
        }
        else
        {
          dataRow.RIUseFromAddress = this.m_RIUseFromAddress;
        }
        if (this.m_EnableParallelCalls_Is_Null)
        {
          dataRow.SetEnableParallelCallsNull();
        }
        else
        {
          dataRow.EnableParallelCalls = this.m_EnableParallelCalls;
        }
        dataRow.MobileExtensionEnabled = this.m_MobileExtensionEnabled;
        if (this.m_NumberMobilePhone_Is_Null)
        {
          dataRow.SetNumberMobilePhoneNull();
        }
        else
        {
          dataRow.NumberMobilePhone = this.m_NumberMobilePhone;
        }
        dataRow.IpPbxLoginAllowed = this.m_IpPbxLoginAllowed;
        dataRow.CodecG722 = this.m_CodecG722;
        dataRow.UserMediaEncryptionType = this.m_UserMediaEncryptionType;
        dataRow.ServerMediaEncryptionType = this.m_ServerMediaEncryptionType;
        dataRow.CodecTransparent = this.m_CodecTransparent;
        dataRow.NoSupportOfInitialInvitesWithG711AndT38 = this.m_NoSupportOfInitialInvitesWithG711AndT38;
        dataRow.SupportsFaxmethod3 = this.m_SupportsFaxmethod3;
        dataRow.CodecG711_A_law = this.m_CodecG711_A_law;
        dataRow.CodecPreferenceMode = this.m_CodecPreferenceMode;
        if (this.m_IsAway_Is_Null)
        {
          dataRow.SetIsAwayNull();
        }
        else
        {
          dataRow.IsAway = this.m_IsAway;
        }
        if (this.m_AwayText_Is_Null)
        {
          dataRow.SetAwayTextNull();
        }
        else
        {
          dataRow.AwayText = this.m_AwayText;
        }
        // iLocalSiteID, DoNotDisturb and LocationID are not written; RecordingWizard comes
        // directly after AwayText.
        dataRow.RecordingWizard = this.m_RecordingWizard;
        dataRow.PasswordExpired = this.m_PasswordExpired;
        dataRow.PasswordPolicyEnabled = this.m_PasswordPolicyEnabled;
        if (this.m_CertificateThumbprint_Is_Null)
        {
          dataRow.SetCertificateThumbprintNull();
        }
        else
        {
          dataRow.CertificateThumbprint = this.m_CertificateThumbprint;
        }
        // CertificateAvailable, the call-access and admin profile columns, UserEmailAddress and
        // Comment are not written before SIPLoginAllowed.
        dataRow.SIPLoginAllowed = this.m_SIPLoginAllowed;
        if (this.m_IsPasswordPolicyDefault_Is_Null)
        {
          dataRow.SetIsPasswordPolicyDefaultNull();
        }
        else
        {
          dataRow.IsPasswordPolicyDefault = this.m_IsPasswordPolicyDefault;
        }
        if (this.m_Login_Is_Null)
        {
          dataRow.SetLoginNull();
        }
        else
        {
          dataRow.Login = this.m_Login;
        }
        dataRow.LocationName = this.m_LocationName;
        if (this.m_TenantDomain_Is_Null)
        {
          dataRow.SetTenantDomainNull();
        }
        else
        {
          dataRow.TenantDomain = this.m_TenantDomain;
        }
        dataRow.MessagingSystem = this.m_MessagingSystem;

        // The returned row is still Detached. Writing to it changes no table until it is added.
        return dataRow;
      }
      
      /// <summary>
      /// Applies the entry to dataRow with SetNull true, so fields flagged null clear the row's
      /// values.
      /// </summary>
      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow)
      {
        this.ExecuteChanges(ref dataRow, true);      
      }
      
      /// <summary>
      /// Writes each entry field that differs from dataRow into the row and leaves equal columns
      /// untouched. For nullable columns, SetNull decides what happens when the entry is flagged
      /// null and the row is not: true clears the row value, false keeps it. It writes the same set
      /// of columns as CreateDataRow. Any exception rolls the row back and is rethrown. dataRow is
      /// taken by ref but not reassigned.
      /// </summary>
      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow, bool SetNull)
      {
        // Get bound DataSet to prevent dataRow from garbage collection
        // as long as this change is being executed.
        LanvaNex.Datamanager.DataSetPhoneClient source = (LanvaNex.Datamanager.DataSetPhoneClient)dataRow.Table.DataSet;
        try
        {
          // Compare before assign: an equal column is not written at all. It therefore raises no
          // column-change events and does not by itself move an Unchanged row to Modified.
          if (this.m_Name != dataRow.Name)
          {
            dataRow.Name = this.m_Name;
          }
          // A nullable column has four cases, shown with bDefaultFwd. Entry 1 and row DBNull gives
          // 1. Entry 1 and row 0 gives 1. Entry 1 and row 1 leaves the row alone. Entry flagged
          // null and row 0 gives DBNull only when SetNull is true.
          if (!this.m_bDefaultFwd_Is_Null)
          {
            // IsbDefaultFwdNull must stay on the left of the ||. Short-circuiting then keeps the
            // property from reading a DBNull column, which would throw.
            if (dataRow.IsbDefaultFwdNull() ||  (this.m_bDefaultFwd != dataRow.bDefaultFwd))
            {
              dataRow.bDefaultFwd = this.m_bDefaultFwd;
            }
          }
          else if (!dataRow.IsbDefaultFwdNull())
          {
            // With SetNull false, a null flag on the entry leaves the row's current value in
            // place, so only fields that hold values are merged. The one-argument overload always
            // passes true.
            if (SetNull)
            {
              dataRow.SetbDefaultFwdNull();
            }
          }
          if (!this.m_bSuppressOwnNumber_Is_Null)
          {
            if (dataRow.IsbSuppressOwnNumberNull() ||  (this.m_bSuppressOwnNumber != dataRow.bSuppressOwnNumber))
            {
              dataRow.bSuppressOwnNumber = this.m_bSuppressOwnNumber;
            }
          }
          else if (!dataRow.IsbSuppressOwnNumberNull())
          {
            if (SetNull)
            {
              dataRow.SetbSuppressOwnNumberNull();
            }
          }
          if (!this.m_bSecondaryCallEnabled_Is_Null)
          {
            if (dataRow.IsbSecondaryCallEnabledNull() ||  (this.m_bSecondaryCallEnabled != dataRow.bSecondaryCallEnabled))
            {
              dataRow.bSecondaryCallEnabled = this.m_bSecondaryCallEnabled;
            }
          }
          else if (!dataRow.IsbSecondaryCallEnabledNull())
          {
            if (SetNull)
            {
              dataRow.SetbSecondaryCallEnabledNull();
            }
          }
          if (!this.m_bForwardSecondaryCall_Is_Null)
          {
            if (dataRow.IsbForwardSecondaryCallNull() ||  (this.m_bForwardSecondaryCall != dataRow.bForwardSecondaryCall))
            {
              dataRow.bForwardSecondaryCall = this.m_bForwardSecondaryCall;
            }
          }
          else if (!dataRow.IsbForwardSecondaryCallNull())
          {
            if (SetNull)
            {
              dataRow.SetbForwardSecondaryCallNull();
            }
          }
          if (!this.m_bEnablePhoneCallList_Is_Null)
          {
            if (dataRow.IsbEnablePhoneCallListNull() ||  (this.m_bEnablePhoneCallList != dataRow.bEnablePhoneCallList))
            {
              dataRow.bEnablePhoneCallList = this.m_bEnablePhoneCallList;
            }
          }
          else if (!dataRow.IsbEnablePhoneCallListNull())
          {
            if (SetNull)
            {
              dataRow.SetbEnablePhoneCallListNull();
            }
          }
          if (!this.m_bRedialImmediately_Is_Null)
          {
            if (dataRow.IsbRedialImmediatelyNull() ||  (this.m_bRedialImmediately != dataRow.bRedialImmediately))
            {
              dataRow.bRedialImmediately = this.m_bRedialImmediately;
            }
          }
          else if (!dataRow.IsbRedialImmediatelyNull())
          {
            if (SetNull)
            {
              dataRow.SetbRedialImmediatelyNull();
            }
          }
          if (!this.m_DefaultFwdNumber_Is_Null)
          {
            if (dataRow.IsDefaultFwdNumberNull() ||  (this.m_DefaultFwdNumber != dataRow.DefaultFwdNumber))
            {
              dataRow.DefaultFwdNumber = this.m_DefaultFwdNumber;
            }
          }
          else if (!dataRow.IsDefaultFwdNumberNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultFwdNumberNull();
            }
          }
          if (!this.m_MaxRedialListLen_Is_Null)
          {
            if (dataRow.IsMaxRedialListLenNull() ||  (this.m_MaxRedialListLen != dataRow.MaxRedialListLen))
            {
              dataRow.MaxRedialListLen = this.m_MaxRedialListLen;
            }
          }
          else if (!dataRow.IsMaxRedialListLenNull())
          {
            if (SetNull)
            {
              dataRow.SetMaxRedialListLenNull();
            }
          }
          if (!this.m_MaxPhoneCallListLen_Is_Null)
          {
            if (dataRow.IsMaxPhoneCallListLenNull() ||  (this.m_MaxPhoneCallListLen != dataRow.MaxPhoneCallListLen))
            {
              dataRow.MaxPhoneCallListLen = this.m_MaxPhoneCallListLen;
            }
          }
          else if (!dataRow.IsMaxPhoneCallListLenNull())
          {
            if (SetNull)
            {
              dataRow.SetMaxPhoneCallListLenNull();
            }
          }
          if (!this.m_EMailAddress_Is_Null)
          {
            if (dataRow.IsEMailAddressNull() ||  (this.m_EMailAddress != dataRow.EMailAddress))
            {
              dataRow.EMailAddress = this.m_EMailAddress;
            }
          }
          else if (!dataRow.IsEMailAddressNull())
          {
            if (SetNull)
            {
              dataRow.SetEMailAddressNull();
            }
          }
          if (!this.m_ShortName_Is_Null)
          {
            if (dataRow.IsShortNameNull() ||  (this.m_ShortName != dataRow.ShortName))
            {
              dataRow.ShortName = this.m_ShortName;
            }
          }
          else if (!dataRow.IsShortNameNull())
          {
            if (SetNull)
            {
              dataRow.SetShortNameNull();
            }
          }
          if (!this.m_ObleRoPin_Is_Null)
          {
            if (dataRow.IsObleRoPinNull() ||  (this.m_ObleRoPin != dataRow.ObleRoPin))
            {
              dataRow.ObleRoPin = this.m_ObleRoPin;
            }
          }
          else if (!dataRow.IsObleRoPinNull())
          {
            if (SetNull)
            {
              dataRow.SetObleRoPinNull();
            }
          }
          // Non-nullable columns are compared directly. If such a column holds DBNull, the getter
          // throws StrongTypingException, and the catch below turns that into a rollback.
          if (this.m_bLocked != dataRow.bLocked)
          {
            dataRow.bLocked = this.m_bLocked;
          }
          if (this.m_bAutoLogin != dataRow.bAutoLogin)
          {
            dataRow.bAutoLogin = this.m_bAutoLogin;
          }
          if (!this.m_AutoLoginPhone_Is_Null)
          {
            if (dataRow.IsAutoLoginPhoneNull() ||  (this.m_AutoLoginPhone != dataRow.AutoLoginPhone))
            {
              dataRow.AutoLoginPhone = this.m_AutoLoginPhone;
            }
          }
          else if (!dataRow.IsAutoLoginPhoneNull())
          {
            if (SetNull)
            {
              dataRow.SetAutoLoginPhoneNull();
            }
          }
          if (!this.m_AutoLoginEndpoint_Is_Null)
          {
            if (dataRow.IsAutoLoginEndpointNull() ||  (this.m_AutoLoginEndpoint != dataRow.AutoLoginEndpoint))
            {
              dataRow.AutoLoginEndpoint = this.m_AutoLoginEndpoint;
            }
          }
          else if (!dataRow.IsAutoLoginEndpointNull())
          {
            if (SetNull)
            {
              dataRow.SetAutoLoginEndpointNull();
            }
          }
          if (!this.m_bFwdOnBusy_Is_Null)
          {
            if (dataRow.IsbFwdOnBusyNull() ||  (this.m_bFwdOnBusy != dataRow.bFwdOnBusy))
            {
              dataRow.bFwdOnBusy = this.m_bFwdOnBusy;
            }
          }
          else if (!dataRow.IsbFwdOnBusyNull())
          {
            if (SetNull)
            {
              dataRow.SetbFwdOnBusyNull();
            }
          }
          if (!this.m_bFwdOnNoAnswer_Is_Null)
          {
            if (dataRow.IsbFwdOnNoAnswerNull() ||  (this.m_bFwdOnNoAnswer != dataRow.bFwdOnNoAnswer))
            {
              dataRow.bFwdOnNoAnswer = this.m_bFwdOnNoAnswer;
            }
          }
          else if (!dataRow.IsbFwdOnNoAnswerNull())
          {
            if (SetNull)
            {
              dataRow.SetbFwdOnNoAnswerNull();
            }
          }
          if (!this.m_FwdOnBusyNumber_Is_Null)
          {
            if (dataRow.IsFwdOnBusyNumberNull() ||  (this.m_FwdOnBusyNumber != dataRow.FwdOnBusyNumber))
            {
              dataRow.FwdOnBusyNumber = this.m_FwdOnBusyNumber;
            }
          }
          else if (!dataRow.IsFwdOnBusyNumberNull())
          {
            if (SetNull)
            {
              dataRow.SetFwdOnBusyNumberNull();
            }
          }
          if (!this.m_FwdOnNoAnswerNumber_Is_Null)
          {
            if (dataRow.IsFwdOnNoAnswerNumberNull() ||  (this.m_FwdOnNoAnswerNumber != dataRow.FwdOnNoAnswerNumber))
            {
              dataRow.FwdOnNoAnswerNumber = this.m_FwdOnNoAnswerNumber;
            }
          }
          else if (!dataRow.IsFwdOnNoAnswerNumberNull())
          {
            if (SetNull)
            {
              dataRow.SetFwdOnNoAnswerNumberNull();
            }
          }
          if (!this.m_FwdOnNoAnswerTimeout_Is_Null)
          {
            if (dataRow.IsFwdOnNoAnswerTimeoutNull() ||  (this.m_FwdOnNoAnswerTimeout != dataRow.FwdOnNoAnswerTimeout))
            {
              dataRow.FwdOnNoAnswerTimeout = this.m_FwdOnNoAnswerTimeout;
            }
          }
          else if (!dataRow.IsFwdOnNoAnswerTimeoutNull())
          {
            if (SetNull)
            {
              dataRow.SetFwdOnNoAnswerTimeoutNull();
            }
          }
          if (!this.m_VoiceMailFile_Is_Null)
          {
            if (dataRow.IsVoiceMailFileNull() ||  (this.m_VoiceMailFile != dataRow.VoiceMailFile))
            {
              dataRow.VoiceMailFile = this.m_VoiceMailFile;
            }
          }
          else if (!dataRow.IsVoiceMailFileNull())
          {
            if (SetNull)
            {
              dataRow.SetVoiceMailFileNull();
            }
          }
          if (!this.m_H323Alias_Is_Null)
          {
            if (dataRow.IsH323AliasNull() ||  (this.m_H323Alias != dataRow.H323Alias))
            {
              dataRow.H323Alias = this.m_H323Alias;
            }
          }
          else if (!dataRow.IsH323AliasNull())
          {
            if (SetNull)
            {
              dataRow.SetH323AliasNull();
            }
          }
          if (!this.m_MaxVoiceMailRecLen_Is_Null)
          {
            if (dataRow.IsMaxVoiceMailRecLenNull() ||  (this.m_MaxVoiceMailRecLen != dataRow.MaxVoiceMailRecLen))
            {
              dataRow.MaxVoiceMailRecLen = this.m_MaxVoiceMailRecLen;
            }
          }
          else if (!dataRow.IsMaxVoiceMailRecLenNull())
          {
            if (SetNull)
            {
              dataRow.SetMaxVoiceMailRecLenNull();
            }
          }
          if (this.m_bH323LoginAllowed != dataRow.bH323LoginAllowed)
          {
            dataRow.bH323LoginAllowed = this.m_bH323LoginAllowed;
          }
          if (this.m_NewVoicemail != dataRow.NewVoicemail)
          {
            dataRow.NewVoicemail = this.m_NewVoicemail;
          }
          if (!this.m_LastFailedPINAuth_Is_Null)
          {
            if (dataRow.IsLastFailedPINAuthNull() ||  (this.m_LastFailedPINAuth != dataRow.LastFailedPINAuth))
            {
              dataRow.LastFailedPINAuth = this.m_LastFailedPINAuth;
            }
          }
          else if (!dataRow.IsLastFailedPINAuthNull())
          {
            if (SetNull)
            {
              dataRow.SetLastFailedPINAuthNull();
            }
          }
          if (!this.m_NumFailedPINAuth_Is_Null)
          {
            if (dataRow.IsNumFailedPINAuthNull() ||  (this.m_NumFailedPINAuth != dataRow.NumFailedPINAuth))
            {
              dataRow.NumFailedPINAuth = this.m_NumFailedPINAuth;
            }
          }
          else if (!dataRow.IsNumFailedPINAuthNull())
          {
            if (SetNull)
            {
              dataRow.SetNumFailedPINAuthNull();
            }
          }
          if (this.m_CodecG711 != dataRow.CodecG711)
          {
            dataRow.CodecG711 = this.m_CodecG711;
          }
          if (this.m_CodecG729 != dataRow.CodecG729)
          {
            dataRow.CodecG729 = this.m_CodecG729;
          }
          if (this.m_CodecT38 != dataRow.CodecT38)
          {
            dataRow.CodecT38 = this.m_CodecT38;
          }
          if (this.m_bConferenceUser != dataRow.bConferenceUser)
          {
            dataRow.bConferenceUser = this.m_bConferenceUser;
          }
          if (!this.m_RecordingCodec_Is_Null)
          {
            if (dataRow.IsRecordingCodecNull() ||  (this.m_RecordingCodec != dataRow.RecordingCodec))
            {
              dataRow.RecordingCodec = this.m_RecordingCodec;
            }
          }
          else if (!dataRow.IsRecordingCodecNull())
          {
            if (SetNull)
            {
              dataRow.SetRecordingCodecNull();
            }
          }
          if (this.m_SIPAuthMode != dataRow.SIPAuthMode)
          {
            dataRow.SIPAuthMode = this.m_SIPAuthMode;
          }
          if (this.m_LoginDeviceType != dataRow.LoginDeviceType)
          {
            dataRow.LoginDeviceType = this.m_LoginDeviceType;
          }
          // String columns use ordinal equality, so a change in letter case alone is written.
          if (this.m_LongDistCallPrefix != dataRow.LongDistCallPrefix)
          {
            dataRow.LongDistCallPrefix = this.m_LongDistCallPrefix;
          }
          if (this.m_InternationalCallPrefix != dataRow.InternationalCallPrefix)
          {
            dataRow.InternationalCallPrefix = this.m_InternationalCallPrefix;
          }
          if (this.m_CountryCode != dataRow.CountryCode)
          {
            dataRow.CountryCode = this.m_CountryCode;
          }
          if (this.m_AreaCode != dataRow.AreaCode)
          {
            dataRow.AreaCode = this.m_AreaCode;
          }
          if (this.m_TimeZoneDelta != dataRow.TimeZoneDelta)
          {
            dataRow.TimeZoneDelta = this.m_TimeZoneDelta;
          }
          if (!this.m_DayLightSavingTimeDelta_Is_Null)
          {
            if (dataRow.IsDayLightSavingTimeDeltaNull() ||  (this.m_DayLightSavingTimeDelta != dataRow.DayLightSavingTimeDelta))
            {
              dataRow.DayLightSavingTimeDelta = this.m_DayLightSavingTimeDelta;
            }
          }
          else if (!dataRow.IsDayLightSavingTimeDeltaNull())
          {
            if (SetNull)
            {
              dataRow.SetDayLightSavingTimeDeltaNull();
            }
          }
          if (this.m_DefaultPublicAccessPrefix != dataRow.DefaultPublicAccessPrefix)
          {
            dataRow.DefaultPublicAccessPrefix = this.m_DefaultPublicAccessPrefix;
          }
          if (!this.m_DefaultVoiceMailFile_Is_Null)
          {
            if (dataRow.IsDefaultVoiceMailFileNull() ||  (this.m_DefaultVoiceMailFile != dataRow.DefaultVoiceMailFile))
            {
              dataRow.DefaultVoiceMailFile = this.m_DefaultVoiceMailFile;
            }
          }
          else if (!dataRow.IsDefaultVoiceMailFileNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultVoiceMailFileNull();
            }
          }
          if (!this.m_DefaultVoiceMailRecCodec_Is_Null)
          {
            if (dataRow.IsDefaultVoiceMailRecCodecNull() ||  (this.m_DefaultVoiceMailRecCodec != dataRow.DefaultVoiceMailRecCodec))
            {
              dataRow.DefaultVoiceMailRecCodec = this.m_DefaultVoiceMailRecCodec;
            }
          }
          else if (!dataRow.IsDefaultVoiceMailRecCodecNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultVoiceMailRecCodecNull();
            }
          }
          if (!this.m_VoiceMailSenderAddress_Is_Null)
          {
            if (dataRow.IsVoiceMailSenderAddressNull() ||  (this.m_VoiceMailSenderAddress != dataRow.VoiceMailSenderAddress))
            {
              dataRow.VoiceMailSenderAddress = this.m_VoiceMailSenderAddress;
            }
          }
          else if (!dataRow.IsVoiceMailSenderAddressNull())
          {
            if (SetNull)
            {
              dataRow.SetVoiceMailSenderAddressNull();
            }
          }
          if (!this.m_VoiceMailServer_Is_Null)
          {
            if (dataRow.IsVoiceMailServerNull() ||  (this.m_VoiceMailServer != dataRow.VoiceMailServer))
            {
              dataRow.VoiceMailServer = this.m_VoiceMailServer;
            }
          }
          else if (!dataRow.IsVoiceMailServerNull())
          {
            if (SetNull)
            {
              dataRow.SetVoiceMailServerNull();
            }
          }
          if (!this.m_DefaultHoldMusicFile_Is_Null)
          {
            if (dataRow.IsDefaultHoldMusicFileNull() ||  (this.m_DefaultHoldMusicFile != dataRow.DefaultHoldMusicFile))
            {
              dataRow.DefaultHoldMusicFile = this.m_DefaultHoldMusicFile;
            }
          }
          else if (!dataRow.IsDefaultHoldMusicFileNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultHoldMusicFileNull();
            }
          }
          if (!this.m_DefaultSkinFileName_Is_Null)
          {
            if (dataRow.IsDefaultSkinFileNameNull() ||  (this.m_DefaultSkinFileName != dataRow.DefaultSkinFileName))
            {
              dataRow.DefaultSkinFileName = this.m_DefaultSkinFileName;
            }
          }
          else if (!dataRow.IsDefaultSkinFileNameNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultSkinFileNameNull();
            }
          }
          if (!this.m_DefaultHoldmusicVolume_Is_Null)
          {
            if (dataRow.IsDefaultHoldmusicVolumeNull() ||  (this.m_DefaultHoldmusicVolume != dataRow.DefaultHoldmusicVolume))
            {
              dataRow.DefaultHoldmusicVolume = this.m_DefaultHoldmusicVolume;
            }
          }
          else if (!dataRow.IsDefaultHoldmusicVolumeNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultHoldmusicVolumeNull();
            }
          }
          if (this.m_DefaultLoginDeviceType != dataRow.DefaultLoginDeviceType)
          {
            dataRow.DefaultLoginDeviceType = this.m_DefaultLoginDeviceType;
          }
          if (this.m_DefaultSIPAuthMode != dataRow.DefaultSIPAuthMode)
          {
            dataRow.DefaultSIPAuthMode = this.m_DefaultSIPAuthMode;
          }
          if (!this.m_DefaultSIPRealm_Is_Null)
          {
            if (dataRow.IsDefaultSIPRealmNull() ||  (this.m_DefaultSIPRealm != dataRow.DefaultSIPRealm))
            {
              dataRow.DefaultSIPRealm = this.m_DefaultSIPRealm;
            }
          }
          else if (!dataRow.IsDefaultSIPRealmNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultSIPRealmNull();
            }
          }
          if (!this.m_DefaultConversationRecordingPath_Is_Null)
          {
            if (dataRow.IsDefaultConversationRecordingPathNull() ||  (this.m_DefaultConversationRecordingPath != dataRow.DefaultConversationRecordingPath))
            {
              dataRow.DefaultConversationRecordingPath = this.m_DefaultConversationRecordingPath;
            }
          }
          else if (!dataRow.IsDefaultConversationRecordingPathNull())
          {
            if (SetNull)
            {
              dataRow.SetDefaultConversationRecordingPathNull();
            }
          }
          if (!this.m_StunServer_Is_Null)
          {
            if (dataRow.IsStunServerNull() ||  (this.m_StunServer != dataRow.StunServer))
            {
              dataRow.StunServer = this.m_StunServer;
            }
          }
          else if (!dataRow.IsStunServerNull())
          {
            if (SetNull)
            {
              dataRow.SetStunServerNull();
            }
          }
          if (!this.m_StunServerPort_Is_Null)
          {
            if (dataRow.IsStunServerPortNull() ||  (this.m_StunServerPort != dataRow.StunServerPort))
            {
              dataRow.StunServerPort = this.m_StunServerPort;
            }
          }
          else if (!dataRow.IsStunServerPortNull())
          {
            if (SetNull)
            {
              dataRow.SetStunServerPortNull();
            }
          }
          if (!this.m_BeginDayLightSavingTime_Is_Null)
          {
            if (dataRow.IsBeginDayLightSavingTimeNull() ||  (this.m_BeginDayLightSavingTime != dataRow.BeginDayLightSavingTime))
            {
              dataRow.BeginDayLightSavingTime = this.m_BeginDayLightSavingTime;
            }
          }
          else if (!dataRow.IsBeginDayLightSavingTimeNull())
          {
            if (SetNull)
            {
              dataRow.SetBeginDayLightSavingTimeNull();
            }
          }
          if (!this.m_EndDayLightSavingTime_Is_Null)
          {
            if (dataRow.IsEndDayLightSavingTimeNull() ||  (this.m_EndDayLightSavingTime != dataRow.EndDayLightSavingTime))
            {
              dataRow.EndDayLightSavingTime = this.m_EndDayLightSavingTime;
            }
          }
          else if (!dataRow.IsEndDayLightSavingTimeNull())
          {
            if (SetNull)
            {
              dataRow.SetEndDayLightSavingTimeNull();
            }
          }
          if (this.m_bWindowsLoginAllowed != dataRow.bWindowsLoginAllowed)
          {
            dataRow.bWindowsLoginAllowed = this.m_bWindowsLoginAllowed;
          }
          if (!this.m_RIEnabled_Is_Null)
          {
            if (dataRow.IsRIEnabledNull() ||  (this.m_RIEnabled != dataRow.RIEnabled))
            {
              dataRow.RIEnabled = this.m_RIEnabled;
            }
          }
          else if (!dataRow.IsRIEnabledNull())
          {
            if (SetNull)
            {
              dataRow.SetRIEnabledNull();
            }
          }
          if (!this.m_RIServername_Is_Null)
          {
            if (dataRow.IsRIServernameNull() ||  (this.m_RIServername != dataRow.RIServername))
            {
              dataRow.RIServername = this.m_RIServername;
            }
          }
          else if (!dataRow.IsRIServernameNull())
          {
            if (SetNull)
            {
              dataRow.SetRIServernameNull();
            }
          }
          if (!this.m_RIUsername_Is_Null)
          {
            if (dataRow.IsRIUsernameNull() ||  (this.m_RIUsername != dataRow.RIUsername))
            {
              dataRow.RIUsername = this.m_RIUsername;
            }
          }
          else if (!dataRow.IsRIUsernameNull())
          {
            if (SetNull)
            {
              dataRow.SetRIUsernameNull();
            }
          }
          // For byte[], != tests references and not contents; see m_RIPassword.
          if (!this.m_RIPassword_Is_Null)
          {
            if (dataRow.IsRIPasswordNull() ||  (this.m_RIPassword != dataRow.RIPassword))
            {
              dataRow.RIPassword = this.m_RIPassword;
            }
          }
          else if (!dataRow.IsRIPasswordNull())
          {
            if (SetNull)
            {
              dataRow.SetRIPasswordNull();
            }
          }
          if (!this.m_RIFolder_Is_Null)
          {
            if (dataRow.IsRIFolderNull() ||  (this.m_RIFolder != dataRow.RIFolder))
            {
              dataRow.RIFolder = this.m_RIFolder;
            }
          }
          else if (!dataRow.IsRIFolderNull())
          {
            if (SetNull)
            {
              dataRow.SetRIFolderNull();
            }
          }
          if (!this.m_RIUseSSL_Is_Null)
          {
            if (dataRow.IsRIUseSSLNull() ||  (this.m_RIUseSSL != dataRow.RIUseSSL))
            {
              dataRow.RIUseSSL = this.m_RIUseSSL;
            }
          }
          else if (!dataRow.IsRIUseSSLNull())
          {
            if (SetNull)
            {
              dataRow.SetRIUseSSLNull();
            }
          }
          if (!this.m_RIUsePIN_Is_Null)
          {
            if (dataRow.IsRIUsePINNull() ||  (this.m_RIUsePIN != dataRow.RIUsePIN))
            {
              dataRow.RIUsePIN = this.m_RIUsePIN;
            }
          }
          else if (!dataRow.IsRIUsePINNull())
          {
            if (SetNull)
            {
              dataRow.SetRIUsePINNull();
            }
          }
          if (!this.m_RIPIN_Is_Null)
          {
            if (dataRow.IsRIPINNull() ||  (this.m_RIPIN != dataRow.RIPIN))
            {
              dataRow.RIPIN = this.m_RIPIN;
            }
          }
          else if (!dataRow.IsRIPINNull())
          {
            if (SetNull)
            {
              dataRow.SetRIPINNull();
            }
          }
          if (!this.m_RIUseFromAddress_Is_Null)
          {
            if (dataRow.IsRIUseFromAddressNull() ||  (this.m_RIUseFromAddress != dataRow.RIUseFromAddress))
            {
              dataRow.RIUseFromAddress = this.m_RIUseFromAddress;
            }
          }
          else if (!dataRow.IsRIUseFromAddressNull())
          {
            if (SetNull)
            {
              dataRow.SetRIUseFromAddressNull();
            }
          }
          if (!this.m_EnableParallelCalls_Is_Null)
          {
            if (dataRow.IsEnableParallelCallsNull() ||  (this.m_EnableParallelCalls != dataRow.EnableParallelCalls))
            {
              dataRow.EnableParallelCalls = this.m_EnableParallelCalls;
            }
          }
          else if (!dataRow.IsEnableParallelCallsNull())
          {
            if (SetNull)
            {
              dataRow.SetEnableParallelCallsNull();
            }
          }
          if (this.m_MobileExtensionEnabled != dataRow.MobileExtensionEnabled)
          {
            dataRow.MobileExtensionEnabled = this.m_MobileExtensionEnabled;
          }
          if (!this.m_NumberMobilePhone_Is_Null)
          {
            if (dataRow.IsNumberMobilePhoneNull() ||  (this.m_NumberMobilePhone != dataRow.NumberMobilePhone))
            {
              dataRow.NumberMobilePhone = this.m_NumberMobilePhone;
            }
          }
          else if (!dataRow.IsNumberMobilePhoneNull())
          {
            if (SetNull)
            {
              dataRow.SetNumberMobilePhoneNull();
            }
          }
          if (this.m_IpPbxLoginAllowed != dataRow.IpPbxLoginAllowed)
          {
            dataRow.IpPbxLoginAllowed = this.m_IpPbxLoginAllowed;
          }
          if (this.m_CodecG722 != dataRow.CodecG722)
          {
            dataRow.CodecG722 = this.m_CodecG722;
          }
          if (this.m_UserMediaEncryptionType != dataRow.UserMediaEncryptionType)
          {
            dataRow.UserMediaEncryptionType = this.m_UserMediaEncryptionType;
          }
          if (this.m_ServerMediaEncryptionType != dataRow.ServerMediaEncryptionType)
          {
            dataRow.ServerMediaEncryptionType = this.m_ServerMediaEncryptionType;
          }
          if (this.m_CodecTransparent != dataRow.CodecTransparent)
          {
            dataRow.CodecTransparent = this.m_CodecTransparent;
          }
          if (this.m_NoSupportOfInitialInvitesWithG711AndT38 != dataRow.NoSupportOfInitialInvitesWithG711AndT38)
          {
            dataRow.NoSupportOfInitialInvitesWithG711AndT38 = this.m_NoSupportOfInitialInvitesWithG711AndT38;
          }
          if (this.m_SupportsFaxmethod3 != dataRow.SupportsFaxmethod3)
          {
            dataRow.SupportsFaxmethod3 = this.m_SupportsFaxmethod3;
          }
          if (this.m_CodecG711_A_law != dataRow.CodecG711_A_law)
          {
            dataRow.CodecG711_A_law = this.m_CodecG711_A_law;
          }
          if (this.m_CodecPreferenceMode != dataRow.CodecPreferenceMode)
          {
            dataRow.CodecPreferenceMode = this.m_CodecPreferenceMode;
          }
          if (!this.m_IsAway_Is_Null)
          {
            if (dataRow.IsIsAwayNull() ||  (this.m_IsAway != dataRow.IsAway))
            {
              dataRow.IsAway = this.m_IsAway;
            }
          }
          else if (!dataRow.IsIsAwayNull())
          {
            if (SetNull)
            {
              dataRow.SetIsAwayNull();
            }
          }
          if (!this.m_AwayText_Is_Null)
          {
            if (dataRow.IsAwayTextNull() ||  (this.m_AwayText != dataRow.AwayText))
            {
              dataRow.AwayText = this.m_AwayText;
            }
          }
          else if (!dataRow.IsAwayTextNull())
          {
            if (SetNull)
            {
              dataRow.SetAwayTextNull();
            }
          }
          if (this.m_RecordingWizard != dataRow.RecordingWizard)
          {
            dataRow.RecordingWizard = this.m_RecordingWizard;
          }
          if (this.m_PasswordExpired != dataRow.PasswordExpired)
          {
            dataRow.PasswordExpired = this.m_PasswordExpired;
          }
          if (this.m_PasswordPolicyEnabled != dataRow.PasswordPolicyEnabled)
          {
            dataRow.PasswordPolicyEnabled = this.m_PasswordPolicyEnabled;
          }
          if (!this.m_CertificateThumbprint_Is_Null)
          {
            if (dataRow.IsCertificateThumbprintNull() ||  (this.m_CertificateThumbprint != dataRow.CertificateThumbprint))
            {
              dataRow.CertificateThumbprint = this.m_CertificateThumbprint;
            }
          }
          else if (!dataRow.IsCertificateThumbprintNull())
          {
            if (SetNull)
            {
              dataRow.SetCertificateThumbprintNull();
            }
          }
          if (this.m_SIPLoginAllowed != dataRow.SIPLoginAllowed)
          {
            dataRow.SIPLoginAllowed = this.m_SIPLoginAllowed;
          }
          if (!this.m_IsPasswordPolicyDefault_Is_Null)
          {
            if (dataRow.IsIsPasswordPolicyDefaultNull() ||  (this.m_IsPasswordPolicyDefault != dataRow.IsPasswordPolicyDefault))
            {
              dataRow.IsPasswordPolicyDefault = this.m_IsPasswordPolicyDefault;
            }
          }
          else if (!dataRow.IsIsPasswordPolicyDefaultNull())
          {
            if (SetNull)
            {
              dataRow.SetIsPasswordPolicyDefaultNull();
            }
          }
          if (!this.m_Login_Is_Null)
          {
            if (dataRow.IsLoginNull() ||  (this.m_Login != dataRow.Login))
            {
              dataRow.Login = this.m_Login;
            }
          }
          else if (!dataRow.IsLoginNull())
          {
            if (SetNull)
            {
              dataRow.SetLoginNull();
            }
          }
          // LocationName is compared and written with no null handling, as in CreateDataRow.
          if (this.m_LocationName != dataRow.LocationName)
          {
            dataRow.LocationName = this.m_LocationName;
          }
          if (!this.m_TenantDomain_Is_Null)
          {
            if (dataRow.IsTenantDomainNull() ||  (this.m_TenantDomain != dataRow.TenantDomain))
            {
              dataRow.TenantDomain = this.m_TenantDomain;
            }
          }
          else if (!dataRow.IsTenantDomainNull())
          {
            if (SetNull)
            {
              dataRow.SetTenantDomainNull();
            }
          }
          // MessagingSystem is the last column applied. After it, the row holds the entry's values
          // for every column written here, and those changes are not yet accepted.
          if (this.m_MessagingSystem != dataRow.MessagingSystem)
          {
            dataRow.MessagingSystem = this.m_MessagingSystem;
          }
        }
        catch(System.Exception)
        {
          if(dataRow != null)
          {
            // RejectChanges returns the row to its original values. This undoes this call's writes
            // and also any earlier unaccepted edits to the row. A row in the Added state is
            // removed from its table instead.
            dataRow.RejectChanges();
          }
          // Rethrows the original exception with its stack trace, so a caller such as
          // UpdateDataSet stops at this entry.
          throw;
        }
      }

      /// <summary>
      /// Looks up the bound row and writes the entry's fields into it. Use GetBoundDataRow(false)
      /// to read the row without changing it.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow GetBoundDataRow()
      {
        return this.GetBoundDataRow(true);
      }
      
      /// <summary>
      /// Finds the row registered under m_DataRowId. A Detached row raises SDBConcurrencyException.
      /// A Deleted row is returned as it is. For any other row, ExecuteChanges first writes the
      /// entry's differing fields into it when applyChanges is true.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow GetBoundDataRow(bool applyChanges)
      {
        LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow = null;

        // The store is process-wide state shared by all entries. The lookup relies on Init having
        // run with forUpdate, which sets the key.
        dataRow = (LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow;
        
        // Detached means the row was taken out of its table after the entry read it, so the key no
        // longer leads to live data.
        if (dataRow.RowState == DataRowState.Detached)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPhoneClientViewEntry is no longer valid.", false);
        }
        
        // Writing to a Deleted row throws DeletedRowInaccessibleException, so such rows are
        // returned untouched even when applyChanges is true.
        if(applyChanges && dataRow.RowState != DataRowState.Deleted )
        {
          ExecuteChanges(ref dataRow);
        }
              
        return dataRow;
      }
      
      /// <summary>
      /// Returns the data set that holds the bound row and, unlike GetBoundDataRow, writes nothing
      /// into the row.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient GetBoundDataSet()
      {
        LanvaNex.Datamanager.DataSetPhoneClient dataSet = null;
        try
        {
          // Any exception while following the key to the row, its table and its data set is
          // replaced by SDBConcurrencyException, and the original exception is dropped.
          dataSet = (LanvaNex.Datamanager.DataSetPhoneClient)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
        }
        catch(System.Exception)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPhoneClientViewEntry is no longer valid.", false);
        }
          
        return dataSet;
      }
      
      /// <summary>
      /// Builds a row from the entry in a new, empty data set without adding it. The resulting
      /// detached row has no link to m_DataRowId or DataRowStore, and each call creates another
      /// data set.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow GetUnboundDataRow()
      {
        LanvaNex.Datamanager.DataSetPhoneClient dataSet = new LanvaNex.Datamanager.DataSetPhoneClient();
        return this.CreateDataRow(dataSet.PhoneClientView);
      }
      
      /// <summary>
      /// Creates a row from the entry and adds it to dataSet.PhoneClientView, which puts it in the
      /// Added state. If the table's constraints reject the row, the exception goes to the caller.
      /// m_DataRowId is not changed.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow AddToDataSet(ref LanvaNex.Datamanager.DataSetPhoneClient dataSet)
      {
        LanvaNex.Datamanager.DataSetPhoneClient.PhoneClientViewRow dataRow = this.CreateDataRow(dataSet.PhoneClientView);
        dataSet.PhoneClientView.AddPhoneClientViewRow(dataRow);
        return dataRow;
      }

      /// <summary>
      /// Writes pending field changes into the bound row and then deletes it. A detached row makes
      /// GetBoundDataRow throw before anything is deleted.
      /// </summary>
      public virtual void Delete()
      {
        this.GetBoundDataRow().Delete();
      }

      /// <summary>
      /// Has an empty body here. The enum's SetForeignKey calls it for each entry in
      /// PhoneClientViewEntries, and since it is virtual, derived entry types can override it.
      /// </summary>
      public virtual void SetForeignKey()
      {
      }
    }
  }
}
