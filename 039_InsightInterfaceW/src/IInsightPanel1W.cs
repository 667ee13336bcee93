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

	[Guid("6B91372C-FD4B-4765-814B-15D82D72D39D")]
	public interface IInsightPanel1W : InsightInterfaceW.IInsightPanelW 
	{
        /// <summary>
        /// Get Collection of Users on this panel
        /// </summary>
        /// <returns>Users collection</returns>
        [DispId(1)]
        new IInsightUsersW Users{get;}
        /// <summary>
        /// Get collection of Doors on this panel
        /// </summary>
        /// <returns>Doors collection</returns>
        [DispId(2)]
        new IInsightDoorsW Doors{get;}
        /// <summary>
        /// Get collection of Areas on panel
        /// </summary>
        /// <returns>Areas collection</returns>
        [DispId(3)]
        new IInsightAreasW Areas{get;}
        /// <summary>
        /// Get collection of UserTypes on panel
        /// </summary>
        /// <returns>UserTypes collelction</returns>
        [DispId(4)]
        new IInsightUserTypesW UserTypes{get;}
        /// <summary>
        /// Get/Set InsightPanel name string
        /// </summary>
        [DispId(5)]
        new string Name{get;set;}
        /// <summary>
        /// Get PanelID for this panel
        /// </summary>
        [DispId(6)]
        new int PanelID{get;}
        /// <summary>
        /// Get/Set Notes string for this panel
        /// </summary>
        [DispId(7)]
        string Notes{get;set;}
        /// <summary>
        /// Get collection of TimeZones on panel
        /// </summary>
        /// <returns>TimeZones collection</returns>
        [DispId(8)]
        IInsightTimeZonesW timeZones{get;}
        /// <summary>
        /// Get collection of Auxiliarys on panel
        /// </summary>
        /// <returns>Auxiliarys collection</returns>
        [DispId(9)]
        IInsightAuxiliarysW Auxiliarys{get;}
        /// <summary>
        /// Get collection of AreaLists on panel
        /// </summary>
        /// <returns>AreaLists collection</returns>
        [DispId(10)]
        IInsightAreaListsW AreaLists{get;}
        /// <summary>
        /// Get collection of DoorLists on panel
        /// </summary>
        /// <returns>DoorLists collection</returns>
        [DispId(11)]
        IInsightDoorListsW DoorLists{get;}
        /// <summary>
        /// Get collection of AuxiliaryLists on panel
        /// </summary>
        /// <returns>AuxiliaryLists collection</returns>
        [DispId(12)]
        IInsightAuxiliaryListsW AuxiliaryLists{get;}
        /// <summary>
        /// Get collection of FloorLists on panel
        /// </summary>
        /// <returns>FloorLists collection</returns>
        [DispId(13)]
        IInsightFloorListsW FloorLists{get;}
        /// <summary>
        /// Get collection of Lift LiftList on panel
        /// </summary>
        /// <returns>LiftList collection</returns>
        [DispId(14)]
        IInsightLiftCarListsW LiftCarLists{get;}
        /// <summary>
        /// Get collection of Floors on panel
        /// </summary>
        /// <returns>Floors collection</returns>
        [DispId(15)]
        IInsightFloorsW Floors{get;}
        /// <summary>
        /// Get collection of Lift List on panel
        /// </summary>
        /// <returns>Lift collection</returns>
        [DispId(16)]
        IInsightLiftCarsW LiftCars{get;}
        /// <summary>
        /// Get collection of MenuGroups on panel
        /// </summary>
        /// <returns>MenuGroups collection</returns>
        [DispId(17)]
        IInsightMenuGroupsW MenuGroups{get;}
        /// <summary>
        /// Get collection of Inputs on panel
        /// </summary>
        /// <returns>Inputs collection</returns>
        [DispId(18)]
        IInsightInputsW Inputs{get;}
        /// <summary>
        /// Return true if the panel is online
        /// </summary>
        [DispId(19)][InterfaceDescription("Retrun true if the panel is online")]
        bool Online	{	get;}
        /// <summary>
        /// Get the panel identification number
        /// </summary>
        [DispId(20)][InterfaceDescription("Get/Set the panel identification number")]
        uint PanelNumber {	get;}
        /// <summary>
        /// Generate a pin number
        /// MinDigits defines the lenght of the final pin number
        /// MaxDigits defines the maxiumun length of the auto generated pin number initial part
        /// ZeroPad if true indicates shorter numbers will be padded at the start with zeros so its the same length as MinDigits.  Settin
        /// or it to false causes numbers to be shorter globaly.  ZeroPad parameter is ignored if MaxPad is less or equal to MinPad
        /// 
        /// The alogorythem detrmine the first part of the pin number using the user id and uniquie character codes in the name
        /// so users with unique name and id imput'd will always get the same pin number  
        /// </summary>
        [DispId(21)][InterfaceDescription("Generate a pin number")]
        string GeneratePin(byte nMinDigits,byte nMaxDigits,byte nZeroPad);
        /// <summary>
        /// Visible via automation, this registers for all notification events that have already been defined on this interface.
        /// </summary>
        [DispId(22)][InterfaceDescription("Register for all panel notification events.")]
        void RegisterNotifications();
        /// <summary>
        /// Get Site object that owns this panel
        /// </summary>
        [DispId(23)][InterfaceDescription("Get Site that owns this Panel")]
        IInsightSiteW Site{get;}
        /// <summary>
        /// Get panel options object
        /// </summary>
        [DispId(24)][InterfaceDescription("Get panel options")]
        IInsightGeneralW Options{get;}
        /// <summary>
        /// Get non virtual users
        /// </summary>
        /// <returns>Users collection</returns>
        [DispId(25)]
        IInsightUsersW NonVirtualUsers{get;}
        /// <summary>
        /// Get a blank user
        /// </summary>
        [DispId(26)][InterfaceDescription("Get the next blank user object without creating or syncing to the database")]
        IInsightUserW NextBlankUser();
        /// <summary>
        /// Get/Set the panel lock state
        /// </summary>
        [DispId(27)][InterfaceDescription("Set/Get Panel lock state")]
        bool Locked	{	get;set;}
        /// <summary>
        /// Get Panel Index
        /// </summary>
        [DispId(28)][InterfaceDescription("Get panel index")]
        new int Index{get;}
    }
}
