using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LanvaNex.Tests")]
