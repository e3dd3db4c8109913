/*
 * Transport object carrying raw file bytes together with TObject's validity flag.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TFile : TObject
    {
        public TFile()
        {
        }
        [DataMember]
        public byte[] fileData;
    }
}
