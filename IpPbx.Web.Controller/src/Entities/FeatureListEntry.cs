/*
 * A named feature identified by a Guid, with a description.
 */
using System;

namespace IpPbx.Web.Controller.Entities
{
    public class FeatureListEntry
    {
        public Guid FeatureID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
