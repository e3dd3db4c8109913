using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    ///     Kommunikationszugriff auf die FaxServer-Tabellen
    /// </summary>
    public class FaxServerDataAdapter : Common.Controller
    {
        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public FaxServerDataAdapter()
        {
        }

        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        /// <param name="connectionString">Datenbank-Connection-String</param>
        public FaxServerDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        ///     Lese eine Liste mit dem Aktivierungsstatus aller Fax-Kanäle
        /// </summary>
        public ICollection<FaxChannelEnabledInfo> GetFaxChannelEnabledInfos()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A channel counts as enabled when either direction is on; the projection runs
                    // in the database and the list is materialised before the context is disposed.
                    return context.FaxChannels.Select(x => new FaxChannelEnabledInfo
                    {
                        FaxChannelId = x.ChannelId,
                        Enabled = x.ReceiveMode || x.SendMode
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gibt Fax-Kanäle zurück, für die das Empfangen oder das zum Senden aktiviert ist.
        /// </summary>
        /// <param name="amount">Die Anzahl, der zu deaktivierenden Fax-Kanäle</param>
        /// <returns>Die Liste der von diesem Aufruf betroffenen Fax-Kanäle</returns>
        /// <remarks>
        ///     Sollten weniger Fax-Kanäle als Empfangen oder Senden aktiv sein, als in amount angegeben,
        ///     wird der Wert überschrieben und entsprechend weniger Fax-Kanäle zurückgegeben
        /// </remarks>
        public ICollection<FaxChannel> DisableAmountOfFaxChannelsForReducingUsage(int amount)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Channels receiving nothing sort first (false before true), then by
                    // reservation mode, then highest channel id first, so send-only channels with
                    // high ids are disabled before receiving ones. If fewer active channels exist
                    // than amount, fewer are returned; zero or a negative amount disables none.
                    var faxChannels = context.FaxChannels.Where(x => (x.SendMode || x.ReceiveMode))
                        .OrderBy(x => x.ReceiveMode)
                        .ThenBy(x => x.ReservationMode)
                        .ThenByDescending(x => x.ChannelId)
                        .Take(amount)
                        .ToList();

                    foreach (var channel in faxChannels)
                    {
                        channel.ReceiveMode = false;
                        channel.SendMode = false;
                    }
                    // Both flags are cleared on tracked entities and written in one SaveChanges,
                    // so either all chosen channels are disabled or, on failure, none.
                    context.SaveChanges();

                    // The returned entities belong to a disposed context; further changes to them
                    // are not saved.
                    return faxChannels;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }

        }

        /// <summary>
        /// Gibt die Anzahl der verfügbaren Fax-Kanäle im System zurück
        /// </summary>
        /// <returns>Anzahl der Fax-Kanäle</returns>
        public int GetFaxChannelsCount()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts all channels, enabled or not.
                    return context.FaxChannels.Count();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
