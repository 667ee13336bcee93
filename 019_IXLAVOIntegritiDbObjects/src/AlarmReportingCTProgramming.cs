/*
 * Declares the persisted, user-editable settings of an alarm reporting comms task, tied to that
 * task type through the TypeId attribute and mapped to a table through the ORM attributes. Each
 * property pairs storage mapping (Column, ManyToOne) with the category, display name and
 * description shown in the property editor, and some also carry a minimum firmware version.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[TypeId(CommsTask.CommsTaskType.AlarmReporting)]
	[Table]
	public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
	{
        #region Properties
            #region Main Config
			[IRCategory("Config")]
			[IRDisplayName("Alarm Protocol")]
			[IRDescription("")]
			[Column()]
			public CommsTask.AlarmReportingProtocol AlarmProtocol { get; set; }

            #endregion //Main Config

            #region FACS Related Properties
            /// <summary>
            /// Not stored inline: the serial settings are a separate Rs232 row reached through the
            /// SerialInterface_ID column and marked as a composition of this task.
            /// </summary>
            [IRCategory("Config")]
            [IRDisplayName("RS-232")]
            [IRDescription("The UART comms parameters")]
            [Composition()]
            [ManyToOne(ColumnName = "SerialInterface_ID")]
            public Rs232 Rs232 { get; set; }

            /// <summary>
            /// Users see the CSL DualCom name while the property and enum keep the WebWayOne name,
            /// which the description explains.
            /// </summary>
            [IRCategory("Config")]
            [IRDisplayName("CSL DualCom Reporting Format")]
            [IRDescription("Select the CSL DualCom reporting format.\nNote this was formally called 'Web Way One'")]
            [Column()]
            public CommsTask.AlarmReportingWebWayOneFormat WebWayOneFormat { get; set; }

            [IRCategory("Config")]
            [IRDisplayName("BRAROZO Reporting Format")]
            [IRDescription("Select the BRAROZO reporting format")]
            [Column()]
            public CommsTask.AlarmReportingBrarozoFormat BrarozoFormat { get; set; }

            /// <summary>
            /// Has no IRDisplayName, unlike its neighbours, and needs firmware 23.1, later than the
            /// 23.0 required by SendRTC and SendASCII.
            /// </summary>
            [IRCategory("Config")]
            [IRDescription("Set the CSV IP reporting format")]
            [Column(), RequiredFirmwareVersion("23.1")]
            public CommsTask.CsvReportingFormat CSVReportingFormat { get; set; }

            [IRCategory("Config")]
            [IRDisplayName("Alarm Reporting Format")]
            [IRDescription("Select the SIA IP alarm reporting format")]
            [Column()]
            public CommsTask.SiaIpReportingFormat SIAIPReportingFormat { get; set; }
            #endregion

            #region Config: SIA
            /// <summary>
            /// A byte, so values run from 0 to 255 minutes; 0 does not disable the timeout but
            /// stands for the 2-minute default, per the description. It is grouped under Options
            /// rather than Config.
            /// </summary>
            [IRCategory("Options")]            
            [IRDisplayName("Report Timeout Minutes")]
            [IRDescription("When any alarm is undeliverable for this number of minutes, ALL outstanding alarms are discarded.\n0 = Use default value (2 minutes)")]
            [Column()]
            public byte ReportTimeoutMinutes { get; set; }
            #endregion


            #region Contact ID Properties
            [IRCategory("Config")]
            [IRDisplayName("Contact ID Map")]
            [IRDescription("Select Contact ID Mapping for this Comms Task. \r\nDetermines which zones are uniquely reported.")]
            [Column()]
            public CommsTask.CIDMapType CidMap { get; set; }

            /// <summary>
            /// Requires firmware 23.0 or later, as does SendASCII below.
            /// </summary>
            [IRCategory("Config")]
            [IRDisplayName("Send RTC")]
            [IRDescription("Send real time clock modifier")]
            [Column(), RequiredFirmwareVersion("23.0")]
            public bool SendRTC { get; set; }

            [IRCategory("Config")]
            [IRDisplayName("Send ASCII")]
            [IRDescription("Send ASCII block")]
            [Column(), RequiredFirmwareVersion("23.0")]
            public bool SendASCII { get; set; }
        #endregion


        #endregion
    }
}
