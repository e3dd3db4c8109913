// The configuration store model (IpPbx.Configuration.Model), written from its callers (022, 011, 008).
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
