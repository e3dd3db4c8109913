using System;
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // The members of DMPhoneCalls that the call journal's actions call beyond the first
    // commit's: adding a call to a user's journal and the journal's limits.
    public partial class DMPhoneCalls
    {
        /// <summary>
        /// Adds the call to the user's call journal (table UserPhoneCalls) and trims the journal to
        /// maxPhoneCallListLength entries, oldest first (stored procedure ixtenex_AddUserPhoneCall).
        /// Returns the user's number of journal entries and of new (not viewed) entries.
        /// </summary>
        public void AddPhoneCall(int IpPbxPhoneCallID, int UserID, string CallingName, string CallingNumber, SPCState State, DateTime DateTime,
            string CalledNumber, string CalledName, string ConnectedNumber, string ConnectedName, DateTime EndTime, int maxPhoneCallListLength,
            out int userPhoneCallCount, out int newPhoneCallCount)
        {
            SqlCommand command = AddPhoneCallCommand(this.sqlConnection1, IpPbxPhoneCallID, UserID, CallingName, CallingNumber, State, DateTime,
                CalledNumber, CalledName, ConnectedNumber, ConnectedName, EndTime, maxPhoneCallListLength);
            DMAdapters.Execute(connectionManager, command);
            userPhoneCallCount = command.Parameters["@UserPhoneCallCount"].Value is int total ? total : 0;
            newPhoneCallCount = command.Parameters["@NewPhoneCallCount"].Value is int count ? count : 0;
        }

        /// <summary>The call of ixtenex_AddUserPhoneCall (see AddPhoneCall).</summary>
        internal static SqlCommand AddPhoneCallCommand(SqlConnection connection, int IpPbxPhoneCallID, int UserID, string CallingName, string CallingNumber, SPCState State, DateTime DateTime,
            string CalledNumber, string CalledName, string ConnectedNumber, string ConnectedName, DateTime EndTime, int maxPhoneCallListLength)
        {
            Func<string, object> text = s => (object)s ?? DBNull.Value;
            return DMAdapters.Procedure(connection, "dbo.ixtenex_AddUserPhoneCall",
                new SqlParameter("@IpPbxPhoneCallID", SqlDbType.Int) { Value = IpPbxPhoneCallID },
                new SqlParameter("@UserID", SqlDbType.Int) { Value = UserID },
                new SqlParameter("@CallingName", SqlDbType.NVarChar) { Value = text(CallingName) },
                new SqlParameter("@CallingNumber", SqlDbType.NVarChar) { Value = text(CallingNumber) },
                new SqlParameter("@State", SqlDbType.SmallInt) { Value = (short)State },
                new SqlParameter("@DateTime", SqlDbType.DateTime) { Value = DateTime },
                new SqlParameter("@CalledNumber", SqlDbType.NVarChar) { Value = text(CalledNumber) },
                new SqlParameter("@CalledName", SqlDbType.NVarChar) { Value = text(CalledName) },
                new SqlParameter("@ConnectedNumber", SqlDbType.NVarChar) { Value = text(ConnectedNumber) },
                new SqlParameter("@ConnectedName", SqlDbType.NVarChar) { Value = text(ConnectedName) },
                new SqlParameter("@EndTime", SqlDbType.DateTime) { Value = EndTime == System.DateTime.MinValue ? (object)DBNull.Value : EndTime },
                new SqlParameter("@MaxPhoneCallListLen", SqlDbType.Int) { Value = maxPhoneCallListLength },
                new SqlParameter("@UserPhoneCallCount", SqlDbType.Int) { Direction = ParameterDirection.Output },
                new SqlParameter("@NewPhoneCallCount", SqlDbType.Int) { Direction = ParameterDirection.Output });
        }

        /// <summary>The highest PBX call ID in the call journals; 0 when they are empty.</summary>
        public int GetMaxPhoneCallId()
        {
            object id = DMAdapters.Scalar(connectionManager, DMAdapters.Command(this.sqlConnection1, "SELECT MAX(IpPbxPhoneCallID) FROM UserPhoneCalls"));
            return id == null ? 0 : (int)id;
        }

        /// <summary>How many calls the user's journal keeps (Users.MaxPhoneCallListLen); 0 when not set.</summary>
        public int GetMaxPhoneCallListLength(int UserID)
        {
            object length = DMAdapters.Scalar(connectionManager, DMAdapters.Command(this.sqlConnection1,
                "SELECT MaxPhoneCallListLen FROM Users WHERE (UserID = @UserID)", new SqlParameter("@UserID", SqlDbType.Int) { Value = UserID }));
            return length == null ? 0 : (int)length;
        }
    }
}
