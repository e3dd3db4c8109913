/*
 * Caches per-user message and call counts in memory, loading each entry from the user data adapter
 * on first request or when a reload is asked for. Callers use the static GetMessageCounts, which
 * creates the single shared instance on first use and reads from or refreshes its dictionary.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Model;
using System.Collections.Concurrent;

namespace RenviLix.Server.Messages
{
    public class NumMessages
    {
        public int UserId { get; set; }

        public int NewVoicemails { get; set; }

        public int NewIncoming { get; set; }

        public int TotalIncoming { get; set; }

        public int Outgoing { get; set; }
    }

    public class UserMessageCounts
    {
        static UserMessageCounts _singleton;

        /// <summary>
        /// Keyed by user id; an entry stays until a reload overwrites it.
        /// </summary>
        readonly ConcurrentDictionary<int, NumMessages> _messages = new ConcurrentDictionary<int, NumMessages>();

        NumMessages InternalGetMessageCounts(int userId, bool reloadFromDatabase)
        {
            NumMessages cachedValue;
            // The cached entry is returned only when no reload is requested; with a reload the
            // database is read even if a value exists.
            if (!reloadFromDatabase && _messages.TryGetValue(userId, out cachedValue))
            {
                return cachedValue;
            }

            UserMessageCount numMessages = new UserDataAdapter().GetUserMessageCount(userId);

            // A null result is not cached, so the next call for this user queries again.
            if (numMessages == null)
            {
                return null;
            }

            // Null call counts become 0, e.g. a null NumCallsIncoming gives TotalIncoming 0.
            NumMessages nummsg = new NumMessages { UserId = userId, NewVoicemails = numMessages.NumNewVoicemails, NewIncoming = numMessages.NumNewCallsIncoming.GetValueOrDefault(), Outgoing = numMessages.NumCallsOutgoing.GetValueOrDefault(), TotalIncoming = numMessages.NumCallsIncoming.GetValueOrDefault() };

            _messages[userId] = nummsg;

            return nummsg;
        }

        static void Init()
        {
            if (_singleton == null)
            {
                _singleton = new UserMessageCounts();
            }
        }

        public static NumMessages GetMessageCounts(int userId, bool reloadFromDatabase = false)
        {
            Init();
            return _singleton?.InternalGetMessageCounts(userId, reloadFromDatabase);
        }
    }
}
