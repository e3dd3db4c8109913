using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;

namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// Class for logging changes that relate to pick up groups.
    /// </summary>
    public class GroupChangeLog : ChangeLog
    {
        /// <summary>
        /// Adds an entry to the change log that says a group has been added.
        /// </summary>
        /// <param name="config">The group to log</param>
        public bool LogGroupAdded(TGroup config)
        {
            // The group name serves both as the owner name and as the new value, so an added entry
            // shows the name under "new".
            Change change = new Change(config.GroupID, config.Name, KindOfChange.PickUpGroupAdded, config.Name);
            return Add(change); 
        }

        /// <summary>
        /// Adds an entry to the change log that says a group has been removed.
        /// </summary>
        /// <param name="config">The group to log</param>
        public bool LogGroupRemoved(TGroup config)
        {
            // A removal puts the name in the old value and leaves the new value empty, the mirror
            // image of LogGroupAdded.
            Change change = new Change(config.GroupID, config.Name, KindOfChange.PickUpGroupRemoved, string.Empty, string.Empty, config.Name);
            return Add(change);
        }

        /// <summary>
        /// Preprocess the change log before writing it to the database.
        /// </summary>
        /// <param name="change">A change log entry</param>
        protected override void Proccess(Change change)
        {
            switch (change.ForeignKey)
            {
                case Change.ForeignKeyType.CallingType:
                    {
                        // The calling type is stored as an int; values of any other type are
                        // logged unchanged.
                        if (change.OldValue != null && change.OldValue is int)
                            change.OldValue = ((LanvaNex.Datamanager.GroupCallingType) (int) change.OldValue).ToString();
                        if (change.NewValue != null && change.NewValue is int)
                            change.NewValue = ((LanvaNex.Datamanager.GroupCallingType) (int) change.NewValue).ToString();
                        break;
                    }
            }
        }
    }
}
