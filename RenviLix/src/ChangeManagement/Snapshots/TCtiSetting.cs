using System.Collections.Generic;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's CTI (third party call control) settings, copied from a DataSetCtiSettings
    /// CtiSettings row.
    /// </summary>
    [DataContract]
    public class TCtiSetting : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public string ControlledNumber { get { return m_ControlledNumber; } set { Set(ref m_ControlledNumber, value); } }
        private string m_ControlledNumber;

        [DataMember]
        public string SearchControlledNumber { get { return m_SearchControlledNumber; } set { Set(ref m_SearchControlledNumber, value); } }
        private string m_SearchControlledNumber;

        [DataMember]
        public bool UseAsSystemPhone { get { return m_UseAsSystemPhone; } set { Set(ref m_UseAsSystemPhone, value); } }
        private bool m_UseAsSystemPhone;

        [DataMember]
        public bool EnableDeliveryTo3pcc { get { return m_EnableDeliveryTo3pcc; } set { Set(ref m_EnableDeliveryTo3pcc, value); } }
        private bool m_EnableDeliveryTo3pcc;

        [DataMember]
        public bool Use3pccAllowed { get { return m_Use3pccAllowed; } set { Set(ref m_Use3pccAllowed, value); } }
        private bool m_Use3pccAllowed;

        /// <summary>
        /// Writes the settings of a newly created CTI setting to the change log, as done by the
        /// given user.
        /// </summary>
        public void LogNew(string currentUserName)
        {
            WriteAll(currentUserName, false);
        }

        /// <summary>
        /// Writes the settings of a deleted CTI setting to the change log, as done by the given
        /// user.
        /// </summary>
        public void LogRemoved(string currentUserName)
        {
            WriteAll(currentUserName, true);
        }

        /// <summary>
        /// One entry per setting, under the owning user (UserChangeLog fills in the name): the
        /// value goes into the new value for a created setting and into the old value for a
        /// deleted one.
        /// </summary>
        private void WriteAll(string currentUserName, bool removed)
        {
            UserChangeLog log = new UserChangeLog(currentUserName);
            log.CurrentID = UserID;
            var values = new Dictionary<string, object>
            {
                { "ControlledNumber", ControlledNumber },
                { "UseAsSystemPhone", UseAsSystemPhone },
                { "EnableDeliveryTo3pcc", EnableDeliveryTo3pcc },
                { "Use3pccAllowed", Use3pccAllowed }
            };
            foreach (var value in values)
            {
                log.Add(KindOfChange.UserModify, removed ? null : value.Value, value.Key, removed ? value.Value : null);
            }
            log.WriteChangeLog();
        }

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
