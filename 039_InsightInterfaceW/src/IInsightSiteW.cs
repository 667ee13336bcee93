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

	[Guid("3AED716D-7054-4C50-9B3D-06EA30998006")]
	public interface IInsightSiteW
	{
        /// <summary>
        /// Get/Set site name
        /// </summary>
        [DispId(1)][InterfaceDescription("Set/Get the site name")]string Name {get;set;}
        /// <summary>
        /// Get Site collection if any on this site
        /// </summary>
        [DispId(2)][InterfaceDescription("Get Site collection if any on this site")]IInsightSitesW Sites{get;}
        /// <summary>
        /// Get panels collection of this site
        /// </summary>
        [DispId(3)][InterfaceDescription("Get panels collection of this site")]IInsightPanelsW Panels{get;}
        /// <summary>
        /// Get parent site if any
        /// </summary>
        [DispId(4)][InterfaceDescription("Get parent site if any")]IInsightSiteW Parent{get;}
        /// <summary>
        /// Get/Set notes for this site
        /// </summary>
        [DispId(5)][InterfaceDescription("Set/Get notes for this site")]string Notes{get;set;}
        /// <summary>
        /// Collection of virtual panels
        /// </summary>
        [DispId(6)][InterfaceDescription("Collection of virtual panels")]IInsightVPanelsW VirtualPanels{get;}
        /// <summary>
        /// Index of this site object
        /// </summary>
        [DispId(7)][InterfaceDescription("Index of this site")]int Index{get;}
    }
}
