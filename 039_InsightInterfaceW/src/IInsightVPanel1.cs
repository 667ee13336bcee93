using System;
using System.Runtime.InteropServices;


namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightVPanel1
	/// </summary>
	[
	Guid("B3CC62E8-91FC-4FF1-9598-FF648B5C6442")
	]
	public interface IInsightVPanel1W
	{

		/// <summary>
		/// The first four DispIds match IInsightVPanelW, so a caller bound to those IDs works
		/// against either interface.
		/// </summary>
		[ DispId(1)]
		InsightVUsersW Users{get;}

		/// <summary>
		/// Returns a user collection filtered by the value sVal in the column sCol.
		/// </summary>
		[ DispId(2)]
		InsightVUsersW FindUsers(string sCol, string sVal);

		[ DispId(3)]
		string Name{get;}

		[ DispId(4)]
		uint PanelID{get;}

		[ DispId(5)]
		string Notes{get;set;}

		[ DispId(6)]
		InsightVUserTypesW UserTypes{get;}

		[ DispId(7)]
		InsightVAreasW Areas{get;}

		[ DispId(8)]
		InsightVDoorsW Doors{get;}

		[ DispId(9)]
		InsightVDoorListsW DoorLists{get;}

		[ DispId(10)]
		InsightVAuxiliarysW Auxiliarys{get;}

		[ DispId(11)]
		InsightVInputsW Inputs{get;}

		[ DispId(12)]
		InsightVAreaListsW AreaLists{get;}

		/// <summary>
		/// Generates a PIN given a minimum and maximum digit count and a zero-padding setting.
		/// </summary>
		[ DispId(13)]
		string GeneratePin(byte nMinDigits, byte nMaxDigits, byte nZeroPad);

		[ DispId(14)]
		void RegisterNotifications();

		/// <summary>
		/// Declared as a method, not a property, so script callers invoke it.
		/// </summary>
		[ DispId(15)]
		InsightSiteW Site();

		[ DispId(16)]
		InsightPanelsW Panels{get;}

		/// <summary>
		/// Returns the next blank user slot on this panel.
		/// </summary>
		[ DispId(17)]
		InsightVUserW NextBlankUser();

		[ DispId(18)]
		int Index{get;}

	}

	/// <summary>
	/// IInsightVPanelItem
	/// </summary>
	[
	Guid("6A8F3E5E-01B3-4E87-A095-B0789B4112CA")
	]
	public interface IInsightVPanelItemW
	{

		[ DispId(1)]
		InsightVPanelW Panel{get;}

	}

	/// <summary>
	/// IInsightVPanel
	/// </summary>
	[
	Guid("F7A0D7FF-74B4-42D4-8A6C-607F88D772E4")
	]
	public interface IInsightVPanelW
	{

		/// <summary>
		/// A reduced form of IInsightVPanel1W; its DispIds 1 to 4 must stay the same as there.
		/// </summary>
		[ DispId(1)]
		InsightVUsersW Users{get;}

		[ DispId(2)]
		InsightVUsersW FindUsers(string sCol, string sVal);

		[ DispId(3)]
		string Name{get;}

		[ DispId(4)]
		uint PanelID{get;}
	}

	/// <summary>
	/// IInsightVPanels
	/// </summary>
	[
	Guid("9BE911F2-1EBE-4AA6-8676-4295B9DA6334")
	]
	public interface IInsightVPanelsW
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
		InsightVPanelW this[ object index ]{ get; }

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
