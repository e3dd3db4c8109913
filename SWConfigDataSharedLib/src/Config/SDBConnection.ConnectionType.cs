namespace SWConfigDataSharedLib.Config
{
    public partial class SDBConnection
    {
        /// <summary>
        /// Which database, or which kind of connection, a caller means. Names that callers spell
        /// differently for the same database share one value: the product (configuration)
        /// database is Default/DefaultConnection/IpPbx (and CallDataStore, LicensingConnection and
        /// NetClient, whose callers read its tables), the reporting database is Report/ReportConnection/Reporting.
        /// </summary>
        public enum ConnectionType
        {
            Undefined = 0,
            NONE = Undefined,
            Default = 1,
            DefaultConnection = Default,
            IpPbx = Default,
            Report = 2,
            ReportConnection = Report,
            Reporting = Report,
            /// <summary>A connection string the caller supplies itself.</summary>
            ConnectionTypeUser = 3,
            CallDataStore = Default,
            LicensingConnection = Default,
            AdminCDS = 6,
            SqlAdmin = 7,
            NetClient = Default,
            ADONET = 9
        }
    }
}
