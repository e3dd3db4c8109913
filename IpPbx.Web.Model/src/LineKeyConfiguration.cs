// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// One line key of a client: which extensions it takes calls for and calls out with.
    /// </summary>
    public class LineKeyConfiguration
    {
        public int LineKeyConfigurationId { get; set; }

        /// <summary>
        /// The key's number; keys are matched by it when a list is saved.
        /// </summary>
        public int Index { get; set; }

        public string Label { get; set; }

        public string ExtensionOutgoing { get; set; }

        public string ExtensionsIncomming { get; set; }

        public bool IsDefault { get; set; }

        public bool Disabled { get; set; }

        public bool IsDialNumberHidden { get; set; }

        public bool IsOutgoingCallAllowed { get; set; }

        public bool IsWrapUpTimeEnabled { get; set; }

        public int? WrapUpTimeout { get; set; }
    }
}
