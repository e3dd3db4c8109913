/*
 * One programmable key of a PhoneSetting: its number, key code, kind and mapping as ints, linked
 * back through PhoneSettingID and PhoneSetting.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class PhoneSettingProgKey
    {
        public int PhoneSettingProgKeyID { get; set; }
        public int PhoneSettingID { get; set; }
        public int ProgKeyNumber { get; set; }
        public int ItspKeyCode { get; set; }
        public int SortOfKey { get; set; }
        public int Mapping { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual PhoneSetting PhoneSetting { get; set; }
    }
}
