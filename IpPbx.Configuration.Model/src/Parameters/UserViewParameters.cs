// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>Filter, order and page of a user list. Paging needs both Page (1-based) and PageSize.</summary>
    public class UserViewParameters
    {
        public string Filter { get; set; }
        public UserFilterColumn FilterColumn { get; set; }
        public bool IncludeSystemUsers { get; set; }
        public bool Descending { get; set; }
        public int? Page { get; set; }
        public int? PageSize { get; set; }
    }
}
