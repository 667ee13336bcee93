/*
 * Declares the COM contract for a user record: personal, address, phone, company and card fields
 * as properties, plus methods for user-defined strings, blank state, qualifications and
 * credit-card checks. Late-bound COM callers invoke each member by its fixed dispatch ID, and the
 * Guid fixes the interface identity, so changing either breaks callers bound to the old values.
 * Members 1 through 0x13 match IInsightVUserW in name, type and ID.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("536F21E0-7BCC-469D-AAAD-CEB19E5C949F")]
    public interface IInsightVUser1W
    {
        [DispId(1)]
        InsightVPanelW Panel { get; }

        [DispId(2)]
        string Name { get; set; }

        [DispId(3)]
        int Index { get; }

        [DispId(4)]
        string FirstName { get; set; }

        [DispId(5)]
        string SecondName { get; set; }

        [DispId(6)]
        SalutationW Title { get; set; }

        [DispId(7)]
        GenderW Gender { get; set; }

        /// <summary>
        /// DateTime marshals to COM as an OLE Automation DATE by default, so BirthDate crosses the
        /// boundary in that form.
        /// </summary>
        [DispId(8)]
        DateTime BirthDate { get; set; }

        [DispId(9)]
        string AddressStreet { get; set; }

        [DispId(10)]
        string AddressSuburb { get; set; }

        [DispId(11)]
        string AddressCity { get; set; }

        [DispId(12)]
        string AddressState { get; set; }

        [DispId(13)]
        string AddressPostcode { get; set; }

        [DispId(14)]
        string AddressCountry { get; set; }

        [DispId(15)]
        string PhoneWork { get; set; }

        [DispId(0x10)]
        string PhoneHome { get; set; }

        [DispId(0x11)]
        string PhoneMobile { get; set; }

        [DispId(0x12)]
        string FaxWork { get; set; }

        [DispId(0x13)]
        string FaxHome { get; set; }

        /// <summary>
        /// DispId(20) equals 0x14, so the numbering continues unbroken from FaxHome at 0x13;
        /// decimal and hex are mixed for the same sequence.
        /// </summary>
        [DispId(20)]
        string CompanyName { get; set; }

        [DispId(0x15)]
        string CompanyPosition { get; set; }

        [DispId(0x16)]
        string CompanyDepartment { get; set; }

        /// <summary>
        /// Photo is read-only; the writable image members are UserPhotoData and ImageArray.
        /// </summary>
        [DispId(0x17)]
        stdole.IPicture Photo { get; }

        [DispId(0x18)]
        string EmailHome { get; set; }

        [DispId(0x19)]
        string EmailWork { get; set; }

        [DispId(0x1a)]
        string CarRegistration { get; set; }

        /// <summary>
        /// C# has no named properties that take arguments, so getting and setting user-defined
        /// strings by index or by name takes four separate methods, IDs 0x1b to 0x1e (written as
        /// 30), each with its own ID.
        /// </summary>
        [DispId(0x1b)]
        string get_UserDefinedStrByIndex(int nIndex);
        [DispId(0x1c)]
        string get_UserDefinedStrByName(string sName);
        [DispId(0x1d)]
        void set_UserDefinedStrByIndex(int nIndex, string sVal);
        [DispId(30)]
        void set_UserDefinedStrByName(string sName, string sVal);
        /// <summary>
        /// get_IsBlank returns an int, not a bool, and set_Blank takes no value.
        /// </summary>
        [DispId(0x1f)]
        int get_IsBlank();
        [DispId(0x20)]
        void set_Blank();
        [DispId(0x21)]
        bool IsCardOnly { get; }

        [DispId(0x22)]
        CardEntryModeW CardAccessMode { get; set; }

        [DispId(0x23)]
        int SiteCode { get; set; }

        /// <summary>
        /// IssueNumber, Tenancy, Options and qualifyIndex are bytes, so each holds 0 to 255.
        /// </summary>
        [DispId(0x24)]
        byte IssueNumber { get; set; }

        [DispId(0x25)]
        string RawNumber { get; set; }

        /// <summary>
        /// CreditCardNumber has only a setter; for reading, this interface offers only
        /// CompareCreditCard, which returns a bool for a candidate string, and CreditCardHash.
        /// </summary>
        [DispId(0x26)]
        string CreditCardNumber { set; }

        [DispId(0x27)]
        string PinCode { get; set; }

        [DispId(40)]
        string UserTypeName { get; }

        [DispId(0x3e)]
        void Refresh();

        [DispId(0x49)]
        string MobileWork { get; set; }

        [DispId(0x4a)]
        InsightVUserTypeW UserType { get; set; }

        [DispId(0x4b)]
        InsightVAreaW Area { get; set; }

        [DispId(0x4c)]
        DateTime ExpiryTime { get; set; }

        [DispId(0x4d)]
        InsightVUserTypeW ExpiryUserType { get; set; }

        [DispId(0x4e)]
        string Notes { get; set; }

        [DispId(0x4f)]
        byte Tenancy { get; set; }

        [DispId(80)]
        byte Options { get; set; }

        [DispId(0x54)]
        void Update();

        [DispId(0x55)]
        IRQualiflyRefsW qualifications { get; }

        [DispId(0x56)]
        IRQualificationRefW addQualification(IRQualificationW qualification);
        [DispId(0x58)]
        void removeQualification(IRQualificationRefW qualification);
        [DispId(0x59)]
        byte qualifyIndex { get; }

        [DispId(90)]
        IRQualificationRefW qualificationRef(IRQualificationW qualification);
        [DispId(0x5b)]
        InsightVDoorW Door { get; set; }

        [DispId(0x5c)]
        InsightVDoorListW DoorList { get; set; }

        [DispId(0x5d)]
        InsightVUserFobW Fob { get; set; }

        [DispId(0x5e)]
        bool CompareCreditCard(string sCard);
        [DispId(0x5f)]
        string CreditCardHash();
        /// <summary>
        /// UserPhotoData is a bare IUnknown, and ImageArray is an object, which marshals as a
        /// VARIANT, so neither type states what content it holds.
        /// </summary>
        [DispId(0x60)]
        stdole.IUnknown UserPhotoData { get; set; }

        [DispId(0x61)]
        object ImageArray { get; set; }

        [DispId(0x62)]
        string InsightRole { get; set; }

        [DispId(0x63)]
        bool CanUpdate { get; }

        [DispId(0x65)]
        VUserExpiriesW Availability { get; }

        [DispId(0x66)]
        DateTime UserDefinedDate { get; set; }
    }
}
