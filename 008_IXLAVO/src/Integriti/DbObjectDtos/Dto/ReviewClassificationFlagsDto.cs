/*
 * Declares two plain data carriers derived from DBObjectDto. Each is an integer ID plus
 * independent boolean auto-properties, with no logic, validation or links between flags, so any
 * combination may be set and every flag starts false.
 */
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    //EchoCodeAnalysisDisable
    public class ReviewClassificationFlagsDto : DBObjectDto
    {
        /// <summary>
        /// Identifier for the record; nothing checks its range, so zero or negative values pass
        /// through as set.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Each flag is read and written on its own, and a new instance has every flag false.
        /// </summary>
        public bool Input { get; set; }
        public bool Area { get; set; }
        public bool User { get; set; }
        public bool Comms { get; set; }
        public bool Isolate { get; set ; }
        public bool Module { get; set; }
        public bool Siren { get; set; }
        public bool General { get; set; }
        public bool Timer { get; set; }
        public bool Aux { get; set; }
        public bool Door { get; set; }
        public bool Rtos { get; set; }
        public bool Atimer { get; set; }
        public bool Cinfo { get; set; }
        public bool Lift { get; set; }
        public bool Tperiod { get; set; }
        public bool Holiday { get; set; }
        public bool Schedule { get; set; }
        public bool Debug { get; set; }
        public bool Aircon { get; set; }
        public bool Acount { get; set; }
        public bool ICount { get; set; }
        public bool RfInfo { get; set; }
        public bool EN50131 { get; set; }
        public bool Power { get; set; }
        public bool Macro { get; set; }
        public bool CommsTask { get; set; }
        public bool Analog { get; set; }
    }

    //EchoCodeAnalysisDisable
    public class ZoneStatesDto : DBObjectDto {

        /// <summary>
        /// Each member's integer is pinned explicitly, so Standard, EN and All map to 0, 1 and 2
        /// regardless of declaration order.
        /// </summary>
        public enum ZoneStateVisibilityMode
        {
            Standard = 0,
            EN = 1,
            All = 2
        }

        public int ID { get; set; }

        public bool State1 { get; set; }
        public bool State2 { get; set; }
        public bool State3 { get; set; }
        public bool State4 { get; set; }
        public bool State5 { get; set; }
        public bool State6 { get; set; }
        public bool State7 { get; set; }
        public bool State8 { get; set; }
        public bool State9 { get; set; }
        public bool State10 { get; set; }
        public bool State11 { get; set; }
        public bool State12 { get; set; }
        /// <summary>
        /// Sits in the slot between State12 and State14; the numbered sequence has no State13.
        /// </summary>
        public bool Spare { get; set; }
        public bool State14 { get; set; }
        public bool State15 { get; set; }
        public bool State16 { get; set; }
    }
}
