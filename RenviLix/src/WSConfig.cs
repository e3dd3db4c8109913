/*
 * Keeps a sorted list of accepted client version strings for each client type. Each list is built
 * on first use and cached. Helpers return a list as an array or as one comma-joined string. Each
 * list is built once under a write lock and then served through a read lock, so all callers share
 * one instance per type. The class also compares the database clock with the local clock, logging
 * an event or throwing when they drift apart. It also reads a maintenance connection from the
 * registry and returns null when that fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SWConfigDataSharedLib.Tracing;
using IpPbxSrvRCW;
using SWConfigDataSharedLib.Globalization;
using System.Security.Cryptography;
using System.Text;
using IpPbx.Cloud.RegistrationApi.Model;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SWConfigDataSharedLib.Config;
using RenviLix.WebSockets;
using System.Threading;

namespace RenviLix
{
    public class WSConfig
    {
        /// <summary>
        /// Guards the lazy version cache; reads of the dictionary take the read lock and
        /// initialisation takes the write lock.
        /// </summary>
        private static ReaderWriterLockSlim initVersionLock = new ReaderWriterLockSlim();
        private static Dictionary<ClientType, SortedList<string, Version>> versions =
            new Dictionary<ClientType, SortedList<string, Version>>();
        /// <summary>
        /// Chooses which hard-coded version set GetSupportedClientVersions builds.
        /// </summary>
        public enum ClientType { PhoneClient, AdminClient, ServerClient };

        /// <summary>
        /// Returns false when the type has no list yet. The read lock is released before returning,
        /// which matters because the caller then takes the write lock, and a ReaderWriterLockSlim
        /// with its default no-recursion policy throws if a thread holding the read lock enters the
        /// write lock.
        /// </summary>
        private static bool TryGetCachedVersions(ClientType type, out SortedList<string, Version> list)
        {
            initVersionLock.EnterReadLock();
            try
            {
                return versions.TryGetValue(type, out list);
            }
            finally
            {
                initVersionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns the cached list for the type and builds it on first use. Every caller gets the
        /// same instance, so adding to or removing from the returned list changes the result for
        /// all later callers.
        /// </summary>
        public static SortedList<string, Version> GetSupportedClientVersions(ClientType type)
        {
            // Read-locked fast path: once a type is present its list is only read from then on.
            SortedList<string, Version> cached;
            if (!TryGetCachedVersions(type, out cached))
            {
                initVersionLock.EnterWriteLock();
                try
                {
                    // Check if somebody else has initialized the list
                    if (!versions.ContainsKey(type))
                    {
                        // SortedList.Add throws ArgumentException on a duplicate key, so each case
                        // must list distinct versions. A ClientType value outside the three cases
                        // below gets a list holding only the running assembly's version.
                        SortedList<string, Version> l = new SortedList<string, Version>();
                        switch (type)
                        {
                            case ClientType.AdminClient:
                                // this is the minimum supported version for AdminClients
                                Version v1222 = new Version(12, 2, 0, 1);
                                l.Add(v1222.ToString(), v1222);
                                
                                Version v1223 = new Version(12, 2, 0, 2);
                                l.Add(v1223.ToString(), v1223);
                                
                                Version v123 = new Version(12, 3, 0, 1);
                                l.Add(v123.ToString(), v123);
                                
                                Version v124 = new Version(12, 4, 0, 1);
                                l.Add(v124.ToString(), v124);

                                Version v126 = new Version(12, 6, 0, 1);
                                l.Add(v126.ToString(), v126);
                                
                                Version v127 = new Version(12, 7, 0, 1);
                                l.Add(v127.ToString(), v127);

                                break;
                            case ClientType.ServerClient:
                                // this is the minimum supported version for Phones accessing the server
                                Version v113238 = new Version(11, 38, 0, 32);
                                l.Add(v113238.ToString(), v113238);
                                
                                Version v1222SC = new Version(12, 2, 0, 1);
                                l.Add(v1222SC.ToString(), v1222SC);

                                Version v1223SC = new Version(12, 2, 0, 2);
                                l.Add(v1223SC.ToString(), v1223SC);
                                
                                Version v123SC = new Version(12, 3, 0, 1);
                                l.Add(v123SC.ToString(), v123SC);
                                
                                Version v124SC = new Version(12, 4, 0, 1);
                                l.Add(v124SC.ToString(), v124SC);

                                Version v126SC = new Version(12, 6, 0, 1);
                                l.Add(v126SC.ToString(), v126SC);
                                
                                Version v127SC = new Version(12, 7, 0, 1);
                                l.Add(v127SC.ToString(), v127SC);

                                break;
                            case ClientType.PhoneClient:
                                // this includes all the Phone versions which are working up to now
                                // the interim versions are not used (11.0.32.19), but they are maintanined here
                                // for backward compatibility. They can be removed in the next CDS version 

                                Version v100011 = new Version(10, 0, 0, 11);
                                l.Add(v100011.ToString(), v100011);

                                Version v100012 = new Version(10, 0, 0, 12);
                                l.Add(v100012.ToString(), v100012);

                                Version v1020013 = new Version(10, 20, 0, 13);
                                l.Add(v1020013.ToString(), v1020013);

                                Version v1020014 = new Version(10, 20, 0, 14);
                                l.Add(v1020014.ToString(), v1020014);

                                Version v1030014 = new Version(10, 30, 0, 14);
                                l.Add(v1030014.ToString(), v1030014);

                                Version v1030015 = new Version(10, 30, 0, 15);
                                l.Add(v1030015.ToString(), v1030015);

                                Version v1040015 = new Version(10, 40, 0, 15);
                                l.Add(v1040015.ToString(), v1040015);

                                Version v1040017 = new Version(10, 40, 0, 17);
                                l.Add(v1040017.ToString(), v1040017);

                                Version v1100025 = new Version(11, 0, 0, 25);
                                l.Add(v1100025.ToString(), v1100025);

                                Version v1110025 = new Version(11, 10, 0, 25);
                                l.Add(v1110025.ToString(), v1110025);

                                Version v1115025 = new Version(11, 15, 0, 25);
                                l.Add(v1115025.ToString(), v1115025);

                                Version v1120025 = new Version(11, 20, 0, 25);
                                l.Add(v1120025.ToString(), v1120025);

                                Version v1121025 = new Version(11, 21, 0, 25);
                                l.Add(v1121025.ToString(), v1121025);

                                Version v11250025 = new Version(11, 25, 0, 32);
                                l.Add(v11250025.ToString(), v11250025);

                                Version v11300032 = new Version(11, 30, 0, 32);
                                l.Add(v11300032.ToString(), v11300032);

                                Version v11310032 = new Version(11, 31, 0, 32);
                                l.Add(v11310032.ToString(), v11310032);

                                Version v11320032 = new Version(11, 32, 0, 32);
                                l.Add(v11320032.ToString(), v11320032);

                                Version v11350032 = new Version(11, 35, 0, 32);
                                l.Add(v11350032.ToString(), v11350032);

                                Version v11380032 = new Version(11, 38, 0, 32);
                                l.Add(v11380032.ToString(), v11380032);

                                Version v122 = new Version(12, 2, 0, 1);
                                l.Add(v122.ToString(), v122);

                                Version v1223PC = new Version(12, 2, 0, 2);
                                l.Add(v1223PC.ToString(), v1223PC);
                                
                                Version v123PC = new Version(12, 3, 0, 1);
                                l.Add(v123PC.ToString(), v123PC);
                                
                                Version v124PC = new Version(12, 4, 0, 1);
                                l.Add(v124PC.ToString(), v124PC);

                                Version v126PC = new Version(12, 6, 0, 1);
                                l.Add(v126PC.ToString(), v126PC);

                                Version v127PC = new Version(12, 7, 0, 1);
                                l.Add(v127PC.ToString(), v127PC);
                                break;
                        }
                        Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                        if (!l.ContainsKey(currentVersion.ToString()))
                        {
                            l.Add(currentVersion.ToString(), currentVersion);
                        }

                        // Published only after the list is complete, so a reader never
                        // sees a half-filled list.
                        versions.Add(type, l);
                    }
                    // Read under the write lock once the list is known to be present.
                    cached = versions[type];
                } finally
                {
                    initVersionLock.ExitWriteLock();
                }
            }
            return cached;
        }

        /// <summary>
        /// Copies the keys into an array in the list's sorted order. GetSupportedClientVersions is
        /// called twice, but both calls return the same cached list, so the array length matches
        /// the number of keys enumerated.
        /// </summary>
        public static string[] GetSupportedClientVersionsStrings(ClientType type)
        {
            string[] versionList = new string[GetSupportedClientVersions(type).Keys.Count];
            int index = 0;
            foreach (string version in GetSupportedClientVersions(type).Keys)
            {
                versionList[index++] = version;
            }

            return versionList;
        }

        public static string GetSupportedClientVersionsString(ClientType type)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(GetSupportedClientVersions(type).Keys.Count * 16);
            foreach (string version in GetSupportedClientVersions(type).Keys)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(version);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares the database's UTC time with the local UTC clock and acts on the absolute gap.
        /// Above 5 minutes it logs an error event and throws; above 60 seconds it logs only a
        /// warning event. Example: a database 90 s ahead gives a warning, while one 6 minutes
        /// behind is made positive and gives the error and the exception. The traced time and the
        /// compared time come from two separate GetNowUTC calls.
        /// </summary>
        public static void CheckDBTime(STraceInfo traceInfo)
        {

            LanvaNex.Datamanager.DMIppbxServer dmIppbxServer = new LanvaNex.Datamanager.DMIppbxServer();
            traceInfo.TraceInfo("CheckDBTime", "DBTime: {0}, ServerTime: {1}", dmIppbxServer.GetNowUTC(), DateTime.UtcNow);
            // Subtract gives a negative span when the database clock is behind. Taking the
            // absolute milliseconds on the next line lets one pair of thresholds cover both
            // directions.
            TimeSpan ts = dmIppbxServer.GetNowUTC().Subtract(DateTime.UtcNow);
            ts = TimeSpan.FromMilliseconds(Math.Abs(ts.TotalMilliseconds));
            // Checked first, so a gap over 5 minutes throws before the warning branch and logs one
            // event rather than two.
            if (ts > TimeSpan.FromMinutes(5))
            {
                SWConfigDataSharedLib.Tracing.SEventLog.Log(0, System.Diagnostics.EventLogEntryType.Error,
                    SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.DBTimeDiffTooHigh
                    , ts.ToString());
                throw new SWConfigDataSharedLib.Exceptions.SSystemException("Systemtime not synchron between VelvodexServer and SQLServer");
            }
            if (ts > TimeSpan.FromSeconds(60))
            {
                SWConfigDataSharedLib.Tracing.SEventLog.Log(0, System.Diagnostics.EventLogEntryType.Warning,
                    SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.DBTimeDiffTooHigh
                    , ts.ToString());
            }
        }

        /// <summary>
        /// Shared trace source for the static methods of this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WConfigDataService, typeof(WSConfig));

        /// <summary>
        /// Reads connection settings from the registry using the two names passed to FromRegistry.
        /// Any exception is traced as a warning, with the stack only when verbose tracing is on,
        /// and then swallowed, so callers must expect null.
        /// </summary>
        public static SDBConnection GetMaintenanceConnection()
        {
            try
            {
                return (SDBConnection.FromRegistry("CDSMaintenanceAccessKey", "DBMaintenanceData"));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceWarning("GetMaintenanceConnection", "{0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex);
                }
            }
            return null;
        }
    }
}
