using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.WebServices;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.RestServices
{
    /// <summary>
    /// The employees of the PBX (the users of the company phone book, of this site and of the
    /// linked sites) as the calling user may see them: one employee, a page of a search, and the
    /// presence states changed since the client's last request. All of it comes from the
    /// PhonebookManager, seen from the calling user, so presence that user may not see is shown as
    /// unavailable.
    /// </summary>
    [SwaggerWcf.Attributes.SwaggerWcf("/ippbx/client/v1.0/employees")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class EmployeeService : Interfaces.IEmployeeService
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.IpPbxCDSRESTService, typeof(EmployeeService));

        [SwaggerWcf.Attributes.SwaggerWcfTag("Employees")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Employee GetEmployee(string siteId, string employeeId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetEmployee");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER);

                int iSiteId;
                int iEmployeeId;
                if (!Int32.TryParse(siteId, out iSiteId) || !Int32.TryParse(employeeId, out iEmployeeId))
                {
                    throw new ArgumentException(String.Format("Invalid employee '{0}/{1}'", siteId, employeeId));
                }

                var entryId = new QualilifiedEntityID
                {
                    m_eQualifiedEntityType = QualilifiedEntityType.User,
                    m_iEntityID = iEmployeeId,
                    m_iSiteID = iSiteId
                };
                var entry = PhonebookManager.GetWebPhonebookEntry(GetCallerEntityID(), entryId, true);
                if (entry == null)
                {
                    var fault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "Employee not found");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }
                return entry.Employee;
            }
            catch (WebFaultException<WebApiFault>)
            {
                //don't handle webfaults
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetEmployee", "Failed with {0}", ex.Message);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("Employees")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<Employee> GetEmployees(int paginationIndex = 0, int paginationCount = 50, string search = "")
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetEmployees");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER);
                ClassTrace.TraceVerbose("GetEmployees", "({0},{1},'{2}')", paginationIndex, paginationCount, search);

                // The phone book does the paging and the search (an empty search returns all,
                // one of fewer than 3 characters none).
                return PhonebookManager.GetWebPhonebook(GetCallerEntityID(), paginationIndex, paginationCount, search, true)
                    .Select(entry => entry.Employee)
                    .ToList();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetEmployees", "Failed with {0}", ex.Message);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("Employees")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public EmployeePresenceList GetAllEmployeePresenceUpdateList(long clientTimestamp = 0)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetAllEmployeePresenceUpdateList");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER);

                // The timestamp is taken before the states are read: a state changed meanwhile is
                // newer and comes with the next request.
                long serverTimestamp = PhonebookManager.NextTimestamp();
                var presences = PhonebookManager.GetEmployeePresenceList(clientTimestamp, SyncManager.iSideID, CalleNex.GetCurrentIpPbxUserID(), true);

                return new EmployeePresenceList
                {
                    // Lets the client see a restart of the server, after which its timestamp no
                    // longer applies.
                    ServerProcessRef = CUserPhoneBookEnumImpl.ms_lServerProcessRef,
                    Timstamp = serverTimestamp,
                    EmployeePresences = presences.ToList()
                };
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllEmployeePresenceUpdateList", "Failed with {0}", ex.Message);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        /// <summary>
        /// The calling user on this site, from whose point of view the phone book is read.
        /// </summary>
        private static QualilifiedEntityID GetCallerEntityID()
        {
            return new QualilifiedEntityID
            {
                m_eQualifiedEntityType = QualilifiedEntityType.User,
                m_iEntityID = CalleNex.GetCurrentIpPbxUserID(),
                m_iSiteID = SyncManager.iSideID
            };
        }
    }
}
