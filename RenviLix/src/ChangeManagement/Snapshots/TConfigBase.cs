using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// Base of the configuration snapshots (T...) of change management. A builder fills a snapshot
    /// with Helper.ApplyPropertyValues, which copies the same-named columns of a typed DataSet row
    /// into its properties; applied again to the edited row, every setter whose value differs
    /// raises PropertyChanged (which ChangeTracker counts) and, while a change log is attached
    /// through Log, writes the change to it under the property's name. ICDSFacadeCallback sends
    /// the snapshots to the subscribed clients.
    /// </summary>
    [DataContract]
    public abstract class TConfigBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The change log foreign key of a column, so that the log can turn the stored id or code
        /// into a readable name when it is written.
        /// </summary>
        private static readonly Dictionary<string, Change.ForeignKeyType> ForeignKeys = new Dictionary<string, Change.ForeignKeyType>
        {
            { "AdminProfileID", Change.ForeignKeyType.AdminProfile },
            { "ProfileID", Change.ForeignKeyType.CallProfile },
            { "FeatureProfileID", Change.ForeignKeyType.FeatureProfile },
            { "LocationID", Change.ForeignKeyType.Location },
            { "SIPAuthMode", Change.ForeignKeyType.SIPAuthMode },
            { "FaxType", Change.ForeignKeyType.FaxType },
            { "LoginDeviceType", Change.ForeignKeyType.LoginDeviceType },
            { "PasswordPolicyEnabled", Change.ForeignKeyType.PasswordPolicyEnabled },
            { "DefaultPasswordPolicyEnabled", Change.ForeignKeyType.DefaultPasswordPolicyEnabled },
            { "NonMatchingNumberBehavior", Change.ForeignKeyType.NonMatchingNumberBehavior },
            { "TransportDataType", Change.ForeignKeyType.TransportDataType },
            { "SiteConnectionType", Change.ForeignKeyType.ConnectionType },
            { "SyncDataType", Change.ForeignKeyType.SyncDataType },
            { "MediaEncryptionType", Change.ForeignKeyType.MediaEncryptionType },
            { "CodecPreferenceMode", Change.ForeignKeyType.CodecPreferenceMode },
            { "PortBundleType", Change.ForeignKeyType.PortBundleType },
            { "ReservationMode", Change.ForeignKeyType.FaxChannelReservationMode },
            { "ActivityLogType", Change.ForeignKeyType.ActivityLogType },
            { "TxConfAllToEmailAttachmentFormat", Change.ForeignKeyType.AttachmentFormat },
            { "SucceedConfirmationToEmailAttachmentFormat", Change.ForeignKeyType.AttachmentFormat },
            { "FailedNotificationToEmailAttachmentFormat", Change.ForeignKeyType.AttachmentFormat },
            { "TxConfAllToEmailMode", Change.ForeignKeyType.FaxServerConfigConfirmationMode },
            { "TxConfAllToPrinterMode", Change.ForeignKeyType.FaxServerConfigConfirmationMode },
            { "ReplacementType", Change.ForeignKeyType.ReplacementType },
            { "PartyType", Change.ForeignKeyType.PartyType },
            { "NumberType", Change.ForeignKeyType.NumberType },
            { "VoiceMailRecCodec", Change.ForeignKeyType.VoiceMailRecCodec },
            { "RecordingCodec", Change.ForeignKeyType.RecCodec },
            { "RecCodec", Change.ForeignKeyType.RecCodec },
            { "RecDirections", Change.ForeignKeyType.RecDirections },
            { "LogCDRMode", Change.ForeignKeyType.LogCDRMode },
            { "InternalNumberIDForUndeliverableCalls", Change.ForeignKeyType.InternalNumber },
            { "CallingType", Change.ForeignKeyType.CallingType },
        };

        /// <summary>
        /// Text written to the change log instead of the content of a binary column (passwords,
        /// PINs, keys).
        /// </summary>
        private const string HiddenValue = "*****";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The change log the setters write to; the detection sets it (with the log's current
        /// item) before it applies a row, and StopLog detaches it again.
        /// </summary>
        [IgnoreDataMember]
        public ChangeLog Log { get; set; }

        /// <summary>
        /// Detaches the change log; later changes are tracked but not logged.
        /// </summary>
        public void StopLog()
        {
            Log = null;
        }

        /// <summary>
        /// The kind of change a changed property is logged as.
        /// </summary>
        protected virtual KindOfChange ChangeKind
        {
            get { return KindOfChange.Modified; }
        }

        /// <summary>
        /// Stores a new value; a different value is logged and raises PropertyChanged.
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            T oldValue = field;
            field = value;
            LogChange(propertyName, value, oldValue);
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Binary columns are compared by content. The change is raised as "*Name", which makes
        /// ChangeTracker count it (it ignores byte array properties otherwise), and is logged
        /// without the content.
        /// </summary>
        protected void Set(ref byte[] field, byte[] value, [CallerMemberName] string propertyName = null)
        {
            if ((field == null && value == null) || Helper.CompareBytes(field, value))
            {
                return;
            }
            field = value;
            LogChange(propertyName, value == null ? null : HiddenValue, null);
            OnPropertyChanged("*" + propertyName);
        }

        /// <summary>
        /// Writes one changed property to the attached change log. A foreign key is passed only
        /// when both values are set, because the logs convert them without a null check.
        /// </summary>
        protected virtual void LogChange(string propertyName, object newValue, object oldValue)
        {
            if (Log == null)
            {
                return;
            }
            Change.ForeignKeyType foreignKey;
            if (newValue == null || oldValue == null || !ForeignKeys.TryGetValue(propertyName, out foreignKey))
            {
                foreignKey = Change.ForeignKeyType.None;
            }
            Log.Add(ChangeKind, newValue, propertyName, oldValue, foreignKey);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
