/*
 * Defines a WCF REST contract that reads employees and their presence from the PBX, with each
 * operation answering an HTTP GET with JSON. The WebGet templates bind URI path segments and query
 * values to the method parameters by name. Presence is polled step by step: the client keeps the
 * timestamp from each reply and sends it back on the next request.
 */
using IpPbx.Web.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IEmployeeService
    {
        /// <summary>
        /// The template binds the first path segment to siteId and the second to employeeId, so a
        /// request for 3/42 yields siteId "3" and employeeId "42".
        /// </summary>
        [OperationContract]
        [Description("Returns an employee from the PBX. The siteId identifies one server in a set of linked VelvodexWare installations.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "{siteId}/{employeeId}")]
        Employee GetEmployee(string siteId, string employeeId);

        /// <summary>
        /// paginationIndex and paginationCount select a window of the result. For example, index 50
        /// with count 50 returns entries 50 through 99.
        /// </summary>
        [OperationContract]
        [Description("Returns matching employees from the PBX. The search parameter can be left empty to not filter the list of employees. Otherwise the filter returns entries where the number or number contains the search expression. If the search expression is not empty and shorter than 3 characters an empty list will be returned. Parameter: 'paginationIndex': Index of first entry (starts with 0), Parameter 'paginationCount': Number of delivered employees.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "?paginationIndex={paginationIndex}&paginationCount={paginationCount}&search={search}")]
        ICollection<Employee> GetEmployees(int paginationIndex = 0, int paginationCount = 50, string search = "");

        [OperationContract]
        [Description("Returns the changed presence status since last timestamp. Use 0 as clientTimestamp to get complete list. To get only updated status, use timstamp returned by the last request. If the the returned value of ServerProcessRef is different from the value returned in the last request, the complete list has to be fetched using clientTimestamp = 0")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "presence?clientTimestamp={clientTimestamp}")]
        EmployeePresenceList GetAllEmployeePresenceUpdateList(long clientTimestamp = 0);
    }
}
