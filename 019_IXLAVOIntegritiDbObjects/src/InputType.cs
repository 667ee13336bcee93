using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the input type 
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum InputType
    {
        /// <summary>
        /// The inputs are discrete inputs - e.g. open or closed.
        /// </summary>
        [IRDescription("Normal")]
        Normal = 0,

        /// <summary>
        /// The inputs return an analog value representing state.
        /// </summary>
        [IRDescription("Analog")]
        Analog = 1,

        //the inputs count up when selected
        /// <summary>
        /// This input will count up (in the <see cref="Input.Count"/> field).
        /// </summary>
        [IRDescription("Count Up")]
        CountUp = 2,

        /// <summary>
        /// This input will count down (in the <see cref="Input.Count"/> field).
        /// </summary>
        [IRDescription("Count Down")]
        CountDown = 3,

        //the inputs count up when previous input is selected
        /// <summary>
        /// The previous input will <see cref="CountUp"/>
        /// </summary>
        [IRDescription("Previous Input Count Up")]
        CountUpPrev = 4,

        /// <summary>
        /// The previous input will <see cref="CountDown"/>
        /// </summary>
        [IRDescription("Previous Input Count Down")]
        CountDownPrev = 5,

        // Input types the client's analog settings form names
        Disabled = 6,
        DigitalMomentaryClosed = 7
    }
}
