using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the user view (<see cref="DataSetUserView"/>), read only: the users found
    /// by a <see cref="UserViewQuery"/> with their internal numbers, parallel calls, mobile
    /// identification numbers and enabled CRM rules.
    /// </summary>
    public partial class DMUserView : Component
    {
        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMUserView()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMUserView(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMUserView(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills the view with every user.</summary>
        public void fillDataSet(DataSetUserView ds)
        {
            fillDataSet(ds, UserViewQuery.ALL, null, false);
        }

        /// <summary>Fills the view with the users the query finds for the value.</summary>
        public void fillDataSet(DataSetUserView ds, UserViewQuery query, object value)
        {
            fillDataSet(ds, query, value, false);
        }

        /// <summary>
        /// Fills the view with the users the query finds for the value: by user ID, name, H.323
        /// alias, NT account, ObleRo PIN, auto-login phone or mobile identification number; the
        /// users with a current device; the users with mobile extension; or all users.
        /// </summary>
        public void fillDataSet(DataSetUserView ds, UserViewQuery query, object value, bool CheckPermission)
        {
            SqlDataAdapter da = SQLFactory.cloneDataAdapaterSelectCommandOnly(this.sqlDataAdapterUsers);
            string where = UserWhere(query);
            if (where.Length > 0)
                da.SelectCommand.CommandText += " WHERE " + where;
            if (where.Contains("@Value"))
                da.SelectCommand.Parameters.Add(new SqlParameter("@Value", value ?? DBNull.Value));
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                da.Fill(ds);
                foreach (SqlDataAdapter child in new[] { this.sqlDataAdapterInternalNumbersForForeign, this.sqlDataAdapterParallelCallsForForeign,
                    this.sqlDataAdapterMobileIdentificationNumbersForForeign, this.sqlDataAdapterEnabledCRMRulesForForeign })
                    SQLFactory.createDA4ForeignSelect(child, "UserID", da, "UserID").Fill(ds);
            });
        }

        /// <summary>The condition on table Users that the query stands for ("" for all users).</summary>
        internal static string UserWhere(UserViewQuery query)
        {
            switch (query)
            {
                case UserViewQuery.UserID: return "(UserID = @Value)";
                case UserViewQuery.UserName: return "(Name = @Value)";
                case UserViewQuery.H323Alias: return "(H323Alias = @Value)";
                case UserViewQuery.NTAccount: return "(UserID IN (SELECT UserID FROM UserNTAccounts WHERE (NTAccount = @Value)))";
                case UserViewQuery.ObleRoPin: return "(ObleRoPin = @Value)";
                case UserViewQuery.AutoLoginPhone: return "(AutoLoginPhone = @Value)";
                case UserViewQuery.CurrentUserDevices: return "(UserID IN (SELECT UserID FROM CurrentUserDevices))";
                case UserViewQuery.AllMEUs: return "(MobileExtensionEnabled = 1)";
                case UserViewQuery.MIN: return "(UserID IN (SELECT UserID FROM MobileIdentificationNumbers WHERE (MIN = @Value)))";
                case UserViewQuery.ALL: return "";
                default: throw new SArgumentException("User view query not supported by the database: " + query.ToString());
            }
        }

        /// <summary>Whether mobile extension is enabled for each of the users (false for an unknown user).</summary>
        public bool[] GetMEUEnabledFlags(int[] UserIDs)
        {
            if (UserIDs == null || UserIDs.Length == 0)
                return new bool[0];
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "SELECT UserID, MobileExtensionEnabled FROM Users WHERE (UserID IN (" + string.Join(", ", UserIDs.Select((id, i) => "@UserID" + i)) + "))",
                UserIDs.Select((id, i) => new SqlParameter("@UserID" + i, SqlDbType.Int) { Value = id }).ToArray());
            Dictionary<int, bool> enabled = DMAdapters.Read(connectionManager, command, r => new KeyValuePair<int, bool>(r.GetInt32(0), !r.IsDBNull(1) && r.GetBoolean(1)))
                .ToDictionary(e => e.Key, e => e.Value);
            return UserIDs.Select(id => enabled.ContainsKey(id) && enabled[id]).ToArray();
        }

        /// <summary>Fills a table of (UserID, Name, Number): one row per internal number of a user.</summary>
        public void fillDataSetWithUserInternals(DataSet ds)
        {
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterUserInternals);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
