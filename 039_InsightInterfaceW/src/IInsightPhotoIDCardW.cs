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

	[Guid("2222929B-D530-4902-9358-70DBAFFA308B")]
	public interface IInsightPhotoIDCardW
	{
        /// <summary>
        /// Get/Set CardID
        /// </summary>
        [DispId(1)] int CardID {get;set;}
        /// <summary>
        /// Get/Set FrontTemplateID
        /// </summary>
        [DispId(2)] int FrontTemplateID {get;set;}
        /// <summary>
        /// Get/Set BackTemplateID
        /// </summary>
        [DispId(3)] int BackTemplateID {get;set;}
        /// <summary>
        /// Get/Set Name
        /// </summary>
        [DispId(4)] string Name {get;set;}
        /// <summary>
        /// Get/Set Data
        /// </summary>
        [DispId(5)] Array Data {[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]get;set;}

    }
}
