using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("011_RenviLix.Tests")]
