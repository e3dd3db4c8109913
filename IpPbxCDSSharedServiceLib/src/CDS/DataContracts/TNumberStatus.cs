/*
 * Pairs one number string with its ENumberStatus value for transfer between services.
 */
using System.Runtime.Serialization;

namespace IpPbxCDSSharedServiceLib.CDS.DataContracts
{
    [DataContract]
    public class TNumberStatus
    {
        [DataMember]
        public string sNumber;
        [DataMember]
        public ENumberStatus eStatus;
    }
}
