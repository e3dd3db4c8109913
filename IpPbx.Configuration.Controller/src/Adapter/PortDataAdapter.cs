/*
 * Adjusts port records: it reduces enabled voice channel capacity by a given amount, lists all
 * port ids and updates the callback address of sync ports. ReduceVoiceChannelUsage returns
 * PortChange entries that tell which ports were disabled or shrunk and what their MaxCalls was
 * before.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class PortDataAdapter : Common.Controller
    {
        /// <summary>
        /// Records one port touched by ReduceVoiceChannelUsage: Disabled tells whether it was
        /// switched off, and OldAmount is its MaxCalls before the change.
        /// </summary>
        public class PortChange
        {
            public Port Port { get; set; }
            public bool Disabled { get; set; }
            public int OldAmount { get; set; }
        }

        public PortDataAdapter()
        {
        }

        public PortDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public List<PortChange> ReduceVoiceChannelUsage(int amount)
        {
            try
            {
                var result = new List<PortChange>();
                using (var ctx = CreateContext())
                {
                    // Enabled ports are taken largest MaxCalls first, with ties ordered by PortID,
                    // so the biggest ports absorb the reduction; PortBundle is loaded with each
                    // port.
                    foreach (Port port in ctx.Ports.Where(x => x.Enabled).OrderByDescending(x => x.MaxCalls).ThenBy(x => x.PortID).Include(x => x.PortBundle))
                    {
                        if (port.MaxCalls == amount)
                        {
                            port.Enabled = false;
                            result.Add(new PortChange { Disabled = true, Port = port, OldAmount = port.MaxCalls });
                            break;
                        }

                        // A larger port is shrunk and the loop ends. With ports of 10 and 5 and an
                        // amount of 12, the first port is disabled, leaving 2, and then the second
                        // drops to 3.
                        if (port.MaxCalls > amount)
                        {
                            result.Add(new PortChange { Disabled = false, Port = port, OldAmount = port.MaxCalls });
                            port.MaxCalls -= amount;
                            break;
                        }
                        
                        // A smaller port is disabled whole and its calls are subtracted; if the
                        // amount exceeds the total, every enabled port ends up disabled.
                        port.Enabled = false;
                        result.Add(new PortChange { Disabled = true, Port = port, OldAmount = port.MaxCalls });
                        amount -= port.MaxCalls;
                    }
                    ctx.SaveChanges();

                    return result;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ICollection<int> GetAllPortIds()
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    return ctx.Database.SqlQuery<int>("Select PortID from dbo.Port").ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public bool UpdateSyncPortCallbackAddress(int portId, IPAddress callbackAddress)
        {
            try
            {
                var address = callbackAddress?.ToString();
                using (var ctx = CreateContext())
                {
                    // Only rows whose address differs are loaded; a null callbackAddress is stored
                    // as null.
                    var entries = ctx.SyncPorts.Where(x => (x.PortID == portId) && (x.CallbackIpAddress != address)).ToList();
                    if (entries.Any())
                    {
                        entries.ForEach(x => x.CallbackIpAddress = address);
                        ctx.SaveChanges();

                        return true;
                    }
                }

                // False when every sync port with this id already had the address, or when there
                // are none.
                return false;
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
