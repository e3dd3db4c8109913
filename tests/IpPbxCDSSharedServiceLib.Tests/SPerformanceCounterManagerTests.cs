using System.Diagnostics;
using IpPbxCDSSharedServiceLib.Config;
using Xunit;

namespace IpPbxCDSSharedServiceLib.Tests
{
    public class SPerformanceCounterManagerTests
    {
        [Fact]
        public void SetupCreatesTheCategoryRemoveDeletesItAndItsCountersCount()
        {
            Assert.True(SPerformanceCounterManager.Setup(true));
            Assert.True(PerformanceCounterCategory.Exists("IpPbxPresMgr"));
            SPerformanceCounterManager.Remove();
            Assert.False(PerformanceCounterCategory.Exists("IpPbxPresMgr"));

            // Mono keeps the category for the rest of the process once a counter was opened
            // (Delete then fails), so the counters come last.
            Assert.True(SPerformanceCounterManager.Setup(false));
            PerformanceCounter counter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SiteCount, false);
            counter.Increment();
            counter.Increment();
            Assert.Equal(2, counter.RawValue);
            // a read-only counter is returned without the reset and reads the shared value
            Assert.Equal(2, SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SiteCount, true).RawValue);
        }
    }
}
