using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Validation;
using SWConfigDataSharedLib.Exceptions;
using IpPbx.Web.Controller.Common;
using IpPbx.Web.Controller.Context;

namespace IpPbx.Web.Controller.Entities
{
    public class UserEntity
    {
        /// <summary>
        /// ctor
        /// </summary>
        public UserEntity()
        {
            // Collections start empty so a new user can take numbers and memberships without null
            // checks; lazy loading replaces them for stored users.
            Numbers = new List<InternalNumberEntity>();
            Memberships = new List<MembershipEntity>();
        }

        #region Zugriffsmethoden

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int UserId { get; set; }

        /// <summary>
        /// FK: id of the associated Feature Profile
        /// </summary>
        [Editable(false)]
        public int FeatureProfileId { get; set; }

        /// <summary>
        /// FK: id of the associated CallRights Profile
        /// </summary>
        [Editable(false)]
        public int CallRightsProfileId { get; set; }

        /// <summary>
        /// FK: id of the associated Location
        /// </summary>
        [Editable(false)]
        public int LocationId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [Editable(false)]
        public string Name { get; set; }

        /// <summary>
        /// comment
        /// </summary>
        [Editable(false)]
        public string Comment { get; set; }

        /// <summary>
        /// handling of restriction mechanism: if a user is cospied but only one user is
        /// paid for then all copied users are not available
        /// </summary>
        [Editable(false)]
        public bool IsLocked { get; set; }

        /// <summary>
        /// login device of users, required for admin user
        /// </summary>
        [Editable(false)]
        public byte LoginDeviceType { get; set; }

        /// <summary>
        /// list of all users numbers
        /// </summary>
        [Editable(false)]
        public virtual ICollection<InternalNumberEntity> Numbers { get; set; }

        /// <summary>
        /// The user's group memberships; virtual for lazy loading, like Numbers.
        /// </summary>
        [Editable(false)]
        public virtual ICollection<MembershipEntity> Memberships { get; set; }

    #endregion
    }
}
