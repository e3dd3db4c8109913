/*
 * One ringing sound entry in a RingingSoundSettingList: its position, name, number, file name, and
 * ring interval and level as ints, with a reference back to the owning list.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class RingingSoundSetting
    {
        public int RingingSoundSettingID { get; set; }
        public int RingingSoundSettingListID { get; set; }
        public int RingingSoundSettingNumber { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string FileName { get; set; }
        public int RingingInterval { get; set; }
        public int RingingLevel { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual RingingSoundSettingList RingingSoundSettingList { get; set; }
    }
}
