/*
 * Holds an area's stored status: its arm state, a set of boolean condition flags and a user count,
 * each mapped to a column by the ORM attributes, with UserCount stored as CountValue.
 * SummaryDisplayHint turns the state into a summary colour, and alarm flags take priority over the
 * arm state. FormatStatus builds the main status text from the state's description plus the
 * translated flags that are set. FormatExtendedStatus supplies the user count on its own.
 */
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    //area
    [TypeId(EntityStateType.Area), Union]
    public partial class AreaState : EntityState
    {
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum AState
        { 
            [IRDescription("Disarmed")]
            Disarmed,
            [IRDescription("Armed")]
            Armed, 
            [IRDescription("Armed (24 Hour Disabled)")]
            ArmedNo24H,
            [IRDescription("Disarmed (24 Hour Disabled)")]
            DisarmedNo24H,

            // 031's StatusMapper names: fully secured is Armed, unsecured Disarmed; partly secured and unknown have no value of their own and get new ones
            ASECUREFULL = Armed,
            AUNSECURED = Disarmed,
            /// <summary>
            /// Plain members number from zero, so Disarmed is 0, Armed 1, ArmedNo24H 2 and
            /// DisarmedNo24H 3. That makes ASECUREHALF 4 and AUNKNOWN 5, clear of every existing
            /// value.
            /// </summary>
            [IRDescription("Partly Armed")] ASECUREHALF = DisarmedNo24H + 1,
            [IRDescription("Unknown")] AUNKNOWN = DisarmedNo24H + 2,

            // the controller server's (015) name for a disarmed (unset) area
            Unset = Disarmed
        }

        public AreaState(long id) : base(id)
        {
        }

        public AreaState()
        {
        }

        protected override EntityStateType StateType
        {
            get { return EntityStateType.Area; }
        }

        [Column, IRDisplayName("State")]
        public AState State { get; set; }

        [Column, IRDisplayName("Holdup")]
        public bool Holdup { get; set; }

        [Column, IRDisplayName("Entry")]
        public bool EntryState { get; set; }
        [Column, IRDisplayName("Exit")]
        public bool ExitState { get; set; }
        [Column, IRDisplayName("Siren")]
        public bool Siren { get; set; }
        [Column, IRDisplayName("Pulse")]
        public bool Pulse { get; set; }
        [Column, IRDisplayName("Confirm")]
        public bool Confirm { get; set; }
        [Column, IRDisplayName("Defer")]
        public bool Defer { get; set; }
        [Column, IRDisplayName("Warn")]
        public bool Warn { get; set; }
        [Column, IRDisplayName("Siren Holdoff")]
        public bool SirenHoldoff { get; set; }

        [Column(ColumnName = "CountValue"), IRDisplayName("User Count")]
        public uint UserCount { get; set; }

        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            // Warn or Holdup shows red whatever the state, so an armed area in holdup shows red
            // rather than blue.
            if(Warn || Holdup)
                return new StatusDisplayHint() { Intensity = StatusIntensity.Red };

            switch(State)
            {
                case AState.Armed: return new StatusDisplayHint() { Intensity = StatusIntensity.Blue };
                case AState.ArmedNo24H:
                case AState.DisarmedNo24H:
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Yellow };
                case AState.Disarmed: return new StatusDisplayHint() { Intensity = StatusIntensity.Normal };
            }
            // ASECUREHALF and AUNKNOWN (4 and 5) match no case and take the base hint. Unset
            // equals Disarmed, so it gets Normal.
            return base.SummaryDisplayHint(obj);
        }

        protected override string FormatStatus()
        {
            // Flags are collected in a fixed order. For example, an Armed area with Entry and
            // Siren set yields the Armed description followed by the two translated names, encoded
            // together in parentheses.
            List<string> flags = new List<string>();
            if (Holdup)
                flags.Add(TS.Translate("Holdup"));
            if (EntryState)
                flags.Add(TS.Translate("Entry"));
            if (ExitState)
                flags.Add(TS.Translate("Exit"));
            if (Siren)
                flags.Add(TS.Translate("Siren"));
            if (Pulse)
                flags.Add(TS.Translate("Pulse"));
            if (Confirm)
                flags.Add(TS.Translate("Confirm"));
            if (Defer)
                flags.Add(TS.Translate("Defer"));
            if (Warn)
                flags.Add(TS.Translate("Warn"));
            // With no flags set, only the description is returned, so the text never shows empty
            // parentheses.
            if (flags.Count == 0)
                return EnumDescriptionTypeConverter.GetEnumDescription(State);

            return $"{EnumDescriptionTypeConverter.GetEnumDescription(State)} ({CSVEncoding.EncodeCSVDispalyString(flags)})";
        }
        protected override string FormatExtendedStatus()
        {
            // The count is shown as a plain decimal number, which is 0 when no users are counted.
            return UserCount.ToString();
        }
    }
}
