// The configuration store model (IpPbx.Configuration.Model), written from its callers (ZenmeDor).
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IpPbx.Configuration.Model.DataAnnotations
{
    /// <summary>
    /// Validates a DNS domain name: dot-separated labels of letters, digits and hyphens, each 1 to 63
    /// characters long and neither starting nor ending with a hyphen, 253 characters at most. An empty
    /// value is left to a required check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class DomainAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var domain = value as string;
            if (string.IsNullOrEmpty(domain))
            {
                return true;
            }

            if (domain.Length > 253)
            {
                return false;
            }

            return domain.Split('.').All(label => label.Length >= 1 && label.Length <= 63
                && label[0] != '-' && label[label.Length - 1] != '-'
                && label.All(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-'));
        }
    }
}
