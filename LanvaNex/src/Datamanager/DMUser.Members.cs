using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    // The members of DMUser that the server calls, written from those calls: writing the redial
    // items and reading the users' client certificate thumbprints (Users.CertificateThumbprint).
    public partial class DMUser
    {
        /// <summary>Writes the changed redial items of ds in one transaction.</summary>
        public void updateDataSetWithRedialItems(ref DataSetUser ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterRedialItem);
        }

        /// <summary>
        /// The thumbprint of the user's client certificate; certificateExists tells whether one is
        /// stored (false for a user without one or an unknown user).
        /// </summary>
        public void GetThumbprint(int userId, out string certThumbprint, out bool certificateExists)
        {
            SqlCommand command = DMAdapters.Command(this.sqlConnection1, "SELECT CertificateThumbprint FROM Users WHERE (UserID = @UserID)",
                new SqlParameter("@UserID", SqlDbType.Int) { Value = userId });
            certThumbprint = DMAdapters.Scalar(connectionManager, command) as string;
            certificateExists = !string.IsNullOrEmpty(certThumbprint);
        }

        /// <summary>The client certificate thumbprints stored for all users.</summary>
        public List<string> GetThumbprints()
        {
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "SELECT CertificateThumbprint FROM Users WHERE (CertificateThumbprint IS NOT NULL) AND (CertificateThumbprint <> @Empty)",
                new SqlParameter("@Empty", SqlDbType.NVarChar) { Value = "" });
            return DMAdapters.Read(connectionManager, command, r => r.GetString(0));
        }
    }
}
