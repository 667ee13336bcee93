using System;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
	// General Interface Documentation can be found at http://www.microsoft.com/globaldev/handson/dev/oomigrate_Pt3.mspx
	// Used to build interop type libaries.  (We need to use the ILDASM/ILASM round trip method as reflection doesn't
	// support Guids)
	// To build Interop assembly use ...
	//
	// tlbimp <name of COM DLL> /namespace:<Namespace> /out:Interop.<Namspace>.dll
	//
	// You must first build/register the COM DLL.  You can get the above tip from .NET SDK document ID Q312894
	//
	// Note: An RCW is created for .NET componet to a COM object at the first call to a method

	[Guid("354195F8-00F6-4B1F-B5D4-9114C0C8507C")]
	public interface IInsightPanelItemW
	{
        /// <summary>
        /// Get Panel for this item
        /// </summary>
        [DispId(1)][InterfaceDescription("Get the panel for this items")]
        InsightPanelW Panel{get;}
    }
}
