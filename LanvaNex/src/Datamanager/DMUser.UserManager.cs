/*
 * Reads and replaces a user's stored certificate thumbprint on behalf of IUserManager.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // IUserManager: the client certificate thumbprint of a user (Users.CertificateThumbprint).
    public partial class DMUser : IUserManager
    {
        /// <summary>
        /// Delegates to the class's own GetThumbprint and returns the same flag it writes to
        /// certificateAvailable.
        /// </summary>
        bool IUserManager.GetThumbprint(int userId, out string thumbprint, out bool certificateAvailable)
        {
            GetThumbprint(userId, out thumbprint, out certificateAvailable);
            return certificateAvailable;
        }

        bool IUserManager.SetThumbprint(int userId, string thumbprint, out string oldThumbprint)
        {
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "UPDATE Users SET CertificateThumbprint = @Thumbprint OUTPUT deleted.CertificateThumbprint WHERE (UserID = @UserID)",
                new SqlParameter("@Thumbprint", SqlDbType.NVarChar) { Value = thumbprint },
                new SqlParameter("@UserID", SqlDbType.Int) { Value = userId });
            // OUTPUT deleted yields the value from before the update, one row per updated user,
            // and a stored NULL comes back as an empty string. An unknown user ID updates nothing,
            // so the list is empty, oldThumbprint is empty and the result is false.
            var old = DMAdapters.Read(connectionManager, command, r => r.IsDBNull(0) ? string.Empty : r.GetString(0));
            oldThumbprint = old.Count > 0 ? old[0] : string.Empty;
            return old.Count > 0;
        }
    }
}
