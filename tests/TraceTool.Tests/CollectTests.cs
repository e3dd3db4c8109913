using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace TraceTool.Tests
{
    [Collection("Installation")]
    public class CollectTests
    {
        /// <summary>
        /// The command line's collect: the trace files of the date range, the dumps and the system report with
        /// the problem description go into a zip named after the ticket, whose comment carries the ticket id; the
        /// files the collector made are listed for deletion.
        /// </summary>
        [Fact]
        public void CreateFilesAndUpload_ZipsTheDateRangeWithTheReport()
        {
            using (Installation installation = new Installation())
            {
                string t = installation.TraceFolder;
                installation.AddFile(t, "QueueManager-new.log", 1);
                installation.AddFile(t, "QueueManager-old.log", 20);
                installation.AddFile(installation.DumpFolder, "IpPbxSrv-1.dmp", 1);
                string output = Directory.CreateDirectory(Path.Combine(installation.Root, "out")).FullName;
                string log;
                int exitCode = installation.Run(out log, "/collect", "/AddSystemInfo:false", "/AddEventLog:false", "/AddProductInfo:false",
                    "/DateBegin:" + DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"), "/DateEnd:" + DateTime.Today.ToString("yyyy-MM-dd"),
                    "/Description:Calls drop after 30 s", "/TicketId:T 4711", "/FilePath:" + output);

                Assert.True(exitCode == 0, log);
                string zip = Assert.Single(Directory.GetFiles(output, "Traces_T-4711_*.zip"));
                using (ZipFile archive = new ZipFile(zip))
                {
                    string[] names = archive.Cast<ZipEntry>().Select(entry => entry.Name).OrderBy(name => name).ToArray();
                    Assert.Equal(new[] { "IpPbxSrv-1.dmp", "QueueManager-new.log", "TraceToolSysinfo.xml" }, names);
                    Assert.Contains("Ticket ID: T-4711", archive.ZipFileComment);
                    using (StreamReader report = new StreamReader(archive.GetInputStream(archive.GetEntry("TraceToolSysinfo.xml"))))
                    {
                        Assert.Contains("<ProblemDescription>Calls drop after 30 s</ProblemDescription>", report.ReadToEnd());
                    }
                }
                // the files the collector made for the zip are gone
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "TraceTool", "TraceToolSysinfo.xml")));
            }
        }
    }
}
