/*
 * Holds a device address with a type and an optional user id, and checks it. Validate applies the
 * format attribute and then rejects type None, and TryParseFromHexString rebuilds a
 * colon-separated form and runs that same check.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.DCF.Provisioning.Model.DataAnnotations
{
    public enum MacAddressType
    {
        None = 0,
        OldVelvodexConnect100 = 1
    }

    public class MacAddress
    {
        public int Id { get; set; }

        [RegularExpression(@"(([a-f]|[0-9]|[A-F]){2}\:){5}([a-f]|[0-9]|[A-F]){2}\b", ErrorMessage = "Format of mac address is invalid. Only format AA:BB:CC:DD:EE:FF is supported") ]
        public string Address { get; set; }

        public MacAddressType Type { get; set; }

        public int? UserId { get; set; }

        public void Validate()
        {

			var validationContext = new ValidationContext(this);
            Validator.ValidateObject(this, validationContext, validateAllProperties: true);
            // A well-formed address still fails when no type has been set, because None is the
            // default value.
            if (Type == MacAddressType.None)
            {
                throw new ValidationException("Invalid type of address");
            }
        }


        public static bool TryParseFromHexString(string mac, out string nomalizedMacAddress)
        {
            try
            {
                // Dashes and colons are removed, and the first twelve remaining characters are
                // regrouped in pairs, so "aa-bb-cc-dd-ee-ff" becomes "aa:bb:cc:dd:ee:ff".
                var stripped = mac.Replace("-", "").Replace(":", "");
                nomalizedMacAddress = $"{stripped.Substring(0, 2)}:{stripped.Substring(2, 2)}:{stripped.Substring(4, 2)}:{stripped.Substring(6, 2)}:{stripped.Substring(8, 2)}:{stripped.Substring(10, 2)}";
                // A temporary instance runs the format check, and its type is set only so that
                // Validate does not reject None.
                new MacAddress
				{
                    Address = nomalizedMacAddress,
                    Type = MacAddressType.OldVelvodexConnect100
                }.Validate();
                return true;
            }
            catch (Exception)
            {
                // A null input, one shorter than twelve characters after stripping, or a failed
                // check ends here and yields an empty string.
                nomalizedMacAddress = string.Empty;
                return false;
            }
        }
    }
}
