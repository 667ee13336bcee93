using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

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

	[Guid("009CC777-517D-4089-9768-F9F9E1158FD1")]
	public interface IInsightReviewW
	{
        /// <summary>
        /// Get message date
        /// </summary>
        [DispId(1)][InterfaceDescription("Message Time (GMT) - UTC")]
        DateTime MessageDate {get;}
        /// <summary>
        /// Get Message received date
        /// </summary>
        [DispId(2)][InterfaceDescription("Message received date (GMT) UTC")]
        DateTime ReceivedDate {get;}
        /// <summary>
        /// Get Panel that sent this review
        /// </summary>
        [DispId(3)][InterfaceDescription("Panel that sent this review")]
        IInsightPanelW Panel {get;}
        /// <summary>
        /// User related to this review or null if none
        /// </summary>
        [DispId(4)][InterfaceDescription("User associated wiht this review or null if none")]
        IInsightUserW User {get;}
        /// <summary>
        /// Binary data
        /// </summary>
        [DispId(5)][InterfaceDescription("Review raw data as an array of bytes")]
        Array Data{[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_UI1)]get;}
        /// <summary>
        /// Event Type Category
        /// </summary>
        [DispId(6)][InterfaceDescription("Review category as defined by ReviewCategoryW")]
        ReviewCategoryW Category {get;}
        /// <summary>
        /// more specific Event category
        /// </summary>
        [DispId(7)][InterfaceDescription("Specific user access category as defined by UserAccessCategoryW, Null if Category is not equal to UserAccess")]
        UserAccessCategoryW UserAccessCategory {get;}
        /// <summary>
        /// Direction of user specific event
        /// </summary>
        [DispId(8)][InterfaceDescription("Direction as defined by UserAccessDirectionW, Null if Category is not equal to UserAccess")]
        UserAccessDirectionW UserAccessDirection {get;}
        /// <summary>
        /// State of user access related event
        /// </summary>
        [DispId(9)][InterfaceDescription("State as defined by UserAccessStateW, Null if Category is not equal to UserAccess")]
        UserAccessStateW UserAccessState {get;}
        /// <summary>
        /// Door related to this review, null if category is not equal to CatgoryDoor
        /// </summary>
        [DispId(10)][InterfaceDescription("Door associated with this review or null if none")]
        IInsightDoorW Door {get;}
        /// <summary>
        /// Product message if declared
        /// </summary>
        [DispId(11)][InterfaceDescription("Product message if declared")]
        string Message {get;}
        /// <summary>
        /// Item type for door and panel
        /// </summary>
        [DispId(12)][InterfaceDescription("Item Type for Door and Panel.")]
        PanelItemTypeW PanelItemType {get;}
    }
}
