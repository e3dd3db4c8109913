/*
 * Holds the configuration's section and key name strings, the type tags for stored values, and
 * subtable and value-list enums whose ALL member equals uint.MaxValue.
 */
using System.ComponentModel;

namespace LanvaNex.Datamanager
{
    public partial class DMGlobalConfig : Component {
        /// <summary>
        /// Starts at zero, a value no named SubtableNames member holds.
        /// </summary>
        public static SubtableNames embeddedSubTables = 0;
        public static string ServerSection = "Server";
        public static string LicensingSubSection = "Licensing";
        public static string ClientIDKey = "ClientID";
        public static string Velvodex = "Velvodex";

        public enum GlobalConfigDataType : short
        {
            INT,
            STR,
            BIN,
            DEC,
            LONG,
            GUID,
            TEXT,
            DATETIME
        }

        public enum SubtableNames : uint
        {
            /// <summary>
            /// 4294967295 is uint.MaxValue, so every bit is set.
            /// </summary>
            ALL = 4294967295,
        }

        public enum ValueLists : uint
        {
            ALL = 4294967295,
        }
    }
}
