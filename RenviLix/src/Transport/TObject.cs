/*
 * Base transport type with a serialized validity flag; it is false unless the bool constructor
 * sets it.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TObject
    {
        public TObject()
        {
            valid = false;
        }
        public TObject(bool valid)
        {
            this.valid = valid;
        }

        [DataMember]
        protected bool valid;
    }
}
