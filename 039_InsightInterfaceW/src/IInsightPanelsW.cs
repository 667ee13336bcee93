using System;
using System.Runtime.InteropServices;
using System.Collections;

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

	[Guid("4DEAE187-E349-4052-A32C-0769973C323A")]
	public interface IInsightPanelsW : IEnumerable
	{
        /// <summary>
        /// Enum access to this collection
        /// </summary>
        [DispId(-4)]
		IEnumerator _NewEnum { get; }
        /// <summary>
        /// Access to each panel in the collection
        /// </summary>
        [DispId(0)]
		InsightPanelW this[object index]{ get; }
        /// <summary>
        /// Count the panels
        /// </summary>
        [DispId(1)]
		int Count{ get; }
        /// <summary>
        /// Refresh the cache for this collection by using the WaitingRoomServer
        /// </summary>
        [DispId(2)]
		void Refresh();
        /// <summary>
        /// Enumerator for this collection
        /// </summary>
        new IEnumerator GetEnumerator();
    }
}
