using System;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Entity class for the UserEmailAddress relation
    /// </summary>
    public class UserEmailAddress
    {
        #region Properties
        /// <summary>
        /// EntryID identifies each address, so one user may hold several addresses.
        /// </summary>
        public int EntryID { get; set; }
        public int UserID { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Type distinguishes kinds of addresses; its values are not defined here.
        /// </summary>
        public short Type { get; set; }

        #endregion

        //// Navigation properties
        public virtual User User { get; set; }
    }
}
