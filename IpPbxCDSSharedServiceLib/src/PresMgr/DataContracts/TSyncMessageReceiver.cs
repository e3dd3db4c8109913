/*
 * Describes a remote server that receives sync messages: its address, standby address, callback
 * address, port, source site, and which kinds of data to include.
 */
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TSyncMessageReceiver
  {
    #region Member variables

    [DataMember]
    public string sRemoteServer;
    [DataMember]
    public string sRemoteStandbyServer;
    [DataMember]
    public string CallbackIpAddress;
    [DataMember]
    public int iPortID;
    [DataMember]
    public bool bIncludePublicNumbers;
    [DataMember]
    public bool bIncludeInternalNumbers;
    [DataMember]
    public int iSourceSiteID;
    [DataMember]
    public bool bSyncAllUsersAndGroups;
    [DataMember]
    public bool bIncludeAvatars;

    #endregion

    #region Constructors

    /// <summary>
    /// The bools are positional: bInternal sets bIncludeInternalNumbers and bPublic sets
    /// bIncludePublicNumbers, the reverse of field order. sRemoteStandbyServer starts empty and
    /// bSyncAllUsersAndGroups stays false, so either must be set afterwards if needed.
    /// </summary>
    public TSyncMessageReceiver(string sRemoteServer, int iPortID, bool bInternal, bool bPublic, int iSourceSiteID, bool bAvatars, string callbackIpAddress)
    {
      this.sRemoteServer = sRemoteServer;
      this.sRemoteStandbyServer = string.Empty;
      this.iPortID = iPortID;
      bIncludeInternalNumbers = bInternal;
      bIncludePublicNumbers = bPublic;
      this.iSourceSiteID = iSourceSiteID;
      bIncludeAvatars = bAvatars;
      this.CallbackIpAddress = callbackIpAddress;
    }

    #endregion
  }
}
