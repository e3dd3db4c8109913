using System;
using System.Collections.Generic;
using System.ServiceModel;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport.PhoneClient;
using RenviLix.WebServices.Interfaces;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using System.Linq;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbx.Cloud.RegistrationApi.Model;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.Server.PresMgrManager;
using RenviLix.WebSockets;
using IpPbx.Model.Info;
using RenviLix.Server.Devices;
using RenviLix.WebServices.WCFUtils;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.WebServices
{
    /// <summary>
	/// Implements the interface between client and server<br></br><br>
	/// </br></br></summary>
	public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
	{
        /// <summary>
        /// Returns a list with all not obligatory users<br/><br/>
        /// </summary>
		public TNarrowUserListEnum GetNarrowUserList()
		{
            // The role check comes before any database access, so a caller without the role reads
            // nothing.
            try{
				// Initializiations
				SDiagnostics.OnCallReceived(ClassTrace, "GetNarrowUserList", false);

                // Check privileges
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient, BuildInRoles.UserListProvider);

                // Get the data from database
                DMPhoneClient phoneDM = new DMPhoneClient();
                // A fresh data set is used for each call, so no state is shared between requests.
                DataSetPhoneClient dataSetPhoneClient = new DataSetPhoneClient();
                phoneDM.fillDataSetWithNarrowUserList(dataSetPhoneClient);

                // The list wrapper is built from the filled data set.
                return new TNarrowUserListEnum(dataSetPhoneClient);
            }
            catch(Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("GetNarrowUserList", "Failed with {0}", ex.Message);
                // Every failure, including a failed role check, reaches the client as a typed SOAP
                // fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //GetNarrowUserList

        /// <summary>
		/// Returns a list with all user ObleRo PINs and MAC addreses<br></br><br>
		/// </br></br></summary>
		public TUserObleRoPINMACListEnum GetObleRoPinAndMACList()
		{
            // Only callers in the authentication provider role may read PINs and MAC addresses.
            try{
				// Initializiations
				SDiagnostics.OnCallReceived(ClassTrace, "GetObleRoPinAndMACList", false);

                // Check privileges
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);

                // Get the data from database
                DMPhoneClient phoneDM = new DMPhoneClient();
                // A fresh data set is used for each call, so no state is shared between requests.
                DataSetPhoneClient dataSetPhoneClient = new DataSetPhoneClient();
                phoneDM.fillDataSetWithUserPinMacList(dataSetPhoneClient);

                // The list wrapper is built from the filled data set.
                return new TUserObleRoPINMACListEnum(dataSetPhoneClient);
            }
            catch(Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("GetObleRoPinAndMACList", "Failed with {0}", ex.Message);
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //GetObleRoPinAndMACList

        /// <summary>
		/// Sets the autologin Mac address<br></br><br>
		/// </br></br></summary>
		public void SetAutoLoginMACAddress(int iUserID, string strMacAddress)
		{
            // Only callers in the authentication provider role may change the auto-login address.
            try
            {
                // Initializiations
				SDiagnostics.OnCallReceived(ClassTrace, "SetAutoLoginMACAddress", false);

                // Check privileges
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);

                // Get the data from database.
                DMUser userDM = new DMUser();
                // The data set is passed by reference to the fill call below.
                DataSetUser dataSetUser = new DataSetUser();
                // This loads only the row for iUserID. The remaining filter arguments are empty or
                // null, so they do not narrow the result.
                userDM.fillDataSet(ref dataSetUser, new OrderBy[0], true, false, 0, iUserID, string.Empty, string.Empty, string.Empty, 
                    SBoolean.NullBoolean, SBoolean.NullBoolean, string.Empty, string.Empty);

                // Update the DataSet
                if (dataSetUser.Users.Count == 1)
                {
                    // The detector takes a snapshot of the row before it is changed. It must be
                    // created before the assignment below, or it would see no difference.
                    var detector = new UserEnumChangeDetector(dataSetUser.Users[0]);

                    // Update the dataset
                    dataSetUser.Users[0].AutoLoginPhone = strMacAddress;

                    // Update the database
                    userDM.updateDataSet(dataSetUser);

                    // This compares the stored row against the snapshot after the database update,
                    // so change notifications follow only a successful write.
                    detector.detectChanges(dataSetUser.Users[0]);
                }
            }
            catch(Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("SetAutoLoginMACAddress", "Failed with {0}", ex.Message);
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //SetAutoLoginMACAddress

        /// <summary>
		/// Returns the IDs of all logged in devices for one user<br></br><br>
		/// </br></br></summary>
		public string[] GetCurrentUserDevices()
		{
            // The role is not checked here. Only a non-zero user ID from the call context is
            // required.
            try{
				// Initializiations
				SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserDevices", false);

                // Check privileges
                int loginUserID = CalleNex.GetCurrentIpPbxUserID();
                // A user ID of 0 means the caller has no user context, so there are no devices to
                // list.
                if (loginUserID == 0)
                    throw new SSecurityException("No valid user context");

                var devices = DeviceListManager.GetUserDevices(loginUserID);
				// The capacity is preset to the device count, because exactly one entry is added
				// per device.
				var listDevices = new List<string>(devices.Length);
				for (int i = 0; i < devices.Length; i ++)
				{
					// The result holds each device's id, its MAC address, in the order the device
					// list returns them.
					listDevices.Add(devices[i].m_sMacAddress);
				}
 
               // With no logged-in devices, the result is an empty array.
               return listDevices.ToArray();
            }
            catch (Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("GetCurrentUserDevices", "Failed with {0}", ex.Message);
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
		} //GetCurrentUserDevices

        /// <summary>
		/// Returns all logged in devices for one user<br></br>
		/// </br></summary>
		public TUserDevice[] GetCurrentUserDevicesEx(int UserID)
		{
            // Reading your own devices needs the role set in accessRoles; reading another user's
            // devices needs the authentication provider role.
            try{
				// Initializiations
				SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserDevicesEx", false);
                // An incoming UserID of 0 is allowed. It selects the calling user.
                ClassTrace.TraceInfo("GetCurrentUserDevicesEx", "(UserID:{0})", UserID);

                // Receive the login user id
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                // If the ID is still 0 after falling back to the caller, there is no user to act
                // for.
                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Returns the data
                return DeviceListManager.GetUserDevices(UserID);
            }
            catch (Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("GetCurrentUserDevicesEx", "Failed with {0}", ex.Message);
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
		} //GetCurrentUserDevicesEx

        /// <summary>
        /// Returns the LoginID of the current user.
        /// The result will be an empty GUID if yo used a cleartext Password
        /// </summary>
        public Guid GetUserLoginID()
        {
            // Returns the value of the calling context
            return GetUserLoginIDEx(0);
        } // GetUserLoginID


        /// <summary>
		/// Returns the LoginID of the current user.<br></br>
		/// The result will be an empty GUID if you have used a cleartext password<br></br><br>
		/// </br></br></summary>
        public Guid GetUserLoginIDEx(int UserID)
        {
            // Call the extended method
            return GetUserLoginIDEx2(UserID, LoginIdType.SIPMD5);
        } // GetUserLoginIDEx

        /// <summary>
		/// Returns the LoginID of the user
		/// </summary>
        public Guid GetUserLoginIDEx2(int UserID, LoginIdType type)
        {
            // Reading your own login ID needs the role set in accessRoles; reading another user's
            // needs the authentication provider role.
            try
            {
                // Initializiations
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserLoginIDEx2", false);

                // Receive the login user id
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                // Reaching this point with 0 means neither the argument nor the call context
                // supplied a user.
                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // This traces the resolved user ID, not the argument that was passed in.
                ClassTrace.TraceInfo("GetUserLoginIDEx2", "(UserId: {0}, Type: {1}) ", UserID, type);

                // Look for the ID and returns the data
                return LoginIDManager.GetUserLoginID(UserID, type);
            }
            catch (Exception ex)
            {
                // Only the message is traced. The exception itself is wrapped for the client
                // below.
                ClassTrace.TraceError("GetUserLoginIDEx2", "Failed with {0}", ex.Message);
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //GetUserLoginIDEx2


        /// <summary>
		/// Returns the pre shared secret of the current user<br></br>
		/// The result will be an empty byte[] if you have used a cleartext password<br></br><br>
		/// </br></br></summary>
		public byte[] GetCurrentPSK()
        {
            // 0 selects the calling user, and the role check then treats the call as a user
            // reading their own data.
            return GetCurrentPSKEx(0);
        } //GetCurrentPSK


        /// <summary>
		/// Returns the pre shared secret of the given user<br></br><br>
		/// </br></br></summary>
        public byte[] GetCurrentPSKEx(int UserID)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentPSKEx", false);

            // Reading your own key needs the system phone client role; reading another user's key
            // needs the authentication provider role.
            try
            {
                // Receive the login user id
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                // Reaching this point with 0 means neither the argument nor the call context
                // supplied a user.
                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Look for the PSK and returns the data
                return LoginIDManager.GetUserPSK(UserID);
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("GetUserLoginIDEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //GetCurrentPSKEx


		/// <summary>
		/// Sets the status of phone numbers of user
		/// used for the presencemanager
		/// </summary>
		public void SetUserPhonenumberAvailableStates(int iUserID, string sDeviceSessionID, TNumberStatus[] aNumbers, bool bResetExisitingStatus)
		{
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetUserPhonenumberAvailableStates", false);
		    // The change is only queued here. The presence manager's execute thread applies it
		    // later, so success means queued, not applied.
		    try
		    {
                // Only the user, the session ID and the reset flag are traced. The number list is
                // left out of the trace.
                ClassTrace.TraceInfo("SetUserPhonenumberAvailableStates", "({0},{1},...,{2}", iUserID, sDeviceSessionID, bResetExisitingStatus);

                // Receive the login user id
		        if (iUserID == 0)
		            iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Look for an unknown ip
                if (sDeviceSessionID.StartsWith("unknown:", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    // A session ID starting with "unknown:" in any letter case is replaced by the
                    // caller's IP address, so presence is keyed by the address the request came
                    // from.
                    sDeviceSessionID = SDiagnostics.ClientIpAddress();
                } //if

                // sets the action. The execute thread will do the needed operations here.
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetNumberState(iUserID, sDeviceSessionID, aNumbers, bResetExisitingStatus));
			}
			catch(Exception ex)
			{
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetUserPhonenumberAvailableStates", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		} //SetUserPhonenumberAvailableStates

        /// <summary>
        /// Sets the busy line info of a device
        /// used for the presencemanager
        /// </summary>
        public void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetBusyLineInfo", false);
            // The change is only queued here. The presence manager's execute thread applies it
            // later.
            try
            {
                ClassTrace.TraceInfo("SetBusyLineInfo", "({0},{1},{2})", iUserID, sDeviceSessionID, value);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Look for an unknown ip
                if (sDeviceSessionID.StartsWith("unknown:", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    // A session ID starting with "unknown:" in any letter case is replaced by the
                    // caller's IP address.
                    sDeviceSessionID = SDiagnostics.ClientIpAddress();
                } //if

                // sets the action. The execute thread will do the needed operations here.
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetBusyLineInfo(iUserID, sDeviceSessionID, value));
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetBusyLineInfo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //SetBusyLineInfo


		/// <summary>
        /// Sets the availablity status of a device. This status will be used for
        /// status signaling to the presence manager.
        /// </summary>
        /// <param name="iUserID"><i>Optional:</i> The user ID may be 0 on a directly ip pbx signaling.</param>
        /// <param name="sSessionID">The session ID of the device.</param>
        /// <param name="bAvailable">true if the device is ready to receive calls</param>
        public void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetDeviceStateAvailable", false);
            // The change is only queued here. The presence manager's execute thread applies it
            // later.
            try
            {
                // The user ID may be 0 when the ip pbx signals directly. It is resolved from the
                // call context below.
                ClassTrace.TraceInfo("SetDeviceStateAvailable", "(UserId:{0} SessionId:{1} DeviceAvailable:{2}", iUserID, sSessionID, bAvailable);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Look for an unknown ip
                if (sSessionID.StartsWith("unknown:", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    // A session ID starting with "unknown:" in any letter case is replaced by the
                    // caller's IP address.
                    sSessionID = SDiagnostics.ClientIpAddress();
                } //if

                // sets the action. The execute thread will do the needed operations here.
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetDeviceStateAvailable(iUserID, sSessionID, bAvailable));
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetDeviceStatus", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        } //SetDeviceStateAvailable

		/// <summary>
		/// Sets the away status of a device
		/// used for the presencemanager
		/// </summary>
		public void SetDeviceAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway)
		{
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetDeviceAwayStatus", false);
            // The presence change is queued, and then clients are notified through the push
            // endpoint.
            try
            {
                ClassTrace.TraceInfo("SetDeviceAwayStatus", "({0},{1},{2})", iUserID, sDeviceSessionID, bIsAway);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // Look for an unknown ip
                if (sDeviceSessionID.StartsWith("unknown:", StringComparison.InvariantCultureIgnoreCase) == true)
			    {
			        // A session ID starting with "unknown:" in any letter case is replaced by the
			        // caller's IP address.
			        sDeviceSessionID = SDiagnostics.ClientIpAddress();
			    }

                // Set presence data
			    PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetDetectedDeviceAwayStatusAction(iUserID, sDeviceSessionID, bIsAway));

                // Notify changes
                PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(iUserID);
            }
            catch(Exception ex)
			{
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetDeviceAwayStatus", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		} //SetDeviceAwayStatus


        /// <summary>
        /// Sets rich presence info.
        /// </summary>
        /// <param name="iUserID">The user id.</param>
        /// <param name="bIsAway">if set to <c>true</c> [b is away].</param>
        /// <param name="bDoNotDisturb">if set to <c>true</c> [b do not disturb].</param>
        public void SetRichPresenceInfo(int iUserID, bool bIsAway, bool bDoNotDisturb, DateTime dExpirationDate)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetRichPresenceInfo", false);
            // The order is role check, then database update under the lock, then presence manager,
            // then change notifications.
            try
            {
                // The expiration date is not traced.
                ClassTrace.TraceInfo("SetRichPresenceInfo", "({0},{1},{2})", iUserID, bIsAway, bDoNotDisturb);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else
                
                bool isAway, isDnd;
                DateTime defaultExpirationDate;

                // One data manager is used for both the read and the write inside the lock.
                var dmClient = new DMPhoneClient();

                // update the database
                string appointmentText, awayText;
                DateTime appointmentExpirationDate;

                // Read and write happen under one shared lock because each setter changes only
                // some presence fields and writes back the rest as read. Without the lock, two
                // setters for the same user could each read the old row and the later write would
                // undo the earlier one.
                lock (ms_PresenceDataLock)
                {
                    // get current state
                    dmClient.GetPresenceData(iUserID, out isAway, out isDnd, out awayText, out defaultExpirationDate,
                        out appointmentText, out appointmentExpirationDate);

                    // set state
                    dmClient.SetPresenceData(iUserID, bIsAway, bDoNotDisturb, awayText, dExpirationDate, appointmentText, appointmentExpirationDate);
                }

                //Notify whether this is an initial setting or not
                bool isInitialSetting = !bIsAway && !bDoNotDisturb && string.IsNullOrEmpty(awayText) && string.IsNullOrEmpty(appointmentText);

                // set presence data (currently implemented for ipPbx side as well)
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetPersistentRichPresenceInformationAction(iUserID, bIsAway, bDoNotDisturb, awayText, dExpirationDate, appointmentText, appointmentExpirationDate));
                // notify changes
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserID, isInitialSetting, false);
                // This runs only after the database write and the presence manager action have
                // been queued, so subscribers that reload see the new state.
                PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(iUserID);
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetRichPresenceInfo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Sets rich presence appointment text.
        /// </summary>
        /// <param name="iUserID">The user id.</param>
        /// <param name="sAppointmentText">The s appointment text.</param>
        /// <param name="dAppointmentExpirationDate">The appointment expiration date.</param>
        public void SetRichPresenceAppointmentText(int iUserID, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetRichPresenceAppointmentText", false);
            try
            {
                // Only the user ID is traced. The appointment text is left out.
                ClassTrace.TraceInfo("SetRichPresenceAppointmentText", "({0})", iUserID);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // One data manager is used for both the read and the write inside the lock.
                var dmClient = new DMPhoneClient();

                bool isAway, isDnd;

                // update the database
                string awayText;
                DateTime defaultExpirationDate;
                // Same read-modify-write under the shared lock as the other presence setters. Only
                // the appointment text and its expiration are replaced; away, do-not-disturb, away
                // text and default expiration are written back as read.
                lock (ms_PresenceDataLock)
                {
                    dmClient.GetPresenceData(iUserID, out isAway, out isDnd, out awayText, out defaultExpirationDate,
                        out _, out _);
                    // set state
                    dmClient.SetPresenceData(iUserID, isAway, isDnd, awayText, defaultExpirationDate, sAppointmentText, dAppointmentExpirationDate);
                }

                //Notify whether this is an initial setting or not
                bool isInitialSetting = !isAway && !isDnd && string.IsNullOrEmpty(awayText) && string.IsNullOrEmpty(sAppointmentText);

                // set presence data (currently implemented for ipPbx side as well)
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetPersistentRichPresenceInformationAction(iUserID, isAway, isDnd, awayText, defaultExpirationDate, sAppointmentText, dAppointmentExpirationDate));
                // notify changes
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserID, isInitialSetting, false);
                PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(iUserID);
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetRichPresenceAppointmentText", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Gets rich presence appointment text.
        /// </summary>
        /// <param name="iUserID">The user id.</param>
        /// <param name="dExpirationDate">The expiration date.</param>
        /// <returns></returns>
        public string GetRichPresenceAppointmentText(int iUserID, out DateTime dExpirationDate)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceAppointmentText", false);
            try
            {
                ClassTrace.TraceInfo("GetRichPresenceAppointmentText", "({0})", iUserID);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                bool isAway, isDnd;
                DateTime defaultExpirationDate;
                string appointmentText;

                // A pure read, so it takes no lock. The away text is discarded, and the
                // appointment expiration goes straight into the out parameter.
                new DMPhoneClient().GetPresenceData(iUserID, out isAway, out isDnd, out _, out defaultExpirationDate, out appointmentText, out dExpirationDate);

                return appointmentText;
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("GetRichPresenceAppointmentText", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Sets rich presence info text.
        /// </summary>
        /// <param name="iUserID">The user id.</param>
        /// <param name="sAwayText">The away text.</param>
        public void SetRichPresenceInfoText(int iUserID, string sAwayText)
        {
            // This runs outside the try block, so an exception raised here is not turned into a
            // SOAP fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetRichPresenceInfoText", false);
            try
            {
                // Only the user ID is traced. The away text is left out.
                ClassTrace.TraceInfo("SetRichPresenceInfoText", "({0})", iUserID);

                // Receive the login user id
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // Check if the user should be authenticated
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.msgCDSLoginFailed);

                // Check if this is an administrator context or a privileged user by his own
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // A user has always to have the correct right so the user may view his own data
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemPhoneClient);
                }
                else
                {
                    // An administrator want's to know something
                    // The user had to be in Role: systemWebAdmin or in the Role: systemPhoneClient
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthenticationProvider);
                } //if..else

                // One data manager is used for both the read and the write inside the lock.
                var dmClient = new DMPhoneClient();

                bool isAway, isDnd;

                // update the database
                string appointmentText;
                DateTime defaultExpirationDate, appointmentExpirationDate;
                // Same read-modify-write under the shared lock. Only the away text is replaced;
                // the flags, expiration dates and appointment fields are written back as read.
                lock (ms_PresenceDataLock)
                {
                    dmClient.GetPresenceData(iUserID, out isAway, out isDnd, out _, out defaultExpirationDate,
                        out appointmentText, out appointmentExpirationDate);
                    // set state
                    dmClient.SetPresenceData(iUserID, isAway, isDnd, sAwayText, defaultExpirationDate, appointmentText, appointmentExpirationDate);
                }

                //Notify whether this is an initial setting or not
                bool isInitialSetting = !isAway && !isDnd && string.IsNullOrEmpty(sAwayText) && string.IsNullOrEmpty(appointmentText);

                // set presence data (currently implemented for ipPbx side as well)
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetPersistentRichPresenceInformationAction(iUserID, isAway, isDnd, sAwayText, defaultExpirationDate, appointmentText, appointmentExpirationDate));
                // notify changes
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserID, isInitialSetting, false);
                PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(iUserID);
            }
            catch (Exception ex)
            {
                // Every failure reaches the client as a typed SOAP fault with TException detail.
                ClassTrace.TraceError("SetRichPresenceInfoText", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

	}
}
