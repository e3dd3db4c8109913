/*
 * Turns the shared library's time zone records into serializable transport objects.
 * CreateTransportArray gets every zone already sorted by bias and wraps each one in turn, so the
 * returned array keeps that bias order. The fields are renamed on the way: the zone's Name becomes
 * SystemTimeZoneID and Bias becomes StandardBias.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Globalization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TTimeZoneInformation
    {
       [DataMember]
        public string SystemTimeZoneID;
        [DataMember]
        public string DisplayName;
        [DataMember]
        public int StandardBias;
        [DataMember]
        public string StandardName;
        [DataMember]
        public string DaylightName;

       
        public TTimeZoneInformation()
        {
        }

        internal TTimeZoneInformation(TimeZoneInformation info)
        { // create transport object from the TimeZoneInformation object
            SystemTimeZoneID = info.Name;
            DaylightName = info.DaylightName;
            StandardBias = info.Bias;
            StandardName = info.StandardName;
            DisplayName = info.DisplayName;
        }



        /// <summary>
        /// The records are first copied into a list, and the result list is sized to the same
        /// count, so exactly one transport object is made per zone.
        /// </summary>
        internal static TTimeZoneInformation[] CreateTransportArray()
        {
            List<SWConfigDataSharedLib.Globalization.TimeZoneInformation> rawdata = new List<SWConfigDataSharedLib.Globalization.TimeZoneInformation>(SWConfigDataSharedLib.Globalization.TimeZoneInformation.GetAllTimeZoneInformationSortedByBIAS());
            List<TTimeZoneInformation> result = new List<TTimeZoneInformation>(rawdata.Count);

            foreach (SWConfigDataSharedLib.Globalization.TimeZoneInformation zoneinfo in rawdata)
            {
                result.Add(new TTimeZoneInformation(zoneinfo));
            }


            return result.ToArray();
        }



    }
}
