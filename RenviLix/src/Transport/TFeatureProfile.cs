/*
 * Carries a feature profile id together with its features across the data contract.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TFeatureProfile
    {
        [DataMember]
        public int FeatureProfileID;
        [DataMember]
        public TFeature[] Features;
    }
}
