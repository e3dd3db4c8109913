using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using LanvaNex.linq;

namespace LanvaNex.Datamanager
{
    // The member of DMReport that the report builder calls, written from that call.
    public partial class DMReport
    {
        /// <summary>
        /// The feature profile hashes one client of the report had in the report's period, with the
        /// number of days each (stored procedure ixtenex_GetFeatureProfileHashes of the reporting database).
        /// </summary>
        public ICollection<ixtenex_GetFeatureProfileHashesResult> GetFeatureProfileHashes(Guid reportID, Guid clientID)
        {
            try
            {
                m_cConnectionManager.open();
                using (DataContext context = new DataContext(sqlConnection))
                    return context.ExecuteQuery<ixtenex_GetFeatureProfileHashesResult>(
                        "EXEC dbo.ixtenex_GetFeatureProfileHashes @ReportID = {0}, @ClientID = {1}", reportID, clientID).ToList();
            }
            finally
            {
                m_cConnectionManager.close();
            }
        }
    }
}
