using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    ///     Kommunikationszugriff auf externe Telefonbuch-Tabellen
    /// </summary>
    public class ExternalPhonebookAdapter : Common.Controller
    {
        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public ExternalPhonebookAdapter()
        {
        }


        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        /// <param name="connectionString">Datenbank-Connection-String</param>
        public ExternalPhonebookAdapter(string connectionString) : base(connectionString)
        {
            // Only constructors are defined; the connection string is stored here for the
            // inherited context creation.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The telephone numbers of the users of connected sites, each with its user's name: every
        /// external number that is neither hidden nor a fax number and belongs to a user the site
        /// reported (same site, OwnerID the user's id).
        /// </summary>
        public ICollection<ExternalPhonebookEntry> GetExternalNumList()
        {
            try
            {
                using (var context = CreateContext())
                {
                    return (from number in context.ExternalNumbers
                            where !number.Hide && !number.IsFaxNumber
                            join user in context.ExternalUsers
                                on new { Site = number.ConnectedIpPbxID, Id = number.OwnerID } equals new { Site = user.ConnectedIpPbxID, Id = user.UserID }
                            select new ExternalPhonebookEntry
                            {
                                Name = user.Name,
                                UserId = user.UserID,
                                TelephoneNumber = number.Number,
                                OwnerType = number.OwnerType,
                                OwnerId = number.OwnerID,
                                ConnectedSite = number.ConnectedIpPbxID
                            }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
