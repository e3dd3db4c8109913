// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A licensed add-on feature assigned to one user.</summary>
    public class UserAddOnFeature
    {
        public int UserId { get; set; }
        public Guid FeatureId { get; set; }
    }
}
