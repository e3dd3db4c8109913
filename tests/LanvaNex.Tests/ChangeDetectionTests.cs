/*
 * Checks change logs built from typed data sets by comparing each row's original and current
 * versions. A port bundle's ports are logged as fax and voice channel changes, and a deleted fax
 * channel is logged under the name it had.
 */
using System.Linq;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using Xunit;

namespace LanvaNexTests
{
    public class ChangeDetectionTests
    {
        /// <summary>
        /// G729 is always off here, so in the expected entries the voice channels follow G711
        /// alone.
        /// </summary>
        private static void AddPort(DataSetPortBundle ds, int id, string name, bool g711, bool t38, int maxCalls)
        {
            var port = ds.Port.NewPortRow();
            port.PortID = id;
            port.PortBundleID = 1;
            port.Name = name;
            port.CodecG711 = g711;
            port.CodecG729 = false;
            port.CodecT38 = t38;
            port.MaxCalls = maxCalls;
            ds.Port.AddPortRow(port);
        }

        [Fact]
        public void PortChangesAreFoundByComparingRowVersions()
        {
            var ds = new DataSetPortBundle();
            AddPort(ds, 1, "Kept", true, false, 4);
            AddPort(ds, 2, "Removed", true, true, 2);
            // AcceptChanges makes these rows the original versions; without it, every row would
            // count as added.
            ds.AcceptChanges();

            // Fax channels equal MaxCalls when T38 is on and 0 otherwise, so Kept goes from 0 to
            // 4.
            ds.Port[0].CodecT38 = true;      // fax channels 0 -> 4, voice unchanged
            ds.Port[1].Delete();
            AddPort(ds, 3, "Added", false, true, 8);

            var log = new PortBundleChangeLog("admin", ds);

            // Each entry is flattened to Kind|ItemName|OldValue|NewValue, and a null value shows
            // as empty.
            var entries = log.Entries.Select(e => string.Join("|", e.Kind, e.ItemName, e.OldValue, e.NewValue)).ToArray();
            // The deleted row comes first with empty new values, then the modified row with only
            // its fax change, then the added row with empty old values and 0 voice channels since
            // G711 is off; the order is compared too.
            Assert.Equal(new[]
            {
                "TrunkChanged_FaxChannelsModifed|Removed|2|",
                "TrunkChanged_VoiceChannelsModifed|Removed|2|",
                "TrunkChanged_FaxChannelsModifed|Kept|0|4",
                "TrunkChanged_FaxChannelsModifed|Added||8",
                "TrunkChanged_VoiceChannelsModifed|Added||0",
            }, entries);
        }

        [Fact]
        public void RemovedFaxChannelIsLoggedUnderItsOriginalName()
        {
            var ds = new DataSetFaxServer();
            var ch = ds.FaxChannels.NewFaxChannelsRow();
            ch.Name = "Channel 1";
            ds.FaxChannels.AddFaxChannelsRow(ch);
            ds.AcceptChanges();
            // A deleted row's current version can no longer be read, so the logged name must come
            // from its original version.
            ds.FaxChannels[0].Delete();

            var entry = Assert.Single(new FaxChangeLog("admin", ds).Entries);
            Assert.Equal(KindOfChange.FaxChanged_ChannelRemoved, entry.Kind);
            Assert.Equal("Channel 1", entry.OldValue);
            Assert.Null(entry.NewValue);
        }
    }
}
