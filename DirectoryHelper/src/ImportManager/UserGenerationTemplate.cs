/*
 * Generates a batch of users from prefixes and counters. For each index from 0 up to
 * NumberNewUsers, every postfix is its first value plus the index. Names, numbers, fax and mobile
 * numbers, email addresses and an optional Windows account are built this way and passed to
 * importManager.addUser, with one progress report per user. Each iteration also overwrites the
 * internal digit counts in the manager's shared UserDefaultValues.
 */
using System.Windows.Forms;
using System.Security.Principal;
using System.DirectoryServices;
using System.ComponentModel;
using SWConfigDataSharedLib.Tracing;

namespace DirectoryHelper.ImportManager
{
  public class UserGenerationTemplate
  {
    private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SWCONFIG_ENG, typeof(UserGenerationTemplate));

    public string NamePrefix;
    public int FirstPostfix;
    public int NumberNewUsers;

    public bool GenerateNumber;
    public string NumberPrefix;
    public int InternalNumberPrefix;
    public long FirstNumberPostFix;

    public bool GenerateFaxNumber;
    public bool FaxNumberPostFixIsEmpty;
    public string FaxNumberPrefix;
    public int InternalFaxNumberPrefix;
    public long FirstFaxNumberPostFix;

    public bool EnableMobileExtensionNumber;
    public string NumberMobilePhone;
    public int NumberMobilePhonePostNumber;

    public bool AssignUserEmailAddress;
    public string UserEmailPrefix;
    public string UserEmailDomain;
    public int UserEmailFirstPostfix;

    public bool AssignWindowsUser;
    public string NTDomain;
    public string NTNamePrefix;
    public int NTNameFirstPostfix;

    public void AddUsers(UserImportManager importManager, BackgroundWorker worker)
    {
      // The zero-padding width of the name postfix depends on existing plus new users. For
      // example, 40 existing and 70 new give 110, so d3 turns postfix 7 into 007. Totals up to 9
      // keep d3, and totals from 10 to 99 use d2.
      int LastUserId = importManager.ExisitingUsers.Count + NumberNewUsers;
      string FormatSpec = "d3";
      if (LastUserId > 9) FormatSpec = "d2";
      if (LastUserId > 99) FormatSpec = "d3";
      if (LastUserId > 999) FormatSpec = "d4";
      if (LastUserId > 9999) FormatSpec = "d5";

      for (int iCounter = 0; iCounter < NumberNewUsers; iCounter++)
      {
        // User Name
        string UserName = string.Format ("{0}{1:" + FormatSpec + "}", NamePrefix, (FirstPostfix + iCounter));

        // NT Name
        string FullNTName = string.Format ("{0}\\{1}{2}", NTDomain, NTNamePrefix, (NTNameFirstPostfix + iCounter));

        // Number
        string Number = string.Empty;
        string InternalNumber = string.Empty;

        // Fax
        string FaxNumber = string.Empty;
        string InternalFaxNumber = string.Empty;

        string Email = string.Empty;
        string mobileNumber = string.Empty;
        SecurityIdentifier NTAccount = null;

        //Internal number and extension number for fax is a combination of prefix and phone number postfix
        int Numberpostfixlength = (FirstNumberPostFix + iCounter).ToString().Length;
        int faxNumberpostfixlength = (FirstFaxNumberPostFix+iCounter).ToString().Length;

        // The digit count is that of the current number postfix: a first postfix of 98 at index 2
        // gives 100, so 3 digits. The count is rewritten for every user.
        importManager.UserDefaultValues.DigitsOfInternalNumber = Numberpostfixlength;
        importManager.UserDefaultValues.DigitsOfInternalFaxNumber = faxNumberpostfixlength;

        // Check if Number and Fax Number are enabled.
        if (GenerateNumber)
          Number = string.Format ("{0}{1}", NumberPrefix, (FirstNumberPostFix + iCounter));				
	      else 
          Number = string.Format ("{0}", (FirstNumberPostFix + iCounter));
        
        // Internal numbers are the prefix followed by the same postfix, so prefix 1 with postfix
        // 205 gives 1205. A prefix of 0 or less leaves them empty.
        if (InternalNumberPrefix > 0) 
				  InternalNumber = string.Format ("{0}{1}", InternalNumberPrefix, (FirstNumberPostFix + iCounter));

        if (InternalFaxNumberPrefix > 0)
          InternalFaxNumber = string.Format("{0}{1}", InternalFaxNumberPrefix, (FirstFaxNumberPostFix + iCounter));
        
        if (EnableMobileExtensionNumber)
          mobileNumber = string.Format ("{0}{1}", NumberMobilePhone, (NumberMobilePhonePostNumber + iCounter));
        
        // With GenerateFaxNumber the prefix is prepended. Otherwise the bare postfix is used,
        // unless FaxNumberPostFixIsEmpty is set, which leaves the fax number empty.
        if (GenerateFaxNumber)
          FaxNumber = string.Format ("{0}{1}", FaxNumberPrefix, (FirstFaxNumberPostFix + iCounter));
        else if (!this.FaxNumberPostFixIsEmpty)
          FaxNumber = string.Format ("{0}", (FirstFaxNumberPostFix + iCounter));
        
        // The domain is appended directly after the counter, so it must carry its own separator.
        if (AssignUserEmailAddress)
          Email = string.Format ("{0}{1}{2}", UserEmailPrefix, (UserEmailFirstPostfix + iCounter), UserEmailDomain);
        
        // A failed translation is traced and the user is still added, with a null SID.
        if (AssignWindowsUser) {
          NTAccount account;
          try {
            account = new NTAccount (FullNTName);
	          if (account.IsValidTargetType(typeof(SecurityIdentifier))) {
              NTAccount = (SecurityIdentifier)account.Translate (typeof(SecurityIdentifier));
	          }
          }
          catch (System.Exception ex) {
            account = null;
            NTAccount = null;
            ClassTrace.TraceInfo ("AddUsers", "Validating NTAccount failed for {0}, Exception: {1}", FullNTName, ex.Message);
          }
        }
        // LastUserId is passed on as the total count. This method sends no initial total to the
        // worker, only one report per user.
        importManager.addUser(
          UserName,
          "",
          this.GenerateNumber,
          Number,
          !string.IsNullOrEmpty (InternalNumber) ? InternalNumber : "",
          FaxNumber,
          !string.IsNullOrEmpty (InternalFaxNumber) ? InternalFaxNumber : "",
          "",
          true,
          NTAccount,
          Email,
          string.Empty,
          true,
          string.Empty,
          string.Empty,
          true,
          LastUserId,
          true,
          string.Empty,
          string.Empty,
          string.Empty,
          true,
          true,
          this.EnableMobileExtensionNumber,
          mobileNumber,
          0,
          0, 
          0,
          "",
          false,
          SWConfigDataClientLib.Proxies.Users.PasswordPolicyEnabled.NoTenant);
        worker.ReportProgress(-1, 1);
      }
    }
  }
}
