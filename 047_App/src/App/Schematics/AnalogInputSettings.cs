using System;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// The settings of an analogue input.
    /// </summary>
    public class AnalogInputSettings
    {
        public InputType InputType { get; set; }

        public Calibration Calibration { get; set; }

        /// <summary>
        /// Hysteresis is one byte, so it ranges from 0 to 255.
        /// </summary>
        public byte AnalogHysteresis { get; set; }

        public TimeSpan LogInterval { get; set; }
    }
}
