using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;
using SWConfigDataSharedLib.Enums;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    ///  Database entity of the <see cref="IpPbx.Web.Model.Favorite"/> model
    /// </summary>
    public class FavoriteEntity
    {
    #region Zugriffsmethoden

        /// <summary>
        ///  Database ID
        /// </summary>
        [Editable(false)]
        public int FavoriteId { get; set; }

        /// <summary>
        ///  The navigation property <see cref="FavoriteList"/> is sufficient, when the
        ///  combination of <see cref="FavoriteListId"/> and <see cref="Index"/> is
        ///  defined as unique index.
        ///  To be able to compare <see cref="FavoriteEntity"/> objects also without having
        ///  a loaded <see cref="FavoriteList"/> object or its <see cref="FavoriteList"/>
        ///  navigation property, this property is defined here additionally. In EF Code First
        ///  it is described by an table attribute.
        /// </summary>
        [Required]
        [Editable(false)]
        public int FavoriteListId { get; set; }

        /// <summary>
        ///  The position index
        /// </summary>
        [Required]
        public int Index { get; set; }

        /// <summary>
        ///  The phone number to which the favorite references to
        /// </summary>
        [Required]
        public string Number { get; set; }

        /// <summary>
        /// The label, binding the number to <see cref="IpPbx.Web.Model.Favorite.EmployeeType"/>
        /// </summary>
        [Required]
        public string Label { get; set; }

        /// <summary>
        ///  Indication, whether dial of this number is immediately started on a click on this favorite,
        ///  or whether the number shall be just copied in the edit line carrier.
        /// </summary>
        [Required]
        public bool IsDialImmediatelyEnabled { get; set; }

        /// <summary>
        ///  Indicates whether this favorite shall be displayed by a certain key type. This only has
        ///  meaning for number based favorites.
        /// </summary>
        [Required]
        public bool IsDirectCallEnabled { get; set; }

        /// <summary>
        ///  Indicates that this favorite shall be deleted if it is used.
        /// </summary>
        [Required]
        public bool DeleteForDial { get; set; }

        /// <summary>
        ///  Site ID
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        ///  Employee ID
        /// </summary>
        public int EmployeeId { get; set; }

        /// <summary>
        ///  Type of the referenced entity
        /// </summary>
        public QualilifiedEntityType EmployeeType { get; set; }

    #endregion
    }
}
