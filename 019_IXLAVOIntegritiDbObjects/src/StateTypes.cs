/*
 * Defines two column-mapped state records, one for locations and one for floors, each deriving
 * from EntityState. Each one reports its state kind through StateType. It turns its own fields
 * into a status colour through SummaryDisplayHint and into status text through FormatStatus.
 * LocationState ranks a full flag above a high-count flag. FloorState combines an access state
 * with a forced state.
 */
using System.ComponentModel;

using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityStateType.Location)]
    [Union]
    public class LocationState : EntityState
    {
        public LocationState(long id) : base(id) { }
        public LocationState() { }
        /// <summary>
        /// Returns the same kind named in the TypeId attribute on this class.
        /// </summary>
        protected override IXLAVO.Integriti.DbObjects.EntityStateType StateType
        {
            get { return IXLAVO.Integriti.DbObjects.EntityStateType.Location; }
        }

        /// <summary>
        /// As a uint, the count cannot hold a negative value.
        /// </summary>
        [IRDisplayName("User Count")]
        [Column]
        public uint CountValue
        {
            get;
            set;
        }



        [IRDisplayName("Location Full")]
        [Column]
        public bool LocationFull
        {
            get;
            set;
        }


        [Column]
        [IRDisplayName("High User Count")]
        public bool HighUserCount
        {
            get;
            set;
        }

        /// <summary>
        /// Starts from the base hint and changes only its intensity, and only when obj is a
        /// Location. Full is checked first, so when both flags are set the result is Red. With
        /// neither flag set, the base intensity stays.
        /// </summary>
        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            StatusDisplayHint displayHint = base.SummaryDisplayHint(obj);

            if (obj is Location)
            {
                if (LocationFull)
                {
                    displayHint.Intensity = StatusIntensity.Red;
                }
                else if (HighUserCount)
                {
                    displayHint.Intensity = StatusIntensity.Yellow;
                }
            }

            return displayHint;
        }

        /// <summary>
        /// For example, with CountValue 12 and LocationFull true, the "{0} (Full)" text is
        /// translated and then formatted with 12. High is shown only when Full is false.
        /// </summary>
        protected override string FormatStatus()
        {
            if (LocationFull)
            {
                return TS.TranslateFS("{0} (Full)", CountValue);
            }
            else if (HighUserCount)
            {
                return TS.TranslateFS("{0} (High)", CountValue);
            }

            return CountValue.ToString();
        }
    }

    [Union]
    [TypeId(EntityStateType.Floor)]
    public class FloorState : EntityState
    {
        public FloorState(long id)
            : base(id)
        { }

        public FloorState()
        { }

        /// <summary>
        /// The IRDescription texts on these members are what FormatStatus shows through
        /// EnumDescriptionTypeConverter.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum FloorAccessState
        {
            [IXLAVO.Util.Translation.IRDescription("Free")]
            Free,

            [IXLAVO.Util.Translation.IRDescription("Secure")]
            Secure
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum FloorForcedState
        {
            [IXLAVO.Util.Translation.IRDescription("Timed")]
            Timed,

            [IXLAVO.Util.Translation.IRDescription("Forced")]
            Forced,

            [IXLAVO.Util.Translation.IRDescription("Unexpected")]
            Unexpected,

            // A floor following its permission group's time period (020 SchindlerLiftService)
            Normal = Timed
        }

        protected override IXLAVO.Integriti.DbObjects.EntityStateType StateType
        {
            get { return IXLAVO.Integriti.DbObjects.EntityStateType.Floor; }
        }

        [IRDisplayName("Access State")]
        [Column]
        public FloorAccessState AccessState
        {
            get;
            set;
        }

        [IRDisplayName("Forced State")]
        [Column]
        public FloorForcedState ForcedState
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a fresh hint instead of adjusting the base one, and does not look at obj. Free
        /// gives Blue, or Red when Unexpected. Secure gives Green, or Yellow when Unexpected. An
        /// AccessState outside the two named members falls through to the base hint.
        /// </summary>
        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            switch (AccessState)
            {
                case FloorAccessState.Free:
                    return new StatusDisplayHint() { Intensity = ForcedState == FloorForcedState.Unexpected ? StatusIntensity.Red : StatusIntensity.Blue };


                case FloorAccessState.Secure:
                    return new StatusDisplayHint() { Intensity = ForcedState == FloorForcedState.Unexpected ? StatusIntensity.Yellow : StatusIntensity.Green };
            }

            return base.SummaryDisplayHint(obj);
        }

        protected override string FormatStatus()
        {
            // For example, Secure with Forced produces "Secure (Forced)".
            return EnumDescriptionTypeConverter.GetEnumDescription(AccessState) + " (" + EnumDescriptionTypeConverter.GetEnumDescription(ForcedState) + ")";
        }
    }
}
