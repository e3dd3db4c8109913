/*
 * One tab in a TabList, with its position, title, group id and page number, linked back to its
 * list through TabListID.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class Tab
    {
        public int TabID { get; set; }
        public int TabListID { get; set; }
        public int TabNumber { get; set; }
        public string Title { get; set; }
        public int GroupID { get; set; }
        public int PageNumber { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual TabList TabList { get; set; }
    }
}
