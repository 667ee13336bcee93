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

	[Guid("C4F3D4BE-0F80-4E02-8275-85B5A520ED79")]
	public interface IInsightReview3W
	{
        /// <summary>
        /// Lift car for the event
        /// </summary>
        [DispId(1)][InterfaceDescription("Lift Car")]
        IInsightLiftcarW Lift {get;}
        /// <summary>
        /// Auxiliary
        /// </summary>
        [DispId(2)][InterfaceDescription("Auxiliary")]
        IInsightAuxiliaryW Aux {get;}
        /// <summary>
        /// Event state
        /// </summary>
        [DispId(3)][InterfaceDescription("Lift Car Review state")]
        bool AuxState {get;}
    }
}
