namespace IpPbx.Client.ViewModel.Enums
{
    public enum CtiGatheredState
    {
        /// <summary>
        /// Values are explicit, so these numbers stay stable when members are reordered.
        /// </summary>
        NotActive = 0,
        InProcess = 1,
        Success = 2,
        NoSuccess = 3,
        /// <summary>
        /// Back to the start (e.g. after a logout); the dialog then switches CTI off.
        /// </summary>
        Init = 4
    }
}
