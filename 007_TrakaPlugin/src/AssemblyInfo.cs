using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("IXLAVO.Integration.TrakaPlugin")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Integrations Ltd")]
[assembly: AssemblyProduct("IXLAVO.Integration.TrakaPlugin")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: Guid("8ac1058b-1f3b-48ea-8afd-e9aff037c346")]
[assembly: AssemblyVersion("1.4.0.3618")]
[assembly: AssemblyFileVersion("1.4.0.3618")]
