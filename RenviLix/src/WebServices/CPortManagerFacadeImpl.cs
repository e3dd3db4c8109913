/*
 * Exposes port-manager configuration over WCF. Each operation records the call with SDiagnostics,
 * checks the caller's role through CalleNex, and works through DMPortManager, DMIppbxServer or
 * DMGlobalConfig objects created for that call. Results are returned as transport types built from
 * the filled data sets. Every operation except Ping traces any exception, including the
 * SSystemException errors it raises itself, and rethrows it as a FaultException carrying a
 * TException. The service is configured as one instance with multiple concurrency, so a single
 * object serves all callers at once and only the static fields are shared between calls. Port
 * parameters are stored as rows paired with a companion row named after the parameter with a
 * "DEF#" prefix, and the setters and the delete act on both.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport;
using RenviLix.Transport.PortManager;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using System.Xml.Serialization;
using System.Xml;
using System.Text;

namespace RenviLix.WebServices
{
    /// <summary>
    /// Webservice class for portmanager functions
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.Single,
        IncludeExceptionDetailInFaults = true,
        MaxItemsInObjectGraph = int.MaxValue,
        ConcurrencyMode = ConcurrencyMode.Multiple
        )]
    public class CPortManagerFacadeImpl : IPortManagerFacade
    {
        /// <summary>
        /// Static trace source shared by every concurrent call; each catch block writes the failure
        /// message through it before the fault is raised.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServiceModule, typeof(CPortManagerFacadeImpl));
        /// <summary>
        /// Role set passed to AssertCallingPrincipalRole by most port and provider operations;
        /// GetCurrentUserID, GetCurrentUserName and GetPortLoginID check other roles instead.
        /// </summary>
        private static BuildInRoles[] accessRoles = { BuildInRoles.SERVER_SERVICE_PORTMANAGER };
        /// <summary>
        /// Built once for TGatewayBoardConfig and reused by WriteBoardConfiguation on every call,
        /// rather than constructing a serializer per request.
        /// </summary>
        private static XmlSerializer ms_Serializer = new XmlSerializer(typeof(TGatewayBoardConfig));

        #region IPortManager Members

        /// <summary>
        /// Empty body with no diagnostics, trace or role check; a normal return only shows that the
        /// endpoint answered.
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// Returns the supported versions for the ServerClient type as strings; no role check is
        /// made before reading them.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, nameof(GetSupportedClientVersions));
            ClassTrace.TraceInfo(nameof(GetSupportedClientVersions), "()");

            // A failure while reading the versions is traced and sent back as a fault rather than
            // as a raw exception.
            try
            {
                //return array of supported client versions
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.ServerClient);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetSupportedClientVersions), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserID));
            ClassTrace.TraceInfo(nameof(GetCurrentUserID), "()");

            try
            {
                // Any authenticated user passes; the user ID is read only after the check, so a
                // caller without that role gets a fault instead of an ID.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AUTHENTICATED_USERS);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", Ex.Message);
                // Logs the full exception in addition to its message, which most methods here do
                // not do.
                ClassTrace.TraceException(Ex);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserName));
            ClassTrace.TraceInfo(nameof(GetCurrentUserName), "()");

            try
            {
                // The role check runs before UserName is assigned; on any exception the method
                // throws a fault, so the caller never receives the out value.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AUTHENTICATED_USERS);
                int userID = CalleNex.GetCurrentIpPbxUserID();
                // ID and name are read by two separate CalleNex calls for the current caller and
                // returned together, the name through the out parameter.
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return userID;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", Ex.Message);
                ClassTrace.TraceException(Ex);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, nameof(CheckVersion));
            ClassTrace.TraceInfo(nameof(CheckVersion), "()");

            try
            {
                // Gets the supported ServerClient versions as a keyed collection; the version
                // reported by the current request's server context is then looked up in it.
                var WSVersions = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.ServerClient);

                // An exact key match is required; a client version absent from the collection
                // fails the check.
                if (!WSVersions.ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion))
                {
                    // The error carries both the supported versions as one string and the rejected
                    // client version; the catch below converts it into a fault like any other
                    // failure.
                    throw new SWConfigDataSharedLib.Exceptions.SConfigDataException(SWConfigDataSharedLib.Exceptions.SMessageResources.ClientVersionError, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.ServerClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(HasRole));
                // Answers the role question by running the assertion itself: returning true means
                // the assertion did not throw.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SWConfigDataSharedLib.Exceptions.SSecurityAccessException)
            {
                // A denied role surfaces as SSecurityAccessException and is reported as false
                // without tracing; only other exceptions become faults.
                return false;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(HasRole), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPossibleIpPbxUserNames));
                // The names come from CalleNex for the current caller and are returned as the
                // array it yields.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPossibleIpPbxUserNames), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Client/Server specific client request TimeOut
        /// </summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetServerRequestTimeOut));
                // Delegates to SCommon, passing this class's trace so any tracing done there is
                // attributed to this service.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetServerRequestTimeOut), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public TValueList[] getValueLists(uint ValueLists)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(getValueLists));
                // Sets the Function name on the trace object before the single-argument TraceInfo
                // call; the object is static, so all calls share that property.
                ClassTrace.Function = nameof(getValueLists);
                ClassTrace.TraceInfo("invoked");
                // After the role check the raw uint is cast straight to DMPortManager.ValueLists
                // with no range check, and the data-layer result is converted to TValueList
                // transport objects.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                //get list(s)
                return TValueList.GetTransport(new DMPortManager().getValueLists((DMPortManager.ValueLists)ValueLists));
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(getValueLists), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Returns the ports of one bundle type on one host as a TPortEnum, passing the data set
        /// through login-value merging and masking before it leaves the service.
        /// </summary>
        public TPortEnum GetPortEnum(Int16 PortBundleType, string Host)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPortEnum));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                // Fills a fresh data set with the matching ports; the Int16 argument is cast to
                // PortBundleType without a range check, and true is passed as the last argument.
                manPort.fillDataSetWithPorts(ref dsPort, (PortBundleType)PortBundleType, Host, true);
                // Dynamic values from LoginIDManager are merged into the data set before
                // conversion, so the transport object includes them.
                LoginIDManager.SetDynamicValuesToDataSet(dsPort);
                TPortEnum transport = new TPortEnum(dsPort);
                // Masking runs on the transport object after conversion and just before return, so
                // it also covers the values merged in above.
                StringHide.HideSecureRelevantValues(transport);
                return transport;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPortEnum), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public TPortEnum GetPortsByPortID(int PortID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPortsByPortID));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                // Same fill, merge, convert and mask sequence as GetPortEnum, but the data set is
                // filled from a single port ID.
                manPort.fillDataSetWithPortsByPortID(ref dsPort, PortID);
                LoginIDManager.SetDynamicValuesToDataSet(dsPort);
                TPortEnum transport = new TPortEnum(dsPort);
                StringHide.HideSecureRelevantValues(transport);
                return transport;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPortsByPortID), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public TProviderProfileEnum GetAllProviderProfiles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetAllProviderProfiles));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer manIppbxServer = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();
                // Provider profiles come from DMIppbxServer rather than the port manager, and the
                // filled data set is returned directly as a TProviderProfileEnum.
                manIppbxServer.fillDataSetAllProviderProfiles(ref dsIppbxServer);
                return new TProviderProfileEnum(dsIppbxServer);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetAllProviderProfiles), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public TProviderProfileEnum GetProviderProfileByID(string providerID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetProviderProfileByID));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer manIppbxServer = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();
                // The profile ID is passed as given; when nothing matches, the result is built
                // from an empty data set rather than raising an error.
                manIppbxServer.fillDataSetProviderProfilesById(ref dsIppbxServer, providerID);
                return new TProviderProfileEnum(dsIppbxServer);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetProviderProfileByID), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public bool PortParameterExists(int iPortID, string strParameterName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(PortParameterExists));
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                // The fill loads the port row and the named parameter row for that port into one
                // data set; the two counts below tell the cases apart.
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                if (dsPort.Port.Count == 0)
                {
                    // No port row means the port ID is unknown; this is reported as false, not as
                    // an error.
                    return false;
                }
                if (dsPort.PortParameters.Count == 0)
                {
                    // The port exists but has no row with this name, which is also false. For
                    // example, port 5 without "X" gives false, and port 5 with "X" gives true.
                    return false;
                }
                return true;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(PortParameterExists), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Deletes a named port parameter and then its "DEF#" default; the port and the parameter
        /// must exist, while the default is optional.
        /// </summary>
        public void PortParameterDelete(int iPortID, string strParameterName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(PortParameterDelete));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    // Raised inside the try, so the catch below turns this into a fault carrying
                    // "Port not found".
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                //and one port parameters
                if (dsPort.PortParameters.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("PortParamteter not found");
                }
                // Only the first matching row is marked deleted, and the update writes that
                // deletion back before the default is looked up.
                dsPort.PortParameters[0].Delete();
                manPort.updateDataSetPortParameters(dsPort);

                //clear
                dsPort.Clear();
                //load default parameter
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, "DEF#" + strParameterName);
                //sometimes there are no defaults (e.g. CDR_ENABLED)
                if (dsPort.PortParameters.Count > 0)
                {
                    // The companion row is named "DEF#" plus the parameter name, so deleting "X"
                    // also removes "DEF#X" when it exists. This is a separate update, so it runs
                    // after the first deletion has already been written.
                    dsPort.PortParameters[0].Delete();
                    manPort.updateDataSetPortParameters(dsPort);
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(PortParameterDelete), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Reads a parameter as text. Three cases raise faults: no port, no parameter row, or a row
        /// whose stored type is not String.
        /// </summary>
        public string GetPortParameterStringValue(int iPortID, string strParameterName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPortParameterStringValue));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                //and one port parameters
                if (dsPort.PortParameters.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("PortParameter not found");
                }
                // The stored ValueType must equal the String member of PortParameterType; a
                // parameter stored as another type is rejected, not converted.
                if (dsPort.PortParameters[0].ValueType == (short)PortParameterType.String)
                {
                    return dsPort.PortParameters[0].ValueString;
                }
                else
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("PortParameter type mismatch");
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPortParameterStringValue), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public int GetPortParameterIntValue(int iPortID, string strParameterName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPortParameterIntValue));
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                // Applies the same found and type checks as the string getter, with Int as the
                // required type.
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                //and one port parameters
                if (dsPort.PortParameters.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port Parameter not found");
                }
                if (dsPort.PortParameters[0].ValueType == (short)PortParameterType.Int)
                {
                    // Returns ValueInt only for a row typed Int. A row written by
                    // SetPortParameterIntValue passes; one written by SetPortParameterStringValue
                    // raises a type mismatch.
                    return dsPort.PortParameters[0].ValueInt;
                }
                else
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port Parameter type mismatch");
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPortParameterIntValue), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Inserts or updates both the parameter and its "DEF#" companion. For example, calling it
        /// with 5, "X", 10 and 3 leaves row "X" with ValueInt 10 and row "DEF#X" with ValueInt 3,
        /// both typed Int.
        /// </summary>
        public void SetPortParameterIntValue(int iPortID, string strParameterName, int iValue, int iDefaultValue)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(SetPortParameterIntValue));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                //Set value
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    // A missing port stops the call before anything is written; new parameter rows
                    // need an existing port row as their parent.
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                // When no row exists yet, a new one is added under Port[0] with the Int type, the
                // value in the int slot and empty or zero values in the other slots.
                if (dsPort.PortParameters.Count == 0)
                {
                    //create PortParameters
                    dsPort.PortParameters.AddPortParametersRow(dsPort.Port[0], strParameterName, (short)PortParameterType.Int, String.Empty,
                                string.Empty, iValue, decimal.Zero, Guid.Empty, new Byte[0], false);
                }
                else
                {
                    // An existing row is retyped to Int and given the new value; its other value
                    // fields keep what they held.
                    dsPort.PortParameters[0].ValueType = (short)PortParameterType.Int;
                    dsPort.PortParameters[0].ValueInt = iValue;
                }
                // The main parameter is written before the default is read, so the two rows are
                // stored by separate updates.
                manPort.updateDataSetPortParameters(dsPort);

                //clear dataset, is necessary to update successfully
                dsPort.Clear();
                //set default parameter
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, "DEF#" + strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    // The port is checked again because the data set was cleared and refilled
                    // using the default's name.
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                // The default row is created or overwritten the same way as the main row, using
                // iDefaultValue.
                if (dsPort.PortParameters.Count == 0)
                {
                    //if there is no entry, create one
                    dsPort.PortParameters.AddPortParametersRow(dsPort.Port[0], "DEF#" + strParameterName, (short)PortParameterType.Int, String.Empty,
                                string.Empty, iDefaultValue, decimal.Zero, Guid.Empty, new Byte[0], false);
                }
                else
                {
                    dsPort.PortParameters[0].ValueType = (short)PortParameterType.Int;
                    dsPort.PortParameters[0].ValueInt = iDefaultValue;
                }
                // Writes the default row; afterwards both rows hold the Int type, whatever type
                // they had before.
                manPort.updateDataSetPortParameters(dsPort);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(SetPortParameterIntValue), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// String counterpart of SetPortParameterIntValue: the value goes into the string slot, and
        /// the int slot of a newly created row is 0.
        /// </summary>
        public void SetPortParameterStringValue(int iPortID, string strParameterName, string strValue, string strDefaultValue)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(SetPortParameterStringValue));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMPortManager manPort = new DMPortManager();
                DataSetPortManager dsPort = new DataSetPortManager();
                //Set value

                manPort.fillDataSetWithPortParameters(dsPort, iPortID, strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                if (dsPort.PortParameters.Count == 0)
                {
                    //if there is no entry, create one
                    dsPort.PortParameters.AddPortParametersRow(dsPort.Port[0], strParameterName, (short)PortParameterType.String, strValue,
                                string.Empty, 0, decimal.Zero, Guid.Empty, new Byte[0], false);
                }
                else
                {
                    // An existing row keeps its old int value; only the type and the string value
                    // change.
                    dsPort.PortParameters[0].ValueType = (short)PortParameterType.String;
                    dsPort.PortParameters[0].ValueString = strValue;
                }
                manPort.updateDataSetPortParameters(dsPort);

                //clear the data set to update successfully
                dsPort.Clear();
                // Refills with the "DEF#" name after clearing, so the same data set can hold the
                // default row for the second update.
                manPort.fillDataSetWithPortParameters(dsPort, iPortID, "DEF#" + strParameterName);
                //we should have found one port
                if (dsPort.Port.Count == 0)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Port not found");
                }
                if (dsPort.PortParameters.Count == 0)
                {
                    // A missing default row is created with strDefaultValue; an existing one is
                    // retyped to String and overwritten instead.
                    dsPort.PortParameters.AddPortParametersRow(dsPort.Port[0], "DEF#" + strParameterName, (short)PortParameterType.String, strDefaultValue,
                                string.Empty, 0, decimal.Zero, Guid.Empty, new Byte[0], false);
                }
                else
                {
                    dsPort.PortParameters[0].ValueType = (short)PortParameterType.String;
                    dsPort.PortParameters[0].ValueString = strDefaultValue;
                }
                // Second, separate write; it runs only after the main value has been written
                // successfully.
                manPort.updateDataSetPortParameters(dsPort);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(SetPortParameterStringValue), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Stores the gateway board configuration as XML text in global configuration, keyed by the
        /// gateway host name.
        /// </summary>
        public void WriteBoardConfiguation(string GatewayHostName, TGatewayBoardConfig BoardConfig)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(WriteBoardConfiguation));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Serializes BoardConfig into an in-memory string through an XmlWriter; 300 is
                // only the builder's starting capacity.
                StringBuilder XmlBuilder = new StringBuilder(300);
                XmlWriter writer = XmlWriter.Create(XmlBuilder);
                ms_Serializer.Serialize(writer, BoardConfig);
                // Closing the writer flushes pending output into the StringBuilder; reading the
                // builder before this point could miss the end of the XML.
                writer.Close();

                //write XML string to GlobalConfig
                DMGlobalConfig man = new DMGlobalConfig();
                // The serialized text is passed together with "Gateway", the host name and
                // "BoardConfig" as the values that address the global configuration item.
                man.WriteGlobalConfigItem("Gateway", GatewayHostName, "BoardConfig", XmlBuilder.ToString());
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(WriteBoardConfiguation), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }

        public Guid GetPortLoginID(Int32 PortID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPortLoginID));
                //check for valid port id
                if (PortID == 0)
                {
                    // PortID 0 is rejected before the role check, so even an authorized caller
                    // gets "Missing valid port context" as a fault.
                    throw new SWConfigDataSharedLib.Exceptions.SSystemException("Missing valid port context");
                }
                //security check
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SERVER_SERVICE_SIP_LOGIN);
                // Requires the SIP login service role rather than accessRoles. The ID comes from
                // LoginIDManager, which also supplies the dynamic values merged in GetPortEnum and
                // GetPortsByPortID.
                return LoginIDManager.GetPortLoginID(PortID);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError(nameof(GetPortLoginID), "Failed with {0}", Ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(Ex));
            }
        }
        #endregion IPortManager Members
    }
}
