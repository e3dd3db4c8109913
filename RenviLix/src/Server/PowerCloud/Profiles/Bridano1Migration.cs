/*
 * Moves users off feature profiles that are no longer in the valid set and onto fixed replacement
 * profiles, choosing the target by a key found inside the old profile's name. It loads all feature
 * profiles and resolves each key in AlnrNames to the ID of the profile whose Name equals the
 * mapped value, stopping early if no key resolves. Each deprecated profile that still has users is
 * then matched against the resolved keys, and ReplaceFeatureProfile reassigns its users.
 * Replacement errors are traced rather than thrown, and a warning is traced when users remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.PowerCloud.Profiles
{
    internal class Bridano1Migration
    {
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.m14_PowerCloud, typeof(Bridano1Migration));

        /// <summary>
        /// Each key is searched for as a substring of old profile names; its value must exactly
        /// equal an existing profile's Name for that key to be used as a target.
        /// </summary>
        public static readonly Dictionary<string, string> AlnrNames = new Dictionary<string, string>
        {
            {"alnr21292", "BRIDANO Velvodex M alnr21292"},
            {"alnr21294", "BRIDANO Velvodex M m. Lotus Notes alnr21294"},

            {"alnr21293", "BRIDANO Velvodex L alnr21293"},
            {"alnr26211", "BRIDANO Velvodex L m. VisualContacts alnr26211"},
            {"alnr26212", "BRIDANO Velvodex L m. DatevPro alnr26212"},
            {"alnr21295", "BRIDANO Velvodex L m. Lotus Notes alnr21295"},
        };

        internal static void MoveMilaBexUsers(ICollection<string> validFeatureProfileNames)
        {
            var dmFp = new DMFeatureProfiles();
            var fpDs = new DataSetFeatureProfile();
            var usDa = new UserDataAdapter();
            
            dmFp.fillDataSetAll(ref fpDs);

            // A profile counts as deprecated when its Name is absent from the given collection, so
            // the replacement targets themselves count as deprecated unless the caller lists them.
            var deprecatedFeatureProfiles = fpDs.FeatureProfile.Where(x => !validFeatureProfileNames.Contains(x.Name)).ToList();
            var apiProfileMap = new Dictionary<string, int>();
            foreach (var alnrName in AlnrNames)
            {
                // If no profile has this exact name, the key is left out of the map and users
                // whose profile carries it are not moved.
                var profile = fpDs.FeatureProfile.FirstOrDefault(x => x.Name.Equals(alnrName.Value));
                if (profile != null)
                    apiProfileMap[alnrName.Key] = profile.FeatureProfileID;
            }

            if (apiProfileMap.Count == 0)
            {
                ClassTrace.Trace("MoveMilaBexUsers", "No BRIDANO1 Migration");
                return;
            }

            // With only some targets found, migration still goes ahead for the keys that resolved.
            if (apiProfileMap.Count < AlnrNames.Count)
            {
                ClassTrace.TraceWarning("MoveMilaBexUsers", "There are missing featrue profiles!");
            }

            foreach (var deprecatedProfile in deprecatedFeatureProfiles)
            {
                if (deprecatedProfile.Name.Equals("Deactivated") || deprecatedProfile.Name.Equals("Empty") )
                    continue;

                // Profiles with no users are skipped.
                if (usDa.CountUsersWithFeatureProfile(deprecatedProfile.FeatureProfileID) == 0)
                    continue;

                ClassTrace.Trace("MoveMilaBexUsers", "Check Profile: {0}", deprecatedProfile.Name);

                // For each key the Name is tested first, then the DisplayName, before moving to
                // the next key. For example, a profile named "X alnr21293" sends its users to
                // "BRIDANO Velvodex L alnr21293".
                foreach (var apiProfile in apiProfileMap)
                {
                    if (deprecatedProfile.Name.Contains(apiProfile.Key))
                    {
                        ClassTrace.Trace("MoveMilaBexUsers", "Move Users from profile (name) {0} to profile {1}", deprecatedProfile.Name, AlnrNames[apiProfile.Key]);
                        try
                        {
                            usDa.ReplaceFeatureProfile(deprecatedProfile.FeatureProfileID, apiProfile.Value);
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceWarning("ImportListFromPowerCloud", "Replacement failed: {0}", ex.Message);
                        }
                        // Leaves the key loop after the first match even if the replacement threw,
                        // so no other key is tried for this profile.
                        break;
                    }

                    if (deprecatedProfile.DisplayName.Contains(apiProfile.Key))
                    {
                        ClassTrace.Trace("MoveMilaBexUsers", "Move Users from profile (display name) {0} to profile {1}", deprecatedProfile.DisplayName, AlnrNames[apiProfile.Key]);
                        try
                        {
                            usDa.ReplaceFeatureProfile(deprecatedProfile.FeatureProfileID, apiProfile.Value);
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceWarning("ImportListFromPowerCloud", "Replacement failed: {0}", ex.Message);
                        }
                        break;
                    }
                }

                // Recounting picks up profiles that matched no key or whose replacement failed.
                if (usDa.CountUsersWithFeatureProfile(deprecatedProfile.FeatureProfileID) > 0)
                {
                    ClassTrace.TraceWarning("MoveMilaBexUsers", "There are still users in featrue profile: {0}", deprecatedProfile.Name);
                }
            }
        }
    }
}
