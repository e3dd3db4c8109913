/*
 * Keeps timed presence publications for a context in a PublicationList keyed by string. On add, a
 * publication that has already expired is removed under its key instead of stored. Otherwise it
 * replaces any entry with the same key and schedules a NotifyTrigger at its expiration through the
 * context's site manager. RegLessPublication keys by device UUID and type and mirrors its effect
 * on the context: LoggedIn adds or removes a user device, and Speaking sets or clears a call
 * state.
 */
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IpPbxPresMgr.PresentityManagement
{
    class Publication
    {
        private DateTime _expirationDate;
        private ERegLessPublicationType _type;

        public Publication(ERegLessPublicationType type, DateTime expirationDate)
        {
            _expirationDate = expirationDate;
            _type = type;
        }

        internal DateTime ExpirationDate
        {
            get
            {
                return _expirationDate;
            }
        }

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Presence, typeof(Publication));
        internal ERegLessPublicationType Type { get { return _type; } }


        /// <summary>
        /// An expiration equal to now counts as expired. An expired publication removes any stored
        /// entry under the same key, so a refresh that arrives already expired also ends the
        /// earlier one.
        /// </summary>
        internal virtual void OnAddPublication(PresentitiyContext context, PublicationList publicationList)
        {
            if (this.ExpirationDate <= DateTime.UtcNow)
            {
                ClassTrace.TraceInfo("PublicateSync", "Remove publication because period of validity expired");
                publicationList.Remove(Key);
                return;
            }
            context.PresentitiySiteManager.EnqueueNotifyTrigger(new NotifyTrigger(this.ExpirationDate, context));
            // Indexer assignment replaces an entry with the same key, so a newer publication of
            // the same type overwrites the older one.
            publicationList[Key] = this;
        }

        internal virtual void OnRemovePublication(PresentitiyContext context, PublicationList publicationList)
        {
            publicationList.Remove(Key);
        }

        /// <summary>
        /// Base publications are keyed by type name only, so a context holds at most one per type;
        /// for example, type LoggedIn gives the key "LoggedIn".
        /// </summary>
        internal virtual string Key
        {
            get
            {
                return _type.ToString();
            }
        }

        /// <summary>
        /// Orders publications by expiration date, earliest first.
        /// </summary>
        internal class PublicationComparer : Comparer<Publication>
        {
            public override int Compare(Publication x, Publication y)
            {
                return DateTime.Compare(x._expirationDate, y._expirationDate);
            }
        }
    }

    class PublicationList : Dictionary<string, Publication>
    {
        public PublicationList() : base(4) { }

        /// <summary>
        /// An expiration at or before now counts as expired. The matches are copied with ToList
        /// first, because OnRemovePublication removes entries from this dictionary while the loop
        /// runs.
        /// </summary>
        public void RemoveExpired(PresentitiyContext context)
        {
            foreach (Publication item in this.Values.Where(x => x.ExpirationDate <= DateTime.UtcNow).ToList())
            {
                item.OnRemovePublication(context, this);
            }
        }

        public void RemoveAll(PresentitiyContext context)
        {
            // Same snapshot pattern; each item runs its own OnRemovePublication, so device and
            // call-state effects of RegLess publications are undone as well.
            foreach (Publication item in this.Values.ToList())
            {
                item.OnRemovePublication(context, this);
            }
        }
    }

    class RegLessPublication : Publication
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Presence, typeof(RegLessPublication));

        internal TRegLessPublication Transport { get; private set; }

        /// <summary>
        /// The base type is taken from the transport, so Key and the side effects follow
        /// Transport.PublicationType.
        /// </summary>
        public RegLessPublication(TRegLessPublication publication, DateTime expirationDate) : base(publication.PublicationType, expirationDate)
        {
            Transport = publication;
        }

        internal override void OnAddPublication(PresentitiyContext context, PublicationList publicationList)
        {
            ClassTrace.TraceVerbose("OnAddPublication", "()");

            // An expired RegLess publication removes the stored one and undoes its effect in the
            // same way OnRemovePublication does.
            if (this.ExpirationDate <= DateTime.UtcNow)
            {
                ClassTrace.TraceInfo("PublicateSync", "Remove publication because period of validity expired");
                publicationList.Remove(Key);
                if (Transport.PublicationType == ERegLessPublicationType.LoggedIn)
                {
                    context.RemoveUserDeviceSync(Transport.DeviceUuId, true);
                }
                if (Transport.PublicationType == ERegLessPublicationType.Speaking)
                {
                    ClassTrace.TraceVerbose("OnAddPublication", "Set ");
                    context.SetInternalUserStateFromRestpiCallSync(Transport.DeviceUuId, IpPbxCDSSharedServiceLib.CommonModules.SimpleUserCallState.None, true);
                }
            }
            else
            {
                ClassTrace.TraceVerbose("OnAddPublication", "Check for already existing device");
                publicationList[Key] = this;
                context.PresentitiySiteManager.EnqueueNotifyTrigger(new NotifyTrigger(this.ExpirationDate, context));
                // A device is added only when the context has none with this UUID, so refreshing a
                // LoggedIn publication keeps the existing device and its login time.
                if (Transport.PublicationType == ERegLessPublicationType.LoggedIn && context.GetUserDevice(Transport.DeviceUuId) == null)
                {
                    ClassTrace.TraceVerbose("OnAddPublication", "Add new device to list");

                    // The private IP is filled with the same transport address as the public one,
                    // and the MAC address is left empty.
                    TUserDevice device = new TUserDevice()
                    {
                        m_bIsCTIMaster = false,
                        m_dLoginTime = DateTime.UtcNow,
                        m_iDeviceType = (int)DeviceType.RegLessApplication,
                        m_iUserID = Transport.UserId,
                        m_sDeviceName = Transport.DeviceName,
                        m_sMacAddress = string.Empty,
                        m_sIPAddress = Transport.IpAddress,
                        m_sLanguage = Transport.Language,
                        m_sOS = Transport.Os,
                        m_sOSVersion = Transport.OsVersion,
                        m_sVersion = Transport.Version,
                        m_sPrivateIPAddress = Transport.IpAddress,
                    };

                    context.AddUserDeviceSync(Transport.DeviceUuId, device, false);
                }
                if (Transport.PublicationType == ERegLessPublicationType.Speaking)
                {
                    context.SetInternalUserStateFromRestpiCallSync(Transport.DeviceUuId, IpPbxCDSSharedServiceLib.CommonModules.SimpleUserCallState.restpiCall, true);
                }
            }
        }

        internal override void OnRemovePublication(PresentitiyContext context, PublicationList publicationList)
        {
            publicationList.Remove(Key);
            if (Transport.PublicationType == ERegLessPublicationType.LoggedIn)
            {
                context.RemoveUserDeviceSync(Transport.DeviceUuId, true);
            }

            if (Transport.PublicationType == ERegLessPublicationType.Speaking)
            {
                context.SetInternalUserStateFromRestpiCallSync(Transport.DeviceUuId, IpPbxCDSSharedServiceLib.CommonModules.SimpleUserCallState.None, true);
            }
        }

        /// <summary>
        /// Combines device UUID and type, so each device can hold one publication per type; for
        /// example, UUID d1 with type Speaking gives "d1.Speaking".
        /// </summary>
        internal override string Key
        {
            get
            {
                return string.Format("{0}.{1}", Transport.DeviceUuId, Transport.PublicationType.ToString());
            }
        }
    }
}
