/*
 * Checks the package description and the parsing of MAC addresses. Content is serialized to XML
 * and read back, both as a string and through a file. MacAddress parsing accepts twelve hex
 * digits, either plain or separated by dashes, and normalises them to pairs joined by colons.
 * Validate throws for a bad format or for an address type of None.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using IpPbx.DCF.Provisioning.Model;
using IpPbx.DCF.Provisioning.Model.DataAnnotations;
using Xunit;

namespace IpPbx.DCF.Provisioning.Model.Tests {
    public class ContentTests {
        /// <summary>
        /// The vendor name holds a CRLF break, so the round trip shows that it survives. Each list
        /// is filled differently, and one is empty.
        /// </summary>
        private static Content Sample() => new Content {
            PackageId = "yealink", Version = "1.2", VendorName = "Yealink\r\nphones", AssemblyFileName = "IpPbx.DCF.Provisioning.Yealink.dll",
            Templates = new List<string> { "common.cfg", "mac.cfg" }, Images = new List<string> { "YealinkWallpaper.jpg" }, LanguageFiles = new List<string>()
        };

        [Fact]
        public void Serialize_RoundTripsWithLineBreaks() {
            var xml = Sample().Serialize();
            // Each template is expected to be written as its own Filename element.
            Assert.Contains("<Filename>mac.cfg</Filename>", xml);
            var read = Content.Deserialize(xml);
            Assert.Equal(("yealink", "1.2", "Yealink\r\nphones"), (read.PackageId, read.Version, read.VendorName));
            Assert.Equal(new[] { "common.cfg", "mac.cfg" }, read.Templates);
        }

        [Fact]
        public void SerializeToFile_ReplacesFileAndReadsBack() {
            var file = Path.GetTempFileName();
            try {
                // The file starts out longer than the new XML. Reading it back therefore works
                // only if SerializeToFile replaces the old content instead of writing over the
                // start of it.
                File.WriteAllText(file, new string('x', 10000));
                Sample().SerializeToFile(file);
                Assert.Equal(new[] { "YealinkWallpaper.jpg" }, Content.DeserializeFromFile(file).Images);
            }
            finally { File.Delete(file); }
        }
    }

    public class MacAddressTests {
        /// <summary>
        /// Plain digits keep their case and get colons inserted, and dashes become colons. Five
        /// bytes, a non-hex digit or null fail and leave the result empty, not null.
        /// </summary>
        [Theory]
        [InlineData("28162e1b89d5", true, "28:16:2e:1b:89:d5")]
        [InlineData("28-16-2E-1B-89-D5", true, "28:16:2E:1B:89:D5")]
        [InlineData("28:16:2e:1b:89", false, "")]
        [InlineData("28162g1b89d5", false, "")]
        [InlineData(null, false, "")]
        public void TryParseFromHexString(string input, bool ok, string normalized) {
            Assert.Equal(ok, MacAddress.TryParseFromHexString(input, out var result));
            Assert.Equal(normalized, result);
        }

        /// <summary>
        /// A dashed address fails the format rule even with a real type. An address joined by
        /// colons fails when its type is None.
        /// </summary>
        [Theory]
        [InlineData("28-16-2E-1B-89-D5", MacAddressType.OldVelvodexConnect100)]
        [InlineData("28:16:2E:1B:89:D5", MacAddressType.None)]
        public void Validate_RefusesBadFormatOrType(string address, MacAddressType type) {
            Assert.Throws<ValidationException>(() => new MacAddress { Address = address, Type = type }.Validate());
        }
    }
}
