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

	[Guid("BE4088E6-4E54-464A-AAFF-9352CED6F0AE")]
	public interface IInsightReviewMessagesW  : IEnumerable
	{
        /// <summary>
        /// Enum access to this collection
        /// </summary>
        [DispId(-4)]
		IEnumerator _NewEnum { get; }
        /// <summary>
        /// Access to each review in the collection
        /// </summary>
        [DispId(0)]
		InsightReviewW this[object index]{ get; }
        /// <summary>
        /// Count the reviews
        /// </summary>
        [DispId(1)]
		int Count{ get; }
        /// <summary>
        /// Enumerator for this collection
        /// </summary>
        new IEnumerator GetEnumerator();
    }
}
