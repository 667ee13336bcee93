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

	[Guid("0E2F5FC4-C31D-4F21-B5B0-5D70E95A142E")]
	public interface IInsightPhotoIDCardsW
	{
        /// <summary>
        /// Access to each PhotoIDCard in the collection by ordinal
        /// </summary>
        [DispId(0)] InsightPhotoIDCardW this[object index]{ get; }
        /// <summary>
        /// Count the cards
        /// </summary>
        [DispId(1)] int Count{ get; }
        /// <summary>
        /// Delete from collection and from database
        /// </summary>
        [DispId(2)] void Delete(object ob);
        /// <summary>
        /// Refresh the cache for this collection by using the server
        /// </summary>
        [DispId(3)] void Refresh();
        /// <summary>
        /// Add a card to the collection
        /// </summary>
        [DispId(4)] void Add(IInsightPhotoIDCardW cardUser, bool bWait);
        /// <summary>
        /// Save a card to the collection
        /// </summary>
        [DispId(5)] void Save(IInsightPhotoIDCardW cardUser, bool bWait);
        /// <summary>
        /// Create a card and add it to the collection
        /// </summary>
        [DispId(6)] IInsightPhotoIDCardW Create();
        /// <summary>
        /// Get/Set Card ID
        /// </summary>
        [DispId(7)] int CardID{get;set;}
    }
}
