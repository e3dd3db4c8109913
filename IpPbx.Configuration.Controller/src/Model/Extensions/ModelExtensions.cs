/*
 * Converts a federation configuration from the registration API model into the
 * FederationConfigInfo type by copying its confirmation state, tenant domain, federation flag and
 * operator tenant.
 */
using IpPbx.Cloud.RegistrationApi.Model.Model;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Model.Info;

namespace IpPbx.Configuration.Controller.Model.Extensions
{
    public static class ModelExtensions
    {
        /// <summary>
        /// Calling this on a null reference throws NullReferenceException when the first property
        /// is read.
        /// </summary>
        public static FederationConfigInfo ToInfo(this FederationConfig config)
        {
            return new FederationConfigInfo
            {
                Confirmed = config.Confirmed,
                TenantDomain = config.TenantDomain,
                FederationEnabled = config.FederationEnabled,
                OperatorTenant = config.OperatorTenant,
            };
        }
    }
}
