namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Helper class to keep number of objects transfered small
    /// </summary>
    public class UserDefaultCallingInternal
    {
        #region Properties
        public int UserID { get; set; }
        public string DefaultOutgoingInternal { get; set; }
        public string Name { get; set; }
        #endregion
    }
}
