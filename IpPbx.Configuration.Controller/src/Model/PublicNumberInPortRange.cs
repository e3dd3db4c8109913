using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Management object for Admin console for displaying all public numbers related to given port ranges
    /// </summary>
    public class PublicNumberInPortRange
    {
        /// <summary>
        /// Primary key. If "0", number is not defined for given range
        /// </summary>
        public int PublicNumberID { get; set; }

        /// <summary>
        /// Public number displayed in pbx (+420...) - in range or number that should be in range (not defined in db yet)
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Port number range that relates to this number
        /// </summary>
        public int PortNumberRangeID { get; set; }

        /// <summary>
        /// Used only for displaying, to know what user do this public number belong 
        /// </summary>
        public int InternalNumberID { get; set; }

    }
}
