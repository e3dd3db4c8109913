// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using LanvaNex.Datamanager;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>
    /// One change a data adapter made on its own (e.g. a licence-driven reduction), reported to the
    /// caller for the change log.
    /// </summary>
    public class ChangeInfo
    {
        public KindOfChange Type { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }

        /// <summary>Name of what the item belongs to (e.g. the user of a deleted conference room).</summary>
        public string ParentName { get; set; }

        public string ItemAttributeName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
