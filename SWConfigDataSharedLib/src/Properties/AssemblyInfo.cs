using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SWConfigDataSharedLib.Tests")]
