/*
 * Decides whether a name is free across phonebooks, users, groups, trunks, trunk groups and SIP
 * user ids. Each check looks the name up through a data adapter, where an id of 0 or null
 * credentials means no match. A match still passes when it is the entity being validated, given by
 * entityType and id. With the default id of 0, any existing match fails, as fits a new entity.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;

namespace RenviLix.Server
{
    internal class EntityIdentifierValidator
    {
        private readonly EntityIdentifierType entityType;
        private readonly int id;

        public EntityIdentifierValidator(EntityIdentifierType entityType, int id = 0)
        {
            this.entityType = entityType;
            this.id = id;
        }

        /// <summary>
        ///     Called to check uniqueness of Trunk, TrunkGroup, Phonebook, Group and SipUser names.
        /// </summary>
        public bool IsNameUniqueWithinVelvodexWare(string name)
        {
            // Short-circuits, so the first collision returns false and the later lookups are not
            // made.
            return IsUniqueAsPhoneBookName(name) && IsUniqueAsUserName(name) && IsUniqueAsGroupName(name) &&
                   IsUniqueAsTrunkName(name) && IsUniqueAsTrunkGroupName(name) && IsUniqueAsSipUserId(name);

        }

        private bool IsUniqueAsTrunkGroupName(string name)
        {
            var db = new IpPbx.Cloud.Configuration.Controller.TrunkDataAdapter();
            int uid = db.GetTrunkGroupIdByName(name);
            // Example: when validating trunk group 12, a found uid of 12 passes. A found uid of 7,
            // or uid 12 while validating a Trunk, fails.
            return (uid == 0) || (entityType == EntityIdentifierType.TrunkGroup && id == uid);
        }

        private bool IsUniqueAsTrunkName(string name)
        {
            var db = new IpPbx.Cloud.Configuration.Controller.TrunkDataAdapter();
            int uid = db.GetTrunkIdByName(name);
            return (uid == 0) || (entityType == EntityIdentifierType.Trunk && id == uid);
        }

        private bool IsUniqueAsGroupName(string name)
        {
            var db = new IpPbx.Configuration.Controller.UserDataAdapter();
            int uid = db.GetGroupIdByName(name);
            return (uid == 0) || (entityType == EntityIdentifierType.Group && id == uid);
        }

        private bool IsUniqueAsUserName(string name)
        {
            var db = new IpPbx.Configuration.Controller.UserDataAdapter();
            int uid = db.GetUserIdByName(name);
            // Either a User or a SipUser being validated may keep a user name found under its own
            // id.
            var nameIsFine = (entityType == EntityIdentifierType.User || entityType == EntityIdentifierType.SipUser);
            return (uid == 0) || (nameIsFine && id == uid);
        }

        private bool IsUniqueAsPhoneBookName(string name)
        {
            var db = new IpPbx.Configuration.Controller.Adapter.GlobalPhonebookAdapter();
            int uid = db.GetEditablePhonebookIdByName(name);
            return (uid == 0) || (entityType == EntityIdentifierType.PhonebookEntry && id == uid);
        }

        private bool IsUniqueAsSipUserId(string name)
        {
            var db = new IpPbx.Configuration.Controller.UserDataAdapter();
            SipCredentials sipCreds = db.GetSipCredentials(name);
            var entityIsFine = entityType == EntityIdentifierType.User || entityType == EntityIdentifierType.SipUser;
            // Credentials found for the name pass only if their UserID is the id of the User or
            // SipUser being validated.
            return (sipCreds == null) || (entityIsFine && id == sipCreds.UserID);
        }
    }
}
