// Stands for the module's missing native side: the SConfigStore.SEditablePhonebook records that Module1
// copy-assigns. The code uses none of their fields; each starts with its CMObject part, since
// Module1 casts each record pointer to CMObject*.
namespace SConfigStore.SEditablePhonebook
{
    internal unsafe struct CMEditablePhonebookEntry
    {
        public CMObject Base;
    }

    internal unsafe struct CMEditablePhonebookEntrySortableCollection
    {
        public CMObject Base;
    }

    internal unsafe struct CMEditablePhonebookEnum
    {
        public CMObject Base;
    }

    internal unsafe struct CMEditablePhonebookPrimaryCollection
    {
        public CMObject Base;
    }
}
