/*
 * Reads, adds and deletes rows of the fax forwarding table. Each method opens its own context
 * through CreateContext and disposes it before returning. Any failure is rethrown as the exception
 * that HandleException returns. Reads copy entity rows into FaxForwardingEntryInfo objects, and an
 * add copies the info back into a new FaxForwardingConfigEntry, so no method hands a context-bound
 * entity to its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Info;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    ///     Kommunikationszugriff auf Faxweiterleitungstabelle
    /// </summary>
    public class FaxForwardingDataAdapter : Common.Controller
    {
        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public FaxForwardingDataAdapter()
        {
        }

        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        /// <param name="connectionString">Datenbankconnectionstring</param>
        public FaxForwardingDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        ///     Liest alle Einträge der Faxweiterleitungstabelle
        /// </summary>
        /// <param name="userId">Nutzerid des Benutzers</param>
        /// <returns>Liste aller Einträge der Faxweiterleitungstabelle</returns>
        public ICollection<FaxForwardingEntryInfo> GetFaxForwardingEntries(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // The UserID filter and the projection run as one database query. ToList runs
                    // it while the context is still open, because the query is deferred and could
                    // not be enumerated after disposal. A user with no rows gets an empty list.
                    return context.FaxForwardingEntries.Where(ff => ff.UserID == userId)
                        .Select(ff => new FaxForwardingEntryInfo
                        {
                            UserId = ff.UserID,
                            FaxForwardingId = ff.FaxForwardingID,
                            Type = ff.Type,
                            Address = ff.Address,
                            Data = ff.Data
                        }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Callers get the exception built by HandleException rather than the original one.
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Fügt einen neuen Eintrag zur Faxweiterleitungstabelle hinzu
        /// </summary>
        /// <param name="entryInfo">Zu hinzufügender Datensatz</param>
        public int AddFaxForwardingEntry(FaxForwardingEntryInfo entryInfo)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // FaxForwardingID is left unset because the database assigns it when the row
                    // is inserted.
                    var faxForwardingEntry = new FaxForwardingConfigEntry
                    {
                        UserID = entryInfo.UserId,
                        Type = entryInfo.Type,
                        Address = entryInfo.Address,
                        Data = entryInfo.Data
                    };

                    var newFaxForwardingEntry = context.FaxForwardingEntries.Add(faxForwardingEntry);
                    context.SaveChanges();

                    // The generated id is filled in on the entity only by SaveChanges, so it has
                    // to be read after the save; before that it still holds its default value.
                    return newFaxForwardingEntry.FaxForwardingID;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Löscht einen Eintrag in der Faxweiterleitungstabelle
        /// </summary>
        /// <param name="faxForwardingId">Id des zu löschenden Eintrags</param>
        public void DeleteFaxForwardingEntry(int faxForwardingId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // First throws when no row has this id, so deleting an entry that does not
                    // exist ends in HandleException rather than doing nothing.
                    var faxForwardingEntry = context.FaxForwardingEntries.First(ff => ff.FaxForwardingID == faxForwardingId);

                    context.FaxForwardingEntries.Remove(faxForwardingEntry);
                    // Remove only marks the entity as deleted; the DELETE reaches the database
                    // here.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
