using System.Reflection;
using System.Runtime.InteropServices;

// Information about this assembly is defined by the following attributes.

[assembly: AssemblyTitle("IXLAVO.Integration.KeyWatcherPlugin")]
[assembly: AssemblyDescription("XT2")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Systems")]
[assembly: AssemblyProduct("IXLAVO.Integration.KeyWatcherPlugin")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]
[assembly: Guid("3250C21E-E649-420C-9F97-68E3956206EE")]
[assembly: AssemblyVersion("1.12.0.4433")]
[assembly: AssemblyFileVersion("1.12.0.4433")]
