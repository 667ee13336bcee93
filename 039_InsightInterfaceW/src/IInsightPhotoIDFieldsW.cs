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

	[Guid("D3DDAC35-5436-4BA9-AB33-20E28C7C8FE8")]
	public interface IInsightPhotoIDFieldsW
	{
        /// <summary>
        /// Access to each PhotoIDField in the collection by ordinal
        /// </summary>
        [DispId(0)] InsightPhotoIDFieldW this[object index]{ get; }
        /// <summary>
        /// Count the fields
        /// </summary>
        [DispId(1)] int Count{ get; }
        /// <summary>
        /// Get/Set TemplateID.  This is not required for Add,Save,or Delete since it is set internally
        /// </summary>
        [DispId(2)] int TemplateID {get;set;}
        /// <summary>
        /// Refresh the cache for this collection by using the server
        /// </summary>
        [DispId(3)] void Refresh();
        /// <summary>
        /// Delete from collection and from database
        /// </summary>
        [DispId(4)] void Delete(object ob);
        /// <summary>
        /// Clear the fields
        /// </summary>
        [DispId(5)] void Clear();
        /// <summary>
        /// Add a field to the collection
        /// </summary>
        [DispId(6)] void Add(IInsightPhotoIDFieldW cardUser, bool bWait);
        /// <summary>
        /// Save a field to the collection
        /// </summary>
        [DispId(7)] void Save(IInsightPhotoIDFieldW cardUser, bool bWait);
        /// <summary>
        /// Create a field and add it to the collection
        /// </summary>
        [DispId(8)] IInsightPhotoIDFieldW Create();
   }
}
