/*
 * Reads and writes user token references and looks up user names through the IPbxUserContext that
 * the inherited CreateContext supplies. Each public method opens its own context in a using block,
 * runs one query or one save, and disposes the context before returning, so returned entities
 * outlive their context. Any exception goes through the inherited HandleException, and whatever
 * that returns is thrown. Token references are matched to users by UserID, and the put method
 * updates at most one per user.
 */
using System;
using System.Linq;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Web.Controller.Context;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Controller.Common;



namespace IpPbx.Web.Controller
{
    public class SecurityDataAdapter : Common.Controller 
    {
        public SecurityDataAdapter()
        { }

        public SecurityDataAdapter(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Shared trace descriptor for the whole class, tagged with the Security trace module.
        /// </summary>
        private static STraceInfo classTrace = new STraceInfo(TraceModules.Security, typeof(SecurityDataAdapter));

        #region UserTokenReference methods

        /// <summary>
        /// Delete the UserTokenReference entry for the given UserId.
        /// If no UserId is given all are removed.
        /// </summary>
        /// <param name="userId"></param>
        public void DeleteUserTokenReference(int? userId)
        {
            try
            {
                // A fresh context per call means no state is kept between calls, and the using
                // block disposes it even when the query or save throws.
                using (IPbxUserContext context = CreateContext())
                {
                    // A null userId deletes every reference, not none.
                    if (userId.HasValue)
                    {
                        // RemoveRange only marks the matching rows as deleted, and nothing reaches
                        // the database until SaveChanges below. A user with no reference simply
                        // deletes nothing.
                        context.UserTokenReferences.RemoveRange(context.UserTokenReferences.Where(x => x.UserID == userId));
                    }
                    else
                    {
                        context.UserTokenReferences.RemoveRange(context.UserTokenReferences);
                    }

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The caught exception is not rethrown as is but in the form HandleException
                // returns.
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Load the UserTokenReference for the given UserId.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserTokenReference GetUserTokenReference(int userId)
        {
            try
            {
                using (IPbxUserContext context = CreateContext())
                {
                    // Change detection is switched off because this context only reads and is
                    // disposed right after.
                    context.Configuration.AutoDetectChangesEnabled = false;

                    // Returns null when the user has no reference. If several rows share the
                    // UserID, whichever row the query yields first is returned.
                    return context.UserTokenReferences.FirstOrDefault(x => x.UserID == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Load the UserTokenReference for the given reference.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public UserTokenReference GetUserTokenReference(Guid reference)
        {
            try
            {
                using (IPbxUserContext context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;

                    // Returns null when no row has this Reference value.
                    return context.UserTokenReferences.FirstOrDefault(x => x.Reference == reference);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Insert or update the given UserTokenReference.
        /// </summary>
        /// <param name="userTokenReference"></param>
        public void PutUserTokenReference(UserTokenReference userTokenReference)
        {
            try
            {
                using (IPbxUserContext context = CreateContext())
                {
                    // Insert or update is decided by UserID alone, and the argument's Reference
                    // plays no part in the lookup.
                    var existingReference = context.UserTokenReferences.FirstOrDefault(x => x.UserID == userTokenReference.UserID);
                    if (existingReference == null)
                    {
                        context.UserTokenReferences.Add(userTokenReference);
                    }
                    else
                    {
                        // Only Key and Reference are copied onto the stored row. Other properties
                        // of the argument are ignored, and the argument itself is not attached in
                        // this branch.
                        existingReference.Key = userTokenReference.Key;
                        existingReference.Reference = userTokenReference.Reference;
                     }
                    
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion

        #region UserEntity methods

        /// <summary>
        /// Returns the user name for the given user id.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>The user name.</returns>
        public string GetUserNameByUserId(int userId)
        {
            try
            {
                using (IPbxUserContext context = CreateContext())
                {
                    // Projects to Name so only that column is read, and returns null if no user
                    // has this id.
                    return context.UserEntities.Where(x => x.UserId == userId).Select(x => x.Name).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion
    }
}
