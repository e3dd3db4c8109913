// Stands for the module's missing native side: the SConfigStore.SFaxServer records that Module1
// copy-assigns. The code uses none of their fields; each starts with its CMObject part, since
// Module1 casts each record pointer to CMObject*.
namespace SConfigStore.SFaxServer
{
    /// <summary>
    /// Like every record in this namespace, this is a single public CMObject field at offset zero,
    /// so the record's pointer can be read as a CMObject*.
    /// </summary>
    internal unsafe struct CMControlFaxChannelCallbackEventArgs
    {
        /// <summary>
        /// Base must remain the first declared field; the CMObject* cast relies on Base starting at
        /// the record's first byte.
        /// </summary>
        public CMObject Base;
    }

    internal unsafe struct CMControlFaxJobCallbackEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxAdminFacade
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxAttachmentEntry
    {
        public CMObject Base;
    }

    /// <summary>
    /// Collection records carry no element storage of their own: the whole record is one CMObject,
    /// so its size equals CMObject's.
    /// </summary>
    internal unsafe struct CMFaxAttachmentEntryCollection
    {
        public CMObject Base;
    }

    /// <summary>
    /// The sortable and plain collection records have identical layouts; only the type name tells
    /// them apart at a CMObject* cast.
    /// </summary>
    internal unsafe struct CMFaxAttachmentEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxChannelEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxChannelEntryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxChannelEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxChannelStatusEntry
    {
        public CMObject Base;
    }

    /// <summary>
    /// The facade records, like the entries, hold their CMObject by value, so assigning one record
    /// to another copies the CMObject instead of sharing it.
    /// </summary>
    internal unsafe struct CMFaxClientFacade
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxFwdTableViewEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxFwdTableViewEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxFwdTableViewPrimaryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobAttachment
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobAttachmentList
    {
        public CMObject Base;
    }

    /// <summary>
    /// Entries, status entries and their collections all reduce to the same one-field layout.
    /// </summary>
    internal unsafe struct CMFaxJobEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobPrimaryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobStatusEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobStatusEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxJobStatusPrimaryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxPrinterEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxPrinterEntryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxPrinterEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxPrinterGatewayFacade
    {
        public CMObject Base;
    }

    /// <summary>
    /// As a struct this record has no constructor logic, and a default instance has Base
    /// zero-initialized.
    /// </summary>
    internal unsafe struct CMFaxServerCallbackSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerConfigCallbackEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerConfigEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerConfigEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerConfigPrimaryCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerFacade
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerInfo
    {
        public CMObject Base;
    }

    /// <summary>
    /// Queue view entries follow the same rule; nothing in the record refers to the collections
    /// declared after it.
    /// </summary>
    internal unsafe struct CMFaxServerQueueViewEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMFaxServerQueueViewEntrySortableCollection
    {
        public CMObject Base;
    }

    /// <summary>
    /// This is the last record of the namespace. Adding a field after Base would keep the cast
    /// valid but enlarge every copy-assignment of this record.
    /// </summary>
    internal unsafe struct CMFaxServerQueueViewPrimaryCollection
    {
        public CMObject Base;
    }
}
