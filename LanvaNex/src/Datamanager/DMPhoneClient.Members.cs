using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Datamanager.PhoneClient;

namespace LanvaNex.Datamanager
{
    // The members of DMPhoneClient that the server's login and phone client services call, written
    // from those calls: user look-ups by login name, e-mail and ID, the password policy flags
    // and the PIN list (table Users), and the presence data without the federation flags.
    public partial class DMPhoneClient
    {
        private object scalar(string sql, params SqlParameter[] parameters)
        {
            return DMAdapters.Scalar(connectionManager, DMAdapters.Command(this.sqlConnection1, sql, parameters));
        }

        private static SqlParameter userIDParameter(int userID)
        {
            return new SqlParameter("@UserID", SqlDbType.Int) { Value = userID };
        }

        /// <summary>The ID of the user with this login name; 0 for none.</summary>
        public int GetUserIDByLoginName(string loginName)
        {
            object id = scalar("SELECT UserID FROM Users WHERE (Login = @Login)", new SqlParameter("@Login", SqlDbType.NVarChar) { Value = loginName });
            return id == null ? 0 : (int)id;
        }

        /// <summary>The ID of the user with this e-mail address; 0 for none.</summary>
        public int GetUserIDByEmail(string email)
        {
            object id = scalar("SELECT UserID FROM Users WHERE (EMailAddr = @EMailAddr)", new SqlParameter("@EMailAddr", SqlDbType.NVarChar) { Value = email });
            return id == null ? 0 : (int)id;
        }

        /// <summary>The e-mail address of the user; null for none.</summary>
        public string GetEmailByUserID(int userID)
        {
            return scalar("SELECT EMailAddr FROM Users WHERE (UserID = @UserID)", userIDParameter(userID)) as string;
        }

        /// <summary>The name of the user; null for an unknown user.</summary>
        public string GetUserNameByID(int userID)
        {
            return scalar("SELECT Name FROM Users WHERE (UserID = @UserID)", userIDParameter(userID)) as string;
        }

        /// <summary>Whether the password policy applies to the user.</summary>
        public bool GetPasswordPolicyEnabled(int userID)
        {
            return scalar("SELECT PasswordPolicyEnabled FROM Users WHERE (UserID = @UserID)", userIDParameter(userID)) is bool enabled && enabled;
        }

        /// <summary>Marks the user's password as expired (or not).</summary>
        public void SetPasswordExpired(int userID, bool expired)
        {
            DMAdapters.Execute(connectionManager, DMAdapters.Command(this.sqlConnection1,
                "UPDATE Users SET PasswordExpired = @PasswordExpired WHERE (UserID = @UserID)",
                new SqlParameter("@PasswordExpired", SqlDbType.Bit) { Value = expired }, userIDParameter(userID)));
        }

        /// <summary>Every user with a PIN, and the PIN.</summary>
        public List<UserPinAuthEntry> GetAllUserPinAuthEntries()
        {
            return DMAdapters.Read(connectionManager, DMAdapters.Command(this.sqlConnection1,
                "SELECT UserID, ObleRoPin FROM Users WHERE (ObleRoPin IS NOT NULL) AND (ObleRoPin <> @Empty)",
                new SqlParameter("@Empty", SqlDbType.NVarChar) { Value = "" }),
                r => new UserPinAuthEntry { UserID = r.GetInt32(0), ObleRoPin = r.GetString(1) });
        }

        /// <summary>The user's presence data; the federation flags are not returned.</summary>
        public void GetPresenceData(int iUserID, out bool bIsAway, out bool bDoNotDisturb, out string sAwayText, out DateTime dExpirationDate, out string sAppointmentText, out DateTime dAppointmentExpirationDate)
        {
            bool showMeAway, showAsAwayText;
            GetPresenceData(iUserID, out bIsAway, out bDoNotDisturb, out sAwayText, out dExpirationDate, out sAppointmentText, out dAppointmentExpirationDate, out showMeAway, out showAsAwayText);
        }

        /// <summary>Sets the user's presence data; the stored federation flags are kept.</summary>
        public void SetPresenceData(int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText, DateTime dExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            bool isAway, dnd, showMeAway, showAsAwayText;
            string awayText, appointmentText;
            DateTime expiration, appointmentExpiration;
            GetPresenceData(iUserID, out isAway, out dnd, out awayText, out expiration, out appointmentText, out appointmentExpiration, out showMeAway, out showAsAwayText);
            SetPresenceData(iUserID, bIsAway, bDoNotDisturb, sAwayText, dExpirationDate, sAppointmentText, dAppointmentExpirationDate, showMeAway, showAsAwayText);
        }
    }
}
