/*
 * Builds a full sync message by hand from an in-memory site dataset and sends it through a
 * presence manager facade, as one site would to another. Before that, the real message builder
 * runs only up to its database access. The sent text is deserialized and checked field by field,
 * which shows which of the user's numbers reach a receiver that takes public numbers but no
 * internal ones. The same text is then handed to the receiving side while the sync manager runs,
 * and the test waits for the worker's trace line naming the timestamp and the sender. SyncManager
 * must be running before the text is received, and it is stopped in a finally block so the worker
 * does not outlive the test.
 */
using System;
using System.Linq;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Sync;
using RenviLix.PresMgr;
using RenviLix.Server.SyncManager;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>Multi-site sync: a full sync message built, compressed, sent through the presence manager and read back.</summary>
    [Collection(ServerJobs.Collection)]
    public class SyncMessageTests
    {
        /// <summary>
        /// The sender's site id: it is set on the local site row, expected back on the received
        /// SenderSide, and expected inside the trace line the worker writes.
        /// </summary>
        static readonly Guid SiteA = new Guid("6a1c3f52-40f1-4e8b-9d0e-1f2a3b4c5d6e");

        /// <summary>This site's users and groups as DMSyncManager.FillDataSetWithLocalItems reads them.</summary>
        static DataSetSyncManager LocalItems()
        {
            // Only the tables the payload reads are filled: one connected site, one user with four
            // numbers and one extra mail address, and one group with a number and that user as its
            // member.
            var ds = new DataSetSyncManager();
            var site = ds.ConnectedSites.NewConnectedSitesRow();
            site.ConnectedIpPbxID = 1;
            site.SiteGUID = SiteA;
            site.MasterServer = "site-a.example";
            site.StandbyServer = "";
            site.SIPRealm = "a.example";
            // This is the only site row, so ds.ConnectedSites[0] in the test picks it as the
            // sender side.
            site.IsLocalSite = true;
            ds.ConnectedSites.AddConnectedSitesRow(site);

            var ann = ds.LocalUserList.NewLocalUserListRow();
            ann.UserID = 11;
            ann.Name = "Ann Smith";
            ann.EMailAddr = "ann@a.example";
            ann.LoginDeviceType = 2;
            ds.LocalUserList.AddLocalUserListRow(ann);
            // Each tuple is one number row for user 11, flagged internal, fax or hidden. With
            // internal numbers excluded, the test expects the first to be dropped and the other
            // three to land in Numbers, FaxNumbers and HiddenNumbers respectively.
            foreach (var (number, isInternal, fax, hide) in new[] { ("201", true, false, false), ("+49301234201", false, false, false),
                ("+49301234299", false, true, false), ("+49301234202", false, false, true) })
            {
                var row = ds.LocalUserNumberList.NewLocalUserNumberListRow();
                row.UserID = 11;
                row.Number = number;
                row.IsInternal = isInternal;
                row.IsFaxNumber = fax;
                row.Hide = hide;
                ds.LocalUserNumberList.AddLocalUserNumberListRow(row);
            }

            var mail = ds.LocalUserEmailAddressList.NewLocalUserEmailAddressListRow();
            mail.UserID = 11;
            mail.Address = "ann.smith@a.example";
            ds.LocalUserEmailAddressList.AddLocalUserEmailAddressListRow(mail);

            var sales = ds.LocalGroupList.NewLocalGroupListRow();
            sales.GroupID = 21;
            sales.Name = "Sales";
            ds.LocalGroupList.AddLocalGroupListRow(sales);
            // The group's number is public, so it survives a message built without internal
            // numbers.
            var groupNumber = ds.LocalGroupNumberList.NewLocalGroupNumberListRow();
            groupNumber.GroupID = 21;
            groupNumber.Number = "+49301234500";
            groupNumber.IsInternal = false;
            ds.LocalGroupNumberList.AddLocalGroupNumberListRow(groupNumber);
            // Links group 21 to user 11; the receiver sees this as a member list of user ids.
            var member = ds.Membership.NewMembershipRow();
            member.GroupID = 21;
            member.UserID = 11;
            ds.Membership.AddMembershipRow(member);
            return ds;
        }

        [Fact]
        public void FullSyncMessageIsCompressedSentThroughThePresenceManagerAndReadBackByTheOtherSite()
        {
            StoreDatabase.AtThisMachine();
            // The message is built from this site's items, which DMSyncManager reads from SQL: here it stops there.
            StoreDatabase.StopsAtSql(() => SyncMessage.CreateFullSyncMessage(false, false, true, 0, false));

            // The rest of CreateFullSyncMessage, for a receiver that takes public numbers but no internal ones.
            var ds = LocalItems();
            // lTimestamp 4711 is expected back both on the deserialized message and in the
            // worker's trace text; the flags say public numbers only, and the assertions below
            // show the payload leaving out the internal number.
            var message = new SyncMessage
            {
                bFullSync = true,
                bIncludesInternalNumbers = false,
                bIncludesPublicNumbers = true,
                lTimestamp = 4711,
                SenderSide = new SyncServerItem(ds.ConnectedSites[0]),
                aSiteHistory = new SyncServerItem[0],
                m_FullPayLoad = new FullSyncMessagePayLoad(ds, false, true, false),
            };

            // The facade is disposed at the end of the block, after the receiving side has run;
            // Next() yields the calls it saw as text, and SyncMessages holds the message strings
            // it was handed.
            using (var presMgr = new PresenceManagerFacade())
            {
                // as BroadcastSyncMessageAction hands each message to the presence manager for transport
                ServerJobs.OnOwnThread(() =>
                {
                    var client = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    // The second argument, 3, is passed again to ReceiveSyncMessage below, so both
                    // sides of the exchange use the same value.
                    client.BroadcastSyncMessage(new[] { new TSyncMessageReceiver("site-b.example", 3, false, true, 1, false, "127.0.0.1") },
                        message.Serialize());
                    client.Close();
                });
                // Exactly one broadcast call is expected, named with the single receiver's host.
                Assert.Equal("BroadcastSyncMessage site-b.example", presMgr.Next());
                string sent = presMgr.SyncMessages.Take();
                // The user's name must not appear in the sent string, which shows that the payload
                // does not travel as readable text.
                Assert.DoesNotContain("Ann Smith", sent);

                // The other site's store reads it back ...
                var received = SyncMessage.Deserialize(sent);
                // Five header values are compared as one tuple, so a mismatch shows all of them at
                // once.
                Assert.Equal((SiteA, "site-a.example", 4711L, true, false), (received.SenderSide.IpPbxSiteID, received.SenderSide.MasterServer,
                    received.lTimestamp, received.bIncludesPublicNumbers, received.bIncludesInternalNumbers));
                // Single fails unless exactly one user arrived.
                var user = received.m_FullPayLoad.UserItems.Single();
                Assert.Equal((11, "Ann Smith", "ann@a.example", 2), (user.UserID, user.Name, user.EMailAddr, user.LoginDeviceType));
                // Only the public number that is neither fax nor hidden remains here; the internal
                // short number is left out because the message excludes internal numbers.
                Assert.Equal(new[] { "+49301234201" }, user.Numbers);
                Assert.Equal(new[] { "+49301234202" }, user.HiddenNumbers);
                Assert.Equal(new[] { "+49301234299" }, user.FaxNumbers);
                var group = received.m_FullPayLoad.GroupItems.Single();
                Assert.Equal("Sales", group.Name);
                Assert.Equal(new[] { "+49301234500" }, group.Numbers);
                // Members arrive as user ids, here from the one membership row.
                Assert.Equal(new[] { 11 }, group.Members);
                Assert.Equal("ann.smith@a.example", received.m_FullPayLoad.UserEmailAddresses.Single().Address);

                // ... as its presence manager hands it on: the sync worker reads and processes it up to its SQL.
                SyncManager.Start();
                // Stop runs in finally so that the worker is stopped even when the wait fails.
                try
                {
                    new WCFPresenceManagerFacadeImpl().ReceiveSyncMessage(3, sent, "127.0.0.1");
                    // The expected text is built from the timestamp, the sender's master server
                    // and SiteA in the default Guid format; Assert.True fails if Wait does not see
                    // that line within ten seconds.
                    Assert.True(TraceLines.Wait(TimeSpan.FromSeconds(10), "ProcessFullSync", "Message TS=4711, Sender=site-a.example(" + SiteA + ")"));
                }
                finally
                {
                    SyncManager.Stop();
                }
            }
        }
    }
}
