using System;
using System.Runtime.Serialization;

namespace RenviLix.ChangeManagement.Interfaces
{
    /// <summary>
    /// This class is used to transport change information about 
    /// inserted, changed or deleted entities to the client.
    /// </summary>
    [DataContract]
    public class TChangeInfo
    {
        /// <summary>
        /// Unique ID of the source
        /// </summary>
        [DataMember]
        public Guid SubscriptionID;

        /// <summary>
        /// Dbase ID of the changed data
        /// </summary>
        [DataMember]
        public Int32 EntityID;

        /// <summary>
        /// Change time for resync
        /// </summary>
        [DataMember]
        public DateTime Changed;

        /// <summary>
        /// Indicates if the entity has been deleted.
        /// </summary>
        [DataMember]
        public bool Deleted;

        /// <summary>
        /// Indicates if the entity has been created.
        /// </summary>
        [DataMember]
        public bool Created;

        /// <summary>
        /// Newer description of the change kind; the Created and Deleted flags describe the same
        /// thing in the older form.
        /// </summary>
        [DataMember]
        public DataModification DataModification;

        /// <summary>
        /// Defaults describe no entity and no change time, with neither flag set.
        /// </summary>
        public TChangeInfo()
        {
            SubscriptionID = Guid.Empty;
            EntityID = 0;
            Changed = System.DateTime.MinValue;
            Created = false;
            Deleted = false;
        }

        public TChangeInfo(Guid SubscriptionID, Int32 EntityID, DateTime Changed, bool Deleted = false, bool Created = false)
        {
            this.SubscriptionID = SubscriptionID;
            this.EntityID = EntityID;
            this.Changed = Changed;
            this.Created = Created;
            this.Deleted = Deleted;
        }

        /// <summary>
        /// Leaves Created and Deleted false; clients using this form must read DataModification
        /// instead.
        /// </summary>
        public TChangeInfo(Guid subscriptionId, int entityId, DateTime changed, DataModification dataModification)
        {
            this.SubscriptionID = subscriptionId;
            this.EntityID = entityId;
            this.Changed = changed;
            this.DataModification = dataModification;
        }
    }

}
