/*
 * One hot-key binding: its list id and number, Ctrl, Shift and Alt flags, key and scan codes as
 * ints, and an int command, with a reference back to its HotKeyList.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class HotKeyListEntry
    {
        public int HotKeyListEntryID { get; set; }
        public int HotKeyListID { get; set; }
        public int HotKeyNumber { get; set; }
        public bool HotkeyCtrl { get; set; }
        public bool HotkeyShift { get; set; }
        public bool HotkeyAlt { get; set; }
        public int KeyCode { get; set; }
        public int ScanCode { get; set; }
        public int Command { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual HotKeyList HotKeyList { get; set; }
    }
}
