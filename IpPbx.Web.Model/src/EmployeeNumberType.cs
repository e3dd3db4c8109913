// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Client.ViewModel).
namespace IpPbx.Web.Model
{
    public enum EmployeeNumberType
    {
        /// <summary>An internal number in full (with country and area code, "+...").</summary>
        InternalFull = 0,

        Private,

        /// <summary>An e-mail address, not a phone number.</summary>
        Email,

        /// <summary>A business telephone number.</summary>
        Telephone,

        /// <summary>A mobile number.</summary>
        Mobile
    }
}
