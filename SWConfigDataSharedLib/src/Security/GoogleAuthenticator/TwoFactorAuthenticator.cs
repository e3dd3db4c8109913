using System;
using System.Text;
using OtpNet;

namespace SWConfigDataSharedLib.Security.GoogleAuthenticator
{
    /// <summary>
    /// Checks the PINs of an authenticator app (time-based one-time passwords, RFC 6238: HMAC-SHA1,
    /// 30 second steps, 6 digits). The account's secret key is a text whose UTF-8 bytes are the
    /// shared secret (the app gets them Base32-encoded).
    /// </summary>
    public class TwoFactorAuthenticator
    {
        private const int StepSeconds = 30;
        private const int Digits = 6;

        /// <summary>
        /// True when the PIN is the one for the current time step, or for a step at most
        /// <paramref name="timeTolerance"/> before or after it.
        /// </summary>
        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, TimeSpan timeTolerance)
        {
            return ValidateTwoFactorPIN(accountSecretKey, twoFactorCodeFromClient, timeTolerance, DateTime.UtcNow);
        }

        internal bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, TimeSpan timeTolerance, DateTime utcNow)
        {
            if (string.IsNullOrEmpty(accountSecretKey) || string.IsNullOrEmpty(twoFactorCodeFromClient))
                return false;
            string code = twoFactorCodeFromClient.Trim().Replace(" ", string.Empty);
            if (code.Length != Digits)
                return false;
            int steps = Math.Max(0, (int)(timeTolerance.TotalSeconds / StepSeconds));
            var totp = new Totp(Encoding.UTF8.GetBytes(accountSecretKey), StepSeconds, OtpHashMode.Sha1, Digits);
            long matchedStep;
            return totp.VerifyTotp(utcNow, code, out matchedStep, new VerificationWindow(steps, steps));
        }
    }
}
