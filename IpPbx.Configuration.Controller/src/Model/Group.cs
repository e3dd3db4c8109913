/*
 * Describes a group with its id, names, calling settings and flags, and holds the group's internal
 * numbers, memberships and two lists of signal relations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    public class Group
    {
        /// <summary>
        /// Every collection starts as an empty List, so code can add to a new Group without null
        /// checks; a setter can still replace one with null.
        /// </summary>
        public Group()
        {
            this.InternalNumbers = new List<InternalNumber>();
            this.Memberships = new List<Membership>();
            this.SignalRelations = new List<SignalRelation>();
            this.SignalRelations1 = new List<SignalRelation>();
        }

        public int GroupID { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string InternalName { get; set; }
        /// <summary>
        /// Three states: true, false, or null when never set.
        /// </summary>
        public Nullable<bool> IsEveryoneGroup { get; set; }
        public int CallingType { get; set; }
        public int CallingTimeout { get; set; }
        public int LastCalledPosition { get; set; }
        public bool AllowMemCalls { get; set; }

        public virtual ICollection<InternalNumber> InternalNumbers { get; set; }
        public virtual ICollection<Membership> Memberships { get; set; }
        public virtual ICollection<SignalRelation> SignalRelations { get; set; }
        public virtual ICollection<SignalRelation> SignalRelations1 { get; set; }
    }
   
}
