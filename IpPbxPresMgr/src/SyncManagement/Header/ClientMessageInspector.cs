/*
 * Client-side WCF message inspector that copies each outgoing request into a buffered message and
 * adds an InterSiteCustomHeader built from the given header data; replies pass through unchanged.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using IpPbxCDSSharedServiceLib.Services.WCFUtils.Header;

namespace IpPbxPresMgr.SyncManagement.Header
{
	internal class ClientMessageInspector : IClientMessageInspector
	{
		private readonly InterSiteCustomHeaderData _headerData;

		public ClientMessageInspector(InterSiteCustomHeaderData headerData)
		{
			_headerData = headerData;
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			int ConstMaxBufferSize = int.MaxValue;

			var bufferCopy = request.CreateBufferedCopy(ConstMaxBufferSize);
			// A buffered copy gives a new message that replaces the request through ref, with
			// int.MaxValue as its size limit.
			request = bufferCopy.CreateMessage();

			var myHeader = new InterSiteCustomHeader(_headerData);
			request.Headers.Add(myHeader);

			// Returns no correlation state, because AfterReceiveReply does nothing.
			return null;
		}


		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
		}
	}
}
