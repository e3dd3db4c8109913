/*
 * One prefix string belonging to a Location, referenced both by LocationID and by the Location
 * navigation property.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class PublicAccessPrefix
    {
        public int PublicAccessPrefixID { get; set; }
        public string Prefix { get; set; }
        public int LocationID { get; set; }

        public virtual Location Location { get; set; }
    }
}
