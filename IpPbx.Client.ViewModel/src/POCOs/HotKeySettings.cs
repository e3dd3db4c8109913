/*
 * Holds one hot key as four ints, a key code and three modifier values, all set by the constructor
 * and changeable afterwards.
 */
namespace IpPbx.Client.ViewModel.POCOs
{
    public class HotKeySettings
    {
        public HotKeySettings(int key, int keyModifierShift, int keyModifierCtrl, int keyModifierAlt)
        {
            Key = key;
            KeyModifierShift = keyModifierShift;
            KeyModifierCtrl = keyModifierCtrl;
            KeyModifierAlt = keyModifierAlt;
        }

        public int Key { get; set; }

        public int KeyModifierAlt { get; set; }

        public int KeyModifierCtrl { get; set; }

        public int KeyModifierShift { get; set; }
    }
}
