/*
 * Defines bit-valued enumerations naming a port bundle's value lists and subtables, and a static
 * mask that combines four of the subtables.
 */
using System.Data.SqlClient;

namespace LanvaNex.Datamanager {
    /// <summary>
    /// 表操作类
    /// </summary>
    public partial class DMPortBundle : System.ComponentModel.Component {
        #region enum
        /// <summary>
        /// Each member is a single bit, so values can be OR-combined; ALL sets every bit of the
        /// uint.
        /// </summary>
        public enum ValueLists : uint {
            PublicNumberID = 0x0001,
            LocationID = 0x0002,
            ProfileID = 0x00000004,
            UserID = 0x00000008,
            GroupID = 0x00000010,
            PortBundleID = 0x00000020,
            ALL = 0xFFFFFFFF
        }

        public enum SubtableNames : uint {
            None = 0,
            RoutedNumbers = 0x00000001,
            LineOutNumRepls = 0x00000002,
            Ports = 0x00000004,
            OutNumRepls = 0x00000008,
            /// <summary>
            /// No member uses bit 0x10.
            /// </summary>
            PortNumberRanges = 0x00000020,
            PortBundleParameters = 0x00000040,
            ALL = 0xFFFFFFFF
        }
        #endregion

        #region 字段

        /// <summary>
        /// Shared by every instance, this mask is 0x40|0x04|0x01|0x02 = 0x47; it leaves out
        /// OutNumRepls and PortNumberRanges.
        /// </summary>
        public static SubtableNames embeddedSubTables = SubtableNames.PortBundleParameters | SubtableNames.Ports | SubtableNames.RoutedNumbers | SubtableNames.LineOutNumRepls;

        #endregion
    }
}
