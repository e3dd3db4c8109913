using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Device hardware address with a type and an optional owning user.
    /// </summary>
    public class MacAddress
    {
        public int Id { get; set; }

        /// <summary>
        /// Accepts six colon-separated hex pairs in any case, for example 0a:1B:2c:3D:4e:5F; dashes
        /// are rejected.
        /// </summary>
        [RegularExpression(@"(([a-f]|[0-9]|[A-F]){2}\:){5}([a-f]|[0-9]|[A-F]){2}\b", ErrorMessage = "Format of mac address is invalid. Only format AA:BB:CC:DD:EE:FF is supported")]
        public string Address { get; set; }


        public MacAddressType Type { get; set; }        

        public int? UserId { get; set; }

        /// <summary>
        /// Throws ValidationException when the format is invalid or the type is None.
        /// </summary>
        public void Validate()
        {
            var context = new ValidationContext(this);
            Validator.ValidateObject(this, context, validateAllProperties: true);

            if (Type == MacAddressType.None)
            {
                throw new ValidationException("Invalid type of address");
            }
        }

        /// <summary>
        /// Tries to convert mac address from string in hex format to MacAddress string format
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="nomalizedMacAddress"></param>
        /// <returns></returns>
        public static bool TryParseFromHexString(string mac, out string nomalizedMacAddress)
        {            
            // Any failure, including null input or fewer than 12 characters, returns false with an
            // empty output.
            try
            {
                // Strips dash and colon separators, so "00-1A-2B-3C-4D-5E" becomes "001A2B3C4D5E"
                // and then "00:1A:2B:3C:4D:5E".
                string cleared = mac.Replace("-", "").Replace(":", "");
                // Uses only the first 12 characters; anything after them is dropped, not rejected.
                nomalizedMacAddress = cleared.Substring(0, 2) + ":" + cleared.Substring(2, 2) + ":" + cleared.Substring(4, 2) + ":" + cleared.Substring(6, 2) + ":" + cleared.Substring(8, 2) + ":" + cleared.Substring(10, 2);

                // check if correct format
                new MacAddress() {Address = nomalizedMacAddress, Type = MacAddressType.OldVelvodexConnect100}.Validate();

                return true;
            }
            catch (Exception)
            {                
                nomalizedMacAddress = string.Empty;
                return false;
            }
        }
    }
}
