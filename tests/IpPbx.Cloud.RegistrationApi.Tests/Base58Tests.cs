/*
 * Checks the Base58 text form of keys: a Guid encodes to text carrying its 16 bytes plus one CRC-8
 * byte, byte arrays map to known strings, one changed character breaks the checksum, and
 * Base58CrcAttribute applies that check in validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IpPbx.Cloud.RegistrationApi.DataAnnotations;
using IpPbx.Cloud.RegistrationApi.DataAnnotations.Encoding;
using Xunit;

namespace IpPbx.Cloud.RegistrationApi.Tests {
    public class Base58Tests {
        [Fact]
        public void Guid_EncodesWithCrc8AndDecodes() {
            var guid = new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff");
            var text = Base58.Encode(guid);
            Assert.True(Base58.CeckCrc8(text));
            var bytes = Base58.Decode(text);
            Assert.Equal(guid, new Guid(bytes.Take(16).ToArray()));
            // Decode yields the Guid's ToByteArray bytes in the first 16 places and, at index 16,
            // the checksum over exactly those 16.
            Assert.Equal(new CRC8Calc(CRC8_POLY.CRC8_CCITT).Checksum(guid.ToByteArray()), bytes[16]);
        }

        // CRC-8 with polynomial 0x07 (init 0, no final XOR): check value of "123456789" is 0xF4.
        [Fact]
        public void Crc8Ccitt_CheckValue() {
            Assert.Equal(0xF4, new CRC8Calc(CRC8_POLY.CRC8_CCITT).Checksum(System.Text.Encoding.ASCII.GetBytes("123456789")));
        }

        /// <summary>
        /// Expected strings follow the common Base58 alphabet: each leading zero byte becomes '1',
        /// so {0,0,1} is "11" plus "2"; 128 = 2*58 + 12 gives digits 2 and 12, "3D"; 58 = 1*58 + 0
        /// gives "21".
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0, 0, 1 }, "112")]
        [InlineData(new byte[] { 0x80 }, "3D")]
        [InlineData(new byte[] { 58 }, "21")]
        public void Bytes_RoundTrip(byte[] bytes, string expected) {
            Assert.Equal(expected, Base58.Encode(bytes));
            Assert.Equal(bytes, Base58.Decode(expected));
        }

        [Fact]
        public void Crc8_FailsWhenACharacterChanges() {
            var text = Base58.Encode(new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff"));
            // Index 5 becomes 'A', or 'B' if it already was 'A', so the text always differs and
            // stays within the alphabet.
            var changed = text.Substring(0, 5) + (text[5] == 'A' ? 'B' : 'A') + text.Substring(6);
            Assert.False(Base58.CeckCrc8(changed));
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("", false)]
        [InlineData("2", false)]
        public void Base58CrcAttribute_EdgeCases(string value, bool valid) {
            // null passes, so a missing key is not reported by this attribute; an empty and a
            // one-character key fail.
            Assert.Equal(valid, new Base58CrcAttribute().IsValid(value));
        }

        [Fact]
        public void Base58CrcAttribute_ValidatesModel() {
            var model = new KeyModel { Key = Base58.Encode(new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff")) };
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
            model.Key = model.Key.Substring(1);
            var results = new System.Collections.Generic.List<ValidationResult>();
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), results, true));
            Assert.Equal("bad key", results.Single().ErrorMessage);
        }

        public class KeyModel {
            [Base58Crc("bad key")] public string Key { get; set; }
        }
    }
}
