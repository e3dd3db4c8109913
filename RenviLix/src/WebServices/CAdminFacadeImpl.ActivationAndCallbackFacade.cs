using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Security.Cryptography;


using LanvaNex;
using SWConfigDataSharedLib;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;

using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using RenviLix.ChangeManagement;
using RenviLix.Transport;
using RenviLix.Server.Monitoring;
using RenviLix.Server;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Server.Licensing;
using RenviLix.Security;

using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.DCF.Provisioning.Model;

using IpPbx.Configuration.Controller.Info;
using System.Web;

namespace RenviLix.WebServices
{
  //*****************************************************************************

  public partial class CAdminFacadeImpl : IAdminFacade
  {
    /// <summary>
    /// Static trace source for the CFGSERV module, shared by every member of this partial class.
    /// </summary>
    private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CFGSERV, typeof(CAdminFacadeImpl));
    /// <summary>
    /// Seeded from the hash of the current UTC ticks, so each process start gets a different
    /// sequence.
    /// </summary>
    static Random m_Random = new Random(DateTime.UtcNow.Ticks.GetHashCode());
    static TOperatingSystem m_OperatingSystem = new TOperatingSystem();
    static Int32 ms_PhoneControllerState = 0;
    private static X509Certificate2 _passwdCertificate2 = null;
    //*****************************************************************************

    static XmlSerializer ms_Serializer = new XmlSerializer(typeof(RenviLix.Transport.TGatewayBoardConfig));

    #region Activation Authorization - for the Security Server Management Console

    /// <summary>
    /// Sends an activation request of the given type.
    /// </summary>
    public bool SendActivationRequest(ActivationType type)
    {
      // Traced before the try block, so the invocation is logged even when the role check below
      // fails.
      ClassTrace.TraceInfo("SendActivationRequest", "invoked");
      try
      {
        // Runs before the role assertion; a missing role throws inside the try and reaches the
        // caller as a fault.
        SDiagnostics.OnCallReceived(ClassTrace, "SendActivationRequest", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActivation);

        // The detailed result is dropped here; callers of this operation only get the boolean.
        ActivationResultInfo resultInfo;
        return SendActivationRequestInternal(type, out resultInfo);
      }
      catch (AggregateException ex)
      {
        // Flatten unwraps nested AggregateExceptions so that every leaf error gets its own trace
        // line.
        foreach (Exception iex in ex.Flatten().InnerExceptions)
        {
          ClassTrace.TraceError("SendActivationRequest", "Failed with {0}", iex.Message);
        }
        // Only ex.InnerException goes into the fault; the other inner exceptions appear only in
        // the trace.
        throw new FaultException<TException>(SSoapException.CreateTException(ex.InnerException));
      }
      catch (Exception ex)
      {               
        ClassTrace.TraceError("SendActivationRequest", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

		/// <summary>
		/// Same flow as SendActivationRequest, but the service's detailed result goes back to the
		/// caller. It traces and records diagnostics under the name "SendActivationRequest", so
		/// trace lines from the two operations look the same.
		/// </summary>
		public bool SendActivationRequestWithDetailedResult(ActivationType type, out ActivationResultInfo activationResultInfo)
		{
			ClassTrace.TraceInfo("SendActivationRequest", "invoked");
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "SendActivationRequest", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActivation);

        return SendActivationRequestInternal(type, out activationResultInfo);
			}
			catch (AggregateException ex)
			{
				foreach (Exception iex in ex.Flatten().InnerExceptions)
				{
					ClassTrace.TraceError("SendActivationRequest", "Failed with {0}", iex.Message);
				}
				throw new FaultException<TException>(SSoapException.CreateTException(ex.InnerException));
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("SendActivationRequest", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

    /// <summary>
    /// Shared core of both public activation operations and of PutFederationConfig. It returns true
    /// only when a document was received, validated and stored; it returns false when the service
    /// sent no document or no challenge password exists.
    /// </summary>
    internal bool SendActivationRequestInternal(ActivationType type, out ActivationResultInfo activationResultInfo)
    {
      #region Core Bug #60048:Velvodex Server Management Console: Licensing IMS changes Velvodex Server Type
      // Evaluation and Standard activations set the global server type to Standalone before the
      // request is sent, so the type stays changed even if activation then fails; TrustedRelation
      // leaves it unchanged.
      if(type == ActivationType.Evaluation || type == ActivationType.Standard)
			{ 
				new DMGlobalConfig().WriteGlobalConfigItem("Server", "Licensing", "ServerType", (Int32)ServerType.Standalone);
		  }
      #endregion

      // The using block disposes the client on every exit, including the early return below.
      using (PublicActivationApi activationApiClient = new PublicActivationApi())
      {

        // create the activation request
        var activationRequest = CreateActivationRequest(type);

        ActivationDocument activationDocument;
				string activationDocumentReceived;

				// send activation request to service
				activationDocument = activationApiClient.GetActivationDocument(activationRequest, out activationDocumentReceived, out activationResultInfo);
        // A null document skips storing and falls through to return false, with
        // activationResultInfo as the service set it.
        if (activationDocument != null)
        {
          // validate the received activation document
          activationDocument.Validate();

          var adapter = new LicenseDataAdapter();
          // get the challenge password
          string challengePassword = RemoteStatus.GetActivationPassword(ClassTrace, true);
          // Without a password the received document is discarded and nothing is stored.
          if (challengePassword == null)
          {
            ClassTrace.TraceError("SendActivationRequest", "Could not find Activation Password for Request");
            return false;
          }
          // save activation document
          adapter.SetActivationDocument(activationDocumentReceived, challengePassword);

          ClassTrace.Trace("SendActivationRequest", "Activation Done");

          // LicenseManager is notified only after the document has been stored.
          LicenseManager.OnActivationDone(type);

          return true;
        }
      }

      // Also reached when the service returned no document.
      return false;
    }

		
    #endregion

    #region License Usage - CDS License Service Overlay
    /// <summary>
    /// Both CDSRemoteInquiry and CDSSynchronizeActivation are passed to the role check; the data
    /// comes from the CloudLicenseBroker instance returned by Get().
    /// </summary>
    public List<Usage> GetLicenseUsageList()
    {   
      ClassTrace.TraceInfo("GetLicenseUsageList", "invoked");
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetLicenseUsageList", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSRemoteInquiry, BuildInRoles.CDSSynchronizeActivation);

        return CloudLicenseBroker.Get().GetUsageList();        
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetLicenseUsageList", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Has no invocation trace, and it records diagnostics under "GetLicenseUsageList" rather than
    /// its own name.
    /// </summary>
    public LicenseInfoCollections GetLicenseInfo()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetLicenseUsageList", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSRemoteInquiry, BuildInRoles.CDSSynchronizeActivation);

        return CloudLicenseBroker.Get().GetLicenseInfo();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetLicenseInfo", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Like GetLicenseInfo, it records diagnostics under "GetLicenseUsageList".
    /// </summary>
    public List<LicenseAlertInfo> GetLicenseAlerts()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetLicenseUsageList", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSRemoteInquiry, BuildInRoles.CDSSynchronizeActivation);

        return CloudLicenseBroker.Get().GetLicenseAlerts();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetLicenseAlerts", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Builds the request that matches the activation type. Failures here surface as
    /// FaultException&lt;TException&gt;, which the public callers catch and wrap once more. Because
    /// the CDSSynchronizeActivation assertion sits here, it also runs on the PutFederationConfig
    /// path.
    /// </summary>
    private ActivationRequest CreateActivationRequest(ActivationType type)
    {
			ClassTrace.TraceInfo("CreateActivationRequest", "invoked");
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "CreateActivationRequest", false);
				
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActivation);


				// The trace adapter routes the provider's own logging into this class's trace
				// source.
				var requestDocumentProvider = new IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider(new Adapters.TraceAdapter(ClassTrace));

        // Not checked for null here, unlike in SendActivationRequestInternal; the value goes to
        // the provider as it is.
        var challengePassword = RemoteStatus.GetActivationPassword(ClassTrace, true);

				ActivationRequest activationRequest;

				// Evaluation uses the instance id and password. TrustedRelation adds the server
				// serial number and passes null as the last argument. Standard and any other type
				// fall to the default branch, which also needs the activation key.
				switch(type)
				{
					
					case ActivationType.Evaluation:
						activationRequest = requestDocumentProvider.CreateEvaluationActivationRequest(GetInstanceId(), challengePassword);
						break;

					case ActivationType.TrustedRelation:
						activationRequest = requestDocumentProvider.CreateTrustedRelationActivationRequest(GetInstanceId(), challengePassword, LicenseManager.ServerSerialNumber, null);
						break;

					default:
						activationRequest = requestDocumentProvider.CreateStandardActivationRequest(GetActivationKey(), GetInstanceId(), challengePassword);
						break;
				}

				return activationRequest;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("CreateActivationRequest", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
    }


    /// <summary>
    /// Only the diagnostics call and the role check are inside the try; an SArgumentException from
    /// the license check is thrown as is, not converted to FaultException&lt;TException&gt;.
    /// </summary>
    public void VerifyCanCreateConferenceRoom(int userId, string internalNumber)
    { 
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "VerifyCanCreateConferenceRoom", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSMgmtActions, BuildInRoles.CDSSynchronizeActiveDirectory);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("VerifyCanCreateConferenceRoom", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }

      // Starts at 0 and goes to the broker by reference.
      Int32 max = 0;

      if (!CloudLicenseBroker.Get().CanCreateInternalNumber(userId, internalNumber, ref max, out SMessageResources? resource))
      {
        // When the broker supplies no specific message, the generic CreateInternalNumberFailed is
        // used, with the internal number as its format argument.
        SMessageResources res = resource ?? SMessageResources.CreateInternalNumberFailed;
        throw new SArgumentException(res, new object[] { internalNumber });
      }
    }

    /// <summary>
    /// Batch form: the whole list is checked in one broker call, and the list object itself becomes
    /// the message's format argument. Its error trace uses the singular operation name.
    /// </summary>
    public void VerifyCanCreateConferenceRooms(int userId, List<string> internalNumbers)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "VerifyCanCreateConferenceRooms", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSMgmtActions, BuildInRoles.CDSSynchronizeActiveDirectory);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("VerifyCanCreateConferenceRoom", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }

      Int32 max = 0;

      if (!CloudLicenseBroker.Get().CanCreateInternalNumber(userId, internalNumbers, ref max, out SMessageResources? resource))
      {
        SMessageResources res = resource ?? SMessageResources.CreateInternalNumberFailed;
        throw new SArgumentException(res, new object[] { internalNumbers });
      }
    }

    #endregion

    #region federation
    /// <summary>
    /// Diagnostics are recorded outside the try, before the role check runs.
    /// </summary>
    public FederationConfig PutFederationConfig(FederationConfig config)
    {
      SDiagnostics.OnCallReceived(ClassTrace, "PutFederationConfig", false);

      try
      {
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActiveDirectory);

        // When the server is neither activated nor of type CloudActivation, the next block runs.
        LicenseActivationStatus activationStatus = RemoteStatus.ActivationStatus();
        ServerType type = LicenseManager.ServerType;

        // a server that is neither activated nor cloud activated is activated
        // by trusted relation first; a stand alone server is left out
				if (!activationStatus.IsActivated && type != ServerType.CloudActivation)
				{
					// A standalone server is left out: it gets null, and the register API is never
					// contacted.
					if (type == ServerType.Standalone)
						return null;

					// Both the result info and the boolean are ignored, so the federation config
					// is still sent when this activation fails.
					ActivationResultInfo dummy;
					SendActivationRequestInternal(ActivationType.TrustedRelation, out dummy);
				}

        // Disposed at the end of the block, including when the connection check throws.
        using (Server.PowerCloud.PbxRegisterApi pbxRegisterApi = new Server.PowerCloud.PbxRegisterApi(true))
        {
          // This exception is caught below and reaches the caller as a fault.
          if (!pbxRegisterApi.Connected)
          {
            throw new SSystemException("License Service is not available");
          }

          // force the system to refresh the remote status
          RemoteStatus.Reset();
         
          // Only the configuration as saved by the service is kept; the second out value is
          // discarded.
          var savedConfig = pbxRegisterApi.PutFederationConfig(config, out _);

          // The tenant domain is applied locally from the saved configuration before it is
          // returned.
          LicenseManager.ApplyTenantDomain(savedConfig);
          
          return savedConfig;
        }
      }
      catch (Exception ex)
      {
        // Unlike most operations here, the full exception is traced as well as a fixed message.
        ClassTrace.TraceError("PutFederationConfig", "Failure on sending federation config");
        ClassTrace.TraceException(ex, true);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Reads through RemoteStatus rather than opening the register API itself.
    /// </summary>
    public FederationConfig GetFederationConfig()
    {
      SDiagnostics.OnCallReceived(ClassTrace, "GetFederationConfig", false);
      try
      {
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActiveDirectory);

				// The value comes from RemoteStatus, which PutFederationConfig resets after each
				// successful connection.
				return RemoteStatus.FederationConfig();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetFederationConfig", "Failure on getting federation config");
        ClassTrace.TraceException(ex, true);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    #endregion

    #region FisConnectionInfo

    /// <summary>
    /// Has no role check. The object is built on the first call and the same instance is returned
    /// afterwards, so later changes to these settings are not picked up.
    /// </summary>
    public FisConnectionInfo GetFisConnectionInfo()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetFisConnectionInfo", false);

        if (_fisConnectionInfo != null)
          return _fisConnectionInfo;

        // FisVersionId takes its value from the InstanceId setting.
        _fisConnectionInfo = new FisConnectionInfo
        {
          SslCheck = Properties.Settings.Default.Common_FirmwareInfoService_SslCheck,
          FisVersionId = Properties.Settings.Default.InstanceId,
          Url = Properties.Settings.Default.Common_FirmwareInfoService_Url
        };

        return _fisConnectionInfo;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetFisConnectionInfo", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    #endregion

    #region DCF Configuration

    private BuildInRoles[] accessRoles = new[] { BuildInRoles.CDSSynchronizeActiveDirectory, BuildInRoles.CDSDownload, BuildInRoles.CDSProvisioning };
    private BuildInRoles[] readActiveCalls = new[] { BuildInRoles.CDSDownload };
    #endregion
  }

  //*****************************************************************************
  /// This class implements the service
  /// performance optimized for 1 instance - singleton, all callbacks are handled via this instance call
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
                  ConcurrencyMode= ConcurrencyMode.Multiple,
                  IncludeExceptionDetailInFaults=true,
                  MaxItemsInObjectGraph = Int32.MaxValue)]
  public
    //*****************************************************************************
    class CCallbackFacadeImpl : ICallbackFacade
  {
    /// <summary>
    /// Traces under the CHANGEMGMT module, apart from the admin facade's CFGSERV trace.
    /// </summary>
    static STraceInfo ClassTrace = new STraceInfo(TraceModules.CHANGEMGMT,  typeof(CCallbackFacadeImpl));

		#region ping service part, kept only for downwards compatibility since 2.0
    // do not trace this method any more.
    public void Ping()
    {
			// Only reports the ping to SystemHealth; there is no role check and no diagnostics
			// call.
			SystemHealth.OnServerPing();
    }
    #endregion

    public Guid Subscribe(Guid subscriberID, SubscriptionType type, Int32 id)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "Subscribe", false);
        ClassTrace.TraceInfo("Subscribe", "({0},{1})", type, id);
        // These five subscription types require CDSManagement; every other type subscribes without
        // a role check.
        switch (type)
        {
          case SubscriptionType.GlobalConfig:
          case SubscriptionType.UserStaticConfig:
          case SubscriptionType.RemoteInquiry:
          case SubscriptionType.UserMeuClientConfig:
          case SubscriptionType.UserChanged:
            ClassTrace.TraceInfo("Subscribe", "Checking for secure value read access");
            // support for secure parameters
            CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSManagement);
            break;
          default:
            break;
        };

        // Needs a duplex session. The calling client's channel is handed to ChangeManager, which
        // returns the subscription id.
        ICDSFacadeCallback cb = OperationContext.Current.GetCallbackChannel<ICDSFacadeCallback>();
        return ChangeManager.AddSubscription(subscriberID, type, cb, id);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("Subscribe", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    //*****************************************************************************

    /// <summary>
    /// subscribe for user events only
    /// </summary>
    public Guid UserSubscribe(Int32 userID, Guid subscriberID, SubscriptionType type, Int32 id)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "UserSubscribe", false);
        ClassTrace.TraceInfo("UserSubscribe", "({0},{1},{2})", userID, type, id);
        // A userID of 0 stands for the calling user; for example, a caller with IpPbx user id 12
        // who passes 0 is subscribed as user 12.
        if (userID == 0)
          userID = CalleNex.GetCurrentIpPbxUserID();

        if (type == SubscriptionType.PhoneBook)
        {
          ClassTrace.TraceInfo("UserSubscribe", "Checking for phonebook access");
          // Subscribing to one's own phonebook requires IPPBXAdvancedUser. Another user's
          // phonebook, or a caller whose own id resolves to 0, requires
          // CDSSynchronizeActiveDirectory.
          if (userID == CalleNex.GetCurrentIpPbxUserID() && userID != 0)
            CalleNex.AssertCallingPrincipalRole(BuildInRoles.IPPBXAdvancedUser);
          else
            CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSSynchronizeActiveDirectory);
        }

        ICDSFacadeCallback cb = OperationContext.Current.GetCallbackChannel<ICDSFacadeCallback>();
        // Types other than PhoneBook are registered without any role check.
        return ChangeManager.AddSubscription(userID, subscriberID, type, cb, id);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("UserSubscribe", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    //*****************************************************************************
    public void SubscribeForServerControl(Boolean value)
    {
      // Logged before the role check, so calls that are rejected are traced too.
      ClassTrace.TraceVerbose("SubscribeForServerControl", "()", string.Empty);
      try
      {
        // Callers without IPPBXLocalUserSystems return silently: no error and no diagnostics
        // record.
        if (!CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.IPPBXLocalUserSystems.ToString()))
          return;

        SDiagnostics.OnCallReceived(ClassTrace, "SubscribeForServerControl", false);
        if (value)
        {
          // get the callback channel for this session
          ICDSFacadeCallback callback = OperationContext.Current.GetCallbackChannel<ICDSFacadeCallback>();
          // A null channel is only traced, and any previously stored callback stays in place.
          if (callback != null)
          {
            // set a backup of the callback of this session
            CAdminFacadeImpl.ServerControlCallback = callback;
            ClassTrace.TraceInfo(("Subscribed"));
          }
          else
            ClassTrace.TraceError("Failed with no callback");
        }
        else
        {
          // Clears the shared static callback, no matter which session stored it.
          CAdminFacadeImpl.ServerControlCallback = null;
          ClassTrace.TraceInfo(("Unsubscribed"));
        }
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("SubscribeForServerControl", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    //*****************************************************************************
    public void
    UnSubscribe(SubscriptionType Type, Guid gID)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "UnSubscribe", false);

        ClassTrace.TraceInfo("UnSubscribe", "({0},{1}", Type, gID);

        // Removes the single subscription with this type and id.
        ChangeManager.RemoveSubscription(Type, gID);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("UnSubscribe", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    //*****************************************************************************

    public void
    UnSubscribeAll(Guid SubscriberID)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "UnSubscribeAll", false);

        ClassTrace.TraceInfo("UnSubscribeAll", "({0})", SubscriberID);

        // Removes every subscription that belongs to the given subscriber id.
        ChangeManager.RemoveSubscription(SubscriberID);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("UnSubscribeAll", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    //*****************************************************************************
  }
  //*****************************************************************************
}
//*****************************************************************************
