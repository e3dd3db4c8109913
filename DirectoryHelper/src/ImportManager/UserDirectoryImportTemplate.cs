/*
 * Imports user objects from an LDAP directory into a UserImportManager. The constructor loads
 * saved LDAP profiles from application settings into a table keyed by RootDN, and saveLdapProfiles
 * writes that table back. AddDirectoryUsers searches the subtree under RootEntry for users and
 * retries with a person filter when nothing matches. It hands each entry to addDirectoryUser,
 * which builds the user name from UserNameTemplate, reads only the attributes whose import flags
 * are set and calls importManager.addUser. Progress goes to the BackgroundWorker, first as 0 with
 * the result count, then as -1 with 1 per user.
 */
using DirectoryHelper.Dialogs;
using DirectoryHelper.Properties;
using SWConfigDataClientLib.Proxies.Users;
using System;
using System.Collections;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Security.Principal;
using System.ComponentModel;
using SWConfigDataSharedLib.Tracing;
using DirectoryHelper.Helper;

namespace DirectoryHelper.ImportManager
{
  public class UserDirectoryImportTemplate
  {
    private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SWCONFIG_ENG, typeof(UserDirectoryImportTemplate));

    #region private Properties

    /// <summary>
    /// Each import flag decides whether addDirectoryUser reads its directory attribute. While a
    /// flag is false, the value handed on is an empty string, or a null SID for the NT account.
    /// </summary>
    private bool m_ImportPublicNumber = false;
    private bool m_ImportFaxNumber = false;
    private bool m_bimportMobileNumber = false;
    private bool m_ImportEmailAddress = false;
    private bool m_ImportComment = false;
    private bool m_ImportNTAccount = false;
    private bool m_bforwardToFaxClient = false;
    /// <summary>
    /// Passed unchanged to addUser for every imported user, together with forwardToFaxClient.
    /// </summary>
    string m_sfaxForwarding = "";

    private DirectoryEntry m_RootEntry = null;
    /// <summary>
    /// Keyed by each profile's RootDN. Hashtable.Add throws on a duplicate key, so two stored
    /// profiles with the same RootDN make the constructor fail.
    /// </summary>
    protected Hashtable m_LdapProfiles;
    /// <summary>
    /// cn is always read first and kept when the chosen template's attributes are missing, so
    /// CommonName is also the fallback for the other templates.
    /// </summary>
    UserNameTemplate m_UserNameTemplate = UserNameTemplate.CommonName;

    #endregion //Properties

    #region public Properties

    public bool importPublicNumber
    {
      get { return m_ImportPublicNumber; }
      set { m_ImportPublicNumber = value; }
    }

    public bool importFaxNumber
    {
      get { return m_ImportFaxNumber; }
      set { m_ImportFaxNumber = value; }
    }
    
    public bool importMobileNumber
    {
      get { return m_bimportMobileNumber; }
      set { m_bimportMobileNumber = value; }
    }


    public bool importEmailAddress
    {
      get { return m_ImportEmailAddress; }
      set { m_ImportEmailAddress = value; }
    }
    
    public bool importComment
    {
      get { return m_ImportComment; }
      set { m_ImportComment = value; }
    }

    public bool importNTAccount
    {
      get { return m_ImportNTAccount; }
      set { m_ImportNTAccount = value; }
    }

    public String faxForwarding
    {
      get { return m_sfaxForwarding; }
      set {m_sfaxForwarding = value;}
    }

    public bool forwardToFaxClient
    {
      get { return m_bforwardToFaxClient; }
      set { m_bforwardToFaxClient = value; }
    }

    /// <summary>
    /// Returns the table itself, so entries added or removed through it are exactly what
    /// saveLdapProfiles later writes to settings.
    /// </summary>
    public Hashtable LDAPProfiles
    {
      get { return m_LdapProfiles; }
    }

    public DirectoryEntry RootEntry
    {
      get { return m_RootEntry; }
      set { m_RootEntry = value; }
    }

    public UserNameTemplate UserNameTemplate
    {
      get { return m_UserNameTemplate; }
      set { m_UserNameTemplate = value; }
    }
    #endregion //Properties

    #region Constructor

    public UserDirectoryImportTemplate()
    {
      // Settings are read at construction, so LDAPProfiles is already filled when the constructor
      // returns.
      initLdapProfiles();
    }
    #endregion //Constructor

    #region public Methods
    /// <summary>
    /// Reload pulls the persisted settings before LdapProviders is parsed from XML into profile
    /// objects.
    /// </summary>
    private void initLdapProfiles()
    {
      this.m_LdapProfiles = new Hashtable();

      DirectoryHelper.Properties.Settings directoryHelperSettings = new DirectoryHelper.Properties.Settings();
      directoryHelperSettings.Reload();

      foreach (LDAPProfile profile in LDAPProfile.fromXML(directoryHelperSettings.LdapProviders))
      {
        this.m_LdapProfiles.Add(profile.RootDN, profile);
      }
    }

    public void saveLdapProfiles()
    {
      // The array is filled in the table's enumeration order, which need not match the order in
      // which profiles were loaded or added.
      LDAPProfile[] profiles = new LDAPProfile[this.m_LdapProfiles.Count];
      int counter = 0;
      foreach (LDAPProfile profile in this.m_LdapProfiles.Values)
      {
        profiles[counter++] = profile;
      }

      DirectoryHelper.Properties.Settings directoryHelperSettings = new DirectoryHelper.Properties.Settings();
      // Reloading before the assignment means Save writes the latest persisted values for every
      // other setting alongside the new LdapProviders XML.
      directoryHelperSettings.Reload();
      directoryHelperSettings.LdapProviders = LDAPProfile.asXML(profiles);
      directoryHelperSettings.Save();
    }


    public void AddDirectoryUsers(UserImportManager importManager, BackgroundWorker worker)
    {

      DirectorySearcher directorySearcher;
      // With ImportOnlyUsersWithPhoneNumber, the filter also requires a telephoneNumber attribute
      // to be present.
      if (importManager.ImportOnlyUsersWithPhoneNumber)
        directorySearcher = new DirectorySearcher(RootEntry, "(&(objectCategory=user)(telephoneNumber=*))");
      else
        directorySearcher = new DirectorySearcher(RootEntry, "(objectCategory=user)");
      directorySearcher.SearchScope = SearchScope.Subtree;
      bool ldapUserFound = false;

      // Workaround System.OutOfMemory Exception with large AD-Structure
      directorySearcher.SizeLimit = 5000;
      // With both set, results are fetched in pages of 5000 and the search returns at most 5000
      // entries in total.
      directorySearcher.PageSize = 5000;
      // This result supplies the count used for progress and passed to each addUser call. The
      // foreach below runs the search again through a second FindAll.
      SearchResultCollection userResults = directorySearcher.FindAll();
      worker.ReportProgress(0, userResults.Count);
      foreach (SearchResult result in directorySearcher.FindAll())
      {
        // Set on the first hit, so the person fallback below runs only when the user search
        // returned nothing.
        ldapUserFound = true;
        DirectoryEntry dirUserEntry = result.GetDirectoryEntry();
        addDirectoryUser(importManager, dirUserEntry, userResults.Count);
        worker.ReportProgress(-1, 1);
      }

      //WORKAROUND! There are many LDAP directories with users not in "cn=Users" but directly under root,
      //but without "users" in the ObjectCategory. We have to find another Way for identify the user
      if (!ldapUserFound)
      {
        // The fallback searcher keeps the subtree scope but has no size limit or page size set.
        if (importManager.ImportOnlyUsersWithPhoneNumber)
          directorySearcher = new DirectorySearcher(RootEntry, "(&(objectClass=person)(telephonenumber=*))");
        else
          directorySearcher = new DirectorySearcher(RootEntry, "(objectClass=person)");
        directorySearcher.SearchScope = SearchScope.Subtree;
        userResults = directorySearcher.FindAll();
        // A new total is reported for the fallback search, replacing the count from the first
        // pass.
        worker.ReportProgress(0, userResults.Count);
        foreach (SearchResult result in directorySearcher.FindAll())
        {
          DirectoryEntry dirUserEntry = result.GetDirectoryEntry();
          addDirectoryUser(importManager, dirUserEntry, userResults.Count);
          worker.ReportProgress(-1, 1);
        }
      }
    }
    #endregion

    #region private Methods

    /// <summary>
    /// Each entry must carry a cn value, since cn is read and turned into a string before the
    /// template switch and serves as the default name.
    /// </summary>
    private void addDirectoryUser(UserImportManager importManager, DirectoryEntry dirUserEntry, int UserCount)
    {
      //Determine UserName
      string UserName = dirUserEntry.Properties["cn"].Value.ToString();
      // Example: with SNGN, sn Doe and givenname Jane give Doe, Jane, and if either attribute is
      // missing the cn value stays. CommonName has no case here and keeps cn.
      switch (m_UserNameTemplate)
      {
        case UserNameTemplate.sAMAccountName:
          if (dirUserEntry.Properties["sAMAccountName"].Value != null)
            UserName = dirUserEntry.Properties["sAMAccountName"].Value.ToString();
          break;
        case UserNameTemplate.SN:
          if (dirUserEntry.Properties["sn"].Value != null)
            UserName = dirUserEntry.Properties["sn"].Value.ToString();
          break;
        case UserNameTemplate.SNGN:
          if (dirUserEntry.Properties["sn"].Value != null && dirUserEntry.Properties["givenname"].Value != null)
            UserName = dirUserEntry.Properties["sn"].Value.ToString() + ", " + dirUserEntry.Properties["givenname"].Value.ToString();
          break;
      }
      //Determine Properties

      string PublicNumber = "";
      if (importPublicNumber)
        if (dirUserEntry.Properties["telephoneNumber"].Value != null)
          PublicNumber = dirUserEntry.Properties["telephoneNumber"].Value.ToString();
      string PublicFaxNumber = "";
      if (importFaxNumber)
        if (dirUserEntry.Properties["facsimileTelephoneNumber"].Value != null)
          PublicFaxNumber = dirUserEntry.Properties["facsimileTelephoneNumber"].Value.ToString();
      string MobileNumber = "";
      // Spaces are removed from the mobile number only, so +1 555 0100 becomes +15550100. The
      // other numbers are passed on as stored.
      if (importMobileNumber)
        if (dirUserEntry.Properties["mobile"].Value != null)
          MobileNumber = dirUserEntry.Properties["mobile"].Value.ToString().Replace(" ", "");
      string Email = "";
      if (importEmailAddress)
        if (dirUserEntry.Properties["mail"].Value != null)
          Email = dirUserEntry.Properties["mail"].Value.ToString();
      string Comment = "";
      if (importComment)
        if (dirUserEntry.Properties["description"].Value != null)
          Comment = dirUserEntry.Properties["description"].Value.ToString();
      SecurityIdentifier Identifier = null;
      // The presence check is on samAccountName, but the SID is built from the objectSID bytes
      // starting at offset 0.
      if (importNTAccount)
        if (dirUserEntry.Properties["samAccountName"].Value != null)
          Identifier = new SecurityIdentifier((byte[])dirUserEntry.Properties["objectSID"].Value, 0);
      // The flag before MobileNumber is true only when a mobile number was read. UserCount is the
      // total from the search that found this entry.
      importManager.addUser(UserName,
                            "",
                            true,
                            PublicNumber,
                            "",
                            PublicFaxNumber,
                            "",
                            faxForwarding,
                            forwardToFaxClient,
                            Identifier,
                            Email,
                            Comment,
                            true,
                            "",
                            "",
                            false,
                            UserCount,
                            false,
                            "",
                            "",
                            "",
                            true,
                            false,
                            !String.IsNullOrEmpty(MobileNumber),
                            MobileNumber,
                            0,
                            0,
                            0,
                            "",
                            importManager.DefaultInitialPasswordExpiration,
                            PasswordPolicyEnabled.NoTenant);

    }
    #endregion //Methods
  }
}
