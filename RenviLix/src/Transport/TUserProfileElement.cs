/*
 * A key paired with both a string value slot and an integer value slot.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TUserProfileElement
    {
        [DataMember]
        public string Key;
        [DataMember]
        public string ValueString;
        [DataMember]
        public int ValueInt;
    }


}
