/*
 * Carries a user's id together with location, feature and call-rights ids.
 */
namespace IpPbx.Web.Controller.Info
{
    public class UserProfileInfo
    {
        public int UserId { get; set; }
        public int LocationId { get; set; }
        public int FeatureId { get; set; }
        public int CallRightsId { get; set; }
    }
}
