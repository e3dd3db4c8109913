/*
 * Checks two parts of the in-memory user adapter. Two-factor keys are stored encrypted with a
 * certificate and count as present only once they are marked used. The web admin user view is
 * filtered by one chosen column and leaves out system users unless asked. The key test builds a
 * root certificate with the generator and uses that same certificate both to encrypt and to
 * decrypt.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Parameters;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class UsersAndIdentityTests
    {
        [Fact]
        public void TwoFactorKeyIsStoredEncryptedAndCountsOnceUsed()
        {
            var db = new MemoryDatabase();
            var adapter = new MemUserDataAdapter(db);
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames("two-factor test", "", "", "", "test", "");
            X509Certificate2 cert = generator.CreateRootCert(X509KeyStorageFlags.Exportable);

            var entry = new UserTwoFactorAuthKey { UserId = 7, PresharedKey = "JBFHX9CSUMMI2IFV" };
            // The stored copy is later expected to hold no plain key, to hold this certificate's
            // thumbprint and to hold an encrypted form that decrypts back to the original.
            entry.Encrpyt(cert);
            adapter.AddTwoFactorAuthKey(entry);

            // After it is added, the key does not count: HasTwoFactorAuthKey stays false until
            // TwoFactorAuthKeyUserd returns true for the user.
            Assert.False(adapter.HasTwoFactorAuthKey(7));
            Assert.True(adapter.TwoFactorAuthKeyUserd(7));
            Assert.True(adapter.HasTwoFactorAuthKey(7));

            var stored = adapter.GetTwoFactorAuthKey(7);
            Assert.Null(stored.PresharedKey);
            Assert.Equal(cert.Thumbprint, stored.Thumbprint);
            // The encrypted bytes are read as UTF-16 text to show that the plain key is not simply
            // stored as that text.
            Assert.DoesNotContain("JBFHX9CSUMMI2IFV", System.Text.Encoding.Unicode.GetString(stored.PresharedKeyEncrypted));
            stored.Decrypyt(cert);
            Assert.Equal("JBFHX9CSUMMI2IFV", stored.PresharedKey);
        }

        /// <summary>
        /// Alice is unlocked, Bob is locked with short name admin, and Fax has short name FAX. A
        /// State filter reads 1 as locked and false as unlocked, and an unreadable value gives no
        /// rows. An EmailAddress filter matches part of the address. Without IncludeSystemUsers the
        /// FAX user is left out but Bob is kept, so an empty name filter gives Alice,Bob.
        /// </summary>
        [Theory]
        [InlineData(UserFilterColumn.State, "1", false, "Bob")]
        [InlineData(UserFilterColumn.State, "false", false, "Alice")]
        [InlineData(UserFilterColumn.State, "maybe", false, "")]
        [InlineData(UserFilterColumn.EmailAddress, "ali", false, "Alice")]
        [InlineData(UserFilterColumn.Name, "", true, "Alice,Bob,Fax")]
        [InlineData(UserFilterColumn.Name, "", false, "Alice,Bob")]
        public void UserWebViewFiltersByColumnAndHidesSystemUsers(UserFilterColumn column, string filter, bool systemUsers, string expected)
        {
            var db = new MemoryDatabase();
            using (var ctx = db.UserView())
            {
                ctx.UserWebView.Add(new UserWebInfo { UserID = 1, Name = "Alice", LocationName = "L", CallingRightsProfileName = "C", FeatureProfileName = "F", FeatureProfileDisplayName = "F", AdminProfileName = "A", UserEmailAddress = "alice@example.org" });
                ctx.UserWebView.Add(new UserWebInfo { UserID = 2, Name = "Bob", Locked = true, LocationName = "L", CallingRightsProfileName = "C", FeatureProfileName = "F", FeatureProfileDisplayName = "F", AdminProfileName = "A", Shortname = "admin" });
                ctx.UserWebView.Add(new UserWebInfo { UserID = 3, Name = "Fax", LocationName = "L", CallingRightsProfileName = "C", FeatureProfileName = "F", FeatureProfileDisplayName = "F", AdminProfileName = "A", Shortname = "FAX" });
                ctx.SaveChanges();
            }

            var users = new MemUserDataAdapter(db).GetUserWebAdminView(new UserViewParameters { FilterColumn = column, Filter = filter, IncludeSystemUsers = systemUsers });

            Assert.Equal(expected, string.Join(",", users.Select(u => u.Name)));
        }
    }
}
