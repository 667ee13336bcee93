/*
 * Declares the COM-facing enums used for connection state, gender, card entry and custom review
 * options. It also declares ICustomReviewLoggerW, the dispatch interface through which a custom
 * review entry is named, filled in and logged.
 */
using System;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    public enum ConnectionStateW { Valid, Disconnecting };

    public enum GenderW
    {
        Male,
        Female
    };

    public enum CardEntryModeW
    {
        CreditCardMode,
        SiteCodeMode,
        DirectEntry,
    };

    /// <summary>
    /// Members after the explicit 0 number up by one, so CustomReviewType5 is 5.
    /// </summary>
    public enum CustomReviewTypeW
    {
        CustomReviewTypeNone = 0,
        CustomReviewType1,
        CustomReviewType2,
        CustomReviewType3,
        CustomReviewType4,
        CustomReviewType5
    };

    public enum CustomReviewFormatW
    {
        CustomReviewFormatDefault = 0,
        CustomReviewFormatWithOp,
        CustomReviewFormatWithApp,
        CustomReviewFormatWithOpApp,
        CustomReviewFormatWithWS,
        CustomReviewFormatWithOpWS,
        CustomReviewFormatWithWSApp,
        CustomReviewFormatWithOpWSApp,
        CustomReviewFormatWithKeyOpWSApp,
        CustomReviewFormatWithCustomFormat
    };

    /// <summary>
    /// The values are distinct powers of two, so a combination such as DoorCausedType |
    /// ZoneCausedType gives 5 and stays distinguishable; the enum carries no Flags attribute.
    /// </summary>
    public enum CustomReviewEntityCausedTypeW
    {
        CustomEntityCausedTypeNone = 0,
        DoorCausedType = 1,
        AuxCausedType = 2,
        ZoneCausedType = 4,
        LiftCausedType = 8
    };

    public enum CustomReviewEntityEffectedTypeW
    {
        CustomEntityEffectedTypeNone = 0,
        DoorEffectedType = 1,
        AuxEffectedType = 2,
        ZoneEffectedType = 4,
        LiftEffectedType = 8
    };

    /// <summary>
    /// The fixed Guid and DispId values give late-bound COM clients stable dispatch ids, so a
    /// member keeps its id even if members are reordered in this declaration.
    /// </summary>
    [Guid("66AE71D6-1B8D-436D-AEB3-45D11B35B4E3")]
    public interface ICustomReviewLoggerW
    {
        [DispId(1)]
        string Source { set; get; }
        [DispId(2)]
        string Name { set; get; }
        /// <summary>
        /// Only a getter is declared, so clients can read the review type but not set it through
        /// this interface.
        /// </summary>
        [DispId(3)]
        CustomReviewTypeW reviewType { get; } //Get Only
        [DispId(4)]
        CustomReviewFormatW reviewFormat { set; get; }

        [DispId(5)]
        void setReview1(string sVal, string sKey);
        [DispId(6)]
        void setReview2(int nVal, int nKey);
        [DispId(7)]
        void setReview3(string sVal, int nKey);
        [DispId(8)]
        void log();

        [DispId(9)]
        void setReview4(string sVal, string sKey, string sUser, string nArea);

        [DispId(10)]
        void entityCaused(CustomReviewEntityCausedTypeW entityType, string sName);

        [DispId(11)]
        void entityEffected(CustomReviewEntityEffectedTypeW entityType, string sName);

        [DispId(12)]
        void panelName(bool bVirtual, string sPanelName);
    }
}
