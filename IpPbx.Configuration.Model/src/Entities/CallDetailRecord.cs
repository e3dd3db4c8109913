// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>
    /// One call detail record (table CallDetailRecords). It is written out as CSV (one header line,
    /// then one line per record) or JSON. Format version 1 has the columns up to DisconnectReason;
    /// version 2 and later add the charging and location columns.
    /// </summary>
    public class CallDetailRecord
    {
        public const char CsvSeparator = ';';

        public int EntryId { get; set; }

        /// <summary>When the record was written (UTC).</summary>
        public DateTime EntryDate { get; set; }

        public int CallId { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? ConnectTime { get; set; }
        public DateTime? EndTime { get; set; }

        /// <summary>Connected time in seconds.</summary>
        public int Duration { get; set; }

        /// <summary>Inbound, Outbound or Internal.</summary>
        public string Direction { get; set; }

        public string OriginationNumber { get; set; }
        public string OriginationName { get; set; }
        public string CalledNumber { get; set; }
        public string DestinationNumber { get; set; }
        public string DestinationName { get; set; }
        public int? UserId { get; set; }
        public string DisconnectReason { get; set; }

        public int ChargingUnits { get; set; }
        public string LocationName { get; set; }
        public string TrunkName { get; set; }

        static readonly string[] Version1Columns =
        {
            "EntryId", "EntryDate", "CallId", "StartTime", "ConnectTime", "EndTime", "Duration", "Direction",
            "OriginationNumber", "OriginationName", "CalledNumber", "DestinationNumber", "DestinationName", "UserId",
            "DisconnectReason"
        };

        static readonly string[] Version2Columns = { "ChargingUnits", "LocationName", "TrunkName" };

        /// <summary>The CSV header line of the format version, ending with a line break.</summary>
        public static string GetCsvHeaderLine(int formatVersion)
        {
            IEnumerable<string> columns = formatVersion >= 2 ? Version1Columns.Concat(Version2Columns) : Version1Columns;
            return string.Join(CsvSeparator.ToString(), columns) + "\r\n";
        }

        /// <summary>This record as one CSV line of the format version, without a line break.</summary>
        public string GetCsvLine(int formatVersion)
        {
            var values = new List<string>
            {
                EntryId.ToString(CultureInfo.InvariantCulture), Format(EntryDate), CallId.ToString(CultureInfo.InvariantCulture),
                Format(StartTime), Format(ConnectTime), Format(EndTime), Duration.ToString(CultureInfo.InvariantCulture), Quote(Direction),
                Quote(OriginationNumber), Quote(OriginationName), Quote(CalledNumber), Quote(DestinationNumber), Quote(DestinationName),
                UserId.HasValue ? UserId.Value.ToString(CultureInfo.InvariantCulture) : string.Empty, Quote(DisconnectReason)
            };
            if (formatVersion >= 2)
            {
                values.Add(ChargingUnits.ToString(CultureInfo.InvariantCulture));
                values.Add(Quote(LocationName));
                values.Add(Quote(TrunkName));
            }
            return string.Join(CsvSeparator.ToString(), values);
        }

        static string Format(DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>Text values are quoted where they hold the separator, a quote or a line break; quotes are doubled.</summary>
        static string Quote(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            if (value.IndexOfAny(new[] { CsvSeparator, '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
