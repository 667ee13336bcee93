/*
 * Declares the COM-visible interfaces for user records, user custom fields, key fobs, user types
 * and the collections that hold users and user types. Each interface has a fixed Guid, and most
 * members have a DispId. Late-bound callers invoke members by that number, not by their C# names.
 * The collections share one pattern: a DispId 0 indexer keyed by object, Count and Refresh. Some
 * also have _NewEnum at DispId -4, GetEnumerator, Add and Delete. Several interfaces overlap in
 * their members, either as a base and full user or as two versions of user types.
 */
using System;
using System.Runtime.InteropServices;

using stdole;
using System.Collections;

namespace InsightInterfaceW
{
	/// <summary>
	/// IInsightUserBase
	/// </summary>
	[
	Guid("C51A58CB-0B71-4C81-B377-1288BC78442B")
	]
	public interface IInsightUserBaseW
	{

		/// <summary>
		/// The numbering here starts at 2 and skips values such as 1 and 31. Keep existing DispIds
		/// unchanged when adding members, because a caller that binds by number would otherwise
		/// reach a different member.
		/// </summary>
		[ DispId(2)]
		string Name{get;set;}

		[ DispId(3)]
		int Index{get;}

		[ DispId(4)]
		string FirstName{get;set;}

		[ DispId(5)]
		string SecondName{get;set;}

		[ DispId(6)]
		SalutationW Title{get;set;}

		[ DispId(7)]
		GenderW Gender{get;set;}

		[ DispId(8)]
		DateTime BirthDate{get;set;}

		[ DispId(9)]
		string AddressStreet{get;set;}

		[ DispId(10)]
		string AddressSuburb{get;set;}

		[ DispId(11)]
		string AddressCity{get;set;}

		[ DispId(12)]
		string AddressState{get;set;}

		[ DispId(13)]
		string AddressPostcode{get;set;}

		[ DispId(14)]
		string AddressCountry{get;set;}

		[ DispId(15)]
		string PhoneWork{get;set;}

		[ DispId(16)]
		string PhoneHome{get;set;}

		[ DispId(17)]
		string PhoneMobile{get;set;}

		[ DispId(18)]
		string FaxWork{get;set;}

		[ DispId(19)]
		string FaxHome{get;set;}

		[ DispId(20)]
		string CompanyName{get;set;}

		[ DispId(21)]
		string CompanyPosition{get;set;}

		[ DispId(22)]
		string CompanyDepartment{get;set;}

		/// <summary>
		/// Photo has no setter. The photo data is written through the UserPhotoData or ImageArray
		/// properties declared further down.
		/// </summary>
		[ DispId(23)]
		IPicture Photo{get;}

		[ DispId(24)]
		string EmailHome{get;set;}

		[ DispId(25)]
		string EmailWork{get;set;}

		[ DispId(26)]
		string CarRegistration{get;set;}

		/// <summary>
		/// User-defined strings are not an indexed property. They are reached through separate
		/// get_/set_ methods, either by integer index or by name, and each of the four methods has
		/// its own DispId from 27 to 30.
		/// </summary>
		[ DispId(27)]
		string get_UserDefinedStrByIndex(int Index);

		[ DispId(28)]
		string get_UserDefinedStrByName(string sName);

		[ DispId(29)]
		void set_UserDefinedStrByIndex(int Index, string sVal);

		[ DispId(30)]
		void set_UserDefinedStrByName(string sIndex, string sVal);

		[ DispId(32)]
		bool IsProgrammed { get; }

		[ DispId(33)]
		bool IsCardOnly { get; }

		[ DispId(34)]
		CardEntryModeW CardAccessMode { get; set; }

		[ DispId(35)]
		int SiteCode { get; set; }

		[ DispId(36)]
		byte IssueNumber { get; set; }

		[ DispId(37)]
		string RawNumber { get; set; }

		/// <summary>
		/// CreditCardNumber is write-only. A stored number can only be checked through
		/// CompareCreditCard or CreditCardHash, never read back.
		/// </summary>
		[DispId( 38 ) ] // PROPERTY
		string CreditCardNumber { set; }

		[ DispId(39)]
		string PinCode { get; set; }

		[ DispId(62)]
		void Refresh();

		/// <summary>
		/// CropX, CropY, Scale and Rotate are plain ints, and this interface declares no range for
		/// them.
		/// </summary>
		[ DispId(63)]
		int CropX{get;set;}

		[ DispId(64)]
		int CropY{get;set;}

		[ DispId(65)]
		int Scale{get;set;}

		[ DispId(67)]
		int Rotate{get;set;}

		[ DispId(70) ] // PROPERTY
		int UserID{ get; }

		[ DispId(71) ] // PROPERTY
		string UserTypeName{ get; }

		[ DispId(72) ] // PROPERTY
		bool IsVirtual { get; }

		[ DispId(73) ] // PROPERTY
		string MobileWork { get;set;}

		[ DispId(76) ] // PROPERTY
		DateTime ExpiryTime { get; set; }

		[ DispId(77) ] // PROPERTY
		string Notes { get; set; }

		[ DispId(79) ] // PROPERTY
		byte Tenancy { get; set; }

		[ DispId(80) ] // PROPERTY
		byte Options { get; set; }

		/// <summary>
		/// CompareCreditCard takes a candidate number and returns a bool. A caller can test a card
		/// number without any getter exposing the stored one.
		/// </summary>
		[DispId(94)]
		bool CompareCreditCard( string sCardNumber );

		[DispId(95)]
		string CreditCardHash();

		[ DispId(96) ] // PROPERTY
		stdole.IUnknown UserPhotoData { get; set; }
	
		[ DispId(97) ] // PROPERTY
		object ImageArray { get; set; }

		[DispId(98)]
		string InsightRole{get;set;}

		[DispId(99)]
		bool CanUpdate{get;}

		/// <summary>
		/// Despite its set_ prefix, set_Blank is declared as a method with no arguments, so callers
		/// invoke it directly rather than assigning a value.
		/// </summary>
		[DispId(100)]
		void set_Blank();

		[ DispId(102) ] // PROPERTY
		DateTime UserDefinedDate { get; set;}
	}

	/// <summary>
	/// Each custom field pairs a ColumnName with a Title, and both can be read and written.
	/// </summary>
	[
	Guid("78E6DC61-88A4-4A5D-992F-B4808126A2ED")
	]
	public interface IInsightUserCustomFieldW
	{
		[DispId(1)]
		string ColumnName{get;set;}

		[DispId(2)]
		string Title{get;set;}
	};

	[
	Guid("DDB0261C-C0A6-438E-88A8-73FA27670BEA")
	]
	public interface IInsightUserCustomFieldsW
	{
		/// <summary>
		/// DispId 0 makes this indexer the default member, so a scripting caller can write
		/// fields(key). The key is typed object, so the implementing class decides what it accepts.
		/// This collection has no _NewEnum member, so it cannot be enumerated through this
		/// interface.
		/// </summary>
		[ DispId(0) ]
		InsightUserCustomFieldW this[ object index ]{ get; }

		[ DispId(1) ]
		void Refresh();

		[ DispId(2) ]
		void Clear();

		[ DispId(3) ] // PROPERTY
		int Count { get; }
	}

	/// <summary>
	/// IInsightUserFob
	/// </summary>
	[
	Guid("60697685-BCB3-42D5-8C01-DE3A77DB1318")
	]
	public interface IInsightUserFobW
	{
		/// <summary>
		/// FobID is unsigned, so it cannot hold a negative value.
		/// </summary>
		[ DispId(1)]
		uint FobID{get;set;}

		#region ButtonAction
		/// <summary>
		/// Per-button settings are get_/set_ method pairs that take a byte button number. Only the
		/// getter carries a DispId.
		/// </summary>
		[DispId(2)]
		RFFobActionW get_ButtonAction( byte nNum );

		void set_ButtonAction(  byte nNum, RFFobActionW action );
		#endregion

		[ DispId(3)]
		bool NoPinArea{get;set;}

		[ DispId(4)]
		bool NoPinProgram{get;set;}

		[ DispId(5)]
		bool Pin6Digits{get;set;}

		/// <summary>
		/// Arm1 and Arm2 each have enable-arm and enable-disarm flags and an IsAreaList flag. Each
		/// also has separate Area and AreaList properties (DispIds 12 to 15). The interface itself
		/// does not link the flag to either property.
		/// </summary>
		[ DispId(6)]
		bool Arm1EnableArm{get;set;}

		[ DispId(7)]
		bool Arm1EnableDisarm{get;set;}

		[ DispId(8)]
		bool Arm1IsAreaList{get;set;}

		[ DispId(9)]
		bool Arm2EnableArm{get;set;}

		[ DispId(10)]
		bool Arm2EnableDisarm{get;set;}

		[ DispId(11)]
		bool Arm2IsAreaList{get;set;}

		[DispId(12)]
		IInsightAreaW Arm1Area{get; set;}

		[DispId(13)]
		IInsightAreaW Arm2Area{get; set;}

		[DispId(14)]
		IInsightAreaListW Arm1AreaList{get; set;}

		[DispId(15)]
		IInsightAreaListW Arm2AreaList{get; set;}

		#region Button Area/Group/Aux/Input
        /// <summary>
        /// Each button target (area, area list, auxiliary, input) follows the same pattern: a byte
        /// button number and a getter with a DispId from 16 to 19.
        /// </summary>
        [DispId(16)]
		IInsightAreaW get_ButtonArea(  byte nNum  );

		void set_ButtonArea(  byte nNum, IInsightAreaW area  );

		[DispId(17)]
		IInsightAreaListW get_ButtonAreaList(  byte nNum  );

		void set_ButtonAreaList(  byte nNum, IInsightAreaListW areaList  );

		[DispId(18)]
		IInsightAuxiliaryW get_ButtonAuxiliary(  byte nNum  );

		void set_ButtonAuxiliary(  byte nNum, IInsightAuxiliaryW aux  );

		[DispId(19)]
		IInsightInputW get_ButtonInput(  byte nNum  );

		void set_ButtonInput(  byte nNum, IInsightInputW input  );
		#endregion
	}

	/// <summary>
	/// IInsightUserType
	/// </summary>
	[
	Guid("862BC06A-07D5-444C-B935-3C698528C049")
	]
	public interface IInsightUserType1W
	{

		/// <summary>
		/// The first four members use the same DispIds (1 to 4) as IInsightUserTypeW below. A
		/// client that calls only those numbers works against either interface.
		/// </summary>
		[ DispId(1)]
		InsightPanelW Panel{get;}

		[ DispId(2)]
		string Name{get;set;}

		[ DispId(3)]
		int Index{get;}

		[DispId(4)]
		int GetStructIndex{get;}

		[ DispId(5)]
		string Notes{get;set;}

		/// <summary>
		/// The access lists, time zone, alternate user type and menu group are typed as concrete
		/// classes, not interfaces.
		/// </summary>
		[ DispId(6)]
		InsightAreaListW AreaOnList{get;set;}

		[ DispId(7)]
		InsightAreaListW AreaOffList{get;set;}

		[ DispId(8)]
		InsightDoorListW DoorList{get;set;}

		[ DispId(9)]
		InsightLiftCarListW LiftCarList{get;set;}

		[ DispId(10)]
		InsightFlrListW FloorList{get;set;}

		[ DispId(11)]
		IRTimeZoneW TimeZone{get;set;}

		[ DispId(12)]
		InsightUserTypeW AlternateUserType{get;set;}

		[ DispId(13)]
		byte AccessOptions{get;set;}

		[ DispId(14)]
		byte HomeAuxTypes{get;set;}

		[ DispId(15)]
		InsightCompactPrimitiveW ValidAuxiliary{get;set;}

		[ DispId(16)]
		InsightMenuGroupW menuGroup{get;set;}

		/// <summary>
		/// Tennancy is a byte here, and its spelling differs from Tenancy on IInsightUserBaseW. The
		/// COM name follows the C# name as it stands.
		/// </summary>
		[ DispId(17)]
		byte Tennancy {get;set;}

		[DispId(18)]
		void Update();

	}

	/// <summary>
	/// IInsightUserType
	/// </summary>
	[
	Guid("7219CA50-DCE6-42E5-A14D-F58659529D40")
	]
	public interface IInsightUserTypeW
	{

		/// <summary>
		/// IInsightUserTypeW exposes only Panel, Name, Index and GetStructIndex, the same four
		/// members that open IInsightUserType1W.
		/// </summary>
		[ DispId(1)]
		InsightPanelW Panel{get;}

		[ DispId(2)]
		string Name{get;set;}

		[ DispId(3)]
		int Index{get;}

		[DispId(4)]
		int GetStructIndex{get;}
	}

	/// <summary>
	/// IInsightUserTypes
	/// </summary>
	[
	Guid("00809358-FE44-4FF2-8F4F-F626073E09D6")
	]
	public interface IInsightUserTypes1W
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
		InsightUserTypeW this[ object index ]{ get; }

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

		/// <summary>
		/// Add and Delete are what set IInsightUserTypes1W apart from IInsightUserTypesW. Add takes
		/// no arguments and returns the new InsightUserTypeW. Delete takes its target as object.
		/// </summary>
		[DispId(3)]
		InsightUserTypeW Add();

		[ DispId(4)]
		void Delete( object ob );

	}

	/// <summary>
	/// IInsightUserTypes
	/// </summary>
	[
	Guid("CE737683-BA03-40B2-896A-E4B5313CCBFA")
	]
	public interface IInsightUserTypesW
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
		InsightUserTypeW this[ object index ]{ get; }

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

	/// <summary>
	/// IInsightUser
	/// </summary>
	[
	Guid("715B6522-4889-4226-8BD0-D94919A07163")
	]
	public interface IInsightUserW
	{
		/// <summary>
		/// Here the numbering starts at 1, so most shared properties have different DispIds than on
		/// IInsightUserBaseW. For example, FirstName is 1 here and 4 there. Only Refresh (62) and
		/// MobileWork (73) keep the same number on both.
		/// </summary>
		[ DispId(1)]
		string FirstName{get;set;}

		[ DispId(2)]
		string SecondName{get;set;}

		[ DispId(3)]
		SalutationW Title{get;set;}

		[ DispId(4)]
		GenderW Gender{get;set;}

		[ DispId(5)]
		DateTime BirthDate{get;set;}

		[ DispId(6)]
		string AddressStreet{get;set;}

		[ DispId(7)]
		string AddressSuburb{get;set;}

		[ DispId(8)]
		string AddressCity{get;set;}

		[ DispId(9)]
		string AddressState{get;set;}

		[ DispId(10)]
		string AddressPostcode{get;set;}

		[ DispId(11)]
		string AddressCountry{get;set;}

		[ DispId(12)]
		string PhoneWork{get;set;}

		[ DispId(13)]
		string PhoneHome{get;set;}

		[ DispId(14)]
		string PhoneMobile{get;set;}

		[ DispId(15)]
		string FaxWork{get;set;}

		[ DispId(16)]
		string FaxHome{get;set;}

		[ DispId(17)]
		string EmailHome{get;set;}
	
		[ DispId(18)]
		string EmailWork{get;set;}

		[ DispId(19)]
		string CarRegistration{get;set;}

		[ DispId(20)]
		string CompanyName{get;set;}

		[ DispId(21)]
		string CompanyPosition{get;set;}

		[ DispId(22)]
		string CompanyDepartment{get;set;}

		[ DispId(23)]
		IPicture Photo{get;}

		[ DispId(24)]
		bool IsCardOnly{get;}

		[ DispId(25)]
		CardEntryModeW CardAccessMode{get;set;}

		[ DispId(26)]
		int SiteCode{get;set;}

		[ DispId(27)]
		byte IssueNumber{get;set;}

		/// <summary>
		/// CreditCardNumber is write-only here too, and this interface declares no comparison or
		/// hash method for it.
		/// </summary>
		[DispId(28) ] // PROPERTY
		string CreditCardNumber{ set; }

		[ DispId(29)]
		string PinCode{get;set;}

		/// <summary>
		/// UserType can be read and written as an object. UserTypeName is read-only.
		/// </summary>
		[ DispId(30)]
		InsightUserTypeW UserType{get;set;}

		[ DispId(31)]
		string UserTypeName{get;}

		[DispId(32)]
		string RawNumber{get;set;}

		[DispId(50)]
		InsightPanelW Panel{get;}

		[DispId(51)]
		string Name{get;set;}

		[DispId(52)]
		int Index{get;}

		[DispId(53)]
		string get_UserDefinedStrByIndex(int Index);

		[DispId(54)]
		string get_UserDefinedStrByName(string sName);

		/// <summary>
		/// The foreign-key accessors return their values through out parameters rather than return
		/// values. The integer variants use long, which is 64-bit in C#.
		/// </summary>
		[DispId(55)]
		void GetForeignKeyInt(out long nVal, InsightForeignKeyW Index);

		[DispId(56)]
		void GetForeignKeyString(out string sVal, InsightForeignKeyW sName);

		[DispId(57)]
		void SetForeignKeyInt(long nVal, InsightForeignKeyW Index);

		[DispId(58)]
		void SetForeignKeyString(string sVal, InsightForeignKeyW Index);

		/// <summary>
		/// SyncStatus is a plain int, and this interface declares no meaning for its values.
		/// </summary>
		[ DispId(59) ]
		int SyncStatus{ get; set; }

		[DispId(60)]
		void set_UserDefinedStrByIndex(int Index, string sVal);

		[DispId(61)]
		void set_UserDefinedStrByName(string sIndex, string sVal);

		[DispId(62)]
		void Refresh();

		[ DispId(68) ]
		int GetStructIndex{ get; }

		[ DispId(73) ] // PROPERTY
		string MobileWork { get;set;}
	}
	
	/// <summary>
	/// IInsightUsers
	/// </summary>
	[
	Guid("C606ED8A-E508-441B-B52A-9B1847BC729A")
	]
	public interface IInsightUsersW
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
		InsightUserW this[ object index ]{ get; }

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
		/// Add takes no arguments and returns the new InsightUserW. Delete takes the user to remove
		/// as object, so the implementing class decides which key types it accepts.
		/// </summary>
		[ DispId(3)]
		InsightUserW Add();

		[ DispId(4)]
		void Delete( object aUserID );

		/// <summary>
		/// GetUserDefinedStringName returns, through its out parameter, the name for a given
		/// user-defined string index.
		/// </summary>
		[DispId(5)]
		void GetUserDefinedStringName(int nIndex, out string sName);

		/// <summary>
		/// The user found for a foreign key comes back through the out parameter. Here the key is
		/// passed as int.
		/// </summary>
		[DispId(6)]
		void GetUserFromForeignKeyInt(out InsightUserW user, IInsightForeignKeyW foreignKey, int key);

		/// <summary>
		/// This is the string-keyed counterpart of GetUserFromForeignKeyInt, and it also returns
		/// the user through an out parameter.
		/// </summary>
		[DispId(7)]
		void GetUserFromForeignKeyString(out InsightUserW user, IInsightForeignKeyW foreignKey, string sKey);

		#region IEnumerable Members

		/// <summary>
		/// Get an enumerator for this object....
		/// </summary>
		System.Collections.IEnumerator GetEnumerator();

		#endregion

	}
}
