using System.ComponentModel;

namespace LanvaNex.Datamanager 
{
	/// <summary>
	/// Description  :	 Datamanager for the Configuration data for the Fax Server
	/// </summary>
	public partial class DMFaxServer : Component
	{
		/// <summary>
		/// These are bit flags, so this value is 3 (1 | 2).
		/// </summary>
		public static DMFaxServer.SubtableNames embeddedSubTables = DMFaxServer.SubtableNames.FaxChannels | DMFaxServer.SubtableNames.FaxPrinters;

		public class FaxServerNotify 
		{
			public enum ActionTypeID : uint
			{
				//	this notification is sent out when a fax channel is changed
				FaxChannelModified = 1,

				// this notification is sent out when a fax channel is added
				FaxChannelAdded = 2,

				// this notification is sent out when a fax channel is deleted
				FaxChannelDeleted = 3,

				FaxServerSettings = 4,

				// the fax server's settings changed (the name the administration uses)
				ChangeSettings = FaxServerSettings,

				// the users' fax permissions may have changed: the fax server checks them again
				CheckPermissions = 5,

				// a fax channel's configuration was changed (the name the licence broker uses)
				UPDATE = FaxChannelModified
			}

			public enum NotifyTypeID: int
			{
				SettingChangeNotification = 1,
				SettingChange = SettingChangeNotification,
				// channel changes are setting changes too (see the two-argument constructor)
				CHANNEL_CONFIG = SettingChangeNotification
			}

			protected NotifyTypeID m_Type;
			protected ActionTypeID m_Action;
			protected int m_ItemID;

			/// <summary>
			/// Event Argument constructor for the FaxChannelAdded, FaxChannelModified
			/// and FaxChannelDeleted events.
			/// </summary>
			/// <param name="action"></param>
			/// <param name="ItemID"></param>
			public FaxServerNotify (ActionTypeID action, int ItemID)
			{
				// This constructor always uses SettingChangeNotification.
				m_Type = NotifyTypeID.SettingChangeNotification;
				m_Action = action;
				m_ItemID = ItemID;
			}

			public FaxServerNotify (NotifyTypeID type, ActionTypeID action, int ItemID) 
			{
				m_Type = type;
				m_Action = action;
				m_ItemID = ItemID;
			}

			public virtual int ItemID    	
			{
				get
				{
					return m_ItemID;
				}
			}

			public uint uiActionType
			{
				get
				{
					return (uint)m_Action;
				}
			}
	
			public ActionTypeID eActionType
			{
				get
				{
					return m_Action;
				}
			}

			public NotifyTypeID eNotifyType
			{
				get
				{
					return m_Type;
				}
			}
		}

		public class FaxChannelAddNotify : FaxServerNotify
		{
			private DataSetFaxServer.FaxChannelsRow m_FaxChannelRow;

			// sub module uses the FaxChannelsRow as indicator that the row has been added
			// to the datatable
			internal FaxChannelAddNotify(DataSetFaxServer.FaxChannelsRow row)
				: base(ActionTypeID.FaxChannelAdded, 0)
			{
				// A positive ChannelID means the row already has its database id. Otherwise the
				// row is kept so ItemID can pick up the id later.
				if(row.ChannelID > 0)
				{
					m_FaxChannelRow = null;
					m_ItemID = row.ChannelID;
				}
				else
				{
					m_FaxChannelRow = row;
				}
			}

			/// <summary>
			/// Until the database assigns the id this returns 0. The first read that finds a
			/// positive ChannelID caches it and drops the row, so later reads never touch the row
			/// again.
			/// </summary>
			public override int ItemID
			{
				get
				{
					if(m_ItemID > 0)
						return m_ItemID;

					if(m_FaxChannelRow.ChannelID > 0)
					{
						m_ItemID = m_FaxChannelRow.ChannelID;
						m_FaxChannelRow = null;
					}	

					return m_ItemID;
				}
			}
		}

		public enum ValueLists : uint
		{
			None = 0,
			ALL = unchecked((uint)~(0))
		}

		public enum SubtableNames : uint
		{
			None = 0,
			FaxChannels = 1,
			FaxPrinters = 2,
			subFaxChannels = FaxChannels,
			subFaxPrinters = FaxPrinters,
			/// <summary>
			/// ALL sets every bit (0xFFFFFFFF), so it matches any flag, including ones added later.
			/// </summary>
			ALL = unchecked((uint)~(0))
		}

	}

}
