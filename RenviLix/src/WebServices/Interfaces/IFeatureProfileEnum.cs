/*
 * Declares a WCF service contract for feature profiles: listing and saving profiles, counting and
 * listing the users of each profile, assigning users to a profile, and reading the IDs of two
 * particular profiles. After the eight shared operations, it uses the same entry and list pattern
 * with ref parameters as the fax job and configuration contracts. Every operation except Ping may
 * fail with a typed TException fault.
 */
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.FeatureProfiles;
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces
{
    [ServiceContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IFeatureProfileEnum
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserName(out String UserName);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool HasRole(BuildInRoles role);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        System.TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// When the entry comes back in the reply, it replaces the caller's copy, whatever value
        /// validateAndSave had.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TFeatureProfileEnum.TFeatureProfileEntry entry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TFeatureProfileEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TFeatureProfileEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFeatureProfileEnum getEnumByID(int ProfileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFeatureProfileEnum getEnum();

        /// <summary>
        /// The input is an array of IDs and the result is an array of counts, but the contract does
        /// not tie their lengths or order together; the implementation decides that.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int[] GetAssignedUserCounts(int[] ProfileIDs);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        ICollection<FeatureInfo> GetAllFeatureInfos();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool CanAssignFeatureProfile(int userId, int featureProfileId);

        /// <summary>
        /// List&lt;int&gt; is sent as an array on the wire, so the client proxy may show it as an
        /// array or a list depending on how the proxy was generated.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        List<int> GetUsersWithFeatureProfile(int featureProfileId);

        /// <summary>
        /// Besides a TException fault, the bool result is the only outcome the caller receives for
        /// the whole user list.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool AssignUsersToFeatureProfile(int featureProfileId, List<int> userIds);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetDeactivatedFeatureProfileId();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetServiceUserFeatureProfileId();
    }
}
