using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{   
    /// <summary>
    /// Per-user phone configuration with optional tones, volumes and contrasts; null means not set.
    /// </summary>
    public class PhoneSetting
    {
        public PhoneSetting()
        {
            this.PhoneSettingProgKeys = new List<PhoneSettingProgKey>();
        }

        public int PhoneSettingID { get; set; }
        public int UserID { get; set; }
        public string PhoneType { get; set; }
        /// <summary>
        /// The tone and volume fields are nullable so an unset value can be told apart from 0.
        /// </summary>
        public Nullable<int> RingingToneInternal { get; set; }
        public Nullable<int> VolumeOfRingingToneInternal { get; set; }
        public Nullable<int> RingingToneExternal { get; set; }
        public Nullable<int> VolumeOfRingingToneExternal { get; set; }
        public Nullable<int> VolumeOfHandsfreeSpeaker { get; set; }
        public Nullable<int> VolumeOfHandsetSpeaker { get; set; }
        public Nullable<int> VolumeOfHeadsetSpeaker { get; set; }
        public Nullable<int> VolumeOfHandsfreeMicrophone { get; set; }

        /// <summary>
        /// bit: vv1sllbf - label after call property
        /// 
        /// vv - 01: enabled where charging counter, 10: enabled where charging list (call received), 11: enabled where call input fail invalid number/ internal number/no number received
        /// s - show call duration after call
        /// l - show call time after call
        /// ll - label 00: UserName, 01: Description, 10: NickName 11: both Description and UserName
        /// b - beep
        /// f - fax tone
        /// </summary>
        public Nullable<int> SelfLabelingFlags { get; set; }

        /// <summary>
        /// These stamps are UTC by attribute.
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public Nullable<System.DateTime> Imported { get; set; }
        public int MaxProgKeyCount { get; set; }
        public byte[] Timestamp { get; set; }
        /// <summary>
        /// The contrast values are optional, like the volume fields.
        /// </summary>
        public Nullable<int> LcdContrastValue { get; set; }
        public Nullable<int> LabelContrastValue { get; set; }
        public Nullable<int> OptionLabelContrastValue1 { get; set; }
        public Nullable<int> OptionLabelContrastValue2 { get; set; }
        public Nullable<int> OptionLabelContrastValue3 { get; set; }
        public Nullable<int> OptionLabelContrastValue4 { get; set; }
        
        /// <summary>
        /// Programmable keys; starts empty.
        /// </summary>
        public virtual ICollection<PhoneSettingProgKey> PhoneSettingProgKeys { get; set; }
    }
}
