using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    ///     Kommunikationszugriff auf globale Telefonbuch-Tabellen
    /// </summary>
    public class GlobalPhonebookAdapter : Common.Controller
    {
        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public GlobalPhonebookAdapter()
        {
        }


        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        /// <param name="connectionString">Datenbank-Connection-String</param>
        public GlobalPhonebookAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }


        /// <summary>
        ///     Liest eine Liste aller Telefonbucheinträge
        /// </summary>
        /// <returns>Liste aller Telefonbucheinträge</returns>
        public ICollection<GlobalPhonebookEntry> GetGlobalPhonebookEntries()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Reads the whole table with no filter; the size of the result grows with the
                    // phonebook.
                    return context.GlobalPhonebookEntries.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        ///     Liest die Einträge eines Benutzers aus dem Telefonbuch
        /// </summary>
        /// <param name="userId">Benutzer Id</param>
        /// <returns>Liste der Telefonbucheinträge</returns>
        public ICollection<GlobalPhonebookEntry> GetGlobalPhonebookEntriesByUserId(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.GlobalPhonebookEntries.Where(x => x.UserId == userId).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        ///     Liest die Einträge einer Gruppe aus dem Telefonbuch
        /// </summary>
        /// <param name="groupId">Gruppen Id</param>
        /// <returns>Liste der Telefonbucheinträge</returns>
        public ICollection<GlobalPhonebookEntry> GetGlobalPhonebookEntriesByGroupId(int groupId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.GlobalPhonebookEntries.Where(x => x.GroupId == groupId).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Liest eine Liste aller editierbaren Telefonbucheinträge
        /// </summary>
        /// <returns>Liste aller editierbaren Telefonbucheinträge</returns>
        public ICollection<EditablePhonebookEntry> GetEditablePhonebookEntries()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Hidden entries are excluded here and in the lookup by entry id, so callers
                    // never receive them.
                    return context.EditablePhonebookEntries.Where(x => !x.Hide).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        ///     Liest einen editierbaren Telefonbucheintrag
        /// </summary>
        /// <param name="entryId">Id des Telefonbucheintrags</param>
        /// <returns>Liste mit allen Nummern vom Telefonbucheintrag</returns>
        public ICollection<EditablePhonebookEntry> GetEditablePhonebookEntriesByEntryId(int entryId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // One entry can span several rows, one per number, which is why a list is
                    // returned for a single id.
                    return context.EditablePhonebookEntries.Where(x => !x.Hide && x.EntryId == entryId).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Liest einen editierbaren Telefonbucheintrag über den Namen des Telefonbucheintrags
        /// </summary>
        /// <param name="name">Name des Telefonbucheintrags</param>
        /// <returns>EntryId vom Eintrag</returns>
        public int GetEditablePhonebookIdByName(string name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Hidden entries are not filtered here, unlike the other editable lookups.
                    // When no name matches, the result is 0, and with duplicate names an arbitrary
                    // first match wins since no order is given.
                    return
                        context.EditablePhonebookEntries.Where(x => x.Name == name)
                            .Select(x => x.EntryId)
                            .FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
