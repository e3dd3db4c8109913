using System.Collections.Generic;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;

namespace IpPbxPresMgr.SyncManagement
{
	/// <summary>
	/// One address a sync message can go to at a remote site, with the kind of address it is.
	/// The lists are built in the order they are tried: callback address, master, standby.
	/// </summary>
	internal class MessageReceiver
	{
		internal enum ReceiverType
		{
			Callback,
			Master,
			Standby
		}

		public MessageReceiver(string address, ReceiverType type)
		{
			Address = address;
			Type = type;
		}

		/// <summary>Host name or IP address of the remote presence manager.</summary>
		public string Address { get; private set; }

		public ReceiverType Type { get; private set; }

		/// <summary>The addresses that are set, in the order callback, master, standby; a repeat is left out.</summary>
		public static List<MessageReceiver> FromAddresses(string callbackAddress, string master, string standby)
		{
			List<MessageReceiver> receivers = new List<MessageReceiver>(3);
			Add(receivers, callbackAddress, ReceiverType.Callback);
			Add(receivers, master, ReceiverType.Master);
			Add(receivers, standby, ReceiverType.Standby);
			return receivers;
		}

		/// <summary>The addresses of a receiver given by the configuration store.</summary>
		public static List<MessageReceiver> FromTReceiver(TSyncMessageReceiver receiver)
		{
			return FromAddresses(receiver.CallbackIpAddress, receiver.sRemoteServer, receiver.sRemoteStandbyServer);
		}

		private static void Add(List<MessageReceiver> receivers, string address, ReceiverType type)
		{
			if (string.IsNullOrEmpty(address))
			{
				return;
			}
			if (receivers.Exists(r => string.Equals(r.Address, address, System.StringComparison.OrdinalIgnoreCase)))
			{
				return;
			}
			receivers.Add(new MessageReceiver(address, type));
		}

		public override string ToString()
		{
			return Type + " " + Address;
		}
	}
}
