/*
 * Describes one device a user is logged in with. It can render itself as a multi-line text dump,
 * or shrink itself to a TUserDeviceSmall that keeps only the identifying fields.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TUserDevice
  {
    #region Member variables

    [DataMember]
    public int m_iUserID;
    [DataMember]
    public string m_sIPAddress;
    [DataMember]
    public string m_sVersion;
    [DataMember]
    public DateTime m_dLoginTime;
    [DataMember]
    public int m_iDeviceType;
    [DataMember]
    public string m_sMacAddress;
    [DataMember]
    public bool m_bIsCTIMaster;
    [DataMember]
    public string m_sPrivateIPAddress;
    [DataMember]
    public string m_sLanguage;
    [DataMember]
    public string m_sOS;
    [DataMember]
    public string m_sOSVersion;
    [DataMember]
    public string m_sDeviceName;
    [DataMember]
    public string m_sPlainUserAgent;

    #endregion

    #region Helper functions

    /// <summary>
    /// The caller passes the device type name because m_iDeviceType is only an integer code here.
    /// Each line is a label, a tab and the value, ending in a newline, and null fields print as
    /// empty text. The login time uses ToShortTimeString, so only the current-culture time of day
    /// appears, without the date.
    /// </summary>
    public string Verbose(string strDeviceType)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("UserID:\t{0}\n", m_iUserID);
      sb.AppendFormat("Type:\t{0}\n", strDeviceType);
      sb.AppendFormat("Version:\t{0}\n", m_sVersion);
      sb.AppendFormat("DeviceName:\t {0}\n", m_sDeviceName);
      sb.AppendFormat("IPAddress:\t {0}\n", m_sIPAddress);
      sb.AppendFormat("IPAddress (private):\t {0}\n", m_sPrivateIPAddress);
      sb.AppendFormat("MACAddress:\t {0}\n", m_sMacAddress);
      sb.AppendFormat("Language:\t {0}\n", m_sLanguage);
      sb.AppendFormat("OS:\t {0}\n", m_sOS);
      sb.AppendFormat("OSVersion:\t {0}\n", m_sOSVersion);
      sb.AppendFormat("LoginTime:\t {0}\n", m_dLoginTime.ToShortTimeString());
      sb.AppendFormat("UserAgent:\t {0}\n", m_sPlainUserAgent);

      return sb.ToString();
    }

    /// <summary>
    /// Copies user ID, device type, name and version into a new object. Addresses, login time, MAC
    /// and OS details are left out, and the string references are shared with this device.
    /// </summary>
    public TUserDeviceSmall CreateSmallDevice()
    {
      TUserDeviceSmall smallDevice = new TUserDeviceSmall();

      smallDevice.m_iDeviceType = this.m_iDeviceType;
      smallDevice.m_iUserID = this.m_iUserID;
      smallDevice.m_sDeviceName = this.m_sDeviceName;
      smallDevice.m_sVersion = this.m_sVersion;

      return smallDevice;
    }
    #endregion 
  }
}
