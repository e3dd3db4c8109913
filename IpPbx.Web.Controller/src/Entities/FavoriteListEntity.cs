using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Controller.Common;
using IpPbx.Web.Controller.Context;
using IpPbx.Web.Model.DataAnotations;
using SWConfigDataSharedLib.Exceptions;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    ///  Database entity of the <see cref="IpPbx.Web.Model.FavoriteList"/> model
    /// </summary>
    public class FavoriteListEntity
    {
        /// <summary>
        ///  Object initializer
        /// </summary>
        public FavoriteListEntity()
        {
            // Starts empty so callers can add favorites to a new list without a null check; lazy
            // loading replaces it with the proxy collection when an existing list is read.
            Favorites = new List<FavoriteEntity>();
        }

    #region Zugriffsmethoden

        /// <summary>
        ///  Owner user ID
        /// </summary>
        [Required]
        [Editable(false)]
        public int UserId { get; set; }

        /// <summary>
        ///  Database ID
        /// </summary>
        [Editable(false)]
        public int FavoriteListId { get; set; }

        /// <summary>
        ///  Favorite list name. Must be unique for the <see cref="UserId"/> owner.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        ///  Device maximum of favorites.
        /// </summary>
        [Required]
        public int MaxFavoriteCount { get; set; }

        /// <summary>
        ///  Favorites that are combined by this list.
        /// </summary>
        public virtual ICollection <FavoriteEntity> Favorites { get; set; }

        /// <summary>
        ///  Creation date for tracing purposes.
        /// </summary>
        [Required]
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime Created { get; set; }

        /// <summary>
        ///  Update date for tracing purposes.
        /// </summary>
        [Required]
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime Updated { get; set; }
    #endregion
    }
}
