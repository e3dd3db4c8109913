using System.Runtime.CompilerServices;

// The tests reach the internal configuration helpers (CDatabaseConfig, DBConfigSQL).
[assembly: InternalsVisibleTo("IfbSetup.Tests")]
