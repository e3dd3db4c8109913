/*
 * Describes a location's dialing setup (call prefixes, country and area codes, a default public
 * access prefix), its time zone and daylight-saving values, a call limit and the number used for
 * undeliverable calls, and owns its PublicAccessPrefix rows, which point back via LocationID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class Location
    {
        public Location()
        {
            this.PublicAccessPrefixes = new List<PublicAccessPrefix>();
        }

        public int LocationID { get; set; }
        public string Name { get; set; }
        public string LongDistCallPrefix { get; set; }
        public string InternationalCallPrefix { get; set; }
        public string CountryCode { get; set; }
        public string AreaCode { get; set; }
        public string Description { get; set; }       
        public string DefaultPublicAccessPrefix { get; set; }
        public Nullable<int> MaxInterlocationCalls { get; set; }
        public string SystemTimeZoneID { get; set; }
        public int TimeZoneDelta { get; set; }
        /// <summary>
        /// Both daylight-saving bounds and DayLightSavingTimeDelta are nullable, while
        /// TimeZoneDelta is a plain int that defaults to 0.
        /// </summary>
        public Nullable<System.DateTime> BeginDayLightSavingTime { get; set; }
        public Nullable<System.DateTime> EndDayLightSavingTime { get; set; }
        public Nullable<int> DayLightSavingTimeDelta { get; set; }
        public Nullable<int> InternalNumberIDForUndeliverableCalls { get; set; }
        public bool UndeliverableCallNumberNeedsConfigurarion { get; set; }

        public virtual ICollection<PublicAccessPrefix> PublicAccessPrefixes { get; set; }
    }
}
