using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;


namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// One recorded configuration change; its Key decides whether a second change to the same item,
    /// kind and attribute is accepted by ChangeLog or dropped.
    /// </summary>
    public class Change
    {
        public enum ForeignKeyType
        {
            None = 0,
            AdminProfile,
            CallProfile,
            FeatureProfile,
            Location,
            SIPAuthMode,
            FaxType,
            LoginDeviceType,
            PasswordPolicyEnabled,
            NonMatchingNumberBehavior,
            TransportDataType,
            ConnectionType,
            SyncDataType,
            MediaEncryptionType,
            CodecPreferenceMode,
            PortBundleType,
            FaxChannelReservationMode,
            ActivityLogType,
            AttachmentFormat,
            FaxServerConfigConfirmationMode,
            ReplacementType,
            PartyType,
            NumberType,
            VoiceMailRecCodec,
            RecCodec,
            PAP,
            InternalNumber,
            CallingType,
            User,
            Group,
            RecDirections,
            LogCDRMode,
            DefaultPasswordPolicyEnabled
        }


        public string Key { get; private set; }             // change identifier for unique dictionary access
        public int ItemID { get; private set; }             // table element
        public string ItemName { get; internal set; }       // its current name, which for deleted elements is no more available in the database
        public int OwnerID { get; private set; }            // A owner can be a user or a group, 0 means that the change refers to an element which is not owned
        public string OwnerName { get; internal set; }      // its current name, which for deleted elements is no more available in the database
        public KindOfChange KindOfChange { get; private set; }    // It is an enum which describes the nature of this change
        /// <summary>
        /// Only FaxServerChangeLog.Proccess reads this, to turn an int value into an enum name
        /// before writing; None leaves the values untouched.
        /// </summary>
        public ForeignKeyType ForeignKey { get; private set; }  //  For example AdminProfileID, ChannelModeID or the kind of SIP Authentication. Only required until human readable string is generated
        public string AttributeName { get; private set; }   // name of the changed attribute
        public object OldValue { get; internal set; }           // The changed attributes old value. Set to null if not important or available.
        public object NewValue { get; internal set; }           // The changed attributes new value. Set to null if not important or available.

        /// <summary>
        /// Creates a change with owner 0 and an empty owner name, so the key has no owner part,
        /// e.g. "5.UserModify.Name".
        /// </summary>
        public Change(
            int id, // element which was changed
            string itemName, // current value of its Name attribute
            LanvaNex.Datamanager.KindOfChange kindOfChange, // What kind of change was made?
            object newValue = null,         // The changed attributes new value. Give empty string if not important or available.
            string attributeName = null,    // optional attribute name
            object oldValue = null,         // The changed attributes old value. Give empty string if not important or available.
            Change.ForeignKeyType foreignKey = Change.ForeignKeyType.None) : this(0, string.Empty, id, itemName, kindOfChange, newValue, attributeName, oldValue, foreignKey)
        { }

        public Change(
            int ownerID,// Identifier of the owning user or group
            string ownerName, // its name
            int id, // element which was changed
            string itemName, // current value of its Name attribute
            LanvaNex.Datamanager.KindOfChange kindOfChange, // What kind of change was made?
            object newValue,        // The changed attributes new value. Give empty string if not important or available.
            string attributeName = null, // optional attribute name
            object oldValue = null, // The changed attributes old value. Give empty string if not important or available.
            ForeignKeyType foreignKey = ForeignKeyType.None)    
        {
            this.OwnerID = ownerID;
            this.OwnerName = ownerName;
            this.ItemID = id;
            this.ItemName = itemName;
            this.KindOfChange = kindOfChange;
            this.AttributeName = attributeName;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.ForeignKey = foreignKey;
            // The key is built once here from the IDs, kind and attribute; a later change to
            // ItemName, OwnerName or the values does not alter it.
            this.Key = CreateKey(this.OwnerID, this.ItemID, kindOfChange, attributeName);
        }

        // Static method used to compute unique key, also used to check, if a change was already done
        public static string CreateKey(int ownerID, int id, KindOfChange kindOfChange, string attributeName = null)
        {
            // Owner 0 drops the owner part, so owned and unowned changes to the same item ID never
            // share a key.
            if (ownerID == 0) // element with no specific owner
            {
                // A null or empty attribute name is left out, so every change of one kind to one
                // item without an attribute maps to the same key.
                if (string.IsNullOrEmpty(attributeName))
                {
                    return string.Format("{0}.{1}", id, kindOfChange);
                }
                return string.Format("{0}.{1}.{2}", id, kindOfChange, attributeName);
            }
            if (string.IsNullOrEmpty(attributeName))
            {
                return string.Format("{0}.{1}.{2}", ownerID, id, kindOfChange);
            }
            // Example: owner 3, item 12, InternalAdd, no attribute gives "3.12.InternalAdd";
            // adding attribute "Number" gives "3.12.InternalAdd.Number".
            return string.Format("{0}.{1}.{2}.{3}", ownerID, id, kindOfChange, attributeName);
        }

        /// <summary>
        /// Trace text only; the owner is shown only when OwnerID is not 0.
        /// </summary>
        public override string ToString()
        {
            if (this.OwnerID == 0)
            {
                return string.Format("Key: {0}, Name: {1}, old: {2}, new: {3}, foreignKey: {4}", this.Key, this.ItemName, this.OldValue, this.NewValue, this.ForeignKey);
            }
            return string.Format("Key: {0}, Owner: {1}, Name: {2}, old: {3}, new: {4}, foreignKey: {5}", this.Key, this.OwnerName, this.ItemName, this.OldValue, this.NewValue, this.ForeignKey);
        }
    }
}
