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

	[Guid("6AF024E0-799E-4DC3-BEDB-23578AB2D871")]
	public interface IInsightReview2W
	{
        /// <summary>
        /// Source that triggered the event
        /// </summary>
        [DispId(1)][InterfaceDescription("Source that triggered the event")]
        string Source {get;}
        /// <summary>
        /// Area for the event
        /// </summary>
        [DispId(2)][InterfaceDescription("Area for the event")]
        IInsightAreaW Area{get;}
        /// <summary>
        /// Event state
        /// </summary>
        [DispId(3)][InterfaceDescription("Event State of Event")]
        bool AreaState{get;}
    }
}
