/*
 * Records a schema version number, its date and time, and a version string capped at 50
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    public class SchemaVersion
    {
        /// <summary>
        /// Required on a non-nullable int or DateTime always passes, since a value type is never
        /// null.
        /// </summary>
        [Required]
        [Display(Name = "Version")]
        public int Version { get; set; }

        [Required]
        [DataType(DataType.DateTime)]
        [Display(Name = "Date time")]
        public System.DateTime DateTime { get; set; }

        [MaxLength(50)]
        [StringLength(50)]
        [Display(Name = "Dac pack version")]
        public string DacPackVersion { get; set; }
    }
}
