// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A user as the web administration lists it (view UserWebAdminView).</summary>
    public class UserWebInfo
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public string LocationName { get; set; }
        public string CallingRightsProfileName { get; set; }
        public bool Locked { get; set; }
        public int LocationID { get; set; }
        public int CallingRightsProfileID { get; set; }
        public int AdminProfileID { get; set; }
        public int FeatureProfileID { get; set; }
        public string Comment { get; set; }
        public string DefaultFwdNum { get; set; }
        public short? FwdOnBusy { get; set; }
        public short? FwdOnNoAnswer { get; set; }
        public string FwdOnBusyNumber { get; set; }
        public string FwdOnNoAnswerNumber { get; set; }
        public int? FwdOnNoAnswerTimeout { get; set; }
        public short? DefaultFwd { get; set; }
        public short? SuppressOwnNumber { get; set; }
        public bool ConferenceUser { get; set; }
        public byte LoginDeviceType { get; set; }
        public string FeatureProfileName { get; set; }
        public string FeatureProfileDisplayName { get; set; }
        public string AdminProfileName { get; set; }
        public string AdminProfileDisplayName { get; set; }

        /// <summary>2 and above: an administrator.</summary>
        public int RequiredSecurityLevel { get; set; }

        /// <summary>Set for system users (e.g. "FAX"); null or "admin" for regular accounts.</summary>
        public string Shortname { get; set; }

        public string ControlledNumber { get; set; }
        public bool CTIPlusEnabled { get; set; }
        public string UserEmailAddress { get; set; }
        public string InternalVoiceNumber { get; set; }
        public string PublicVoiceNumber { get; set; }
        public string InternalFaxNumber { get; set; }
        public string PublicFaxNumber { get; set; }

        /// <summary>Whether the user is logged on now; filled from the server's state, not stored.</summary>
        public bool LoggedOn { get; set; }
    }
}
