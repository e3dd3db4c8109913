using System.Linq;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>
    /// The password policy of users that have it enabled: at least <see cref="MinimumLength"/>
    /// characters, drawn from at least three of the four classes upper-case letters, lower-case
    /// letters, digits and other characters.
    /// </summary>
    public static class PasswordPolicy
    {
        public const int MinimumLength = 8;
        public const int MinimumCharacterClasses = 3;

        public static bool HasMinimumLength(string password)
        {
            return password != null && password.Length >= MinimumLength;
        }

        /// <summary>True when the password has characters of at least three classes.</summary>
        public static bool IsValid(string password)
        {
            if (string.IsNullOrEmpty(password))
                return false;
            int classes = 0;
            if (password.Any(char.IsUpper)) classes++;
            if (password.Any(char.IsLower)) classes++;
            if (password.Any(char.IsDigit)) classes++;
            if (password.Any(c => !char.IsLetterOrDigit(c))) classes++;
            return classes >= MinimumCharacterClasses;
        }

        /// <summary>Throws SSecurityAccessException (Rejected) when the user's new password breaks the policy.</summary>
        public static void CheckPasswordPolicy(string userName, string password)
        {
            if (!HasMinimumLength(password))
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Rejected,
                    string.Format("The password of '{0}' is shorter than {1} characters.", userName, MinimumLength));
            }
            if (!IsValid(password))
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Rejected,
                    string.Format("The password of '{0}' must contain characters of at least {1} of these classes: upper-case letters, lower-case letters, digits, other characters.", userName, MinimumCharacterClasses));
            }
        }
    }
}
