using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace LanvaNex.Datamanager.Reporting
{
    /// <summary>
    /// The licensing snapshot of one day as XML (the SDC provider's GetSnapshotReport): for each
    /// registered client (configuration store) with a successful snapshot that day, its accounting
    /// positions, under the serial numbers of this server.
    /// </summary>
    public class SnapshotReport
    {
        private readonly string m_ServerSerialNumber;
        private readonly string m_RegistrationSerialNumber;
        private readonly DateTime m_SnapshotDate;
        private readonly DMReportLicensing m_DataManager;
        private readonly DataSetReportLicensing m_DataSet;

        public SnapshotReport(string serverSerialNumber, DateTime snapshotDate, DMReportLicensing dataManager,
            DataSetReportLicensing dataSet, string registrationSerialNumber)
        {
            m_ServerSerialNumber = serverSerialNumber;
            m_SnapshotDate = snapshotDate.Date;
            m_DataManager = dataManager;
            m_DataSet = dataSet;
            m_RegistrationSerialNumber = registrationSerialNumber;
        }

        /// <summary>
        /// &lt;SnapshotReport&gt; with one &lt;Client&gt; per client (id, name, reseller) holding
        /// its &lt;Item&gt;s (accounting item type, amount, feature or feature profile).
        /// </summary>
        public string Serialize()
        {
            var report = new XElement("SnapshotReport",
                new XAttribute("ServerSerialNumber", m_ServerSerialNumber ?? string.Empty),
                new XAttribute("RegistrationSerialNumber", m_RegistrationSerialNumber ?? string.Empty),
                new XAttribute("Date", m_SnapshotDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
            foreach (var client in m_DataManager.GetAccountingSnapshot(m_SnapshotDate).GroupBy(x => x.ClientID))
            {
                m_DataManager.fillDataSetWithClientsByClientID(m_DataSet, client.Key);
                DataSetReportLicensing.ClientRow row = m_DataSet.Client.FindByClientID(client.Key);
                var element = new XElement("Client", new XAttribute("ID", client.Key),
                    new XAttribute("Name", row == null ? string.Empty : row.Name),
                    new XAttribute("ResellerID", row == null ? Guid.Empty : row.ResellerID));
                foreach (var position in client)
                {
                    var item = new XElement("Item", new XAttribute("Type", position.ItemType),
                        new XAttribute("Amount", position.Amount.ToString(CultureInfo.InvariantCulture)));
                    if (!string.IsNullOrEmpty(position.FeatureProfile))
                        item.Add(new XAttribute("FeatureProfile", position.FeatureProfile));
                    else if (position.FeatureID != Guid.Empty)
                        item.Add(new XAttribute("Feature", position.FeatureID));
                    element.Add(item);
                }
                report.Add(element);
            }
            return report.ToString();
        }
    }
}
