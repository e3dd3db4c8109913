/*
 * One dialed number stored as a string, with its position in the list and a reference back to its
 * NumberHistoryList.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class NumberHistoryListEntry
    {
        public int NumberHistoryListEntryID { get; set; }
        public int NumberHistoryListID { get; set; }
        public int HistoryNumber { get; set; }
        public string DialNumber { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual NumberHistoryList NumberHistoryList { get; set; }
    }
}
