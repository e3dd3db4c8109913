/*
 * Flat projection of one user's id, names and conference flag, plus its admin, feature and
 * calling-rights profile ids, held as plain ints without navigation properties.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class UserProfileInfo
    {
        public int UserID { get; set; }
        public int AdminProfileID { get; set; }
        public int FeatureProfileID { get; set; }
        public int CallingRightProfileID { get; set; }
        public bool ConferenceUser { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
