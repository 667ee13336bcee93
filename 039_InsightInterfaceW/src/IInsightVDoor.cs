using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVDoor
	/// </summary>
	[
	Guid("DFD66A37-0E40-4DA0-A134-0FFD678FBAB0")
	]
	public interface IInsightVDoorW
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
		/// Reloads this door's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();

	}

	/// <summary>
	/// IInsightVDoors
	/// </summary>
	[
	Guid("D31B8A7C-AE0D-4C2A-9736-AD1593F9350B")
	]
	public interface IInsightVDoorsW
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
		InsightVDoorW this[ object index ]{ get; }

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
