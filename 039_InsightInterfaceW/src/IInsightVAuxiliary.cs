using System;
using System.Runtime.InteropServices;

using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVAuxiliary
	/// </summary>
	[
	Guid("70001DD3-C286-404A-8855-26F1EAF95E44")
	]
	public interface IInsightVAuxiliaryW
	{

		/// <summary>
		/// Dispatch numbers must stay stable for scripts; the interface name keeps its Auxiliarys
		/// spelling.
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
		/// Reloads this auxiliary's state; the collection has its own Refresh.
		/// </summary>
		[ DispId(5)]
		void Refresh();

	}

	/// <summary>
	/// IInsightVAuxiliary's
	/// </summary>
	[
	Guid("5F52FC86-B2E4-4255-ABFB-89E93DD92BD9")
	]
	public interface IInsightVAuxiliarysW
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
		InsightVAuxiliaryW this[ object index ]{ get; }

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
