/*
 * One line key within a LineKeyList: outgoing and incoming extension strings, a label, display and
 * state flags, and wrap-up settings, linked back through LineKeyListID.
 */
using System;

namespace IpPbx.Configuration.Controller.Model
{
    public class LineKeyListEntry
    {
        public int LineKeyListEntryID { get; set; }
        public int LineKeyListID { get; set; }
        public int LineKeyNumber { get; set; }
        public string ExtensionOutgoing { get; set; }
        public string ExtensionsIncomming { get; set; }
        public string Label { get; set; }
        public bool ExtOutByAdmin { get; set; }
        public bool HideDialNumber { get; set; }
        public bool EnableWrapUpTime { get; set; }
        /// <summary>
        /// Nullable, so it can be unset independently of EnableWrapUpTime; the two are not tied
        /// together in this class.
        /// </summary>
        public Nullable<int> WrapUpTimeout { get; set; }
        public bool LineDisabled { get; set; }
        public bool DefaultLine { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual LineKeyList LineKeyList { get; set; }
    }
}
