/*
 * Declares the WCF service contract for location enums. Callers can check reachability and client
 * version, query the current user and roles, and read location enums by ID, name, default or all,
 * with sort order. They can also update or reload entries, reseller entries and the default
 * location. Each operation except Ping may return a typed TException fault, and the contract
 * requires no signing or encryption of its messages.
 */
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.Locations;
using System;
using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces {
  [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
  public interface ILocationEnum {
    /// <summary>
    /// Ping declares no fault contract, so a failure here does not reach the client as a typed
    /// TException fault.
    /// </summary>
    [OperationContract]
    void Ping();

    [OperationContract]
    [FaultContract(typeof(TException))]
    string[] GetSupportedClientVersions();

    [OperationContract]
    [FaultContract(typeof(TException))]
    int GetCurrentUserID();

    /// <summary>
    /// The name comes back through the out parameter as an extra part of the same reply as the int
    /// result.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(TException))]
    int GetCurrentUserName(out string UserName);

    [OperationContract]
    [FaultContract(typeof(TException))]
    void CheckVersion();

    [OperationContract]
    [FaultContract(typeof(TException))]
    bool HasRole(BuildInRoles role);

    [OperationContract]
    [FaultContract(typeof(TException))]
    string[] GetPossibleIpPbxUserNames();

    [OperationContract]
    [FaultContract(typeof(TException))]
    TimeSpan GetServerRequestTimeOut();

    [OperationContract]
    [FaultContract(typeof(TException))]
    void Clear(Guid RowId);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TOrderBy[] getOrderByList();

    /// <summary>
    /// Because the entry is passed by ref, the service's version of it is sent back in the reply
    /// and replaces the caller's copy.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(TException))]
    void updateEntry(ref TLocationEnum.TLocationEntry entry, bool validateAndSave);

    [OperationContract]
    [FaultContract(typeof(TException))]
    void updateEnum(ref TLocationEnum tEnum);

    [OperationContract]
    [FaultContract(typeof(TException))]
    void updateResellerLocationEntry(LanvaNex.Datamanager.Location.ResellerLocationEntry resellerLocationEntry);

    /// <summary>
    /// By ref, so the reloaded enum comes back in the reply and overwrites what the client passed
    /// in.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(TException))]
    void reloadEnum(ref TLocationEnum tEnum);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TValueList[] getValueLists(UInt32 ValueLists);

    [OperationContract]
    [FaultContract(typeof(TException))]
    void setAsDefaultLocation(TLocationEnum.TLocationEntry entry);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TTimeZoneInformation[] GetAllSystemTimezones();

    [OperationContract]
    [FaultContract(typeof(TException))]
    TLocationEnum getEnumByID(int LocationID);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TLocationEnum getEnumByDefaultLocation();

    [OperationContract]
    [FaultContract(typeof(TException))]
    TLocationEnum getEnumByName(string Name, TOrderBy[] orderByList);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TLocationEnum getEnumAll(TOrderBy[] orderByList);

    [OperationContract]
    [FaultContract(typeof(TException))]
    TLocationEnum.TLocationEntry addLocationByID(Guid DataRowID, int LocationID);
  }
}
