// The product's client library (SWConfigDataClientLib), missing from the repository: the admin facade
// of the store over RenviLix's IAdminFacade, written from the callers in ConfigurationTasks and DirectoryHelper.
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbxSrvRCW;
using RenviLix.Transport.Admin;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.WSAdminFacade;

namespace SWConfigDataClientLib.Proxies.Admin
{
    /// <summary>The store's administration: profiles, sites, licences, phone controllers, numbers.</summary>
    public class AdminFacade : SProxyObject<IAdminFacade>
    {
        internal AdminFacade(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>The IpPbx user id of the caller (0 for a caller without one).</summary>
        public int GetCurrentUserID()
        {
            return Call(c => c.GetCurrentUserID());
        }

        public int GetUserIdByLogin(string login)
        {
            return Call(c => c.GetUserIdByLogin(login));
        }

        public AdminProfileViewCollection GetAdminProfilesView()
        {
            return TransportFields.Load(new AdminProfileViewCollection(), Call(c => c.GetAdminProfilesView()), (TAdminProfileEnum.TAdminProfileEntry e) => new AdminProfileEntry(e));
        }

        /// <summary>The sites (this one and those connected to it).</summary>
        public List<ConnectedSiteEntry> GetConnectedSites()
        {
            return TransportFields.Entries<TConnectedSiteEnum.TConnectedSiteEntry>(Call(c => c.GetConnectedSites())).Select(e => new ConnectedSiteEntry(e)).ToList();
        }

        /// <summary>
        /// Hands licence keys to the store, which checks and adds them: the licences read from the
        /// keys, the store's result for each (<paramref name="results"/>) and the overall result
        /// (<paramref name="ret"/>, negative when the call failed).
        /// </summary>
        public SCl4LicenseInfoList AddLicenses(byte[] keyBuffer, out SUIntList results, out int ret)
        {
            TSCl4LicenseInfo[] licenses = null;
            uint[] resultArray = null;
            ret = Call(c => c.AddLicenses(keyBuffer, out licenses, out resultArray));
            results = new SUIntList();
            results.AddRange(resultArray ?? new uint[0]);
            SCl4LicenseInfoList list = new SCl4LicenseInfoList();
            list.AddRange((licenses ?? new TSCl4LicenseInfo[0]).Select(l => new SCl4LicenseInfo(l)));
            return list;
        }

        public bool SendActivationRequest(ActivationType type)
        {
            return Call(c => c.SendActivationRequest(type));
        }

        public bool ValidateActivationKey(string key)
        {
            return Call(c => c.ValidateActivationKey(key));
        }

        public void PutActivationKey(string key)
        {
            Call(c => c.PutActivationKey(key));
        }

        /// <summary>
        /// The standby role of the IpPbx server, whether it has a peer (<paramref name="connectedToMaster"/>),
        /// whether it is the active one (<paramref name="acceptConnections"/>) and the HRESULT of the
        /// query (<paramref name="connectionStatus"/>).
        /// </summary>
        public StandbyServerType GetIFBServerStateAndType(out bool connectedToMaster, out bool acceptConnections, out int connectionStatus)
        {
            bool active = false;
            bool connected = false;
            ushort type = 0;
            connectionStatus = Call(c => c.GetServerStateAndType(out active, out type, out connected));
            connectedToMaster = connected;
            acceptConnections = active;
            return (StandbyServerType)type;
        }

        public List<PhoneControllerEntry> GetPhoneControllerConfiguration(int phoneControllerID)
        {
            return TransportFields.Entries<TPhoneControllerEnum.TPhoneControllerEntry>(Call(c => c.GetPhoneControllerConfiguration(phoneControllerID))).Select(e => new PhoneControllerEntry(e)).ToList();
        }

        public void DeletePhoneControllerAddressRanges(int phoneControllerID)
        {
            Call(c => c.DeletePhoneControllerAddressRanges(phoneControllerID));
        }

        public void AddPhoneControllerAddressRange(int phoneControllerID, string beginAddress, string endAddress, string fallbackPhoneMgr, int id, string phoneMgr)
        {
            Call(c => c.AddPhoneControllerAddressRange(phoneControllerID, beginAddress, endAddress, fallbackPhoneMgr, id, phoneMgr));
        }

        /// <summary>The number ranges of the trunks (the store's view for port 0: of every port).</summary>
        public NumberRangeAdminViewPrimaryCollection GetNumberRangeAdminView1()
        {
            return TransportFields.Load(new NumberRangeAdminViewPrimaryCollection(), Call(c => c.GetPortNumberRangesAdminView1(0)), (TNumberRangeAdminViewEnum.TNumberRangeAdminViewEntry e) => new NumberRangeAdminViewEntry(e));
        }

        /// <summary>Looks a mailbox up on the mail server: 0 when found, with its name and id.</summary>
        public int HasMailbox(string name, ref string displayName, ref string mailboxID)
        {
            string display = displayName;
            string id = mailboxID;
            int result = Call(c => c.HasMailbox(name, ref display, ref id));
            displayName = display;
            mailboxID = id;
            return result;
        }

        /// <summary>The number in canonical form (+country code area code number) for a location.</summary>
        public string MakeNumberCanonical(string number, int locationID)
        {
            return Call(c => c.MakeNumberCanonical(number, locationID));
        }
    }

    /// <summary>The administration profiles.</summary>
    public class AdminProfileViewCollection : SEntryCollection<AdminProfileEntry>
    {
        /// <summary>The profiles in a list of their own, which a caller may sort and filter.</summary>
        public List<AdminProfileEntry> CreateSortableFilterCollection()
        {
            return this.ToList();
        }
    }

    /// <summary>An administration profile.</summary>
    public class AdminProfileEntry : SEntry<TAdminProfileEnum.TAdminProfileEntry>
    {
        internal AdminProfileEntry(TAdminProfileEnum.TAdminProfileEntry data) : base(data)
        {
        }

        public int AdminProfileID { get { return m_Data.m_AdminProfileID; } }
        public string Name { get { return m_Data.m_Name; } }
        public string DisplayName { get { return m_Data.m_DisplayName; } }
    }

    /// <summary>A site: this store or one connected to it.</summary>
    public class ConnectedSiteEntry : SEntry<TConnectedSiteEnum.TConnectedSiteEntry>
    {
        internal ConnectedSiteEntry(TConnectedSiteEnum.TConnectedSiteEntry data) : base(data)
        {
        }

        public int ConnectedIpPbxID { get { return m_Data.m_ConnectedIpPbxID; } }
        public bool IsLocalSite { get { return m_Data.m_IsLocalSite; } }
    }

    /// <summary>A phone controller configuration with its address ranges.</summary>
    public class PhoneControllerEntry : SEntry<TPhoneControllerEnum.TPhoneControllerEntry>
    {
        internal PhoneControllerEntry(TPhoneControllerEnum.TPhoneControllerEntry data) : base(data)
        {
            PhoneControllerAddressRangeEntryCollection = TransportFields.Load(new SEntryCollection<PhoneControllerAddressRangeEntry>(), data.m_TPhoneControllerAddressRangeEnum, (TPhoneControllerAddressRangeEnum.TPhoneControllerAddressRangeEntry e) => new PhoneControllerAddressRangeEntry(e));
        }

        public int PhoneControllerID { get { return m_Data.m_PhoneControllerID; } }

        public SEntryCollection<PhoneControllerAddressRangeEntry> PhoneControllerAddressRangeEntryCollection { get; private set; }
    }

    /// <summary>An address range a phone controller (and its fallback) serves.</summary>
    public class PhoneControllerAddressRangeEntry : SEntry<TPhoneControllerAddressRangeEnum.TPhoneControllerAddressRangeEntry>
    {
        internal PhoneControllerAddressRangeEntry(TPhoneControllerAddressRangeEnum.TPhoneControllerAddressRangeEntry data) : base(data)
        {
        }

        public string BeginAddress { get { return m_Data.m_BeginAddress; } set { m_Data.m_BeginAddress = value; m_Data.m_BeginAddress_Is_Null = false; } }
        public string EndAddress { get { return m_Data.m_EndAddress; } set { m_Data.m_EndAddress = value; m_Data.m_EndAddress_Is_Null = false; } }
        public string FallbackPhoneMgr { get { return m_Data.m_FallbackPhoneMgr; } set { m_Data.m_FallbackPhoneMgr = value; m_Data.m_FallbackPhoneMgr_Is_Null = false; } }
        public int Id { get { return m_Data.m_Id; } set { m_Data.m_Id = value; m_Data.m_Id_Is_Null = false; } }
        public string PhoneMgr { get { return m_Data.m_PhoneMgr; } set { m_Data.m_PhoneMgr = value; m_Data.m_PhoneMgr_Is_Null = false; } }
    }

    /// <summary>A number range of a trunk.</summary>
    public class NumberRangeAdminViewEntry : SEntry<TNumberRangeAdminViewEnum.TNumberRangeAdminViewEntry>
    {
        internal NumberRangeAdminViewEntry(TNumberRangeAdminViewEnum.TNumberRangeAdminViewEntry data) : base(data)
        {
        }
    }

    /// <summary>The number ranges of the trunks.</summary>
    public class NumberRangeAdminViewPrimaryCollection : SEntryCollection<NumberRangeAdminViewEntry>
    {
    }

    /// <summary>A licence as the store read it from a key.</summary>
    public class SCl4LicenseInfo
    {
        private readonly TSCl4LicenseInfo m_Data;

        internal SCl4LicenseInfo(TSCl4LicenseInfo data)
        {
            m_Data = data;
        }

        public uint OEMID { get { return m_Data.m_OEMID; } }
        public uint ProductID { get { return m_Data.m_ProductID; } }
        public uint VersionNumber { get { return m_Data.m_VersionNumber; } }
        public uint SerialNumber { get { return m_Data.m_SerialNumber; } }
        public bool bEvaluation { get { return m_Data.m_bEvaluation != 0; } }
        public SCl4LicenseLimitType LimitationType { get { return (SCl4LicenseLimitType)m_Data.m_LimitationType; } }
        public uint ExpirationDays { get { return m_Data.m_ExpirationDays; } }
        public DateTime ExpirationDate { get { return m_Data.m_ExpirationDate; } }
    }

    /// <summary>The licences the store read from keys.</summary>
    public class SCl4LicenseInfoList : List<SCl4LicenseInfo>
    {
    }

    /// <summary>The standby role of an IpPbx server (the store's numbering, as LanvaNex's StandbyServerType).</summary>
    public enum StandbyServerType
    {
        STB_SERVER_TYPE_STAND_ALONE = 0,
        STB_SERVER_TYPE_MASTER = 1,
        STB_SERVER_TYPE_STAND_BY = 2,
        STB_SERVER_TYPE_STAND_ALONE_CONFIGURED_AS_MASTER = 3,
    }
}
