/*
 * Server-side trunk contract object built from one trunk port. Its constructor copies the port ID,
 * display name, remote master and standby server addresses, and the presence flag into inherited
 * fields. The avatar-sending flag goes into m_bUseUpdateBitmaps.
 */
using System;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Object to implement the remote object server side TrunkServerImpl.
    /// </summary>
    /// <seealso cref="T:RenviLix.PresMgr.Transport.TTrunkServerImpl" />
    internal class TTrunkServerImpl : IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TTrunk
    {
        public TTrunkServerImpl(int iPortID, string sName, string sMaster, string sStandBy, bool bUseForPresenceData, bool bUseForSendingAvatarBitmaps)
        {
            m_iPortID = iPortID;

            m_sRemoteMaster = sMaster;
            m_sRemoteStandby = sStandBy;
            m_sName = sName;

            m_bUseForPresenceData = bUseForPresenceData;
            m_bUseUpdateBitmaps = bUseForSendingAvatarBitmaps;
        }
    }
}
