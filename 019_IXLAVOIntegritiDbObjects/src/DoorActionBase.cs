/*
 * Holds the settings shared by every door action and builds a readable description of the action.
 * The settings are unlock duration, override mode, area disarming, interlock bypass and privacy.
 * UnlockTime is a view over the UnlockTimeTicks column, so reading or writing either one reads or
 * writes the same stored value. SetPrimaryTimeParameter also goes through that path.
 * GetActionDescription starts from the base description, adds the unlock time (only for the Assert
 * edge), then the disarm text, then a suffix for the override mode.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Door Action", "Door Actions")]
    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    public abstract partial class DoorActionBase : EntityAction
    {
        protected DoorActionBase() : base()
        {
        }

        /// <summary>
        /// Redeclared with new so that its type filter accepts either a Door or a DoorList, while
        /// the value is still kept in the base Entity.
        /// </summary>
        [TypeFilter(typeof(Door), typeof(DoorList))]
        public new Entity Entity
        {
            get => base.Entity;
            set => base.Entity = value;
        }

        /// <summary>
        /// TimeSpan ticks are 100 ns units, so an unlock time of 30 seconds is stored as
        /// 300,000,000.
        /// </summary>
        [Column]
        public long UnlockTimeTicks { get; set; }  //this is easier for DB queries rather than always doing Time -> ticks conversions

        /// <summary>
        /// This property has no column of its own; PersistedProperty ties it to UnlockTimeTicks.
        /// The editor limits it to 0 to 65,535 seconds, which is 18 h 12 m 15 s.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Unlock Time")]
        [TimeEditor(EditMask = "hh 'hours' mm 'mins' ss 'secs'", MinimumValueMS = 0, MaximumValueMS = 65535 * 1000)]
        [PersistedProperty("UnlockTimeTicks")]
        [IRDescription("If the Door or Door List is required to Unlock for a specific period of time, program the timer value in Hours, Minutes and Seconds.")]
        public TimeSpan UnlockTime
        {
            get => TimeSpan.FromTicks(UnlockTimeTicks);
            set => UnlockTimeTicks = value.Ticks;
        }


        /// <summary>
        /// Besides its effect on the door, Genre picks the bracketed suffix that
        /// GetActionDescription adds.
        /// </summary>
        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName("Override Mode")]
        [IRDescription("Normal - A normal door action." +
            "\r\nOverride Complex - The door will be overridden in the state this action sets." +
            "\r\nRemove Override - Any override state on the door is removed." +
            "\r\nForce - Action will be performed even if the door is overridden or it would violate interlock rules (ie. for automation that must happen)." +
            "\r\nEmergency Override - Door state will be set to show that there is an error condition present (e.g. Break Glass)."
            )]
        public DoorActionGenre Genre { get; set; }

        [Column]
        [IRDisplayName("Disarm Areas")]
        [IRCategory("Configuration")]
        [IRDescription("Selecting this option will attempt to disarm the areas on both sides of the door. \n" + "If any of the areas are armed, and the user performing the action does not have sufficient permission to disarm the area, the door will NOT be unlocked.")]
        public bool DisarmAreas { get; set; }

        [Column]
        [IRDescription("Selecting this option will Unlock a door even if an interlock would dis-allow it.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Ignore Interlocks")]
        public bool IgnoreInterlocks { get; set; }

        /// <summary>
        /// Marked with a minimum firmware requirement, unlike the other settings here.
        /// </summary>
        [Column]
        [IRDescription("Selecting this option will enable Privacy on the door locking the door in this state.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Set Privacy")]
        [RequiredFirmwareVersion("25.0")]
        public bool Privacy { get; set; }


        /// <summary>
        /// Adds to the base description in a fixed order: duration, disarm text, override suffix.
        /// </summary>
        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            string retVal = base.GetActionDescription(edgeType);

            TimeSpan unlockTime = TimeSpan.Zero;
            // Only the Assert edge shows a duration; every other edge keeps zero, so no " for"
            // clause is added.
            if (edgeType == ActionEdgeType.Assert) unlockTime = UnlockTime;

            // Example, untranslated: base "Unlock" with 30 seconds becomes "Unlock for 00:00:30".
            if (unlockTime > TimeSpan.Zero) retVal = TS.TranslateFS("{0} for {1}", retVal, unlockTime.ToString());
            if (DisarmAreas) retVal += TS.Translate(" Disarm Areas");

            // Normal adds nothing, Override adds a fixed translated suffix, and every other genre
            // adds its enum description in brackets without going through TS.
            if (Genre == DoorActionGenre.Normal)
                retVal = retVal ?? "";
            else if (Genre == DoorActionGenre.Override)
                retVal += TS.Translate(" [with Override]");
            else
                retVal = retVal + " [" + EnumDescriptionTypeConverter.GetEnumDescription(Genre) + "]";

            return retVal;

        }

        /// <summary>
        /// Setting UnlockTime here also updates UnlockTimeTicks, so the new value is what gets
        /// persisted.
        /// </summary>
        public override void SetPrimaryTimeParameter(TimeSpan timeSpan)
        {
            //For door specifically - the automation wizard uses this for setting the door unlock time
            //this enables easy use of the automation wizard
            UnlockTime = timeSpan;
        }
    }
}
