/*
 * Declares the WCF login contract, which issues, refreshes and validates tokens for callers whose
 * client version is supported.
 */
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Exceptions;
using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces {
  [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
  public interface ILogin {
    [OperationContract]
    void Ping();

    [OperationContract]
    [FaultContract(typeof(TException))]
    string[] GetSupportedClientVersions();

    [OperationContract]
    [FaultContract(typeof(TException))]
    void CheckVersion();

    [OperationContract]
    [FaultContract(typeof(TException))]
    AuthenticationResult AcquireToken(Credentials credentials);

    [OperationContract]
    [FaultContract(typeof(TException))]
    AuthenticationResult RefreshToken(string token);

    /// <summary>
    /// Besides the bool result, the reply carries a details string through the out parameter.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(TException))]
    bool ValidateAccessToken(string accessToken, out string details);
  }
}
