/*
 * Sets assembly-wide metadata: titles, file and informational version strings, no CLS compliance,
 * types hidden from COM, and en-US as the neutral resource culture. It also declares an internal
 * attribute whose one string argument is accepted and then discarded. Applying that attribute
 * therefore stores no value anywhere.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#region Assembly Attributes

[assembly: AssemblyCompany("Integriti")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyFileVersion("24.2.0.23098")]
[assembly: AssemblyInformationalVersion("24.2.0.23098")]
[assembly: AssemblyKeyName("")]
[assembly: AssemblyProduct("IXLAVO.Integriti.Integration.ViewerCommon.dll")]
[assembly: AssemblyTitle("IXLAVO.Integriti.Integration.ViewerCommon")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyVersion("26.0.0.23098")]
[assembly: CLSCompliant(false)]
[assembly: ComVisible(false)]
[assembly: NeutralResourcesLanguage("en-US")]

#endregion

namespace A
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
