using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

#pragma warning disable CA2243

[assembly: AssemblyTitle("IXLAVO.Integriti.Client.ReportsDesigner")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Integriti")]
[assembly: AssemblyProduct("IXLAVO.Integriti.Client.ReportsDesigner")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: Guid("4347AD3E-1A60-4809-B9CE-6894229CE943")]
[assembly: AssemblyVersion("26.0.0.23098")]
[assembly: AssemblyFileVersion("26.0.0.23098")]
