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

	[Guid("61B34F22-874C-4866-B56E-F121DAD16E87")]
	public interface IInsightPanelW	: InsightInterfaceW.IInsightItemW
	{
        /// <summary>
        /// Get Collection of Users on this panel
        /// </summary>
        [DispId(1)]
        IInsightUsersW Users{get;}
        /// <summary>
        /// Get Collection of Doors on this panel
        /// </summary>
        [DispId(2)]
        IInsightDoorsW Doors{get;}
        /// <summary>
        /// Get collection of Areas on this panel
        /// </summary>
        [DispId(3)]
        IInsightAreasW Areas{get;}
        /// <summary>
        /// Get collection of UserTypes on this panel
        /// </summary>
        [DispId(4)]
        IInsightUserTypesW UserTypes{get;}
        /// <summary>
        /// Get/Set InsightPanel name
        /// </summary>
        [DispId(5)]
        string Name{get;set;}
        /// <summary>
        /// Get Panel ID number
        /// </summary>
        [DispId(6)]
        int PanelID{get;}
    }
}
