/*
 * Carries one active call of a user between services: the call and user ids, the device's Guid,
 * the internal number, the peer entity and the start time, all as public serialized fields. The
 * full constructor fills every field in one step, while the empty one leaves each field at its
 * type default.
 */
namespace IpPbxCDSSharedServiceLib.CDS.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Datacontract - Active Call of user, free Number belongs to a user
    /// </summary>
    public class TActiveCall
    {
        [DataMember]
        public int m_iCallID;
        [DataMember]
        public int m_iUserID;
        [DataMember]
        public Guid m_gDeviceInfoID;
        [DataMember]
        public string m_sInternalNumber;
        [DataMember]
        public string m_sPeerEntity;
        [DataMember]
        public DateTime m_StartTime;

        #region Constructors

        public TActiveCall()
        {
        }

        public TActiveCall(int iCallID, int iUserID, Guid gDeviceInfoID, string sInternalNumber,
                           string sPeerEntity, DateTime StartTime)
        {
            m_iCallID = iCallID;
            m_iUserID = iUserID;
            m_gDeviceInfoID = gDeviceInfoID;
            m_sInternalNumber = sInternalNumber;
            m_sPeerEntity = sPeerEntity;
            m_StartTime = StartTime;
        }

        #endregion
    }
}
