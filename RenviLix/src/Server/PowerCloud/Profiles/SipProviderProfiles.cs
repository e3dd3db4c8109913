/*
 * Passes each provider profile from a PowerCloud list to
 * DMProviderProfiles.AddProviderProfileFromPowerCloud, one call per profile, under a class-wide
 * write lock so imports do not overlap. An exception stops the remaining profiles; it is traced
 * and not rethrown, and the lock is released in finally.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Threading;
using static SWConfigDataSharedLib.Tracing.STraceInfo;

namespace RenviLix.Server.PowerCloud.Profiles
{
    internal class SipProviderProfiles
    {
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.TSysMgr, typeof(LicenseManager));

        private static readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        internal static void ImportListFromPowerCloud(SipProviderProfileInfoList list)
        {
            _lock.EnterWriteLock();
            try
            {
                var dm = new DMProviderProfiles();

                foreach(var profile in list.ProviderProfiles)
                {
                    // PortBundleType is passed as its integer value.
                    dm.AddProviderProfileFromPowerCloud(ClassTrace, profile.ProviderID, profile.ProviderName, (int)profile.PortBundleType, profile.ProfileType, profile.Node);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(ImportListFromPowerCloud), "Processing new sip provider profiles failed! with '{0}", e.Message);
                ClassTrace.TraceException(e);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
