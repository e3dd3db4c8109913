using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using LanvaNex.Datamanager;
using RenviLix.Async;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Server.Messages;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// One user's call journal as DMPhoneCalls reads and writes it, kept here instead of in SQL Server
    /// (DMPhoneCalls is a component, so a proxy stands in for it). Its write is slow: it waits for a
    /// notice of the journal's subscriber (one second at the most) before it takes effect.
    /// </summary>
    sealed class PhoneCallStore : RealProxy
    {
        readonly int userID;
        readonly List<int> calls;
        public readonly ManualResetEventSlim Noticed = new ManualResetEventSlim(false);

        public PhoneCallStore(int userID, params int[] callIDs) : base(typeof(DMPhoneCalls))
        {
            this.userID = userID;
            calls = new List<int>(callIDs);
        }

        public DMPhoneCalls Manager { get { return (DMPhoneCalls)GetTransparentProxy(); } }

        /// <summary>The IDs of the user's calls the store holds now.</summary>
        public int[] Calls()
        {
            lock (calls) return calls.ToArray();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var ds = (DataSetPhoneCalls)call.Args[0];
            switch (call.MethodName)
            {
                case "fillDataSetPhoneCallsByIpPbxCallID":
                    Fill(ds, id => id == (int)call.Args[1] && userID == (int)call.Args[2]);
                    break;
                case "fillDataSetPhoneCallsByUserID":
                    Fill(ds, id => userID == (int)call.Args[1]);
                    break;
                case "updateDataSet":
                    Noticed.Wait(TimeSpan.FromSeconds(1));
                    lock (calls)
                    {
                        foreach (DataRow row in ds.UserPhoneCalls.Rows)
                        {
                            if (row.RowState == DataRowState.Deleted)
                                calls.Remove((int)row["IpPbxPhoneCallID", DataRowVersion.Original]);
                        }
                    }
                    ds.AcceptChanges();
                    break;
                default:
                    throw new NotSupportedException(call.MethodName);
            }
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }

        void Fill(DataSetPhoneCalls ds, Func<int, bool> match)
        {
            ds.Clear();
            foreach (int id in Calls().Where(match))
            {
                DataSetPhoneCalls.UserPhoneCallsRow row = ds.UserPhoneCalls.NewUserPhoneCallsRow();
                row.IpPbxPhoneCallID = id;
                row.UserID = userID;
                Rows.SetUnsetColumns(row);
                ds.UserPhoneCalls.AddUserPhoneCallsRow(row);
            }
            ds.AcceptChanges();
        }
    }

    /// <summary>A subscriber of a user's call journal that reloads the journal at each notice it gets.</summary>
    sealed class CallJournalSubscriber : RealProxy
    {
        readonly PhoneCallStore store;
        public readonly BlockingCollection<int[]> Reloads = new BlockingCollection<int[]>();

        public CallJournalSubscriber(PhoneCallStore store) : base(typeof(ICDSFacadeCallback))
        {
            this.store = store;
        }

        internal ICDSFacadeCallback Callback { get { return (ICDSFacadeCallback)GetTransparentProxy(); } }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (call.MethodName == "OnNotifyChanged")
            {
                Reloads.Add(store.Calls());
                store.Noticed.Set();
            }
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>The call journal's actions as CallEntryManager runs them, on a journal kept in the test.</summary>
    [Collection("ChangeNotification")]
    public class CallEntryActionTests
    {
        /// <summary>Runs the action with a subscriber of the user's journal; what the subscriber saw at each notice.</summary>
        static List<int[]> Reloads(PhoneCallStore store, int userID, int notices, CallEntryAction action)
        {
            var subscriber = new CallJournalSubscriber(store);
            Guid subscription = ChangeManager.AddSubscription(Guid.NewGuid(), SubscriptionType.UserPhoneCalls, subscriber.Callback, userID);
            try
            {
                action.ProcessAction(store.Manager);
                var reloads = new List<int[]>();
                int[] reload;
                while (reloads.Count < notices && subscriber.Reloads.TryTake(out reload, TimeSpan.FromSeconds(10)))
                {
                    reloads.Add(reload);
                }
                return reloads;
            }
            finally
            {
                ChangeManager.RemoveSubscription(SubscriptionType.UserPhoneCalls, subscription);
            }
        }

        [Fact]
        public void SubscriberReloadingAtTheNoticeNoLongerSeesTheDeletedCall()
        {
            var store = new PhoneCallStore(61, 901, 902);
            CachedCounts(61, 2);

            var reloads = Reloads(store, 61, 1, new CallEntryDeleteAction(61, 901));

            Assert.Equal(new[] { 902 }, Assert.Single(reloads));
        }

        [Fact]
        public void SubscriberReloadingAtTheNoticesNoLongerSeesTheDeletedJournal()
        {
            var store = new PhoneCallStore(62, 911, 912);
            CachedCounts(62, 2);

            var reloads = Reloads(store, 62, 2, new CallEntryDeleteListAction(62));

            Assert.Equal(2, reloads.Count);
            Assert.All(reloads, Assert.Empty);
        }

        /// <summary>The user's message counts in UserMessageCounts' cache, as if read from the database.</summary>
        static void CachedCounts(int userID, int calls)
        {
            Private.Call(typeof(UserMessageCounts), "Init");
            var cache = Private.Get<ConcurrentDictionary<int, NumMessages>>(Private.Get<object>(typeof(UserMessageCounts), "_singleton"), "_messages");
            cache[userID] = new NumMessages { UserId = userID, TotalIncoming = calls, NewIncoming = calls };
        }
    }
}
