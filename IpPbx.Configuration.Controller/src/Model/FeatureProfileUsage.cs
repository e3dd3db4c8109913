/*
 * Holds a feature profile's id, names and global id along with a user count; the count and the
 * global id are nullable and may be absent.
 */
using System;

namespace IpPbx.Configuration.Controller.Model
{
    public class FeatureProfileUsage
    {
        public int? UserCount { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Guid? GlobalId { get; set; }
        public int FeatureProfileID { get; set; }
    }
}
