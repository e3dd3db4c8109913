using System.Runtime.Serialization;

namespace LanvaNex.Datamanager
{
    /// <summary>A user of a site: the user's ID and the ID of the site the user belongs to.</summary>
    [DataContract]
    public class TUserID
    {
        [DataMember]
        public int m_UserID;

        [DataMember]
        public int m_SiteID;

        public TUserID() { }

        public TUserID(int userID, int siteID)
        {
            m_UserID = userID;
            m_SiteID = siteID;
        }
    }
}
