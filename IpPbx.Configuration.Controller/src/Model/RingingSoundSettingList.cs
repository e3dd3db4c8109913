using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// List of avaivable ringing sounds of IP-PBX (not real ringer sounds, just managemt info for clients). Also list of avaivable sounds to minipbx switch	
    /// </summary>
    public class RingingSoundSettingList
    {
        /// <summary>
        /// The settings collection starts empty, never null.
        /// </summary>
        public RingingSoundSettingList()
        {
            this.RingingSoundSettings = new List<RingingSoundSetting>();
        }

        public int RingingSoundSettingListID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// These stamps are UTC by attribute.
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Created { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public System.DateTime Updated { get; set; }

        [DateTimeKind(DateTimeKind.Utc)]
        public Nullable<System.DateTime> Imported { get; set; }
        /// <summary>
        /// Named MaxCount here, unlike the Max...Count names in the sibling lists.
        /// </summary>
        public int MaxCount { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual ICollection<RingingSoundSetting> RingingSoundSettings { get; set; }
    }
}
