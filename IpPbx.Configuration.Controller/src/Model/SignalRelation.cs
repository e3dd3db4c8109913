/*
 * Links a user or group to a target user or group, each side also carrying a site id, with an int
 * type and an optional global id; the navigation properties come in pairs of two ConnectedSite,
 * two Group and two User references.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class SignalRelation
    {
        public int SigRelID { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<int> GroupId { get; set; }
        public int Type { get; set; }
        public Nullable<int> SignalToUserId { get; set; }
        public Nullable<int> SignalToGroupId { get; set; }
        public int SignalToSiteId { get; set; }
        public int SiteId { get; set; }
        public Nullable<System.Guid> GlobalID { get; set; }
    
        public virtual ConnectedSite ConnectedSite { get; set; }
        public virtual ConnectedSite ConnectedSite1 { get; set; }
        public virtual Group Group { get; set; }
        public virtual Group Group1 { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
    }
}
