/*
 * Validation attribute that accepts a string only if it decodes from Base58 and its last byte
 * matches the CRC-8 of the bytes before it. Null or non-string values pass, and any exception
 * while checking fails.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Cloud.RegistrationApi.DataAnnotations.Encoding {
    public class Base58CrcAttribute : ValidationAttribute {
        public Base58CrcAttribute() {
        }

        public Base58CrcAttribute(string errorMessage) : base(errorMessage) {
        }

        public override bool IsValid(object value) {
            var stringInput = value as string;
            if (stringInput == null) return true;

            try {
                return Base58.CeckCrc8(stringInput);
            }
            catch {
                return false;
            }
        }
    }
}
