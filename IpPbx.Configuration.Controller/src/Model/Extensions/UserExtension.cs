/*
 * Builds a UserInfo summary from a User entity. The entity's ProfileID, which is the
 * calling-rights profile key, is published as CallAccessProfileId; the class has no access
 * modifier, so it is internal to this assembly.
 */
using IpPbx.Configuration.Model.Info;

namespace IpPbx.Configuration.Controller.Model.Extensions
{
    static class UserExtension
    {
        public static UserInfo ToInfo(this User user)
        {
            return new UserInfo
            {
                AdminProfileId = user.AdminProfileID,
                CallAccessProfileId = user.ProfileID,
                UserId = user.UserID,
                Name = user.Name,
                FeatureProfileId = user.FeatureProfileID,
                ShortName = user.ShortName,
                LocationId = user.LocationID
            };
        }
    }
}
