/*
 * Writes dial-prefix and time-zone settings from the task parameters into the default location
 * record of the config data store, and creates that record when no default location is found.
 * ValidateParameter checks the parameters first. DoWork then connects through a LibManager,
 * filters the location enumeration for the default entry, fills a new or existing LocationEntry,
 * and saves it with Update. If the "IpPbxSrv" service is not installed, validation returns true
 * without checking and DoWork only logs and returns. In a container installation, an existing
 * default location is left untouched.
 */
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataSharedLib.Exceptions;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class LocationConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// True only when the ContainerInstallation parameter is present and its string form is
        /// exactly "true". The comparison is case-sensitive, so "True" or "1" give false.
        /// </summary>
        private bool IsContainerInstallation
        {
            get
            {
                if (IsParameterPresent("ContainerInstallation", true))
                {
                    if (Parameters["ContainerInstallation"].ToString() == "true")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");
            // Every check is combined with &=, which never short-circuits. Each later check still
            // runs and logs its own failure after an earlier one has failed.
            bool result;
            if (!IpPbxServices.IsInstalled("IpPbxSrv"))
            {
                result = true;
            }
            else
            {
                result = true;
                result &= base.ValidateParameter();
                // Country code must be numeric within 0 to 999.
                result &= IsParameterNumeric("LocationCountryCode", 0, 999, false);
                result &= IsParameterNumeric("LocationAreaCode", false);
                result &= IsParameterNumeric("LocationInternationalCallPrefix", false);
                result &= IsParameterNumeric("LocationLongDistanceCallPrefix", false);
                // Prefixes 1 to 10 are numbered from 1 and are validated only if present. A
                // missing number in the middle is not an error.
                for (int i = 1; i <= 10; i++)
                {
                    string name = string.Format(CultureInfo.InvariantCulture, "LocationPublicLineAccessPrefix{0}", i);
                    if (IsParameterPresent(name, true))
                    {
                        result &= IsParameterNumeric(name);
                    }
                }
                // Prefix 1 is checked again outside the loop because DoWork always uses its value
                // as the default public access prefix.
                result &= IsParameterNumeric("LocationPublicLineAccessPrefix1", false);
                result &= IsParameterPresent("LocationTimeZone", false);
                // The time-zone lookup runs only when all earlier checks passed. A failed lookup
                // is logged but does not change the result, while DoWork treats an unknown
                // non-empty ID as fatal.
                if (result)
                {
                    string timeZoneID = (string)Parameters["LocationTimeZone"];
                    try
                    {
                        TimeZoneInfo.FindSystemTimeZoneById(timeZoneID);
                    }
                    catch (TimeZoneNotFoundException ex)
                    {
                        LogException(TraceEventType.Information, ex, "Time zone '{0}' not found. Will use time zone of current user", timeZoneID);
                    }
                }
                LogMessage(TraceEventType.Information, "done, result={0}", result);
            }
            return result;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");
            if (!IpPbxServices.IsInstalled("IpPbxSrv"))
            {
                LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbxSrv");
                return;
            }
            LibManager libManager = null;
            try
            {
                // A connection failure is logged and ends the task without throwing, so setup goes
                // on with nothing written.
                libManager = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"], "", "");
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                return;
            }
            // Becomes true only when the default-location filter ran and MoveNext produced an
            // entry. An exception here leaves it false.
            bool defaultLocationFound = false;
            LocationEnum locationEnum = null;
            try
            {
                locationEnum = libManager.GetLocationEnum();
                LogMessage(TraceEventType.Verbose, "Get default location from CDS");
                locationEnum.ExecuteFilterDefaultLocation();
                defaultLocationFound = locationEnum.MoveNext();
            }
            catch (SConfigDataException ex)
            {
                LogException(TraceEventType.Information, ex, "Default location could not be determined");
            }
            catch (SConfigException ex)
            {
                LogException(TraceEventType.Information, ex, "Default location could not be determined");
            }
            LocationEntry locationEntry = null;
            // Lookup failures are logged, not thrown, so they are treated like a missing default
            // location and a new one is created if the location enum was obtained.
            if (!defaultLocationFound)
            {
                if (locationEnum == null)
                {
                    // Reached when GetLocationEnum itself failed. Without the enumeration there is
                    // no collection to add a new entry to.
                    throw new IpPbxConfigTaskException("Location enum not present");
                }
                LogMessage(TraceEventType.Information, "Default location not found. A new one will be created");
                locationEntry = new LocationEntry();
                // This resource name can be replaced just below by a non-empty LocationName
                // parameter.
                locationEntry.Name = Properties.Resources.DefaultLocationName;
            }
            else
            {
                LogMessage(TraceEventType.Information, "Default location found");
                if (IsContainerInstallation)
                {
                    LogMessage(TraceEventType.Information, "Default location will NOT be updated because we are running inside a container");
                    // Returns before any property is written, so the stored location keeps its
                    // current values.
                    return;
                }
                LogMessage(TraceEventType.Information, "Default location properties will be updated");
                // locationEnum can be null only if GetLocationEnum threw, but then defaultLocationFound stays
                // false, so this branch is not reached in that case.
                if (locationEnum == null)
                {
                    throw new IpPbxConfigTaskException("Location enum not present");
                }
                // The entry at the position MoveNext reached, which is the first match of the
                // default filter.
                locationEntry = locationEnum.GetCurrentObject();
            }
            if (IsParameterPresent("LocationName"))
            {
                string locationName = (string)Parameters["LocationName"];
                // A null or empty LocationName keeps the existing name, or the resource name for a
                // new entry.
                if (!string.IsNullOrEmpty(locationName))
                {
                    locationEntry.Name = locationName;
                }
            }
            locationEntry.AreaCode = (string)Parameters["LocationAreaCode"];
            locationEntry.CountryCode = (string)Parameters["LocationCountryCode"];
            locationEntry.InternationalCallPrefix = (string)Parameters["LocationInternationalCallPrefix"];
            locationEntry.LongDistCallPrefix = (string)Parameters["LocationLongDistanceCallPrefix"];
            // The prefix list is cleared and rebuilt from the parameters. For example, if only
            // prefixes 1, 2 and 5 are present, the new collection holds three entries in that
            // order.
            locationEntry.PublicAccessPrefixEntryCollection.RemoveAll();
            for (int i = 1; i <= 10; i++)
            {
                string locationPublicLineAccessPrefixParameterName = string.Format(CultureInfo.InvariantCulture, "LocationPublicLineAccessPrefix{0}", i);
                if (IsParameterPresent(locationPublicLineAccessPrefixParameterName, true))
                {
                    PublicAccessPrefixEntry publicAccessPrefixEntry = new PublicAccessPrefixEntry();
                    publicAccessPrefixEntry.Prefix = (string)Parameters[locationPublicLineAccessPrefixParameterName];
                    locationEntry.PublicAccessPrefixEntryCollection.Add(publicAccessPrefixEntry);
                }
            }
            // Always set from prefix 1, whether or not that prefix was also added to the
            // collection above.
            locationEntry.DefaultPublicAccessPrefix = (string)Parameters["LocationPublicLineAccessPrefix1"];
            // When LocationTimeZone is absent, SystemTimeZoneID is not assigned and keeps whatever
            // value the entry already had.
            if (IsParameterPresent("LocationTimeZone"))
            {
                string timeZoneId = (string)Parameters["LocationTimeZone"];
                if (string.IsNullOrEmpty(timeZoneId))
                {
                    // An empty ID falls back to the local machine's time zone, so the lookup below
                    // succeeds for it.
                    timeZoneId = TimeZoneInfo.Local.Id;
                    LogMessage(TraceEventType.Information, "No timezone for default location defined, using current user's time zone '{0}'", timeZoneId);
                }
                try
                {
                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                    LogMessage(TraceEventType.Information, "Default location timezone: {0}", timeZoneInfo.DisplayName);
                }
                catch (TimeZoneNotFoundException exception)
                {
                    LogException(TraceEventType.Error, exception, "Time zone '{0}' not found. Cannot continue", timeZoneId);
                    // Rethrowing aborts the task before Update, so the store is not modified.
                    throw;
                }
                locationEntry.SystemTimeZoneID = timeZoneId;
            }
            try
            {
                if (!defaultLocationFound)
                {
                    // A new entry must join PrimaryCollection before Update to be saved. An
                    // existing entry was changed in place and is saved by Update alone.
                    locationEnum.PrimaryCollection.Add(locationEntry);
                }
                locationEnum.Update();
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Could not write default location parameter");
                // A failed save of an existing location is tolerated, but a failed first-time
                // creation is rethrown to stop setup.
                if (defaultLocationFound)
                {
                    LogMessage(TraceEventType.Error, "Modifying default location failed. Proceed with setup because error is not fatal during update.");
                    return;
                }
                LogMessage(TraceEventType.Error, "Modifying default location failed. Do no proceed with setup because error is fatal during first setup.");
                throw;
            }
            // When the enumeration holds exactly one location, that single entry is explicitly
            // flagged as the default location.
            if (locationEnum.Count() == 1)
            {
                locationEnum.PrimaryCollection[0].SetAsDefaultLocation();
                LogMessage(TraceEventType.Information, "Default location set: {0} ({1})", locationEnum.PrimaryCollection[0].Name, locationEnum.PrimaryCollection[0].LocationID);
            }
            LogMessage(TraceEventType.Information, "finished");
        }
    }
}
