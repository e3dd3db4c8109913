/*
 * Attaches an optional user or group id to one InternalNumber, referenced both by InternalNumberID
 * and by the InternalNumber navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class SubstitutedNumber
    {
        public int SubstitutedNumberID { get; set; }
        public int InternalNumberID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> GroupID { get; set; }
    
        public virtual InternalNumber InternalNumber { get; set; }
    }
}
