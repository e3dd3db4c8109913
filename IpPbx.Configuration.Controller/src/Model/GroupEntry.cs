/*
 * Minimal group reference of id and name, with no collections or behavior.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class GroupEntry
    {
        public int GroupId { get; set; }
        public string Name { get; set; }
    }
}
