/*
 * Exercises the helper functions: escaping of distinguished-name values, vanity-number filters and
 * phone-number cleaning, reading names and the self-signed flag from certificates, end-of-month
 * and UTC time conversions, and choosing the local address for a host. Each test builds its input
 * in place and compares it with literal expected values, so the tests share no state. Certificates
 * come both from the library's own generator and from a BouncyCastle builder, to cover both ways
 * subject alternative names can be written.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SWConfigDataSharedLib.Extensions;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Win32;
using Xunit;

namespace SWConfigDataSharedLib.Tests
{
    public class HelperTests
    {
        [Fact]
        public void DistinguishedNameValuesAreEscapedByGroup()
        {
            const string name = "#Smith, John <Sales>+\"x\" ";
            // With every group on, a leading hash, the comma, angle brackets, plus, quotes and a
            // trailing space each get a backslash; removing SeparationChars leaves the comma and
            // the plus unescaped while every other escape stays.
            Assert.Equal("\\#Smith\\, John \\<Sales\\>\\+\\\"x\\\"\\ ", DistinguishedNameParser.EscapeValue(name, DistinguishedNameParser.EscapeChars.All));
            // the form the client certificate's common name is escaped in
            Assert.Equal("\\#Smith, John \\<Sales\\>+\\\"x\\\"\\ ", DistinguishedNameParser.EscapeValue(name,
                DistinguishedNameParser.EscapeChars.All & ~DistinguishedNameParser.EscapeChars.SeparationChars));
            // A hash inside the value is left alone, and a null value yields an empty string.
            Assert.Equal("a#b", DistinguishedNameParser.EscapeValue("a#b", DistinguishedNameParser.EscapeChars.All));
            Assert.Equal("", DistinguishedNameParser.EscapeValue(null, DistinguishedNameParser.EscapeChars.All));
        }

        [Fact]
        public void VanityNumbersFindNamesAndNumbersAreCleaned()
        {
            // Each digit stands for its keypad letters, so 5646 spells JOHN; the filter matches
            // both a full name starting with John and John alone in any case, while Jane, which
            // dials 5263, is rejected.
            string filter = NumberHelper.GetVanitySQLFilter("5646");
            Assert.True(NumberHelper.IsSqlLikeMatch("John Smith", filter));
            Assert.True(NumberHelper.IsSqlLikeMatch("jOhN", filter));
            Assert.False(NumberHelper.IsSqlLikeMatch("Jane", filter));
            // A percent sign in the input is matched literally rather than as a wildcard, so 1%off
            // matches and 10 does not.
            Assert.True(NumberHelper.IsSqlLikeMatch("1%off", NumberHelper.GetVanitySQLFilter("1%")));
            Assert.False(NumberHelper.IsSqlLikeMatch("10", NumberHelper.GetVanitySQLFilter("1%")));

            // Spaces, parentheses and hyphens are dropped while digits, plus, star and hash stay.
            Assert.Equal("+4930123456*1#", NumberHelper.removeNonValidChars("+49 (30) 1234-56 *1#"));
            // Canonical means a leading plus, with leading whitespace allowed; a plus with no
            // digits after it is not canonical.
            Assert.True(NumberHelper.IsNumberCanonical(" +49 (30) 1234"));
            Assert.False(NumberHelper.IsNumberCanonical("030 1234"));
            Assert.False(NumberHelper.IsNumberCanonical("+"));
        }

        [Fact]
        public void CertificateNamesAndIssuerAreRead()
        {
            // the service's own certificates, as IpPbx.Certificate makes them (addresses written as DNS names)
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames("cds", "", "", "", "Test", "", new[] { "cds.example.local", "192.0.2.10" });
            X509Certificate2 selfSigned = generator.CreateSelfSignedCert();
            // The subject alternative names come back in the order they were given.
            Assert.Equal(new[] { "cds.example.local", "192.0.2.10" }, selfSigned.ParseSubjectAlternativeName().ToArray());
            Assert.True(selfSigned.IsSelfSigned());

            generator.SetDistinguishedNames("Test CA", "", "", "", "Test", "", null);
            X509Certificate2 root = generator.CreateRootCert();
            generator.SetDistinguishedNames("cds", "", "", "", "Test", "", null);
            X509Certificate2 issued = generator.CreateServerCert(root);
            Assert.False(issued.IsSelfSigned());
            // Passing null for the names gives a certificate with no subject alternative names,
            // and one signed by the root is not self-signed.
            Assert.Empty(issued.ParseSubjectAlternativeName());

            // a certificate from elsewhere, with iPAddress entries
            var keys = new RsaKeyPairGenerator();
            // A small key keeps generation fast, and the validity window of a day either side of
            // now makes the certificate current.
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var bc = new X509V3CertificateGenerator();
            bc.SetSerialNumber(BigInteger.One);
            bc.SetIssuerDN(new X509Name("CN=Other CA"));
            bc.SetSubjectDN(new X509Name("CN=host"));
            bc.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            bc.SetNotAfter(DateTime.UtcNow.AddDays(1));
            bc.SetPublicKey(pair.Public);
            bc.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new[] {
                new GeneralName(GeneralName.DnsName, "host.example.local"), new GeneralName(GeneralName.IPAddress, "192.0.2.11"),
                new GeneralName(GeneralName.IPAddress, "2001:db8::1") }));
            // The certificate is re-read from its DER encoding, as one from another issuer would
            // be; IPv4 and IPv6 entries come back as text, and a subject unlike the issuer is not
            // self-signed.
            var other = new X509Certificate2(bc.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private)).GetEncoded());
            Assert.Equal(new[] { "host.example.local", "192.0.2.11", "2001:db8::1" }, other.ParseSubjectAlternativeName().ToArray());
            Assert.False(other.IsSelfSigned());
        }

        [Fact]
        public void ReportDayIsTheLastOfTheMonthAndStoredTimesAreUtc()
        {
            // Last moves to the final day of the month: a leap-year February ends on the 29th, and
            // December keeps the time of day of its input.
            Assert.Equal(new DateTime(2024, 2, 29), DateTimeExtensions.Last(new DateTime(2024, 2, 10)));
            Assert.Equal(new DateTime(2023, 12, 31, 8, 0, 0), new DateTime(2023, 12, 1, 8, 0, 0).Last());

            // written as DateTimeOffset.DateTime of a UTC time, read back with no kind
            var written = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.Zero);
            // A value of unspecified kind is taken as UTC, so the offset is zero and the instant
            // matches the one written.
            DateTimeOffset read = DateTime.SpecifyKind(written.DateTime, DateTimeKind.Unspecified).ToDateTimeOffset();
            Assert.Equal(written, read);
            Assert.Equal(TimeSpan.Zero, read.Offset);
        }

        [Fact]
        public void LocalAddressIsTheOneOfTheRouteToTheHost()
        {
            // For the loopback host the route leaves through the loopback interface, so its
            // address is returned.
            Assert.Equal(IPAddress.Loopback, IpAddressHelper.GetLocalIpAddress("127.0.0.1"));
        }
    }
}
