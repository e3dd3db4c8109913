using System;
using System.Linq;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    ///     Kommunikationszugriff auf externe Nummern
    /// </summary>
    public class ExternalNumberDataAdapter : Common.Controller
    {
        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public ExternalNumberDataAdapter()
        {
        }


        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        /// <param name="connectionString">Datenbank-Connection-String</param>
        public ExternalNumberDataAdapter(string connectionString) : base(connectionString)
        {
            // The base constructor receives the same string; it is assigned again here so the
            // property holds it whatever the base does with it.
            ConnectionString = connectionString;
        }


        /// <summary>
        ///     Gibt zurück ob die übergeben Telefonnummer bereits bei einer externen Nummer verwendet wird
        /// </summary>
        /// <param name="number">die zu prüfende Telefonnummer </param>
        public bool IsExternalPhoneNumber(string number)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var internalNumbers = context.ExternalNumbers;

                    // The argument is trimmed but the stored column is compared as is, so stored
                    // numbers with surrounding spaces never match. A null number throws before the
                    // query runs. Fax numbers are excluded, so a number used only for fax counts
                    // as free.
                    return internalNumbers.Any(x => (x.Number == number.Trim()) && !x.IsFaxNumber);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a failed connection, leaves through HandleException, so
                // callers never see the raw exception type.
                throw HandleException(ex);
            }
        }
    }
}
