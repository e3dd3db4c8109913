/*
 * Loads one location by id in its own context, with change detection turned off because the entity
 * is only read and the context is disposed on return; the result is null when no location matches.
 */
using System;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class LocationDataAdapter : Common.Controller
    {
        public LocationDataAdapter()
        {
        }

        public Location GetLocation(int locationId)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    return ctx.Locations.FirstOrDefault(x => x.LocationID == locationId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
