/*
 * Reduced device contract with only user ID, device name, type code and version, filled by
 * TUserDevice.CreateSmallDevice.
 */
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TUserDeviceSmall
  {
    #region Member variables

    [DataMember]
    public int m_iUserID;
    [DataMember]
    public string m_sDeviceName;
    [DataMember]
    public int m_iDeviceType;
    [DataMember]
    public string m_sVersion;
    #endregion
  }
}
