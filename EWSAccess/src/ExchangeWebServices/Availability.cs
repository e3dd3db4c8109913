using System;
using System.Xml.Serialization;

namespace EWSAccess.ExchangeWebServices
{
    /// <summary>Body of the GetUserAvailability request: mailboxes, time zone and free/busy view options.</summary>
    [XmlType(Namespace = Ns.Messages)]
    public partial class GetUserAvailabilityRequestType
    {
        [XmlElement(Namespace = Ns.Types)]
        public SerializableTimeZone TimeZone;

        [XmlArrayItem("MailboxData", Namespace = Ns.Types, IsNullable = false)]
        public MailboxData[] MailboxDataArray;

        [XmlElement(Namespace = Ns.Types)]
        public FreeBusyViewOptionsType FreeBusyViewOptions;
    }

    /// <summary>Time zone of the request's times: bias in minutes (UTC = local + bias) and the DST rule.</summary>
    [XmlType(Namespace = Ns.Types)]
    public partial class SerializableTimeZone
    {
        public int Bias;

        public SerializableTimeZoneTime StandardTime;

        public SerializableTimeZoneTime DaylightTime;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class SerializableTimeZoneTime
    {
        public int Bias;

        public string Time;

        public short DayOrder;

        public short Month;

        public string DayOfWeek;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class MailboxData
    {
        public EmailAddress Email;

        // Required by the schema; the first value (Organizer) is sent when the caller sets none.
        public MeetingAttendeeType AttendeeType;

        public bool ExcludeConflicts;
    }

    [XmlType(Namespace = Ns.Types)]
    public enum MeetingAttendeeType
    {
        Organizer,
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class EmailAddress
    {
        public string Name;

        public string Address;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class FreeBusyViewOptionsType
    {
        public Duration TimeWindow;

        public int MergedFreeBusyIntervalInMinutes;

        [XmlIgnore]
        public bool MergedFreeBusyIntervalInMinutesSpecified;

        public FreeBusyViewType RequestedView;

        [XmlIgnore]
        public bool RequestedViewSpecified;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class Duration
    {
        public DateTime StartTime;

        public DateTime EndTime;
    }

    [XmlType(Namespace = Ns.Types)]
    public enum FreeBusyViewType
    {
        MergedOnly,
    }

    [XmlType(Namespace = Ns.Messages)]
    public partial class GetUserAvailabilityResponseType
    {
        [XmlArrayItem("FreeBusyResponse", IsNullable = false)]
        public FreeBusyResponseType[] FreeBusyResponseArray;
    }

    /// <summary>The answer for one mailbox: a response message and, on success, its free/busy view.</summary>
    [XmlType(Namespace = Ns.Messages)]
    public partial class FreeBusyResponseType
    {
        public ResponseMessageType ResponseMessage;

        public FreeBusyView FreeBusyView;
    }

    /// <summary>
    /// MergedFreeBusy holds one digit per interval of the time window: 0 free, 1 tentative, 2 busy,
    /// 3 out of office, 4 no data.
    /// </summary>
    [XmlType(Namespace = Ns.Types)]
    public partial class FreeBusyView
    {
        public string MergedFreeBusy;
    }
}
