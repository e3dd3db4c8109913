/*
 * Tests the platform adapter's change-log query and its vendor package store, both held in the
 * scale-unit context.
 */
using System;
using System.Linq;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class PlatformTests
    {
        [Theory]
        [InlineData(null, null, null, "5,4,3,2,1", 5)]
        [InlineData("admin", null, null, "5,3,1", 3)]
        [InlineData(null, 2, 2, "3,2", 5)]
        [InlineData("admin", 2, 2, "1", 3)]
        public void ChangeLogIsFilteredNewestFirstAndPaged(string user, int? page, int? pageSize, string expected, int total)
        {
            var db = new MemoryDatabase();
            using (var ctx = db.ScaleUnit())
            {
                for (int i = 1; i <= 5; i++)
                {
                    // Odd IDs 1, 3 and 5 belong to "admin" and even ones to "operator"; entry 6
                    // falls outside the queried range and is never returned.
                    ctx.ChangeLog.Add(new ChangeLogEntry { ChangeLogId = i, Date = new DateTime(2026, 3, i), User = i % 2 == 1 ? "admin" : "operator" });
                }
                ctx.ChangeLog.Add(new ChangeLogEntry { ChangeLogId = 6, Date = new DateTime(2026, 5, 1), User = "admin" });
                ctx.SaveChanges();
            }

            int count;
            // Trace for admin with page 2 of size 2: the matches are 5, 3, 1, newest first, so the
            // total is 3 and page 2 holds only 1. Pages start at 1, and the count ignores paging.
            var entries = new MemPlatformDataAdapter(db).GetChangeLog(user, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), page, pageSize, out count);

            Assert.Equal(expected, string.Join(",", entries.Select(e => e.ChangeLogId)));
            Assert.Equal(total, count);
        }

        [Fact]
        public void VendorPackagesAreKeptPerIdAndVersion()
        {
            var adapter = new MemPlatformDataAdapter(new MemoryDatabase());
            adapter.PutVendorPackage(new VendorPackage { PackageId = "yealink", Version = "1.0", VendorName = "Old", State = VendorPackageState.Draft });
            // The same PackageId and Version replace the draft entry, so two packages remain,
            // versions 1.0 and 2.0.
            adapter.PutVendorPackage(new VendorPackage { PackageId = "yealink", Version = "1.0", VendorName = "New", State = VendorPackageState.Active });
            adapter.PutVendorPackage(new VendorPackage { PackageId = "yealink", Version = "2.0", VendorName = "New" });

            Assert.Equal("New", adapter.GetVendorPackage("yealink", "1.0").VendorName);
            Assert.Equal(2, adapter.GetVendorPackages().Count);
            // Deleting needs only ID and version and returns true when a package was removed.
            Assert.True(adapter.DeleteVendorPackage(new VendorPackage { PackageId = "yealink", Version = "2.0" }));
            Assert.Null(adapter.GetVendorPackage("yealink", "2.0"));
        }
    }
}
