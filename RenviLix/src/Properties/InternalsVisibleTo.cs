// The tests start the managers and facades as ConfigDataStoreService does, through their internal members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RenviLix.Tests")]
