using System;
using System.Runtime.InteropServices;
using stdole;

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

	[Guid("1364D130-A29D-4C72-B615-2BE4CB7B2466")]
	public interface IInsightUser1W : IInsightUserW
	{
        /// <summary>
        /// Get/Set User FirstName string
        /// </summary>
        [DispId(1)]

        new string FirstName{get;set;}
        /// <summary>
        /// Get/Set User SecondName string
        /// </summary>
        [DispId(2)]
        new string SecondName{get;set;}
        /// <summary>
        /// Get/Set Salutation
        /// </summary>
        [DispId(3)]
        new SalutationW Title{get;set;}
        /// <summary>
        /// Get/Set User GenderW
        /// </summary>
        [DispId(4)]
        new GenderW Gender{get;set;}
        /// <summary>
        /// Get/Set User Birthdate string
        /// </summary>
        [DispId(5)]
        new DateTime BirthDate{get;set;}
        /// <summary>
        /// Get/Set User AddressStreet string
        /// </summary>
        [DispId(6)]
        new string AddressStreet{get;set;}
        /// <summary>
        /// Get/Set User AddressSuburb string
        /// </summary>
        [DispId(7)]
        new string AddressSuburb{get;set;}
        /// <summary>
        /// Get/Set User AddressCity string
        /// </summary>
        [DispId(8)]
        new string AddressCity{get;set;}
        /// <summary>
        /// Get/Set User AddressState string
        /// </summary>
        [DispId(9)]
        new string AddressState{get;set;}
        /// <summary>
        /// Get/Set User AddressPostcode string
        /// </summary>
        [DispId(10)]
        new string AddressPostcode{get;set;}
        /// <summary>
        /// Get/Set User AddressCountry string
        /// </summary>
        [DispId(11)]
        new string AddressCountry{get;set;}
        /// <summary>
        /// Get/Set User PhoneWork string
        /// </summary>
        [DispId(12)]
        new string PhoneWork{get;set;}
        /// <summary>
        /// Get/Set User PhoneHome string
        /// </summary>
        [DispId(13)]
        new string PhoneHome{get;set;}
        /// <summary>
        /// Get/Set User PhoneMobile string
        /// </summary>
        [DispId(14)]
        new string PhoneMobile{get;set;}
        /// <summary>
        /// Get/Set User FaxWork string
        /// </summary>
        [DispId(15)]
        new string FaxWork{get;set;}
        /// <summary>
        /// Get/Set User FaxHome string
        /// </summary>
        [DispId(16)]
        new string FaxHome{get;set;}
        /// <summary>
        /// Get/Set User EmailHome string
        /// </summary>
        [DispId(17)]
        new string EmailHome{get;set;}
        /// <summary>
        /// Get/Set User EmailWork string
        /// </summary>
        [DispId(18)]
        new string EmailWork{get;set;}
        /// <summary>
        /// Get/Set User CarRegistration string
        /// </summary>
        [DispId(19)]
        new string CarRegistration{get;set;}
        /// <summary>
        /// Get/Set User CompanyName string
        /// </summary>
        [DispId(20)]
        new string CompanyName{get;set;}
        /// <summary>
        /// Get/Set User CompanyPosition string
        /// </summary>
        [DispId(21)]
        new string CompanyPosition{get;set;}
        /// <summary>
        /// Get/Set User CompanyDepartment string
        /// </summary>
        [DispId(22)]
        new string CompanyDepartment{get;set;}
        /// <summary>
        /// Get the user photo
        /// </summary>
        [DispId(23)][InterfaceDescription("Get the user photo")]
        IPicture Photo{get;}
        /// <summary>
        /// Return true if the user is card only
        /// </summary>
        [DispId(24)][InterfaceDescription("Return true if the user is card only")]
        bool IsCardOnly{get;}

        /// <summary>
        /// Get/Set User accessmode.  Valid values are described in the CardEntryModeW enumeration.
        /// RFIDDefault indicates the option bits in the panel and site file are used if in Virtual users.  In Freestanding users it defaults to bad card
        /// Others include CardEntryModeRF26A, CardEntryModeRF26B, CardEntryMode36, CardEntryModeIDMAX, CardEntryModePR1, IDCardEntryModeHIDCorporate1000, CardEntryModeDV and CardEntryModeCredit.
        /// These determine how the reader is to interpret the card read.  
        /// </summary>
        [DispId(25)][InterfaceDescription("Get/Set the users card access mode")]
        CardEntryModeW CardAccessMode{get;set;}

        /// <summary>
        /// Get/Set User SiteCode.  This value applies only to RF26A/B Cards with numeric site codes 1-256 (65535 max for RF26A). A value of 0 indicates the site code is not used
        /// </summary>
        [DispId(26)][InterfaceDescription("Get/Set the user site code")]
        int SiteCode{get;set;}

        /// <summary>
        /// Get/Set User IssueNumber.  This value applies only to RF26A/B and IDMAX Cards with numeric Issue numbers 1-9. A value of 0 indicates the IssueNumber is not used
        /// Credit card entry mode ignores this setting 
        /// </summary>
        [DispId(27)][InterfaceDescription("Get/Set the user issue number")]
        byte IssueNumber{get;set;}
        /// <summary>
        /// Get/Set User Credit Card number.  Do not set Access mode to CardEntryModeRFUnusedBits for Credit Cards.
        /// </summary>
        [DispId(28)][InterfaceDescription("Set the credit card number")]
        string CreditCardNumber{set;} 
        /// <summary>
        /// Get/Set Pin Code
        /// </summary>
        [DispId(29)][InterfaceDescription("Get/Set the pin number")]
        string PinCode{get;set;}
        /// <summary>
        /// Get/Set UserType based on ID.  This value is ignored if ExpiryUserType has not been set to a valid value
        /// </summary>
        [DispId(30)][InterfaceDescription("Get/Set UserType based on ID")]
        InsightUserTypeW UserType{get;set;}
        /// <summary>
        /// Get/Set UserType based on name.  This value is ignored if ExpiryUserType has not been set to a valid value
        /// </summary>
        [DispId(31)][InterfaceDescription("Get/Set UserType based on name")]
        string UserTypeName{get;set;}
        /// <summary>
        /// Get/Set RawNumber
        /// </summary>
        [DispId(32)][InterfaceDescription("Get/Set the raw number")]
        string RawNumber{get;set;}
        /// <summary>
        /// Get panel object that owns this item
        /// </summary>
        [DispId(50)][InterfaceDescription("Get panel that own this object")]
        new InsightPanelW Panel{get;}
        /// <summary>
        /// Get/Set name for this object
        /// </summary>
        [DispId(51)][InterfaceDescription("Get/Set name for this object")]
        new string Name{get;set;}
        /// <summary>
        /// Index of this object within panel
        /// </summary>
        [DispId(52)][InterfaceDescription("Index of this object within panel")]
        new int Index{get;}
        /// <summary>
        /// Get the string value of a {UserDefined} number
        /// </summary>
        [DispId(53)][InterfaceDescription("Get the string value of a {UserDefined} number")]
        string get_UserDefinedStrByIndex(int Index);
        /// <summary>
        /// Get the string value of a {UserDefined} Name
        /// </summary>
        [DispId(54)][InterfaceDescription("Get the string value of a {UserDefined} Name")]
        string get_UserDefinedStrByName(string sName);
        /// <summary>
        /// Get the Key for this object to relate it to another object
        /// </summary>
        [DispId(55)][InterfaceDescription("Get the Key for this object to relate it to another object")]
        void GetForeignKeyInt(out long nVal, InsightForeignKeyW Index);
        /// <summary>
        /// Get the Key for this object to relate it to another object
        /// </summary>
        [DispId(56)][InterfaceDescription("Get the Key for this object to relate it to another object")]
        void GetForeignKeyString(out string sVal, InsightForeignKeyW sName);
        /// <summary>
        /// Set the Key for this object to relate it to another object
        /// </summary>
        [DispId(57)][InterfaceDescription("Set the Key for this object to relate it to another object")]
        void SetForeignKeyInt(long nVal, InsightForeignKeyW Index);
        /// <summary>
        /// Set the Key for this object to relate it to another object
        /// </summary>
        [DispId(58)][InterfaceDescription("Set the Key for this object to relate it to another object")]
        void SetForeignKeyString(string sVal, InsightForeignKeyW Index);
        /// <summary>
        /// SyncStatus is an int rather than ObjectSyncStatusW, so the interface does not restrict
        /// the value to that enumeration's members. Dispatch ids on this interface are the
        /// late-bound contract seen by clients; renumbering or reusing an id breaks scripts
        /// compiled against the old type library.
        /// </summary>
        [DispId(59)][InterfaceDescription("Get/Set Synchronization status of object as defined by ObjectSyncStatusW")]
        int SyncStatus{get;set;}
        /// <summary>
        /// Set the string value of a {UserDefined} LastUserDefinedStringIndex
        /// </summary>
        [DispId(60)][InterfaceDescription("Set the string value of a {UserDefined} LastUserDefinedStringIndex")]
        void set_UserDefinedStrByIndex(int Index,string sVal);
        /// <summary>
        /// Set the string value of a {UserDefined} FirstString
        /// </summary>
        [DispId(61)][InterfaceDescription("Set the string value of a {UserDefined} FirstString")]
        void set_UserDefinedStrByName(string sIndex,string sVal);
        /// <summary>
        /// Refresh from the Insight Server
        /// </summary>
        [DispId(62)][InterfaceDescription("Refresh from the Insight Server")]
        new void Refresh();
        /// <summary>
        /// Index of this object within structure for the panel
        /// </summary>
        [DispId(68)][InterfaceDescription("Index of this object within structure for the panel")]
        int GetStructIndex{get;}
        /// <summary>
        /// Get/Set Mobile phone number at work 
        /// </summary>
        [DispId(73)][InterfaceDescription("Get/Set Mobile phone number at work ")]
        string MobileWork{get;set;}
        /// <summary>
        /// Get/Set the area expiry object
        /// </summary>
        [DispId(74)][InterfaceDescription("Get/Set Area for expiry")]
        InsightAreaW Area{get;set;}
        /// <summary>
        /// Get/Set expiry time for user.  ExpiryUserType must be set to a valid usertype before this value is valid
        /// </summary>
        [DispId(75)][InterfaceDescription("Get/Set Expiry time for user")]
        DateTime ExpiryTime{get;set;}
        /// <summary>
        /// Get/Set UserType based on ID when expiry time is reached.  If this value is not set the area is not expired
        /// </summary>
        [DispId(76)][InterfaceDescription("Get/Set UserType based on ID when expiry time is reached")]
        InsightUserTypeW ExpiryUserType{get;set;}
        /// <summary>
        /// Notes on user
        /// </summary>
        [DispId(77)][InterfaceDescription("Get/Set notes on user")]
        string Notes{get;set;}
        /// <summary>
        /// Tenancy value for user if tenancy enabled
        /// </summary>
        [DispId(78)][InterfaceDescription("Get/Set Tenancy value for user")]
        byte Tenancy{get;set;}
        /// <summary>
        /// Access options for this user
        /// </summary>
        [DispId(79)][InterfaceDescription("Get/Set Access options for this user as defined by IRUserAccessOptionsW enumeration")]
        byte Options{get;set;}
        /// <summary>
        /// Are there access options for this user
        /// </summary>
        [DispId(80)][InterfaceDescription("Return true if the Options property includes an extra reader for this user")]
        bool HasOptions{get;}
        /// <summary>
        /// Is there an extra reader
        /// </summary>
        [DispId(81)][InterfaceDescription("Return true if there is an extra reader")]
        bool HasExDoor{get;}
        /// <summary>
        /// Get/Set extra door to enter always
        /// </summary>
        [DispId(82)][InterfaceDescription("Get/Set extra door to enter always")]
        InsightDoorW ExtraDoor{get;set;}
        /// <summary>
        /// Get/Set extra door list
        /// </summary>
        [DispId(83)][InterfaceDescription("Get/Set extra door list")]
        InsightDoorListW ExtraDoorList{get;set;}
        /// <summary>
        /// Update all properties in one go.
        /// </summary>
        [DispId(84)][InterfaceDescription("Update all properties in one go.")]
        void Update();
        /// <summary>
        /// Get the collection of qualifications this user is belongs to
        /// </summary>
        [DispId(85)][InterfaceDescription("Get the collection of qualifications this user is belongs to")]
        IRQualiflyRefsW qualifications{get;}
        /// <summary>
        /// Add a qualification reference wtih defined parameters
        /// </summary>
        [DispId(86)][InterfaceDescription("Add a qualification reference wtih defined parameters")]
        IRQualificationRefW addQualification(IRQualificationW qualification);
        /// <summary>
        /// Get state of qualification list
        /// </summary>
        [DispId(87)][InterfaceDescription("Retrun true if this user has any qualification")]
        bool has_qualification{get;}
        /// <summary>
        /// Remove a qualification
        /// </summary>
        [DispId(88)][InterfaceDescription("Remove a qualification")]
        void removeQualification(IRQualificationRefW qualification);
        /// <summary>
        /// Get next free qualify index
        /// </summary>
        [DispId(89)][InterfaceDescription("Get next free qualify index")]
        byte qualifyIndex{get;}
        /// <summary>
        /// Search a qualification
        /// </summary>
        [DispId(90)][InterfaceDescription("Search a qualification")]
        IRQualificationRefW qualificationRef(IRQualificationW qualification);
        /// <summary>
        /// Get state of qualification fob
        /// </summary>
        [DispId(91)][InterfaceDescription("Retrun true if this user has a fob")]
        bool HasFob{get;}
        /// <summary>
        /// Get/Set fob details
        /// </summary>
        [DispId(92)][InterfaceDescription("Get/Set fob details")]
        InsightUserFobW Fob{get;set;}
        /// <summary>
        /// Get state of virtual user
        /// </summary>
        [DispId(93)][InterfaceDescription("Retrun true if this user is part of a virtual setup on Insight")]
        bool InVirtualRelation{get;}
        /// <summary>
        /// Return true if a hash matches the current credit card
        /// </summary>
        [DispId(94)][InterfaceDescription("Return true if a hash matches the current credit card")]
        bool CompareCreditCard(string sCard);
        /// <summary>
        /// Return a hash of the current credit card
        /// </summary>
        [DispId(95)][InterfaceDescription("Return a hash of the current credit card")]
        string CreditCardHash();
        /// <summary>
        /// Get/Set photo stream for local user.  
        /// Any jpg stream can be sent via this interface.  
        /// The database is limited to 64K so photos larger than 64K in size either need to be resized or exceptions will be thrown.
        /// To set the photo stream set the property to an IStreamed object that stores the camera image
        /// </summary>
        [DispId(96),InterfaceDescription("Set the user photo. Can be large (Use IStreamed)")]
        IUnknown UserPhotoData{get;set;}
        /// <summary>
        /// Get/Set photo stream for local user.  
        /// </summary>
        [DispId(97),InterfaceDescription("Get the user photo. Take care removint user the date property detenary the users image will be removed")]
        object ImageArray{get;set;}
        /// <summary>
        /// Get/Set role for definning Insight roles for user
        /// </summary>
        [DispId(98)][InterfaceDescription("Sets the insight role to be associated with the user")]
        string InsightRole{get;set;}
        /// <summary>
        /// Can the user be updated
        /// </summary>
        [DispId(99)][InterfaceDescription("Return true if the user can be updatee")]
        bool CanUpdate{get;}
        /// <summary>
        /// Set user as blank
        /// </summary>
        [DispId(100)][InterfaceDescription("Set user as blank")]
        void set_Blank();
        /// <summary>
        /// Availability is read-only, so expiry details are changed through the returned
        /// IUserExpiriesW object, not by assigning this property.
        /// </summary>
        [DispId(101)][InterfaceDescription("Get user availablity")]
        IUserExpiriesW Availability{get;}
        /// <summary>
        /// Get/Set the user defined date.  The first thre months are used for INNER panel sec data flash timer
        /// </summary>
        [DispId(102)][InterfaceDescription("Get/Set the user defined date")]
        DateTime UserDefinedDate{get;set;}
        /// <summary>
        /// Set area locator
        /// </summary>
        [DispId(103)][InterfaceDescription("Set current area locator")]
        void SetCurrentArea(InsightAreaW area);
        /// <summary>
        /// Get current area
        /// </summary>
        [DispId(104)][InterfaceDescription("Get current area")]
        InsightAreaW GetCurrentArea();
    }
}
