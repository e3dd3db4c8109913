using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using Xunit;

namespace IpPbxCDSSharedServiceLib.Tests
{
    public class SigRelAuthManagerTests
    {
        private class Group : TPresenceConfiguration.TGroup
        {
            public Group(int site, int id, params int[] members) { m_iSiteID = site; m_iGroupID = id; m_asMemberUserIDs = members; m_asNumbers = new string[0]; }
        }

        private class Relation : TPresenceConfiguration.TSignalRelation
        {
            // "u5" = user 5, "g7" = group 7, all on site 1
            public Relation(string source, string destination, SignalType type)
            {
                m_iSourceSiteID = 1; m_iDestinationSiteID = 1;
                m_bSourceIsGroup = source[0] == 'g'; m_iSourceItemID = int.Parse(source.Substring(1));
                m_bDestinationIsGroup = destination[0] == 'g'; m_iDestinationItemID = int.Parse(destination.Substring(1));
                m_iSignalType = (int)type;
            }
        }

        // Users 1,2 in group 10; users 3,4 in group 20; user 5 in no group.
        private static readonly TPresenceConfiguration.TGroup[] Groups = { new Group(1, 10, 1, 2), new Group(1, 20, 3, 4) };

        [Theory]
        // own status, with no relation at all
        [InlineData(1, 1, SignalType.Status, true)]
        // no relation between the two
        [InlineData(5, 1, SignalType.Status, false)]
        // user 3 sends to user 5: 5 sees 3, but not the other way round, and only for the related type
        [InlineData(5, 3, SignalType.Status, true)]
        [InlineData(3, 5, SignalType.Status, false)]
        [InlineData(5, 3, SignalType.IncomingCalls, false)]
        // group 20 (3,4) sends to group 10 (1,2): members of 10 see members of 20
        [InlineData(2, 4, SignalType.Status, true)]
        [InlineData(4, 2, SignalType.Status, false)]
        // group 10 signals to itself (mutual): its members see each other, for that type only
        [InlineData(1, 2, SignalType.UserState, true)]
        [InlineData(1, 2, SignalType.InstantMessaging, false)]
        // user 5 sends to group 20: its members see 5
        [InlineData(4, 5, SignalType.Status | SignalType.IncomingCalls, true)]
        public void UserAMayReceiveStatusOfUserBOnlyThroughRelations(int userA, int userB, SignalType type, bool allowed)
        {
            var relations = new TPresenceConfiguration.TSignalRelation[]
            {
                new Relation("u3", "u5", SignalType.Status),
                new Relation("g20", "g10", SignalType.Status),
                new Relation("g10", "g10", SignalType.UserState),
                new Relation("u5", "g20", SignalType.IncomingCalls),
            };
            var manager = new SigRelAuthManager(relations, Groups, 5);

            Assert.Equal(allowed, manager.IsUserAAllowedToReceiveStatusFromUserB(new EntityID(1, userA), new EntityID(1, userB), type));
        }
    }
}
