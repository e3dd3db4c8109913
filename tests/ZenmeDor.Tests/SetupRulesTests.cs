/*
 * Unit checks of setup rules that run without SQL Server. They cover password masking in traced
 * connection strings, validation of database option text, report filtering by entry type, and the
 * HttpConfig helpers off Windows.
 */
using System;
using System.IO;
using System.Linq;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;
using ZenmeDor.UpdateDACFx;

namespace ZenmeDor.Tests
{
    // What the setup checks and decides before it goes to SQL Server.
    public class SetupRulesTests
    {
        [Fact]
        public void TracesNeverShowTheDatabasePassword()
        {
            // The Production configuration's password contains a quote and a semicolon, yet it
            // must not appear in the traced string, while the login name must stay.
            string traced = SDBConnection.ForTracing(DatabaseConfigurationTests.Production().ConnectionString(false));
            Assert.DoesNotContain("p'w;d=1", traced);
            Assert.Contains("IpPbxLogin", traced);
        }

        [Fact]
        public void OnlyDatabaseOptionKeywordsReachSqlServer()
        {
            // Checked before any connection is opened: the option is written into ALTER DATABASE.
            var connection = new SDBConnection("nohost", "IpPbxCfg");
            // The host cannot be reached, so only the argument check can produce this exception.
            Assert.Throws<SArgumentException>(() => connection.SetDatabaseOption("AUTO_CLOSE OFF; DROP DATABASE x --", false));
        }

        [Fact]
        public void UpdateReportSelectsEntriesByType()
        {
            var report = new UpdateReport();
            report.AddMessage(ReportEntryType.Info, "schema up to date");
            report.AddMessage(ReportEntryType.Warning, "collation repaired");
            report.AddMessage(ReportEntryType.Error, "login failed");

            // Flags combine: Warning | Error leaves out the Info line and keeps the order in which
            // messages were added.
            Assert.Equal(new[] { "collation repaired", "login failed" }, Lines(report.Report(ReportEntryType.Warning | ReportEntryType.Error)));
            Assert.Equal(3, Lines(report.Report(ReportEntryType.All)).Length);
        }

        private static string[] Lines(string text)
        {
            // RemoveEmptyEntries drops the empty piece after a trailing newline, so only the
            // entries are counted.
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void HttpConfigurationEndsAtHttpSys()
        {
            // The checks run only off Windows, where the HTTP.sys calls are expected to fail and
            // leave netsh command text in answer.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return;
            string answer;
            // Registering https on port 9100 under ippbx returns false, and answer holds the
            // urlacl command built from those values.
            Assert.False(HttpConfig.UrlRegister(true, "ippbx", 9100, out answer));
            Assert.Contains("netsh http add urlacl url=https://+:9100/ippbx/", answer);
            Guid appId;
            // No certificate is found, and answer shows the sslcert query for the any-address
            // binding on the same port.
            Assert.Null(HttpConfig.GetSslCertificate(9100, out appId, out answer));
            Assert.Contains("show sslcert ipport=0.0.0.0:9100", answer);
        }
    }
}
