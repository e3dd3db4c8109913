using IpPbx.Web.Model.DataAnotations;
using System;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    ///  Database entity of the <see cref="IpPbx.Web.Model.Presence"/> model
    /// </summary>
    public class UserPresenceEntity
    {
    #region Zugriffsmethoden

        /// <summary>
        ///  User for which this presence entity shall be stored
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        ///  Indicates if user is away 
        /// </summary>
        public bool IsAway { get; set; }

        /// <summary>
        ///  Indicates if user set do not disturb
        /// </summary>
        public bool DoNotDisturb { get; set; }

        /// <summary>
        /// The away disturb text
        /// </summary>
        public string AwayText { get; set; }

        /// <summary>
        /// The date of the away disturb expiration
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// The appointment text
        /// </summary>
        public string AppointmentText { get; set; }

        /// <summary>
        /// The date of the away apppointment expiration 
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime? AppointmentExpirationDate { get; set; }

    #endregion
    }
}
