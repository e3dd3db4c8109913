// The product's client library (SWConfigDataClientLib), missing from the repository: the phone
// firmware list of the store over RenviLix's IFirmwareEnum, written from the callers in ConfigurationTasks.
using RenviLix.Transport.Firmware;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;

namespace SWConfigDataClientLib.Proxies.Firmware
{
    /// <summary>The firmware entries a filter fetched.</summary>
    public class FirmwareEnum : SEnumProxy<IFirmwareEnum, TFirmwareEnum, TFirmwareEnum.TFirmwareEntry, FirmwareEntry, SEntryCollection<FirmwareEntry>>
    {
        /// <summary>
        /// Internal, so only code inside this library creates the proxy, handing in the LibManager
        /// it calls through.
        /// </summary>
        internal FirmwareEnum(LibManager libManager) : base(libManager)
        {
        }

        public void ExecuteFilterAll(OrderByList orderBy)
        {
            // Converts orderBy with OrderByList.ToTransport, asks the service for every firmware
            // entry and passes the returned enum to Load.
            Load(Call(c => c.getEnumAll(OrderByList.ToTransport(orderBy))));
        }

        protected override FirmwareEntry Wrap(TFirmwareEnum.TFirmwareEntry data)
        {
            return new FirmwareEntry(data);
        }

        protected override int Key(TFirmwareEnum.TFirmwareEntry data)
        {
            // Entries are keyed by m_EntryID.
            return data.m_EntryID;
        }

        protected override TFirmwareEnum UpdateEnum(TFirmwareEnum tEnum)
        {
            // The lambda captures tEnum, so whatever updateEnum writes back through ref is the
            // value returned on the next line.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TFirmwareEnum.TFirmwareEntry UpdateEntry(TFirmwareEnum.TFirmwareEntry data, bool validateAndSave)
        {
            // validateAndSave is passed through unchanged, and the lambda captures data, so what
            // updateEntry writes back through ref is what this returns.
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>The firmware of a phone type.</summary>
    public class FirmwareEntry : SEnumEntry<TFirmwareEnum.TFirmwareEntry>
    {
        public FirmwareEntry()
        {
        }

        internal FirmwareEntry(TFirmwareEnum.TFirmwareEntry data) : base(data)
        {
        }

        /// <summary>
        /// Every setter also clears the field's _Is_Null flag, so assigning even null marks the
        /// field as holding a value rather than being null.
        /// </summary>
        public string PhoneID { get { return m_Data.m_PhoneID; } set { m_Data.m_PhoneID = value; m_Data.m_PhoneID_Is_Null = false; } }
        public string FirmwareFile { get { return m_Data.m_FirmwareFile; } set { m_Data.m_FirmwareFile = value; m_Data.m_FirmwareFile_Is_Null = false; } }
        public string FirmwareVersion { get { return m_Data.m_FirmwareVersion; } set { m_Data.m_FirmwareVersion = value; m_Data.m_FirmwareVersion_Is_Null = false; } }
        public bool Enabled { get { return m_Data.m_Enabled; } set { m_Data.m_Enabled = value; m_Data.m_Enabled_Is_Null = false; } }
    }
}
