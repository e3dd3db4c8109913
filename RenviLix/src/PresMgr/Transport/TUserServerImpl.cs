/*
 * Server-side user contract object whose constructor copies site, name, numbers, user ID, login
 * device mask, away and appointment texts, forwarding settings, away and do-not-disturb states,
 * and both expiration dates into inherited fields. Both local and external users are built through
 * it. Local users carry the local site ID, and external users carry their connected site's ID. The
 * numbers array is stored by reference, not copied.
 */
using System;

using IpPbxCDSSharedServiceLib.CDS.DataContracts;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Object to implement the remote object server side TUserServerImpl.
    /// </summary>
    /// <seealso cref="T:RenviLix.PresMgr.Transport.TUserServerImpl" />
    internal class TUserServerImpl : IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TUser
    {
        public TUserServerImpl(int iSiteID, string sName, string[] asNumbers, int iUserID, LoginDeviceType eLoginDeviceType, string sAwayText, bool bUnconditionalForwardingToNumberEnabled, string sForwardingNumber, bool bUnconditionalForwardingToVoiceMailEnabled, bool bIsAway, bool bDoNotDisturb, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            m_iSiteID = iSiteID;
            m_sName = sName;
            m_asNumbers = asNumbers;
            // The enum is stored as its integer value, so a combined flag mask keeps all its bits.
            m_iLoginDeviceType = (int)eLoginDeviceType;
            m_iUserID = iUserID;
            m_sAwayText = sAwayText;
            m_sAppointmentText = sAppointmentText;
            m_bForwNumber = bUnconditionalForwardingToNumberEnabled;
            m_bForwVoiceMail = bUnconditionalForwardingToVoiceMailEnabled;
            m_sForwNum = sForwardingNumber;
            m_bIsAway = bIsAway;
            m_bDoNotDisturb = bDoNotDisturb;
            m_dAwayExpirationDate = dAwayExpirationDate;
            m_dAppointmentExpirationDate = dAppointmentExpirationDate;
        }// END: public TUserServerImpl()
    }
}
