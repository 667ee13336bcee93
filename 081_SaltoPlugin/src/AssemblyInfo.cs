using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("SaltoPlugin")]
[assembly: AssemblyDescription("Salto Integriti Integration")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("DordeNo")]
[assembly: AssemblyProduct("SaltoPlugin")]
[assembly: AssemblyCopyright("DordeNo")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("C234F0A2-C049-419B-8B4B-220D6B625E31")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.6.0")]
[assembly: AssemblyFileVersion("1.6.0.2727")]
[assembly: AssemblyInformationalVersion("1.6.0.2727")]
[assembly: AssemblyDefaultAlias("IR.Integration.SaltoPlugin")]
