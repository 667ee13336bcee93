/*
 * Declares the COM contract for a user's name, title, gender, birth date, address, phone and fax
 * fields at dispatch IDs 1 through 0x13. IInsightVUser1W repeats these members with identical
 * names, types and IDs and then adds more. A late-bound caller that uses only these IDs therefore
 * reaches the same-named member through either interface.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("D1F8BF3C-8106-4ED5-9974-53F9AADB2631")]
    public interface IInsightVUserW
    {
        /// <summary>
        /// Panel and Index are read-only; every other member here can be both read and written.
        /// </summary>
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
    }
}
