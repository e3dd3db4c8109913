using System.Runtime.CompilerServices;

// The tests check the addresses LibManager builds.
[assembly: InternalsVisibleTo("SWConfigDataClientLib.Tests")]
