// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model.Events
{
    /// <summary>
    /// One text frame of the callbacks websocket. Data holds the changed object as JSON, so a
    /// client parses it a second time, as the type named by Type.
    /// </summary>
    public class PushNotification
    {
        /// <summary>
        /// The type name of the object in Data, for example "ForwardingConfiguration".
        /// </summary>
        public string Type { get; set; }

        public string Event { get; set; }

        public string Data { get; set; }
    }
}
