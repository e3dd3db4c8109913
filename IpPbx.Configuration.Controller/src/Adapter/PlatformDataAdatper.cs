/*
 * Reads the change log and maintains vendor package and schema version records in the scale unit
 * database. Each method opens its own context from CreateScaleUnitContext and throws the exception
 * returned by HandleException when something fails. Vendor packages are keyed by the pair
 * PackageId and Version, so lookup, update and delete all match on both fields. Schema versions
 * form a numbered sequence in which each newly registered DacPack version gets the next number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class PlatformDataAdatper : Common.Controller
    {
        public PlatformDataAdatper()
        {
        }

        public PlatformDataAdatper(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public List<ChangeLogEntry> GetChangeLog(DateTime start, DateTime end, int? page, int? pageSize, out int totalCount)
        {
            // Runs the same query with no user filter.
            return GetChangeLog(null, start, end, page, pageSize, out totalCount);
        }

        public List<ChangeLogEntry> GetChangeLog(string userName, DateTime start, DateTime end, int? page, int? pageSize, out int totalCount)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    IQueryable<ChangeLogEntry> query = ctx.ChangeLog;
                    // A null or empty userName keeps entries from all users; otherwise only
                    // entries whose User matches exactly are kept.
                    if (!string.IsNullOrEmpty(userName))
                    {
                        query = query.Where(x => x.User == userName);
                    }
                    // Both date bounds are inclusive, and the newest entries come first by
                    // ChangeLogId.
                    query = query.Where(x => (x.Date >= start) && (x.Date <= end))
                    .OrderByDescending(x => x.ChangeLogId);

                    // Paging applies only when both page and pageSize are given. Pages count from
                    // 1, so page 3 with pageSize 20 skips 40 rows and takes 20.
                    if (pageSize.HasValue && page.HasValue)
                    {
                        // Counted before Skip and Take, so totalCount is the size of the whole
                        // filtered set, not of the returned page.
                        totalCount = query.Count();
                        query = query.Skip((page.Value - 1) * pageSize.Value)
                        .Take(pageSize.Value);

                        return query.ToList();
                    }

                    // Without paging every matching row is returned, and totalCount equals the
                    // list length.
                    List<ChangeLogEntry> result = query.ToList();
                    totalCount = result.Count;

                    return result;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ChangeLogEntry GetChangeLog(int changeLogId)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    return ctx.ChangeLog.FirstOrDefault(x => x.ChangeLogId == changeLogId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public void PutVendorPackage(VendorPackage package)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    // Upsert on PackageId plus Version: a new pair is inserted as given, and for
                    // an existing pair only FileID, VendorName and State are copied over.
                    VendorPackage oldPackage = ctx.VendorPackages.FirstOrDefault(x => (x.PackageId == package.PackageId) && (x.Version == package.Version));

                    if (oldPackage == null)
                    {
                        ctx.VendorPackages.Add(package);
                    }
                    else
                    {
                        oldPackage.FileID = package.FileID;
                        oldPackage.VendorName = package.VendorName;
                        oldPackage.State = package.State;
                    }
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public bool DeleteVendorPackage(VendorPackage package)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    VendorPackage oldPackage = ctx.VendorPackages.FirstOrDefault(x => (x.PackageId == package.PackageId) && (x.Version == package.Version));

                    if (oldPackage == null)
                    {
                        // No stored package with that PackageId and Version means there is nothing
                        // to delete.
                        return false;
                    }

                    ctx.VendorPackages.Remove(oldPackage);

                    // True only if SaveChanges reports at least one written row.
                    return ctx.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public VendorPackage GetVendorPackage(string packid, string version)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    // Null when the pair is not found.
                    return ctx.VendorPackages.FirstOrDefault(x => (x.PackageId == packid) && (x.Version == version));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ICollection<VendorPackage> GetVendorPackages()
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    return ctx.VendorPackages.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public void SetSchemaVersion(Version version)
        {
            try
            {
                using (ScaleUnitContext ctx = CreateScaleUnitContext())
                {
                    // The row with the highest Version number is the latest registration.
                    var latestVersion = ctx.SchemaVersions.OrderByDescending(x => x.Version).FirstOrDefault();

                    // First version register
                    Version previousVersion;
                    // When nothing is registered yet, or the latest DacPackVersion does not parse,
                    // a row is added with the fixed number 1000010 to start the sequence.
                    if (latestVersion == null || !Version.TryParse(latestVersion.DacPackVersion, out previousVersion))
                    {
                        ctx.SchemaVersions.Add(new SchemaVersion
                        {
                            DacPackVersion = version.ToString(),
                            DateTime = DateTime.UtcNow,
                            Version = 1000010
                        });
                        ctx.SaveChanges();
                        return;
                    }

                    // Skip registration when the previous version equals the current version
                    if (previousVersion.Equals(version))
                    {
                        // Version.Equals compares every component, so 1.2 and 1.2.0 count as
                        // different; only an exact repeat returns here without writing.
                        return;
                    }

                    // Each further distinct version gets the latest number plus one; for example,
                    // 1000010 is followed by 1000011.
                    ctx.SchemaVersions.Add(new SchemaVersion
                    {
                        DacPackVersion = version.ToString(),
                        DateTime = DateTime.UtcNow,
                        Version = latestVersion.Version + 1
                    });
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
