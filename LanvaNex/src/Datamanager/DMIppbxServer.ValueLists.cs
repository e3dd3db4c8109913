/*
 * Defines the kinds of value list as single-bit enum values, so several kinds fit in one uint.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Xml.Serialization;

namespace LanvaNex.Datamanager
{
    public partial class DMIppbxServer : Component
    {
        #region definition
        public enum ValueLists : uint
        {
            UserID = 0x01,
            GroupID = 0x02,
            PortBundleID = 0x04,
            PortID = 0x08,

            /// <summary>
            /// ALL sets all 32 bits, so it contains every kind above; for example, UserID | PortID
            /// gives 0x09.
            /// </summary>
            ALL = 0xFFFFFFFF
        }
        #endregion
    }
}
