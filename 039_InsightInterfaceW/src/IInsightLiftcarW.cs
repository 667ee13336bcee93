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

	[Guid("7951CD14-98B1-4142-8730-7BF75F6C2B73")]
	public interface IInsightLiftcarW
	{
        /// <summary>
        /// Get/Set Lift car name
        /// </summary>
        [DispId(1)][InterfaceDescription("Set/Get the lift car name")]
        string Name {get;set;}
        /// <summary>
        /// Get owning panel
        /// </summary>
        [DispId(2)][InterfaceDescription("Panel of the lift car")]
        InsightPanelW Panel{get;}
        /// <summary>
        /// Index of this lift car within panel
        /// </summary>
        [DispId(3)][InterfaceDescription("Index of the lift car within panel")]
        int Index{get;}
        /// <summary>
        /// Index of this object within structure for the panel
        /// </summary>
        [DispId(4)][InterfaceDescription("Index of the lift car within structure")]
        int StructIndex{get;}
        /// <summary>
        /// Get/set user defined Notes for this lift car
        /// </summary>
        [DispId(5)][InterfaceDescription("Get/set user defined notes for the lift car")]
        string Notes{get;set;}
        /// <summary>
        /// Is Has Floor
        /// </summary>
        [DispId(6)][InterfaceDescription("Determine if the Lift has a floor assigned on a given level")]
        bool get_HasFloor(int nFlr);
        /// <summary>
        /// Gets the FirstFloor Aux
        /// </summary>
        [DispId(7)][InterfaceDescription("Gets the booking Aux")]
        IInsightAuxiliaryW IstFlrAux{get;}
        /// <summary>
        /// Gets the number of used floors
        /// </summary>
        [DispId(8)][InterfaceDescription("Gets the number of floors")]
        int NumberFloors{get;}
        /// <summary>
        /// Gets the number of unused floors
        /// </summary>
        [DispId(9)][InterfaceDescription("Gets the number of unused floors")]
        int NumberUnusedFloors{get;}

    }

}
