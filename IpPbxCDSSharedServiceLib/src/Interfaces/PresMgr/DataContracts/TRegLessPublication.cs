/*
 * Plain property bag describing a publication for one user: its type, how long it stays valid, and
 * the publishing device's name, UUID, IP address, version, language and operating system.
 */
using System;

namespace IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts
{
  public class TRegLessPublication
  {
    public int UserId { get; set; }

    public ERegLessPublicationType PublicationType { get; set; }

    public TimeSpan PeriodOfValidity { get; set; }

    #region device info data

    //Device Info
    public string DeviceName { get; set; }

    public string DeviceUuId { get; set; }

    public string IpAddress { get; set; }

    public string Version { get; set; }

    public string Language { get; set; }

    public string Os { get; set; }

    public string OsVersion { get; set; }

    #endregion

  }
}
