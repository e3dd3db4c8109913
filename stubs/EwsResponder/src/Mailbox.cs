// Stand-in for the mail server's web service (EWS): the directory entries and calendars it answers from.
using System;
using System.Collections.Generic;

namespace EwsResponder
{
    /// <summary>Free/busy status of a calendar event; the number is the digit of the merged view.</summary>
    public enum BusyType
    {
        Free = 0,
        Tentative = 1,
        Busy = 2,
        OOF = 3,
    }

    /// <summary>One calendar event of a mailbox, in UTC.</summary>
    public sealed class CalendarEvent
    {
        public CalendarEvent(DateTime startUtc, DateTime endUtc, BusyType busyType)
        {
            StartUtc = startUtc;
            EndUtc = endUtc;
            BusyType = busyType;
        }

        public DateTime StartUtc { get; }

        public DateTime EndUtc { get; }

        public BusyType BusyType { get; }
    }

    /// <summary>A directory entry with a mailbox: display name, alias, SMTP address and calendar.</summary>
    public sealed class Mailbox
    {
        public Mailbox(string name, string alias, string smtpAddress, params CalendarEvent[] events)
        {
            Name = name;
            Alias = alias;
            SmtpAddress = smtpAddress;
            Events = new List<CalendarEvent>(events);
        }

        public string Name { get; }

        public string Alias { get; }

        public string SmtpAddress { get; }

        public List<CalendarEvent> Events { get; }
    }
}
