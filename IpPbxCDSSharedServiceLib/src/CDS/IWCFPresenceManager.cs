/*
 * Two data contracts that identify a user by integer site ID and user ID. One carries a phonebook
 * status value; the other carries away text and call-forwarding settings.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using SWConfigDataSharedLib.WCFUtils;


namespace IpPbxCDSSharedServiceLib.CDS
{
  /// <summary>
  /// Site IDs here are Int32, while TRichUserStatus keys sites by Guid, so the two cannot be copied
  /// field by field.
  /// </summary>
  [DataContract]
  public class UserPhonebookStatus
  {
    [DataMember]
    public Int32 iSiteID;
    [DataMember]
    public Int32 iUserID;
    [DataMember] 
    public PhonebookStatus eStatus;
  }

  [DataContract]
  public class UserPhonebookRichStatus
  {
    [DataMember]
    public Int32 iSiteID;
    [DataMember]
    public Int32 iUserID;
    [DataMember]
    public String sAwayText;
    [DataMember]
    public bool bFwdToVoiceMail;
    [DataMember]
    public bool bFwdToNumber;
    [DataMember]
    public String sFwdNumber;
  }
}
