/*
 * Describes a consumer's interest in changes to one table entry, as a serializable object that can
 * nest interests for sub tables. FromSubtableSubscription fills one from a subscription row, and
 * Verbose renders its identifying fields as short text.
 */
namespace RenviLix.Transport.DBChange
{
    using System;
    using System.Runtime.Serialization;

    using SWConfigDataSharedLib.Exceptions;

    using LanvaNex.Datamanager;
    
    [DataContractAttribute]
    public class TInterest : TObject
    {
        [DataMemberAttribute]
	    public Guid ConsumerId;
        [DataMemberAttribute]
        public DateTime NewerThan;
        [DataMemberAttribute]
        public string TableName;
        [DataMemberAttribute]
        public int EntryId;
        [DataMemberAttribute]
        public int FoundEntryID;
        [DataMemberAttribute]
        public string SubsrciberText;
        [DataMemberAttribute]
        public int SubsrciberNum;
        [DataMemberAttribute]
        public TInterest[] SubTableInterests;
        [DataMemberAttribute]
        public bool Changed;
        [DataMemberAttribute]
        public bool Deleted;
        [DataMemberAttribute]
        public Guid SubscriberID;
        [DataMemberAttribute]
        public Guid SubscriptionID;
        [DataMemberAttribute]
        public Guid RootSubscriptionID;
        [DataMemberAttribute]
        public bool IsMainTable;

        public TInterest()
        {
        }

        /// <summary>
        /// EntryId comes from SourceForeignID, and NewerThan is the local time of the call.
        /// IsMainTable is true when the row has no parent (Guid.Empty) or names itself as parent.
        /// ConsumerId, the change flags and SubTableInterests stay at their defaults.
        /// </summary>
        public static TInterest FromSubtableSubscription(DataSetChanges.ChangeNotificationSubscriptionsRow row)
        {
            var rc = new TInterest();
            rc.SubscriberID = row.SubscriberID;
            rc.SubscriptionID = row.SubscriptionID;
            rc.TableName = row.TableName;
            rc.RootSubscriptionID = row.RootSubscriptionID;
            rc.EntryId = row.SourceForeignID;
            rc.NewerThan = System.DateTime.Now;
            rc.IsMainTable = row.ParentSubscriptionID.Equals(Guid.Empty) || row.ParentSubscriptionID.Equals(rc.SubscriptionID);
            return rc;
        }

        /// <summary>
        /// Lists the table name, root subscription ID and subscription ID, one per line.
        /// </summary>
        internal string Verbose()
        {
            var builder = new System.Text.StringBuilder(200);
            builder.AppendLine(string.Format("Table: {0}", this.TableName));
            builder.AppendLine(string.Format("Root: {0}", this.RootSubscriptionID));
            builder.AppendLine(string.Format("Subs: {0}", this.SubscriptionID));
            return builder.ToString();
        }
    }
}
