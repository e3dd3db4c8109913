using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the SIP provider profiles (table ProviderProfiles, as in
    /// <see cref="DataSetIppbxServer"/>): stores the profiles that the cloud licence service
    /// hands out, one row per provider ID.
    /// </summary>
    public partial class DMProviderProfiles : Component
    {
        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMProviderProfiles()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMProviderProfiles(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        /// <summary>
        /// Stores a provider profile from the cloud: the row of the provider ID gets the name,
        /// trunk group type, profile type and settings (and is no longer marked removed); a
        /// provider not yet stored is added.
        /// </summary>
        public void AddProviderProfileFromPowerCloud(STraceInfo trace, string ProviderID, string ProviderName, int PortBundleType, string ProfileType, string Node)
        {
            foreach (SqlCommand command in new[] { this.sqlCommandUpdateProviderProfile, this.sqlCommandInsertProviderProfile })
            {
                command.Parameters["@ProviderID"].Value = ProviderID;
                command.Parameters["@ProviderName"].Value = ProviderName;
                command.Parameters["@PortBundleType"].Value = (short)PortBundleType;
                command.Parameters["@ProfileType"].Value = ProfileType;
                command.Parameters["@Node"].Value = Node;
            }
            if (DMAdapters.Execute(connectionManager, this.sqlCommandUpdateProviderProfile) == 0)
            {
                DMAdapters.Execute(connectionManager, this.sqlCommandInsertProviderProfile);
                trace.TraceInfo("AddProviderProfileFromPowerCloud", "Provider profile {0} ({1}) added", ProviderID, ProviderName);
            }
            else
                trace.TraceInfo("AddProviderProfileFromPowerCloud", "Provider profile {0} ({1}) updated", ProviderID, ProviderName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
