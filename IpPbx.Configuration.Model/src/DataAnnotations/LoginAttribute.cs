// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IpPbx.Configuration.Model.DataAnnotations
{
    /// <summary>
    /// Validates a user's login name: letters, digits and the characters . _ - @ only, no blanks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class LoginAttribute : ValidationAttribute
    {
        /// <param name="isRequired">true when an empty login is invalid</param>
        public LoginAttribute(bool isRequired)
        {
            IsRequired = isRequired;
        }

        public bool IsRequired { get; }

        public override bool IsValid(object value)
        {
            var login = value as string;
            if (string.IsNullOrEmpty(login))
            {
                return !IsRequired;
            }

            return login.All(c => char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == '-' || c == '@');
        }
    }
}
