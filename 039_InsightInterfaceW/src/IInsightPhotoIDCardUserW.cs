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

	[Guid("607BFC5B-0E02-4123-A42B-C2C331BE9887")]
	public interface IInsightPhotoIDCardUserW
	{
        /// <summary>
        /// Get/Set ID
        /// </summary>
        [DispId(1)] int ID {get;set;}
        /// <summary>
        /// Get/Set CardID
        /// </summary>
        [DispId(2)] int CardID {get;set;}
        /// <summary>
        /// Get/Set UserColumnName
        /// </summary>
        [DispId(3)] string UserColumnName {get;set;}
        /// <summary>
        /// Get/Set UserColumnValue
        /// </summary>
        [DispId(4)] string UserColumnValue {get;set;}
        /// <summary>
        /// Get/Set ZOrder
        /// </summary>
        [DispId(5)] int ZOrder {get;set;}
    }
}
