/*
 * Collects rows of user data in memory and later creates one user per row through
 * UserImportManager.addUser. The constructor stores the manager in a static field. The nested row
 * class uses that field to turn default user, call permission profile and feature profile names
 * into IDs. Those lookups happen in AddUser, against whatever the manager holds at that moment.
 * AddExcelUsers then walks the rows in the order they were added, resolves each NT account to a
 * SID on demand, and reports progress as 0 with the row count, then -1 with 1 per row.
 */
using SWConfigDataClientLib.Proxies.Users;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.ComponentModel;
using DirectoryHelper.Helper;

namespace DirectoryHelper.ImportManager
{
  public class UserExcelImportTemplate
  {
    #region private Properties
    private bool m_ImportPublicNumber = false;
    private bool m_ImportInternalNumber = false;
    private bool m_ImportFaxNumber = false;
    private bool m_ImportInternalFaxNumber = false;
    private bool m_FaxForwarding = false;
    private bool m_ForwardToFaxClient = false;
    private bool m_EmailAddress = false;
    private bool m_DefaultUser = false;
    private bool m_callPermissionProfile = false;
    private bool m_featureProfile = false;
    /// <summary>
    /// Static, so every row object reads the manager given to the most recently constructed
    /// template, which need not be the one that created its own template.
    /// </summary>
    private static UserImportManager userImportManager;


    /// <summary>
    /// Filled by AddUser and read by AddExcelUsers in insertion order.
    /// </summary>
    private List<ExcelImportUser> m_ImportList;
    
    /// <summary>
    /// One row: trimmed text fields, IDs resolved from names when the row is added, and a SID
    /// resolved lazily.
    /// </summary>
    private class ExcelImportUser
    {
      public string Name;
      public string Password;
      public string Number;
      public string InternalNumber;
      public string FaxNumber;
      public string InternalFaxNumber;
      public string FaxForwarding;
      public string ForwardFaxClient;
      public string Email;
      public string NTAccount;
      public string Comment;
      public string VelvodexPhonePIN;
      public string VelvodexPhoneMac;
      public string VelvodexPhoneAutoLogin;
      public string SipUserId;
      public string SipUserName;
      public string SipPassword;
      public string MobileNumber;
      /// <summary>
      /// Each ID stays 0 when its name finds no match.
      /// </summary>
      public int DefaultUserId;
      public int CallPermissionProfileId;
      public int FeatureProfileId;
      public string CalendarAccessMailbox;
      public SecurityIdentifier SID;

      public ExcelImportUser()
      {
        DefaultUserId = 0;
        CallPermissionProfileId = 0;
        FeatureProfileId = 0;
      }

      /// <summary>
      /// Case-sensitive exact match against existing user names. The loop does not stop at a hit,
      /// so with duplicate names the last match wins.
      /// </summary>
      public void setDefaultUser(string defaultUser)
      {
        foreach (UserEntry userEntry in userImportManager.ExisitingUsers)
        {
          if (userEntry.Name.Equals(defaultUser))
          {
            this.DefaultUserId = userEntry.UserID;
          }
        }
      }

      /// <summary>
      /// Compares lower-cased texts, so Standard and STANDARD match the same profile. The last
      /// matching entry wins, and no match leaves 0.
      /// </summary>
      public void setCallPermissionProfile(string callPermissionProfile)
      {
        foreach (SWConfigDataClientLib.Proxies.ValueItem valueItem in userImportManager.Profiles.Values)
        {
          if (valueItem.Text.ToLower().Equals(callPermissionProfile.ToLower()))
          {
            this.CallPermissionProfileId = valueItem.KeyInt;
          }
        }
      }

      /// <summary>
      /// Same case-insensitive, last-match-wins lookup as setCallPermissionProfile, run over the
      /// feature profiles instead.
      /// </summary>
      public void setFeatureProfile(string featureProfile)
      {
        foreach (SWConfigDataClientLib.Proxies.ValueItem valueItem in userImportManager.FeatureProfiles.Values)
        {
          if (valueItem.Text.ToLower().Equals(featureProfile.ToLower()))
          {
            this.FeatureProfileId = valueItem.KeyInt;
          }
        }
      }

      /// <summary>
      /// Returns the cached SID if there is one. Otherwise a blank NTAccount gives null, and a name
      /// such as DOMAIN\jdoe is translated through Windows. Any exception is swallowed and returns
      /// null, and failures are not cached, so each later call tries again.
      /// </summary>
      public SecurityIdentifier GetSID()
      {
        if (SID != null)
          return SID;
        if (NTAccount == null || NTAccount.Trim().Length == 0)
          return null;
        try
        {
          System.Security.Principal.NTAccount userAccount = new NTAccount(NTAccount);
          if (userAccount.IsValidTargetType(typeof(SecurityIdentifier)))
          {
            SID = (SecurityIdentifier)userAccount.Translate(typeof(SecurityIdentifier));
            return SID;
          }
        }
        catch { }
        return null;
      }
    }
    #endregion //Properties
    #region public Properties

    public bool importPublicNumber
    {
      get { return m_ImportPublicNumber; }
      set { m_ImportPublicNumber = value; }
    }

    public bool importInternalNumber
    {
      get { return m_ImportInternalNumber; }
      set { m_ImportInternalNumber = value; }
    }

    public bool importFaxNumber
    {
      get { return m_ImportFaxNumber; }
      set { m_ImportFaxNumber = value; }
    }

    public bool importInternalFaxNumber
    {
      get { return m_ImportInternalFaxNumber; }
      set { m_ImportInternalFaxNumber = value; }
    }
    
    public bool FaxForwarding
    {
      get { return m_FaxForwarding; }
      set { m_FaxForwarding = value; }
    }

    public bool ForwardingToFaxClient
    {
      get { return m_ForwardToFaxClient; }
      set { m_ForwardToFaxClient = value; }
    }
    
    public bool EmailAddress
    {
      get { return m_EmailAddress; }
      set { m_EmailAddress = value; }
    }

    public bool DefaultUser
    {
      get { return m_DefaultUser; }
      set { m_DefaultUser = value; }
    }

    public bool CallPermissionProfile
    {
      get { return m_callPermissionProfile; }
      set { m_callPermissionProfile = value; }
    }

    public bool FeatureProfile
    {
      get { return m_featureProfile; }
      set { m_featureProfile = value; }
    }

    #endregion //Properties

    #region Constructor

    public UserExcelImportTemplate(UserImportManager userImportManager)
    {
      UserExcelImportTemplate.userImportManager = userImportManager;
      m_ImportList = new List<ExcelImportUser>();
    }
    #endregion //Constructor

    #region public methods

    /// <summary>
    /// Every string argument except calendarAccessMailbox is trimmed or cleaned, so each must be
    /// non-null. The default user and profile lookups run here, so the manager's user and profile
    /// lists must already be loaded.
    /// </summary>
    public void AddUser(String name,
                        String password,
                        String number,
                        String internalNumber,
                        String faxNumber,
                        String internalFaxNumber,
                        String faxForwarding,
                        String forwardFaxClient,
                        String email,
                        String ntAccount,
                        String comment,
                        String velvodexPhonePIN,
                        String velvodexPhoneMac,
                        String velvodexPhoneAutoLogin,
                        String sipUserId,
                        String sipUserName,
                        String sipPassword,
                        String mobileNumber,
                        String defaultUser,
                        String callPermissionProfile,
                        String featureProfile,
                        String calendarAccessMailbox)
    {

      ExcelImportUser ImportUser = new ExcelImportUser();
      ImportUser.Name = name.Trim();
      ImportUser.Password = password.Trim();
      ImportUser.Number = number.Trim();
      ImportUser.InternalNumber = internalNumber.Trim();
      ImportUser.FaxNumber = faxNumber.Trim();
      ImportUser.InternalFaxNumber = internalFaxNumber.Trim();
      ImportUser.FaxForwarding = faxForwarding.Trim();
      ImportUser.ForwardFaxClient = forwardFaxClient.Trim();
      ImportUser.Email = email.Trim();
      ImportUser.NTAccount = ntAccount.Trim();
      // Left unresolved here; GetSID translates NTAccount when AddExcelUsers passes the row on.
      ImportUser.SID = null;
      ImportUser.Comment = comment.Trim();
      ImportUser.VelvodexPhonePIN = velvodexPhonePIN.Trim();
      ImportUser.VelvodexPhoneMac = velvodexPhoneMac.Trim();
      ImportUser.VelvodexPhoneAutoLogin = velvodexPhoneAutoLogin.Trim();
      // The SIP user ID and name go through NameHelper.RemoveNonValidChars instead of Trim.
      ImportUser.SipUserId = NameHelper.RemoveNonValidChars(sipUserId);
      ImportUser.SipUserName = NameHelper.RemoveNonValidChars(sipUserName);
      ImportUser.SipPassword = sipPassword.Trim();
      ImportUser.MobileNumber = mobileNumber.Trim();
      ImportUser.setDefaultUser(defaultUser.Trim());
      ImportUser.setCallPermissionProfile(callPermissionProfile.Trim());
      ImportUser.setFeatureProfile(featureProfile.Trim());
      // Stored exactly as given, without trimming.
      ImportUser.CalendarAccessMailbox = calendarAccessMailbox;
      m_ImportList.Add(ImportUser);
    }

    /// <summary>
    /// Boolean.Parse accepts only true or false, ignoring case and surrounding white space, so text
    /// such as yes or 1 yields false. A null argument is not caught, which is why callers test
    /// IsNullOrEmpty first.
    /// </summary>
    private bool parseBoolean(string boolean)
    {
      try
      {
        return Boolean.Parse(boolean);
      }
      catch (FormatException)
      {
        return false;
      }
    }

    public void AddExcelUsers(UserImportManager importManager, BackgroundWorker worker)
    {
      // The row count is reported first with 0, then each row reports -1 with 1.
      worker.ReportProgress(0, m_ImportList.Count);
      foreach (ExcelImportUser ImportUser in m_ImportList)
      {
        // The fax client and auto login flags are true only for text that parses as true. The flag
        // before the PIN is true when no PIN was given. The total passed on is the full row count.
        importManager.addUser(ImportUser.Name,
                              ImportUser.Password,
                              true,
                              ImportUser.Number,
                              ImportUser.InternalNumber,
                              ImportUser.FaxNumber,
                              ImportUser.InternalFaxNumber,
                              ImportUser.FaxForwarding,
                              !String.IsNullOrEmpty(ImportUser.ForwardFaxClient) && this.parseBoolean(ImportUser.ForwardFaxClient),
                              ImportUser.GetSID(),
                              ImportUser.Email,
                              ImportUser.Comment,
                              string.IsNullOrEmpty(ImportUser.VelvodexPhonePIN),
                              ImportUser.VelvodexPhonePIN,
                              ImportUser.VelvodexPhoneMac,
                              !string.IsNullOrEmpty(ImportUser.VelvodexPhoneAutoLogin) && this.parseBoolean(ImportUser.VelvodexPhoneAutoLogin),
                              m_ImportList.Count,
                              true,
                              ImportUser.SipUserId,
                              ImportUser.SipUserName,
                              ImportUser.SipPassword,
                              true,
                              false,
                              !String.IsNullOrEmpty(ImportUser.MobileNumber),
                              ImportUser.MobileNumber,
                              ImportUser.DefaultUserId,
                              ImportUser.CallPermissionProfileId,
                              ImportUser.FeatureProfileId,
                              ImportUser.CalendarAccessMailbox,
                              importManager.DefaultInitialPasswordExpiration,
                              PasswordPolicyEnabled.NoTenant);
        worker.ReportProgress(-1, 1);
      }
    }
    #endregion //Methods
  }
}
