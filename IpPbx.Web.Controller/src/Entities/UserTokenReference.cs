/*
 * A per-user record pairing a Guid reference with a byte array key, stored through the context's
 * UserTokenReferences set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class UserTokenReference
    {
    #region Zugriffsmethoden

        public int UserID { get; set; }

        public Guid Reference { get; set; }

        public byte[] Key { get; set; }

    #endregion
    }
}
