/*
 * Serves the license and signal-relation calls of the admin service. License queries open an
 * SClLicense connection to Config.IpPbxServerAddress, let it fill a seeded out value, close it and
 * return its integer code. Serial-number and lifecycle calls use LicenseManager instead.
 * Signal-relation reads go through DMIppbxServer, filling a DataSetIppbxServer scoped to
 * SyncManager.iSideID and wrapping it in an enumerator type. Every method records the call through
 * SDiagnostics first. Any exception is traced and rethrown as FaultException<TException>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Tracing;
using IpPbxSrvRCW;
using SWConfigDataSharedLib.Exceptions;
using System.ServiceModel;
using System.Security.Permissions;
using RenviLix.Security;
using LanvaNex.Datamanager;
using LanvaNex;
using RenviLix.WebServices.WCFUtils;
using RenviLix.Server.SyncManager;
using RenviLix.Transport.Admin;
using RenviLix.Server;

namespace RenviLix.WebServices
{
    public partial class CAdminFacadeImpl : IAdminFacade
    {
        /// <summary>
        /// Gets detailed license information
        /// </summary>
        /// <param name="TotalLicenseSummary"></param>
        /// <returns></returns>
        public int GetTotalLicenseSummary(out TSCl9TotalLicenseSummary TotalLicenseSummary)
        {
            // Every license query below repeats this flow: record the call, check roles, open a
            // license connection, seed the out value, let the connection fill it, close, and
            // return its integer code without looking at it.
            try
            {
                // This runs first, ahead of the role check, so calls that the check turns away are
                // still registered under ClassTrace.
                SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicenseSummary", false);

                // The role check runs before any connection object exists, so its outcome is
                // settled before any traffic to the license server; this call accepts LogAccess or
                // Administrators.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetTotalLicenseSummary", "()");
                // A new connection is built from the configured PBX server address on each call
                // and released before the method returns.
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                // The out parameter must be definitely assigned, and passing it by ref needs an
                // initialized variable, so it starts as null until the connection fills it.
                TotalLicenseSummary = null;
                // iRes is the connection's own status code and goes back to the client unchanged;
                // success or failure is not judged here.
                int iRes = lic.GetTotalLicenses(ref TotalLicenseSummary);
                // Disconnect precedes Dispose, so the session is closed before the object's
                // resources are released.
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetTotalLicenseSummary", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                // The error trace gets only the message; the full exception with its stack is
                // written only when the trace switch is at verbose level.
                ClassTrace.TraceError("GetTotalLicenseSummary", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                // Every failure, including the role check and connection errors, leaves as a
                // FaultException<TException> built by SSoapException.CreateTException. Clients
                // therefore see one typed fault contract instead of raw exceptions.
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Same flow as GetTotalLicenseSummary; only the out type and the trace name differ.
        /// </summary>
        public int GetTotalLicenseSummary14(out TSCl14TotalLicenseSummary TotalLicenseSummary)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicenseSummary14", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetTotalLicenseSummary14", "()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                TotalLicenseSummary = null;
                // Which GetTotalLicenses overload runs is fixed at compile time by the static type
                // of the ref argument, here TSCl14TotalLicenseSummary.
                int iRes = lic.GetTotalLicenses(ref TotalLicenseSummary);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetTotalLicenseSummary14", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetTotalLicenseSummary14", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Third summary variant, identical in flow; the result shape is chosen solely by the
        /// TSCl15TotalLicenseSummary out type.
        /// </summary>
        public int GetTotalLicenseSummary15(out TSCl15TotalLicenseSummary TotalLicenseSummary)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicenseSummary15", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetTotalLicenseSummary15", "()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                TotalLicenseSummary = null;
                // Overload selection again follows the ref argument's type, so changing the out
                // type changes which server query is called.
                int iRes = lic.GetTotalLicenses(ref TotalLicenseSummary);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetTotalLicenseSummary15", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetTotalLicenseSummary15", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Get Required Updated licenses
        /// </summary>
        /// <param name="ReqLicenses"></param>
        /// <returns></returns>
        public int GetRequiredUpdateLicenses(out TSCl4LicenseInfo[] ReqLicenses)
        {
            // Returns the TSCl4LicenseInfo array the connection produces; the array stays null if
            // the connection leaves it untouched.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRequiredUpdateLicenses", false);
                
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetRequiredUpdateLicenses", "()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                ReqLicenses = null;
                // The connection method shares this method's name; the facade adds only role
                // checking, tracing and fault conversion.
                int iRes = lic.GetRequiredUpdateLicenses(ref ReqLicenses);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetRequiredUpdateLicenses", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetRequiredUpdateLicenses", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Get a List of enabled Features
        /// </summary>
        /// <param name="EnabledFeatures"></param>
        /// <returns></returns>
        public int GetEnabledFeaturesList(out TSClEnabledFeature[] EnabledFeatures)
        {
            // Same flow for the enabled-feature list: LogAccess or Administrators, a fresh
            // connection, and the connection's code passed straight through.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetEnabledFeaturesList", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetEnabledFeaturesList", "()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                EnabledFeatures = null;
                // EnabledFeatures starts null and the connection supplies the array; an empty or
                // null result is returned as is.
                int iRes = lic.GetEnabledFeaturesList(ref EnabledFeatures);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetEnabledFeaturesList", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetEnabledFeaturesList", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Check if a License is installed
        /// </summary>
        /// <param name="FeatureGUID">LicenseID (GUID)</param>
        /// <param name="bResult">ref bool</param>
        /// <returns>Result of the License Check</returns>
        public int IsFeatureInstalled(Guid FeatureGUID, out bool bResult)
        {
            // Asks the license server whether the feature identified by FeatureGUID is installed;
            // the boolean answer comes back in bResult, separately from the integer code.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IsFeatureInstalled", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("IsFeatureInstalled", "()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                // bResult defaults to false, so a caller reading it after a non-zero code sees
                // false unless the connection set it.
                bResult = false;
                // The "B" format renders the GUID as 32 hex digits in hyphen-separated groups
                // enclosed in braces. The connection receives this string rather than the Guid
                // value.
                int iRes = lic.IsFeatureInstalled(FeatureGUID.ToString("B"), ref bResult);
                // Verbose tracing records the queried GUID together with the answer, which helps
                // when a feature check gives an unexpected result.
                ClassTrace.TraceVerbose("IsFeatureInstalled", "{0} : {1}", FeatureGUID.ToString("B"), bResult);

                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("IsFeatureInstalled", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("IsFeatureInstalled", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Get the put in customer inormation
        /// </summary>
        /// <param name="Customer"></param>
        /// <returns></returns>
        public int ISCl10License_GetCustomerInformation(out TSCl6LicenseCustomer Customer)
        {
            // Reads the customer record stored with the licensing data into a
            // TSCl6LicenseCustomer, which is the same type GenerateLicenseRequest accepts as
            // input.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ISCl10License_GetCustomerInformation", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("ISCl10License_GetCustomerInformation", "ISCl10License_GetCustomerInformation()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                Customer = null;
                // Customer is filled by the connection; it remains null if nothing is stored and
                // the connection leaves it unset.
                int iRes = lic.GetCustomerInformation(ref Customer);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("ISCl10License_GetCustomerInformation", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("ISCl10License_GetCustomerInformation", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Generates a license request using the type of licenses specified in the array pointed to by LicenseIds and using the values in the Customer struct. If the bSentViaMail parameter is set to TRUE the license file will be sent via mail otherwise it will be shown to the user. The bCopyTo parameteter can be used to toggle if the license request is sent to the software maintainer aswell
        /// </summary>
        /// <param name="LicenseIds"></param>
        /// <param name="Customer"></param>
        /// <param name="bSentViaMail"></param>
        /// <param name="bCopyToSender"></param>
        /// <param name="szPKRBuffer"></param>
        /// <param name="Results"></param>
        /// <returns></returns>
        public int ISCL10License_GenerateLicenseRequest(
            uint[] LicenseIds,
            TSCl6LicenseCustomer Customer,
            bool bSentViaMail,
            bool bCopyToSender,
            out string szPKRBuffer,
            out uint[] Results)
        {

            // Sends the requested license ids and customer data to the connection, which builds
            // the request, fills szPKRBuffer and writes one entry per id into Results.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ISCL10License_GenerateLicenseRequest", false);

                // Only Administrators may generate a request, a narrower set than the
                // LogAccess-or-Administrators rule of the read calls in this file.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.Administrators });

                ClassTrace.TraceInfo("ISCL10License_GenerateLicenseRequest", "ISCL10License_GenerateLicenseRequest()");
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                // Results is sized to match LicenseIds: three ids give a three-element array of
                // zeros before the call. A null LicenseIds throws here and reaches the client as a
                // fault.
                Results = new uint[LicenseIds.Length];
                // The buffer starts null and holds whatever request text the connection returns.
                szPKRBuffer = null;
                // Both flags are forwarded unchanged; how mailing and copying are carried out is
                // left to the connection.
                int iRes = lic.GenerateLicenseRequest(LicenseIds, Customer, bSentViaMail, bCopyToSender, ref szPKRBuffer, ref Results);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("ISCL10License_GenerateLicenseRequest", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("ISCL10License_GenerateLicenseRequest", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets the expiration date of the first expiring license or DateTime::min if there is not expirinq license
        /// </summary>
        /// <param name="ExpirationDate"></param>
        /// <returns></returns>
        public int GetNextExpirationDate(out DateTime ExpirationDate)
        {
            // Follows the usual flow, but the out value is seeded with a concrete sentinel instead
            // of null.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNextExpirationDate", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetNextExpirationDate", "()");
                // MinValue is set before the connection is created. Per the summary, it is also
                // the value that means no license expires.
                ExpirationDate = DateTime.MinValue;
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                int iRes = lic.GetNextExpirationDate(ref ExpirationDate);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetNextExpirationDate", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetNextExpirationDate", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets the serial number form the server
        /// </summary>
        /// <param name="SerialNumber"></param>
        /// <param name="LicenseResult"></param>
        /// <returns></returns>
        public int GetServerSerialNumber(out string SerialNumber, out uint LicenseResult)
        {
            // Cloud server types are answered from LicenseManager without contacting the PBX;
            // every other case falls back to the license connection.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerSerialNumber", false);

                // init
                SerialNumber = "";
                // Both out values are assigned first so the early returns below, and the
                // connection call, start from an empty serial and a zero result.
                LicenseResult = 0;

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetServerSerialNumber", "()");
                // LicenseManager must be initialized for either cloud branch to apply; when it is
                // not, the code skips both and uses the connection.
                if (LicenseManager.Initialized && LicenseManager.ServerType == ServerType.OTMCloud20)
                {
                    // For OTMCloud20 the serial is returned exactly as LicenseManager holds it,
                    // with result and return code both zero.
                    SerialNumber = LicenseManager.ServerSerialNumber;
                    LicenseResult = 0;
                    return 0;
                }
                if (LicenseManager.Initialized && LicenseManager.ServerType == ServerType.OTMCloud21)
                {
                    // For OTMCloud21 the instance id is appended after a "#": serial "S1" with
                    // instance "I7" yields "S1#I7".
                    SerialNumber = LicenseManager.ServerSerialNumber + "#" + LicenseManager.InstanceId;
                    LicenseResult = 0;
                    return 0;
                }
                // This path covers any other server type and an uninitialized LicenseManager; here
                // the connection supplies both the serial and LicenseResult.
                SClLicense lic = new SClLicense(Config.IpPbxServerAddress);
                int iRes = lic.GetServerSerialNumber(ref SerialNumber, ref LicenseResult);
                lic.Disconnect();
                lic.Dispose();
                ClassTrace.TraceInfo("GetServerSerialNumber", "done");
                return iRes;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetServerSerialNumber", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns LicenseManager.ServerSerialNumber directly. Unlike GetServerSerialNumber, it
        /// neither checks Initialized nor appends the instance id.
        /// </summary>
        public string GetServerSerialNumberFromLicenseManager()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerSerialNumberFromLicenseManager", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.LogAccess, BuildInRoles.Administrators });

                ClassTrace.TraceInfo("GetServerSerialNumberFromLicenseManager", "GetServerSerialNumberFromLicenseManager()done");
                return LicenseManager.ServerSerialNumber;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetServerSerialNumberFromLicenseManager", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// InitLicensing
        /// </summary>
        public void InitLicensing()
        {
            // Initializes licensing through LicenseManager.Initialize and returns nothing; the
            // caller can tell success only by the absence of a fault.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "InitLicensing", false);
                // Lifecycle calls require ServerAdmin, a role that the query methods above do not
                // accept.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.ServerAdmin });
                ClassTrace.TraceInfo("InitLicensing", "()");
                LicenseManager.Initialize();
                ClassTrace.TraceInfo("InitLicensing", "done");
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("InitLicensing", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// ResetLicensing
        /// </summary>
        public void ResetLicensing()
        {
            // Resets licensing through LicenseManager.Reset under the same ServerAdmin requirement
            // as InitLicensing; a failure comes back as a fault.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ResetLicensing", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.ServerAdmin });

                ClassTrace.TraceInfo("ResetLicensing", "()");
                LicenseManager.Reset();
                ClassTrace.TraceInfo("ResetLicensing", "done");
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("ResetLicensing", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// ReloadLicenseDocument
        /// </summary>
        public string ReloadLicenseDocument()
        {
            // Reloads the license document through LicenseManager, triggers a usage upload, and
            // returns the document's timestamp as text; only Administrators may call it.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ReloadLicenseDocument", false);
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.Administrators });
                // A null result means the reload produced no document date, and the method then
                // returns a null string.
                DateTimeOffset? res = LicenseManager.ReloadLicenseDocument();
                // The upload runs after this trace. If it throws, the caller gets a fault even
                // though the reload has already happened. Otherwise the date is formatted with
                // "o", the ISO 8601 round-trip pattern with fractional seconds and offset, using
                // the invariant culture so the text does not depend on server locale.
                ClassTrace.Trace("ReloadLicenseDocument", string.Format("() DocumentDate = {0}", res));
                // Try to upload
                LicenseManager.Get().UploadUsage(true);
                // the result is serialized as string
                return res == null ? null : res.Value.ToString("o", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("ReloadLicenseDocument", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets the signal destinations
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="signalType"></param>
        /// <returns></returns>
        public TUserID[] GetSignalDestinations(int UserID, int signalType)
        {
            // The integer signalType is cast to SignalType; C# allows any int in such a cast, so a
            // number outside the enum passes through unchanged.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSignalDestinations", false);

                // A new DMIppbxServer handles the query; the third argument is always false on
                // this path.
                TUserID[] res = new DMIppbxServer().GetUsersSignalRelationDestinations(UserID, (SignalType)signalType, false);
                return res;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetSignalDestinations", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets the signal senders
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="signalType"></param>
        /// <returns></returns>
        public TUserID[] GetSignalSenders(int UserID, int signalType)
        {
            // The sender-side counterpart of GetSignalDestinations, with the same cast and the
            // same fixed false argument.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSignalSenders", false);

                TUserID[] res = new DMIppbxServer().GetUsersSignalRelationSenders(UserID, (SignalType)signalType, false);
                return res;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetSignalSenders", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets all signal relation group-user requested from TQM and aggregates all possible senders for specified signal type (call, ringing or busy)
        /// </summary>
        /// <returns></returns>
        public TSignalRelationEnum GetAllSignalRelations()
        {
            // A fresh DataSetIppbxServer is filled with every signal relation of the current site
            // and wrapped in TSignalRelationEnum, which the client receives.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllSignalRelations", false);

                DMIppbxServer dm = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // The site id comes from SyncManager.iSideID, so results cover only the site this
                // server is synchronized as; the dataset is passed by ref and filled in place.
                dm.fillDataSetWithSignalRelationsBySiteID(ref dsIppbxServer, SyncManager.iSideID, true);
                return new TSignalRelationEnum(dsIppbxServer);

            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetAllSignalRelations", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Gets signal relation for type destination
        /// For one SignalRelation find out type.
        /// For type destination, aggregate all destinations.
        /// </summary>
        /// <returns></returns>
        public TSignalRelationsAggregatedTypeEnum GetAllSignalRelationsWitAggregatedType()
        {
            // Works like GetAllSignalRelations but fills the dataset with the aggregated relation
            // query and wraps it in TSignalRelationsAggregatedTypeEnum.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllSignalRelationsWitAggregatedType", false);

                DMIppbxServer dm = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // Same site scope and fixed true argument as the non-aggregated query; only the
                // fill method differs.
                dm.fillDataSetWithSignalAggregatedRelationsBySiteID(ref dsIppbxServer, SyncManager.iSideID, true);

                TSignalRelationsAggregatedTypeEnum enumerator = new TSignalRelationsAggregatedTypeEnum(dsIppbxServer);
                return enumerator;
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetAllSignalRelationsWitAggregatedType", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }

        }
        
        
        /// <summary>
        /// Implementation of GetUsersSignalRelations
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public TSignalRelationEnum GetUsersSignalRelations(int UserID, bool bBothDirections)
        {
            // Narrows the relations to one user within the current site; bBothDirections is
            // forwarded unchanged to the fill method.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUsersSignalRelations", false);

                DMIppbxServer dm = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // The user id and site id together select the rows; the resulting dataset is
                // wrapped exactly as in GetAllSignalRelations.
                dm.fillDataSetWithSignalRelationsByUserID(ref dsIppbxServer, UserID, SyncManager.iSideID, bBothDirections);
                return new TSignalRelationEnum(dsIppbxServer);

            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetUsersSignalRelations", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Implementation of GetGroupSignalRelations
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public TSignalRelationEnum GetGroupSignalRelations(int GroupID, bool bBothDirections)
        {
            // The group counterpart of GetUsersSignalRelations: same site scope and direction
            // flag, keyed by GroupID.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetGroupSignalRelations", false);

                DMIppbxServer dm = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // The dataset filled here is returned through TSignalRelationEnum, the same shape
                // the user and all-relations queries use.
                dm.fillDataSetWithSignalRelationsByGroupID(ref dsIppbxServer, GroupID, SyncManager.iSideID, bBothDirections);
                return new TSignalRelationEnum(dsIppbxServer);
                
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetGroupSignalRelations", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

    }
}
