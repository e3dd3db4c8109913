using System.Reflection;
using System.Runtime.InteropServices;

// SingleApplicationInstance names its mutex after the Guid; the system report takes the file version.
[assembly: AssemblyTitle("TraceTool")]
[assembly: AssemblyProduct("TraceTool")]
[assembly: ComVisible(false)]
[assembly: Guid("5c8e0a0e-5f1b-4d57-9a6e-2f0e4b6d3a71")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TraceTool.Tests")]
