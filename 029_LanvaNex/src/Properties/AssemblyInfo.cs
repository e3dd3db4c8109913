using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("029_LanvaNex.Tests")]
