/*
 * Keeps one process-wide map from device MAC address to that device's list of SIP configurations,
 * with add-or-replace, lookup and remove keyed on the lowercase form of the address.
 */
using System;
using System.Collections.Generic;
using IpPbx.DCF.Provisioning.Model;

namespace RenviLix.RestServices
{
    public sealed class SipConfigurationCache
    {
        /// <summary>
        /// Lazy creates the single instance on first access, and only once even when threads race.
        /// </summary>
        public static SipConfigurationCache Instance => lazyInit.Value;

        private static readonly Lazy<SipConfigurationCache> lazyInit = new Lazy<SipConfigurationCache>(() => new SipConfigurationCache());

        public void AddOrReplaceSipConfiguration(string macAddress, List<SipConfiguration> sipConfigurations)
        {
            // Lowercasing makes "AA:BB" and "aa:bb" the same key. The list reference is stored as
            // given, not copied.
            sipConfigurationDict[macAddress.ToLowerInvariant()] = sipConfigurations;
        }

        public bool TryGetSipConfiguration(string macAddress, out List<SipConfiguration> sipConfigurations)
        {
            return sipConfigurationDict.TryGetValue(macAddress.ToLowerInvariant(), out sipConfigurations);
        }

        public bool RemoveSipConfigurations(string macAddress)
        {
            return sipConfigurationDict.Remove(macAddress.ToLowerInvariant());
        }

        private readonly Dictionary<string, List<SipConfiguration>> sipConfigurationDict = new Dictionary<string, List<SipConfiguration>>();
    }
}
