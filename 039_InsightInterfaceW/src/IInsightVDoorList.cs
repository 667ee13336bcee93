using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVDoorList
	/// </summary>
	[
	Guid("7024079E-5C72-4FF6-A6C7-9693BC139883")
	]
	public interface IInsightVDoorListW
	{

		/// <summary>
		/// Dispatch numbers must stay stable for scripts, which bind by ID rather than by name.
		/// </summary>
		[ DispId(1)]
		string Name{get;set;}

		[ DispId(2)]
		string Notes{get;set;}

		[ DispId(3)]
		int Index{get;}

		[ DispId(4)]
		IInsightVPanelW Panel{get;}

		/// <summary>
		/// Reloads this door list's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();
	}

	/// <summary>
	/// IInsightVDoorLists
	/// </summary>
	[
	Guid("217FEE5D-5949-4148-82D5-BE495CEE6486")
	]
	public interface IInsightVDoorListsW
	{

		/// <summary>
		/// Get an enumerator for this object....
		/// </summary>
		[DispId(-4)]
		System.Collections.IEnumerator _NewEnum{get;}

		/// <summary>
		///THIS IS READ ONLY
		/// </summary>
		[DispId( 0 )]
		InsightVDoorListW this[ object index ]{ get; }

		/// <summary>
		/// Number of objects in the list ...
		/// </summary>
		[DispId(1)]
		int Count {get;}

		/// <summary>
		/// Refresh this collection....
		/// </summary>
		[DispId(2)]
		void Refresh();

		/// <summary>
		/// Get an enumerator for this object....
		/// </summary>
		System.Collections.IEnumerator GetEnumerator();
	}
}
