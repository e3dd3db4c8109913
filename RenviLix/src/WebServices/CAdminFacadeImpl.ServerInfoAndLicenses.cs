/*
 * Serves server-information and license queries for the admin web-service facade. Each public
 * method follows the same steps: record the incoming call with the diagnostics helper, assert the
 * caller's role, do the work, trace progress, and return a result code or values. Product,
 * firmware and CDR requests go through a new SClPbx object per call. License requests go through a
 * new SClLicense object that is disconnected and disposed afterwards. Database figures come from
 * data-manager classes, and the phone-controller state is a shared field written by one method and
 * read by another. Any exception is traced and rethrown to the client as a FaultException carrying
 * a TException.
 */
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Xml.Serialization;
using IpPbxSrvRCW;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Config;
using LanvaNex.File;
using LanvaNex.SystemData;
using RenviLix.Security;
using RenviLix.Transport;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using IpPbx.Configuration.Controller;
using System.ServiceModel.Web;
using IpPbx.Web.Controller;
using IpPbx.Configuration.Model;
using Xceed.Compression;
using System.Web;
using System.Net.Mail;
using System.Linq;
using System.Net.Mime;
using System.Security.Principal;
using System.Security.Cryptography;
using static IpPbxSrvRCW.SClAlarms;
using System.Security.AccessControl;


namespace RenviLix.WebServices
{
    public partial class CAdminFacadeImpl : IAdminFacade
    {
        #region IAdminFacade Members

        /// <summary>
        /// Function returns the current IP-PBX server product information.
        /// </summary>
        /// <returns>IP-PBX product information.</returns>
        public int GetProductInfo(out IpPbxSrvRCW.TIpPbxProductInformation3 ProductInformation)
        {
            // The role assertion sits inside this try, so a rejected caller's exception is also
            // caught below and reaches the client as a typed TException fault, not as a raw
            // exception.
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetProductInfo", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.WebServiceFacadeClient);

                (int, IpPbxSrvRCW.TIpPbxProductInformation3) data = this.GetProductInfoFromServer();

                // Item2 holds the product information object and Item1 holds the server's integer
                // result. GetProductInfoFromServer has already rejected a null or empty object
                // before this point.
                ProductInformation = data.Item2;
                return data.Item1;
            }
            catch (COMException comEx)
            {
                // COM failures from the server wrapper are traced as warnings, while all other
                // exceptions below are traced as errors. Both produce the same fault shape. This
                // catch must stay ahead of the general Exception catch, because COMException
                // derives from Exception and C# rejects a catch that an earlier catch already
                // covers.
                ClassTrace.TraceWarning("GetProductInfo", "Failed with {0}", comEx.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(comEx));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProductInfo", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Asks the IP-PBX server for its product information and returns the raw result code
        /// together with the filled object. It throws SSystemException when no usable object came
        /// back. It only traces and rethrows, leaving fault conversion to GetProductInfo.
        /// </summary>
        private (int, TIpPbxProductInformation3) GetProductInfoFromServer()
        {
            try
            {
                ClassTrace.TraceInfo("GetProductInfoFromServer", "(...)");

                // A fresh wrapper is built for the configured server address on every call;
                // nothing is cached between requests.
                SClPbx pbx = new SClPbx(Config.IpPbxServerAddress);
                // The object starts as null and is passed by ref, so a value remains only if the
                // server call fills it in. The null check below relies on this.
                IpPbxSrvRCW.TIpPbxProductInformation3 productInformation = null;
                // The integer result is passed back to the caller unchanged. Only the returned
                // object is validated below.
                int Result = pbx.GetProductInformation(ref productInformation);
                // The wrapper is disposed before the validation checks, so the two
                // SSystemException throws below happen after it has already been released.
                pbx.Dispose();

                if (productInformation == null)
                {
                    throw new SSystemException("No ProductInformation object created.");
                }
                // An object whose major-version string has length zero counts as empty and is
                // rejected as well.
                if (productInformation.m_sVersionMajor.Length == 0)
                {
                    throw new SSystemException("ProductInformation empty.");
                }
                ClassTrace.TraceInfo("GetProductInfo", "done");
                return ( Result, productInformation);
            }
            catch (COMException comEx)
            {
                ClassTrace.TraceWarning("GetProductInfo", "Failed with {0}", comEx.Message);
                // A bare throw rethrows the original exception with its stack trace intact, so
                // GetProductInfo can wrap it into a fault.
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProductInfo", "Failed with {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Function returns the current state of the phone controller.
        /// </summary>
        /// <returns>State of the phone controller.</returns>
        public int GetPhoneControllerState()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.WebServiceFacadeClient);

                ClassTrace.TraceInfo("GetPhoneControllerState", "(...)");

                // Returns the value most recently stored by SetPhoneControllerState. If that
                // method has not been called yet, this is the field's initial value. No server
                // round trip is made.
                return ms_PhoneControllerState;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Stores the phone-controller state that GetPhoneControllerState later returns. Reading
        /// needs the facade-client role, but writing needs the facade-service role.
        /// </summary>
        public void SetPhoneControllerState(int State)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetPhoneControllerState", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.WebServiceFacadeService);

                ClassTrace.TraceInfo("SetPhoneControllerState", "(...)");

                // Any integer is stored exactly as given, with no range or value check.
                ms_PhoneControllerState = State;

                ClassTrace.TraceInfo("SetPhoneControllerState", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetPhoneControllerState", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Function checks the availability of firmware update files.
        /// </summary>
        /// <returns>true, if files are available.</returns>
        public int FirmwareUpdateAvaiable(ref bool avaiable)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "FirmwareUpdateAvaiable", false);
                // This check needs the Update role, not the facade-client role that most of the
                // neighbouring methods use.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Update);

                ClassTrace.TraceInfo("FirmwareUpdateAvaiable", "(...)");

                SClPbx pbx = new SClPbx(Config.IpPbxServerAddress);
                // Because avaiable is passed by ref, the caller's value goes to the server and
                // whatever the server writes comes back to the caller. The returned int is the
                // server's own result code.
                int Result = pbx.FirmwareUpdateAvaiable(ref avaiable);
                pbx.Dispose();

                ClassTrace.TraceInfo("FirmwareUpdateAvaiable", "done");
                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("FirmwareUpdateAvaiable", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Checks to see if the IP-PBX server can make a CDR data base connection using the supplied connection string.
        /// </summary>
        /// <param name="ConnectionString">The database connection string to test.</param>
        /// <returns>0 if data base is valid and server could connect, else less than 0.</returns>
        public int TestCDRDBConnection(string ConnectionString, out string ErrorMessage)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "TestCDRDBConnection", false);
                // The connection string is forwarded to the server as given, and only the
                // facade-client role is required.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.WebServiceFacadeClient);

                ClassTrace.TraceInfo("TestCDRDBConnection", "(...)");

                SClPbx pbx = new SClPbx(Config.IpPbxServerAddress);
                // ErrorMessage is an out parameter but is passed by ref below. C# requires a ref
                // argument to be definitely assigned, so it is set first.
                ErrorMessage = "";
                // Following the summary above, a result of 0 means the server connected. A
                // negative value means it failed, and ErrorMessage then carries the server's text.
                int Result = pbx.TestCDRDBConnection(ConnectionString, ref ErrorMessage);
                pbx.Dispose();

                ClassTrace.TraceInfo("TestCDRDBConnection", "done");
                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("TestCDRDBConnection", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// <para>Converts the passed SWBinarySID BLOB to its Account_Name (DOMAIN\USER).</para>
        /// </summary>
        /// <param name="names">The SIDs of users, replaced by account names in the form DOMAIN\USER.</param>
        public void SID2AccountName(ref string[] names)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SID2AccountName", false);
                // The User and PowerUser roles are both passed to the check. The same pair guards
                // the reverse conversion in AccountName2SID.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User, BuildInRoles.PowerUser);

                ClassTrace.TraceInfo("SID2AccountName", "()");

                // The array is rewritten in place, one entry at a time in index order. An empty
                // array comes back unchanged. A null array makes names.Length throw, which is
                // caught and returned as a fault.
                for (int i = 0; i < names.Length; i++)
                {
                    // Each SID entry is replaced by the account-name string that NTAccountManager
                    // returns for it.
                    names[i] = NTAccountManager.GetNames(names[i], -1);
                }

                ClassTrace.TraceInfo("SID2AccountName", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SID2AccountName", "Failed with {0}", ex.Message);
                // The full exception, including its stack, is written only when the trace switch
                // is at verbose level. Otherwise only the message is logged.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// <para>Converts the passed Account_Name (DOMAIN\USER) to its SWBinarySID BLOB.</para>
        /// </summary>
        /// <param name="names">User account names in the form DOMAIN\USER, replaced by the SIDs of the users.</param>
        public void AccountName2SID(ref string[] names)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "AccountName2SID", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User, BuildInRoles.PowerUser);

                ClassTrace.TraceInfo("AccountName2SID", "()");

                for (int i = 0; i < names.Length; i++)
                {
                    // Each DOMAIN\USER entry is replaced by the SID string that NTAccountManager
                    // returns for it, so the input and output arrays have the same length.
                    names[i] = NTAccountManager.GetSID(names[i]);
                }

                ClassTrace.TraceInfo("AccountName2SID", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AccountName2SID", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        ///  Function returns the list of all recordings codecs supported by the system
        /// </summary>
        /// <returns></returns>
        public RecordingCodecType[] GetRecordingCodecs()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRecordingCodecs", false);
                // Only the MoHUploadTool role is allowed to query the codec list.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.MoHUploadTool);

                // The codec list from RecordingCodecManager is copied into an array to fit the
                // array return type of the service contract.
                return RecordingCodecManager.GetRecordingCodecList().ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRecordingCodecs", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        public TOperatingSystem GetOperatingSystem()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetOperatingSystem", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.MoHUploadTool, BuildInRoles.WebServiceFacadeClient);

                // Returns the value held in the m_OperatingSystem field without querying the
                // server, so repeated calls return the same stored value.
                return m_OperatingSystem;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetOperatingSystem", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        ///  Function returns the database size and the sizes of the stored user and system files
        /// </summary>
        public void GetDatabaseUsageInformations(out long UsedSpaceKB, out long MaxSizeKB, out long TotalUserFileSizeKB, out long TotalSystemFileSizeKB, out long TotalUserFileUncompressedSizeKB, out long TotalSystemUncompressedFileSizeKB, out string Product)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetDatabaseUsageInformations", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.MoHUploadTool, BuildInRoles.WebServiceFacadeClient);

                ClassTrace.TraceInfo("GetDatabaseUsageInformations", "()");

                // UsedSpaceKB, MaxSizeKB and Product are filled directly by the maintenance
                // manager. The four file totals below are computed separately.
                Server.DBMaintenanceManager.GetCurrentDBSize(out UsedSpaceKB, out MaxSizeKB, out Product);

                // The four GetFileSize calls below all use this one DMFiles instance. They differ
                // only in the size source: Raw, Fac, RawUncompressed or FacUncompressed.
                DMFiles DmFile = new DMFiles();

                // The read uses ReadUncommitted isolation, so the total may include uncommitted
                // changes from other transactions.
                TotalUserFileSizeKB = DmFile.GetFileSize(DMFiles.FileSizeSources.Raw, System.String.Empty, System.Data.IsolationLevel.ReadUncommitted);
                // The raw total is divided by 1024 to turn bytes into KB. Integer division
                // truncates, so 5000 becomes 4, and any total under 1024 reports 0.
                TotalUserFileSizeKB /= 1024;

                // The Fac source feeds the system-file total and is scaled by 1024 in the same
                // way.
                TotalSystemFileSizeKB = DmFile.GetFileSize(DMFiles.FileSizeSources.Fac, System.String.Empty, System.Data.IsolationLevel.ReadUncommitted);
                TotalSystemFileSizeKB /= 1024;

                // The uncompressed sources are reported separately, so a caller can compare stored
                // and uncompressed sizes for user files.
                TotalUserFileUncompressedSizeKB = DmFile.GetFileSize(DMFiles.FileSizeSources.RawUncompressed, System.String.Empty, System.Data.IsolationLevel.ReadUncommitted);
                TotalUserFileUncompressedSizeKB /= 1024;

                // The last of the four totals covers uncompressed system files and uses the same
                // isolation level and scaling.
                TotalSystemUncompressedFileSizeKB = DmFile.GetFileSize(DMFiles.FileSizeSources.FacUncompressed, System.String.Empty, System.Data.IsolationLevel.ReadUncommitted);
                TotalSystemUncompressedFileSizeKB /= 1024;

                ClassTrace.TraceInfo("GetDatabaseUsageInformations", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDatabaseUsageInformations", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the number of conference rooms in the database
        /// </summary>
        /// <returns>Number of rooms.</returns>
        public int GetNumberOfConferenceRooms()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetNumberOfConferenceRooms", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.MoHUploadTool, BuildInRoles.WebServiceFacadeClient);

                DMAdmin admin = new DMAdmin();
                // The count comes from DMAdmin and is returned unchanged.
                return admin.GetNumberOfConferenceRooms();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberOfConferenceRooms", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Converts numbers to canonical format (00[country code][LAC][number])
        /// </summary>
        /// <param name="Number">Number to convert</param>
        /// <param name="LocationID">Reference location</param>
        /// <returns>Canonical number</returns>
        public string MakeNumberCanonical(string Number, int LocationID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "MakeNumberCanonical", false);
                // Unlike the other methods, which list roles inline, this one checks the roles
                // held in the accessRoles field.
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);

                ClassTrace.TraceInfo("MakeNumberCanonical", "()");

                DMIppbxServer ipPbxServer = new DMIppbxServer();
                // The canonical form depends on LocationID. As the summary describes, the output
                // has the shape 00 followed by the country code, area code and number, so the same
                // Number can give different results for different locations.
                string retVal = ipPbxServer.MakeNumberCanonical(Number, LocationID);

                ClassTrace.TraceInfo("MakeNumberCanonical", "done");

                return retVal;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("MakeNumberCanonical", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns every license known to the server together with the server's result code.
        /// </summary>
        public int GetAllLicenseInfos(out IpPbxSrvRCW.TSCl4LicenseInfo[] LicenseInfos)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetAllLicenseInfos", false);
                // Read-only license queries accept the License or PasswordEditor role.
                // GenerateLicenseRequest, AddLicenses and RemoveLicense list only PasswordEditor.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.License, BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("GetAllLicenseInfos", "()");

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // The out array is first set to an empty array, so a non-null array goes to the
                // server by ref, and the server's array replaces it.
                LicenseInfos = new TSCl4LicenseInfo[0];

                int Result = license.GetAllLicenses(ref LicenseInfos);

                // Each license method calls Disconnect before Dispose on its short-lived
                // SClLicense object.
                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("GetAllLicenseInfos", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllLicenseInfos", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetLicenseParameter(uint LicenseId, out TSCl4LicenseInfo LicenseInfo)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetLicenseParameter", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.License, BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("GetLicenseParameter", "()");

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // The out value starts as null and stays null unless the server fills in the
                // record for LicenseId.
                LicenseInfo = null;

                int Result = license.GetLicenseParameter(LicenseId, ref LicenseInfo);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("GetLicenseParameter", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetLicenseParameter", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        public int SCL4License_GetCustomerInformation(out IpPbxSrvRCW.TSCl4LicenseCustomer Customer)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SCL4License_GetCustomerInformation", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.License, BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("SCL4License_GetCustomerInformation", "SCL4License_GetCustomerInformation()");

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                Customer = null;

                // The customer record is filled by the server through the ref argument, and the
                // result code is returned unchanged.
                int Result = license.GetCustomerInformation(ref Customer);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("SCL4License_GetCustomerInformation", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SCL4License_GetCustomerInformation", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Asks the server to build a license request for the given ids and customer, with the mail
        /// options passed through. It returns a request buffer and one result per id.
        /// </summary>
        public int ISCL4License_GenerateLicenseRequest(uint[] LicenseIds, TSCl4LicenseCustomer Customer, bool bSentViaMail, bool bCopyToSender, out string szPKRBuffer, out uint[] Results)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "ISCL4License_GenerateLicenseRequest", false);
                // Building a request requires the PasswordEditor role alone.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("ISCL4License_GenerateLicenseRequest", "ISCL4License_GenerateLicenseRequest()");

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // The results array is sized to the id list, so three ids give three result slots.
                // A null id list throws here and is returned as a fault.
                Results = new uint[LicenseIds.Length];
                // The request buffer starts as null and is set only by the server call.
                szPKRBuffer = null;

                int Result = license.GenerateLicenseRequest(LicenseIds, Customer, bSentViaMail, bCopyToSender, ref szPKRBuffer, ref Results);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("ISCL4License_GenerateLicenseRequest", "done()");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ISCL4License_GenerateLicenseRequest", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Hands a key buffer to the server and returns the license records it produces. Unlike
        /// AddLicenses, it also accepts the License role.
        /// </summary>
        public int DecodeLicenses(byte[] KeyBuffer, out TSCl4LicenseInfo[] Licenses)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DecodeLicenses", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.License, BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("DecodeLicenses", "(...)");

                Licenses = null;

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // Licenses starts as null and is passed by ref, so it stays null unless the server
                // returns records.
                int Result = license.DecodeLicenses(KeyBuffer, ref Licenses);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("DecodeLicenses", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DecodeLicenses", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Adds the licenses in a key buffer and returns the records plus per-license result codes.
        /// Only the PasswordEditor role may call it.
        /// </summary>
        public int AddLicenses(byte[] KeyBuffer, out TSCl4LicenseInfo[] Licenses, out uint[] Results)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "AddLicenses", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("AddLicenses", "(...)");

                Results = null;
                Licenses = null;

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // Both out arrays start as null and are allocated and filled by the server through
                // the ref arguments.
                int Result = license.AddLicenses(KeyBuffer, ref Licenses, ref Results);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("AddLicenses", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddLicenses", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// <para>Removes one license.</para>
        /// </summary>
        /// <param name="LicenseId">the license id</param>
        /// <returns>less than 0: error, else valid</returns>
        public int RemoveLicense(uint LicenseId)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "MakeNumberCanonical", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PasswordEditor);

                ClassTrace.TraceInfo("RemoveLicenses", "(...)");

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // Following the summary, a negative result means the removal failed, and it is
                // returned unchanged.
                int Result = license.RemoveLicense(LicenseId);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("RemoveLicenses", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RemoveLicense", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the effective totals of licensed users and channels, each with its own result
        /// value, plus an overall result code.
        /// </summary>
        public int GetTotalLicenses(out uint EffectiveTotalUsers, out uint EffectiveTotalChannels, out uint UserResult, out uint ChannelResult)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicenses", false);

                ClassTrace.TraceInfo("GetTotalLicenses", "()");

                // The four out values are zeroed first because they are passed by ref below, which
                // requires definite assignment. If the server leaves them untouched, the caller
                // receives 0.
                EffectiveTotalUsers = 0;
                EffectiveTotalChannels = 0;
                UserResult = 0;
                ChannelResult = 0;

                // Here the role check comes after the out values are zeroed, but it is still
                // inside the try, so a rejection becomes a fault like everywhere else.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.License, BuildInRoles.PasswordEditor);

                SClLicense license = new SClLicense(Config.IpPbxServerAddress);

                // The server writes the user and channel totals and their separate result values
                // through the ref arguments. The overall result code is the return value.
                int Result = license.GetTotalLicenses(ref EffectiveTotalUsers, ref EffectiveTotalChannels, ref UserResult, ref ChannelResult);

                license.Disconnect();
                license.Dispose();

                ClassTrace.TraceInfo("GetTotalLicenses", "done");

                return Result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTotalLicenses", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }


        #endregion
    }
}
