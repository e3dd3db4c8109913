namespace IpPbx.Client.ViewModel
{
    using Interfaces;

    /// <summary>Dial pad logic</summary>
    public class DialPadViewModel : BaseViewModel
    {
        /// <summary>Ctor</summary>
        public DialPadViewModel(ICallMgr callMgr) : base(callMgr)
        {
        }
    }
}
