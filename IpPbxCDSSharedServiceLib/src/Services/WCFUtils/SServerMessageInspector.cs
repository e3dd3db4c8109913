/*
 * For each request, reads the client header and the inter-site header into a new SServerContext
 * attached to the current operation. It removes that context again before the reply is sent.
 */
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using SWConfigDataSharedLib.WCFUtils;

namespace IpPbxCDSSharedServiceLib.Services.WCFUtils
{
  public class SServerMessageInspector : IDispatchMessageInspector
  {
    public object AfterReceiveRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel, 
      System.ServiceModel.InstanceContext instanceContext)
    {
      // Use the request.CreateBufferedCopy to copy the request message. 
      System.ServiceModel.Channels.MessageBuffer buffer = request.CreateBufferedCopy(int.MaxValue);
      // CreateBufferedCopy consumes the original message, so request must be replaced with a fresh
      // copy from the buffer; otherwise the service would receive a message that can no longer be
      // read.
      request = buffer.CreateMessage();
      
      SCustomHeaderData header = SCustomHeader.ReadHeader(request);
      Header.InterSiteCustomHeaderData interSiteheader = Header.InterSiteCustomHeader.ReadHeader(request);

      SServerContext context = new SServerContext();
      if (null != header)
      {
        context.ClientVersion = header.ClientVersion;
        context.SelectedIpPbxUserName = header.SelectedIpPbxUserName;
        context.AccessToken = header.AccessToken;
      }
      
      if (null != interSiteheader)
      {
        context.CallbackAddress = interSiteheader.CallbackAddress;      } 
      
      OperationContext.Current.Extensions.Add(context);
      
      return null;
    }
        
    public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
    {
      // Pairs with the Add in AfterReceiveRequest so the context does not outlive the call.
      OperationContext.Current.Extensions.Remove(SServerContext.Current);
    }
  }
}
