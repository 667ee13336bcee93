/*
 * Holds the stored settings of a Securitel comms task. The class is mapped to a table and tagged
 * with the Securitel task type, and its Type property returns that same value. Preconstructor
 * first runs the base setup, then gives each new object its own serial interface and review
 * filter. The aux action and the two inputs are left null until they are assigned. Every property
 * reads and writes its backing field directly, with no validation or side effects.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.DbObjects {
    [IXLAVO.ORM.Mapping.Table()]
    [IXLAVO.ORM.Mapping.TypeId(IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskType.Securitel)]
    public class SecuritelCTProgramming : IXLAVO.Integriti.DbObjects.CommsTaskProgramming {
        private IXLAVO.Integriti.DbObjects.Rs232 _rs232;
        private IXLAVO.Integriti.DbObjects.Action _auxAction;
        private uint _hardID;
        private IXLAVO.Integriti.DbObjects.Input _onlineInput;
        private IXLAVO.Integriti.DbObjects.Input _backupInput;
        private bool _generalOC;
        private bool _dontReportAreaEvents;
        private bool _dontReportInputEvents;
        private IXLAVO.Integriti.DbObjects.CTReviewFilter _reviewFilter;
        public SecuritelCTProgramming() {
        }
        /// <summary>
        /// Returns the same enum value named in the TypeId attribute on the class, so the type an
        /// instance reports matches the one it is mapped under.
        /// </summary>
        public override IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskType Type {
            get {
                return IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskType.Securitel;
            }
        }
        /// <summary>
        /// The base setup runs first, then Rs232 and ReviewFilter are created through their
        /// setters. A new object therefore starts with both non-null, and a caller can fill in
        /// their fields without creating them.
        /// </summary>
        protected override void Preconstructor() {
            base.Preconstructor();
            Rs232 = new IXLAVO.Integriti.DbObjects.Rs232();
            ReviewFilter = new IXLAVO.Integriti.DbObjects.CTReviewFilter();
        }
        /// <summary>
        /// Stored through the SerialInterface_ID column, marked as a composition part, and given an
        /// auto-expanding visibility level.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="SerialInterface_ID")]
        [IRDisplayName("RS-232 Serial Interface")]
        [IRDescription("Select the Port that the Modem is connected to.")]
        [Composition()]
        [IRCategory("Connectivity")]
        public IXLAVO.Integriti.DbObjects.Rs232 Rs232 {
            get {
                return _rs232;
            }
            set {
                _rs232 = value;
            }
        }
        /// <summary>
        /// Marked as a composition like Rs232, but Preconstructor does not create it, so it stays
        /// null until a caller sets one.
        /// </summary>
        [IRDisplayName("Aux Action")]
        [IRDescription("Selects the system Entity to be controlled by the Securitel Command-back Auxiliary.")]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="AuxAction_ID")]
        [Composition()]
        public IXLAVO.Integriti.DbObjects.Action AuxAction {
            get {
                return _auxAction;
            }
            set {
                _auxAction = value;
            }
        }
        /// <summary>
        /// Kept as an unsigned column value. The description gives the range as hex 0001 to FFFF,
        /// but the setter stores whatever value it is given.
        /// </summary>
        [IRDisplayName("Hard ID")]
        [IRDescription("Sets the Securitel Hard ID to be used for this Comms Task.  The Hard ID is the Securitel equivalent to the client code used in other formats and is programmable in HEX from 0001 to FFFF.  The Hard ID is provided by the Central Monitoring Station.")]
        [IXLAVO.ORM.Mapping.Column()]
        public uint HardID {
            get {
                return _hardID;
            }
            set {
                _hardID = value;
            }
        }
        /// <summary>
        /// Has no Composition attribute, unlike Rs232 and ReviewFilter, so it is a plain
        /// many-to-one link stored in SecTelOnlineInput_ID. It is null until assigned.
        /// </summary>
        [IRDisplayName("Online Input")]
        [IRDescription("Select an Input to be used to monitor the Online status of the Securitel Comms Task communications link. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the \u201cIgnore Physical\u201d option enabled.")]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="SecTelOnlineInput_ID")]
        public IXLAVO.Integriti.DbObjects.Input OnlineInput {
            get {
                return _onlineInput;
            }
            set {
                _onlineInput = value;
            }
        }
        /// <summary>
        /// Also a plain many-to-one link, stored in SecTelBackupInput_ID and null until assigned.
        /// </summary>
        [IRDisplayName("Backup Input")]
        [IRDescription("Select an Input to be used to indicate that status of the Backup Comms Task. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the \u201cIgnore Physical\u201d option enabled.")]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="SecTelBackupInput_ID")]
        public IXLAVO.Integriti.DbObjects.Input BackupInput {
            get {
                return _backupInput;
            }
            set {
                _backupInput = value;
            }
        }
        /// <summary>
        /// A boolean column in the Options category. The described general open and close behaviour
        /// is not computed in this class.
        /// </summary>
        [IRDisplayName("General Open/Close")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the \'General Open/Close\' set.")]
        [IRCategory("Options")]
        public bool GeneralOC {
            get {
                return _generalOC;
            }
            set {
                _generalOC = value;
            }
        }
        /// <summary>
        /// Negative flag: true suppresses Area Open/Close events, and the default false leaves them
        /// reported.
        /// </summary>
        [IRDescription("Area Open/Close events will not be sent by this Comms Task.")]
        [IRDisplayName("Dont Report Area Events")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRCategory("Options")]
        public bool DontReportAreaEvents {
            get {
                return _dontReportAreaEvents;
            }
            set {
                _dontReportAreaEvents = value;
            }
        }
        /// <summary>
        /// Negative flag like DontReportAreaEvents: true suppresses Input events, and false leaves
        /// them reported.
        /// </summary>
        [IRDescription("Input Events will not be sent by this Comms Task.")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRDisplayName("Dont Report Input Events")]
        [IRCategory("Options")]
        public bool DontReportInputEvents {
            get {
                return _dontReportInputEvents;
            }
            set {
                _dontReportInputEvents = value;
            }
        }
        /// <summary>
        /// A composition part stored through ReviewFilter_ID. Preconstructor fills it with a new
        /// CTReviewFilter, so it is non-null unless a caller later sets it to null.
        /// </summary>
        [IRDescription("Optional review filtering")]
        [IRDisplayName("Review Filter")]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="ReviewFilter_ID")]
        [IRCategory("Review Options")]
        [Composition()]
        public IXLAVO.Integriti.DbObjects.CTReviewFilter ReviewFilter {
            get {
                return _reviewFilter;
            }
            set {
                _reviewFilter = value;
            }
        }
    }
}
