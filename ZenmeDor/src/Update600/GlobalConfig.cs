/*
 * Copies PBX settings from a single-row source dataset into the new configuration server through
 * the enumerators and item stores that LibManager hands out, and records progress in an
 * UpdateReport. createGlobalConfigEntry fills a GlobalConfigEntry column by column and passes the
 * non-deliverable number back through its ref parameter. SetUndeliverableNumber links that number
 * to the default location, so it only succeeds once createDefaultLocation has stored a default
 * location and the number exists among the internal numbers. createDefaultAccessProfiles adds the
 * standard access profiles and stores the one matching the source permission as the default.
 * addVelvodexWareAdministrators gives every role a member for the local administrators group. The
 * three create methods share the rule that the source GlobalConfig table must hold exactly one
 * row.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;

using SWConfigDataSharedLib.Entities;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataClientLib;

using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.AccessProfiles;
using SWConfigDataClientLib.Proxies.Codec;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.CallType;
using SWConfigDataClientLib.Proxies.ProviderRates;
using SWConfigDataClientLib.Proxies.Trunk;

using ZenmeDor.DataManager._501;
using ZenmeDor.Properties;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;

using SWConfigDataClientLib.Proxies.Security;

#endregion


namespace ZenmeDor.Update600
{
    /// <summary>
    /// Transfers the global configuration, the default location and the default access profiles
    /// from the source database to the new server database.
    /// </summary>
    class GlobalConfig
    {
        
        /// <summary>
        /// Source dataset; the create methods read only its GlobalConfig row, and
        /// createGlobalConfigEntry also reads the Gateways rows.
        /// </summary>
        private DataSet501 ds;
        /// <summary>
        /// Supplies the enumerators and item stores through which every change reaches the target
        /// database.
        /// </summary>
        private LibManager m_LibManager;
        /// <summary>
        /// Collects the Info, Warning and Error lines that the methods below add about what was
        /// transferred.
        /// </summary>
        private UpdateReport m_Report;
               
        
        /// <summary>
        /// Stores the three references without checking them, so a null argument only fails when a
        /// method first uses it.
        /// </summary>
        public GlobalConfig(LibManager libManager, DataSet501 ds, UpdateReport report)
        {
            this.ds = ds;
            this.m_LibManager = libManager;
            this.m_Report = report;
        }
        
        /// <summary>
        /// Converts the data from the source database to the new server database
        /// </summary>
        public void createGlobalConfigEntry(ref string undeliverableCallNumber)
        {
            // Only SBaseException is caught here; it is traced with its summary and thrown again,
            // so the caller still sees every failure.
            try
            {
                // Application settings; only DefaultSkin is read, as the fallback when the source
                // has no skin file name.
                Settings sets = new Settings();
                // Zero or several source rows stop the method before anything is read from or
                // written to the target.
                if (ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow globalConfigRow = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];

                // Decides near the end whether the entry must be added to the collection before
                // Update, or is already in it.
                bool oldGlobalConfigEntryExists = true;
                // Read newly created global config
                GlobalConfigItems items = m_LibManager.GetGlobalConfigItems();
                // The enumerator yields the current entry; an SConfigException from
                // GetCurrentObject is taken to mean there is none, so a fresh entry is built and
                // marked for adding.
                GlobalConfigEnum cEnum = m_LibManager.GetGlobalConfigEnum();
                GlobalConfigEntry ge;
                try
                {
                    ge = cEnum.GetCurrentObject();
                }
                catch (SWConfigDataSharedLib.Exceptions.SConfigException)
                {
                    ge = new GlobalConfigEntry();
                    oldGlobalConfigEntryExists = false;
                }

                //Properties are based on invariant properties - so they are 
                //still ok 
                ge.SetDefaultValues();

                // Number range is copied before the per-column pass and assigned again further
                // down from the same row columns.
                ge.NumberRangeStart = globalConfigRow.NumberRangeStart;
                ge.NumberRangeEnd = globalConfigRow.NumberRangeEnd;

                // E-Mail defaults
                ge.SmtpWithTls = false;
                // SMTP transport is fixed at plain port 25 without TLS, whatever the source held.
                ge.SmtpPort = 25;

                //Properties based on old database
                if (globalConfigRow.IsCDRDBConnNull())
                {
                    // Each nullable column follows the same pattern: copy the value, or call the
                    // matching SetXNull so that a null in the source replaces the value
                    // SetDefaultValues put there.
                    ge.SetCDRDBConnNull();
                }
                else
                {
                    ge.CDRDBConn = globalConfigRow.CDRDBConn;
                }

                if (globalConfigRow.IsCDRFileFolderNull())
                {
                    ge.SetCDRFileFolderNull();
                }
                else
                {
                    ge.CDRFileFolder = globalConfigRow.CDRFileFolder;
                }

                if (globalConfigRow.IsChargingUnitCurrencyNull())
                {
                    ge.SetChargingUnitCurrencyNull();
                }
                else
                {
                    ge.ChargingUnitCurrency = globalConfigRow.ChargingUnitCurrency;
                }

                if (globalConfigRow.IsChargingUnitValueNull())
                {
                    ge.SetChargingUnitValueNull();
                }
                else
                {
                    ge.ChargingUnitValue = globalConfigRow.ChargingUnitValue;
                }

                if (globalConfigRow.IsDefaultPhoneCallListLenNull())
                {
                    ge.SetDefaultPhoneCallListLenNull();
                }
                else
                {
                    ge.DefaultPhoneCallListLen = globalConfigRow.DefaultPhoneCallListLen;
                }

                if (globalConfigRow.IsDefaultRedialListLenNull())
                {
                    ge.SetDefaultRedialListLenNull();
                }
                else
                {
                    ge.DefaultRedialListLen = globalConfigRow.DefaultRedialListLen;
                }

                if (globalConfigRow.IsDefaultSkinFileNameNull())
                {
                    // A missing skin name falls back to the DefaultSkin application setting
                    // instead of staying null.
                    ge.DefaultSkinFileName = sets.DefaultSkin;
                }
                else
                {
                        // A source skin name is copied unchecked, so a warning asks the
                        // administrator to verify it after the update.
                        this.m_Report.AddMessage(ReportEntryType.Warning, "Default skin cannot be checked. Please check the default skin for new users after update.");
                        ge.DefaultSkinFileName = globalConfigRow.DefaultSkinFileName;
                }

                if (globalConfigRow.IsDefaultVoiceMailFileNull())
                {
                    ge.SetDefaultVoiceMailFileNull();
                }
                else
                {
                    ge.DefaultVoiceMailFile = globalConfigRow.DefaultVoiceMailFile;
                }

                // Copied without a null check, unlike the optional columns around it.
                ge.FirmwareUpdateEnabled = globalConfigRow.FirmwareUpdateEnabled;

                if (globalConfigRow.IsFTPFirmwarePathNull())
                {
                    ge.SetFTPFirmwarePathNull();
                }
                else
                {
                    ge.FTPFirmwarePath = globalConfigRow.FTPFirmwarePath;
                }

                if (globalConfigRow.IsFTPPasswordNull())
                {
                    ge.SetFTPPasswordNull();
                }
                else
                {
                    // The source keeps the FTP password as an encrypted hex string; it is
                    // decrypted here and assigned to the property that takes the decrypted form.
                    ge.FTPPasswordDecrypted = SCrypt.DecryptFromHex(globalConfigRow.FTPPassword);
                }

                if (globalConfigRow.IsFTPServerNameNull())
                {
                    ge.SetFTPServerNameNull();
                }
                else
                {
                    ge.FTPServerName = globalConfigRow.FTPServerName;
                }

                if (globalConfigRow.IsFTPUserNameNull())
                {
                    ge.SetFTPUserNameNull();
                }
                else
                {
                    ge.FTPUserName = globalConfigRow.FTPUserName;
                }

                // Copied without a null check.
                ge.HiddenCDRNumberDigits = globalConfigRow.HiddenCDRNumberDigits;

                if (globalConfigRow.IsHoldMusicFileNull())
                {
                    ge.SetHoldMusicFileNull();
                }
                else
                {
                    ge.HoldMusicFile = globalConfigRow.HoldMusicFile;
                }

                if (globalConfigRow.IsHoldmusicVolumeNull())
                {
                    ge.SetHoldmusicVolumeNull();
                }
                else
                {
                    ge.HoldmusicVolume = globalConfigRow.HoldmusicVolume;
                }

                if (globalConfigRow.IsLastCallIdNull())
                {
                    // LastCallId is also written to GlobalConfigItems under the Server and
                    // StandByServer keys; with a null source the values are 0 and 3.
                    items.WriteGlobalConfigItem("Server", "GlobalConfig", "LastCallId", 0);

                    items.WriteGlobalConfigItem("StandByServer", "GlobalConfig", "LastCallId", 3);

                    ge.SetLastCallIdNull();
                }
                else
                {
                    items.WriteGlobalConfigItem("Server", "GlobalConfig", "LastCallId", globalConfigRow.LastCallId);

                    // With a source value both keys are written as well: a source LastCallId of
                    // 5021 gives Server 5021 and StandByServer the fixed 1000000000.
                    items.WriteGlobalConfigItem("StandByServer", "GlobalConfig", "LastCallId", 1000000000);

                    ge.LastCallId = globalConfigRow.LastCallId;
                }

                if (globalConfigRow.IsLastCDRFileIdNull())
                {
                    ge.SetLastCDRFileIdNull();
                }
                else
                {
                    ge.LastCDRFileId = globalConfigRow.LastCDRFileId;
                }

                // Copied without a null check.
                ge.LCREnabled = globalConfigRow.LCREnabled;

                if (globalConfigRow.IsLCROwnProviderRateIdNull())
                {
                    ge.SetLCROwnProviderRateIdNull();
                }
                else
                {
                    ge.LCROwnProviderRateId = globalConfigRow.LCROwnProviderRateId;
                }

                // The integer column is cast straight to the enum; C# allows the cast for any
                // integer, so an undefined value passes through unchecked. The same holds for the
                // casts to LoginDeviceType and SIPAuthMode below.
                ge.LogCDRMode = (SLogCDRMode)globalConfigRow.LogCDRMode;

                ge.LoginDeviceType = (LoginDeviceType)globalConfigRow.LoginDeviceType;

                if (globalConfigRow.IsMailServerNull())
                {
                    ge.SetMailServerNull();
                }
                else
                {
                    ge.MailServer = globalConfigRow.MailServer;
                }

                if (globalConfigRow.IsMaxCDRFileSizeNull())
                {
                    ge.SetMaxCDRFileSizeNull();
                }
                else
                {
                    ge.MaxCDRFileSize = globalConfigRow.MaxCDRFileSize;
                }

                if (globalConfigRow.IsNonDeliverableNumberNull())
                {
                    ge.SetNonDeliverableNumberNull();
                }
                else
                {
                    ge.NonDeliverableNumber = globalConfigRow.NonDeliverableNumber;
                }

                ge.NumberRangeEnd = globalConfigRow.NumberRangeEnd;

                ge.NumberRangeStart = globalConfigRow.NumberRangeStart;

                if (globalConfigRow.IsRecordingCodecNull())
                {
                    // The source RecordingCodec column feeds the voicemail recording codec; a null
                    // clears it.
                    ge.SetVoiceMailRecCodecNull();
                }
                else
                {
                    ge.VoiceMailRecCodec = globalConfigRow.RecordingCodec;
                }

                ge.SIPAuthMode = (SIPAuthMode)globalConfigRow.SIPAuthMode;

                // SMTP authentication is switched off and its user and password cleared, so no
                // SMTP credentials come across from the source.
                ge.SetSMTPPasswordNull();
                ge.SetSMTPUserNull();
                ge.UseSMTPAuthentication = false;


                ge.VoicemailRetrievalDefaultSSL = globalConfigRow.VoicemailRetrievalDefaultSSL;

                if (globalConfigRow.IsVoiceMailSenderAddressNull())
                {
                    ge.SetVoiceMailSenderAddressNull();
                }
                else
                {
                    ge.VoiceMailSenderAddress = globalConfigRow.VoiceMailSenderAddress;
                }

                // Recording settings come from the first gateway row whose RecAll, RecCodec and
                // RecEnabled are all non-null; if no row qualifies, ge keeps the recording values
                // from SetDefaultValues.
                foreach (DataSet501.GatewaysRow gateway in ds.Gateways.Rows)
                {
                    if (!gateway.IsRecAllNull() && !gateway.IsRecCodecNull() && !gateway.IsRecEnabledNull())
                    {
                        
                        ge.RecAll = gateway.RecAll;

                        // The integer codec column is cast directly to RecordingCodec without a
                        // range check.
                        ge.RecCodec = (RecordingCodec)gateway.RecCodec;

                        // After the three required fields, each optional field is copied only when
                        // non-null; the auto-number list has commas turned into semicolons, so
                        // "100,101" becomes "100;101".
                        ge.RecEnabled = gateway.RecEnabled;
                        
                        // Update Version 1.8.2 Bug SD8795
                        if (!gateway.IsRecAutoNumbersNull())
                            ge.RecAutoNumbers = gateway.RecAutoNumbers.Replace(",", ";");

                        if (!gateway.IsRecDirectionNull())
                            ge.RecDirections = (SRecDirection)gateway.RecDirection;

                        if (!gateway.IsRecDTMFOffNull())
                            ge.RecDTMFOff = gateway.RecDTMFOff;

                        if (!gateway.IsRecDTMFOnNull())
                            ge.RecDTMFOn = gateway.RecDTMFOn;

                        if (!gateway.IsRecFolderNull())
                            ge.RecFolder = gateway.RecFolder;

                        // Stops at the first qualifying gateway, so later gateways never override
                        // its settings.
                        break;
                    }
                }

                // Hands the number to the caller for SetUndeliverableNumber; a null source gives
                // "", which that method treats as nothing configured.
                if (!globalConfigRow.IsNonDeliverableNumberNull())
                {
                    undeliverableCallNumber = globalConfigRow.NonDeliverableNumber;
                }
                else
                {
                    undeliverableCallNumber = "";
                }


                // Only an entry built above is added; an existing entry already belongs to the
                // enumerator's collection.
                if (!oldGlobalConfigEntryExists)
                {
                    cEnum.PrimaryCollection.Add(ge);
                }

                // Update stores the entry, then FreeForReuse releases the enumerator, so cEnum
                // must not be used after it.
                cEnum.Update();
                cEnum.FreeForReuse();
                m_Report.AddMessage(ReportEntryType.Info,"PBXConfiguration updated");
                   
            }
            catch (SBaseException ex)
            {
                Trace.WriteLine("Creating GlobalConfig Failed");
                Trace.WriteLine(ex.MessageSummary);
                throw ex;
            }

        }//end createGlobalConfigEntry

       
        /// <summary>
        /// Reuses a stored location whose country code, area code, long-distance prefix and
        /// international prefix all equal the source row's, or else creates one, then stores the
        /// locations and returns the first entry of the collection.
        /// </summary>
        public LocationEntry createDefaultLocation()
        {
            
            try
            {
                if (ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }

                DataSet501.GlobalConfigRow globalConfigRow = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];
                
                Trace.TraceInformation("We have a global config row");

                // Look for existing Location entries
                 LocationEntry createdLocation = null;
                LocationEnum locationEnum = m_LibManager.GetLocationEnum();
                // Loads every stored location so the loop below can compare each one with the
                // source row.
                locationEnum.ExecuteAllFilter(new SWConfigDataClientLib.Data.OrderByList());
                // The loop has no break, so when several locations match, the last match is the
                // one kept.
                foreach (LocationEntry loc in locationEnum.PrimaryCollection)
                {
                    Trace.TraceInformation("There is already a loaction in the database");
                    if (loc.CountryCode.Equals(globalConfigRow.CountryCode)
                        && loc.AreaCode.Equals(globalConfigRow.AreaCode)
                        && loc.LongDistCallPrefix.Equals(globalConfigRow.LongDistCallPrefix)
                        && loc.InternationalCallPrefix.Equals(globalConfigRow.InternationalCallPrefix))
                    {
                        createdLocation = loc;
                        Trace.TraceInformation("And it is the default Location");

                    }

                }
                // A new location is built only when no stored location matched all four dialing
                // fields.
                if (createdLocation == null)
                {
                    Trace.TraceInformation("Creating Default Location");
                    createdLocation = new LocationEntry();

                    // The name comes from a localized resource string, so it depends on the
                    // running language.
                    createdLocation.Name = SResourceManager.Localize(SStringResources.Defaultargument);
                    Trace.TraceInformation(String.Format("Name:" + createdLocation.Name));

                    createdLocation.AreaCode = globalConfigRow.AreaCode;
                    Trace.TraceInformation(String.Format("AreaCode:" + createdLocation.AreaCode));

                    createdLocation.CountryCode = globalConfigRow.CountryCode;
                    Trace.TraceInformation(String.Format("CountryCode:" + createdLocation.CountryCode));

                    createdLocation.LongDistCallPrefix = globalConfigRow.LongDistCallPrefix;
                    Trace.TraceInformation(String.Format("LongDistCall:" + createdLocation.LongDistCallPrefix));

                    createdLocation.InternationalCallPrefix = globalConfigRow.InternationalCallPrefix;
                    Trace.TraceInformation(String.Format("InterDistCall:" + createdLocation.InternationalCallPrefix));

                    try
                    {
                        // The time zone is taken from the machine's current zone; any exception
                        // moves to the fallback below.
                        createdLocation.SystemTimeZoneID = SWConfigDataSharedLib.Globalization.TimeZoneInformation.CurrentTimeZone.Name;
                    }
                    catch (Exception)
                    {
                        // A non-empty zone list leads to the fixed fallback; an empty list throws
                        // a plain Exception, which is not an SBaseException, so the outer catch
                        // does not trace it before it leaves the method.
                        Dictionary<string, SWConfigDataSharedLib.Globalization.TimeZoneInformation> zones = SWConfigDataSharedLib.Globalization.TimeZoneInformation.EnumZones();
                        if (zones.Count > 0)
                        {
                            try {
                                // The fixed zone name is tried first; if that lookup throws, index
                                // 0 and the id "empty" are stored instead.
                                SWConfigDataSharedLib.Globalization.TimeZoneInformation defaultZone = SWConfigDataSharedLib.Globalization.TimeZoneInformation.FromSystemTimeZoneID("W. Europe Standard Time");
                                createdLocation.SystemTimeZoneID = defaultZone.Name;
                            }
                            catch
                            {
                                createdLocation.TimeZoneIndex = 0;
                                createdLocation.SystemTimeZoneID = "empty";                        
                            }
                            // The error line is added after either fallback, since neither zone
                            // was derived from the machine.
                            m_Report.AddMessage(ReportEntryType.Error, "The timezone information could not be retrieved. The timezone of Location " + createdLocation.Name + " must be configured manually.");
                        }
                        else
                        {
                            throw new Exception("No TimeZoneInformation avaiable");
                        }
                    }

                    // One public access prefix from the source row becomes both the only prefix
                    // entry and the default prefix.
                    PublicAccessPrefixEntry pap = new PublicAccessPrefixEntry();
                    pap.Prefix = globalConfigRow.PublicAccessPrefix;
                    Trace.TraceInformation(String.Format("pap.Prefix:" + pap.Prefix));

                    createdLocation.PublicAccessPrefixEntryCollection.Add(pap);
                    createdLocation.DefaultPublicAccessPrefix = pap.Prefix;
                    Trace.TraceInformation(String.Format("PAP added"));

                    // Only a newly built location is added; a matched one is already in the
                    // collection.
                    locationEnum.PrimaryCollection.Add(createdLocation);
                    Trace.TraceInformation(String.Format("Location added"));

                }
                // Update runs in both cases, so a reused location is saved again as well.
                locationEnum.Update();
                Trace.TraceInformation(String.Format("Enum Updated"));

                // Set default Location if it is the first one
                if (locationEnum.Count() == 1)
                {
                    // The first entry is marked as default only when it is the only stored
                    // location.
                    locationEnum.PrimaryCollection[0].SetAsDefaultLocation();
                }
                Trace.TraceInformation(String.Format("DefaultSet"));
                
                // The returned entry is the first in the collection; with several stored locations
                // this need not be the one matched or created above.
                createdLocation = locationEnum.PrimaryCollection[0];
                Trace.TraceInformation(String.Format("Defaultread"));

                // These report lines describe the entry actually returned, not the source row.
                m_Report.AddMessage(ReportEntryType.Info, String.Format("Location: {0} created.", createdLocation.Name));
                m_Report.AddMessage(ReportEntryType.Info, String.Format("\tCountryCode:\t{0}", createdLocation.CountryCode));
                m_Report.AddMessage(ReportEntryType.Info, String.Format("\tAreaCode:\t{0}", createdLocation.AreaCode));                
                m_Report.AddMessage(ReportEntryType.Info, String.Format("\tInternational Prefix:\t{0}", createdLocation.InternationalCallPrefix));
                m_Report.AddMessage(ReportEntryType.Info, String.Format("\tLongDistance Prefix:\t{0}", createdLocation.LongDistCallPrefix));
                m_Report.AddMessage(ReportEntryType.Info, String.Format("\tPublic Access Prefix:\t{0}", createdLocation.DefaultPublicAccessPrefix));
                try
                {
                    // The display name is best effort; a lookup failure, such as for the "empty"
                    // id, is swallowed so the method still returns.
                    m_Report.AddMessage(ReportEntryType.Info, String.Format("\tTimeZone:\t{0}", SWConfigDataSharedLib.Globalization.TimeZoneInformation.FromSystemTimeZoneID(createdLocation.SystemTimeZoneID).DisplayName));
                }
                catch
                {
                }

                return createdLocation;
               
            }
            catch (SBaseException ex)
            {
                Trace.WriteLine("Creating Default Location Failed");
                Trace.WriteLine(ex.MessageSummary);
                throw ex;
            }
       }//end createDefaultLocation

        /// <summary>
        /// Assigns the internal number for undeliverable calls to the default location
        /// </summary>
        /// <param name="number">internal number for undeliverable calls</param>
        public void SetUndeliverableNumber( string number)
        {
            try
            {
                // An empty number only adds an Info line; a null number throws at Length and
                // reaches the catch below.
                if(number.Length==0)
                {
                 m_Report.AddMessage(ReportEntryType.Info, "No internal number for undeliverable calls configured.");
                    return;
             }
            
                LocationEnum le = m_LibManager.GetLocationEnum();
                InternalNumberEnum ine = m_LibManager.GetInternalNumberEnum();
                // The filter must yield exactly one default location; otherwise an Error line is
                // added and nothing changes.
                le.ExecuteFilterDefaultLocation();
                if (le.PrimaryCollection.Count != 1)
                {
                    m_Report.AddMessage(ReportEntryType.Error, "Cannot configure internal on undeliverable calls because of missing default location.");
                    return;
                }
                // The number must match exactly one internal number; zero or several matches only
                // add an Error line.
                ine.ExecuteNumberFilter(number, new SWConfigDataClientLib.Data.OrderByList());
                if(ine.PrimaryCollection.Count !=1)
                {
                    m_Report.AddMessage(ReportEntryType.Error, "Number for undeliverable calls is not configured. (Not found in internal numbers)");
                    return;
                }
                LocationEntry location = le.PrimaryCollection[0];
                // The link is stored by InternalNumberID and saved at once through the location's
                // own Update.
                location.InternalNumberIDForUndeliverableCalls = ine.PrimaryCollection[0].InternalNumberID;
                location.Update(true);
             }
            catch (Exception ex)
            {
                Trace.WriteLine("SetUndeliverableNumber Failed");
                Trace.WriteLine(ex.Message);
                // Every exception type is traced here and rethrown with throw, which keeps the
                // original stack trace.
                throw;
            }
        }//end SetUndeliverableNumber

        /// <summary>
        /// Adds five named profiles to the enumerator, each only if no profile with that localized
        /// name exists, stores them, and returns the ProfileID matching the source
        /// DefaultCallPermission, or 0 when the value matches none of the five cases.
        /// </summary>
        public int createDefaultAccessProfiles(LocationEntry defaultLocation)
        {
            try
            {
                if (ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow globalConfigRow = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];
                
               AccessProfileEnum apEnum = m_LibManager.GetAccessProfileEnum();
                // Loads all profiles so the name checks below see what is already stored.
                apEnum.ExecuteAllFilter(new SWConfigDataClientLib.Data.OrderByList());

                //local call
                if (!apEnum.containsProfileByName(SResourceManager.Localize(SStringResources.LocalCalls)))
                {
                    // Profile names come from localized resources, so the existence checks compare
                    // against names in the running language.
                    AccessProfileEntry localCallsProfile = new AccessProfileEntry();
                    localCallsProfile.Name = SResourceManager.Localize(SStringResources.LocalCalls);
                    // Holds a single allowing item with an empty called-party prefix.
                    this.addItemEntry(localCallsProfile, "", false);
                    apEnum.PrimaryCollection.Add(localCallsProfile);
                }

                //internal call
                if (!apEnum.containsProfileByName(SResourceManager.Localize(SStringResources.InternalCalls)))
                {
                    AccessProfileEntry internalCallsProfile = new AccessProfileEntry();
                    internalCallsProfile.Name = SResourceManager.Localize(SStringResources.InternalCalls);
                    // Item order follows call order: a denying item for "+" comes first, then an
                    // allowing item with an empty prefix.
                    this.addItemEntry(internalCallsProfile, "+", true);
                    this.addItemEntry(internalCallsProfile, "", false);
                    apEnum.PrimaryCollection.Add(internalCallsProfile);
                }

                //regional call
                if (!apEnum.containsProfileByName(SResourceManager.Localize(SStringResources.RegionalCalls)))
                {
                    AccessProfileEntry regionalCallsProfile = new AccessProfileEntry();
                    regionalCallsProfile.Name = SResourceManager.Localize(SStringResources.RegionalCalls);
                    this.addItemEntry(regionalCallsProfile, "+", true);
                    // Between the denying "+" item and the empty allowing item sits an allowing
                    // item for "+[CC][AC]".
                    this.addItemEntry(regionalCallsProfile, "+[CC][AC]", false);
                    this.addItemEntry(regionalCallsProfile, "", false);
                    apEnum.PrimaryCollection.Add(regionalCallsProfile);
                }

                //national call
                if (!apEnum.containsProfileByName(SResourceManager.Localize(SStringResources.NationalCalls)))
                {
                    AccessProfileEntry nationalCallsProfile = new AccessProfileEntry();
                    nationalCallsProfile.Name = SResourceManager.Localize(SStringResources.NationalCalls);
                    this.addItemEntry(nationalCallsProfile, "+", true);
                    // Like the regional profile but the middle allowing item is "+[CC]" without
                    // [AC].
                    this.addItemEntry(nationalCallsProfile, "+[CC]", false);
                    this.addItemEntry(nationalCallsProfile, "", false);
                    apEnum.PrimaryCollection.Add(nationalCallsProfile);
                }

                //no restriction
                if (!apEnum.containsProfileByName(SResourceManager.Localize(SStringResources.NoRestriction)))
                {
                    AccessProfileEntry noRestrictionProfile = new AccessProfileEntry();
                    noRestrictionProfile.Name = SResourceManager.Localize(SStringResources.NoRestriction);
                    // Holds a single allowing item with an empty prefix, like the local-calls
                    // profile.
                    this.addItemEntry(noRestrictionProfile, "", false);
                    apEnum.PrimaryCollection.Add(noRestrictionProfile);
                }

                // New profiles are stored before the lookups below read their ProfileID values.
                apEnum.Update();
                int defaultProfileID = 0;
                // The integer column is cast to CallPermission; a value outside the five cases
                // leaves defaultProfileID at 0.
                switch ((CallPermission)globalConfigRow.DefaultCallPermission)
                {
                    case CallPermission.LocalCalls:
                        defaultProfileID = apEnum.getAccessProfileEntryFromCollection(SResourceManager.Localize(SStringResources.LocalCalls)).ProfileID; 
                        break;
                    case CallPermission.InternalCalls:
                        defaultProfileID = apEnum.getAccessProfileEntryFromCollection(SResourceManager.Localize(SStringResources.InternalCalls)).ProfileID;
                        break;
                    case CallPermission.RegionalCalls:
                        defaultProfileID = apEnum.getAccessProfileEntryFromCollection(SResourceManager.Localize(SStringResources.RegionalCalls)).ProfileID;
                        break;
                    case CallPermission.NationalCalls:
                        defaultProfileID = apEnum.getAccessProfileEntryFromCollection(SResourceManager.Localize(SStringResources.NationalCalls)).ProfileID;
                        break;
                    case CallPermission.NoRestriction:
                        defaultProfileID = apEnum.getAccessProfileEntryFromCollection(SResourceManager.Localize(SStringResources.NoRestriction)).ProfileID;
                        break;
                }

                GlobalConfigItems items = m_LibManager.GetGlobalConfigItems();

                // The chosen ID is stored in the global config items as the default access
                // profile, and the same value is returned.
                items.DefaultCallAccessProfileID = defaultProfileID;
                
                return defaultProfileID;  
              
            }
            catch (SBaseException ex)
            {
                Trace.WriteLine("Creating Default Location Failed");
                Trace.WriteLine(ex.MessageSummary);
                throw ex;
            }
 
        }//end createDefaultAccessProfiles
        
        /// <summary>
        /// adds an item entry with the given prefix an deny true/false 
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="prefix"></param>
        /// <param name="deny"></param>
        private void addItemEntry(AccessProfileEntry entry, string prefix, bool deny)
        {
          // Sets the called-party prefix and deny flag and appends the item, so the order of calls
          // fixes the order of items in the profile.
          AccessProfileItemEntry itemEntry = new AccessProfileItemEntry();
          itemEntry.CalledParty = prefix;
          itemEntry.Deny = deny;
          entry.AccessProfileItemEntryCollection.Add(itemEntry);
 
        }

        /// <summary>
        /// Ensures every role has the local VelvodexWare Administrators group as a Windows member,
        /// adding it only where missing.
        /// </summary>
        public void addVelvodexWareAdministrators()
        {
            // The member is the local machine's administrators group, e.g. "PBX01\VelvodexWare
            // Administrators" on a machine named PBX01.
            string computerName = System.Environment.MachineName + "\\VelvodexWare Administrators";

            RoleEnum roleEnum = m_LibManager.GetRoleEnum();
            // Loads every role so each can be checked and extended in the loop below.
            roleEnum.ExecuteAllFilter(new SWConfigDataClientLib.Data.OrderByList());

            foreach (RoleEntry entry in roleEnum.PrimaryCollection)
            {
                // Reset for each role, so each role is checked on its own.
                bool swyxwareAdminMemberFound = false;
                foreach (RoleMemberEntry memberEntry in entry.RoleMemberEntryCollection)
                {
                    // string.Equals is ordinal and case-sensitive, so a member differing only in
                    // letter case does not count as present and a second one is added.
                    if (memberEntry.MemberString.Equals(computerName))
                    {
                        swyxwareAdminMemberFound = true;
                        break;
                    }
                }

                if (!swyxwareAdminMemberFound)
                {
                    // The new member has type Windows and carries the machine-qualified group
                    // name.
                    RoleMemberEntry newMemberEntry = new RoleMemberEntry();
                    newMemberEntry.MemberString = computerName;
                    newMemberEntry.Type = RoleMembershipType.Windows;
                    entry.RoleMemberEntryCollection.Add(newMemberEntry);
                    Trace.WriteLine("Adding " + computerName + " to " + entry.Name);
                }
            }

            // One Update stores the members added to all roles, then FreeForReuse releases the
            // enumerator.
            roleEnum.Update();
            roleEnum.FreeForReuse();       
        }

    }// end class

}
