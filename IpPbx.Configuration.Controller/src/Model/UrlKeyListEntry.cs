/*
 * Entity for one entry of a URL key list: its key number, command line, working directory, label
 * and bitmap. UrlKeyListID links the entry to its parent list, and the virtual UrlKeyList property
 * lets Entity Framework load that list on demand.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class UrlKeyListEntry
    {

        #region Properties

        public int UrlKeyListEntryID { get; set; }
        public int UrlKeyListID { get; set; }
        public int UrlKeyNumber { get; set; }
        public string CommandLine { get; set; }
        public string CurrentDirectory { get; set; }
        public string Label { get; set; }
        public byte[] Timestamp { get; set; }
        public string UserBitmap { get; set; }

        #endregion

        //// Navigation properties

        public virtual UrlKeyList UrlKeyList { get; set; }

    }
}
