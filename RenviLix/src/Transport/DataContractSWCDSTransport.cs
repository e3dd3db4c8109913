/*
 * Defines the WCF data contracts for CTI settings, fax server details, feature flags and queued
 * CDS work items. Every serialized member is a public field marked DataMember, so renaming a field
 * changes its name on the wire. TCDSWorkItem is an envelope: an ItemType value plus a set of
 * nullable payload fields, one per payload class, with those classes nested inside it.
 * TCDSWorkItemList wraps an array of these envelopes and can merge a new batch in front of the
 * items it already holds.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenviLix.Transport
{		
    [DataContract]
    public class TCtiSettings
    {        
        [DataMember]
        public int entryID;

        [DataMember]
        public int userID;

        [DataMember]
        public string controlledNumber;

        [DataMember]
        public bool enableDeliveryTo3pcc;            

        [DataMember]
        public bool useAsSystemPhone;

        [DataMember]
        public bool use3pccAllowed;

        /// <summary>
        /// Sets controlledNumber to an empty string so callers get "" rather than null; the
        /// parameterless constructor leaves it null. DataContractSerializer does not run
        /// constructors when deserializing, so a received instance carries whatever the sender
        /// sent.
        /// </summary>
        public TCtiSettings(int userID)
        {
            this.userID = userID;
            controlledNumber = "";
        }

        /// <summary>
        /// Creates an instance with every field at its default: 0, false or null.
        /// </summary>
        public TCtiSettings() { }
    }

	[DataContract]
	public class TFaxServerInfo
	{
		[DataMember]
		public String Host;
		[DataMember]
		public UInt32 Type;
		[DataMember]
		public String StringVersion;
		[DataMember]
		public UInt32 MajorVersion;
		[DataMember]
		public UInt32 MinorVersion;
		[DataMember]
		public UInt32 BuildNumber;

		/// <summary>
		/// Host and StringVersion start empty instead of null, and Type starts at 1 rather than 0;
		/// the numeric version fields stay 0. These defaults apply only to objects built with new,
		/// not to deserialized ones.
		/// </summary>
		public TFaxServerInfo()
		{
			Host = "";
            StringVersion = "";
			Type = 1;
		}	        
	}

	[DataContract]
	public class TFeature 
	{
		[DataMember] public System.Guid Feature;
		[DataMember] public bool        Enabled;
		[DataMember] public bool        Licensed;	
	}

    [DataContract]
    public class TCDSWorkItem
    {
        /// <summary>
        /// Unknown is declared first, so it has the value 0, which is also the default of an unset
        /// field. Members are numbered in declaration order, so inserting one in the middle shifts
        /// the numbers of all later members; DataContractSerializer writes enum members by name.
        /// </summary>
        public enum ItemType
        {
            Unknown,
            AddCurrentUserDevice,
            RemoveCurrentUserDevice,
            AddCurrentPortDevice,
            RemoveCurrentPortDevice,
            AddRedialItem,
            AddUserPhoneCall,
            AddUserPhoneCallbackRequest,
            SetUserPhoneCallbackRequestState,
            DeletePhoneCallbackRequestByPeers,
            ReRegisterUserDevice,
            ReRegisterPortDevice
        }

        /// <summary>
        /// Nothing in this class ties m_ItemType to a payload field; which payloads are set for a
        /// given type is left to the code that builds and reads items.
        /// </summary>
        [DataMember] public ItemType m_ItemType;
        [DataMember] public DateTime m_ItemDate;
        [DataMember] public TCDSWorkItemCurrentPortDevice m_CurrentPortDeviceWorkItem;
        [DataMember] public TCDSWorkItemCurrentUserDevice m_CurrentUserDeviceWorkItem;
        [DataMember] public TCDSWorkItemRedialItem m_RedialWorkItem;
        [DataMember] public TCDSWorkItemAddUserPhoneCall m_AddPhoneCallWorkItem;
        [DataMember] public TCDSWorkItemAddUserPhoneCallbackRequest m_AddPhoneCallbackRequestWorkItem;
        [DataMember] public TCDSWorkItemSetUserPhoneCallbackRequestState m_SetUserPhoneCallbackRequestStateWorkItem;
        [DataMember] public TCDSWorkItemDeletePhoneCallbackRequestByPeers m_DeletePhoneCallbackRequestByPeersWorkItem;
        [DataMember] public TCDSWorkItemReRegisterPortDevice m_ReRegisterPortDevice;
        [DataMember] public TCDSWorkItemReRegisterUserDevice m_ReRegisterUserDevice;

        /// <summary>
        /// Starts an item as Unknown with every payload null; the caller then sets the type and the
        /// payload fields it uses.
        /// </summary>
        public TCDSWorkItem()
        {
            m_ItemType = ItemType.Unknown;
            m_CurrentPortDeviceWorkItem = null;
            m_CurrentUserDeviceWorkItem = null;
            m_RedialWorkItem = null;
            m_AddPhoneCallWorkItem = null;
            m_AddPhoneCallbackRequestWorkItem = null;
            m_SetUserPhoneCallbackRequestStateWorkItem = null;
            m_DeletePhoneCallbackRequestByPeersWorkItem = null;
            m_ReRegisterPortDevice = null;
            m_ReRegisterUserDevice = null;
        }

        #region CDS Current Device Work Items and Members
        [DataContract]
        public class TCDSWorkItemCurrentPortDevice
        {
            [DataMember] public Guid     m_EntryID;
            [DataMember] public int      m_PortID;
            [DataMember] public String   m_Version;
            [DataMember] public String   m_IPAddress;
            [DataMember] public String   m_MACAddress;
            [DataMember] public DateTime m_LoginTime;
            [DataMember] public int      m_DeviceType;
            [DataMember] public bool     m_CTIMaster;
        }

        [DataContract]
        public class TCDSWorkItemCurrentUserDevice
        {
            [DataMember] public Guid     m_EntryID;
            [DataMember] public int      m_UserID;
            [DataMember] public String   m_Version;
            [DataMember] public String   m_IPAddress;
            [DataMember] public String   m_MACAddress;
            [DataMember] public DateTime m_LoginTime;
            [DataMember] public int      m_DeviceType;
            [DataMember] public bool     m_CTIMaster;
        }
        #endregion

        #region Redial - WorkItems and Members
        
        [DataContract]
        public class TCDSWorkItemRedialItem
        {
            [DataMember] public int      m_UserID;
            [DataMember] public String   m_Number;
            [DataMember] public String   m_Name;
            [DataMember] public DateTime m_DateTime;
        }
        #endregion

        #region Users - WorkItems and Members
        [DataContract]
        public class TCDSWorkItemAddUserPhoneCall
        {
            [DataMember] public int       m_IpPbxPhoneCallID;
            [DataMember] public int       m_UserID;
            [DataMember] public String    m_CalledNumber;
            [DataMember] public String    m_CalledName;
            [DataMember] public String    m_CallingNumber;
            [DataMember] public String    m_CallingName;
            [DataMember] public DateTime  m_DateTime;
            [DataMember] public short     m_State;
        }

        [DataContract]
        public class TCDSWorkItemAddUserPhoneCallbackRequest
        {
            [DataMember] public int       m_IpPbxPhoneCallID;
            [DataMember] public int       m_UserID;
            [DataMember] public String    m_CalledNumber;
            [DataMember] public String    m_CalledName;
            [DataMember] public int       m_CalledUserID;
            [DataMember] public short     m_State;
        }

        [DataContract]
        public class TCDSWorkItemSetUserPhoneCallbackRequestState
        {
            [DataMember] public int       m_IpPbxPhoneCallID;
            [DataMember] public short     m_State;
        }

        [DataContract]
        public class TCDSWorkItemDeletePhoneCallbackRequestByPeers
        {
            [DataMember] public int       m_UserID1;
            [DataMember] public int       m_UserID2;
        }

        [DataContract]
        public class TCDSWorkItemReRegisterUserDevice
        {
            [DataMember] public Guid      m_EntryID;
            [DataMember] public DateTime  m_Time;
        }

        [DataContract]
        public class TCDSWorkItemReRegisterPortDevice
        {
            [DataMember] public Guid      m_EntryID;
            [DataMember] public DateTime  m_Time;
        }
        #endregion
    }

    [DataContract]
    public class TCDSWorkItemList
    {
        /// <summary>
        /// Never null for instances made with new, because the constructor starts it as an empty
        /// array.
        /// </summary>
        [DataMember] public TCDSWorkItem[] List;

        public TCDSWorkItemList()
        {
            List = new TCDSWorkItem[0];
        }

        /// <summary>
        /// Puts the appended items first and the existing items after them. For example, List [a,
        /// b] with appendedList [c] becomes [c, a, b]. AddRange writes into the caller's list, so
        /// appendedList itself also grows by the old items. An empty list leaves List untouched,
        /// and a null list throws when Count is read.
        /// </summary>
        public void Append(List<TCDSWorkItem> appendedList)
        {
            if (appendedList.Count > 0)
            {
                appendedList.AddRange(List);
                List = appendedList.ToArray();
            }
        }

    }

	[DataContract]
	public abstract class TEnum
	{
        /// <summary>
        /// Neither list is a DataMember, so neither is serialized; they exist only on instances
        /// created with new, because deserialization skips the constructor.
        /// </summary>
        protected ArrayList objectList;
        protected ArrayList deletedObjectList;

		public TEnum()
		{
            objectList = new ArrayList();
            deletedObjectList = new ArrayList();
		}
	}	
}
