/*
 * WCF endpoint behavior which, when applied to a client endpoint, registers a
 * ClientMessageInspector that carries HeaderData, so each outgoing call gets the inter-site
 * header. Binding parameters, dispatch and validation are left empty.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using IpPbxCDSSharedServiceLib.Services.WCFUtils.Header;

namespace IpPbxPresMgr.SyncManagement.Header
{
	[AttributeUsage(AttributeTargets.Class)]
	public class IntersiteBehaviorAttribute : Attribute, IEndpointBehavior
	{
		public InterSiteCustomHeaderData HeaderData { get; set; }

		public IntersiteBehaviorAttribute(InterSiteCustomHeaderData data)
		{
			HeaderData = data;
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			// HeaderData is read here, when the behavior is applied; assigning another object
			// afterwards does not change inspectors that already exist.
			var inspector = new ClientMessageInspector(HeaderData);
			clientRuntime.MessageInspectors.Add(inspector);
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{}

		public void Validate(ServiceEndpoint endpoint)
		{}
	}
}
