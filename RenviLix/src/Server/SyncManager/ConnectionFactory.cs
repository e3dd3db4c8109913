using System;
using System.ServiceModel;
using RenviLix.WCFPresMgrCDSFacade;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;


namespace RenviLix.Server.SyncManager
{
  /// <summary>
  /// Builds WCF client proxies for the presence manager, which listens on a named pipe on the same
  /// machine (or the net.tcp address the PresMgrCDSFacadeAddress setting names).
  /// </summary>
  class ConnectionFactory
  {
    /// <summary>
    /// creates a new connection to PresMgr
    /// </summary>
    /// <returns></returns>
    public static WCFCDSFacadeClient GetPresencePresMgrFacadeFromCDS()
    {
      // The address is the PresMgrCDSFacadeAddress setting (today's named pipe by default); a
      // net.tcp address there is called without security, as the presence manager's TCP
      // endpoints are hosted.
      string strUrl = Properties.Settings.Default.PresMgrCDSFacadeAddress;
      if (strUrl.StartsWith("net.tcp:", StringComparison.OrdinalIgnoreCase))
      {
        NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.None);
        tcpBinding.MaxReceivedMessageSize = 134217728; // 128 MB
        tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        WCFCDSFacadeClient tcpCnx = new WCFCDSFacadeClient(tcpBinding, new EndpointAddress(strUrl));
        ConfigureClientEndPoint(tcpCnx.Endpoint);
        return tcpCnx;
      }

      NetNamedPipeBinding myBinding = new NetNamedPipeBinding();
      // 134217728 bytes is 128 * 1024 * 1024, so large payloads such as avatar bitmaps fit into
      // one message.
      myBinding.MaxReceivedMessageSize = 134217728; // 128 MB
      (myBinding as NetNamedPipeBinding).ReaderQuotas.MaxStringContentLength = int.MaxValue;

      WCFCDSFacadeClient newCnx = new WCFCDSFacadeClient(myBinding, new EndpointAddress(strUrl));

      // otherwise we will not be able to transfer data larger than 65535 byte
      ConfigureClientEndPoint(newCnx.Endpoint);

      return newCnx;
    }

    /// <summary>
    /// configures a client endpoint - required to be able to send larger data on proxy connection
    /// </summary>
    /// <param name="endPoint"></param>
    private static void ConfigureClientEndPoint(ServiceEndpoint endPoint)
    {
      // The object graph limit is raised on every operation, because payloads with many users and
      // groups exceed the serializer default.
      foreach (OperationDescription opDescr in endPoint.Contract.Operations)
      {
        DataContractSerializerOperationBehavior dcsBehavior = opDescr.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
        // Operations without a data contract serializer behavior are left as they are.
        if (null != dcsBehavior)
          dcsBehavior.MaxItemsInObjectGraph = int.MaxValue;
      }
    }
  }

}
