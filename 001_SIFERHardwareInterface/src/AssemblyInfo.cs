using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("IXLAVO.SIFER.HardwareInterface")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Devices Inc.")]
[assembly: AssemblyProduct("IXLAVO.SIFER.HardwareInterface")]
[assembly: AssemblyCopyright("Copyright © Example Devices Inc. 2019-2020")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: Guid("ec344c58-1421-44a9-8aef-c5947da8a98b")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
