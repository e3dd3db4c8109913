/*
 * Entity for one PBX user. It holds login and identity data, forwarding and call-list settings,
 * codec and media options, remote-inquiry and password fields, and the keys of its admin, feature,
 * location and calling-rights profiles. Its virtual navigation properties let Entity Framework
 * load the related profiles when lazy loading is on. The same applies to the e-mail address,
 * internal number, membership and fax-forwarding collections.
 */
using System;
using System.Collections.Generic;
using IpPbx.Configuration.Model.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Entity class for the Users relation
    /// </summary>
    public class User
    {
        #region Constructor
        /// <summary>
        /// Creating the three collections as empty lists lets code add e-mail addresses, internal
        /// numbers or memberships to a new user before saving, without first checking for null.
        /// </summary>
        public User()
        {
            this.UserEmailAddresses = new List<UserEmailAddress>();
            this.InternalNumbers = new List<InternalNumber>();
            this.Memberships = new List<Membership>();
        }
        #endregion
        public int UserID { get; set; }
        public string Name { get; set; }
        [Login(false)]
        public string Login { get; set; }
        public Nullable<short> DefaultFwd { get; set; }
        public Nullable<short> SuppressOwnNumber { get; set; }
        public Nullable<short> DelRedialListOnExit { get; set; }
        public Nullable<short> DelPhoneCallListOnExit { get; set; }
        public Nullable<short> DelPhoneCBListOnExit { get; set; }
        public Nullable<short> SecondCallEnabled { get; set; }
        public Nullable<short> FwdSecCall { get; set; }
        public Nullable<short> EnablePhoneCallList { get; set; }
        public Nullable<short> RedialImmediately { get; set; }
        public string DefaultFwdNum { get; set; }
        public Nullable<int> MaxRedialListLen { get; set; }
        public Nullable<int> MaxPhoneCallListLen { get; set; }
        public string Comment { get; set; }
        public string EMailAddr { get; set; }
        public string ShortName { get; set; }
        public bool Locked { get; set; }
        public Nullable<short> FwdOnBusy { get; set; }
        public Nullable<short> FwdOnNoAnswer { get; set; }
        public string FwdOnBusyNumber { get; set; }
        public string FwdOnNoAnswerNumber { get; set; }
        public Nullable<int> FwdOnNoAnswerTimeout { get; set; }
        public string VoiceMailFile { get; set; }
        public Nullable<int> MaxVoiceMailRecLen { get; set; }
        public int NewVoicemail { get; set; }
        public string ExchangeMailbox { get; set; }
        public string ExchangeMailboxID { get; set; }
        public bool CodecG711 { get; set; }
        public bool CodecG729 { get; set; }
        public bool CodecT38 { get; set; }
        public bool ConferenceUser { get; set; }
        public Nullable<byte> RecordingCodec { get; set; }
        public bool SIPLoginAllowed { get; set; }
        public byte SIPAuthMode { get; set; }
        public byte LoginDeviceType { get; set; }
        /// <summary>
        /// ProfileID, LocationID, FeatureProfileID and AdminProfileID are non-nullable ints, so
        /// each always holds a value, which is 0 on a new User. They pair with the Profile (a
        /// CallingRightsProfile), Location, FeatureProfile and AdminProfile navigation properties.
        /// ToInfo publishes ProfileID as CallAccessProfileId.
        /// </summary>
        public int ProfileID { get; set; }
        public int LocationID { get; set; }
        public int FeatureProfileID { get; set; }
        public bool WindowsLoginAllowed { get; set; }
        public int AdminProfileID { get; set; }
        /// <summary>
        /// RIEnabled, RIUsePIN and RIPIN have the same shapes as Enabled, UsePIN and PIN in
        /// UserRemoteInquiryConfig: two nullable flags and a PIN kept as bytes rather than text.
        /// </summary>
        public Nullable<bool> RIEnabled { get; set; }
        public Nullable<bool> RIUsePIN { get; set; }
        public byte[] RIPIN { get; set; }
        public Nullable<bool> EnableParallelCalls { get; set; }
        public bool MobileExtensionEnabled { get; set; }
        public string NumberMobilePhone { get; set; }
        public bool IpPbxLoginAllowed { get; set; }
        public byte[] IpPbxPassword { get; set; }
        public bool CodecG722 { get; set; }
        public short MediaEncryptionType { get; set; }
        public bool CodecTransparent { get; set; }
        public bool NoSupportOfInitialInvitesWithG711AndT38 { get; set; }
        public bool SupportsFaxmethod3 { get; set; }
        public bool CodecG711_A_law { get; set; }
        public short CodecPreferenceMode { get; set; }
        public bool UseServerDefaultCodecs { get; set; }
        public bool RecordingWizard { get; set; }
        public bool PasswordExpired { get; set; }
        public byte PasswordPolicyEnabled { get; set; }
        /// <summary>
        /// This is thumbprint text of the same kind that keys the Certificates table, but no
        /// navigation property here links the two.
        /// </summary>
        public string CertificateThumbprint { get; set; }
        public string ObleRoPin { get; set; }

        //// Navigation properties
        public virtual AdminProfile AdminProfile { get; set; }
        public virtual FeatureProfile FeatureProfile { get; set; }
        public virtual Location Location { get; set; }
        public virtual CallingRightsProfile Profile { get; set; }
        public virtual ICollection<UserEmailAddress> UserEmailAddresses { get; set; }
        public virtual ICollection<InternalNumber> InternalNumbers { get; set; }
        public virtual ICollection<Membership> Memberships { get; set; }
        /// <summary>
        /// Unlike the three collections above, FaxForwardings is not created in the constructor, so
        /// on a new User it is null until it is assigned or loaded.
        /// </summary>
        public virtual ICollection<FaxForwardingConfigEntry> FaxForwardings { get; set; }
    }
}
