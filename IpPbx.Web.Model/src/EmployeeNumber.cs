// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Client.ViewModel, IpPbx.Client.View).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// One phone number or e-mail address of an employee.
    /// </summary>
    public class EmployeeNumber
    {
        public EmployeeNumberType NumberType { get; set; }

        public string Number { get; set; }
    }
}
