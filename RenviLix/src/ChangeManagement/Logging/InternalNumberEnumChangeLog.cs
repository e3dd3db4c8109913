/*
 * Logs the change in each conference user's number of rooms. The constructor loads conference
 * users through the inherited data manager and falls back to an empty map if that fails. When the
 * log is written, queued room added and room removed entries are applied to those users' room
 * counters. One summary entry is then added per changed user before the base class writes
 * everything.
 */
using System;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.ChangeManagement.Logging
{
    using System.Collections.Generic;
    using IpPbx.Configuration.Model.Info;
    using KindOfChange = LanvaNex.Datamanager.KindOfChange;
    using LanvaNex.Datamanager.ChangeLog;

    /// <summary>
    /// Class for logging changes that relate to conferences (rooms). Mainly this is about meeting a change in the number of available rooms.
    /// </summary>
    public class InternalNumberEnumChangeLog : ChangeLog
    {
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new STraceInfo(TraceModules.ChangeLog, typeof(InternalNumberEnumChangeLog));

        /// <summary>
        /// Keyed by user id; entries are matched to it through their OwnerID.
        /// </summary>
        protected Dictionary<int, ConferenceUser> conferenceUsers;

        public InternalNumberEnumChangeLog()
            : base()
        {
            try
            {
                conferenceUsers = dm.GetConferenceUserFromDatabase();
            }
            catch (Exception e)
            {
                // An empty map makes WriteChangeLog skip all room counting instead of hitting a
                // null dictionary.
                conferenceUsers = new Dictionary<int,ConferenceUser>(0);
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Write the changes in the log to the database.
        /// </summary>
        public override void WriteChangeLog()
        {
            try
            {
                foreach (var item in list.Values)
                {
                    if (item.KindOfChange == KindOfChange.RoomAdded)
                    {
                        // Room entries whose owner is not a loaded conference user change no
                        // counter.
                        if (conferenceUsers.ContainsKey(item.OwnerID))
                            conferenceUsers[item.OwnerID].AddRoom();
                    }
                    if (item.KindOfChange == KindOfChange.RoomRemoved)
                    {
                        if (conferenceUsers.ContainsKey(item.OwnerID))
                            conferenceUsers[item.OwnerID].RemoveRoom();
                    }
                }
                // Runs after all room entries have been applied, so each user gets at most one
                // summary entry holding the net new count and the original count.
                foreach (var item in conferenceUsers.Values)
                {
                    if (item.HasBeenChanged)
                    {
                        // We GroupId and UserId is same value (enum value). 
                        Change change = new Change(
                            item.UserID,
                            item.Name,
                            KindOfChange.ConferenceNumberOfRoomsChanged,
                            item.NumberRooms,
                            string.Empty,
                            item.OrigNumberRooms);

                        Add(change);
                    }
                }

                // Called last so that the summary entries added above are written together with
                // the queued ones.
                base.WriteChangeLog();
            }
            catch (Exception e)
            {
                // Only the message is traced and nothing is rethrown; a failure before this point
                // also skips the base write.
                ClassTrace.TraceError("WriteChangeLog", "{0}: {1}", GetType().Name, e.Message);
            }
        }
    }
}
