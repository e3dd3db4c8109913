using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

using IpPbxSrvRCW;
using SWConfigDataSharedLib.Config;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport;
using RenviLix.Transport.Admin;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// Service operations
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IAdminFacade
    {
        /// <summary>
        /// Ping operation to check web service connection state
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Gets supported client versions
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        /// <summary>
        /// Gets user ID of calling user (very useful to determine enduser
        /// which is identified by the Windows session!)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// Returns the caller's name through the out parameter and a separate int result. In WCF
        /// the out value travels in the same reply message as the int. Callers should read UserName
        /// only after checking the int result, in line with the hresult-style returns elsewhere in
        /// this contract. Failures reach the client as a TException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);

        /// <summary>
        /// Checks to ensure that application version is compatible to used server version
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        /// <summary>
        /// Determines whether [has role] [the specified role].
        /// </summary>
        /// <param name="role">The role.</param>
        /// <returns>
        ///   <c>true</c> if [has role] [the specified role]; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        /// <summary>
        /// Gets the possible user names.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        /// <summary>
        /// Gets the server request time out.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        System.TimeSpan GetServerRequestTimeOut();


        /// <summary>
        /// Gets the server DateTime now.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DateTime GetServerDateTimeNow();

        /// <summary>
        /// Retrieves the unique guid of the server which is stored in the CD. This is the one which is used in synced deployments!
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        System.Guid GetUniqueServerID();

        /// <summary>
        /// Gets the roles of the specified userId
        /// </summary>
        /// <param name="userId">The user id.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        UserApiRoles GetRoles(int userId);

        /// <summary>
        /// Gets the useradmin view1.
        /// </summary>
        /// <param name="UserID">The user ID.</param>
        /// <param name="GroupID">The group ID.</param>
        /// <param name="ShowUserFileSize">if set to <c>true</c> [show user file size].</param>
        /// <param name="aSmallUserDevices">A small user devices.</param>
        /// <returns>The user admin view as TUserAdminView1Enum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserAdminView1Enum GetUserAdminView1(int UserID, int GroupID,
            bool ShowUserFileSize, out IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDeviceSmall[] aSmallUserDevices);

        /// <summary>
        /// Gets the useradmin view2 which contains the admin information of a user.
        /// </summary>
        /// <param name="UserID">The user ID.</param>
        /// <param name="GroupID">The group ID.</param>
        /// <param name="LocationID">The location ID.</param>
        /// <param name="ShowUserFileSize">Display the size of the user file</param>
        /// <param name="aSmallUserDevices">The small user devices.</param>
        /// <returns>A user with all details</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserAdminView1Enum GetUserAdminView2(int UserID, int GroupID, int LocationID,
            bool ShowUserFileSize, out IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDeviceSmall[] aSmallUserDevices);

        /// <summary>
        /// Gets all current user devices from the PhpnMgr
        /// </summary>
        /// <param name="iUserID">The id of the user for whom user devices should be returned</param>
        /// <returns>an array at <c type="IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice"/> of user devices associated with the given user id</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice[] GetCurrentUserDevices(int iUserID);

        /// <summary>
        /// Gets the user id by login.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <returns>user id for login name</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetUserIdByLogin(string login);

        /// <summary>
        /// Gets the groupadmin view1
        /// </summary>
        /// <param name="GroupID">The group ID</param>
        /// <returns>The group admin view as TGroupAdminView1Enum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupAdminView1Enum GetGroupAdminView1(int GroupID);

        /// <summary>
        /// Gets the users of a group
        /// </summary>
        /// <param name="groupId">The id of the group</param>
        /// <returns>Collection of user ids of the users of a group</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<int> GetGroupMembers(int groupId);

        /// <summary>
        /// Gets the trunkgroupadmin view1.
        /// </summary>
        /// <param name="PortBundleID">The port bundle ID</param>
        /// <returns>The trunk group admin view as TTrunkGroupAdminView1Enum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TTrunkGroupAdminView1Enum GetTrunkGroupAdminView1(int PortBundleID);

        /// <summary>
        /// Gets the trunkadmin view1
        /// </summary>
        /// <param name="PortID">The port ID</param>
        /// <returns>The trunk admin view as TTrunkAdminView1Enum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TTrunkAdminView1Enum GetTrunkAdminView1(int PortID);

        /// <summary>
        /// Gets the TTrunkAdminView1Enum by matching public number to port publicnumber or numberrange.
        /// </summary>
        /// <param name="PublicNumber">The anumber in e164 format</param>
        /// <returns>The trunk admin view as TTrunkAdminView1Enum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TTrunkAdminView1Enum GetTrunkAdminView1ByMatchingPublicNumber(string PublicNumber);

        /// <summary>
        /// Gets the signalrelation view.
        /// </summary>
        /// <param name="UserID">The user ID.</param>
        /// <param name="GroupID">The group ID</param>
        /// <returns>The signal relation view as TSignalRelationView structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationViewEnum GetSignalRelationView(int UserID, int GroupID);

        /// <summary>
        /// Gets the portnumberranges admin view1
        /// </summary>
        /// <param name="PortID">The port ID</param>
        /// <returns>The portnumberranges admin view as TNumberRangeAdminViewEnum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TNumberRangeAdminViewEnum GetPortNumberRangesAdminView1(int PortID);

        /// <summary>
        /// Gets the number mappings admin view1.
        /// </summary>
        /// <returns>The number mappings admin view as TNumberMappingAdminViewEnum structure.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TNumberMappingAdminViewEnum GetNumberMappingsAdminView1();

        /// <summary>
        /// Gets dependant public numbers of a specified port.
        /// This includes all number ranges AND normal port public numbers so the returned public Numbers could be the same
        /// </summary>
        /// <param name="PortID">The port ID</param>
        /// <returns>The public numbers as string array.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetDependantPublicNumbersByPort(int PortID);

        /// <summary>
        /// Gets the directly dependant public numbers of the given port number range ID.
        /// </summary>
        /// <param name="PortNumberRangeID">The port number range ID</param>
        /// <returns>List of dependend public numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetDirectlyDependantPublicNumbersByPortRange(int PortNumberRangeID);

        /// <summary>
        /// Gets dependant public numbers of the given port number range ID or by given parameter sets.
        /// If PortNumberRangeType is 0 or Realm is "" parameter is not used.
        /// </summary>
        /// <param name="PortNumberRangeType">Type of the port number range which should be used to get dependant public numbers. If 0 this parameter is not used for filtering</param>
        /// <param name="CountryCode">The country code. Overlaps combined with the area code and remaining digits.</param>
        /// <param name="AreaCode">The area code. Overlaps combined with the country code and remaining digits.</param>
        /// <param name="HeadNumber">The prefix digits that are predecessors of the range staerting point.</param>
        /// <param name="TailNumberStart">The start digits of the number range.</param>
        /// <param name="TailNumberEnd">The end digit of the number range.</param>
        /// <param name="Realm">The realm. At SIP trunks it includes the application id.</param>
        /// <returns>List of dependend public numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetDependantPublicNumbersByPortRange(int PortNumberRangeType, string CountryCode, string AreaCode,
										string HeadNumber, string TailNumberStart, string TailNumberEnd, string Realm);

        /// <summary>
        /// Gets the abandoned public numbers by given range id list.
        /// </summary>
        /// <param name="NumberRanges">List of number range ids as TNumberRangeAdminView records.</param>
        /// <returns>Array of range ids whose range does not appear in the number ranges.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int[] GetAbandonedPublicNumbersByNumberRangeList(TNumberRangeAdminViewEnum NumberRanges);

        /// <summary>
        /// Gets all entities of the routing tables.
        /// </summary>
        /// <returns>List of all routingtable enties as TRoutingTableAdminViewEnum</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRoutingTableAdminView1Enum GetRoutingTableAdminView1();

        /// <summary>
        /// Gets all entities of the routing tables and configured automatic routing tables.
        /// </summary>
        /// <param name="tAutomaticRoutingTableEnum">An out param which contains a list of all configured automatic routing tables.</param>
        /// <returns>List of all routingtable enties as TRoutingTableAdminViewEnum</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRoutingTableAdminView1Enum GetRoutingTableAdminView2(out TAutomaticRoutingTableAdminViewEnum tAutomaticRoutingTableEnum);

        /// <summary>
        /// Gets the hold music volume.
        /// </summary>
        /// <param name="iVolume">Current volume.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetHoldMusicVolume(out int iVolume);

        /// <summary>
        /// Validates the user defined CDR file path.
        /// </summary>
        /// <param name="sPath">Path to validate.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int CheckCDRFilePath(string sPath);

        /// <summary>
        /// Adjusts the hold music volume.
        /// </summary>
        /// <param name="iVolume">New volume.</param>
        /// <param name="bCommit">Permanently make changes.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int AdjustHoldMusicVolume(int iVolume, bool bCommit);
     
        /// <summary>
        /// Forces logoff for the specified user
        /// </summary>
        /// <param name="UserID">The user ID</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int ForceLogoffUser(int UserID);

        /// <summary>
        /// Forces logoff for the specified trunk
        /// </summary>
        /// <param name="TrunkID">The trunk ID</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int ForceLogoffTrunk(int TrunkID);

        /// <summary>
        /// Checks whether (sip/h323) link is already used by another gatekeeper.
        /// </summary>
        /// <param name="LinkRemoteAddress">The remote address which is configured bei a client in the remote link tab</param>
        /// <param name="iResult">Check result:
        ///         0 = ok
        ///         1 = error; address already in table for other gatekeeper (if not updating since residence link already set up)
        ///         2 = warning; address already in table for other gatekeeper (updating)
        ///         3 = link is already set up
        /// </param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int CheckLinkAddress(string LinkRemoteAddress, ref int iResult);

        /// <summary>
        /// Determines whether [has mailbox] [the specified name].
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <param name="DisplayName">The display name.</param>
        /// <param name="MailBoxID">The mail box I d.</param>
        /// <returns>
        /// 0 on success, otherwise a failed hresult
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int HasMailbox(string Name, ref string DisplayName, ref string MailBoxID);

        /// <summary>
        /// Gets all active calls
        /// </summary>
        /// <returns>List of currently active calls as TActiveCallEnum</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TActiveCallEnum GetAllActiveCalls();

        /// <summary>
        /// Cancels the call.
        /// </summary>
        /// <param name="CallID">The call ID</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int CancelCall(uint CallID);

        /// <summary>
        /// Gets enable state of calls and logins.
        /// </summary>
        /// <param name="bCallsEnabled">The callsEnabled flag</param>
        /// <param name="bLoginsAllowed">The loginsAllowed flag</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int CallsLoginsEnabled(out bool bCallsEnabled, out bool bLoginsAllowed);

        /// <summary>
        /// Sets enable state of calls and logins.
        /// </summary>
        /// <param name="bEnableCalls">The enableCalls flag</param>
        /// <param name="bEnableLogins">The enableLogins flag</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int EnableCallsLogins(bool bEnableCalls, bool bEnableLogins);

        /// <summary>
        /// Gets the product information
        /// </summary>
        /// <param name="ProductInformation">The product information</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetProductInfo(out TIpPbxProductInformation3 ProductInformation);

        /// <summary>
        /// Gets the phone controller state.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetPhoneControllerState();

        /// <summary>
        /// Sets the phone controller state.
        /// </summary>
        /// <param name="State"> controlling phones State. 0=> Stop controlling all phone, 1=>Start controlling all phones</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetPhoneControllerState(int State);
        
        /// <summary>
        /// Gets current patch state and current patch version string.
        /// </summary>
        /// <param name="avaiable">True if patch or patches avaiable, otherwise false</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int FirmwareUpdateAvaiable(ref bool avaiable);

        /// <summary>
        /// Tests the CDR DB connection.
        /// </summary>
        /// <param name="ConnectionString">DB connection string</param>
        /// <param name="ErrorMessage">Error message if connection could not be established</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int TestCDRDBConnection(string ConnectionString, out string ErrorMessage);

        /// <summary>
        /// Gets the <see cref="T:ICollection<UserDeviceInfo>"/>
        /// </summary>
        /// <param name="userId">The search criteria may be empty if the calling user has server or useradmin rights</param>
        /// <returns>Gets a collection of <see cref="T:UserDeviceInfo"/> in relation with the filter criterias</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.Info.UserDeviceInfo> GetActiveUserDevices(Nullable<int> userId);

        /// <summary>
        /// Gets the a collection of <see cref="T:TrunkDeviceInfo"/>
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.Info.TrunkDeviceInfo> GetActiveTrunkDevices();

        /// <summary>
        /// Gets the standby states of an hot-standby environment.
        /// </summary>
        /// <param name="states">The standby satets</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetStandByStates(out TSClKeepAliveStates states);


        /// <summary>
        /// Retrieves the server state and type. Use this method on pairs to determine which device is active.
        /// </summary>
        /// <param name="bIsActive">True if server is active otherwise false.</param>
        /// <param name="eType">An unsigned short which contains the state</param>
        /// <param name="bConnected">True if peers are available, Otherwise false</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetServerStateAndType(out bool bIsActive, out UInt16 eType, out bool bConnected);

        /// <summary>
        /// Sets the server state.
        /// </summary>
        /// <param name="bActive">True if server is active otherwise false</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int SetServerState(bool bActive);

        /// <summary>
        /// Converts an array of SIDs into account names
        /// </summary>
        /// <param name="names">Array of SIDs to be converted</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SID2AccountName(ref string[] names);

        /// <summary>
        /// Converts an array of account names into SIDs
        /// </summary>
        /// <param name="names">Array of account names to be converted</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AccountName2SID(ref string[] names);

        /// <summary>
        /// Returns the recording codec types as an array. The element type comes from a separate
        /// library, so changes to it alter this contract's serialized shape.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        LanvaNex.File.RecordingCodecType[] GetRecordingCodecs();

        /// <summary>
        /// Returns the operating system information as a TOperatingSystem structure. Errors reach
        /// the client as a TException fault, not as a return code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TOperatingSystem GetOperatingSystem();

        /// <summary>
        /// Gets some database usage informations about the size of the database and how much space the system and user files are using in the database. 
        /// It is possible to compress user and system files -> the uncompressed size will be returned too.
        /// </summary>
        /// <param name="UsedSpaceKB">Used space of the database in KB</param>
        /// <param name="MaxSizeKB">Maximum possible size of the database in KB</param>
        /// <param name="TotalUserFileSizeKB">Space is occupied by the user files in the database in KB</param>
        /// <param name="TotalSystemFileSizeKB">Space is occupied by the system files in the database in KB</param>
        /// <param name="TotalUserFileUncompressedSizeKB">If the user files are compressed the uncompressed size will be displayed in KB</param>
        /// <param name="TotalSystemUncompressedFileSizeKB">If the system files are compressed the uncompressed size will be displayed in KB</param>
        /// <param name="Product">Product name which is currently installed. Usually IpPbx</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetDatabaseUsageInformations(out long UsedSpaceKB, out long MaxSizeKB,
                                                            out long TotalUserFileSizeKB, out long TotalSystemFileSizeKB,
                                                            out long TotalUserFileUncompressedSizeKB, out long TotalSystemUncompressedFileSizeKB, out string Product);

        /// <summary>
        /// Returns the count directly as an int, not an hresult, so zero is a valid count rather
        /// than a success code. Errors arrive as a TException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetNumberOfConferenceRooms();

        /// <summary>
        /// Converts Number in the context of LocationID and returns the result as a string. The
        /// location argument means the same input can give different results for different
        /// locations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string MakeNumberCanonical(string Number, int LocationID);

        /// <summary>
        /// Gets all installed licenses!
        /// </summary>
        /// <param name="LicenseInfos">License info structure array</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetAllLicenseInfos(out TSCl4LicenseInfo[] LicenseInfos);

        /// <summary>
        /// Gets the license parameters for the specified license id.
        /// </summary>
        /// <param name="LicenseId">The license id</param>
        /// <param name="LicenseInfo">The license info</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetLicenseParameter(UInt32 LicenseId, out TSCl4LicenseInfo LicenseInfo);

        /// <summary>
        /// Gets the customer information.
        /// </summary>
        /// <param name="Customer">The customer information</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int SCL4License_GetCustomerInformation(out TSCl4LicenseCustomer Customer);

        /// <summary>
        /// Generates a license request.
        /// </summary>
        /// <param name="LicenseIds">License id list</param>
        /// <param name="Customer">Customer structure</param>
        /// <param name="bSentViaMail">True if sent via mail, otherwise false</param>
        /// <param name="bCopyToSender">True if copy should be sent to user email address, otherwise false</param>
        /// <param name="szPKRBuffer">Buffer which should be used to import licenses at SCA</param>
        /// <param name="Results">State of buffer</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int ISCL4License_GenerateLicenseRequest(UInt32[] LicenseIds, TSCl4LicenseCustomer Customer, bool bSentViaMail, 
                                                                                                        bool bCopyToSender, 
                                                                                                        out string szPKRBuffer, out UInt32[] Results);

        /// <summary>
        /// Decode licenses
        /// </summary>
        /// <param name="KeyBuffer">Key buffer which must be used to add new licenses</param>
        /// <param name="Licenses">List of decoded licenses</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int DecodeLicenses(byte[] KeyBuffer, out TSCl4LicenseInfo[] Licenses);

        /// <summary>
        /// Adds the licenses.
        /// </summary>
        /// <param name="KeyBuffer">The key buffer that is received from SCA</param>
        /// <param name="Licenses">The licenses that are added</param>
        /// <param name="Results">The results for each added license</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int AddLicenses(byte[] KeyBuffer, out TSCl4LicenseInfo[] Licenses, out UInt32[] Results);

        /// <summary>
        /// Removes a license from system.
        /// </summary>
        /// <param name="LicenseId">The license identifier that should be removed</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int RemoveLicense(UInt32 LicenseId);

        /// <summary>
        /// Gets the total licenses.
        /// </summary>
        /// <param name="EffectiveTotalUsers">The amount of licensed users</param>
        /// <param name="EffectiveTotalChannels">The amount of licensed channels</param>
        /// <param name="UserResult">The result for the license user calculation</param>
        /// <param name="ChannelResult">The result for the license channel calculation</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicenses(out UInt32 EffectiveTotalUsers, out UInt32 EffectiveTotalChannels, out UInt32 UserResult, out UInt32 ChannelResult);

        /// <summary>
        /// Gets the total license summary.
        /// </summary>
        /// <param name="TotalLicenseSummary">The total license summary.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicenseSummary(out TSCl9TotalLicenseSummary TotalLicenseSummary);

        /// <summary>
        /// Retrieves the total license summary.
        /// </summary>
        /// <param name="TotalLicenseSummary">The total license summary.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicenseSummary14(out TSCl14TotalLicenseSummary TotalLicenseSummary);
        
        /// <summary>
        /// This follows the same pattern as GetTotalLicenseSummary and GetTotalLicenseSummary14,
        /// each with its own summary type in the out parameter. The int return keeps the
        /// hresult-style convention. Renaming or retyping the out parameter changes the WCF message
        /// shape, so existing clients would no longer match.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicenseSummary15(out TSCl15TotalLicenseSummary TotalLicenseSummary);
        
        /// <summary>
        /// Retrieves the required update licenses.
        /// </summary>
        /// <param name="ReqLicenses">The required update licenses.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetRequiredUpdateLicenses(out TSCl4LicenseInfo[] ReqLicenses);

        /// <summary>
        /// Retrieves the list of all enabled features.
        /// </summary>
        /// <param name="EnabledFeatures">The list of enabled features.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetEnabledFeaturesList(out TSClEnabledFeature[] EnabledFeatures);

        /// <summary>
        /// Check if the given feature is enabled.
        /// </summary>
        /// <param name="FeatureGUID">The feature to be checked.</param>
        /// <param name="bResult">The returned result of the check operation.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int IsFeatureInstalled(Guid FeatureGUID, out bool bResult);

        /// <summary>
        /// Gets the customer information.
        /// </summary>
        /// <param name="Customer">The customer information</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int ISCl10License_GetCustomerInformation(out TSCl6LicenseCustomer Customer);

        /// <summary>
        /// Generates a license request.
        /// </summary>
        /// <param name="LicenseIds">License ids list</param>
        /// <param name="Customer">Customer structure</param>
        /// <param name="bSentViaMail">True if sent via mail, otherwise false</param>
        /// <param name="bCopyToSender">True if copy should be sent to user email address, otherwise false</param>
        /// <param name="szPKRBuffer">Buffer which should be used to import licenses at SCA</param>
        /// <param name="Results">State of buffer</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int ISCL10License_GenerateLicenseRequest(UInt32[] LicenseIds, TSCl6LicenseCustomer Customer, bool bSentViaMail,
                                                                                                        bool bCopyToSender,
                                                                                                        out string szPKRBuffer,
                                                                                                        out UInt32[] Results);

        /// <summary>
        /// Gets the next expiration date.
        /// </summary>
        /// <param name="ExpirationDate">The next expiration date</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetNextExpirationDate(out DateTime ExpirationDate);

        /// <summary>
        /// Gets the server serial number.
        /// </summary>
        /// <param name="SerialNumber">The serial number.</param>
        /// <param name="LicenseResult">The license result.</param>
        /// <returns>0 on success, otherwise a failed hresult</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetServerSerialNumber(out string SerialNumber, out UInt32 LicenseResult);

        /// <summary>
        /// Gets the server serial number from License Manager.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetServerSerialNumberFromLicenseManager();

        /// <summary>
        /// Inits the licensing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void InitLicensing();

        /// <summary>
        /// Resets the licensing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ResetLicensing();

        /// <summary>
        /// Get a list of possible target of a signal process
        /// </summary>
        /// <param name="UserID">UserID of sender</param>
        /// <param name="signalType">Signal Type</param>
        /// <returns>List of targets</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserID[] GetSignalDestinations(int UserID, int signalType);

        /// <summary>
        /// Get a list of possible senders of a signal process
        /// </summary>
        /// <param name="UserID">UserID of receiver</param>
        /// <param name="signalType">Signal Type</param>
        /// <returns>List of senders</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserID[] GetSignalSenders(int UserID, int signalType);

        /// <summary>
        /// Get all Signal relation entries
        /// </summary>
        /// <returns>List of relations</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum GetAllSignalRelations();

        /// <summary>
        /// Get all Signal relation entries with aggregated type
        /// </summary>
        /// <returns>List of relations</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationsAggregatedTypeEnum GetAllSignalRelationsWitAggregatedType();

        /// <summary>
        /// Get all Signal relation entries of an User ID
        /// </summary>
        /// <returns>List of relations</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum GetUsersSignalRelations(int UserID, bool bBothDirections);

        /// <summary>
        /// Get all Signal relation entries of a Group ID
        /// </summary>
        /// <returns>List of relations</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum GetGroupSignalRelations(int GroupID, bool bBothDirections);

        /// <summary>
        /// Add a new Signal relation entry
        /// </summary>
        /// <returns>The newly created entry</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum.TSignalRelationEntry AddSignalRelation(TSignalRelationEnum.TSignalRelationEntry newEntry);

        /// <summary>
        /// Deletes the signal relation.
        /// </summary>
        /// <param name="SignalRelationID">The signal relation ID</param>
        /// <returns>True if delete operation was successful</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteSignalRelation(Int32 SignalRelationID);

        /// <summary>
        /// Gets the NT account names.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSIDNTAccountEnum getNTAllAccountNames();

        /// <summary>
        /// Determines whether [is public number configured on port] [the specified public number].
        /// </summary>
        /// <param name="PublicNumber">The public number.</param>
        /// <returns>True if public number is configured on port. Otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsPublicNumberConfiguredOnTrunk(string PublicNumber);

        /// <summary>
        /// Checks the public number for overlapped dialing integrity.
        /// </summary>
        /// <param name="PublicNumber">The public number.</param>
        /// <returns>True if no overlap, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool CheckPublicNumberForOverlappedDialingIntegrity(string PublicNumber);

        /// <summary>
        /// Reports who owns a public number through out parameters, not a return value. A client
        /// must check userFound and groupFound before it uses FoundEntryID and FoundName. The two
        /// flags are separate outputs, and this contract does not say whether both can be true at
        /// once. Any failure reaches the client as a TException fault, not as a flag value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetPublicNumberOwner(string PublicNumber,
            out bool userFound, out bool groupFound, out int FoundEntryID, out string FoundName);


        //---------------------------------------------------------------------------------------------------------
        #region Delete public number from list of free numbers
        //---------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Deletes a given public number from free public numbers table (if exists)
        /// </summary>
        /// <param name="publicNumber">public number to be deleted</param>
        /// <returns>number of deleted entries in database</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int DeleteFromFreeNumbersList(string publicNumber);

        /// <summary>
        /// Gets a free public number from a given number range id
        /// </summary>
        /// <param name="rangeId">range id</param>
        /// <returns>a free public number, string.empty if none found</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetFreePublicNumberFromRange(int rangeId);

        /// <summary>
        /// Gets abandoned public numbers from database table FreePublicNumbers. Ranges included in given list are excluded.
        /// </summary>
        /// <param name="excludeRanges">ranges to exclude from result</param>
        /// <returns>list of public number strings</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<string> GetAbandonedPublicNumbers(ICollection<int> excludeRanges);

        /// <summary>
        /// Finds and persists all free public numbers for a given port number range id
        /// </summary>
        /// <param name="portNumberRangeId">port number range id to find free public numbers for</param>
        /// <param name="reset">true if list is to reset before finding new numbers. false for calculating new numbers and insert into list.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void FindAndPersistFreeNumbers(int portNumberRangeId, bool reset);

        #endregion Delete public number from list of free numbers
        //---------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether given PIN is unused for all users
        /// </summary>
        /// <param name="obleRoPin">The lan phone pin.</param>
        /// <returns>
        ///   <c>true</c> if the specified lan phone pin is unused; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsPinUnused(string obleRoPin);
        
        /// <summary>
        /// This is the per-user form of IsPinUnused, which checks a PIN against all users. The
        /// userId argument is what separates the two. Any change to its meaning must keep both
        /// operations consistent for the same PIN.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsUserPinUnused(int userId, string obleRoPin);
        
        /// <summary>
        /// Gets an unused PIN
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetUnusedPin(byte PinLength);

        /// <summary>
        /// Adds an editable PhoneBook entry to Database
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, string Description, bool Hide);

        /// <summary>
        /// Modifies an editable PhoneBook entry
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, string Description, bool Hide);

        /// <summary>
        /// Deletes an editable PhoneBook entry from Database (if existing)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void deleteEditablePhoneBookEntry(int EntryID);

        /// <summary>
        /// Gets the phone controller configuration.
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPhoneControllerEnum GetPhoneControllerConfiguration(int PhoneControllerID);

        /// <summary>
        /// Adds the phone controller configuration.
        /// </summary>
        /// <returns>ID of the phone controller config</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int AddPhoneControllerConfiguration(int Period, int RescanInterval, DateTime StartTime);

        /// <summary>
        /// Modifies the phone controller configuration.
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ModifyPhoneControllerConfiguration(int PhoneControllerID, int Period, int RescanInterval, DateTime StartTime);

        /// <summary>
        /// Deletes the phone controller configuration.
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeletePhoneControllerConfiguration(int PhoneControllerID);

        /// <summary>
        /// Deletes the phone controller address range.
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        /// <param name="AddressRangeId">ID of the phone controller address range</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeletePhoneControllerAddressRange(int PhoneControllerID, int AddressRangeId);

        /// <summary>
        /// Adds a phone controller address range.
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        /// <param name="BeginAddress">The begin address.</param>
        /// <param name="EndAddress">The end address.</param>
        /// <param name="FallBackPhoneMgr">The fall back phone MGR.</param>
        /// <param name="PhoneMgr">The phone MGR.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddPhoneControllerAddressRange(int PhoneControllerID, string BeginAddress, string EndAddress, string FallBackPhoneMgr, int Id, string PhoneMgr);

        /// <summary>
        /// Deletes the phone controller address ranges.
        /// Ranges for a special controller can't be deleted after deleting the controller
        /// </summary>
        /// <param name="PhoneControllerID">ID of the phone controller config</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeletePhoneControllerAddressRanges(int PhoneControllerID);

        /// <summary>
        /// Modifies a phone controller address range.
        /// </summary>
        /// <param name="phoneControllerID">ID of the phone controller config</param>
        /// <param name="beginAddress">The begin address.</param>
        /// <param name="endAddress">The end address.</param>
        /// <param name="fallBackPhoneMgr"> Fall Back PhpMgr </param>
        /// <param name="id">The id</param>
        /// <param name="phoneMgr"> The Phone MGR </param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ModifyPhoneControllerAddressRange(int phoneControllerAddressRangeID, int phoneControllerID, string beginAddress, string endAddress, string fallBackPhoneMgr, int id, string phoneMgr);

        /// <summary>
        /// Gets the admin profiles view.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TAdminProfileEnum GetAdminProfilesView();

        /// <summary>
        /// Gets the admin users view.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TAdminUserEnum GetAdminUsersView();

        /// <summary>
        /// Adds an admin user to an specified admin profile
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int AddAdminUser(string WindowsIdentitiy, int ProfileID);

        /// <summary>
        /// Deletes the admin user.
        /// </summary>
        /// <param name="AdminUserID">The admin user ID.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteAdminUser(int AdminUserID);

        /// <summary>
        /// Sets the admin user profile.
        /// </summary>
        /// <param name="AdminUserID">The admin user ID.</param>
        /// <param name="ProfileID">The profile ID.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool SetAdminUserProfile(int AdminUserID, int ProfileID);

        /// <summary>
        /// Fills the features and returns the item title of the full feature
        /// </summary>
        /// <returns>Feature name</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string FillFeatureList(int UserID, ref TFeature[] Features);

        /// <summary>
        /// Gets used substituted numbers by group.
        /// </summary>
        /// <param name="GroupID">ID of the group</param>
        /// <returns>List of group members which uses a substitution, the number of the substitution and the ids of the numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByGroup(Int32 GroupID);

        /// <summary>
        /// Gets used substituted numbers by user.
        /// </summary>
        /// <param name="UserID">ID of the user</param>
        /// <returns>List of  users which uses a substitution, the number of the substitution and the ids of the numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByUser(Int32 UserID);

        /// <summary>
        /// Gets the used substituted numbers by internal number.
        /// </summary>
        /// <param name="InternalNumberID">ID of the internal number</param>
        /// <returns>List of  users which uses a substitution, the number of the substitution and the ids of the numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByInternalNumber(Int32 InternalNumberID);

        /// <summary>
        /// Gets the previous 2 months
        /// </summary>
        /// <returns>List of TReportingPeriod structures containing the start and end dates of the periods.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TReportingPeriod[] GetChangeLogPeriods();

        /// <summary>
        /// Retrieves the changelog entries between the two dates
        /// </summary>
        /// <returns>List of changelog entries</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TChangeLogEnum GetChangeLog(DateTime start, DateTime end);

        /// <summary>
        /// Retrieves the changelog entries between the two dates and deletes it from the database afterwards
        /// </summary>
        /// <returns>List of changelog entries</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TChangeLogEnum GetAndDeleteChangeLog(DateTime start, DateTime end);

        /// <summary>
        /// Returns the local site ID as a bare int, with no hresult wrapper. Errors arrive only as
        /// a TException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetLocalSiteID();

        /// <summary>
        /// Returns the connected sites in a single enum-style container type, in line with the
        /// other Get...Enum operations in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TConnectedSiteEnum GetConnectedSites();

        /// <summary>
        /// This is a one-way request in effect: it returns nothing, and the only failure signal is
        /// a TException fault. The bRequestReply flag is passed on as given; this contract gives it
        /// no further meaning.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void StartFullSync(bool bRequestReply);

        /// <summary>
        /// Returns a bool rather than faulting when the site is not deleted. Callers must check the
        /// result, because a false value does not arrive as a TException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteConnectedSite(int iSiteID);

        /// <summary>
        /// Returns site IDs as a plain int array. An empty array is a valid reply and is not an
        /// error.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int[] GetLooseConnectedSiteIDs();

        /// <summary>
        /// Gets the board configuration for the specified gateway
        /// </summary>
        /// <param name="strHostname">The gateway host name</param>
        /// <param name="tBoardConfig">The port configuration. If the gateway could not be reached the ports are all of type inactive</param>
        /// <param name="aTUsedPorts">The ports that are already configured</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetBoardConfig(string strHostname, out TGatewayBoardConfig tBoardConfig, out TCardPortID[] aTUsedPorts);

        /// <summary>
        /// This has no return value, so whether the request on the given card and port succeeded is
        /// reported only through a TException fault. The hostname, card ID and card-port ID are
        /// passed through as given.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ActivatePortLED(string strHostname, Int32 iCardID, Int32 iCardPortID);

        /// <summary>
        /// Gets the internal and external numbers view admin.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalAndExternalNumbersViewEnum GetInternalAndExternalNumbersView();

        /// <summary>
        /// Gets the user web admin view entry.
        /// </summary>
        /// <param name="userId">The user id.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Entities.UserWebInfo GetUserWebAdminViewEntry(int userId);

        /// <summary>
        /// Returns the UserWebAdmin information of the firstly found user item.
        /// Typically this user should be the admin root user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Entities.UserWebInfo GetFirstAdminUserWebViewEntry();

        /// <summary>
        /// Gets the user web admin view.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.Entities.UserWebInfo> GetUserWebAdminView(IpPbx.Configuration.Model.Parameters.UserViewParameters parameters);

        /// <summary>
        /// Gets the user web admin view count.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="onlyAdmins">if set to <c>true</c> [only admins].</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetUserWebAdminViewCount(string name, bool onlyAdmins);

        /// <summary>
        /// Gets the group member web view.
        /// </summary>
        /// <param name="groupId">The group id, not null.</param>
        /// <param name="count">The count, not null.</param>
        /// <param name="page">Nullable paging parameter.</param>
        /// <param name="pageSize">Nullable paging parameter.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.GroupMemberWebInfo> GetGroupMemberWebView(int groupId, out int count, Nullable<int> page, Nullable<int> pageSize);

        /// <summary>
        /// Gets the signal relations view.
        /// </summary>
        /// <param name="userId">optional int. Is set, returns the given user and its signaling relations. Dependend on its settings.</param>
        /// <param name="groupId">optional int . Is set, returns the given group and its signalng relations. Depent on is config</param>
        /// <param name="filter">optional filter string. Is set, filters the resulting collection by comparing the string to the number of the signaling relation</param>
        /// <param name="count">The count.</param>
        /// <param name="page">Nullable paging parameter.</param>
        /// <param name="pageSize">Nullable paging parameter.</param>
        /// <returns>a collection of the signal relations</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.Entities.SignalRelationWebInfo> GetSignalRelationsView(Nullable<int> userId, Nullable<int> groupId, 
            string filter, out int count, Nullable<int> page, Nullable<int> pageSize);

        /// <summary>
        /// Checks if given user email address is free and nor assigned to different user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsUserEmialAddressFree(string userEmailAddress);

        /// <summary>
        /// Checks if given SipUserId is free and nor assigned to a different user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsSipUserIdFree(string sipUserId);

        /// <summary>
        /// Calculates the thumbprint for the user, and checks if there is a certificate available. 
        /// If no certificate is available, the thumbprint will be empty, and the AuthenticationType 
        /// is changed to Certificate if changed successfully, otherwise it is set to Simple.
        /// </summary>
        /// <param name="UserID">The UserID.</param>
        /// <param name="Thumbprint">The certificate thumbprint with capital hex digits.</param>
        /// <param name="CertificateAvailable">True if a certificate is available for the user.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool GetThumbprint(int UserID, out string Thumbprint, out bool CertificateAvailable);

        /// <summary>
        /// Create a client certificate for the user, export it to file, and set the thumbprint
        /// and the user's authentication type, if the specified option is set.
        /// </summary>
        /// <param name="UserID">The UserID.</param>
        /// <param name="Password">Password for the PKCS#12 file that is exported.</param>
        /// <returns>True if the certificate was created successfully, otherwise false.</returns>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool CreateClientCertificate(int UserID, string Password);

        /// <summary>
        /// Sets the thumbprint for the user and also the user's authentication type, if the
        /// specified option is set.
        /// </summary>
        /// <param name="UserID">The UserID.</param>
        /// <param name="Thumbprint">The certificate thumbprint with capital hex digits.</param>
        /// <returns>True if the thumbprint is set successfully, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool SetThumbprint(int UserID, string Thumbprint);

        /// <summary>
        /// Creates root certificate.
        /// </summary>
        /// <param name="Password">The password which is used to protect private key</param>
        /// <param name="Thumbprint">Output parameter which contains the computed thumbprint</param>
        /// <returns>True if the certificate is created successfully, otherwise false.</returns>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool CreateRootCertificate(string Password, out string Thumbprint);

        /// <summary>
        /// Creates server certificate.
        /// </summary>
        /// <param name="Password">The password which is used to protect private key</param>
        /// <param name="Thumbprint">Output parameter which contains the computed thumbprint</param>
        /// <returns>True if the certificate is created successfully, otherwise false.</returns>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool CreateServerCertificate(string Password, out string Thumbprint);

        /// <summary>
        /// Creates root certificate and using root certificate for creating server certificates. 
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="systemManagedCertificateSecuirty">Option if SSLServerAuth and SSLClientAuth registry key will be updated</param>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void CreateRootAndServerCertificateAsync(string password, bool systemManagedCertificateSecuirty);

        /// <summary>
        /// Creates root certificate and using root certificate for creating server certificates. This is a synchronous 
        /// method which waits until creating certificat is ended.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="systemManagedCertificateSecuirty">Option if SSLServerAuth and SSLClientAuth registry key will be updated</param>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void CreateRootAndServerCertificate(string password, bool systemManagedCertificateSecuirty);

        /// <summary>
        /// Deletes the root certificate.
        /// </summary>
        /// <returns>True if operation was successful, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteRootCertificate();

        /// <summary>
        /// Deletes the server certificate.
        /// </summary>
        /// <returns>True if operation was successful, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteServerCertificate();

        /// <summary>
        /// Deletes the client certificate.
        /// </summary>
        /// <returns>True if operation was successful, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteClientCertificate();

        /// <summary>
        /// Gets the root and server certificate.
        /// </summary>
        /// <param name="certificates">The certificates split by | (Id_Root|Id_Server).</param>
        /// <returns>True on success, otherwise false.</returns>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool GetRootAndServerCertificate(out string certificates);

        /// <summary>
        /// Determines whether [is root certificate available].
        /// </summary>
        /// <returns>True if root certificate is available, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsRootCertificateAvailable();

        /// <summary>
        /// Determines whether [is server certificate available].
        /// </summary>
        /// <returns>True if server certificate is available, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsServerCertificateAvailable();

        /// <summary>
        /// Determines whether [is client certificate available].
        /// </summary>
        /// <returns>True if client certificate is available, otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsClientCertificateAvailable();

        /// <summary>
        /// Gets the client certificate.
        /// </summary>
        /// <param name="Certificate">The client certificate.</param>
        /// <returns>True on success, otherwise false.</returns>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool GetClientCertificate(int UserID, out string Certificate);

        /// <summary>
        /// Gets the ssl certificate info for port 9100 which is currently used for CD, and Admin and AIC certificate
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSslCertificateInfo GetSslCertificateInfoForPort9100();

        /// <summary>
        /// Gets the ssl certificate info for port 9101 which is currently used for CD and web certificate
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TSslCertificateInfo GetSslCertificateInfoForPort9101();

        /// <summary>
        /// Gets the remote connector certificate info.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.RemoteConnectorCertificateInfo GetRemoteConnectorCertificateInfo();

        /// <summary>
        /// Send a predifined welcome mail to the given user ids.
        /// </summary>
        /// <param name="userIds">The user ids.Not nullable. No zero length.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SendWelcomeMail(int[] userIds);

        /// <summary>
        /// Sends a test email. 
        /// </summary>
        /// <param name="MailServer">The mail server</param>
        /// <param name="TestMailSenderAndRecipient">The recipient mail</param>
        /// <param name="iServerSmtpPort">Port of SMTP server to use for connection</param>
        /// <returns>0 on Success otherwise failed HRESULT</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int SendTestEMail(string MailServer, string TestMailSenderAndRecipient, string Username, string Password, int iServerSmtpPort, bool bUseSecureConnection);

        /// <summary>
        /// Sends an email to the given recipient.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SendIpPbxMail(string recipient, string subject, string body, bool isBodyHtml);

        /// <summary>
        /// Replaces the numbers of the destination users speeddial buttons by appending their groupnumber with the source users groupnumber.  The source user should be in a group.
        /// </summary>
        /// <param name="sourceUserId">The source user internal number that is used to get the groupnumber of the user.</param>
        /// <param name="destinationUserIds">The destination user Ids that reference the users where all the speeddial numbers should be overwritten.</param>
        /// <param name="startNumber">The start index of the speedial button where the method should look for replace.</param>
        /// <param name="stopNumber">The last index of the speedial button where the method should look for replace.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.BulkAdminResult ReplaceSpeedDials(int sourceUserId, ICollection<int> destinationUserIds, int startNumber, int stopNumber);


        /// <summary>
        /// Sets the forardings for the given users. useful for bulk settings.
        /// </summary>
        /// <param name="forwardingParameters">The forwarding parameters.</param>
        /// <param name="destinationUserIds">The destination user ids.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.BulkAdminResult SetForwardings(ICollection<IpPbx.Configuration.Model.Parameters.ForwardingParameters> forwardingParameters,
            ICollection<int> destinationUserIds);

        /// <summary>
        /// Bulk admininsitration of ClientSettings for users
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.BulkAdminResult SetClientSettings(IpPbx.Configuration.Model.Parameters.ClientSettingParameters parameters, 
            ICollection<int> destinationUserIds);

        /// <summary>
        /// Retrieves the client settings from the given user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Parameters.ClientSettingParameters GetClientSettings(int userId);

        /// <summary>
        /// Gets the user internal numbers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IEnumerable<IpPbx.Configuration.Model.Info.InternalNumberInfo> GetUserInternalNumbers();

        /// <summary>
        /// Returns all user internal numbers as <see cref="T:IEnumerable<InternalNumberInfo>"/>
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IEnumerable<IpPbx.Configuration.Model.Info.InternalNumberInfo> GetInternalNumberInfos();

        /// <summary>
        /// This reads a single flag that covers all admin profiles at once. It is the counterpart
        /// of SetTwoFactorAuthenticationRequiredForAllAdminProfiles.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool GetTwoFactorAuthenticationRequiredForAllAdminProfiles();

        /// <summary>
        /// Applies one value across all admin profiles. It is the counterpart of
        /// GetTwoFactorAuthenticationRequiredForAllAdminProfiles. Failures reach the client as a
        /// TException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetTwoFactorAuthenticationRequiredForAllAdminProfiles(bool value);

        /// <summary>
        /// Retrieves the changelog entries between the two dates
        /// </summary>
        /// <returns>List of changelog entries</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.ChangeLogEntry> GetChangeLogWebView(DateTime start, DateTime end, Nullable<int> page, Nullable<int> pageSize, out int totalCount);

        /// <summary>
        /// Gets the change log WEB view entry.
        /// </summary>
        /// <param name="changeLogId">The change log id.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.ChangeLogEntry GetChangeLogWebViewEntry(int changeLogId);

        /// <summary>
        /// Gets the current roles of the logged in user.
        /// </summary>
        /// <param name="administrativeProfile">Returns the name of the corresponding administrative profile for easier handling in ApiAccess.Wpf.</param>
        /// <param name="isTenantAdmin">if set to <c>true</c> [tenant admin].</param>
        /// <returns>A collection of build in roles of the current logged in user</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<LanvaNex.Datamanager.BuildInRoles> GetCurrentUserRoles(out string administrativeProfile, out bool isServerAdmin, out bool isProviderAdmin,
            out bool isResellerAdmin, out bool isTenantAdmin);

        /// <summary>
        /// Gets reseller info.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Cloud.RegistrationApi.Model.TenantPbxInstanceResellerInfo GetResellerInfo();

        /// <summary>
        /// Determines whether name is unique.
        /// </summary>
        /// <param name="name">The name.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsNameUniqueWithinVelvodexWare(string name, EntityIdentifierType entityType, int id = 0);

        /// <summary>
        /// Gets the limited entities count information.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.EntitiesCountInfo GetEntitiesCountInfo();

        /// <summary>
        /// Creates the activation key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string CreateActivationKey();

        /// <summary>
        /// Puts the activation key.
        /// </summary>
        /// <param name="key">The key.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void PutActivationKey(string key);

        /// <summary>
        /// Validates the activation key.
        /// </summary>
        /// <param name="key">The key.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool ValidateActivationKey(string key);

        /// <summary>
        /// Gets the activation key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetActivationKey();

        /// <summary>
        /// Gets the licensing server base address.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetLicensingServerBaseAddress();

        /// <summary>
        /// Tests the license server connection.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool TestLicenseServerConnection();

        /// <summary>
        /// Sets the outbound HTTP (registry) proxy address.
        /// </summary>
        /// <param name="uri">The URI.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetOutboundHttpProxyAddress(string uri);

        /// <summary>
        /// Gets the outbound HTTP proxy address.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetOutboundHttpProxyAddress();

        /// <summary>
        /// Sets the outbound HTTP proxy credentials.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetOutboundHttpProxyCredentials(string username, string password);

        /// <summary>
        /// Sets the outbound HTTP proxy username.
        /// </summary>
        /// <param name="username">The username of the outbound proxy credentials.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetOutboundHttpProxyUsername(string username);

        /// <summary>
        /// Delete the outbound HTTP proxy credentials.
        /// If a proxy is required append the credentials to the outbound proxy address url
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteOutboundHttpProxyCredentials();

        /// <summary>
        /// Gets the outbound HTTP proxy credentials.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetOutboundHttpProxyCredentials();

        /// <summary>
        /// Gets the instance identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetInstanceId();

        /// <summary>
        /// Clears the instance identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ClearInstanceId();

        /// <summary>
        /// Gets the activation status.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.LicenseActivationStatus GetActivationStatus();

        /// <summary>
        /// Sends the activation request.
        /// </summary>
        /// <param name="type">The type.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool SendActivationRequest(IpPbx.Cloud.RegistrationApi.Model.Licensing.ActivationType type);

        /// <summary>
        /// Sends the activation request with detailed result.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="activationResultInfo">The detailed activation result.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool SendActivationRequestWithDetailedResult(IpPbx.Cloud.RegistrationApi.Model.Licensing.ActivationType type, out IpPbx.Configuration.Model.Info.ActivationResultInfo activationResultInfo);

        /// <summary>
        /// Gets the license usage list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        List<IpPbx.Cloud.RegistrationApi.Model.Licensing.Usage> GetLicenseUsageList(); 

        /// <summary>
        /// Gets the license info.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Controller.Info.LicenseInfoCollections GetLicenseInfo();

        /// <summary>
        /// Gets the license alerts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        List<IpPbx.Configuration.Model.Info.LicenseAlertInfo> GetLicenseAlerts();

        /// <summary>
        /// Reloads the license document.
        /// </summary>
        /// <returns>un unprotected license document</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string ReloadLicenseDocument();

        /// <summary>
        /// Get the license system change log.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TChangeLogEnum GetLicenseSystemChangeLog();

        /// <summary>
        /// Gets the license system change log web view entry.
        /// </summary>
        /// <param name="start">The start date.</param>
        /// <param name="end">The end date.</param>
        /// <param name="page">The page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.ChangeLogEntry> GetLicenseSystemChangeLogWebView(DateTime start, DateTime end, Nullable<int> page, Nullable<int> pageSize, out int totalCount);

        /// <summary>
        /// Determines whether CanCreateConfernece for a one or more given number.
        /// </summary>
        /// <param name="internalNumber">The number.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void VerifyCanCreateConferenceRoom(int userId, string internalNumber);

        /// <summary>
        /// Determines whether CanCreateConfernece for a one or more given number.
        /// </summary>
        /// <param name="internalNumbers">The numbers.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void VerifyCanCreateConferenceRooms(int userId, List<string> internalNumbers);

        /// <summary>
        /// Sets the federation config.
        /// </summary>
        /// <param name="config">The config.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig PutFederationConfig(IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig config);

        /// <summary>
        /// Gets the federation config.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig GetFederationConfig();

        /// <summary>
        /// Gets the FIS connection.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.FisConnectionInfo GetFisConnectionInfo();
    }
}
