/*
 * A feature's Guid id, with a name and a description.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class FeatureListEntry
    {
        public System.Guid FeatureID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
