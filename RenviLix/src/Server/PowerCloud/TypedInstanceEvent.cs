/*
 * Turns an InstanceEvent's Type and Event strings into typed EventType and EventName values. A
 * null event, an unparsable string, or any exception (which is traced) yields null.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Web.Model.Events;
using System;
using SWConfigDataSharedLib.Tracing;
using static SWConfigDataSharedLib.Tracing.STraceInfo;

namespace RenviLix.Server.PowerCloud
{
    public class TypedInstanceEvent
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.TPowerCloud, typeof(TypedInstanceEvent));

        public static TypedInstanceEvent GetEvent(InstanceEvent instanceEvent)
        {
            try
            {
                if (null == instanceEvent)
                    return null;

                // Parsing ignores case. Enum.TryParse also accepts a numeric string, even one that
                // matches no named member.
                if (Enum.TryParse(instanceEvent.Type, true, out EventType eventType)
                    && Enum.TryParse(instanceEvent.Event, true, out EventName eventName))
                    return new TypedInstanceEvent { EventType = eventType, Name = eventName };
                return null;
            }
            catch(Exception e)
            {
                ClassTrace.TraceError(nameof(GetEvent), "Failed with: {0}", e.Message);
                ClassTrace.TraceException(e);
                return null;
            }
        }

        public EventType EventType { get; private set; }

        public EventName Name { get; private set; }

    }
}
