using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbxWin32;
using LanvaNex.DataManager;
using System.ComponentModel;
using System.Data.OleDb;
using IMergeClass = IpPbxCDSSharedLib.IMergeClass;

#pragma warning disable CS0162 // Unreachable code detected

namespace LanvaNex.Datamanager
{
    public partial class DMFaxJob : Component
    {
        #region =============== EMBEDDED SUBTABLES ================
        public enum SubtableNames : uint
        {
            None = 0x0000,
            FaxJobAttachements = 0x0001,
            /// <summary>
            /// Sets all 32 bits, so it also covers subtables added later.
            /// </summary>
            ALL = 0xFFFFFFFF,
        }
        /// <summary>
        /// Static, so changing it affects every DMFaxJob instance; only attachments are embedded by
        /// default.
        /// </summary>
        public static SubtableNames embeddedSubTables = SubtableNames.FaxJobAttachements;
        #endregion


        #region =============== VALUE LIST TABLES ================
        /// <summary>
        /// No value lists are defined; only None and ALL exist.
        /// </summary>
        public enum ValueLists : uint
        {
            None = 0x0000,
            ALL = 0xFFFFFFFF
        }
        #endregion

    }
}
