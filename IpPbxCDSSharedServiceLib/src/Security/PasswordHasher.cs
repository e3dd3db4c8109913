/*
 * Derives deterministic password hashes. A salt is first derived from the user name with PBKDF2,
 * then the password is run through PBKDF2 with that salt. Two MD5 helpers hash colon-joined
 * credential strings. The same inputs always give the same base64 output, so stored values can be
 * checked by recomputing them.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IpPbxCDSSharedServiceLib.Security
{
  public class PasswordHasher
  {
    public static string IV
    {
      get { return "IV_PLACEHOLDER_1"; }
    }

    public static int SaltIterations
    {
      get { return 11; }
    }

    public static int PwdIterations
    {
      get { return 11; }
    }

    /// <summary>
    /// The 25 derived bytes encode to 36 base64 characters ending in "==", and those ASCII
    /// characters become the salt bytes in HashPassword. Changing IV, SaltIterations or
    /// PwdIterations changes every resulting hash.
    /// </summary>
    private static string CreateSalt(string UserName)
    {
      byte[] bIV = Encoding.Default.GetBytes(IV);
      byte[] bSalt = new Rfc2898DeriveBytes(UserName, bIV, SaltIterations).GetBytes(25);
      string sSalt = Convert.ToBase64String(bSalt);

      return sSalt;
    }

    public static string HashPassword(String userPrincipalName, String password)
    {
      String sSalt = CreateSalt(userPrincipalName);

      byte[] bSalt = Encoding.Default.GetBytes(sSalt);
      byte[] bPassword = new Rfc2898DeriveBytes(password, bSalt, PwdIterations).GetBytes(25);
      String sPassword = Convert.ToBase64String(bPassword);

      return sPassword;
    }

    /// <summary>
    /// Hashes "user:realm:password" as UTF-8 and returns the 16-byte digest as 24 base64
    /// characters, not hex. The PIN variant formats tenant ID, user ID and PIN the same way, for
    /// example "5:42:1234".
    /// </summary>
    public static String Md5HashPassword(String sipUserName, String sipRealm, String sipPassword)
    {
      using (MD5 md5Hash = MD5.Create())
      {
        var lineToHash = String.Format("{0}:{1}:{2}", sipUserName, sipRealm, sipPassword);
        var bytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(lineToHash));

        return Convert.ToBase64String(bytes);
      }
    }
    
    public static String Md5HashRemoteInquiryPin(int tenantId, int userId, String pin)
    {
      using (MD5 md5Hash = MD5.Create())
      {
        var lineToHash = String.Format("{0}:{1}:{2}", tenantId, userId, pin);
        var bytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(lineToHash));

        return Convert.ToBase64String(bytes);
      }
    }
  }
}
