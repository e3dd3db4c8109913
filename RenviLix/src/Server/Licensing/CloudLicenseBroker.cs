/*
 * Tracks which feature profiles, tenant features and per-user add-on features a loaded license
 * document grants, compares those grants with what the configuration currently uses, and enforces
 * the limits. Init builds a process-wide instance from the document and imports its feature
 * profiles. On single-tenant or cloud servers it then marks the instance as license-driven and
 * cuts back any over-use right away: it moves users to the deactivated profile, removes add-on
 * features or conference rooms, or disables fax and voice channels, and writes change logs and
 * change notifications for each change. The Total* properties and Get*Counts methods sum license
 * amounts per id after Validate filters them for a given day; the usage, alert, availability and
 * Can* methods all build on those sums. An instance not marked by Init has its Can* checks return
 * true, its Get*AvailableLicenses methods return int.MaxValue and its usage list come back empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using Feature = SWConfigDataSharedLib.Config.Feature;
using Version = System.Version;
using static LanvaNex.Datamanager.DMFaxServer;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.Server.Licensing
{
    public class CloudLicenseBroker
    {
        /// <summary>
        /// Shared trace source for every method here; the first argument of each trace call is a
        /// free-form context label, and the reduction paths all use "LimitConfiguration".
        /// </summary>
        protected static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.LICENSING, typeof(CloudLicenseBroker));
        /// <summary>
        /// Process-wide instance. It is replaced by Init, cleared by Stop and lazily created empty
        /// by Get.
        /// </summary>
        private static CloudLicenseBroker _singleton = null;
        /// <summary>
        /// Author name written into every change log produced when usage is reduced to match the
        /// licenses.
        /// </summary>
        internal static readonly string ChangeLogUser = "License System";

        /// <summary>
        /// Cache for CurrentVersion, filled on first access and kept for the lifetime of the
        /// instance.
        /// </summary>
        private Version _currentVersion;
        /// <summary>
        /// Only Init sets this, and only on single-tenant or cloud servers. While it is false,
        /// enforcement and usage methods return permissive or empty results.
        /// </summary>
        private bool _initializedByLicenseDocument;

        /// <summary>
        /// Copied from the license document and only reported back through GetLicenseInfo.
        /// </summary>
        private DateTimeOffset? LicenseDocumentDate { get; set; }

        /// <summary>
        /// Null unless built from a document. A null value makes the comparison in
        /// GetTenantFeatureLicenseInfo false.
        /// </summary>
        private DateTime? LicensedUntil { get; set; }

        /// <summary>
        /// Reported as LastConnectedAt in GetLicenseInfo after conversion to UTC.
        /// </summary>
        private DateTimeOffset? LicenseRequestDate { get; set; }

        /// <summary>
        /// Sets up the broker from a freshly received license document; calling it again replaces
        /// the previous instance entirely.
        /// </summary>
        public static void Init(LicenseDocument licenseDocument)
        {
            // The singleton is replaced before the profile import so that any code reached during
            // import already sees the new licenses.
            _singleton = new CloudLicenseBroker(licenseDocument);
            
            // A failed profile import is only traced; initialization carries on with the licenses
            // that were already parsed.
            if (FeatureProfileImport.ImportProfiles(licenseDocument))
                ClassTrace.Trace("Init", "Import Feature Profiles succeeded");
            else
                ClassTrace.TraceError("Init", "Import Feature Profiles failed");

            // Only single-tenant and cloud servers are put under license enforcement; on other
            // server types the broker holds the licenses but every check stays permissive.
            if (LicenseManager.ServerType == ServerType.SINGLE_TENANT || LicenseManager.ServerType == ServerType.Cloud)
            {
                // The flag must be set before LimitConfiguration, because the available-amount
                // methods it relies on return empty dictionaries while the flag is false, so no
                // limits would be found.
                _singleton._initializedByLicenseDocument = true;
                _singleton.LimitConfiguration();
            }
        }

        /// <summary>
        /// After Stop, the next Get creates an empty broker with no document, so every check
        /// becomes permissive again.
        /// </summary>
        public static void Stop()
        {
            _singleton = null;
        }

        /// <summary>
        /// Lazily creates a broker without a license document when Init has not run. Such an
        /// instance reports no licenses and does not enforce limits.
        /// </summary>
        public static CloudLicenseBroker Get()
        {
            if (_singleton == null)
                _singleton = new CloudLicenseBroker();

            return _singleton;
        }

        /// <summary>
        /// License lists split by kind in the document constructor. The Total* views and every
        /// enforcement path read these lists.
        /// </summary>
        private List<ProfileLicense> ProfileLicenseList { get; set; } = new List<ProfileLicense>();
        private List<FeatureLicense> TenantFeatureLicenseList { get; set; } = new List<FeatureLicense>();
        private List<FeatureLicense> UserAddOnFeatureLicenseList { get; set; } = new List<FeatureLicense>();
        /// <summary>
        /// Distinct expiration dates of all licenses, newest first. GetLicenseAlerts checks the
        /// situation on the day after each of them.
        /// </summary>
        private List<DateTime> ExpirationDates { get; set; } = new List<DateTime>();

        /// <summary>
        /// Catalog of known per-user features. It decides which feature licenses count as user
        /// add-ons and supplies their display names.
        /// </summary>
        private readonly Dictionary<Guid, Feature> _userFeatures = FeatureListBase.GetUserFeatureList();

        /// <summary>
        /// Catalog of known tenant features. It is used to pick tenant licenses, supply display
        /// names and enumerate the features whose usage is measured.
        /// </summary>
        private readonly Dictionary<Guid, Feature> _tenantFeatures = FeatureListBase.GetTenantFeatureList();

        /// <summary>
        /// Maps a global profile id to its display name. The name lookups in GetLicenseInfo,
        /// GetFeatureProfileUsageList, ReduceFeatureProfileUsage and GetLicenseAlertsAt need every
        /// relevant profile id to be present here.
        /// </summary>
        private readonly Dictionary<Guid, string> _profileNames = new Dictionary<Guid, string>();

        /// <summary>
        /// Base setup shared by both construction paths. On cloud servers it grants one
        /// health-monitor tenant feature license that no document supplies.
        /// </summary>
        private CloudLicenseBroker()
        {
            ProfileLicenseList = new List<ProfileLicense>();
            TenantFeatureLicenseList = new List<FeatureLicense>();
            UserAddOnFeatureLicenseList = new List<FeatureLicense>();

            // The health-monitor entry only survives for brokers built through Get, because the
            // document constructor replaces TenantFeatureLicenseList afterwards.
            if (LicenseManager.ServerType == ServerType.Cloud)
            {
                TenantFeatureLicenseList.Add(new FeatureLicense()
                {
                    Amount = 1, BssLicenseId = "none", FeatureId = FeatureListBase.SClTenantFeatureHealthMonitor,
                    LicenseType = LicenseType.Subscription
                });
            }
        }

        // ReSharper disable once ConvertConstructorToMemberInitializers
        private CloudLicenseBroker(LicenseDocument licenseDocument)
            : this()
        {
            // Licenses are split by runtime type. A feature license whose id is in neither catalog
            // ends up in none of the lists and is therefore never counted.
            ProfileLicenseList = licenseDocument.Licenses.Where(x => x is ProfileLicense).Cast<ProfileLicense>().ToList();
            List<FeatureLicense> fullList = licenseDocument.Licenses.Where(x => x is FeatureLicense).Cast<FeatureLicense>().ToList();
            // A feature id present in both catalogs would be counted both as a tenant feature and
            // as a user add-on.
            TenantFeatureLicenseList = fullList.Where(x => _tenantFeatures.ContainsKey(x.FeatureId)).ToList();
            UserAddOnFeatureLicenseList = fullList.Where(x => _userFeatures.ContainsKey(x.FeatureId)).ToList();

            // ToDictionary throws if the document lists the same global profile id twice, which
            // aborts construction and therefore Init.
            _profileNames = licenseDocument.FeatureProfiles.ToDictionary(x => x.GlobalProfileId, y => y.DisplayName);
            
            // Licenses without an expiration date add no date here. Distinct keeps one entry per
            // date, so licenses sharing a date produce only one alert pass.
            ExpirationDates = licenseDocument.Licenses.Where(x => x.ExpirationDate != null)
                .Select(x => x.ExpirationDate.Value).Distinct().OrderByDescending(x => x).ToList();

            LicenseDocumentDate = licenseDocument.DocumentDate;
            LicenseRequestDate = licenseDocument.LicenseRequestDate;
            LicensedUntil = licenseDocument.LicensedUntil;
        }

        /// <summary>
        /// Licensed add-on amounts valid today, summed per feature id, with subscriptions and
        /// purchases combined.
        /// </summary>
        public Dictionary<Guid, int> TotalAddOnFeaturesCounts => GetTotalAddOnFeaturesCounts(DateTime.Today);

        /// <summary>
        /// Sums the amounts of all add-on licenses that Validate accepts for the given day. For
        /// example, a 5-seat subscription plus a 3-seat perpetual license for the same feature give
        /// 8, as long as the current version does not exceed the perpetual license's version limit.
        /// Features without a valid license are absent from the result.
        /// </summary>
        public Dictionary<Guid, int> GetTotalAddOnFeaturesCounts(DateTime day)
        {
            return UserAddOnFeatureLicenseList
                .Where(x => Validate(x, day))
                .GroupBy(x => x.FeatureId)
                .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));
        }

        /// <summary>
        /// Same sum as the counts, restricted to subscription licenses, so that usage reports can
        /// show subscribed and purchased seats separately.
        /// </summary>
        public Dictionary<Guid, int> TotalAddOnFeaturesSubscriptions => UserAddOnFeatureLicenseList
            .Where(x => Validate(x) && x.LicenseType == LicenseType.Subscription)
            .GroupBy(x => x.FeatureId)
            .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

        /// <summary>
        /// Unlimited and perpetual licenses both count as purchased here.
        /// </summary>
        public Dictionary<Guid, int> TotalAddOnFeaturesPurchased => UserAddOnFeatureLicenseList
            .Where(x => Validate(x) && (x.LicenseType == LicenseType.Unlimited || x.LicenseType == LicenseType.Perpetual))
            .GroupBy(x => x.FeatureId)
            .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

        /// <summary>
        /// Licensed seats per global feature profile valid today. Each access recomputes the sum
        /// and returns a new dictionary.
        /// </summary>
        public Dictionary<Guid, int> TotalFeatureProfileCounts => GetTotalFeatureProfileCounts(DateTime.Today);

        /// <summary>
        /// Groups profile licenses by GlobalFeatureProfileId and sums the amounts that pass
        /// Validate for the given day. Profiles without a valid license are missing from the result
        /// rather than mapped to 0.
        /// </summary>
        public Dictionary<Guid, int> GetTotalFeatureProfileCounts(DateTime day)
        {
            return ProfileLicenseList
                .Where(x => Validate(x, day))
                .GroupBy(x => x.GlobalFeatureProfileId)
                .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));
        }

        /// <summary>
        /// Subscription part of the profile seats. Callers treat a missing key as zero subscribed
        /// seats.
        /// </summary>
        public Dictionary<Guid, int> TotalFeatureProfileSubscribed => ProfileLicenseList
            .Where(x => Validate(x) && x.LicenseType == LicenseType.Subscription)
            .GroupBy(x => x.GlobalFeatureProfileId)
            .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

        /// <summary>
        /// Purchased (unlimited or perpetual) part of the profile seats.
        /// </summary>
        public Dictionary<Guid, int> TotalFeatureProfilePurchased => ProfileLicenseList
            .Where(x => Validate(x) && (x.LicenseType == LicenseType.Unlimited || x.LicenseType == LicenseType.Perpetual))
            .GroupBy(x => x.GlobalFeatureProfileId)
            .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

        /// <summary>
        /// Licensed tenant feature amounts valid today. Unlike the profile and add-on totals, every
        /// catalog feature is present, with 0 when unlicensed.
        /// </summary>
        public Dictionary<Guid, int> TotalTenantFeatureCounts => GetTotalTenantFeatureCounts(DateTime.Today);

        /// <summary>
        /// Sums valid tenant licenses per feature for the given day and then pads the result.
        /// </summary>
        public Dictionary<Guid, int> GetTotalTenantFeatureCounts(DateTime day)
        {
            var totalList = TenantFeatureLicenseList
                .Where(x => Validate(x, day))
                .GroupBy(x => x.FeatureId)
                .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

            // Padding with zeros makes TryGetValue succeed for every catalog feature. A catalog
            // feature with no license thus yields 0, so the Can* checks compare usage against 0
            // instead of failing the lookup.
            FeatureListBase.GetTenantFeatureList().ToList().ForEach(x =>
            {
                if (!totalList.ContainsKey(x.Key))
                    totalList.Add(x.Key, 0);
            });

            return totalList;
        }

        /// <summary>
        /// Subscription amounts per tenant feature for today, padded with zeros for every catalog
        /// feature like the counts.
        /// </summary>
        public Dictionary<Guid, int> TotalTenantFeatureSubscribed
        {
            get
            {
                var totalList = TenantFeatureLicenseList
                    .Where(x => Validate(x) && x.LicenseType == LicenseType.Subscription)
                    .GroupBy(x => x.FeatureId)
                    .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

                FeatureListBase.GetTenantFeatureList().ToList().ForEach(x =>
                {
                    if (!totalList.ContainsKey(x.Key))
                        totalList.Add(x.Key, 0);
                });

                return totalList;
            }
        }

        /// <summary>
        /// Purchased (unlimited or perpetual) amounts per tenant feature for today, padded with
        /// zeros for every catalog feature.
        /// </summary>
        public Dictionary<Guid, int> TotalTenantFeaturePurchased
        {
            get
            {
                var totalList = TenantFeatureLicenseList
                    .Where(x => Validate(x) && (x.LicenseType == LicenseType.Unlimited || x.LicenseType == LicenseType.Perpetual))
                    .GroupBy(x => x.FeatureId)
                    .ToDictionary(g => g.Key, s => s.Sum(x => x.Amount));

                FeatureListBase.GetTenantFeatureList().ToList().ForEach(x =>
                {
                    if (!totalList.ContainsKey(x.Key))
                        totalList.Add(x.Key, 0);
                });

                return totalList;
            }
        }

        /// <summary>
        /// Builds the license overview, listing every stored license regardless of validity along
        /// with the broker's document dates and server identity.
        /// </summary>
        public LicenseInfoCollections GetLicenseInfo()
        {
            // ReSharper disable once RedundantNameQualifier
            var licenseInfo = new IpPbx.Configuration.Controller.Info.LicenseInfoCollections()
            {
                LicenseDocumentDate = LicenseDocumentDate,
                LicensedUntil = LicensedUntil,
                ProfileLicenses = ProfileLicenseList.Select(x => ProfileLicenseInfo.ToInfo(x, _profileNames[x.GlobalFeatureProfileId])).ToList(),
                TenantFeatureLicenses = TenantFeatureLicenseList.Select(x => FeatureLicenseInfo.ToInfo(x, _tenantFeatures[x.FeatureId].NameLocalized)).ToList(),
                UserAddOnFeatureLicenses = UserAddOnFeatureLicenseList.Select(x => FeatureLicenseInfo.ToInfo(x, _userFeatures[x.FeatureId].NameLocalized)).ToList(),
                ServerType = LicenseManager.ServerType.ToString(),
                SerialNumber = LicenseManager.ServerSerialNumber + "#" + LicenseManager.InstanceId,
                LastConnectedAt = LicenseRequestDate?.UtcDateTime
            };

            // The serial number is reported as the server serial and the instance id joined by
            // '#'.
            return licenseInfo;
        }

        /// <summary>
        /// Returns the tenant feature licenses only while the document's licensed-until date has
        /// not passed, or on cloud servers regardless of that date.
        /// </summary>
        public List<FeatureLicenseInfo> GetTenantFeatureLicenseInfo()
        {
            // With LicensedUntil null the lifted comparison is false, so a broker without a
            // document returns licenses only on cloud servers, for example the health-monitor
            // entry.
            if (LicensedUntil >= DateTime.Today || LicenseManager.ServerType == ServerType.Cloud)
                return TenantFeatureLicenseList.Select(x => FeatureLicenseInfo.ToInfo(x, _tenantFeatures[x.FeatureId].NameLocalized)).ToList();
            
            // An expired document on a non-cloud server is reported as having no tenant feature
            // licenses.
            return new List<FeatureLicenseInfo>();
        }

        /// <summary>
        /// Combines profile, add-on and tenant feature usage in that order. It is empty unless Init
        /// enabled enforcement.
        /// </summary>
        public List<Usage> GetUsageList()
        {
            var usages = new List<Usage>();

            if (!_initializedByLicenseDocument)
                return usages;
            
            usages.AddRange(GetFeatureProfileUsageList());
            usages.AddRange(GetUserAddOnFeatureUsageList());
            usages.AddRange(GetTenantFeatureUsageList());

            return usages;
        }

        /// <summary>
        /// Reports, for each profile with a valid license today, how many users are assigned and
        /// how many seats are subscribed and purchased.
        /// </summary>
        private List<Usage> GetFeatureProfileUsageList()
        {
            var usages = new List<Usage>();

            if (!_initializedByLicenseDocument)
                return usages;

            // Current assignments are keyed by global id. Profiles without one cannot correspond
            // to a license and are dropped.
            var existingProfiles = new FeatureProfileDataAdapter().GetFeatureProfileUsage()
                .Where(x => x.GlobalId.HasValue).ToDictionary(x => x.GlobalId, y => y);

            // Only licensed profiles are reported. A profile in use but without any valid license
            // appears in the alerts instead.
            foreach (var profileCount in TotalFeatureProfileCounts)
            {
                // TryGetValue leaves the out value at 0 when the profile has only the other
                // license type. For example, a profile with 10 subscribed and 5 perpetual seats
                // reports Subscribed 10 and Purchased 5.
                TotalFeatureProfileSubscribed.TryGetValue(profileCount.Key, out var subscribed);
                TotalFeatureProfilePurchased.TryGetValue(profileCount.Key, out var purchased);

                // A licensed profile that exists locally takes its name and user count from the
                // configuration; otherwise the document's profile name and a usage of 0 are used.
                if (existingProfiles.TryGetValue(profileCount.Key, out var existingProfile))
                {
                    usages.Add(new FeatureProfileUsage()
                    {
                        GlobalProfileId = profileCount.Key,
                        CurrentlyUsed = existingProfile.UserCount ?? 0,
                        ProfileName = existingProfile.DisplayName,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
                else
                {
                    usages.Add(new FeatureProfileUsage()
                    {
                        GlobalProfileId = profileCount.Key,
                        CurrentlyUsed = 0,
                        ProfileName = _profileNames[profileCount.Key],
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
            }

            return usages;
        }

        /// <summary>
        /// Reports per licensed add-on feature how many users currently have it, with subscribed
        /// and purchased seats split as for profiles.
        /// </summary>
        private List<Usage> GetUserAddOnFeatureUsageList()
        {
            var usages = new List<Usage>();

            if (!_initializedByLicenseDocument)
                return usages;

            // Current number of users per add-on feature id, read once for the whole loop.
            var counts = new AddOnFeatureDataAdapter().GetUserAddOnFeatureUsages();

            foreach (var count in TotalAddOnFeaturesCounts)
            {
                TotalAddOnFeaturesSubscriptions.TryGetValue(count.Key, out var subscribed);
                TotalAddOnFeaturesPurchased.TryGetValue(count.Key, out var purchased);
                // Fallback name for a licensed feature id that the user feature catalog does not
                // know.
                var featureName = "unknown";
                if (_userFeatures.TryGetValue(count.Key, out var feature))
                    featureName = feature.NameLocalized;

                if (counts.TryGetValue(count.Key, out int countValue))
                {
                    usages.Add(new AddOnUserFeatureUsage()
                    {
                        FeatureId = count.Key,
                        CurrentlyUsed = countValue,
                        UserFeatureName = featureName,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
                else
                {
                    usages.Add(new AddOnUserFeatureUsage()
                    {
                        FeatureId = count.Key,
                        CurrentlyUsed = 0,
                        UserFeatureName = featureName,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
            }

            return usages;
        }

        /// <summary>
        /// Reports every catalog tenant feature, licensed or not. Actual usage is measured only for
        /// conference rooms, fax channels and voice channels; all other features report 0 in use.
        /// </summary>
        private List<Usage> GetTenantFeatureUsageList()
        {
            var usages = new List<Usage>();

            if (!_initializedByLicenseDocument)
                return usages;

            foreach (var featureRef in _tenantFeatures)
            {
                TotalTenantFeatureSubscribed.TryGetValue(featureRef.Key, out var subscribed);
                TotalTenantFeaturePurchased.TryGetValue(featureRef.Key, out var purchased);

                // Conference room usage counts only rooms that have a non-empty number.
                if (featureRef.Key == FeatureListBase.SClTenantFeatureConferenceRooms)
                {
                    var userDataAdapter = new UserDataAdapter();
                    usages.Add(new TenantFeatureUsage()
                    {
                        CurrentlyUsed = userDataAdapter.GetConferenceRooms().Count(x => !string.IsNullOrEmpty(x.Number)),
                        TenantFeatureId = featureRef.Key,
                        TenantFeatureName = featureRef.Value.NameLocalized,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
                else if (featureRef.Key == FeatureListBase.SClTenantFeatureFaxServerChannels)
                {
                    var faxServerDataAdapter = new FaxServerDataAdapter();
                    usages.Add(new TenantFeatureUsage()
                    {
                        CurrentlyUsed = faxServerDataAdapter.GetFaxChannelEnabledInfos().Count(x => x.Enabled),
                        TenantFeatureId = featureRef.Key,
                        TenantFeatureName = featureRef.Value.NameLocalized,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
                else if (featureRef.Key == FeatureListBase.SClTenantFeatureVoiceChannels)
                {
                    var trunkDataAdapter = new IpPbx.Cloud.Configuration.Controller.TrunkDataAdapter();
                    usages.Add(new TenantFeatureUsage()
                    {
                        CurrentlyUsed = trunkDataAdapter.GetTrunkChannelInfos().Where(x => x.Enabled).Sum(y => y.ChannelCount),
                        TenantFeatureId = featureRef.Key,
                        TenantFeatureName = featureRef.Value.NameLocalized,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
                else
                {
                    usages.Add(new TenantFeatureUsage()
                    {
                        CurrentlyUsed = 0,
                        TenantFeatureId = featureRef.Key,
                        TenantFeatureName = featureRef.Value.NameLocalized,
                        Subscribed = subscribed,
                        Purchased = purchased
                    });
                }
            }
            return usages;
        }


        /// <summary>
        /// Brings the configuration down to what today's licenses allow. It only acts on ids whose
        /// available amount is negative.
        /// </summary>
        public void LimitConfiguration()
        {
            var list = new Dictionary<Guid, LicenseAlertInfo>();
            // Uses the same computation as the alerts, but only for today. The dictionary ends up
            // holding one entry per id that is short of licenses, with AmountMissing as a positive
            // number.
            GetLicenseAlertsAt(list, DateTime.Today);

            if (list.Count == 0)
            {
                ClassTrace.Trace("LimitConfiguration", "System has sufficient licenses for the current configuration");
                return;
            }

            // Each reduction catches and traces its own exceptions, so a failure on one id does
            // not stop the reductions for the others.
            foreach (var limit in list)
            {
                switch (limit.Value.Target)
                {
                    case LicenseAlertInfoTarget.FEATURE_PROFILE:
                        ReduceFeatureProfileUsage(limit.Key, limit.Value.AmountMissing);
                        break;
                    case LicenseAlertInfoTarget.TENANT_FEATURE:
                        ReduceTenantFeatureUsage(limit.Key, limit.Value.AmountMissing);
                        break;
                    case LicenseAlertInfoTarget.USER_ADD_ON_FEATURE:
                        ReduceUserAddOnFeatureUsage(limit.Key, limit.Value.AmountMissing);
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the missing number of users off a profile onto the deactivated profile, then logs
        /// and publishes the change.
        /// </summary>
        private void ReduceFeatureProfileUsage(Guid globalProfileId, int amount)
        {
            try
            {
                // Indexer lookup: a profile id without a document name throws here and is handled
                // by the catch below.
                var profileName = _profileNames[globalProfileId];

                ClassTrace.TraceWarning("LimitConfiguration", $"There are {amount} missing licenses for profile {profileName}. {amount} user will be moved to deactivated profile.");
                // The data adapter chooses which users are moved and returns them, so the change
                // log and notification describe only users that were actually changed.
                var userList = new UserDataAdapter().ChangeFeatureProfileOnDefinedAmountOfUsers(globalProfileId, FeatureProfileImport.DeactivatedPofileId, amount);

                var changeLog = new UserChangeLog(ChangeLogUser);
                foreach (var user in userList)
                {
                    ClassTrace.TraceWarning("LimitConfiguration", $"User {user.Name} has been deactivated.");
                    changeLog.Add(new ChangeInfo
                    {
                        ItemId = user.UserId,
                        ItemName = user.Name,
                        OldValue = profileName,
                        NewValue = "Deactivated",
                        ItemAttributeName = "FeatureProfileID",
                        Type = KindOfChange.USERLICENSE_LIMIT
                    });
                }
                // Notifications are sent only when at least one user was moved. Each tuple carries
                // the user id and its new feature profile id.
                if (userList.Any())
                {
                    ChangeManager.NotifyUserFeatureProfileIds(userList.Select(x => new Tuple<int, int>(x.UserId, x.FeatureProfileId)).ToList(), false);
                }
                // The change log is written after the notification.
                changeLog.WriteChangeLog();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("LimitConfiguration", $"Reducing user on profile {globalProfileId} failed with {e.Message}.");
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Removes an add-on feature from the missing number of users, then logs and notifies.
        /// </summary>
        private void ReduceUserAddOnFeatureUsage(Guid featureId, int amount)
        {
            try
            {
                var feature = new Feature(featureId);
                ClassTrace.Trace("LimitConfiguration", $"There are {amount} missing licenses for add on feature {feature.NameLocalized}. {amount} users will loose add on feature.");

                var users = new AddOnFeatureDataAdapter().DeleteAddOnFeatureOnDefinedAmountOfUsers(featureId, amount);

                var changeLog = new UserChangeLog(ChangeLogUser);
                foreach (var user in users)
                {
                    ClassTrace.TraceWarning("LimitConfiguration", $"User {user.Name} has been deactivated.");
                    changeLog.Add(new ChangeInfo
                    {
                        ItemId = user.UserId,
                        ItemName = user.Name,
                        OldValue = feature.NameLocalized,
                        NewValue = string.Empty,
                        ItemAttributeName = string.Empty,
                        Type = KindOfChange.DELETE_USER_ADD_ON_FEATURE
                    });
                }
                // The first list passed is empty and the second holds one user/feature pair per
                // affected user. The notification is sent even when no user was changed.
                ChangeManager.NotifyUserAddOnFeatureIds(new List<Tuple<int, Guid>>(), users.Select(x => new Tuple<int, Guid>(x.UserId, featureId)).ToList(), false);
                changeLog.WriteChangeLog();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("LimitConfiguration", $"Reducing usage add on feature {featureId} failed with {e.Message}.");
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Dispatches tenant feature shortages to the feature-specific reductions. For other tenant
        /// features only the shortage is traced and nothing is changed.
        /// </summary>
        private void ReduceTenantFeatureUsage(Guid featureId, int amount)
        {
            try
            {
                var feature = new Feature(featureId);
                ClassTrace.Trace("LimitConfiguration", $"There are {amount} missing licenses for tenant feature {feature.NameLocalized}.");

                if (featureId == FeatureListBase.SClTenantFeatureConferenceRooms)
                {
                    ReduceConferenceTenantFeatureUsage(amount);
                }
                else if (featureId == FeatureListBase.SClTenantFeatureFaxServerChannels)
                {
                    ReduceFaxChannelTenantFeatureUsage(amount);
                }
                else if (featureId == FeatureListBase.SClTenantFeatureVoiceChannels)
                {
                    ReduceVoiceChannelsTenantFeatureUsage(amount);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("LimitConfiguration", $"Reducing tenant feature {featureId} failed with {e.Message}.");
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Lowers voice channel usage by the missing amount. The port adapter decides whether to
        /// disable a trunk port outright or lower its MaxCalls.
        /// </summary>
        private static void ReduceVoiceChannelsTenantFeatureUsage(int amount)
        {
            var portChangeList = new PortDataAdapter().ReduceVoiceChannelUsage(amount);
            var changeLog = new UserChangeLog(ChangeLogUser);
            foreach (var portChange in portChangeList)
            {
                // A disabled port is logged as Enabled going from True to False; a reduced port is
                // logged as MaxCalls going from its old amount to the new one.
                changeLog.Add(new ChangeInfo
                {
                    ItemName = portChange.Port.Name,
                    ItemId = portChange.Port.PortID,
                    OldValue = portChange.Disabled ? "True" : portChange.OldAmount.ToString(),
                    NewValue = portChange.Disabled ? "False" : portChange.Port.MaxCalls.ToString(),
                    ItemAttributeName = portChange.Disabled ? "Enabled" : "MaxCalls",
                    Type = KindOfChange.DISABLE_TRUNK_CHANNEL
                });

                // Disabled ports are announced with their full enabled-state data. A MaxCalls
                // reduction only names the changed attribute.
                if (portChange.Disabled)
                {
                    ChangeManager.NotifyPortChanged(portChange.Port.PortID, new TPortHostEnabled
                    {
                        Name = portChange.Port.Name,
                        Enabled = portChange.Port.Enabled,
                        PortID = portChange.Port.PortID,
                        Host = portChange.Port.Host,
                        PortBundleType = portChange.Port.PortBundle.PortBundleType
                    }, false, false);
                }
                else
                {
                    ChangeManager.NotifyPortChanged(portChange.Port.PortID, "MaxCalls");
                }
            }
            changeLog.WriteChangeLog();
        }

        /// <summary>
        /// Disables the missing number of fax channels, then queues one update notification per
        /// channel and logs each change.
        /// </summary>
        private static void ReduceFaxChannelTenantFeatureUsage(int amount)
        {
            var fixChannels = new FaxServerDataAdapter().DisableAmountOfFaxChannelsForReducingUsage(amount);
            var notifyList = new List<FaxServerNotify>();
            // Fax changes go through a ChangeLog rather than the UserChangeLog used by the other
            // reductions.
            var changeLog = new ChangeLog(ChangeLogUser);
            foreach (var fixChannel in fixChannels)
            {
                notifyList.Add(new FaxServerNotify(FaxServerNotify.NotifyTypeID.CHANNEL_CONFIG, FaxServerNotify.ActionTypeID.UPDATE, fixChannel.ChannelId));
                changeLog.Add(new ChangeInfo
                {
                    ItemId = fixChannel.ChannelId,
                    ItemName = fixChannel.Name,
                    OldValue = "true",
                    NewValue = "false",
                    ItemAttributeName = "Disabled",
                    Type = KindOfChange.DISABLE_FAX_CHANNEL
                });
            }
            // All channel notifications are handed to the fax server manager as one batch after
            // the loop.
            FaxServerManager.AddFaxServerNotify(notifyList);
            changeLog.WriteChangeLog();
        }

        /// <summary>
        /// Deletes the missing number of conference rooms. The adapter also returns the owning
        /// users' names, keyed by user id, for the log.
        /// </summary>
        private static void ReduceConferenceTenantFeatureUsage(int amount)
        {
            var deletedInternalNumbers = new UserDataAdapter().DeleteAmountOfConferenceRoomsForReducingUsage(amount, out var userDictionary);

            var userIds = new List<int>();
            var changeLog = new UserChangeLog(ChangeLogUser);
            foreach (var number in deletedInternalNumbers)
            {
                // A number without a user id is treated as user id 0. If the id has no name, the
                // log entry gets a null parent name.
                userDictionary.TryGetValue(number.UserID.GetValueOrDefault(), out string username);
                userIds.Add(number.UserID.GetValueOrDefault());
                changeLog.Add(new ChangeInfo
                {
                    ItemId = number.InternalNumberID,
                    ItemName = number.Number,
                    OldValue = number.Number,
                    ParentName = username,
                    NewValue = string.Empty,
                    Type = KindOfChange.DELETE_CONFERENCE_ROOM
                });
            }

            // The log is written before the per-user notifications. A user who lost several rooms
            // is notified once per room.
            changeLog.WriteChangeLog();

            foreach (var userId in userIds)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, userId);
            }
        }
        
        /// <summary>
        /// Decides whether a number may be created for a user as a conference room, counting
        /// additions made earlier in the same transaction through the ref counter.
        /// </summary>
        public bool CanCreateInternalNumber(int userId, string internalNumber, ref int addedInThisTransaction, out SMessageResources? messageResource)
        {
            messageResource = null;
            if (!_initializedByLicenseDocument)
                return true;

            var conferenceRooms = new UserDataAdapter().GetConferenceRooms();
            // When the user has no conference rooms, the number is treated as outside the
            // conference room limit and allowed.
            if (conferenceRooms.All(x => x.UserId != userId))
                return true;

            // Reusing a number that is already a conference room adds no new room, so it is
            // allowed without using a license.
            if (conferenceRooms.Any(x => x.Number != null && x.Number.Equals(internalNumber, StringComparison.OrdinalIgnoreCase)))
                return true;

            // From here on the message is set whatever the outcome, so callers should rely on the
            // return value.
            messageResource = SMessageResources.MSG_OVERALL_LIMIT_EXCEEDED;

            if (TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureConferenceRooms, out int amount))
            {
                // A free slot exists when licensed minus existing rooms exceeds what this
                // transaction has already added. Example: 5 licensed and 3 existing with 1 added
                // gives 2 > 1, so the call returns true and the counter becomes 2; the next call
                // gives 2 > 2 and returns false.
                var canCreate = (amount - conferenceRooms.Count(x => x.Number != null)) > addedInThisTransaction;

                if (canCreate)
                    addedInThisTransaction += 1;
                return canCreate;
            }
            
            return false;
        }

        /// <summary>
        /// List variant of the conference room check. The whole list is rejected when it holds more
        /// numbers than there are licenses.
        /// </summary>
        public bool CanCreateInternalNumber(int userId, List<string> internalNumbers, ref int addedInThisTransaction, out SMessageResources? messageResource)
        {
            messageResource = null;
            if (!_initializedByLicenseDocument)
                return true;

            var conferenceRooms = new UserDataAdapter().GetConferenceRooms();
            if (conferenceRooms.All(x => x.UserId != userId))
                return true;

            if (!TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureConferenceRooms, out int amount))
                return false;

            if (internalNumbers.Count > amount)
                return false;

            // If any number in the list already is a conference room, the whole list is allowed.
            if (conferenceRooms.Any(x => x.Number != null && internalNumbers.Any(internalNumber => x.Number.Equals(internalNumber, StringComparison.OrdinalIgnoreCase))))
                return true;

            messageResource = SMessageResources.MSG_OVERALL_LIMIT_EXCEEDED;
            // The transaction counter grows by one per call, not by the number of entries in the
            // list.
            var canCreateMass = (amount - conferenceRooms.Count(x => x.Number != null)) > addedInThisTransaction;
            if (canCreateMass)
                addedInThisTransaction += 1;
            return canCreateMass;
        }

        /// <summary>
        /// Takes the intended set of fax channels and allows it when the number of enabled channels
        /// does not exceed the licensed amount. For example, 4 licensed allows 4 enabled channels
        /// but not 5.
        /// </summary>
        public bool CanEnableFaxChannels(ICollection<FaxChannelEnabledInfo> faxChannels)
        {
            if (!_initializedByLicenseDocument)
                return true;

            if (TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureFaxServerChannels, out int amount))
                return amount - faxChannels.Count(x => x.Enabled) >= 0;

            return false;
        }

        /// <summary>
        /// Returns the licensed total, not the total minus channels in use.
        /// </summary>
        public int GetFaxChannelsAvailableLicenses()
        {
            if (!_initializedByLicenseDocument)
                return int.MaxValue;

            if (TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureFaxServerChannels, out int amount))
                return amount;

            return 0;
        }

        /// <summary>
        /// Takes the intended trunk channel set and compares the sum of channel counts over enabled
        /// entries with the licensed voice channels.
        /// </summary>
        public bool CanEnableAndSetVoiceChannels(ICollection<TrunkChannelInfo> channels)
        {
            if (!_initializedByLicenseDocument)
                return true;

            if (TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureVoiceChannels, out int amount))
                return amount - channels.Where(x => x.Enabled).Sum(x => x.ChannelCount) >= 0;

            return false;
        }

        /// <summary>
        /// Licensed voice channel total. Callers subtract usage themselves.
        /// </summary>
        public int GetVoiceChannelsAvailableLicenses()
        {
            if (!_initializedByLicenseDocument)
                return int.MaxValue;

            if (TotalTenantFeatureCounts.TryGetValue(FeatureListBase.SClTenantFeatureVoiceChannels, out int amount))
                return amount;

            return 0;
        }

        /// <summary>
        /// Licensed seats for one add-on feature valid today, or 0 when none are valid.
        /// </summary>
        public int GetUserAddOnFeatureAvailableLicenses(Guid featureId)
        {
            if (!_initializedByLicenseDocument)
                return int.MaxValue;

            if (TotalAddOnFeaturesCounts.TryGetValue(featureId, out int amount))
                return amount;

            return 0;
        }

        /// <summary>
        /// Licensed seats for one profile valid today. The deactivated profile is never limited, so
        /// users pushed there by ReduceFeatureProfileUsage always fit.
        /// </summary>
        public int GetFeatureProfileAvailableLicenses(Guid featureProfileId)
        {
            if (!_initializedByLicenseDocument)
                return int.MaxValue;

            if (featureProfileId == FeatureProfileImport.DeactivatedPofileId)
                return int.MaxValue;

            if (TotalFeatureProfileCounts.TryGetValue(featureProfileId, out int amount))
                return amount;
            
            return 0;
        }

        /// <summary>
        /// Allows one more assignment only while seats remain: 3 licensed with 2 in use gives true;
        /// with 3 in use it gives false. An unlicensed feature is never assignable.
        /// </summary>
        internal bool CanAssignAddOnFeature(Guid featureId, int alreadyInUse)
        {
            if (!_initializedByLicenseDocument)
                return true;

            return TotalAddOnFeaturesCounts.TryGetValue(featureId, out int amount) && (amount - alreadyInUse > 0);
        }

        /// <summary>
        /// The assignment decision itself is made by the profile data adapter from today's profile
        /// totals. The server type is checked again here in addition to the flag.
        /// </summary>
        internal bool CanAssignUserOnFeatureProfile(int userId, int featureProfileId, bool isServiceUser = false)
        {
            if (!_initializedByLicenseDocument)
                return true;

            if (LicenseManager.ServerType != ServerType.Cloud && LicenseManager.ServerType != ServerType.SINGLE_TENANT)
                return true;

            return new FeatureProfileDataAdapter().CanAssignUserOnFeatureProfile(userId, featureProfileId, TotalFeatureProfileCounts, isServiceUser);
        }

        /// <summary>
        /// Predicts shortages by evaluating the day after each license expiration date, since that
        /// is the first day on which the expired license no longer counts.
        /// </summary>
        public List<LicenseAlertInfo> GetLicenseAlerts()
        {
            var list = new Dictionary<Guid, LicenseAlertInfo>();
            // Dates run from latest to earliest and each pass overwrites existing entries. For
            // each id, the result therefore keeps the earliest date at which it is short, together
            // with the shortfall on that day.
            foreach (var expirationDate in ExpirationDates)
            {
                GetLicenseAlertsAt(list, expirationDate.AddDays(1));
            }
            // Alerts are returned in order of the day on which they first apply.
            return list.Values.OrderBy(x => x.At).ToList();
        }

        /// <summary>
        /// Adds or overwrites an entry in the shared dictionary for every id whose available amount
        /// on the given day is negative. The negative amount becomes a positive AmountMissing.
        /// Profiles, tenant features and add-ons share one dictionary keyed by id.
        /// </summary>
        private void GetLicenseAlertsAt(Dictionary<Guid, LicenseAlertInfo> list, DateTime expirationDate)
        {
            foreach (var fa in GetFeatureProfileAvailableAmounts(expirationDate).Where(x => x.Value < 0))
            {
                list[fa.Key] = new LicenseAlertInfo()
                {
                    Id = fa.Key,
                    AmountMissing = (fa.Value * -1),
                    At = expirationDate,
                    TargetName = _profileNames[fa.Key],
                    TargetType = LicenseAlertInfoTarget.FEATURE_PROFILE.ToString(),
                    Target = LicenseAlertInfoTarget.FEATURE_PROFILE
                };
            }

            foreach (var fa in GetTenantFeatureAvailableAmounts(expirationDate).Where(x => x.Value < 0))
            {
                list[fa.Key] = new LicenseAlertInfo()
                {
                    Id = fa.Key,
                    AmountMissing = (fa.Value * -1),
                    At = expirationDate,
                    TargetName = _tenantFeatures[fa.Key].NameLocalized,
                    TargetType = LicenseAlertInfoTarget.TENANT_FEATURE.ToString(),
                    Target = LicenseAlertInfoTarget.TENANT_FEATURE
                };
            }

            foreach (var fa in GetUserAddOnFeatureAvailableAmounts(expirationDate).Where(x => x.Value < 0))
            {
                list[fa.Key] = new LicenseAlertInfo()
                {
                    Id = fa.Key,
                    AmountMissing = (fa.Value * -1),
                    At = expirationDate,
                    TargetName = _userFeatures[fa.Key].NameLocalized,
                    TargetType = LicenseAlertInfoTarget.USER_ADD_ON_FEATURE.ToString(),
                    Target = LicenseAlertInfoTarget.USER_ADD_ON_FEATURE
                };
            }
        }

        /// <summary>
        /// Computes licensed seats minus assigned users per profile for the given day. Negative
        /// values mean users are assigned beyond the licenses.
        /// </summary>
        private Dictionary<Guid, int> GetFeatureProfileAvailableAmounts(DateTime day)
        {
            var availableList = new Dictionary<Guid, int>();

            if (!_initializedByLicenseDocument)
                return new Dictionary<Guid, int>();

            var existingProfiles = new FeatureProfileDataAdapter().GetFeatureProfileUsage()
                .Where(x => x.GlobalId.HasValue).ToDictionary(x => x.GlobalId, y => y);

            // Example: 10 valid seats and 12 assigned users give -2, so two users are missing
            // licenses.
            foreach (var generalProfileCount in GetTotalFeatureProfileCounts(day))
            {
                int exists = 0;
                if (existingProfiles.TryGetValue(generalProfileCount.Key, out var profile))
                    exists = profile.UserCount ?? 0;
                availableList[generalProfileCount.Key] = generalProfileCount.Value - exists;
            }

            // negative missing licenses
            foreach (var existingProfileUsage in existingProfiles)
            {
                if (existingProfileUsage.Key != null)
                {
                    // The deactivated and empty profiles need no licenses, so users on them never
                    // create a shortage.
                    if (existingProfileUsage.Key.Value == FeatureProfileImport.DeactivatedPofileId)
                        continue;
                    if (existingProfileUsage.Key.Value == FeatureProfileImport.EmptyPofileId)
                        continue;

                    // A profile in use without any valid license counts its full user count as
                    // missing. For example, 3 users give -3.
                    if (!availableList.ContainsKey(existingProfileUsage.Key.Value))
                    {
                        availableList[existingProfileUsage.Key.Value] = 0 - (existingProfileUsage.Value.UserCount ?? 0);
                    }
                }
            }

            return availableList;
        }

        /// <summary>
        /// Licensed add-on seats minus users holding the feature for the given day. A feature held
        /// by users but without a valid license gets the negative user count.
        /// </summary>
        private Dictionary<Guid, int> GetUserAddOnFeatureAvailableAmounts(DateTime day)
        {
            var availableList = new Dictionary<Guid, int>();

            if (!_initializedByLicenseDocument)
                return new Dictionary<Guid, int>();

            var counts = new AddOnFeatureDataAdapter().GetUserAddOnFeatureUsages();

            foreach (var count in GetTotalAddOnFeaturesCounts(day))
            {
                // A licensed feature that no user holds leaves the out value at 0, so all of its
                // seats count as available.
                counts.TryGetValue(count.Key, out int exists);
                availableList[count.Key] = count.Value - exists;
            }

            // negative missing licenses
            foreach (var existingUsage in counts)
            {
                if (!availableList.ContainsKey(existingUsage.Key))
                {
                    availableList[existingUsage.Key] = 0 - existingUsage.Value;
                }
            }

            return availableList;
        }

        /// <summary>
        /// Available amount per catalog tenant feature for the given day. It subtracts measured
        /// usage only for conference rooms, fax channels and voice channels.
        /// </summary>
        private Dictionary<Guid, int> GetTenantFeatureAvailableAmounts(DateTime day)
        {
            var availableList = new Dictionary<Guid, int>();

            if (!_initializedByLicenseDocument)
                return new Dictionary<Guid, int>();

            // The padded counts guarantee a value for every catalog feature, so an unlicensed
            // feature still in use becomes negative. For example, 2 enabled fax channels without a
            // license give -2.
            var counts = GetTotalTenantFeatureCounts(day);

            // ReSharper disable once UseDeconstruction
            foreach (var tenantFeature in _tenantFeatures)
            {
                counts.TryGetValue(tenantFeature.Key, out int exists);
                if (tenantFeature.Key == FeatureListBase.SClTenantFeatureConferenceRooms)
                {
                    var userDataAdapter = new UserDataAdapter();
                    availableList[tenantFeature.Key] = exists - userDataAdapter.GetConferenceRooms().Count(x => !string.IsNullOrEmpty(x.Number));
                }
                else if (tenantFeature.Key == FeatureListBase.SClTenantFeatureFaxServerChannels)
                {
                    var faxServerDataAdapter = new FaxServerDataAdapter();
                    availableList[tenantFeature.Key] = exists - faxServerDataAdapter.GetFaxChannelEnabledInfos().Count(x => x.Enabled);
                }
                else if (tenantFeature.Key == FeatureListBase.SClTenantFeatureVoiceChannels)
                {
                    var trunkDataAdapter = new IpPbx.Cloud.Configuration.Controller.TrunkDataAdapter();
                    availableList[tenantFeature.Key] = exists - trunkDataAdapter.GetTrunkChannelInfos().Where(x => x.Enabled).Sum(y => y.ChannelCount);
                }
                else
                {
                    // Features without usage measurement report their licensed amount, which is
                    // never less than 0 unless a license carries a negative amount.
                    availableList[tenantFeature.Key] = exists;
                }
            }
            return availableList;
        }

        /// <summary>
        /// Lists add-on features that still have a free seat today. It uses the licensed total
        /// minus users holding the feature and does not check whether enforcement is active.
        /// </summary>
        internal List<Guid> GetAvailableUserAddOnFeatures()
        {
            // The property returns a new dictionary on each access, so changing it below does not
            // affect later totals.
            var totalCount = TotalAddOnFeaturesCounts;
            foreach (var count in new AddOnFeatureDataAdapter().GetUserAddOnFeatureUsages())
            {
                // Usage of features that have no valid license is ignored here, because those
                // features are not offered anyway.
                if (totalCount.TryGetValue(count.Key, out int exists))
                {
                    totalCount[count.Key] = exists - count.Value;
                }
            }
            return totalCount.Where(x => x.Value > 0).Select(x => x.Key).ToList();
        }

        /// <summary>
        /// Version of the running product, used to check version limits of perpetual licenses. It
        /// is parsed once and cached.
        /// </summary>
        public Version CurrentVersion
        {
            get
            {
                if (_currentVersion == null)
                {
                    try
                    {
                        // Only the text before the first space is parsed, so a suffix after the
                        // numeric version is ignored.
                        var productVersionWithExtension = LicenseManager.GetProductVersion().Split(' ');
                        _currentVersion = Version.Parse(productVersionWithExtension[0]);
                        ClassTrace.Trace("Init", $"Current Version for VersionLimit checks is {_currentVersion}");
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceError("Init", "Cannot parse current product version " + LicenseManager.GetProductVersion() + " with " + e.Message);
                        // On a parse failure a fixed fallback version is cached and used for all
                        // later checks.
                        _currentVersion = new Version(11, 50);
                    }
                }
                return _currentVersion;
            }
        }

        /// <summary>
        /// Validity check for today, used by the subscribed and purchased totals.
        /// </summary>
        private bool Validate(License license)
        {
            return Validate(license, DateTime.Today);
        } 
        
        /// <summary>
        /// Decides whether a license counts on the given day. Unlimited licenses end at their
        /// expiration date, and perpetual licenses stop counting once the running version is newer
        /// than their limit. This method rejects no other license type.
        /// </summary>
        private bool Validate(License license, DateTime day)
        {
            // A null expiration date makes the lifted comparison false, so an unlimited license
            // without a date never expires here. A license that expires on the given day still
            // counts; it stops counting from the following day on.
            if (license.LicenseType == LicenseType.Unlimited && license.ExpirationDate < day)
                return false;

            // Example: with a limit of 12.0, version 12.1 fails the check while 12.0 passes,
            // because only a strictly newer version is rejected.
            if (license.LicenseType == LicenseType.Perpetual && CurrentVersion > license.VersionLimit.ToSystemVersion())
                return false;

            return true;
        }
    }
}
