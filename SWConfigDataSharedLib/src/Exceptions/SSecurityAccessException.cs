/*
 * Refused-access exception over SBaseException that can also record why access was refused, which
 * user was refused, and whether that user's password policy is on. Which of these are set depends
 * on the constructor: the text, cause and message-resource constructors set none of them, the two
 * AccessErr constructors set only ErrorCode, and only the five-argument constructor sets all
 * three. Whatever a constructor does not set keeps its default value.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>The caller may not do what it asked (permission, credentials, locked user).</summary>
    [Serializable]
    public partial class SSecurityAccessException : SBaseException
    {
        public SSecurityAccessException(string message)
            : base(message)
        {
        }

        public SSecurityAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SSecurityAccessException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        /// <summary>Why the access was refused.</summary>
        public enum AccessErr
        {
            /// <summary>
            /// Members take implicit values from 0 in declaration order, so inserting or reordering
            /// one renumbers every member after it. AccountPasswordExpired, with value 0, is also
            /// what ErrorCode reads when no constructor set it.
            /// </summary>
            AccountPasswordExpired,
            Forbidden,
            InvalidCredentials,
            NotAllowed,
            PasswordExpired,
            PermissionDenied,
            RecurringPassword,
            Rejected,
            TooManyAttempts,
            Unauthorized,
            UnknownUser,
            UserLocked,
            UserOrPasswordError,
            UserPasswordExpired,
            WrongPassword,
            eACCESSDENIED,
            eBADLOGON,
            eNoAccessRights,
        }

        /// <summary>
        /// Builds the message from the message resource and its arguments through the base, and
        /// records the reason alongside it.
        /// </summary>
        public SSecurityAccessException(AccessErr errorCode, SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
            ErrorCode = errorCode;
        }

        public SSecurityAccessException(AccessErr errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <param name="userID">the user refused (e.g. whose password expired)</param>
        /// <param name="passwordPolicyEnabled">whether the user's password policy is on</param>
        public SSecurityAccessException(int userID, bool passwordPolicyEnabled, AccessErr errorCode, SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
            UserID = userID;
            PasswordPolicyEnabled = passwordPolicyEnabled;
            ErrorCode = errorCode;
        }

        /// <summary>Why the access was refused.</summary>
        public AccessErr ErrorCode { get; private set; }

        /// <summary>The user refused, when known (else 0).</summary>
        public int UserID { get; private set; }

        /// <summary>
        /// False unless the five-argument constructor set it.
        /// </summary>
        public bool PasswordPolicyEnabled { get; private set; }
        protected SSecurityAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
