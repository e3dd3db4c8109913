// The tests start the managers and facades as 007 does, through their internal members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("011_RenviLix.Tests")]
