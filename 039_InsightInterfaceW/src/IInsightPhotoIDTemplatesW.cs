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

	[Guid("7FB701CF-913A-4A51-A215-7901EB455536")]
	public interface IInsightPhotoIDTemplatesW
	{
        /// <summary>
        /// Access to each PhotoIDTemplate in the collection by ordinal
        /// </summary>
        [DispId(0)] InsightPhotoIDTemplateW this[object index]{ get; }
        /// <summary>
        /// Count the templates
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
        /// Add a template to the collection
        /// </summary>
        [DispId(4)] void Add(IInsightPhotoIDTemplateW cardUser, bool bWait);
        /// <summary>
        /// Save a template to the collection
        /// </summary>
        [DispId(5)] void Save(IInsightPhotoIDTemplateW cardUser, bool bWait);
        /// <summary>
        /// Create a template and add it to the collection
        /// </summary>
        [DispId(6)] IInsightPhotoIDTemplateW Create();
   }
}
