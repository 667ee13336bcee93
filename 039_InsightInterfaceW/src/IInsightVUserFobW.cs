/*
 * Declares the COM contract for a fob: its ID, an action and target per numbered button (area,
 * area list, auxiliary or input), PIN options, and two arm slots, each with arm, disarm and
 * area-list switches plus an area and an area list.
 */
namespace InsightInterfaceW
{
    using System.Runtime.InteropServices;

    [Guid("71CE127C-90A0-42E8-88AF-6A110BC33AFA")]
    public interface IInsightVUserFobW
    {
        /// <summary>
        /// FobID is a uint, so it spans 0 to 4294967295 and cannot be negative.
        /// </summary>
        [DispId(1)]
        uint FobID { get; set; }

        /// <summary>
        /// Button settings are get/set method pairs keyed by a byte button number, 0 to 255. Only
        /// the getters carry a DispId here, so dispatch IDs 2 and 0x10 to 0x13 reach the getters,
        /// not the setters.
        /// </summary>
        [DispId(2)]
        RFFobActionW get_ButtonAction(byte nNum);
        void set_ButtonAction(byte nNum, RFFobActionW action);

        [DispId(3)]
        bool NoPinArea { get; set; }

        [DispId(4)]
        bool NoPinProgram { get; set; }

        [DispId(5)]
        bool Pin6Digits { get; set; }

        [DispId(6)]
        bool Arm1EnableArm { get; set; }

        [DispId(7)]
        bool Arm1EnableDisarm { get; set; }

        [DispId(8)]
        bool Arm1IsAreaList { get; set; }

        [DispId(9)]
        bool Arm2EnableArm { get; set; }

        [DispId(10)]
        bool Arm2EnableDisarm { get; set; }

        [DispId(11)]
        bool Arm2IsAreaList { get; set; }

        [DispId(12)]
        IInsightVAreaW Arm1Area { get; set; }

        [DispId(13)]
        IInsightVAreaW Arm2Area { get; set; }

        [DispId(14)]
        IInsightVAreaListW Arm1AreaList { get; set; }

        [DispId(15)]
        IInsightVAreaListW Arm2AreaList { get; set; }

        [DispId(0x10)]
        IInsightVAreaW get_ButtonArea(byte nNum);
        void set_ButtonArea(byte nNum, IInsightVAreaW area);

        [DispId(0x11)]
        IInsightVAreaListW get_ButtonAreaList(byte nNum);
        void set_ButtonAreaList(byte nNum, IInsightVAreaListW areaList);

        [DispId(0x12)]
        IInsightVAuxiliaryW get_ButtonAuxiliary(byte nNum);
        void set_ButtonAuxiliary(byte nNum, IInsightVAuxiliaryW aux);

        [DispId(0x13)]
        IInsightVInputW get_ButtonInput(byte nNum);
        void set_ButtonInput(byte nNum, IInsightVInputW input);
    }
}
