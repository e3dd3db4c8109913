/*
 * Holds one user's avatar image bytes with its site, last-modification time, extension and
 * m_iOrigSize. It is filled either field by field after the parameterless constructor or all at
 * once by the full constructor.
 */
using System;
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  public class TAvatarBitmap
  {
    #region member variables

    [DataMember]
    public int m_iUserID;
    [DataMember]
    public System.Guid m_gSiteID;
    [DataMember]
    public Byte[] m_aBitmap;
    [DataMember]
    public DateTime m_dLastModification;
    [DataMember]
    public string m_sExtension;
    [DataMember]
    public int m_iOrigSize;

    #endregion
  
    public TAvatarBitmap()
    {
    }

    public TAvatarBitmap(int iUserID, Guid gSiteID, Byte[] aBitmap, DateTime dLastModification, String sExtension, int iOrigSize)
    {
      this.m_iUserID = iUserID;
      // The array reference is stored as given, so later changes to the caller's array show
      // through this object.
      this.m_aBitmap = aBitmap;
      this.m_dLastModification = dLastModification;
      this.m_iOrigSize = iOrigSize;
      this.m_sExtension = sExtension;
      this.m_gSiteID = gSiteID;
    }
  }
}
