/*
 * Checks that CallDetailRecordStreamReader turns records into CSV or JSON text and that
 * MemCdrDataAdapter stores records and CDR file state. Read pulls the stream through a 7-byte
 * BufferedStream and a StreamReader, so output handed out across many small reads must still join
 * into the expected text.
 */
using System;
using System.IO;
using System.Linq;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class CallDetailRecordTests
    {
        static readonly CallDetailRecord[] Records =
        {
            new CallDetailRecord { EntryId = 1, CallId = 100, EntryDate = new DateTime(2026, 1, 2, 3, 4, 5), Duration = 42, Direction = "Outbound", OriginationName = "Smith; John", CalledNumber = "+4930123" },
            new CallDetailRecord { EntryId = 2, CallId = 101, EntryDate = new DateTime(2026, 1, 2, 3, 5, 0), Duration = 7, Direction = "Inbound" },
        };

        /// <summary>
        /// log receives a count from the reader; with the two Records the CSV test sees 2.
        /// </summary>
        static string Read(ResponseType type, int version, CallDetailRecord[] records, Action<int> log = null)
        {
            var db = new MemoryDatabase();
            // A small buffer makes the reader hand out its lines in pieces.
            using (var reader = new CallDetailRecordStreamReader(db.Main(), records, type, version, log))
            using (var buffered = new BufferedStream(reader, 7))
            using (var text = new StreamReader(buffered))
            {
                return text.ReadToEnd();
            }
        }

        [Fact]
        public void CsvHasAHeaderAndOneQuotedLinePerRecord()
        {
            int logged = -1;
            // Lines end with CR LF; RemoveEmptyEntries drops the empty piece after the final line
            // break.
            var lines = Read(ResponseType.Csv, 1, Records, n => logged = n).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(3, lines.Length);
            Assert.StartsWith("EntryId;EntryDate;CallId;", lines[0]);
            // Fields are separated by semicolons, unset fields stay empty, and a value containing
            // a semicolon is wrapped in double quotes.
            Assert.Equal("1;2026-01-02 03:04:05;100;;;;42;Outbound;;\"Smith; John\";+4930123;;;;", lines[1]);
            Assert.Equal(2, logged);
            // Version 2 adds columns at the end of the header, and with no records the output is
            // the header alone.
            Assert.EndsWith(";ChargingUnits;LocationName;TrunkName", Read(ResponseType.Csv, 2, new CallDetailRecord[0]).TrimEnd());
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void JsonIsOneArrayOfTheRecords(int count)
        {
            // With count 0 the output must still parse as an empty array rather than empty text.
            var array = JArray.Parse(Read(ResponseType.Json, 1, Records.Take(count).ToArray()));
            Assert.Equal(Records.Take(count).Select(r => r.CallId), array.Select(t => (int)t["CallId"]));
        }

        [Fact]
        public void RecordsAndFileStateAreStored()
        {
            var db = new MemoryDatabase();
            var adapter = new MemCdrDataAdapter(db);
            adapter.AddCallDetailRecord(Records.Select(r => new CallDetailRecord { CallId = r.CallId, EntryDate = r.EntryDate }).ToList());
            var meta = adapter.AddCallDetailRecordFileMetaData(new CallDetailRecordFileMetaData { Id = 1, LastCdrFileId = 4 });
            meta.LastCdrFileId = 5;
            adapter.SetCallDetailRecordFileMetaData(meta);

            Assert.Equal(5, adapter.GetCallDetailRecordFileMetaData().LastCdrFileId);
            using (var ctx = db.Main())
            {
                // The records were added without EntryId, so the store assigns the ids, in
                // insertion order as this ordering shows.
                Assert.Equal(new[] { 100, 101 }, ctx.CallDetailRecords.OrderBy(r => r.EntryId).Select(r => r.CallId).ToArray());
            }
        }
    }
}
