namespace LanvaNex.linq
{
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Row of the reporting database's stored procedure ixtenex_GetFeatureProfileHashes: for one
    /// client of a report, a feature profile, a hash of its content and on how many days of the
    /// period the profile had that content.
    /// </summary>
    public class ixtenex_GetFeatureProfileHashesResult
    {
        [Column(DbType = "NVarChar(80)")]
        public string FeatureProfile { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string Value { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int NumDays { get; set; }
    }
}
