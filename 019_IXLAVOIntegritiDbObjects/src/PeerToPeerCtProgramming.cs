/*
 * Maps peer-to-peer comms task programming to a database table through ORM attributes, adding
 * reporting settings to the shared CommsTaskProgramming base. The class attribute TypeId and the
 * Type override both name CommsTaskType.PeerToPeer, so the two should be kept in step. When
 * Preconstructor runs, it does the base setup and then attaches a new review filter. Backup and
 * fail inputs are references to Input records held by ID columns.
 */
using System;

using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using static IXLAVO.Integriti.DbObjects.CommsTask;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(CommsTaskType.PeerToPeer)]
	[Table]
	public partial class PeerToPeerCTProgramming : CommsTaskProgramming
    {
        public PeerToPeerCTProgramming()
            : base() { }

        /// <summary>
        /// Returns a constant that matches the TypeId attribute on the class rather than reading
        /// any stored value.
        /// </summary>
        public override CommsTaskType Type { get { return CommsTaskType.PeerToPeer; } }

        protected override void Preconstructor()
        {
            // Keeps the inherited initialisation before this class adds its own state.
            base.Preconstructor();

            // Creates the filter up front so a new record already holds a non-null review filter
            // object.
            ReviewFilter = new CTReviewFilter();
        }

        [Column]
        [IRDisplayName("Client Code")]
        [IRDescription("Determines the account code sent when reporting events to the Central Station. \r\nThis is the default Client Code for this Comms Task which will be used if there is no Client Code programmed in the Area in which the event to report has occurred.")]
        public string ClientCode { get; set; }

        /// <summary>
        /// Stored as a plain integer column, not a ManyToOne link, so it is not resolved to another
        /// record.
        /// </summary>
        [Column]
        [IRDisplayName("Destination Controller ID")]
        [IRDescription("The ID of the destination controller (Peer-to-Peer ID in Controller Module properties)")]
        public int DestinationController { get; set; }

        [Column]
        [IRDisplayName("General Open/Close")]
        [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.")]
        public bool OpenClose { get; set; }

        [Column]
        [IRDisplayName("Xmit Historic")]
        [IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.")]
        public bool XmitHistoric { get; set; }

        /// <summary>
        /// Marked as a composition, unlike BackupInput and FailInput below, which carry no such
        /// marker. It is kept through the ReviewFilter_ID column.
        /// </summary>
        [ManyToOne(ColumnName = "ReviewFilter_ID"), Composition]
        [IRDisplayName("Review Filter")]
        [IRDescription("Optional review filtering")]
        public CTReviewFilter ReviewFilter { get; set; }

        [ManyToOne(ColumnName = "BackupInput_ID")]
        [IRDisplayName("Backup Input")]
        [IRDescription("Select an Input to be used to indicate the status of the backup comms task. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        public Input BackupInput { get; set; }

        [ManyToOne(ColumnName = "FailInput_ID")]
        [IRDisplayName("Fail Input")]
        [IRDescription("Select an Input to be used to indicate a per reporting failure. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        public Input FailInput { get; set; }
    }
}
