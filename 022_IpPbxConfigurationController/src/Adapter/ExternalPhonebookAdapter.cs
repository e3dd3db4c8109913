using System;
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
    }
}
