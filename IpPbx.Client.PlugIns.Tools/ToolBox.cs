using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace IpPbx.Client.PlugIns.Tools
{
    /// <summary>
    /// Helpers shared by the contact-store plug-ins.
    /// </summary>
    public static class ToolBox
    {
        /// <summary>
        /// Escapes the characters that have a meaning in an LDAP search filter (RFC 4515): \ * ( ) and NUL.
        /// </summary>
        public static string EscapeLDAPSearchString(string value)
        {
            if (string.IsNullOrEmpty(value)) return value ?? string.Empty;
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append(@"\5c"); break;
                    case '*': sb.Append(@"\2a"); break;
                    case '(': sb.Append(@"\28"); break;
                    case ')': sb.Append(@"\29"); break;
                    case '\0': sb.Append(@"\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Serializes an object with the XmlSerializer, without XML declaration and indentation.
        /// </summary>
        public static string SerializeObjectToXmlString(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            var sb = new StringBuilder();
            var serializer = new XmlSerializer(obj.GetType());
            using (var textWriter = new StringWriter(sb))
            {
                var settings = new XmlWriterSettings
                {
                    Encoding = new UTF8Encoding(false, false),
                    Indent = false,
                    OmitXmlDeclaration = true
                };
                using (var writer = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(writer, obj);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// True for a telephone number: digits with an optional leading '+' and the separators space, '-', '/', '.',
        /// '(' and ')'; at least one digit.
        /// </summary>
        public static bool IsTelNumber(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;
            var s = text.Trim();
            var digits = 0;
            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (char.IsDigit(c)) { digits++; continue; }
                if (c == '+' && i == 0) continue;
                if (c == ' ' || c == '-' || c == '/' || c == '.' || c == '(' || c == ')') continue;
                return false;
            }
            return digits > 0;
        }

        /// <summary>
        /// Decodes a value of form post data (application/x-www-form-urlencoded): '+' is a space, %XX a UTF-8 byte.
        /// </summary>
        public static string UnescapePostDataString(string value)
        {
            if (value == null) return null;
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }

        /// <summary>
        /// Encrypts a string for the current user (DPAPI) and returns it as Base64.
        /// </summary>
        public static string CryptString(string value, byte[] entropy)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), entropy, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Decrypts a Base64 string made by <see cref="CryptString"/>.
        /// </summary>
        public static string DecryptString(string value, byte[] entropy)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            var data = ProtectedData.Unprotect(Convert.FromBase64String(value), entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
