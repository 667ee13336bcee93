/*
 * Defines two enumerations nested in ProcessGroup, one for pin types and one for siren tones, with
 * a display label on each member and a type converter on each enum type.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using PostSharp.Aspects;
    using PostSharp.Aspects.Dependencies;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public partial class ProcessGroup
    {
        #region Enumerations

        /// <summary>
        /// Members take implicit values from 0, so Intruder is 3 and ConfirmedHoldup is 17;
        /// inserting or reordering members shifts the value of every later member.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum EnPinType
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("Fire")]
            Fire,
            [IRDescription("Holdup")]
            Holdup,
            /// <summary>
            /// The label differs from the member name, so the text users see and the identifier in
            /// code do not match here.
            /// </summary>
            [IRDescription("Unconfirmed Intruder")]
            Intruder,
            [IRDescription("Fault")]
            Fault,
            [IRDescription("Power")]
            Power,
            [IRDescription("Jam")]
            Jam,
            [IRDescription("Battery")]
            Battery,
            [IRDescription("Mask")]
            Mask,
            [IRDescription("Soak")]
            Soak,
            [IRDescription("Primary ATS")]
            Primats,
            [IRDescription("Secondary ATS")]
            Secats,
            [IRDescription("Tamper")]
            Tamper,
            [IRDescription("Soaking")]
            Soaking,
            [IRDescription("Open")]
            Open,
            [IRDescription("Isolate")]
            Isolate,
            [IRDescription("Confirmed Intruder")]
            ConfirmedIntruder,
            [IRDescription("Confirmed Holdup")]
            ConfirmedHoldup
        }

        /// <summary>
        /// The TypeConverter attribute makes TypeDescriptor-based code, such as property grids,
        /// convert values through EnumDescriptionTypeConverter instead of the default enum
        /// converter.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SirenTones
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("Bell")]
            SirenBell,
            [IRDescription("Sweep")]
            SirenSweep,
            [IRDescription("Fire")]
            SirenFire,
            [IRDescription("Evacuation")]
            SirenEvacuation,
            [IRDescription("Chirp: Arm Fail")]
            ChirpFail,
            [IRDescription("Chirp: Arm Success")]
            ChirpSuccess,
            /// <summary>
            /// Explicit numbering resumes at 10 after ChirpSuccess's implicit 6, leaving 7 to 9
            /// without a member; the label reads Exit Delay although the member is named Beep.
            /// </summary>
            [IRDescription("Exit Delay")]
            Beep = 10,
            [IRDescription("Warning")]
            Warn = 11,
            [IRDescription("Chirp: Beep")]
            ChirpBeep = 12,
            [IRDescription("Chirp: Double-Beep")]
            ChirpDoubleBeep = 13,
            /// <summary>
            /// Takes the implicit value 14, one past ChirpDoubleBeep's 13.
            /// </summary>
            [IRDescription("Siren DC (constant voltage)")]
            SirenDC
        }

        #endregion
    }

}
