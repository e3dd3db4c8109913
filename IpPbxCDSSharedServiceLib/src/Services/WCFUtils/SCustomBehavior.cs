/*
 * Installs the server message inspector on service endpoints and defines the per-call context
 * object that the inspector fills. When registered as an endpoint behavior, SCustomBehavior adds
 * an SServerMessageInspector at dispatch time. The inspector then attaches an SServerContext to
 * each operation, which service code reads through SServerContext.Current.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace IpPbxCDSSharedServiceLib.Services.WCFUtils
{
  [AttributeUsage(AttributeTargets.Class)]
  public class SCustomBehavior : Attribute, IEndpointBehavior
  {
    #region IEndpointBehavior Members

    public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
      ChannelDispatcher channelDispatcher = endpointDispatcher.ChannelDispatcher;
      if (channelDispatcher != null)
      {
        // Every endpoint dispatcher on the shared channel dispatcher gets its own new inspector,
        // not only the endpoint this behavior was applied to.
        foreach (EndpointDispatcher ed in channelDispatcher.Endpoints)
        {
          SServerMessageInspector _inspector = new SServerMessageInspector();
          ed.DispatchRuntime.MessageInspectors.Add(_inspector);
        }
      }
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }

    #endregion
  }

  public class SServerContext : IExtension<OperationContext>
  {
    #region Member variables

    private string m_SelectedIpPbxUserName;
    private string m_ClientVersion;

    #endregion

    #region Properties


    public string SelectedIpPbxUserName
    {
      get { return m_SelectedIpPbxUserName; }
      set { m_SelectedIpPbxUserName = value; }
    }

    public string ClientVersion
    {
      get { return m_ClientVersion; }
      set { m_ClientVersion = value; }
    }

    #endregion

    #region IExtension<OperationContext> Members

    /// <summary>
    /// Attach and Detach do nothing because the context keeps no reference to its owning
    /// OperationContext.
    /// </summary>
    public void Attach(OperationContext owner)
    {
    }

    public void Detach(OperationContext owner)
    {
    }

    #endregion

    /// <summary>
    /// Valid only inside an operation after AfterReceiveRequest has added the context; Find returns
    /// null when no SServerContext is attached.
    /// </summary>
    public static SServerContext Current
    {
      get
      {
        return OperationContext.Current.Extensions.Find<SServerContext>();
      }
    }

    public System.Net.IPAddress CallbackAddress
    {
      get;
      set;
    }
    
    public string AccessToken
    {
      get;
      set;
    }
  }
}
