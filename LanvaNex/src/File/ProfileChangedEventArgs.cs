/*
 * Event data telling listeners whether a provider profile or a number profile changed.
 */
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.File
{
    #region ProfileChangedEventArgs
    public class ProfileChangedEventArgs
    {
        public enum ProfileType
        {
            Provider,
            Number
        }

        public ProfileType ChangedProfileType { get; set; }
    }
    #endregion
}
