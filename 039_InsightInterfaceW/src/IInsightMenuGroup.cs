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

	[Guid("2D22B58D-CAE3-49DA-BD2D-A63069B10E61")]
	public interface IInsightMenuGroupW
	{
        /// <summary>
        /// Get/Set Menu Group name
        /// </summary>
        [DispId(1)][InterfaceDescription("Set/Get the menu group name")]
        string Name {get;set;}
        /// <summary>
        /// Get owning panel
        /// </summary>
        [DispId(2)][InterfaceDescription("Panel of the menu group")]
        InsightPanelW Panel{get;}
        /// <summary>
        /// Index of this menu group within panel
        /// </summary>
        [DispId(3)][InterfaceDescription("Index of the menu group within panel")]
        int Index{get;}
        /// <summary>
        /// Index of this object within structure for the panel
        /// </summary>
        [DispId(4)][InterfaceDescription("Index of the menu group within structure")]
        int StructIndex{get;}
        /// <summary>
        /// Get/set user defined Notes for this menu group
        /// </summary>
        [DispId(5)][InterfaceDescription("Get/set user defined notes for the menu group")]
        string Notes{get;set;}
    }

    /// <summary>
    /// Collection contract for a panel's menu groups. DispId -4 is the standard COM enumeration id,
    /// and DispId 0 is the default member, so late-bound clients can use For Each and write
    /// groups(x) without naming the indexer. Keep both ids fixed, or script clients stop
    /// enumerating and indexing. The index and Delete argument are typed object so one call can
    /// take whatever key kind the implementation accepts. Refresh goes back to the server, so call
    /// it before relying on Count after another client has changed the panel.
    /// </summary>
    [Guid("5C5345F5-EE38-4D43-BA98-76E533E511AA")]
	public interface IInsightMenuGroupsW : IEnumerable
	{
        /// <summary>
        /// Enum access to this collection
        /// </summary>
        [DispId(-4)]
		IEnumerator _NewEnum { get; }
        /// <summary>
        /// Access to each menu group in the collection
        /// </summary>
        [DispId(0)]
		InsightMenuGroupW this[object index]{ get; }
        /// <summary>
        /// Count the menu groups
        /// </summary>
        [DispId(1)]
		int Count{ get; }
        /// <summary>
        /// Refresh the cache for this collection by using the WaitingRoomServer
        /// </summary>
        [DispId(2)][InterfaceDescription("Refresh the collection to pull data from server")]
		void Refresh();
        /// <summary>
        /// Add a menu group to the collection
        /// </summary>
        [DispId(3)][InterfaceDescription("Add a new menu group to the collection")]
        InsightMenuGroupW Add();
        /// <summary>
        /// Delete a menu group from the collection
        /// </summary>
        [DispId(4)][InterfaceDescription("Delete a menu group from the panels collection")]
        void Delete(object ob);
        /// <summary>
        /// Enumerator for this collection
        /// </summary>
        new IEnumerator GetEnumerator();
    }
}
