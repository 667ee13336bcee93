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

	[Guid("62F42C7A-65B3-41DF-BEFC-AA62E98ED98F")]
	public interface IInsightPhotoIDFieldW
	{
        /// <summary>
        /// Get/Set PosX
        /// </summary>
        [DispId(1)] int PosX {get;set;}
        /// <summary>
        /// Get/Set PosY
        /// </summary>
        [DispId(2)] int PosY {get;set;}
        /// <summary>
        /// Get/Set Width
        /// </summary>
        [DispId(3)] int Width {get;set;}
        /// <summary>
        /// Get/Set Height
        /// </summary>
        [DispId(4)] int Height {get;set;}
        /// <summary>
        /// Get/Set FieldID
        /// </summary>
        [DispId(5)] int FieldID {get;set;}
        /// <summary>
        /// Get/Set TemplateID
        /// </summary>
        [DispId(6)] int TemplateID {get;set;}
        /// <summary>
        /// Get/Set ZOrder
        /// </summary>
        [DispId(7)] int ZOrder {get;set;}
        /// <summary>
        /// Get/Set FieldType
        /// </summary>
        [DispId(8)] int FieldType {get;set;}
        /// <summary>
        /// Get/Set Data
        /// </summary>
        [DispId(9)] Array Data {[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]get;set;}

    }
}
