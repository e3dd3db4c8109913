/*
 * Holds a user's two-factor preshared key both as plain text and encrypted, with the encrypting
 * certificate's thumbprint and usage times.
 */
using System;

namespace IpPbx.Configuration.Controller.Model
{
    public class UserTwoFactorAuthKey
    {
        public int UserId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? LastUsedAt { get; set; }
        public byte[] PresharedKeyEncrypted { get; set; }
        public string PresharedKey { get; set; }
        public string Thumbprint { get; set; }
        public byte[] Timestamp { get; set; }
    }
}
