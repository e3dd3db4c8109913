/*
 * Declares two uint enums nested in DMFaxJob that name embedded subtables and value list tables,
 * each with a zero None and an all-bits ALL.
 */
using System.ComponentModel;
using System.Data.OleDb;

#pragma warning disable CS0162 // Unreachable code detected

namespace LanvaNex.Datamanager
{
    public partial class DMFaxJob : Component
    {
        #region =============== EMBEDDED SUBTABLES ================
        public enum SubtableNames : uint
        {
            None = 0x0000,
            NoEmbeddedSubTables = None,
            FaxJobAttachements = 0x0001,
            /// <summary>
            /// All 32 bits are set, so ALL includes FaxJobAttachements (0x0001).
            /// </summary>
            ALL = 0xFFFFFFFF,
        }
        #endregion


        #region =============== VALUE LIST TABLES ================
        public enum ValueLists : uint
        {
            None = 0x0000,
            ALL = 0xFFFFFFFF
        }
        #endregion

    }
}
