// The tests reach the change manager's subscriptions, snapshots and queues from inside (see README, 011 row).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("011_RenviLix.Tests")]
