namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Database entity for remote inquiry settings
    /// </summary>
    public class RemoteInquiryConfigurationEntity
    {
    #region Zugriffsmethoden
        /// <summary>
        /// persistent id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// is enabled
        /// </summary>
        public bool? Enabled { get; set; }

        /// <summary>
        /// master pin
        /// </summary>
        public byte[] PIN { get; set; }

        /// <summary>
        /// should use PIN
        /// </summary>
        public bool? UsePIN { get; set; }

    #endregion
    }
}
