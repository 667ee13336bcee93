using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVAreaList
	/// </summary>
	[
	Guid("BB5C2374-3821-458B-9C15-A2C2AB6C651B")
	]
	public interface IInsightVAreaListW
	{

		/// <summary>
		/// Late-bound callers rely on these DispIds; renumbering breaks scripts that already use
		/// them.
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
		/// Reloads this area list's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();

	}

	/// <summary>
	/// IInsightVAreaLists
	/// </summary>
	[
	Guid("4CA97342-2D50-4BCD-B35E-FE33DCBC1F8C")
	]
	public interface IInsightVAreaListsW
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
		InsightVAreaListW this[ object index ]{ get; }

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
