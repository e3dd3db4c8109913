/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace IpPbx.Web.Controller.Mapping
{
    internal class LineKeyListEntry
    {
        public LineKeyListEntry()
        {
        }
    }
}
