using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVArea
	/// </summary>
	[
	Guid("796EB0D0-43DA-4177-B298-2CE798C4C2CF")
	]
	public interface IInsightVAreaW
	{

		/// <summary>
		/// DispIds are fixed; note that Panel and Index come in the opposite order to the other
		/// virtual item interfaces.
		/// </summary>
		[ DispId(1)]
		string Name{get;set;}

		[ DispId(2)]
		string Notes{get;set;}

		[ DispId(3)]
		IInsightVPanelW Panel{get;}

		[ DispId(4)]
		int Index{get;}

		/// <summary>
		/// Reloads this area's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();
	}

	/// <summary>
	/// IInsightVAreas
	/// </summary>
	[
	Guid("E54A3A89-8338-476B-96CA-C4E0D4EA1B01")
	]
	public interface IInsightVAreasW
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
		InsightVAreaW this[ object index ]{ get; }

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
