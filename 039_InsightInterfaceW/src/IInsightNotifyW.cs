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

	[Guid("74323B68-840D-4114-9C49-951BB1BADDEB")]
	public interface IInsightNotifyW
	{
        /// <summary>
        /// The Notification Type
        /// </summary>
        [DispId(1)][InterfaceDescription("The notification type")]
        InsightNotifyTypesW NotificationType{get;}
        /// <summary>
        /// If the notification category is Command or Review this value is 
        /// a value from the enum CmdType that defines the command.  A value of
        /// CmdPanel (0) indicates the notification is an object.
        /// </summary>
        [DispId(2)][InterfaceDescription("The notification category")]
        InsightNotifyCategoryW CmdType{get;}
        /// <summary>
        /// Get the count of groups of objects encapsulated by the object
        /// </summary>
        [DispId(3)][InterfaceDescription("Item Count")]
        int Count{get;}
        /// <summary>
        /// Get an array of the objectID's in the range for the group
        /// </summary>
        [DispId(4)][InterfaceDescription("Item")]
        void item(int nIndex, out int objectID, out int nParentID);
        /// <summary>
        /// Get the panel object for command and object notifications
        /// This function will fail on a review notification
        /// </summary>
        [DispId(5)][InterfaceDescription("Get panel for command and object notifications")]
        IInsightPanel1W panel();
        /// <summary>
        /// Get the virtual panel object for command and object notifications
        /// This function will fail on a review notification
        /// </summary>
        [DispId(6)][InterfaceDescription("Get the virtual panel for command and object notifications")]
        IInsightVPanel1W virtualPanel();
        /// <summary>
        /// Get the StructType for a user notification
        /// </summary>
        [DispId(7)][InterfaceDescription("Get the structure type for a user notification")]
        byte StructType{get;}
        /// <summary>
        /// Is the user a Virtual user
        /// </summary>
        [DispId(8)][InterfaceDescription("Is the user a virtual")]
        bool IsVirtual{get;}
        /// <summary>
        /// Get the panelItem
        /// </summary>
        [DispId(9)][InterfaceDescription("Get the panelItem")]
        IInsightItemW PanelItem(int nIndex);
        /// <summary>
        /// Get Notify message if any
        /// </summary>
        [DispId(10)][InterfaceDescription("Get a panel message")]
        string Message {get;}
    }
}
