namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Entity class for the UserNTAccount relation
    /// </summary>
    public class UserNTAccount
    {
        #region Properties

        /// <summary>
        /// Each row pairs a user with one NT account; EntryID allows several per user.
        /// </summary>
        public int EntryID { get; set; }
        public int UserID { get; set; }
        public string NTAccount { get; set; }

        #endregion
    }
}
