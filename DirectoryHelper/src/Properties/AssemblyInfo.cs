using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("DirectoryHelper")]
[assembly: AssemblyProduct("DirectoryHelper")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DirectoryHelper.Tests")]
