/*
 * Declares the partial class IFBSetup with an empty public parameterless constructor, which does
 * no work when an instance is created.
 */
using LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server
{
    /// <summary>
    /// Responsible for initialising the IFB/Standby settings
    /// </summary>
    public partial class IFBSetup
    {
        #region constructor

        public IFBSetup()
        {
        }
        #endregion
    }
}
