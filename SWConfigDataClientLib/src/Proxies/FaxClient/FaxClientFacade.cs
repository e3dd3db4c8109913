// The product's client library (SWConfigDataClientLib), missing from the repository: the fax client
// facade of the store over RenviLix's IFaxClientFacade, written from the callers in DirectoryHelper.
using RenviLix.Transport.FaxClient;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.FaxClient
{
    /// <summary>The store's fax client facade.</summary>
    public class FaxClientFacade : SProxyObject<IFaxClientFacade>
    {
        internal FaxClientFacade(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>Writes the fax client settings of a user.</summary>
        public void SetLocalSettings(int userID, FaxClientLocalConfigEntry entry)
        {
            Call(c => c.SetLocalSettings(userID, entry.ToTransport()));
        }
    }

    /// <summary>The fax client settings of a user (sender data on the cover page).</summary>
    public class FaxClientLocalConfigEntry : SEntry<TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry>
    {
        public int UserID { get { return m_Data.m_UserID; } set { m_Data.m_UserID = value; m_Data.m_UserID_Is_Null = false; } }
        public string StationID { get { return m_Data.m_StationID; } set { m_Data.m_StationID = value; m_Data.m_StationID_Is_Null = false; } }
        public int InternalNumber { get { return m_Data.m_InternalNumber; } set { m_Data.m_InternalNumber = value; m_Data.m_InternalNumber_Is_Null = false; } }
        public string Company { get { return m_Data.m_Company; } set { m_Data.m_Company = value; m_Data.m_Company_Is_Null = false; } }
        public string Address { get { return m_Data.m_Address; } set { m_Data.m_Address = value; m_Data.m_Address_Is_Null = false; } }
        public string Department { get { return m_Data.m_Department; } set { m_Data.m_Department = value; m_Data.m_Department_Is_Null = false; } }
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        public string Email { get { return m_Data.m_Email; } set { m_Data.m_Email = value; m_Data.m_Email_Is_Null = false; } }
        public string Phone { get { return m_Data.m_Phone; } set { m_Data.m_Phone = value; m_Data.m_Phone_Is_Null = false; } }
        public string Fax { get { return m_Data.m_Fax; } set { m_Data.m_Fax = value; m_Data.m_Fax_Is_Null = false; } }
        public bool Cover { get { return m_Data.m_Cover; } set { m_Data.m_Cover = value; m_Data.m_Cover_Is_Null = false; } }
    }
}
