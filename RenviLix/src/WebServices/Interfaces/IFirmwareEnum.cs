/*
 * Declares the WCF service contract for reading and editing firmware entries: the same ping,
 * version, user and role queries as the other contracts here, then operations that fetch a
 * TFirmwareEnum by phone ID or in full, order it, clear a row and write changes back. Edited data
 * goes over as ref parameters, so the service's version of each object returns to the caller in
 * the reply.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.Firmware;
using System;
using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces
{
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
	public interface IFirmwareEnum
	{
		[OperationContract]
		/// <summary>
		/// Simple ping to determine if the server facade is available and if the connection is ok
		/// </summary>
		void Ping();

		/// <summary>
		/// Get a list of all client version numbers that are able to access this server
		/// </summary>
		/// <returns>List of supported version numbers</returns>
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
		bool HasRole(BuildInRoles role);

	    [OperationContract]
	    [FaultContract(typeof(TException))]
	    string[] GetPossibleIpPbxUserNames();

	    [OperationContract]
	    [FaultContract(typeof(TException))]
	    System.TimeSpan GetServerRequestTimeOut();
		[OperationContract]
		[FaultContract(typeof(TException))]
		void Clear(Guid RowId);
        
		[OperationContract]
		[FaultContract(typeof(TException))]
		TOrderBy[] getOrderByList();

		/// <summary>
		/// The ref entry is sent to the service and the value it leaves there replaces the caller's
		/// copy when the reply arrives.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void updateEntry(ref TFirmwareEnum.TFirmwareEntry tEntry, bool validateAndSave);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void updateEnum(ref TFirmwareEnum tEnum);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void reloadEnum(ref TFirmwareEnum tEnum);

		[OperationContract]
		[FaultContract(typeof(TException))]
		TValueList[] getValueLists(uint ValueLists);

		[OperationContract]
		[FaultContract(typeof(TException))]
		TFirmwareEnum getEnumByPhoneID(string PhoneID);

		/// <summary>
		/// Accepts the same TOrderBy type that getOrderByList returns, so a client can fetch the
		/// available orderings and pass a selection of them back here.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TFirmwareEnum getEnumAll(TOrderBy[] orderByList);
    }
}
