/*
 * Data contract for one logged-in trunk device: trunk ID, IP address, version, login time and an
 * integer device type code.
 */
using System;
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TTrunkDevice
  {
    #region Member variables

    [DataMember]
    public int m_iTrunkID;
    [DataMember]
    public string m_sIPAddress;
    [DataMember]
    public string m_sVersion;
    [DataMember]
    public DateTime m_dLoginTime;
    [DataMember]
    public int m_iDeviceType;
    #endregion
  }
}
