/*
 * Adds the reference rows that users depend on, and single users, straight through a given
 * context, saving after every call so that later queries see the rows. Profiles must run first on
 * the database, because User always sets LocationID and all three profile ids to 1, the ids that
 * Profiles creates.
 */
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Tests
{
    /// <summary>Rows the tests start from, written straight through a context.</summary>
    static class Seed
    {
        /// <summary>A location and the three profiles every user refers to (all id 1).</summary>
        public static void Profiles(IpPbxContext ctx)
        {
            ctx.Locations.Add(new Location { LocationID = 1, Name = "Main", LongDistCallPrefix = "0", InternationalCallPrefix = "00", CountryCode = "49", AreaCode = "30", DefaultPublicAccessPrefix = "0" });
            ctx.CallingRightsProfiles.Add(new CallingRightsProfile { ProfileID = 1, Name = "Default", Description = "" });
            ctx.FeatureProfiles.Add(new FeatureProfile { FeatureProfileID = 1, Name = "Default", DisplayName = "Default" });
            ctx.AdminProfiles.Add(new AdminProfile { AdminProfileID = 1, Name = "None", DisplayName = "None" });
            ctx.SaveChanges();
        }

        /// <summary>
        /// Adds a user with the given id and name, saves it and returns the entity that the Users
        /// set handed back. The short name defaults to null and the conference flag to false.
        /// </summary>
        public static User User(IpPbxContext ctx, int id, string name, string shortName = null, bool conferenceUser = false)
        {
            var user = ctx.Users.Add(new User
            {
                UserID = id, Name = name, ShortName = shortName, ConferenceUser = conferenceUser,
                LocationID = 1, ProfileID = 1, FeatureProfileID = 1, AdminProfileID = 1,
            });
            ctx.SaveChanges();
            return user;
        }
    }
}
