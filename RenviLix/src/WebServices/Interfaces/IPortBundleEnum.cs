/*
 * Declares the WCF service contract for reading and changing port bundle records and the data tied
 * to them: routed numbers, provider and number-format profiles, static pre-shared keys and trunk
 * infos. It opens with the session and version operations that IPortManagerFacade,
 * IPublicNumberEnum, IReportingFacade and IRoleEnum also declare. Then come the edit operations,
 * which send entries and enums both ways by ref, and the lookups by ID, location, name or all
 * records. Every operation except Ping declares TException as its fault type.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.PortBundle;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel None is set only on the contract and no operation sets its own level, so
    /// every operation here can run over a binding that neither signs nor encrypts messages.
    /// </summary>
    [ServiceContract(ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
	public interface IPortBundleEnum
	{
        /// <summary>
        /// Ping is the only operation here without a FaultContract, so a failure in it cannot reach
        /// the client as a typed TException fault.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TPortBundleEnum.TPortBundleEntry entry, bool validateAndSave);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TPortBundleEnum tEnum);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TPortBundleEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortBundleEnum getEnumByID(int PortBundleID);
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortBundleEnum getEnumByLocationID(int LocationID, TOrderBy[] orderByList);
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortBundleEnum getEnumByName(string name, TOrderBy[] orderByList);
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortBundleEnum getEnumAll(TOrderBy[] orderByList);

        // Methods to read / set RoutedNumbers of PortBundle
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddRoutedNumbers(TRoutedNumberEnum.TRoutedNumberEntry[] tEntries);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRoutedNumbers(int[] RoutedNumberIDs);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int[] GetRoutedNumberIDsWithDescriptionLike(string Description);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TRoutedNumberEnum GetRoutedNumbers(TPortBundleEnum.TPortBundleEntry tEntry);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetRoutedNumbers(TPortBundleEnum.TPortBundleEntry tEntry, TRoutedNumberEnum tEntries);

        // GetAllProviderProfiles
        [OperationContract]
        [FaultContract(typeof(TException))]
        TProviderProfileEnum GetAllProviderProfiles();

        // GetProviderProfileByID
        [OperationContract]
        [FaultContract(typeof(TException))]
        TProviderProfileEnum GetProviderProfileByID(string providerID);

        // GetProviderProfileByPortBundleType
        [OperationContract]
        [FaultContract(typeof(TException))]
        TProviderProfileEnum GetProviderProfileByPortBundleType(int Type);

        // GetAllNumberFormatProfiles
        [OperationContract]
        [FaultContract(typeof(TException))]
        TNumberProfileEnum GetAllNumberFormatProfiles();

        // GetNumberFormatProfileByID
        [OperationContract]
        [FaultContract(typeof(TException))]
        TNumberProfileEnum GetNumberFormatProfileByID(string providerID);

        // GetStaticPSK
        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] GetStaticPSK(int PortID);

        // SetStaticPSK
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetStaticPSK(int PortID, byte[] PSK);

        // DeleteStaticPSK
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteStaticPSK(int PortID);
        
        // GetAllTrunkInfos
        [OperationContract]
        [FaultContract(typeof(TException))]
        System.Collections.Generic.ICollection<IpPbx.Configuration.Model.Info.TrunkInfo> GetAllTrunkInfos();

        /// <summary>
        /// This method returns nothing, so any outcome other than success can reach the client only
        /// as a fault, such as the declared TException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void VerifyCanCreateVoiceChannels(int amount);
	}
}
