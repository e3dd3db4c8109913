/*
 * Ties a public number string and a hide flag to one internal number through InternalNumberID.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class PublicNumber
    {
        public int PublicNumberID { get; set; }
        public int InternalNumberID { get; set; }
        public string Number { get; set; }
        public bool Hide { get; set; }
    }
}
