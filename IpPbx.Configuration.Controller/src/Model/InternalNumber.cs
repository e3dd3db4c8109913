/*
 * Stores a dial number string with hide and fax flags and optional user and group ids, plus the
 * substituted numbers that refer back to it; the constructor starts that list empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class InternalNumber
    {
        public InternalNumber()
        {
            this.SubstitutedNumbers = new List<SubstitutedNumber>();
        }

        public int InternalNumberID { get; set; }
        public string Number { get; set; }
        public bool Hide { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public bool IsFaxNumber { get; set; }

        public virtual ICollection<SubstitutedNumber> SubstitutedNumbers { get; set; }
    }
}
