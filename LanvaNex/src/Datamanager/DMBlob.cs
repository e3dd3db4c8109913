#region using directives
using System.Data.SqlClient;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Tracing;
#endregion

namespace LanvaNex.Datamanager
{
    public partial class DMBlob
    {
        #region constructors
        public DMBlob()
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// Builds a newly constructed IpPbxBLOB.UserSettings with no values set here and returns
        /// the bytes its GetBLOB produces, so each call yields a fresh array.
        /// </summary>
        public byte[] GetEmptyBlob()
        {
            IpPbxBLOB.UserSettings UserBlobSettings = new IpPbxBLOB.UserSettings();
            return UserBlobSettings.GetBLOB();
        }
        #endregion

        #region fields
        /// <summary>
        /// Static, so one trace object is shared by every DMBlob instance and tagged with the
        /// DomainTrace module.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DomainTrace, typeof(DMBlob));
        #endregion
    }
}
