/*
 * Builds an XML-serializable call history that keeps placed, received and missed calls in separate
 * lists. Each Add method turns one Call into an entry holding the other party's number and name,
 * the start time, the call ID as text, and a UserId made from "x-ippbx-ext=" plus the local
 * party's number.
 */
using IpPbx.DCF.Provisioning.Model;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IpPbx.DCF.Provisioning.Yealink {
    [Serializable]
    [XmlRoot("callLogsEntry")]

    public class CallLogsEntry {
        [XmlElement("phoneNumber")]
        public string PhoneNumber { get; set; }
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("time")]
        public DateTime Time { get; set; }
        [XmlElement("callLogId")]
        public string CallLogId { get; set; }
        [XmlElement("userId")]
        public string UserId { get; set; }
    }

    [Serializable]
    [XmlRoot("CallLogs", Namespace = "http://velvodex.com")]
    public class CallLogs {

        public CallLogs() {
            // All three lists are created here, so the Add methods can append straight away.
            // XmlSerializer also needs this public parameterless constructor.
            Placed = new List<CallLogsEntry>();
            Received = new List<CallLogsEntry>();
            Missed = new List<CallLogsEntry>();
        }

        [XmlArray("placed")]
        [XmlArrayItem(typeof(CallLogsEntry), ElementName = "callLogsEntry")]
        public List<CallLogsEntry> Placed { get; set; }
        [XmlArray("received")]
        [XmlArrayItem(typeof(CallLogsEntry), ElementName = "callLogsEntry")]
        public List<CallLogsEntry> Received { get; set; }

        [XmlArray("missed")]
        [XmlArrayItem(typeof(CallLogsEntry), ElementName = "callLogsEntry")]
        public List<CallLogsEntry> Missed { get; set; }

        public void AddPlaced(Call placedCall) {
            // For a placed call, the other party is the called side and the local party is the
            // caller. For example, a caller with number 201 gives the UserId "x-ippbx-ext=201". A
            // null call throws.
            Placed.Add(new CallLogsEntry() { PhoneNumber = placedCall.CalledNumber, Name = placedCall.CalledName, Time = placedCall.StartTime, CallLogId = placedCall.CallId.ToString(), UserId = "x-ippbx-ext=" + placedCall.CallingNumber });
        }

        public void AddReceived(Call receivedCall) {
            // For a received call the roles are reversed: the caller is stored as the other party,
            // and the called number forms the UserId.
            Received.Add(new CallLogsEntry() { PhoneNumber = receivedCall.CallingNumber, Name = receivedCall.CallingName, Time = receivedCall.StartTime, CallLogId = receivedCall.CallId.ToString(), UserId = "x-ippbx-ext=" + receivedCall.CalledNumber });
        }

        public void AddMissed(Call missedCall) {
            // Uses the same field mapping as AddReceived; only the target list differs.
            Missed.Add(new CallLogsEntry() { PhoneNumber = missedCall.CallingNumber, Name = missedCall.CallingName, Time = missedCall.StartTime, CallLogId = missedCall.CallId.ToString(), UserId = "x-ippbx-ext=" + missedCall.CalledNumber });
        }
    }
}
