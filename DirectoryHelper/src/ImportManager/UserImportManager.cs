/*
 * Stages user accounts for import and then writes them to the configuration server through the
 * SWConfigDataClientLib proxies. The constructor loads lookup data once: locations, the everyone
 * group, value lists and default profile IDs. addUser builds each AdvancedUserEntry, queues it in
 * userEnum and advancedUserEntryCollection, and stores its UserNumbers in userNumbersTable under
 * the user name. importUser then creates one queued user through userImportEnum, attaches numbers,
 * files and fax settings, and records the result. addUser must run for a name before importUser,
 * GenerateReport or getUserNumbers look that name up. The template user and the static fax
 * settings are shared state that shape every staged user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using DirectoryHelper.Models;

using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PhoneClient;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.Admin;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Globalization;

using DirectoryHelper.Helper;
using System.Text.RegularExpressions;
using CommonLoginLib;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.FaxClient;

namespace DirectoryHelper.ImportManager
{
    public class UserImportManager
    {
        /// <summary>
        /// Trace source for this class; addUser reports skipped, duplicate and failed users through
        /// it instead of throwing.
        /// </summary>
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.ServiceOperation, typeof(UserImportManager));

        protected SWConfigDataClientLib.LibManager libManager;
        protected string resultString;
        protected SWConfigDataSharedLib.Exceptions.SBaseException resultException;
        /// <summary>
        /// Local staging list filled by addUser; addUser checks it for duplicate names and PINs, so
        /// later calls in the same session also see users queued earlier.
        /// </summary>
        protected SWConfigDataClientLib.Proxies.Users.UserEnum userEnum;
        /// <summary>
        /// Cleared at the start of every importUser call so that it holds only the user being
        /// written, which makes PrimaryCollection[0] that user.
        /// </summary>
        protected SWConfigDataClientLib.Proxies.Users.UserEnum userImportEnum;
        /// <summary>
        /// Users that already exist on the server, loaded with the "%" name filter; used for
        /// duplicate name and PIN checks and to raise UserCount when PIN length is chosen.
        /// </summary>
        protected SWConfigDataClientLib.Proxies.Users.UserEnum existingUsersEnum;
        protected SWConfigDataClientLib.Proxies.PhoneClient.PhoneClientFacade phoneClientFacade;
        protected SWConfigDataClientLib.Proxies.InternalNumbers.InternalNumberEnum internalNumberEnum;
        protected SWConfigDataClientLib.Proxies.PublicNumbers.PublicNumberEnum publicNumberEnum;
        protected SWConfigDataClientLib.Proxies.Locations.LocationEnum locationEnum;
        protected SWConfigDataClientLib.Proxies.Admin.NumberRangeAdminViewPrimaryCollection numberRanges;
        /// <summary>
        /// Server-side entries written by importUser; GenerateReport reads this list, and
        /// clearSuccessfullyImported leaves it untouched.
        /// </summary>
        protected List<SWConfigDataClientLib.Proxies.Users.UserEntry> successfullImported;
        /// <summary>
        /// The staged entries behind each successful import; clearSuccessfullyImported uses them to
        /// take those users out of userEnum and then empties the list.
        /// </summary>
        protected List<SWConfigDataClientLib.Proxies.Users.UserEntry> lastSuccessfillyImported;
        protected SWConfigDataClientLib.Proxies.Groups.GroupEnum everyoneGroupEnum;
        protected Boolean importOnlyUsersWithPhoneNumber;
        protected UserDefaultValues userDefaultValues;
        protected SWConfigDataClientLib.Proxies.ValueListCollection valueListCollection;
        /// <summary>
        /// Maps user name to UserNumbers; addUser fills it, and importUser,
        /// addFaxClientLocalSettingsForTestUser, GenerateReport and getUserNumbers read it by name,
        /// getting null for a name that was never added.
        /// </summary>
        protected Hashtable userNumbersTable;

        /// <summary>
        /// When m_bGenerateRandomAvatar is set, importUser overwrites this path with a newly
        /// generated bitmap for each user, sized within the min and max bounds below.
        /// </summary>
        protected string m_sAvatarBitmapPath = null;
        protected bool m_bGenerateRandomAvatar = false;
        protected int m_iAvatarBitmapMaxWidth;
        protected int m_iAvatarBitmapMaxHeight;
        protected int m_iAvatarBitmapMinWidth;
        protected int m_iAvatarBitmapMinHeight;


        /// <summary>
        /// Static, so every instance shares these values; in addUser, when an *Enabled flag is
        /// true, the stored value replaces the argument passed for that user.
        /// </summary>
        protected static bool m_bForwardToFaxClient = false;
        protected static bool m_bForwardToFaxClientEnabled = false;
        protected static string m_sFaxForwarding = null;
        protected static bool m_bFaxForwardingEnabled = false;


        /// <summary>
        /// User name mapped to (mailbox name, whether HasMailbox returned a mailbox ID); addUser
        /// keeps the first entry for a name and ignores later ones.
        /// </summary>
        public Dictionary<string, KeyValuePair<String, bool>> calendarAccessMailboxes;

        internal DirectoryHelper.Properties.Settings Settings;

        public Boolean allowObleRo;
        public Boolean generatePIN;
        public Boolean emailNotification;
        public String DefaultObleRoPIN;
        public String protocol;
        public int ImportRun;

        internal SWConfigDataClientLib.Proxies.Admin.AdminFacade m_AdminFacade;
        internal SWConfigDataClientLib.Proxies.Users.UserEntry canonicalDialUser;
        internal SWConfigDataClientLib.Proxies.Users.UserEnum canonicalDialUserEnum;
        /// <summary>
        /// Cryptographic generator behind NextRandomNumber, which produces the random phone PINs.
        /// </summary>
        private System.Security.Cryptography.RandomNumberGenerator random;

        public UserDefaultValues UserDefaultValues
        {
            get { return this.userDefaultValues; }
        }

        internal string AvatarBitmapPath
        {
            set { m_sAvatarBitmapPath = value; }
        }

        internal bool GenerateRandomAvatar
        {
            set { m_bGenerateRandomAvatar = value; }
        }


        internal int AvatarBitmapMaxWidth
        {
            set { m_iAvatarBitmapMaxWidth = value; }
        }

        internal int AvatarBitmapMaxHeight
        {
            set { m_iAvatarBitmapMaxHeight = value; }
        }

        internal int AvatarBitmapMinWidth
        {
            set { m_iAvatarBitmapMinWidth = value; }
        }

        internal int AvatarBitmapMinHeight
        {
            set { m_iAvatarBitmapMinHeight = value; }
        }

        /// <summary>
        /// These setters write the static fields above, so a value set through one instance also
        /// applies to addUser on every other instance.
        /// </summary>
        internal bool forwardToFaxClient
        {
            set { m_bForwardToFaxClient = value; }
        }

        internal bool forwardToFaxClientEnabled
        {
            set { m_bForwardToFaxClientEnabled = value; }
        }

        internal string faxForwarding
        {
            set { m_sFaxForwarding = value; }
        }

        internal bool faxForwardingEnabled
        {
            set { m_bFaxForwardingEnabled = value; }
        }

        /// <summary>
        /// Clone and raw configuration blob of the template user picked by SetDefaultUser;
        /// SetDefaultUser(0) nulls only m_DefaultUser, and importUser applies m_Blob only while
        /// m_DefaultUser is not null.
        /// </summary>
        private SWConfigDataClientLib.Proxies.Users.UserEntry m_DefaultUser;
        private Byte[] m_Blob = null;
        public enum ImportSources { Directory, Excel, Test };
        public ImportSources ImportSource;

        /// <summary>
        /// Stored as a short in FaxForwardingEntry.Type; importUser compares against
        /// ForwardToFaxClient to decide whether a test user gets local fax client settings.
        /// </summary>
        private enum FaxForwardingType
        {
            ForwardToFaxClient = 0,
            ForwardToMail = 1,
            ForwardToPrinter = 2
        }
        

        /// <summary>
        /// Cache for ServerDefaultVoiceMailFile: null means not fetched yet, and "" is cached after
        /// a failed fetch so the server is not asked again.
        /// </summary>
        private string defaultVoiceMailFile;

        private UserGenerationTemplate m_UserGenerationTemplate;

        public UserGenerationTemplate UserGenerationTemplate
        {
            get { return m_UserGenerationTemplate; }
            set { m_UserGenerationTemplate = value; }
        }

        private UserDirectoryImportTemplate m_UserDirectoryImportTemplate;

        public UserDirectoryImportTemplate UserDirectoryImportTemplate
        {
            get { return m_UserDirectoryImportTemplate; }
            set { m_UserDirectoryImportTemplate = value; }
        }

        private UserExcelImportTemplate m_UserExcelImportTemplate;

        public UserExcelImportTemplate UserExcelImportTemplate
        {
            get { return m_UserExcelImportTemplate; }
            set { m_UserExcelImportTemplate = value; }
        }

        public Boolean DefaultInitialPasswordExpiration;


        public SWConfigDataClientLib.Proxies.Users.UserEntrySortableCollection ExisitingUsers
        {
            get
            {
                // Loads all users ordered by name, but only when the local collection is empty, so
                // an empty result repeats the query on the next access; each access returns a
                // newly created sortable collection.
                SWConfigDataClientLib.Data.OrderByList all = new SWConfigDataClientLib.Data.OrderByList();
                all.Add(new SWConfigDataClientLib.Data.OrderBy("Name"));

                if (this.existingUsersEnum.PrimaryCollection.Count == 0)
                {
                    this.existingUsersEnum.ExecuteNameFilter("%", all);

                }

                return this.existingUsersEnum.PrimaryCollection.CreateSortableFilterCollection();
            }
        }

        public SWConfigDataClientLib.Proxies.Users.UserEntrySortableCollection GetExisitingUsersWithPrefix(string prefix)
        {
            SWConfigDataClientLib.Data.OrderByList all = new SWConfigDataClientLib.Data.OrderByList();
            all.Add(new SWConfigDataClientLib.Data.OrderBy("Name"));
            // The "%" wildcard is appended to the prefix, so "Sm" becomes the filter "Sm%".
            this.existingUsersEnum.ExecuteNameFilter(prefix + "%", all);

            return this.existingUsersEnum.PrimaryCollection.CreateSortableFilterCollection();
        }

        public void ClearExistingUserList()
        {
            // Goes through the ExisitingUsers getter, which first runs the full query if the local
            // collection is empty, and clears the sortable collection it returns.
            this.ExisitingUsers.Clear();
        }

        public void RemoveAllExistingUsers()
        {
            // RemoveAll is followed by Update on the same enum, so the removal is submitted
            // through the proxy and does not stay in the local collection only.
            this.existingUsersEnum.PrimaryCollection.RemoveAll();
            this.existingUsersEnum.Update();
        }
        public List<SWConfigDataClientLib.Proxies.Users.UserEntry> SuccessfullyImportedUserEntries
        {
            get { return this.successfullImported; }
        }

        public SWConfigDataClientLib.Proxies.ValueList Profiles
        {
            get
            {
                // Value lists are indexed by the enum member's name as a string; the constructor
                // requested exactly these four lists, Location, Group, CallPermissionProfile and
                // FeatureAccessProfile.
                return this.valueListCollection[SWConfigDataClientLib.Proxies.Users.ValueLists.CallPermissionProfile.ToString()];
            }
        }

        public SWConfigDataClientLib.Proxies.ValueList FeatureProfiles
        {
            get
            {
                return this.valueListCollection[SWConfigDataClientLib.Proxies.Users.ValueLists.FeatureAccessProfile.ToString()];
            }
        }

        public SWConfigDataClientLib.Proxies.ValueList Locations
        {
            get { return this.valueListCollection[SWConfigDataClientLib.Proxies.Users.ValueLists.Location.ToString()]; }
        }

        public SWConfigDataClientLib.Proxies.ValueList Groups
        {
            get { return this.valueListCollection[SWConfigDataClientLib.Proxies.Users.ValueLists.Group.ToString()]; }
        }


        public Boolean ImportOnlyUsersWithPhoneNumber
        {
            get { return this.importOnlyUsersWithPhoneNumber; }
            set { this.importOnlyUsersWithPhoneNumber = value; }
        }

        protected List<AdvancedUserEntry> advancedUserEntryCollection =
            new List<AdvancedUserEntry>();

        public List<AdvancedUserEntry> NewUserList
        {
            get { return this.advancedUserEntryCollection; }
        }

        private Dictionary<String, int> defaultUsers = new Dictionary<string, int>();

        public void SetDefaultUser(int UserID)
        {
            // ID 0 means no template user: m_DefaultUser becomes null and addUser and importUser
            // fall back to built-in defaults, while m_Blob keeps its last value.
            if (UserID == 0)
            {
                m_DefaultUser = null;
                return;
            }
            SWConfigDataClientLib.Proxies.Users.UserEnum defaultUserEnum = libManager.GetUserEnum();
            defaultUserEnum.ExecuteIDFilter(UserID);  
            // The template is taken only on exactly one match; with no match, the previously
            // selected m_DefaultUser and m_Blob stay in effect.
            if (defaultUserEnum.PrimaryCollection.Count == 1)
            {
                m_DefaultUser = defaultUserEnum.PrimaryCollection[0].Clone();
                m_Blob = defaultUserEnum.PrimaryCollection[0].GetUserConfigData();
            }
            // The looked-up user is cleared from the temporary enum after its clone and blob have
            // been copied.
            defaultUserEnum.PrimaryCollection.Clear();
        }

        public SWConfigDataClientLib.Proxies.Users.UserEntry DefaultUser
        {
            get
            {
                return m_DefaultUser;
            }
        }

        public UserImportManager(SWConfigDataClientLib.LibManager LibManager)
        {
            // Reads application settings; CDS connection values, Subject and EMailTemplate are
            // read from fresh Settings instances in other methods.
            Settings = new DirectoryHelper.Properties.Settings();

            this.userNumbersTable = new Hashtable();

            this.libManager = LibManager;
            this.existingUsersEnum = libManager.GetUserEnum();
            this.userEnum = libManager.GetUserEnum();
            this.phoneClientFacade = libManager.GetPhoneClientFacade();
            this.userImportEnum = libManager.GetUserEnum();
            this.internalNumberEnum = libManager.GetInternalNumberEnum();
            this.publicNumberEnum = libManager.GetPublicNumberEnum();
            this.locationEnum = libManager.GetLocationEnum();
            // Locations are loaded only here; GetAllLocations, the default location used for
            // UserNumbers and detection by telephone number all read this local collection.
            this.locationEnum.ExecuteAllFilter(new SWConfigDataClientLib.Data.OrderByList());
            this.everyoneGroupEnum = libManager.GetGroupEnum();
            // Loads only the everyone group(s), so isEveryoneGroup can answer by local primary-key
            // lookup.
            this.everyoneGroupEnum.ExceuteEveryoneGroupFilter(true, new SWConfigDataClientLib.Data.OrderByList());
            this.successfullImported = new List<SWConfigDataClientLib.Proxies.Users.UserEntry>();
            this.lastSuccessfillyImported = new List<SWConfigDataClientLib.Proxies.Users.UserEntry>();
            this.calendarAccessMailboxes = new Dictionary<string, KeyValuePair<String, Boolean>>();

            this.protocol = "";

            this.allowObleRo = true;
            this.generatePIN = true;
            this.emailNotification = true;
            this.DefaultObleRoPIN = "";

            this.random = System.Security.Cryptography.RandomNumberGenerator.Create();

            this.canonicalDialUserEnum = libManager.GetUserEnum();
            this.m_AdminFacade = libManager.GetAdminFacade();

            this.canonicalDialUser = null;

            SWConfigDataClientLib.Proxies.Users.ValueLists requestedValueLists =
                SWConfigDataClientLib.Proxies.Users.ValueLists.Location |
                SWConfigDataClientLib.Proxies.Users.ValueLists.Group |
                SWConfigDataClientLib.Proxies.Users.ValueLists.CallPermissionProfile |
                SWConfigDataClientLib.Proxies.Users.ValueLists.FeatureAccessProfile;
            // Fetches the four value lists in one call by combining flag values; the Profiles,
            // FeatureProfiles, Locations and Groups properties index into this collection.
            this.valueListCollection = this.userEnum.getValueLists(requestedValueLists);

            this.userDefaultValues = new UserDefaultValues();

            SWConfigDataClientLib.Proxies.GlobalConfig.GlobalConfigItems globalConfigEnum = LibManager.GetGlobalConfigItems();

            this.userDefaultValues.FeatureProfileID = globalConfigEnum.DefaultFeatureProfileID;
            this.userDefaultValues.AdminProfileID = globalConfigEnum.DefaultAdminProfileID;
            this.userDefaultValues.ProfileID = globalConfigEnum.DefaultCallAccessProfileID;
            // Internal voice and fax numbers default to 3 digits; callers can change these on
            // UserDefaultValues before staging users.
            this.userDefaultValues.DigitsOfInternalNumber = 3;
            this.userDefaultValues.DigitsOfInternalFaxNumber = 3;
            // The global config object is released once the three default profile IDs have been
            // copied out.
            globalConfigEnum.FreeForReuse();

            SWConfigDataClientLib.Proxies.GlobalConfig.GlobalConfigEntry globalConfigEntry = LibManager.GetGlobalConfigEntry();
            // Any positive server value turns on initial password expiration by default.
            this.DefaultInitialPasswordExpiration = globalConfigEntry.DefaultInitialPasswordExpiration > 0;     
        }

        /// <summary>
        /// Returns a uniform value in 0..maxValue-1 by rejection sampling; for maxValue 0 or below
        /// it returns 0 without drawing.
        /// </summary>
        private int NextRandomNumber(int maxValue)
        {
            if (maxValue <= 0)
                return 0;

            byte[] buffer = new byte[4];
            // limit is the largest multiple of maxValue that fits in a uint; e.g. maxValue 9999
            // gives remainder 6834 and limit 4294960461, so draws at or above it are redrawn and
            // each remainder stays equally likely.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxValue);
            uint value;
            do
            {
                this.random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);

            return (int)(value % (uint)maxValue);
        }

        public UserNumbers getUserNumbers(String name)
        {
            // Hashtable's indexer returns null for an unknown name, so callers get null rather
            // than an exception.
            return (UserNumbers)this.userNumbersTable[name];
        }

        public Boolean isEveryoneGroup(int GroupID)
        {
            // GetObjectByPrimaryKey throws SArgumentException when the ID is not among the loaded
            // everyone groups; that case maps to false, and any other exception propagates.
            try
            {
                this.everyoneGroupEnum.GetObjectByPrimaryKey(GroupID);
                return true;
            }
            catch (SArgumentException)
            {
                return false;
            }
        }

        public void clearNewUsers()
        {
            // Drops every staged user and its numbers, then reloads the existing users so later
            // duplicate checks see users created by earlier imports.
            userNumbersTable.Clear();
            this.userEnum.Clear();
            this.advancedUserEntryCollection.Clear();
            this.existingUsersEnum.Clear();
            this.existingUsersEnum.ExecuteNameFilter("%", new SWConfigDataClientLib.Data.OrderByList());
        }

        public SWConfigDataClientLib.Proxies.Admin.NumberRangeAdminViewPrimaryCollection GetAllNumberRanges()
        {
            // Fetched once and cached for the lifetime of the manager; later calls never refresh
            // it.
            if (numberRanges == null)
            {
                SWConfigDataClientLib.Proxies.Admin.AdminFacade admin = libManager.GetAdminFacade();
                this.numberRanges = admin.GetNumberRangeAdminView1();
                admin.FreeForReuse();
            }
            return this.numberRanges;
        }

        #region Add user functions

        public void addUser(String name,
            String password,
            Boolean generatePublicNumber,
            String number,
            String internalNumber,
            String faxnumber,
            String internalFaxNumber,
            String faxForwarding,
            Boolean forwardToFaxClient,
            SecurityIdentifier NTAccountSID,
            String EMailAddr,
            String Comment,
            Boolean generateObleRoPin,
            String ObleRoPin,
            String velvodexPhoneMac,
            Boolean velvodexPhoneAutoLogin,
            int UserCount,
            Boolean enableSIPLogin,
            String SipUserId,
            String SipUserName,
            String SipPassword,
            Boolean enableIpPbxLogin,
            Boolean generatingTestUsers,
            Boolean enableMobileExtentionNumber,
            String numberMobilePhone, 
            int defaultUserId,
            int callPermissionProfileId,
            int featureProfileId,
            String exchangeMailbox,
            Boolean passwordExpired,
            PasswordPolicyEnabled passwordPolicy)
        {
            // Only stages the user locally: the entry goes into advancedUserEntryCollection and
            // userEnum and its numbers into userNumbersTable, and nothing is written to the server
            // until importUser is called for it.
            ClassTrace.TraceVerbose("addUser", "{0}", name);

            AdvancedUserEntry userEntry = new AdvancedUserEntry();
            userEntry.SetDefaultValues();

            String username = name;

           //If the user import is from EXCEL and the user wants to configure settings based on an existing user
            if (UserExcelImportTemplate != null && UserExcelImportTemplate.DefaultUser)
		        {
                SetDefaultUser(defaultUserId);
                if (defaultUserId != 0 && !defaultUsers.ContainsKey(name))
                    defaultUsers.Add(name,defaultUserId);
                }

            // Both numbers are normalised before use as PIN digits, location detection and input
            // to UserNumbers.
            number = NumberHelper.removeNonValidChars(number);
            faxnumber = NumberHelper.removeNonValidChars(faxnumber);

            // UserCount counts existing users as well, so the PIN length below reflects the total
            // user population.
            UserCount = UserCount + this.existingUsersEnum.PrimaryCollection.Count;

            // A name already on the server or already staged is skipped with a warning and gets no
            // userNumbersTable entry.
            if (!this.existingUsersEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(username) &&
                !this.userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(username))
            {
                userEntry.Name = username;
                userEntry.Comment = Comment;
                userEntry.AutoLogin = allowObleRo;

                // A supplied password turns on IpPbx login; the enableIpPbxLogin branch further
                // down sets the final IpPbxLoginAllowed value.
                if (!string.IsNullOrEmpty(password))
                {
                    userEntry.IpPbxLoginAllowed = true;
                    userEntry.IpPbxPasswordDecrypted = password;
                }

                if (generateObleRoPin)
                {
                    // PIN width grows with UserCount: up to 1000 users four digits ("d4", draw
                    // below 9999), above 1000 five, above 10000 six; e.g. a draw of 42 formats as
                    // "0042".
                    String digits = "d4";
                    int digitsField = 9999;

                    String phonePinExtension;

                    // first look for last digits of the private number
                    if ((number.Length - 4) > 0)
                        phonePinExtension = number.Substring(number.Length - 4);
                    else if ((number.Length - 3) > 0)
                        phonePinExtension = number.Substring(number.Length - 3);
                    else
                        phonePinExtension = "";

                    if (UserCount > 1000)
                    {
                        digits = "d5";
                        digitsField = 99999;

                        if ((number.Length - 5) > 0)
                            phonePinExtension = number.Substring(number.Length - 4);
                        else
                            phonePinExtension = "";
                    }

                    if (UserCount > 10000)
                    {
                        digits = "d6";
                        digitsField = 999999;

                        if ((number.Length - 6) > 0)
                            phonePinExtension = number.Substring(number.Length - 5);
                        else
                            phonePinExtension = "";
                    }

                    if (generateObleRoPin || phonePinExtension.Length == 0)
                    {
                        int count;
                        userEntry.ObleRoPin = NextRandomNumber(digitsField).ToString(digits);
                        // Redraws while the PIN is already used by an existing or staged user, for
                        // at most 100 attempts, after which the last draw is kept as it is.
                        for (count = 0; (this.existingUsersEnum.PrimaryCollection.ContainsEntryInLocalCollectionByObleRoPin(userEntry.ObleRoPin) ||
                            this.userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByObleRoPin(userEntry.ObleRoPin)) && count < 100; count++)
                        {
                            userEntry.ObleRoPin = NextRandomNumber(digitsField).ToString(digits);
                        }
                    }
                    else
                        userEntry.ObleRoPin = phonePinExtension;
                }
                else
                {
                    // Without PIN generation, an empty ObleRoPin argument leaves the entry's
                    // default PIN in place.
                    if (!String.IsNullOrEmpty(ObleRoPin))
                        userEntry.ObleRoPin = ObleRoPin;
                }

                if (!string.IsNullOrEmpty(velvodexPhoneMac))
                {
                    // A phone MAC forces auto-login for that device; without one the
                    // velvodexPhoneAutoLogin flag decides.
                    userEntry.AutoLogin = true;
                    userEntry.AutoLoginPhone = velvodexPhoneMac;
                }
                else
                    userEntry.AutoLogin = velvodexPhoneAutoLogin;

                if(enableMobileExtentionNumber)
                {
                    userEntry.MobileExtensionEnabled = enableMobileExtentionNumber;
                    userEntry.NumberMobilePhone = numberMobilePhone;
                }


                // Runs before EMailAddr is taken from the argument, so it works on the entry's
                // default address; importUser calls SetUserEMailAddress again with the final
                // address.
                SetUserEMailAddress(userEntry);
                userEntry.EMailAddr = EMailAddr;
                
                // Starts from an empty forwarding list so only the entries built below are
                // present.
                if (userEntry.FaxForwardingEntryCollection.Count > 0)
                {
                    userEntry.FaxForwardingEntryCollection.RemoveAll();
                }
                
                if (m_bForwardToFaxClientEnabled)
                {
                    forwardToFaxClient = m_bForwardToFaxClient;
                }

                if (forwardToFaxClient)
                {
                    FaxForwardingEntry faxForwardingEntry = new FaxForwardingEntry();
                    faxForwardingEntry.Type = (short)FaxForwardingType.ForwardToFaxClient;
                    faxForwardingEntry.UserID = userEntry.UserID;
                    userEntry.FaxForwardingEntryCollection.Add(faxForwardingEntry);
                }

                if (m_bFaxForwardingEnabled)
                {
                    faxForwarding = m_sFaxForwarding;
                }

                // Only the values "PDF", "TIFF" and "TIFF+PDF" add a mail forwarding, sent to the
                // user's EMailAddr with the format kept in Data; any other value adds nothing.
                if ((!String.IsNullOrEmpty(faxForwarding)) && (faxForwarding.Equals("PDF") || faxForwarding.Equals("TIFF") || faxForwarding.Equals("TIFF+PDF"))) //FaxForwardToMail
                {
                    FaxForwardingEntry faxForwardingEntry = new FaxForwardingEntry();
                    faxForwardingEntry.Type = (short)FaxForwardingType.ForwardToMail;
                    faxForwardingEntry.UserID = userEntry.UserID;
                    faxForwardingEntry.Address = userEntry.EMailAddr;
                    faxForwardingEntry.Data = faxForwarding;
                    userEntry.FaxForwardingEntryCollection.Add(faxForwardingEntry);
                }

                // Baseline call settings; when a template user is set, most of these are
                // overwritten further down.
                userEntry.Locked = false;
                userEntry.NewVoicemail = 0;
                userEntry.FaxType = FaxType.IpPbx;
                userEntry.CodecG711 = true;
                userEntry.CodecG729 = true;
                userEntry.CodecT38 = false;
                userEntry.ConferenceUser = false;
                userEntry.SIPAuthMode = SIPAuthMode.OnlyStrongAuth;

                // SIP login is turned on only when the flag is set and user ID, user name and
                // password are all non-empty; the IDs are passed through
                // NameHelper.RemoveNonValidChars.
                if (enableSIPLogin && !String.IsNullOrEmpty(SipUserId) && !String.IsNullOrEmpty(SipUserName) && !String.IsNullOrEmpty(SipPassword))
                {
                    userEntry.SIPLoginAllowed = true;
                    userEntry.SipUserId = NameHelper.RemoveNonValidChars(SipUserId);
                    userEntry.SipUsername = NameHelper.RemoveNonValidChars(SipUserName);
                    userEntry.SipPassword = SipPassword;
                }
                else
                    userEntry.SIPLoginAllowed = false;

                // Decides the final IpPbxLoginAllowed; with no password, the phone PIN becomes the
                // IpPbx password.
                if (enableIpPbxLogin)
                {
                    userEntry.IpPbxLoginAllowed = true;
                    if (String.IsNullOrEmpty(password))
                    {
                        userEntry.IpPbxPasswordDecrypted = userEntry.ObleRoPin;
                    }
                }
                else
                    userEntry.IpPbxLoginAllowed = false;

                // Test users use their own name as SIP user ID, SIP user name and both passwords,
                // overriding the settings made above.
                if (generatingTestUsers)
                {
                    userEntry.SipUserId = NameHelper.RemoveNonValidChars(username);
                    userEntry.SipUsername = NameHelper.RemoveNonValidChars(username);
                    userEntry.SipPassword = username;
                    userEntry.IpPbxPasswordDecrypted = username;
                    userEntry.SIPLoginAllowed = true;
                    userEntry.IpPbxLoginAllowed = true;
                }

                userEntry.LoginDeviceType = LoginDeviceType.DeviceClass1;

                // A profile ID of 0 or below means "not given" and falls back to the defaults read
                // from global config in the constructor.
                if (callPermissionProfileId > 0)
                {
                    userEntry.ProfileID = callPermissionProfileId;
                }
                else
                {
                    userEntry.ProfileID = this.userDefaultValues.ProfileID;
                }

                if (featureProfileId > 0)
                {
                    userEntry.FeatureProfileID = featureProfileId;
                }
                else
                {
                    userEntry.FeatureProfileID = this.userDefaultValues.FeatureProfileID;
                }

                userEntry.AdminProfileID = this.userDefaultValues.AdminProfileID;
                userEntry.WindowsLoginAllowed = true;
                userEntry.LocationID = this.userDefaultValues.DefaultLocationID;


                // Detection overrides the default location when the number matches one; any
                // failure is swallowed and the default location stays.
                if (this.userDefaultValues.DetectLocationByTelephoneNumber)
                {
                    try
                    {
                        userEntry.LocationID = this.locationEnum.GetLocationFromLocalCollectionByCanonicalNumber(NumberHelper.removeNonValidChars(number)).LocationID;
                    }
                    catch { };
                }

                userEntry.PasswordPolicyEnabled = passwordPolicy;
                userEntry.PasswordExpired = passwordExpired;

                // Links the Windows account by its SID string so the user can log in with that
                // account.
                if (NTAccountSID != null)
                {
                    UserNTAccountEntry userNTAccountEntry = new UserNTAccountEntry();
                    userNTAccountEntry.NTAccount = NTAccountSID.ToString();
                    userEntry.UserNTAccountEntryCollection.Add(userNTAccountEntry);
                }

                // Every staged user becomes a member of each group in userDefaultValues.GroupIDs.
                foreach (int groupid in this.userDefaultValues.GroupIDs)
                {
                    SWConfigDataClientLib.Proxies.Users.MembershipEntry memberShipEntry = new SWConfigDataClientLib.Proxies.Users.MembershipEntry();
                    memberShipEntry.GroupID = groupid;
                    userEntry.MembershipEntryCollection.Add(memberShipEntry);
                }

                if (!String.IsNullOrEmpty(exchangeMailbox))
                {
                    AdminFacade adminFacade = libManager.GetAdminFacade();

                    String newMailbox = String.Empty;
                    String mailboxID = String.Empty;


                    // A return code of 0 means the server resolved the mailbox, and only then are
                    // the resolved name and ID stored on the entry.
                    int returnCode = adminFacade.HasMailbox(exchangeMailbox, ref newMailbox, ref mailboxID);

                    if (returnCode == 0)
                    {
                        userEntry.ExchangeMailbox = newMailbox;
                        userEntry.ExchangeMailboxID = mailboxID;
                    }

                   
                    // The entry records the resolved mailbox name when there is one, otherwise the
                    // name given, with true only when a mailbox ID came back.
                    if (!calendarAccessMailboxes.ContainsKey(username))
                        calendarAccessMailboxes.Add(username, new KeyValuePair<string,bool>(String.IsNullOrEmpty(newMailbox) ? exchangeMailbox : newMailbox, String.IsNullOrEmpty(mailboxID) ? false : true));

                }
                else
                {
                    if (!calendarAccessMailboxes.ContainsKey(username))
                        calendarAccessMailboxes.Add(username,new KeyValuePair<String,Boolean>("", false));
                }

                // if default user is set take values from default user
                if (m_DefaultUser != null)
                {
                    // Template values override those set above for these fields; the voicemail
                    // file is left null here, and importUser sets it from the template only when
                    // announcement files are copied.
                    userEntry.AdminProfileID = m_DefaultUser.AdminProfileID;
                    userEntry.ACDEnabled = m_DefaultUser.ACDEnabled;
                    userEntry.AutoLogin = m_DefaultUser.AutoLogin;
                    userEntry.CodecG711 = m_DefaultUser.CodecG711;
                    userEntry.CodecG729 = m_DefaultUser.CodecG729;
                    userEntry.CodecT38 = m_DefaultUser.CodecT38;
                    userEntry.DefaultFwd = m_DefaultUser.DefaultFwd;
                    userEntry.DefaultFwdNum = m_DefaultUser.DefaultFwdNum;
                    userEntry.DelPhoneCallListOnExit = m_DefaultUser.DelPhoneCallListOnExit;
                    userEntry.DelPhoneCBListOnExit = m_DefaultUser.DelPhoneCBListOnExit;
                    userEntry.DelRedialListOnExit = m_DefaultUser.DelRedialListOnExit;

                    userEntry.DisableLCRForNextCall = m_DefaultUser.DisableLCRForNextCall;
                    userEntry.EnableParallelCalls = m_DefaultUser.EnableParallelCalls;
                    userEntry.EnablePhoneCallList = m_DefaultUser.EnablePhoneCallList;
                    userEntry.FaxType = m_DefaultUser.FaxType;
                    userEntry.FwdOnBusy = m_DefaultUser.FwdOnBusy; ;
                    userEntry.FwdOnBusyNumber = m_DefaultUser.FwdOnBusyNumber;
                    userEntry.FwdOnNoAnswer = m_DefaultUser.FwdOnNoAnswer;
                    userEntry.FwdOnNoAnswerNumber = m_DefaultUser.FwdOnNoAnswerNumber;
                    userEntry.FwdOnNoAnswerTimeout = m_DefaultUser.FwdOnNoAnswerTimeout;
                    userEntry.FwdSecCall = m_DefaultUser.FwdSecCall;
                    userEntry.H323LoginAllowed = m_DefaultUser.H323LoginAllowed;
                    userEntry.Locked = m_DefaultUser.Locked;
                    userEntry.LoginDeviceType = m_DefaultUser.LoginDeviceType;
                    userEntry.MaxPhoneCallListLen = m_DefaultUser.MaxPhoneCallListLen;
                    userEntry.MaxRedialListLen = m_DefaultUser.MaxRedialListLen;
                    userEntry.MaxVoiceMailRecLen = m_DefaultUser.MaxVoiceMailRecLen;
                    userEntry.RecordingCodec = m_DefaultUser.RecordingCodec;
                    userEntry.RedialImmediately = m_DefaultUser.RedialImmediately;
                    userEntry.SecondCallEnabled = m_DefaultUser.SecondCallEnabled;
                    userEntry.SIPAuthMode = m_DefaultUser.SIPAuthMode;
                    userEntry.SIPLoginAllowed = m_DefaultUser.SIPLoginAllowed;
                    userEntry.SuppressOwnNumber = m_DefaultUser.SuppressOwnNumber;
                    userEntry.WindowsLoginAllowed = m_DefaultUser.WindowsLoginAllowed;
                    userEntry.SetVoiceMailFileNull();
                    userEntry.PasswordPolicyEnabled = m_DefaultUser.PasswordPolicyEnabled;
                }
                else
                {
                    // Without a template: forward on no answer to "voicemail" with timeout 60, and
                    // a recording length of 180 only when the user has an e-mail address,
                    // otherwise 0.
                    userEntry.AutoLogin = velvodexPhoneAutoLogin;
                    userEntry.FwdOnNoAnswer = 1;
                    userEntry.FwdOnNoAnswerNumber = "voicemail";
                    userEntry.FwdOnNoAnswerTimeout = 60;
                    userEntry.MaxVoiceMailRecLen = String.IsNullOrWhiteSpace(userEntry.EMailAddr) ? 0 : 180;
                    userEntry.VoiceMailFile = ServerDefaultVoiceMailFile;
                }
                try
                {
                    // Repeats the staged-name check, so a name that reaches this point twice is
                    // traced as a duplicate and not queued again.
                    if (!this.userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(userEntry.Name))
                    {
                        this.advancedUserEntryCollection.Add(userEntry);
                        //Also add it to userenum. Thats important for next LDAP Import run.
                        this.userEnum.PrimaryCollection.Add(userEntry);
                        ClassTrace.TraceInfo(String.Format("User {0} added to user import list.", userEntry.Name));

                        string tempPrivateNumber = number;


                        // Numbers are derived for the default location, not for a location
                        // detected above.
                        UserNumbers userNumbers = new UserNumbers(this, this.publicNumberEnum, this.locationEnum.GetObjectByPrimaryKey(this.userDefaultValues.DefaultLocationID),
                            userEntry.Name, tempPrivateNumber, faxnumber, this.userDefaultValues);


                        // Test users take their internal number as PIN when one was assigned.
                        if (generatingTestUsers && !String.IsNullOrEmpty(userNumbers.InternalNumber))
                            userEntry.ObleRoPin = userNumbers.InternalNumber;

                        // Explicit internal voice or fax numbers replace the ones UserNumbers
                        // derived.
                        if (!String.IsNullOrEmpty(internalNumber))
                            userNumbers.InternalNumber = internalNumber;

                        if (!String.IsNullOrEmpty(internalFaxNumber))
                            userNumbers.InternalFaxNumber = internalFaxNumber;


                        this.userNumbersTable.Add(userEntry.Name, userNumbers);
                    }
                    else
                    {
                        ClassTrace.TraceWarning(String.Format("User {0} skipped, because user is duplicate in user import list.", userEntry.Name));
                    }
                }
                catch (Exception ex)
                {
                    // On failure an empty-number UserNumbers is still stored so later lookups by
                    // this name do not return null; the user is not added to
                    // advancedUserEntryCollection here.
                    UserNumbers userNumbers = new UserNumbers(this, this.publicNumberEnum, this.locationEnum.GetObjectByPrimaryKey(this.userDefaultValues.DefaultLocationID), userEntry.Name, "", "", this.userDefaultValues);
                    this.userNumbersTable.Add(userEntry.Name, userNumbers);
                    ClassTrace.TraceWarning(String.Format("User {0} caused error {1}.", username, ex));
                }
            }
            else
            {
                ClassTrace.TraceWarning(String.Format("User {0} skipped, because user already exists.", username));
            }
        }

        private void addFaxClientLocalSettingsForTestUser(UserEntry userEntry)
        {
            // Relies on addUser having stored UserNumbers for this name; Int32.Parse throws when
            // the internal number is not numeric, and importUser's catch turns that into a failed
            // import.
            UserNumbers userNumbers = (UserNumbers)this.userNumbersTable[userEntry.Name];
            FaxClientLocalConfigEntry faxClientLocalConfigEntry = new FaxClientLocalConfigEntry();
            faxClientLocalConfigEntry.UserID = userEntry.UserID;
            faxClientLocalConfigEntry.Cover = true;
            faxClientLocalConfigEntry.StationID = userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Company = DirectoryHelper.Properties.Resources.FaxConfigCompany + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Address = DirectoryHelper.Properties.Resources.FaxConfigAddress + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Department = DirectoryHelper.Properties.Resources.FaxConfigDepartment + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Email = userEntry.Name + DirectoryHelper.Properties.Resources.FaxConfigEmail;
            faxClientLocalConfigEntry.InternalNumber = Int32.Parse(userNumbers.InternalNumber);
            faxClientLocalConfigEntry.Name = userEntry.Name;
            faxClientLocalConfigEntry.Phone = userNumbers.PublicNumber;
            faxClientLocalConfigEntry.Fax = userNumbers.PublicFaxNumber;

            SWConfigDataClientLib.Proxies.FaxClient.FaxClientFacade faxClientFacade = this.libManager.GetFaxClientFacade();
            // Written directly by UserID, so it must run after importUser has created the user.
            faxClientFacade.SetLocalSettings(userEntry.UserID, faxClientLocalConfigEntry);
        }

        private bool IsEMailAddressValid(string address) 
        {
            try
            {
                // The MailAddress constructor throws FormatException for a malformed address;
                // other exceptions, such as for null or empty input, are not caught here, so
                // callers check for empty first.
                var mail = new System.Net.Mail.MailAddress(address);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private void SetUserEMailAddress(UserEntry userEntry)
        {
            // An invalid non-empty address throws with a localized message; importUser's catch
            // reports it as the import failure.
            if (!String.IsNullOrEmpty(userEntry.EMailAddr))
            {
                if (!IsEMailAddressValid(userEntry.EMailAddr))
                    throw new Exception(Program.sResourceManager.GetString("EMailAddressInvalid"));
            }

            UserEmailAddressesEntryCollection addresses = userEntry.UserEmailAddressesEntryCollection;
            foreach (UserEmailAddressesEntry email in addresses)
            {
                // The first entry with Type 0 mirrors EMailAddr: it is updated, or removed when
                // EMailAddr is empty, and the method returns at once so the loop does not continue
                // over the changed collection.
                if (email.Type == 0)
                {
                    if (!string.IsNullOrEmpty(userEntry.EMailAddr))
                    {
                        email.Address = userEntry.EMailAddr;
                    }
                    else
                    {
                        addresses.Remove(email);
                    }
                    return;
                }
            }

            // Only when no Type 0 entry existed is a new one added, and only for a non-empty
            // address.
            if (!string.IsNullOrEmpty(userEntry.EMailAddr))
            {
                UserEmailAddressesEntry entry = new UserEmailAddressesEntry();
                entry.Type = 0;
                entry.Address =  userEntry.EMailAddr;
                entry.UserID = userEntry.UserID;
                addresses.Add(entry);
            }
        }

        private String CheckDuplicate(String message)
        {
            // A server duplicate-key error on the UserEmailAddresses table becomes a localized
            // message; every other message is returned unchanged.
            if (message.IndexOf("dbo.UserEmailAddresses") >= 0 && (message.IndexOf("duplicate key") >= 0))
            {
                message = Program.sResourceManager.GetString("EMailAddressDuplicate");
            }
            return message;
        }
        #endregion

        public Boolean importUser(AdvancedUserEntry userEntryOriginal, out String message)
        {
            try
            {
                //Always start with a cleared enum.
                this.userImportEnum.Clear();

                // Works on a clone, so the staged entry in advancedUserEntryCollection keeps its
                // original values; a name missing from userNumbersTable gives null and the catch
                // reports the failure.
                SWConfigDataClientLib.Proxies.Users.UserEntry userEntry = userEntryOriginal.Clone();
                UserNumbers userNumbers = (UserNumbers)this.userNumbersTable[userEntry.Name];

                // Internal numbers are rebuilt only when there is a public or internal number;
                // faxInternalNumberEntry carries the voice number, and internalNumberEntry carries
                // the fax number with IsFaxNumber set.
                if ((!String.IsNullOrEmpty(userNumbers.PublicNumber) || !String.IsNullOrEmpty(userNumbers.InternalNumber)))
                {
                    SWConfigDataClientLib.Proxies.Users.InternalNumberEntry internalNumberEntry = null;
                    SWConfigDataClientLib.Proxies.Users.InternalNumberEntry faxInternalNumberEntry = new SWConfigDataClientLib.Proxies.Users.InternalNumberEntry();
                    faxInternalNumberEntry.Number = userNumbers.InternalNumber;
                    faxInternalNumberEntry.Hide = false;

                    // Add additional fax internal number if available
                    if (!String.IsNullOrEmpty(userNumbers.InternalFaxNumber))
                    {
                        internalNumberEntry = new SWConfigDataClientLib.Proxies.Users.InternalNumberEntry();
                        internalNumberEntry.Number = userNumbers.InternalFaxNumber;
                        internalNumberEntry.Hide = false;
                        internalNumberEntry.IsFaxNumber = true;
                    }

                    // ensure that only one internalnumber is present
                    while (userEntry.InternalNumberEntryCollection.Count > 0)
                        userEntry.InternalNumberEntryCollection.RemoveAt(0);

                    userEntry.InternalNumberEntryCollection.Add(faxInternalNumberEntry);

                    // add additional fax internal number
                    if (internalNumberEntry != null)
                    {
                        userEntry.InternalNumberEntryCollection.Add(internalNumberEntry);
                    }                    
                }

                if (m_DefaultUser == null)
                {
                    // Recomputed on the clone so the recording length matches the e-mail address
                    // it finally carries.
                    userEntry.MaxVoiceMailRecLen = String.IsNullOrWhiteSpace(userEntry.EMailAddr) ? 0 : 180;
                }

                SetUserEMailAddress(userEntry);
                this.userImportEnum.PrimaryCollection.Add(userEntry);
                // First Update creates the user; the steps below use userEntry.UserID and run only
                // after it.
                this.userImportEnum.Update();

                if (userEntry.MobileExtensionEnabled)
                {
                    SWConfigDataClientLib.Proxies.SStringList minList = new SWConfigDataClientLib.Proxies.SStringList();
                    minList.Add(userEntry.NumberMobilePhone);

                    // The mobile number is registered as the user's only MIN.
                    this.phoneClientFacade.SetUserMINs(userEntry.UserID, minList);
                }

                if (UserExcelImportTemplate != null && UserExcelImportTemplate.DefaultUser)
                {
                    // Reselects the template recorded by addUser for this name, or clears it when
                    // none was recorded, because m_DefaultUser is shared across users.
                    if (defaultUsers.ContainsKey(userEntry.Name))
                    {
                        int UserId = defaultUsers[userEntry.Name];
                        SetDefaultUser(UserId);
                    }
                    else
                    {
                        SetDefaultUser(0);
                    }
                }

                //If all attributes are to be taken from existing user use BLOB-Field to update the new user(see ticket #968).
                if (m_DefaultUser != null)
                {
                    // The template's whole configuration blob is applied to the new user, and a
                    // second Update at the end of this block stores it.
                    userEntry.SetUserConfigData(m_Blob);
                    //copy all call routings and announcement files
                    if (userDefaultValues.CopyCallRoutingsAndAnnouncements)
                    {
                        SWConfigDataClientLib.Proxies.Files.FilesFacade filesFacade = libManager.GetFilesFacade();
                        // Lists the template user's user-scoped announcement files and copies each
                        // one's contents to the new user.
                        SWConfigDataClientLib.Proxies.Files.FileListCollection files = filesFacade.GetFileList("%", SWConfigDataClientLib.Proxies.Files.FileScope.User, SWConfigDataClientLib.Proxies.Files.PreDefinedFileCategory.Undefined, SWConfigDataClientLib.Proxies.Files.PreDefinedFileCategory.AnnouncementFile, m_DefaultUser.UserID, false);
                        foreach (SWConfigDataClientLib.Proxies.Files.FileListEntry file in files)
                        {
                            byte[] buffer = filesFacade.GetIpPbxFileBuffer(file);
                            filesFacade.AddIpPbxFile(file.Name, SWConfigDataClientLib.Proxies.Files.FileScope.User, file.Category, userEntry.UserID, file.Hidden, file.Private, file.Description, file.SystemFile, file.ReadOnly, file.Culture, buffer, true);
                        }
                        // take voicemail only if announcement files are copied

                        if (!m_DefaultUser.IsVoiceMailFileNull)
                            userEntry.VoiceMailFile = m_DefaultUser.VoiceMailFile;
                    }
                 userImportEnum.Update();
                }

                if (!String.IsNullOrEmpty(userEntryOriginal.SipUserId) && !String.IsNullOrEmpty(userEntryOriginal.SipUsername) && !String.IsNullOrEmpty(userEntryOriginal.SipPassword))
                {
                    // SIP credentials come from the staged original and are written only when all
                    // three are non-empty.
                    userImportEnum.SetSipCredentials(userEntry.UserID, userEntryOriginal.SipUserId, userEntryOriginal.SipUsername, userEntryOriginal.SipPassword);
                }

                int internalNumberId = -1;
                int internalFaxNumberId = -1;

                // Reads the IDs the server assigned to the voice and fax internal numbers; an ID
                // left at -1 makes updateNumbers skip that number.
                if (this.userImportEnum.MoveFirst())
                {
                    foreach (SWConfigDataClientLib.Proxies.Users.InternalNumberEntry internalNumberEntry in this.userImportEnum.GetCurrentObject().InternalNumberEntryCollection)
                    {
                        if (internalNumberEntry.IsFaxNumber)
                        {
                            internalFaxNumberId = internalNumberEntry.InternalNumberID;

                        }
                        else
                        {
                            internalNumberId = internalNumberEntry.InternalNumberID;
                        }
                    }
                }

                this.updateNumbers(this.internalNumberEnum, userNumbers.PublicNumber, internalNumberId);
                this.updateNumbers(this.internalNumberEnum, userNumbers.PublicFaxNumber, internalFaxNumberId);


                if ((!String.IsNullOrEmpty(m_sAvatarBitmapPath)) || m_bGenerateRandomAvatar)
                {
                    if (m_bGenerateRandomAvatar) {
                        BitmapGenerationHelper bitmapGenerationHelper  = new BitmapGenerationHelper();
                        // Each user gets a newly generated bitmap whose path replaces
                        // m_sAvatarBitmapPath; a path that does not exist is skipped without
                        // error.
                        m_sAvatarBitmapPath= bitmapGenerationHelper.CreateRandomColorBitmap(m_iAvatarBitmapMaxWidth,
                         m_iAvatarBitmapMaxHeight, m_iAvatarBitmapMinWidth, m_iAvatarBitmapMinHeight, userEntry.Name);
                    }
                    FileInfo file = new FileInfo(m_sAvatarBitmapPath);

                     if (file.Exists){

                        SWConfigDataClientLib.Proxies.Files.FilesFacade filesFacade = libManager.GetFilesFacade();

                        filesFacade.AddIpPbxFile("Avatar" + file.Extension, FileScope.User, PreDefinedFileCategory.Avatar, userEntry.UserID, false, false, "", false, false, "", file.FullName, true);
                    }
                }

                if (ImportSource == ImportSources.Test)
                {
                    // Test imports set up local fax client settings for each ForwardToFaxClient
                    // forwarding entry on the user.
                    foreach (FaxForwardingEntry faxForwardingEntry in userEntry.FaxForwardingEntryCollection)
                    {
                        if (faxForwardingEntry.Type == (short)FaxForwardingType.ForwardToFaxClient)
                        {
                            addFaxClientLocalSettingsForTestUser(userEntry);
                        }
                    }

                }

                message = "Imported succesfully";
                // The staged original goes to lastSuccessfillyImported for
                // clearSuccessfullyImported, and the server copy goes to successfullImported for
                // GenerateReport.
                this.lastSuccessfillyImported.Add(userEntryOriginal);
                this.successfullImported.Add(this.userImportEnum.PrimaryCollection[0]);

                if (this.emailNotification)
                {
                    DirectoryHelper.Properties.Settings emailConfig = new DirectoryHelper.Properties.Settings();

                    // Any exception up to this point, including one from sending this mail, lands
                    // in the catch below.
                    EMailConfig.SendMessage(userEntry.EMailAddr, emailConfig.Subject, this.getUserWelcomeMessage(userEntry,userNumbers.InternalNumber,userNumbers.PublicNumber));

                }


                return true;

            }
            catch (Exception e)
            {
                // Removes the user held in userImportEnum and submits the removal, ignoring any
                // error, then returns false with the message.
                if (this.userImportEnum.MoveFirst())
                {
                    try
                    {
                        this.userImportEnum.PrimaryCollection.Remove(this.userImportEnum.PrimaryCollection[0]);
                        this.userImportEnum.Update();
                    }
                    catch { }
                }

                message = CheckDuplicate(e.Message);
                return false;
            }
        }

        private void updateNumbers(InternalNumberEnum internalNumberEnum, String publicNumber, int internalNumberID)
        {
            // Skips the work when there is no enum, no public number, or no valid ID, which covers
            // the -1 value importUser passes for a missing internal number.
            if (internalNumberEnum == null || String.IsNullOrEmpty(publicNumber) || internalNumberID <= 0)
                return;

            internalNumberEnum.ExecuteIDFilter(internalNumberID);
            SWConfigDataClientLib.Proxies.InternalNumbers.PublicNumberEntry publicNumberEntry = new SWConfigDataClientLib.Proxies.InternalNumbers.PublicNumberEntry();
            publicNumberEntry.Hide = false;
            publicNumberEntry.Number = publicNumber;

            internalNumberEnum.MoveFirst();
            // Loads the one internal number by ID and appends the public number to it; Update
            // stores the link.
            internalNumberEnum.GetCurrentObject().PublicNumberEntryCollection.Add(publicNumberEntry);
            internalNumberEnum.Update();

        }

        #region Localisation

        private String ServerDefaultVoiceMailFile
        {
            get
            {
                // Caches after the first read, including "" after a failure, so the server is
                // asked at most once per manager.
                if (defaultVoiceMailFile != null)
                {
                    return defaultVoiceMailFile;
                }

                try {
                    SWConfigDataClientLib.Proxies.GlobalConfig.GlobalConfigEntry globalConfigEntry = this.libManager.GetGlobalConfigEntry();
                    defaultVoiceMailFile = globalConfigEntry.DefaultVoiceMailFile;
                }
                catch (Exception e) {
                    ClassTrace.TraceException(e);
                    defaultVoiceMailFile = "";
                }

                return defaultVoiceMailFile;
            }
        }

        public void clearSuccessfullyImported()
        {
            // Removes these users from the local staging list only and leaves successfullImported,
            // and so the report, unchanged.
            foreach (UserEntry entry in this.lastSuccessfillyImported)
            {
                this.userEnum.PrimaryCollection.RemoveFromLocalCollection(entry);
            }

            this.lastSuccessfillyImported.Clear();
        }

        private String getUserWelcomeMessage(UserEntry userEntry, String internalNumber, String publicNumber)
        {
            DirectoryHelper.Properties.Settings settings = new DirectoryHelper.Properties.Settings();

            RichTextBoxPrintCtrl textBox = new RichTextBoxPrintCtrl();
            // The RTF template is loaded into the control and its Text gives the plain text, in
            // which the four placeholders are replaced; a null replacement value removes the
            // placeholder.
            textBox.Rtf = settings.EMailTemplate;

            String messageText = textBox.Text;
            messageText = messageText.Replace("<UserName>", userEntry.Name);
            messageText = messageText.Replace("<ObleRoPin>", userEntry.ObleRoPin);
            messageText = messageText.Replace("<PublicNumber>", publicNumber);
            messageText = messageText.Replace("<InternalNumber>", internalNumber);

            return messageText;
        }
        #endregion

        public bool getServerEmailConfiguration(out String server, out String from, out Boolean smtpAuthentication, out String user, out String password)
        {
            GlobalConfigEntry entry = this.libManager.GetGlobalConfigEntry();


            // All out values start empty, so they are defined even when the method returns false.
            server = "";
            smtpAuthentication = false;
            from = "";
            user = "";
            password = "";

            // Returns false without mail server or sender address; SMTP user and password are
            // optional and stay "" when unset.
            if (entry.IsMailServerNull || entry.IsVoiceMailSenderAddressNull)
                return false;

            server = entry.MailServer;
            smtpAuthentication = entry.UseSMTPAuthentication;
            from = entry.VoiceMailSenderAddress;

            if (!entry.IsSMTPUserNull)
                user = entry.SMTPUser;

            if (!entry.IsSMTPPasswordNull)
                password = entry.SMTPPasswordDecrypted;

            return true;
        }

        #region Report

        /// <summary>
        /// Builds column-aligned text: each column is padded to its widest entry plus one space,
        /// and a null line stands for a dashed separator.
        /// </summary>
        private class ReportLines : IEnumerable
        {
            List<int> maxLengthEntries = new List<int>();
            List<string[]> lines = new List<string[]>();

            public ReportLines(int entries)
            {
                for (int i = 0; i < entries; i++)
                {
                    maxLengthEntries.Add(0);
                }
            }


            public void AddLine(string[] entries)
            {
                this.lines.Add(entries);

                for (int i = 0; i < entries.Length; i++)
                {
                    if (!String.IsNullOrEmpty(entries[i]))
                    {
                        // Widths only grow; an entry array longer than the column count given to
                        // the constructor indexes past maxLengthEntries.
                        maxLengthEntries[i] = Math.Max(maxLengthEntries[i], entries[i].Length);
                    }
                }
            }

            public void AddSeperator()
            {
                this.lines.Add(null);
            }

            public IEnumerator GetEnumerator()
            {
                // Enumeration is lazy, so separators added before the data rows are still drawn
                // with the final widths.
                foreach (string[] entries in this.lines)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    if (entries != null)
                    {
                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (String.IsNullOrEmpty(entries[i]))
                            {
                                stringBuilder.Append(new String(' ', maxLengthEntries[i] + 1));
                            }
                            else
                            {
                                stringBuilder.Append(entries[i]);
                                // E.g. column width 10 and entry "abc" gives "abc" plus 8 spaces
                                // (10 - 3 + 1).
                                stringBuilder.Append(new String(' ', maxLengthEntries[i] - entries[i].Length + 1));
                            }
                        }
                    }
                    else
                    {
                        // A separator covers every column from the constructor, including columns
                        // no row fills, which print as an empty width plus one space.
                        for (int i = 0; i < this.maxLengthEntries.Count; i++)
                        {
                            stringBuilder.Append(new String('-', maxLengthEntries[i]));
                            stringBuilder.Append(' ');
                        }
                    }
                    yield return stringBuilder.ToString();
                }
            }
        }

        public String GenerateReport()
        {
            // Seven columns are set up while the rows use six, so the seventh column is blank in
            // data rows and shows only a space in the separator.
            ReportLines reportLines = new ReportLines(7);

            reportLines.AddLine(new string[] { "Name", "Internal", "Public", "Internal", "Public", "Phone Pin" });
            reportLines.AddLine(new string[] { "", "Number", "Number", "Fax Number", "Fax Number", "Password" });

            reportLines.AddSeperator();

            foreach (SWConfigDataClientLib.Proxies.Users.UserEntry userEntry in this.successfullImported)
            {
                // Numbers come from userNumbersTable by name, so a user must have been staged with
                // addUser to appear here.
                UserNumbers userNumbers = (UserNumbers)this.userNumbersTable[userEntry.Name];
                reportLines.AddLine(new string[] { userEntry.Name, userNumbers.InternalNumber, userNumbers.PublicNumber, userNumbers.InternalFaxNumber, userNumbers.PublicFaxNumber, userEntry.ObleRoPin });
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Velvodex Directory Import Assistant Report");
            // "f" gives the long date with short time in the current culture.
            stringBuilder.AppendFormat("{0:f}\n", DateTime.Now);
            stringBuilder.AppendLine("");
            foreach (string line in reportLines)
            {
                stringBuilder.AppendLine(line);
            }

            return stringBuilder.ToString();
        }

        private void CreatePhoneClientDirectories(String UserName)
        {
            StringBuilder userPath = new StringBuilder();
            // Builds a UNC path from the server base URL, the localized admin folder and the user
            // name, then creates the user folder and its PhoneClient subfolders.
            userPath.AppendFormat(@"\\{0}\{1}\User\{2}", this.libManager.WSBaseUrl, SResourceManager.Localize(SStringResources.AdminFolder), UserName);
            this.CreateDirectoy(userPath.ToString(), "");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient\\Voicemail\\Samples");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient\\Ringing");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient\\Scripts\\Samples");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient\\UserBitmaps");
            this.CreateDirectoy(userPath.ToString(), "PhoneClient\\Skins");
        }

        private void CreateDirectoy(String baseDir, String subDir)
        {
            // An empty or null subDir creates the base directory itself; DirectoryInfo.Create also
            // creates any missing intermediate folders, such as Voicemail before Samples.
            if (subDir != null && subDir.Length > 0)
                baseDir = baseDir + @"\" + subDir;

            DirectoryInfo directoryInfo = new DirectoryInfo(baseDir);

            if (!directoryInfo.Exists)
                directoryInfo.Create();
        }
        #endregion
        public SWConfigDataClientLib.Proxies.Locations.LocationPrimaryCollection GetAllLocations()
        {
            // Locations as loaded once in the constructor; they are not refreshed.
            return this.locationEnum.PrimaryCollection;
        }
        public static SWConfigDataClientLib.LibManager CreateLibManager()
        {
            SWConfigDataClientLib.LibManager libManager;

            int iDummy = 0;

            String password = null;

            int dwMaxSize = 0, dwFlags = 0;

          
            DirectoryHelper.Properties.Settings Settings = new DirectoryHelper.Properties.Settings();

            libManager = new SWConfigDataClientLib.LibManager();
            // HTTPS is set before any authentication mode, and both login paths use it.
            libManager.BaseProtocol = SWConfigDataClientLib.SProxyObject.BaseProtocol.Https;

            try
            {
                bool success = false;
                PasswordStorageClass p = new PasswordStorageClass();

                do
                {

                    string server = Settings.CDSServer;

                    string username = Settings.CDSUser;
                    try
                    {
                        // Shows the login dialog prefilled with the saved server and user;
                        // PS_PASSWORDUPDATED in dwFlags means the user confirmed it, and without
                        // it the method returns null.
                        p.QueryPassword(19, "VelvodexWare Login", "Please enter your name and password. The user must have administrative rights.", ref server, ref username, ref iDummy, ref password, ref dwMaxSize, ref dwFlags);
                        
                        if ((dwFlags & (int)PasswordStorageFlags.PS_PASSWORDUPDATED) > 0)
                        {
                            libManager.WSBaseUrl = server;

                            if ((dwFlags & (int)PasswordStorageFlags.PS_USEWINDOWSINTEGRATEDAUTHENTICATION) > 0)
                            {
                                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.WindowsIntegrated;
                            }
                            else
                            {
                                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.CDSPasswordAuthentication;
                                // Password logins prefix the user name with "ippbx:".
                                libManager.Username = "ippbx:" + username;
                                libManager.Password = password;
                            }
                            try
                            {
                                // A cheap call checks the credentials; only on success are server
                                // and user name saved to settings, and the password is not saved.
                                libManager.GetAdminFacade().GetCurrentUserID();
                                success = true;
                                Settings.CDSServer = libManager.WSBaseUrl;
                                Settings.CDSUser = username;
                                Settings.Save();
                            }
                            catch (SSecurityException e)
                            {
                                // Failed logins show a message and the loop shows the dialog again
                                // until a login works or the user cancels.
                                MessageBox.Show(e.Message, "Login failed.");
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Login not possible: " + e.Message, "Login failed.");
                            }
                        }
                        else
                            return null;

                    }
                    catch
                    {
                        // Any exception from the dialog or from setting up the connection ends the
                        // attempt with null.
                        return null;
                    }

                } while (!success);
            }
            catch
            {
                // Reached only when something outside the inner try throws, such as creating
                // PasswordStorageClass; it then falls back to Windows authentication against the
                // local machine name.
                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.WindowsIntegrated;
                libManager.WSBaseUrl = System.Environment.MachineName;
            }



            return libManager;
        }

    }
}
