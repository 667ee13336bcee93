using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.Xml.XPath;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Battery Test
        /// <summary>
        /// Gets or sets the number of battery test failures after which a battery test is terminated.
        /// </summary>
        [IRDisplayName("Battery Test Failure Limit"), Column, IRCategory("Battery Test"), IRDescription("Select battery test failure limit. When this number of battery test failures occur a 'Test All' or 'Test Serial' battery test will be terminated")]
        [RequiredFirmwareVersion("23.0")]
        public byte BatteryTestFailureLimit { get; set; }

        /// <summary>
        /// Gets or sets the battery test hour.
        /// </summary>
        /// <value>
        /// The time for the battery test in hours.
        /// </value>
        [IRDescription("Select the hour for battery test to start"), IRDisplayName("Battery Test Hour"), Column, IRCategory("Battery Test")]
        public byte BatteryTestHour { get; set; }
     
        /// <summary>
        /// Gets or sets the battery test minute.
        /// </summary>
        /// <value>
        /// The time for the battery test in minutes.
        /// </value>
        [IRDescription("Select the minute for battery test to start"), IRDisplayName("Battery Test Minute"), Column, IRCategory("Battery Test")]
        public byte BatteryTestMinute { get; set; }

         /// <summary>
         /// Gets or sets a value indicating whether general programming was received.
         /// </summary>
        [Column]
        public bool GeneralProgrammingReceived { get; set; }
        #endregion
        #region Time Report
        /// <summary>
        /// Gets or sets the time adjustment.
        /// </summary>
        [IRCategory("Time Report"), Column]
        public UInt16 TimeAdjustment { get; set; }

        /// <summary>
        /// Gets or sets the the report time.
        /// </summary>
        [Column, IRDisplayName("Hour of the Day")]
        [IRCategory("Time Report"), IRDescription(@"Program the Hour of the Day that the Periodic Test Report will be sent to the Monitoring Station. 
Note that the Time Report System Input must be assigned to an Area with an appropriate Process Group.")]
        public byte TimeReportHour { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Sun to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Sun to be included; otherwise, <c>false</c>.
        /// </value>
        [IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Sundays"), Column, IRCategory("Time Report"), IRDisplayName("Sunday")]
        public bool Sunday { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether mon to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if mon to be included; otherwise, <c>false</c>.
        /// </value>
        [IRCategory("Time Report"), Column, IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Mondays"), IRDisplayName("Monday")]
        public bool Monday { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether tue to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if tue to be included; otherwise, <c>false</c>.
        /// </value>
        [Column, IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Tuesdays"), IRCategory("Time Report"), IRDisplayName("Tuesday")]
        public bool Tuesday { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether wed to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if wed to be included; otherwise, <c>false</c>.
        /// </value>
        [IRCategory("Time Report"), Column, IRDisplayName("Wednesday"), IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Wednesdays")]
        public bool Wednesday { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether thurs to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if thurs to be included; otherwise, <c>false</c>.
        /// </value>
        [IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Thursdays"), IRDisplayName("Thursday"), Column, IRCategory("Time Report")]
        public bool Thursday { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether fri to be included.
        /// </summary>
        /// <value>
        ///   <c>true</c> if fri to be included; otherwise, <c>false</c>.
        /// </value>
        [IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Fridays"), Column, IRCategory("Time Report"), IRDisplayName("Friday")]
        public bool Friday { get; set; }
        #endregion

    }
}
