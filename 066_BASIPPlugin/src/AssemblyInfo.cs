using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("BASIP Panel Plugin")]
[assembly: AssemblyDescription("A plugin that can be configured with your bas-ip panel")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Systems")]
[assembly: AssemblyProduct("IXLAVO.Integration.BASIPPlugin")]
[assembly: AssemblyCopyright("Copyright © Example Systems 2015")]
[assembly: AssemblyTrademark("IXLAVO.Integration.BASIPPlugin")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("4c5a33ca-d373-4cab-a2ab-c004fef2d8a6")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.0.0.2533")]
[assembly: AssemblyFileVersion("1.0.0.0")]
