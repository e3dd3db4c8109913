using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using SWConfigDataSharedLib.Config;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Summary of a configuration database (a server's or a tenant's container): how many
    /// users, groups, numbers, trunk groups, trunks and locations it holds.
    /// </summary>
    public partial class DMConfigurationSummary : Component
    {
        /// <summary>One counted kind of configuration item.</summary>
        public class SummaryItem
        {
            [XmlAttribute]
            public string Name;
            [XmlAttribute]
            public int Count;
        }

        /// <summary>The summary of one container, written as XML by <see cref="Serialize"/>.</summary>
        public class ConfigurationSummary
        {
            [XmlAttribute]
            public string ContainerName;
            public List<SummaryItem> Items = new List<SummaryItem>();

            public string Serialize()
            {
                using (StringWriter writer = new StringWriter())
                {
                    new XmlSerializer(typeof(ConfigurationSummary)).Serialize(writer, this);
                    return writer.ToString();
                }
            }
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMConfigurationSummary()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMConfigurationSummary(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        /// <summary>The summary of the container's database given by the connection.</summary>
        public DMConfigurationSummary(SDBConnection connection)
            : this(connection.ConnectionString(false))
        {
        }

        /// <summary>Counts the configuration items of the database.</summary>
        public ConfigurationSummary GetConfigurationSummary(string containerName)
        {
            ConfigurationSummary summary = new ConfigurationSummary { ContainerName = containerName };
            summary.Items = DMAdapters.Read(connectionManager, this.sqlCommandConfigurationSummary,
                r => new SummaryItem { Name = r.GetString(0), Count = r.GetInt32(1) });
            return summary;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
