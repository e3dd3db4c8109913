/*
 * Declares the WCF operations that a phone client calls on the server. They cover connection and
 * version checks, sign-in and password handling, call lists, callback requests and redial entries,
 * profile data, presence, devices, name keys, line keys, CTI, forwarding and chat settings. Many
 * operations come in pairs: one acts on the calling user, and an "Ex" variant takes an explicit
 * user ID. Every operation except Ping declares TException as a fault contract, so clients can
 * catch a typed FaultException<TException> instead of a generic fault. Types such as Number,
 * Group, Tenant and the T-prefixed enums cross the wire, so they must stay serializable data
 * contracts.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security;
using System.Net.Security;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ClientUserData;
using LanvaNex.Datamanager.PhoneClient;
using RenviLix.Transport;
using RenviLix.Transport.PhoneClient;
using SWConfigDataSharedLib.Exceptions;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Web.Model;

using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;

namespace RenviLix.WebServices.Interfaces
{
    using Transport;

    /// <summary>
    /// ProtectionLevel.None is the default for every operation, so WCF neither signs nor encrypts
    /// their messages. Only operations that set their own EncryptAndSign level are protected:
    /// password setting, authentication checks, login IDs, the pre-shared key, the client
    /// certificate, and remote inquiry configuration and credentials. That per-operation setting
    /// overrides this contract-wide one. The binding hosting this contract must be able to sign and
    /// encrypt those operations, or WCF refuses to open the service. A new operation that carries
    /// secrets needs its own EncryptAndSign setting, because it otherwise inherits None.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IPhoneClientFacade
    {
        #region reference functions

        /* Ping: e.g. for testing connection between server and client */

        /// <summary>
        /// Ping Method ( Test-Method )
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Check version
        /// if version is not ok: throws an exception
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        /// <summary>
        /// Supported client versions
        /// </summary>
        /// <returns>list of supported client versions</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        /// <summary>
        /// aktuelle User ID zurückgeben
        /// </summary>
        /// <returns>User id</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// aktueller Username zurückgeben
        /// </summary>
        /// <param name="UserName">Username</param>
        /// <returns>User id</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);


        /// <summary>
        /// Webserver-timeout (in Minutes) einen weiteren Server-Request durchführen kann
        /// </summary>
        /// <returns></returns>
        [OperationContract]        
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        #endregion


        #region Test functions

        /// <summary>
        /// werfen einer Exception zu test-zwecken
        /// </summary>
        /// <param name="iType"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ThrowException(int iType);


        /// <summary>
        /// warten (als test-funktion)
        /// </summary>
        /// <param name="iMilliSeconds"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void Wait(int iMilliSeconds);

        #endregion



        #region Client Server functions

        /// <summary>
        /// GetUniqueServerID
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        Guid GetUniqueServerID();

        /// <summary>
        /// Get Newest Client Info
        /// </summary>
        /// <returns>Returns the download link</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetNewestClientInfo(string deviceId);

        #endregion


        #region IpPbx functions

        /// <summary>
        /// Alle Rollen des Users holen
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetMyRoles();

        /// <summary>
        /// Security check (fills Thread-PushdownContext with usedID and roles)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void checkSecurity();

        /// <summary>
        /// GetUserIDByUserName
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetUserIdByUserName(string userName);

        /// <summary>
        /// GetUserIDByInternalName
        /// </summary>
        /// <param name="internalName"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetUserIDByInternalName(string internalName);

        /// <summary>
        /// set an (other and expired) password for an user (as admin)
        /// </summary>
        /// <param name="OldPassword"></param>
        /// <param name="NewPassword"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetCryptedPassword(byte[] OldPassword, byte[] NewPassword);

        /// <summary>
        /// setzt einen Password für einen Benutzer (nur von admins verwendet)
        /// </summary>
        /// <param name="userID">Benutzer</param>
        /// <param name="newPassword">Passwort</param>
        /// <param name="expired">Passwort ablaufen ?</param>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void SetIpPbxPasswordByAdmin(int userID, byte[] newPassword, bool expired);

        /// <summary>
        /// Authentifiziert einen IpPbx Benuzter
        /// </summary>
        /// <param name="strIpPbxUserName">Benutzer</param>
        /// <param name="strPassword">Passwort</param>
        /// <param name="strNonce">Nonce</param>
        /// <returns> -1 Falsche IpPbx-Kundenkennung; -2 Falsche IpPbx-Kundenkennung oder IpPbx-Kennwort; 0 IpPbx-Kundenkennung ist gesperrt</returns>
        [OperationContract(ProtectionLevel =  ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        int CheckIpPbxUserAuthentication(string strIpPbxUserName, string strPassword, string strNonce);

        /// <summary>
        /// Authentifiziert einen IpPbx Benuzter mit Pin
        /// </summary>
        /// <param name="strIpPbxUserName">Benutzer</param>        
        /// <param name="strPassword">Passwort</param>
        /// <param name="strNonce">Nonce</param>
        /// <returns>-1 Falsche IpPbx-Kundenkennung; -2 Falsche IpPbx-Kundenkennung oder IpPbx-Kennwort; 0 IpPbx-Kundenkennung ist gesperrt</returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        int CheckIpPbxUserAuthenticationEx(string strIpPbxUserName, string strPassword, string strNonce);

        /// <summary>
        /// increase number of failed login attempts
        /// </summary>
        /// <param name="ipPbxUserName">ip pbx user name</param>
        /// <param name="locked">true if user is locked</param>
        /// <returns>shows success</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IncreaseFailedLoginAttempts(string ipPbxUserName, out bool locked);

        /// <summary>
        /// liefert die Phone-View des Benutzers
        /// </summary>
        /// <param name="UserID">Benutzer</param>
        /// <returns>Phone-View des Benutzers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPhoneClientViewEnum GetPhoneClientView(int UserID);

        /// <summary>
        /// liefert die Nummern-Mappings des Benutzers
        /// </summary>
        /// <param name="UserID">Benutzer</param>
        /// <returns>Nummern-Mappings des Benutzers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserNumberMappingViewEnum GetNumberMappings(int UserID);

        /// <summary>
        /// lists all numbers of the user
        /// </summary>
        /// <param name="userId">user's id</param>
        /// <returns>list of all user's numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<Number> GetNumbers(int userId);

        /// <summary>
        /// Get the corresponding number asignment to an IpPbxInternalNumber
        /// </summary>
        /// <param name="internalNumber">the user internal number (IpPbxInternalNumber)</param>
        /// <returns>the corresponding asignment</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        Number GetInternalNumber(string internalNumber);

        /// <summary>
        /// User Record testieren/aktualisieren
        /// </summary>
        /// <param name="UserID">Benutzer</param>
        /// <param name="UserEntryData">UserEntryData</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UpdateUserData(int UserID, TUserEnum.TUserEntry UserEntryData);

        /// <summary>
        /// User Daten holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum GetUserDataEnum();

        /// <summary>
        /// RedialItem-Daten holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRedialItemEnum GetRedialItems();

        /// <summary>
        /// RedialItem-Daten holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRedialItemEnum GetRedialItemsEx(int UserID);


        /// <summary>
        /// RedialItems einer User löschen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItems();

        /// <summary>
        /// RedialItems einer User löschen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItemsEx(int iUserID);


        /// <summary>
        /// RedialItem löschen
        /// </summary>
        /// <param name="RedialItemID">PhoneCallID</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItem(int RedialItemID);

        /// <summary>
        /// RedialItem löschen 
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <param name="RedialItemID">PhoneCallID</param>
        /// <remarks>
        /// der UserID gibt einem Admin-Benutzer die Möglichkeit
        /// DckPhCall von den Benutzern zu löschen, die er administrieren darf
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItemEx(int UserID, int RedialItemID);



        /// <summary>
        /// PhoneCall (Liste) löschen
        /// </summary>
        /// <param name="PhoneCallID">PhoneCallID</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCall(int PhoneCallID);



        /// <summary>
        /// PhoneCallbackRequest löschen
        /// </summary>
        /// <param name="IpPbxPhoneCallID">IpPbx Phone call ID</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID);

        /// <summary>
        /// PhoneCallbackRequest löschen 
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <param name="IpPbxPhoneCallID">IpPbx Phone Call ID</param>
        /// <remarks>
        /// der UserID gibt einem Admin-Benutzer die Möglichkeit
        /// PhoneCallbackRequest von den Benutzern zu löschen, die er administrieren darf
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequestEx(int UserID, int IpPbxPhoneCallID);

        /// <summary>
        /// PhoneCallbackRequest löschen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequests();


        /// <summary>
        /// PhoneCallbackRequest löschen
        /// </summary>
        /// <param name="UserID">UserID</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequestsEx(int UserID);

        /// <summary>
        /// PhoneCall löschen 
        /// </summary>
        /// <param name="PhoneCallID">PhoneCallID</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallEx(int UserID, int PhoneCallID);


        /// <summary>
        /// PhoneCall löschen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCalls();


        /// <summary>
        /// PhoneCall löschen 
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <remarks>
        /// der UserID gibt einem Admin-Benutzer die Möglichkeit
        /// PhoneCalls von den Benutzern zu löschen, die er administrieren darf
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallsEx(int UserID);


        /// <summary>
        /// CallBack holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequests();

        /// <summary>
        /// CallBack holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequestsEx(int UserID);


        /// <summary>
        /// Anruferliste holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallListEnum GetUserPhoneCallList();




        /// <summary>
        /// Anruferliste holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallListEnum GetUserPhoneCallListEx(bool OnlyNew);


        /// <summary>
        /// Anruferliste holen als Enum
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallListEnum GetUserPhoneCallListEx2(int UserID, bool OnlyNew);


        /// <summary>
        /// testet ob der User neue Anruferlisteeinträge hat
        /// </summary>
        /// <returns></returns>    
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasUserNewPhoneCalls();


        /// <summary>
        /// testet ob der User neue Anruferlisteeinträge hat
        /// </summary>
        /// <returns></returns>    
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasUserNewPhoneCallsEx(int UserID);


        /// <summary>
        /// Status des Rückrufs setzen
        /// </summary>
        /// <param name="CallBackState"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallbackRequestState(int PhoneCallID, short CallBackState);


        /// <summary>
        /// Status des Rückrufs setzen
        /// </summary>
        /// <param name="CallBackState"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallbackRequestStateEx(int UserID, int PhoneCallID, short CallBackState);

        /// <summary>
        /// sets all phonecalls for user viewed 
        /// </summary>
        /// <param name="value"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallsViewed(bool value);


        /// <summary>
        /// sets all phonecalls for user viewed 
        /// </summary>
        /// <param name="value"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallsViewedEx(int UserID, bool value);


        /// <summary>
        /// sets phonecalls of a user to viewed 
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <param name="iCallIDs">list of call ids</param>
        /// <param name="value">flag</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallsViewedEx2(int UserID, int[] iCallIDs, bool value);

        /// <summary>
        /// holt die Statistics über die Anruferliste 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetCallListStatistics(int iUserID, out int iNewSimpleCalls, out int iTotalSimpleCalls, out int iNewCallbackRequests, out int iTotalCallbackRequests, out int iVoiceMails, out int iRedialEntries);


        //Features

        /// <summary>
        /// füllt die Liste der FeaturesListe
        /// </summary>
        /// <param name="Features"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string FillFeatureList(int UserID, ref TFeature[] Features);

        /// <summary>
        /// Get Feature Profile
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        FeatureProfile GetFeatureProfile(int userId);
        

        //UserProfile begin

        /// <summary>
        /// User-Profil-Daten holen
        /// </summary>
        /// <returns></returns>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] getUserProfileData(int UserID);


        /// <summary>
        /// User-Profil-Daten setzen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void setUserProfileData(int UserID, byte[] userData);


        /// <summary>
        /// User-Profil-Daten setzen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void setUserProfileDataSync(int UserID, byte[] userData);

        /// <summary>
        /// get user profile elemtes by key
        /// </summary>
        /// <param name="UserID">userid</param>
        /// <param name="keys">keys</param>
        /// <returns>keys with there values</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserProfileElement[] GetUserProfileElements(int UserID, string[] keys);

        /// <summary>
        /// saved a group of user profile elements
        /// </summary>
        /// <param name="UserID">iUserID</param>
        /// <param name="elemets">user profile elements</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserProfileElements(int UserID, TUserProfileElement[] elemets);

        /// <summary>
        /// User-Profil-Daten und Einzelelemente setzen
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void setUserProfileDataWithElements(int UserID, byte[] userData, TUserProfileElement[] elements);


        /// <summary>
        /// holt zu einer Nummer den Inhaber (EntryID, User oder Group)
        /// </summary>
        /// <param name="PublicNumber">Number</param>
        /// <param name="userFound">bUserfound param</param>
        /// <param name="groupFound">bGroupfound param</param>
        /// <param name="FoundEntryID">iFoundEntryID param</param>
        /// <param name="FoundName">sFoundName param</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetPublicNumberOwner(string PublicNumber, out bool userFound, out bool groupFound, out int FoundEntryID, out string FoundName);



        /// <summary>
        /// Liste der Parrallelrufnummern holen
        /// Inhalt sind alle (mit "-" getrennte) Rufvorstufen, Länderkennzahl und OrtsNetzKennzahl 
        /// </summary>
        /// <returns>Ziel-Numern</returns>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetUserParallelCalls(int UserID);

        /// <summary>
        /// Liste der Parrallelrufnummern setzen
        /// Inhalt sind alle (mit "-" getrennte) Rufvorstufen, Länderkennzahl, OrtsKennzahl und Rufnummer
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Numbers"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserParallelCalls(int UserID, string[] Numbers);


        /// <summary>
        /// Liste der CRM-Regeln holen
        /// </summary>
        /// <returns>CRM-Regeln</returns>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetEnabledCRMRules(int UserID);

        /// <summary>
        /// Liste der CRM-Regeln setzen
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="RuleNames"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetEnabledCRMRules(int UserID, string[] RuleNames);

        /// <summary>
        /// Liste der Mobile-IpPbxInternal-Nummern holen
        /// </summary>
        /// <returns>MINs</returns>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetUserMINs(int UserID);

        /// <summary>
        /// Liste der Mobile-IpPbxInternal-Nummern setzen
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="MINs"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserMINs(int UserID, string[] MINs);


        //UserProfile end

        /// <summary>
        /// testet ob der (aktuelle) User in einer Rolle ist
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);


        /// <summary>
        /// Liste der IpPbx-Kundenkennungen holen, die der User administrieren kann.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        /// <summary>
        /// testet ob der (aktuelle) User in einer Rolle ist und prüft den Zugriff
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRoleAndCheckAccess(BuildInRoles role, out bool passwordExpired, out bool passwordPolicyEnabled);

        ///<Summary>
        ///generiert, für CTI, aus einer Nummer die E164-Nummer
        ///</Summary>
        ///<param name="Number"></param>
        ///<param name="LocationID"></param>
        ///<returns>E164 Nummer</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string MakeNumberCanonical(string Number, int LocationID);

        /// <summary>
        /// get narrow user list
        /// </summary>
        /// <returns>narrow user list</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TNarrowUserListEnum GetNarrowUserList();

        /// <summary>
        /// get oblero pin and mac information
        /// </summary>
        /// <returns>oblero pin and mac information</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserObleRoPINMACListEnum GetObleRoPinAndMACList();

        /// <summary>
        /// save auto login mac address
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetAutoLoginMACAddress(int iUserID, string strMacAddress);



        /// <summary>
        /// Get all user devices
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetCurrentUserDevices();


        /// <summary>
        /// Get all user devices
        /// </summary>
        /// <returns></returns>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserDevice[] GetCurrentUserDevicesEx(int UserID);


        /// <summary>
        /// Get Login ID
        /// </summary>
        /// <returns></returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        Guid GetUserLoginID();

        /// <summary>
        /// Get Login ID
        /// </summary>
        /// <returns></returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        Guid GetUserLoginIDEx(int UserID);
        
        /// <summary>
        /// Get login ID
        /// </summary>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        Guid GetUserLoginIDEx2(int UserID, IpPbx.Model.Info.LoginIdType type);
        
        /// <summary>
        /// Get current Preshared Key
        /// </summary>
        /// <returns></returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        byte[] GetCurrentPSK();

        /// <summary>
        /// Get current Preshared Key
        /// </summary>
        /// <returns></returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        byte[] GetCurrentPSKEx(int UserID);

        /// <summary>
        /// set states of iUserID's phonenumbers.
        /// <para>If numbers are not already registered, the numbers will be created.</para>
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhonenumberAvailableStates(int iUserID, string sDeviceSessionID, IpPbxCDSSharedServiceLib.CDS.DataContracts.TNumberStatus[] aNumbers, bool bResetExisitingStatus);    

        /// <summary>
        /// set available state of iUserID's Session
        /// </summary>
        /// <param name="iUserID">user id</param>
        /// <param name="sSessionID">Session id of device</param>
        /// <param name="bAvailable">True is state available, false is state busy</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable);



        /// <summary>
        /// sets device status "away"
        /// </summary>
        /// <param name="iUserID">user id</param>
        /// <param name="sDeviceSessionID">Session id of device</param>
        /// <param name="bIsAway">true is state away, false is state available</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetDeviceAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway);

        /// <summary>
        /// Sets rich presence for the user
        /// </summary>
        /// <param name="iUserID">The ID of the user whose rich presence is supposed to be set</param>
        /// <param name="bIsAway">Whether or not the user is away</param>
        /// <param name="bDoNotDisturb">Whether or not the user is in "do not disturb" mode</param>
        /// <param name="dExpirationDate">The time as of which the rich presence settings expire</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetRichPresenceInfo(int iUserID, bool bIsAway, bool bDoNotDisturb, DateTime dExpirationDate);

        /// <summary>
        /// Sets information text for user
        /// </summary>
        /// <param name="iUserID">The ID of the user</param>
        /// <param name="sAwayText">The new information text</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetRichPresenceInfoText(int iUserID, string sAwayText);

        /// <summary>
        /// Returns the information text for the specified user
        /// </summary>
        /// <param name="iUserID">The ID of the user</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetRichPresenceInfoText(int iUserID);

        /// <summary>
        /// Returns the rich presence settings for the specified user
        /// </summary>
        /// <param name="iUserID">The ID of the user</param>
        /// <param name="bIsAway">Outputs whether the user is away</param>
        /// <param name="bDoNotDisturb">Outputs whether the user is in "do not disturb" mode</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetRichPresenceInfo(int iUserID, out bool bIsAway, out bool bDoNotDisturb);

        /// <summary>
        /// Returns the rich presence settings for the specified user
        /// </summary>
        /// <param name="iUserID">The ID of the user</param>
        /// <param name="bIsAway">Outputs whether the user is away</param>
        /// <param name="bDoNotDisturb">Outputs whether the user is in "do not disturb" mode</param>
        /// <param name="dExpirationDate">The time as of which the rich presence expires</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetRichPresenceInfoEx(int iUserID, out bool bIsAway, out bool bDoNotDisturb, out DateTime dExpirationDate);

        /// <summary>
        /// Gets the appointment information for the specified user
        /// </summary>
        /// <param name="iUserID">The user whose appointment information is requested</param>
        /// <param name="dExpirationDate">The expiration time of the appointment information</param>
        /// <returns>The appointment information</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetRichPresenceAppointmentText(int iUserID, out DateTime dExpirationDate);

        /// <summary>
        /// Sets the appointment information for the specified user
        /// </summary>
        /// <param name="iUserID">The user for whom to set the appointment information</param>
        /// <param name="sAppointmentText">The new appointment iformation</param>
        /// <param name="dExpirationDate">The expiration time of the appointment information</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetRichPresenceAppointmentText(int iUserID, string sAppointmentText, DateTime dExpirationDate);

        /// <summary>
        /// Returns the information text for the specified user. Same as GetRichPresenceInfoText()
        /// </summary>
        /// <param name="iUserID">The ID of the user</param>
        /// <returns>The information text for the specified user</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetRichPresenceInfoTextEx(int iUserID);

        /// <summary>
        /// Sets the device busy state
        /// </summary>
        /// <param name="iUserID">The user whose device state is supposed to be set</param>
        /// <param name="sDeviceSessionID">The ID of the device whose busy state is supposed to be set</param>
        /// <param name="value">Whether or not the device is to be seen as busy</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value);

        /// <summary>
        /// returns popup state (show or don't show) for recording wizard for user
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns>popup state</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool GetRecordingWizardPopupState(int UserID);

        /// <summary>
        /// saves popup state (show or don't show) for recording wizard for user
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="value"></param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetRecordingWizardPopupState(int UserID, bool value);

        /// <summary>
        /// Get local site id of this server
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetLocalSiteID();


        /// <summary>
        /// registers the mobile device
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, string version, string language, string os, string osVersion);

        /// <summary>
        /// unregisters the mobile device
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UnregisterMobileDevice(int userId, string deviceSessionId);

        /// <summary>
        /// unregisters all mobile devices of user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UnregisterAllMobileDevices(int userId);

        /// <summary>
        /// Gets name key list of user
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <returns>name key list of user</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        NameKeyList GetNameKeyList(int UserID);

        /// <summary>
        /// Updates the name key list of the user
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <param name="entryList">new name key list of user</param>
        /// <returns>true if name key list got updated</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool UpdateNameKeyList(int UserID, List<NameKeyListEntry> entryList);

        /// <summary>
        /// Gets the name key limit of the user
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <returns>name key limit of the user</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetMaxNameKeyCount(int UserID);

        /// <summary>
        /// Sets the name key limit for the user. Requires special configuration read/write roles 
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <param name="MaxNameKeyCount">maximal name key count</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetMaxNameKeyCount(int UserID, int MaxNameKeyCount);

        /// <summary>
        /// Migrates existing name key list from blob to dedicated table
        /// </summary>
        /// <param name="UserID">user id</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void MigrateNameKeyListFromBlob(int UserID);

        /// <summary>
        /// Gets a list of all UserIDs whose user settings containt a name key list in the blob element
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        List<int> GetUserIDListForImportingNameKeyListFromBlob();

        /// <summary>
        /// Gets number history list of user for name
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <param name="name">name</param>
        /// <returns>number history list of user for name</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        NumberHistoryList GetNumberHistoryList(int UserID, string name);

        /// <summary>
        /// Updates the number history list of the user
        /// </summary>
        /// <param name="numberHistoryList">new number history list of user</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UpdateNumberHistoryList(NumberHistoryList numberHistoryList);

        /// <summary>
        /// Get CTI setting of user
        /// </summary>
        /// <param name="iUserID">user id</param>
        /// <returns>CTI setting</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TCtiSettings GetCtiSettings(int iUserID);

        /// <summary>
        /// Deletes CTI setting of user
        /// </summary>
        /// <param name="iUserID">user id</param>
        /// <returns >true if it's update User_CtiSetting-Entry succeed, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteCtiSettings(int iUserID);

        /// <summary>
        /// Update CTI setting of user
        /// </summary>
        /// <param name="tCtiSetting">CTI setting</param>
        /// <returns>true if it's update User_CtiSetting-Entry succeed, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool UpdateCtiSettings(TCtiSettings tCtiSetting);

        /// <summary>
        /// Returns a list of the active and inactive PIN-authentization entries in an undefined order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        List<UserPinAuthEntry> GetAllUserPinAuthEntries();

        /// <summary>
        /// Gets X509 certificate of user
        /// </summary>
        /// <param name="Certificate"></param>
        /// <returns>X509 certificate of user</returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool GetClientCertificate(out string Certificate);


        /// <summary>
        /// get all groups of the user.
        /// </summary>
        /// <returns>all groups of the user.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<Group> GetGroups(int userId);

        /// <summary>
        /// get some user tenant information.
        /// </summary>
        /// <returns>user tenant information.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        Tenant GetTenantInfo(int userId);

        /// <summary>
        /// set the remote inquiry config.
        /// </summary>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void SetRemoteInquiryConfiguration(int userId, bool enabled, bool usePin, string pin);

        /// <summary>
        /// gets the remote inquiry config.
        /// </summary>
        /// <returns>the remote inquiry config.</returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        RemoteInquiryConfiguration GetRemoteInquiryConfiguration(int userId);

        /// <summary>
        /// gets the remote inquiry credentials.
        /// </summary>
        /// <returns>the remote inquiry credentials.</returns>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        RemoteInquiryCredentials GetRemoteInquiryCredentials(int userId);

        /// <summary>
        /// sets the remote inquiry credentials.
        /// </summary>
        [OperationContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void SetRemoteInquiryCredentials(int userId, RemoteInquiryCredentials remoteInquiryCredentials);

        /// <summary>
        /// get all keys of a user's key value pair list
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<string> GetAllKeys(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.KeyValuePairListName name);


        /// <summary>
        /// gets all key value pairs associated with keys
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<ProfileEntry> GetKeyValuePairs(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.KeyValuePairListName name, ICollection<string> keys);

        /// <summary>
        /// puts key value pars into the key value pair list
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void PutKeyValuePairs(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.KeyValuePairListName name, ICollection<ProfileEntry> keyValuePairs);


        /// <summary>
        /// gets the line key configuration
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<LineKeyConfiguration> GetLineKeyConfiguration(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.LineKeyListName name);

        /// <summary>
        /// puts the line key configuration
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void PutLineKeyConfiguration(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.LineKeyListName name, ICollection<LineKeyConfiguration> lineKeys);



        /// <summary>
        /// get line key count limit
        /// </summary>
        /// <param name="userId"> user id</param>
        /// <param name="name">  name of the line key count</param>
        /// <returns>the max count</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetMaxLineKeyCount(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.LineKeyListName name);

        /// <summary>
        /// set line key count limit
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetMaxLineKeyCount(int userId, IpPbx.Configuration.Controller.Adapter.UserProfileDataAdapter.LineKeyListName name, int? maxLineKeyCount);


        /// <summary>
        /// gets sip username and password for the phone client
        /// </summary>
        /// <param name="userId">user id</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserSipCredentialsShort GetSipCredentials(int userId);

        /// <summary>
        /// gets Forwarding Configuration for user
        /// </summary>        
        [OperationContract]
        [FaultContract(typeof(TException))]
        ForwardingConfiguration GetForwardingConfiguration(int userId);

        /// <summary>
        /// Puts Forwarding Configuration for user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool PutForwardingConfiguration(int userId, ForwardingConfiguration forwardingconfiguration);

        /// <summary>
        /// Gets default media encryption type for user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetDefaultMediaEncryptionType(int userId);

        /// <summary>
        /// Sets media encryption type for user 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetDefaultMediaEncryptionType(int userId, int defaultMediaEncryptionType);

        /// <summary>
        /// Get Federation Config
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IpPbx.Configuration.Model.Info.FederationConfigInfo GetFederationConfig();

        /// <summary>
        /// Sets the chat configuration for the given user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool PutChatConfiguration(int userId, ChatConfiguration chatConfiguration);

        #endregion
    }
}
