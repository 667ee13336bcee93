using Integriti;
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using IXLAVO.Util;
using static IXLAVO.Integriti.DbObjects.CommsTask;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// This Object stores information on Skytunnel comms tasks.
	/// </summary>
	[Serializable]
	[Table]
	[TypeId( CommsTaskType.Skytunnel )]
	public partial class SkyTunnelCTProgramming : CommsTaskProgramming
	{
        public SkyTunnelCTProgramming() : base()
        {
        }
        /// <summary>
        /// This value must match the CommsTaskType given in the TypeId attribute on the class, so
        /// that the stored type and the runtime type name the same kind of task.
        /// </summary>
        public override CommsTaskType Type { get { return CommsTaskType.Skytunnel; } }

		/// <summary>
		/// Defaults for a newly created Skytunnel task are set here rather than in the constructor
		/// or in property initialisers.
		/// </summary>
		protected override void Preconstructor()
		{
			// The base class runs its own setup first, so every default below is applied after it;
			// a default set here for an inherited member would win over the base value.
			base.Preconstructor();
			// Both TCP option objects are marked Composition and stored through their own ID
			// columns. Each task therefore gets its own new instances rather than sharing one, and
			// the references are never null on a freshly built task even though these settings
			// only apply to older firmware.
			PrimaryTcpOptions = new TCPOptions();
			SecondaryTcpOptions = new TCPOptions();
			// The review filter is composed the same way, so each task owns a separate filter row.
			// Code that reads ReviewFilter on a new task can use it without a null check.
			ReviewFilter = new CTReviewFilter();
			// The prefix starts as an empty string rather than null, so adding it in front of each
			// client code on a new task yields just the client code itself. Client_Code and
			// SkyTunnelPassword are not set here and stay null until assigned.
			ClientCodePrefix = "";
			// An empty receiver ID means no receiver has been chosen yet. Because the value is
			// empty and not null, it can be written to its column and shown as blank.
			AlarmReceiverID = "";
            // One attempt per port is the starting value. The property is a byte, so any assigned
            // value must lie between 0 and 255.
            MaxReportingAttempts = 1;
		}
        
		/// <summary>
		/// This indicates the skytunnel receiver configured for this CT
		/// </summary>
		[IRDisplayName( "Alarm Receiver ID" )]
        [IRCategory( "Reporting" )]
		[Column]
		public String AlarmReceiverID { get; set; }

		/// <summary>
		/// Set for the Controller to send the event text associated with an event.
		/// </summary>
		[IRDisplayName( "Append Text" )]
		[Column]
	    [IRCategory("Options")]
	    public bool AppendText { get; set; }

		/// <summary>
        /// Set for the Controller to send the date and time when plotting the event using a CT.  The time will be sent independently of what time mode the event text plotting is using.
		/// </summary>
	    [Column]
	    [IRCategory("Options")]
	    [IRDisplayName( "Update Time" )]
	    public bool UpdateTime { get; set; }

		/// <summary>
		/// This is used for peer language messaging.  For messages being sent by this RR, this will send the associated alarm message ID to assist dialers looking ahead for events.  For messages II messages being received, this is the id of the review record.
		/// </summary>
        [IRCategory("Options")]
        [Column]
        [Visibility( Level = VisLevel.Hidden )]
        [IRDisplayName("Alarm Look Ahead")]
	    public bool AlarmLookAhead { get; set; }      

		/// <summary>
		/// Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported.  As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.
		/// </summary>
	    [IRCategory("Options")]        
        [IRDisplayName("General Open/Close")]
	    [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.")]
		[Column]
		public bool GeneralOC { get; set; }

		/// <summary>
		/// Defines if the C3K protocol will be used to send events to SkyTunnel.
		/// </summary>
		[IRCategory("Options")]        
        [IRDisplayName( "Irfast C3K" )]
		[Column]
		public bool IrfastC3K { get; set; }

        /// <summary>
        /// Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.
        /// </summary>
        [IRCategory("Options")]
        [Column]
        [IRDisplayName("Xmit Historic")]
        [IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.")]
        public bool XmitHistoric { get; set; }

		/// <summary>
		/// If peer review text is being sent, this will include the text 'Review from Controller' in the text.
		/// </summary>
        [IRCategory("Options")]
        [IRDisplayName("Xmit Review Source"), Column, IRDescription("When sending peer review text, include the prefix of Review from Controller...")]
		public bool XmitReviewSource { get; set; }

        /// <summary>
        ///     Defines how to map Region And Site to CID.
        /// </summary>
        [IRCategory("Reporting")]
        [Column]
        [IRDisplayName("Map")]
        public CIDMapType CidMap { get; set; }

        /// <summary>
        /// Determines the prefix for the account code sent when reporting events. This prefix will be added to each client code selected when performing sub-segmented reporting.
        /// </summary>
        [IRCategory("Reporting")]
        [IRDisplayName("Client Code Prefix")]
        [Column]        
        public String ClientCodePrefix { get; set; }

        /// <summary>
        /// Determines the account code sent when reporting events to the Central Station. 
        /// This is the default Client Code for this Comms Task which will be used if there is 
        /// no Client Code programmed in the Area in which the event to report has occurred.
        /// </summary>
		[IRCategory("Reporting")]
		[IRDisplayName("Client Code")]
		[Column]
        [IRDescription("Determines the account code sent when reporting events to the Central Station. \r\nThis is the default Client Code for this Comms Task which will be used if there is no Client Code programmed in the Area in which the event to report has occurred.")]
		public String Client_Code { get; set; }

		/// <summary>
		/// Determines the format in which events are reported.
		/// </summary>
        [IRDisplayName("Format")]
        [IRCategory("Reporting")]
	    [Column]
	    public DiallerFormat Format { get; set; }

		/// <summary>
		/// Used by the Review Filter to define which events will NOT be sent by this comms task.
		/// </summary>
		[Composition]
        [IRDescription( "Optional review filtering" )]
	    [IRDisplayName("Review Filter")]
        [IRCategory("Review Options")]
        [ManyToOne(ColumnName = "ReviewFilter_ID")]
		public CTReviewFilter ReviewFilter { get; set; }

		/// <summary>
		///     The Input associated with the Backup task coming online in the event the Primary task goes offline.
		/// </summary>
        [IRDisplayName( "Backup Input" ), ManyToOne( ColumnName = "BackupInput_ID" )]
        [IRDescription( "Select an Input to be used to indicate the status of the backup Comms task. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled." )]
		public Input BackupInput { get; set; }

		/// <summary>
		///     The Input associated with the Comms Task Fail virtual input, which is used for communication fail notification.
		/// </summary>
		[IRDescription( "Select an Input to be used to indicate a reporting failure. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled." )]
	    [IRDisplayName("Fail Input")]
	    [ManyToOne(ColumnName = "FailInput_ID")]
		public Input FailInput { get; set; }

		/// <summary>
		/// Defines how many reporting attempts (on each port) will be made before trying to report to the second port.
		/// </summary>
        [IRCategory("Reporting")]
	    [IRDisplayName("Max Reporting Attempts")]
	    [Column]
		public byte MaxReportingAttempts { get; set; }


		#region  Obsolete
       
		/// <summary>
		///     Do NOT use this column, this is merely placeholder to indicate that it is not safe to re use this column name,
		///     Integriti already had a column with the same name but used for a totally different thing, we have had to re use it because failure do to a bug.
		/// </summary>
        [Column(ColumnName = "ClientCode")]
		public uint ObsoleteClientCode { get; set; }

		/// <summary>
		/// The SkyTunnel password, for Controller Firmware 3.1 and older.
		/// </summary>
		[IRCategory("Obsolete")]
        [IRDisplayName("SkyTunnel Password")]
		[Column]
        [IRDescription("For Controller Firmware 3.1 and older.")]
		public String SkyTunnelPassword { get; set; }


		/// <summary>
		/// Set up the TCP options for the comms task.
		/// </summary>
        [ManyToOne(ColumnName = "Primary_TCP_Options_ID")]
        [IRDisplayName("Primary TCP Options")]
		[IRDescription("For Controller Firmware 3.1 and older. \nSet up the Primary TCP options for the Comms Task.")]
		[IRCategory("Obsolete")]
		[Composition]
		public TCPOptions PrimaryTcpOptions { get; set; }

		/// <summary>
		/// Set up the TCP options for the comms task.
		/// </summary>
		[IRDescription("For Controller Firmware 3.1 and older. \nSet up the Secondary TCP options for the Comms Task.")]
        [ManyToOne(ColumnName = "Secondary_TCP_Options_ID")]
		[IRDisplayName("Secondary TCP Options")]
		[IRCategory("Obsolete")]
		[Composition]
		public TCPOptions SecondaryTcpOptions { get; set; }
		#endregion
    }
}
