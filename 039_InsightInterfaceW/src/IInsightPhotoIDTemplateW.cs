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

	[Guid("7F0E4439-3D4F-49E1-8CCA-5409524FF213")]
	public interface IInsightPhotoIDTemplateW
	{
        /// <summary>
        /// Get/Set Name
        /// </summary>
        [DispId(1)] string Name {get;set;}
        /// <summary>
        /// Get/Set BottomMargin
        /// </summary>
        [DispId(2)] byte BottomMargin {get;set;}
        /// <summary>
        /// Get/Set TopMargin
        /// </summary>
        [DispId(3)] byte TopMargin {get;set;}
        /// <summary>
        /// Get/Set LeftMargin
        /// </summary>
        [DispId(4)] byte LeftMargin {get;set;}
        /// <summary>
        /// Get/Set RightMargin
        /// </summary>
        [DispId(5)] byte RightMargin {get;set;}
        /// <summary>
        /// Gets the field collection
        /// </summary>
        [DispId(6)]IInsightPhotoIDFieldsW Fields();
        /// <summary>
        /// Get/Set TemplateID
        /// </summary>
        [DispId(8)] int TemplateID{get;set;}
        /// <summary>
        /// Get/Set Width
        /// </summary>
        [DispId(9)] int Width{get;set;}
        /// <summary>
        /// Get/Set Height
        /// </summary>
        [DispId(10)] int Height{get;set;}
        /// <summary>
        /// Get/Set PrinterName
        /// </summary>
        [DispId(11)] string PrinterName{get;set;}
        /// <summary>
        /// Get/Set Data
        /// </summary>
        [DispId(12)] Array Data {[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]get;set;}
    }
}
