/*
 * Carries a user's simple presence state with site, user ID and a UTC timestamp. It is the type
 * TRichUserStatus converts to and from.
 */
using System;
using System.Runtime.Serialization;

using IpPbxCDSSharedServiceLib.CommonModules;

/*
 TUserStatus: Contract used to transport User status information between CDS and it's clients.
*/

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TUserStatus
  {
    #region Member variables

    [DataMember]
    public Guid gSiteID;
    [DataMember]
    public int iUserID;
    [DataMember]
    public DateTime cDateTime;
    [DataMember]
    public SimpleUserState eStatus;

    #endregion

    public TUserStatus(System.Guid                gSiteID,
                       int                        iUserID,
                       SimpleUserState            eStatus)
    {
      this.gSiteID = gSiteID;
      this.iUserID = iUserID;
      this.eStatus = eStatus;
      this.cDateTime = DateTime.UtcNow;
    }

    /// <summary>
    /// An unset object reports Unavailable with Guid.Empty and user ID 0. cDateTime is the
    /// construction time in UTC, not the time the state took effect.
    /// </summary>
    public TUserStatus()
    {
      this.gSiteID = Guid.Empty;
      this.iUserID = 0;
      this.eStatus = SimpleUserState.Unavailable;
      this.cDateTime = DateTime.UtcNow;
    }
  }
}
