/*
 * Checks that IgnoreCaseComparer keeps equality and hashing consistent, including a case-folding
 * pair and nulls, and that two ServiceController extension methods reject invalid arguments.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using IpPbxConfigUtility;
using Xunit;

namespace IpPbxConfigUtility.Tests
{
    public class ComparerAndServiceTests
    {
        // Strings the comparer calls equal must hash equal, or hashed collections lose them.
        [Theory]
        [InlineData("IpPbxSrv", "IPPBXSRV", true)]
        [InlineData("\u00DF", "ss", true)]
        [InlineData("IpPbxSrv", "IpPbxCDS", false)]
        [InlineData(null, null, true)]
        [InlineData("IpPbxSrv", null, false)]
        public void IgnoreCaseComparer_EqualStringsHashEqual(string x, string y, bool equal)
        {
            var comparer = new IgnoreCaseComparer();
            Assert.Equal(equal, comparer.Equals(x, y));
            // A null pair counts as equal but is not hashed, because GetHashCode(null) throws, as
            // the next test shows.
            if (equal && x != null)
            {
                Assert.Equal(comparer.GetHashCode(x), comparer.GetHashCode(y));
                // A HashSet built with the comparer uses GetHashCode and Equals together, as real
                // lookups do, so y must be found from x's entry.
                Assert.Contains(y, new HashSet<string>(new[] { x }, comparer));
            }
        }

        [Fact]
        public void IgnoreCaseComparer_NullHash_Throws()
        {
            Assert.Throws<ArgumentNullException>(() => new IgnoreCaseComparer().GetHashCode(null));
        }

        // Both checks come before the service control manager is asked anything.
        [Fact]
        public void ServiceControllerExtensions_RejectBadArguments()
        {
            using (var sc = new ServiceController("IpPbxSrv"))
            {
                Assert.Throws<ArgumentException>(() => sc.SetSidType((ServiceSidType)2));
                Assert.Throws<ArgumentNullException>(() => sc.SetDependencies(null));
            }
        }
    }
}
