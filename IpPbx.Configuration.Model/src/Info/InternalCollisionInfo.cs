// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A configured number that collides with an internal number, and the kind of number it is (its source table).</summary>
    public class InternalCollisionInfo
    {
        public string Number { get; set; }
        public string NumberType { get; set; }
    }
}
