/*
 * Holds one door's status as mapped columns and turns it into a colour hint and a status line.
 * SummaryDisplayHint gives alarm flags first priority, then the open flag, then the lock state.
 * FormatStatus starts from the lock state's description and appends fragments in a fixed order.
 * Both read only the properties, so they can be called in any order.
 */
#region

using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

#endregion

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityStateType.Door)]
    [Union]
    public partial class DoorState : EntityState
    {
        /// <summary>
        /// FormatStatus uses these descriptions as the roller text through
        /// EnumDescriptionTypeConverter.GetEnumDescription. NotARollerDoor adds no text at all.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RollerStates
        {
            [IRDescription("Not A Roller Door")] NotARollerDoor,
            [IRDescription("Fault")] Fault,
            [IRDescription("Down")] Down,
            [IRDescription("Start Going Up")] StartGoingUp,
            [IRDescription("Going Up")] GoingUp,
            [IRDescription("Up")] Up,
            [IRDescription("Down Warning")] DownWarning,
            [IRDescription("Start Going Down")] StartGoingDown,
            [IRDescription("Going Down")] GoingDown,
            [IRDescription("Initiate Up")] InitiateUp,
            [IRDescription("Initiate Down")] InitiateDown,
            [IRDescription("Inhibited")] Inhibited
        }

        public DoorState(long id) : base(id)
        {
        }

        public DoorState()
        {
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DState
        {
            [IRDescription("Unlocked")] Unlocked,
            [IRDescription("Locked")] Locked,
            [IRDescription("Locked (timed)")] Timed_Lock,
            [IRDescription("Un-Locked (timed)")] Timed_Unlock,
        }

        /// <summary>
        /// FormatStatus shows a description only for BreakGlass and Privacy. None and Max add no
        /// text.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DOverlayState
        {
            [IRDescription("No Overlay State")] None,
            [IRDescription("Break Glass")] BreakGlass,
            [IRDescription("Privacy")] Privacy,
            [IRDescription("Max")] Max
        }


        protected override EntityStateType StateType => EntityStateType.Door;

        [Column]
        [IRDisplayName("Door State")]
        public DState State { get; set; }

        [Column]
        [IRDisplayName("Licensed")]
        public bool Licensed { get; set; }

        [IRDisplayName("Is Open")]
        [Column]
        public bool IsOpen { get; set; }

        [IRDisplayName("Door Open Too Long")]
        [Column]
        public bool DOTL { get; set; }

        [IRDisplayName("Door Open Too Long Warning Tones Set To Silent"), Column, RequiredFirmwareVersion("23.0")]
        public bool SilentDOTL { get; set; }

        [IRDisplayName("Forced")]
        [Column]
        public bool Forced { get; set; }

        [IRDisplayName("Module Missing")]
        [Column]
        public bool ModuleMissing { get; set; }

        [Column]
        [IRDisplayName("Roller State")]
        public RollerStates RollerState { get; set; }

        [Column]
        [IRDisplayName("Door Overlay State")]
        public DOverlayState OverlayState { get; set; }



        [Column]
        public bool IsOverrideOn { get; set; }




        /// <summary>
        /// The checks run in order and the first match wins. For example, a door that is both
        /// Forced and IsOpen is red rather than yellow. A Locked door with IsOpen set is yellow,
        /// because the open check comes before the switch.
        /// </summary>
        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            if (Forced || DOTL || !Licensed)
                return new StatusDisplayHint { Intensity = StatusIntensity.Red };
            if (IsOpen)
                return new StatusDisplayHint { Intensity = StatusIntensity.Yellow };
            switch (State)
            {
                case DState.Locked:
                case DState.Timed_Lock:
                    return new StatusDisplayHint { Intensity = StatusIntensity.Blue };
                case DState.Unlocked:
                case DState.Timed_Unlock:
                    return new StatusDisplayHint { Intensity = StatusIntensity.Green };
                // This is reached only when State holds a value outside the four named members,
                // such as an integer cast to DState.
                default:
                    return base.SummaryDisplayHint(obj);
            }
        }

        /// <summary>
        /// Each translated fragment begins with its own space, so the pieces join without extra
        /// separators. For example, State Locked, RollerState Up, OverlayState Privacy and IsOpen
        /// give "Locked Up, Privacy Open" when the descriptions and translations are returned
        /// unchanged.
        /// </summary>
        protected override string FormatStatus()
        {
            var retString = EnumDescriptionTypeConverter.GetEnumDescription(State);

            if (ModuleMissing)
                retString += TS.Translate(" No Hardware");

            // Any value other than NotARollerDoor, including Fault, is appended after a single
            // space.
            if (RollerState != RollerStates.NotARollerDoor)
            {
                retString += " " + EnumDescriptionTypeConverter.GetEnumDescription(RollerState);
            }

            // The overlay is set off with a comma, unlike the other fragments.
            if (OverlayState != DOverlayState.None && OverlayState != DOverlayState.Max)
            {
                retString += ", " + EnumDescriptionTypeConverter.GetEnumDescription(OverlayState);
            }

            if (Forced)
                retString += TS.Translate(" Forced");

            if (DOTL)
                retString += TS.Translate(" DOTL (Open Too Long)");

            if (IsOpen)
                retString += TS.Translate(" Open");


            if (IsOverrideOn)
                retString += TS.Translate(" Override");

            if (SilentDOTL)
                retString += TS.Translate(" Silent DOTL (Open Too Long)");

            // This is appended last, so a missing licence always ends the text. SummaryDisplayHint
            // also shows this case as red.
            if (!Licensed)
                retString += TS.Translate(" Missing HWare License!");

            return retString;
        }
    }
}
