/*
 * A phonebook entry's id, name and number, plus a Hide flag.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class EditablePhonebookEntry
    {
        public int EntryId { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public bool Hide { get; set; }
    }
}
