/*
 * Holds the CTI options that ICtiMgr reads, stores and starts pairing with. The constructor fills
 * most values, the PhoneDevice properties are set afterwards, and Clear resets everything to empty
 * or false.
 */
using IpPbx.Client.ViewModel.Enums;

namespace IpPbx.Client.ViewModel.Model
{
    public class CtiSettings
    {
        /// <summary>
        /// use3PccAllowed comes before useAutopairing here though they are assigned in the other
        /// order, so positional callers must follow this parameter list; the three PhoneDevice
        /// properties stay unset.
        /// </summary>
        public CtiSettings(string controlledNumber, bool enableDeliveryTo3Pcc, bool useAsSystemPhone,
            bool use3PccAllowed, bool useAutopairing, CtiSlaveType ctiSlaveType, bool hasFeatureCtiPlus,
            bool hasFeatureVelvodexCti)
        {
            ControlledNumber = controlledNumber;
            EnableDeliveryTo3Pcc = enableDeliveryTo3Pcc;
            UseAsSystemPhone = useAsSystemPhone;
            UseAutopairing = useAutopairing;
            Use3PccAllowed = use3PccAllowed;
            CtiSlaveType = ctiSlaveType;
            HasFeatureCtiPlus = hasFeatureCtiPlus;
            HasFeatureVelvodexCti = hasFeatureVelvodexCti;
        }

        public string ControlledNumber { get; set; }
        public string PhoneDeviceName { get; set; }
        public int PhoneDeviceType { get; set; }
        public string PhoneDeviceId { get; set; }
        /// <summary>
        /// This and the other private setters change only through the constructor and Clear.
        /// </summary>
        public CtiSlaveType CtiSlaveType { get; private set; }
        public bool EnableDeliveryTo3Pcc { get; set; }
        public bool HasFeatureCtiPlus { get; private set; }
        public bool HasFeatureVelvodexCti { get; private set; }
        public bool Use3PccAllowed { get; private set; }
        public bool UseAsSystemPhone { get; private set; }
        public bool UseAutopairing { get; set; }

        /// <summary>
        /// Strings become empty rather than null, so readers can use them without null checks.
        /// </summary>
        public void Clear()
        {
            ControlledNumber = string.Empty;
            PhoneDeviceName = string.Empty;
            PhoneDeviceType = 0;
            PhoneDeviceId = string.Empty;
            CtiSlaveType = CtiSlaveType.CtiSlaveTypeNotSpecified;
            EnableDeliveryTo3Pcc = false;
            HasFeatureCtiPlus = false;
            HasFeatureVelvodexCti = false;
            Use3PccAllowed = false;
            UseAsSystemPhone = false;
            UseAutopairing = false;
        }
    }
}
