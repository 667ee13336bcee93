using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVInput
	/// </summary>
	[
	Guid("A6A5694A-5CEB-49A2-A79F-F242045254DD")
	]
	public interface IInsightVInputW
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
		/// Reloads this input's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();

	}

	/// <summary>
	/// IInsightVInputs
	/// </summary>
	[
	Guid("BD263650-57F3-4F1B-BE9B-02F238C42E63")
	]
	public interface IInsightVInputsW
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
		InsightVInputW this[ object index ]{ get; }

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
