/*
 * Stands in for a panel time zone exposed to COM, meeting three interfaces without reading from or
 * writing to any panel. Auto-properties such as Name, Notes, mode and the linked area, door, floor
 * and lift car objects keep whatever is assigned. Index and StructIndex stay at 0. The panel
 * reference is the only other state: setPanel stores it and Panel returns it, so Panel is null
 * until setPanel has run.
 */
using System;
using System.Runtime.InteropServices;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;

namespace InsightInterfaceW
{
    /// <summary>
    /// Time zone stub. Properties only hold local values, and Refresh, Update and every setter do
    /// nothing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E953AEBB-3416-4730-80C6-B55775BDCD7E")]
    public class IRTimeZoneW : IIRPanelTimeZoneW, IInsightItemW, IInsightPanelItemW
    {
        /// <summary>
        /// Written only by setPanel; being protected, subclasses can also reach it.
        /// </summary>
        protected InsightPanelW _IMPPanel;
     
        /// <summary>
        /// Leaves _IMPPanel null; Panel returns null until setPanel is called.
        /// </summary>
        public IRTimeZoneW()
        {
        }

        public string Name { get; set; }
        /// <summary>
        /// Constant 0, so every instance reports the same index regardless of its Name.
        /// </summary>
        public int Index { get { return 0; } }
        public int StructIndex { get { return 0; } }
        public string Notes { get; set; }

        public void Refresh() { }
        public void Update() { }
        public InsightPanelW Panel { get { return _IMPPanel; } }

        /// <summary>
        /// Stored as given with no range check; HolidayType, for example, keeps any byte from 0 to
        /// 255.
        /// </summary>
        public TimeZoneModeW mode { get; set; }
        public byte HolidayType { get; set; }

        /// <summary>
        /// Every period reads as all zeros, whatever tzPeriod is.
        /// </summary>
        public void GetTimePeriod(TZTimePeriodW tzPeriod, out byte startHour, out byte startMinute, out byte stopHour, out byte stopMinute, out byte weekDay)
        {
            startHour = 0;
            startMinute = 0;
            stopHour = 0;
            stopMinute = 0;
            weekDay = 0;
        }

        /// <summary>
        /// The period and all four times are discarded, so a following GetTimePeriod call still
        /// yields zeros.
        /// </summary>
        public void SetTimePeriod(TZTimePeriodW tzPeriod, byte startHour, byte startMinute, byte stopHour, byte stopMinute, byte weekDay) { }

        public byte isQualified { get; set; }
        public byte isQualifiedReversed { get; set; }
        /// <summary>
        /// Kept apart from GetAux and SetAux: a primitive assigned here is held, but GetAux ignores
        /// it and returns a fresh one.
        /// </summary>
        public InsightCompactPrimitiveW qualifiedAux { get; set; }
        public byte Control { get; set; }
        public byte OverrideTime { get; set; }
        /// <summary>
        /// Always returns a new empty primitive. Values passed to SetAux are not kept.
        /// </summary>
        public void GetAux(out InsightCompactPrimitiveW aux)
        {

            aux = new InsightCompactPrimitiveW();
        }
        public void SetAux(InsightCompactPrimitiveW aux) { }

        /// <summary>
        /// Every index getter returns 0, and every index setter discards its value.
        /// </summary>
        public byte GetAreaIndex()
        {
            return 0;
        }

        public void SetAreaIndex(byte nIndex) { }

        public byte GetAreaListIndex()
        {
            return 0;
        }

        public void SetAreaListIndex(byte nIndex) { }

        public byte GetDoorIndex()
        {
            return 0;
        }

        public void SetDoorIndex(byte nIndex) { }

        public byte GetDoorListIndex()
        {
            return 0;
        }

        public void SetDoorListIndex(byte nIndex) { }

        public byte GetLiftCarIndex()
        {
            return 0;
        }

        public void SetLiftCarIndex(byte nIndex) { }

        public byte GetLiftCarListIndex()
        {
            return 0;
        }

        public void SetLiftCarListIndex(byte nIndex) { }

        public byte GetFloorIndex()
        {
            return 0;
        }

        public void SetFloorIndex(byte nIndex) { }

        public byte GetFlrListIndex()
        {
            return 0;
        }

        public void SetFlrListIndex(byte nIndex) { }

        /// <summary>
        /// These links are independent of the index methods: assigning Door leaves GetDoorIndex
        /// returning 0.
        /// </summary>
        public InsightAreaListW AreaList { get; set; }
        public InsightAreaW Area { get; set; }
        public InsightDoorW Door { get; set; }
        public InsightDoorListW DoorList { get; set; }
        public InsightFlrListW FloorList { get; set; }
        public InsightFloorW Floor { get; set; }
        public InsightLiftCarListW LiftCarList { get; set; }
        public InsightLiftcarW LiftCar { get; set; }

        /// <summary>
        /// Hidden from COM clients, so only .NET code can attach a panel; the last value passed,
        /// including null, is what Panel returns.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            _IMPPanel = panel;
        }
    }
}
