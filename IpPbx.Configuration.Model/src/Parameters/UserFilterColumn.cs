// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>Column a user list is filtered by.</summary>
    public enum UserFilterColumn
    {
        Name,
        EmailAddress,
        State,
    }
}
