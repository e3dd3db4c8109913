/*
 * An exception for licence problems that carries an ErrCode, so callers can tell a missing or
 * invalid activation from a bad licence signature; the message is passed unchanged to Exception.
 */
using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licence document or activation the PBX cannot accept.</summary>
    public class CloudLicenseException : Exception {
        public enum ErrCode {
            InvalidOrMissingActivation,
            InvalidLicenseSignature
        }

        public ErrCode ErrorCode { get; }

        public CloudLicenseException(ErrCode errorCode, string message)
            : base(message) {
            ErrorCode = errorCode;
        }
    }
}
