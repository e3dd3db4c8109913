/*
 * Reads certificate details that X509Certificate2 does not expose directly: the subject
 * alternative names, decoded by hand from the DER bytes of that extension, and a self-issued
 * check. ParseSubjectAlternativeName walks the outer SEQUENCE with ReadTag and ReadLength. Both
 * helpers advance a shared position and throw FormatException when the bytes run past the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SWConfigDataSharedLib.Extensions
{
    public static class X509Certificate2Extensions
    {
        private const string SubjectAlternativeNameOid = "2.5.29.17";

        /// <summary>
        /// The names of the certificate's subject alternative name extension: DNS names, IP
        /// addresses (in their usual text form), e-mail addresses and URIs. Empty when it has none.
        /// </summary>
        public static List<string> ParseSubjectAlternativeName(this X509Certificate2 certificate)
        {
            var names = new List<string>();
            X509Extension extension = certificate.Extensions.Cast<X509Extension>().FirstOrDefault(e => e.Oid != null && e.Oid.Value == SubjectAlternativeNameOid);
            if (extension == null)
                return names;

            byte[] der = extension.RawData;
            int pos = 0;
            if (ReadTag(der, ref pos) != 0x30)
                throw new FormatException("The subject alternative name is not a sequence");
            int end = ReadLength(der, ref pos) + pos;
            while (pos < end)
            {
                int tag = ReadTag(der, ref pos);
                int length = ReadLength(der, ref pos);
                if (pos + length > der.Length)
                    throw new FormatException("The subject alternative name is truncated");
                switch (tag)
                {
                    // Context tags [1], [2] and [6] hold IA5 text; ASCII decoding turns any byte
                    // above 0x7F into '?'.
                    case 0x81: // rfc822Name
                    case 0x82: // dNSName
                    case 0x86: // uniformResourceIdentifier
                        names.Add(Encoding.ASCII.GetString(der, pos, length));
                        break;
                    case 0x87: // iPAddress
                        // Only 4-byte IPv4 and 16-byte IPv6 addresses are added; any other length,
                        // such as an 8- or 32-byte address-and-mask value, is skipped.
                        if (length == 4 || length == 16)
                        {
                            byte[] address = new byte[length];
                            Buffer.BlockCopy(der, pos, address, 0, length);
                            names.Add(new IPAddress(address).ToString());
                        }
                        break;
                }
                // Advances past every entry, decoded or not, so GeneralName kinds that the switch
                // does not list, such as otherName or directoryName, are passed over.
                pos += length;
            }
            return names;
        }

        /// <summary>True when the certificate is issued by its own subject.</summary>
        public static bool IsSelfSigned(this X509Certificate2 certificate)
        {
            // Compares the DER bytes of the two names, so names that are equal in meaning but
            // encoded differently count as unequal; no signature is checked.
            return certificate.SubjectName.RawData.SequenceEqual(certificate.IssuerName.RawData);
        }

        private static int ReadTag(byte[] der, ref int pos)
        {
            if (pos >= der.Length)
                throw new FormatException("The subject alternative name is truncated");
            return der[pos++];
        }

        private static int ReadLength(byte[] der, ref int pos)
        {
            if (pos >= der.Length)
                throw new FormatException("The subject alternative name is truncated");
            int first = der[pos++];
            if (first < 0x80)
                return first;
            // Long form: the low 7 bits give how many big-endian length bytes follow. For example,
            // 0x82 0x01 0x2C means 2 bytes, 0x012C, which is 300. A count of zero (indefinite
            // length) or more than three bytes is refused, which keeps the result below 2^24 and
            // clear of int overflow.
            int count = first & 0x7F;
            if (count == 0 || count > 3 || pos + count > der.Length)
                throw new FormatException("Unsupported length in the subject alternative name");
            int length = 0;
            for (int i = 0; i < count; i++)
                length = (length << 8) | der[pos++];
            return length;
        }
    }
}
