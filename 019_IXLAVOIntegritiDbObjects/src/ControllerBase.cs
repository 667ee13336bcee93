using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Controllers;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    ///   This class can be used to retrieve data about a Physical Controller.
    /// </summary>
    [Serializable]
    [Table(Name = "Controller"), Audit]
    [EntityDisplayName("Controller", "Controllers")]
    public abstract class ControllerBase : IntegritiObject, IEquatable<ControllerBase>
    {
        private int m_id;
        protected abstract ControllerType Type { get; }

        public ControllerBase()
        {
        }

        /// <summary>
        /// The number passed in is rewritten by SetControllerTypeInID, so ID may differ from
        /// baseId.
        /// </summary>
        public ControllerBase(int baseId)
        {
            // The ControllerType is read from the subclass inside the base constructor, so an
            // override of Type must not depend on fields set in the subclass's own constructor.
            // The caller's number is then masked to 15 bits and the third-party bit is added.
            ID = SetControllerTypeInID(baseId, ControllerType);
        }

        #region Database ID

        /// <summary>
        /// A unique number assigned to this Controller by the Administrator.
        ///
        /// Valid Integriti addresses are 0 - 32767 and 32768-65535 for THR addresses
        /// </summary>
        [IXLAVO.ORM.Mapping.PrimaryKey]
        [IRDisplayName("Database ID"), IRDescription("The ID of this object in the database.")]
        [ReadOnly(true), Visibility(VisLevel.InPropertyGrid_Hidden)]
        public int ID
        {
            get => m_id;
            set
            {
                // Assigning the current value again returns before the IsNew check, so a saved
                // object can be given its own ID without throwing.
                if (m_id.Equals(value))
                    return;
                // The primary key may only change before the object is first saved.
                if (!IsNew())
                    throw new PrimaryKeyChangeException();

                var newControllerTypeIsIntegriti = IsControllerIntegritiController(value);
                var origIsIntegriti = ControllerType == ControllerType.IntegritiController;

                // The new ID must stay on the same side of bit 15 as this instance's
                // ControllerType. An Integriti subclass cannot take a third-party ID, and the
                // reverse also holds.
                if (newControllerTypeIsIntegriti != origIsIntegriti)
                {
                    var origName = origIsIntegriti ? "Integriti Controller" : "Third Party Controller";
                    var newName = newControllerTypeIsIntegriti ? "Integriti Controller" : "Third Party Controller";
                    throw new InvalidIdentityException("Invalid Controller Type. Expected '" + origName + "' got '" + newName + "'");
                }
                
                m_id = value;

            }
        }

        /// <summary>
        /// Number 0 of either pool (Integriti or third-party) belongs to no real controller.
        /// </summary>
        public static bool IsReservedID(int id)
        {
            return (id & 0x7FFF) == 0;
        }

        public static bool IsControllerIntegritiController(int id)
        {
            // Reads every bit from 15 upward, so only ids 0 to 32767 count as Integriti. For
            // example, 32773 >> 15 = 1, so it is third-party. A negative id also gives a non-zero
            // result here.
            var controllerType = (id >> 15) & 0xffff;
            return controllerType == 0;
        }

        /// <summary>
        /// Get a new insatnce of ControllerBase based on the type of controller it should be 
        /// </summary>
        /// <param name="type">Selected Type of Controller</param>
        /// <param name="number">Id of the Controller</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static ControllerBase GetNewController(ControllerType type, int number)
        {
            // Each ControllerType maps to exactly one subclass. New types must be added here and
            // in GetTypeFromControllerType, otherwise both throw.
            switch (type)
            {
                case ControllerType.IntegritiController:
                    return new Controller(number);
                case ControllerType.SaltoController:
                    return new SaltoController(number);
                case ControllerType.DormakabaController:
                    return new DormakabaController(number);
                case ControllerType.Veldadex1KController:
                    return new Veldadex1KController(number);
                case ControllerType.InceptionController:
                    return new InceptionController(number);
                case ControllerType.SchindlerController:
                    return new SchindlerController(number);
                default:
                    throw new Exception($"Unable to create Controller: Selected Controller type ({type}) not supported.");
            }
        }

        /// <summary>
        /// Get the corresponding Type based on the ControllerType
        /// </summary>
        /// <param name="cType">Selected ControllerType</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static Type GetTypeFromControllerType(ControllerType cType)
        {
            switch (cType)
            {
                case ControllerType.IntegritiController:
                    return typeof(Controller);
                case ControllerType.SaltoController:
                    return typeof(SaltoController);
                case ControllerType.DormakabaController:
                    return typeof(DormakabaController);
                case ControllerType.Veldadex1KController:
                    return typeof(Veldadex1KController);
                case ControllerType.InceptionController:
                    return typeof(InceptionController);
                case ControllerType.SchindlerController:
                    return typeof(SchindlerController);
                default:
                    throw new Exception($"The ControllerType '{cType}' does not have a type implemented in GetTypeFromControllerType");
            }
        }

        /// <summary>
        /// set the ControllerType in the ID of the object 
        /// </summary>
        /// <param name="id">Int id</param>
        /// <param name="controllerType">Int Controller Type</param>
        /// <returns></returns>
        public static int SetControllerTypeInID(int id, ControllerType controllerType)
        {
            // Only the low 15 bits of id are kept, and bit 15 is set for any type whose numeric
            // value is above zero. For example, 5 with a third-party type gives 5 | 32768 = 32773,
            // and 40000 with a zero-valued type gives 40000 & 0x7FFF = 7232.
            return (id & 0x7FFF) | ((((int)controllerType > 0) ? 1 : 0) << 15);
        }

        #endregion Database ID

        public override string ToString()
        {
            // Returns an empty string rather than null when no name is set.
            return Name ?? "";
        }

        [IRDisplayName("Controller Type")]
        [ProjectedColumn(NotInSelect = true, RawSQL = "Controller.TypeID")]
        public ControllerType ControllerType => Type;

        private Actor m_actor;
        [Composition]
        [ManyToOne(ColumnName = "ControllerActor_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public Actor Actor
        {
            get => m_actor;
            set => m_actor = value;
        }

        #region Basic Details

        /// <summary>
        /// Optional name of up to 32 characters in length which can be used to describe the location and/or purpose of the Controller.
        /// </summary>
        [IRCategory("Basic Details")]
        [IRDisplayName("Name")]
        [IRDescription("A name of up to 32 characters in length.  Use this feature to describe the location and/or purpose of the Module.")]
        public override string Name
        {
            get => base.Name;
            set
            {
                base.Name = value;
                // The Actor's name is kept in step with the controller name, except while loading,
                // so that reading a row does not change the Actor.
                if (Actor != null && !IsLoading())
                {
                    Actor.Name = value;
                }
            }
        }

        private string m_shortName;
        /// <summary>
        /// Up to 3 letters or digits that uniquely identify this Controller.
        /// </summary>
        [IRCategory("Basic Details")]
        [IRDisplayName("Short Name")]
        [IRDescription("3 Letters that uniquely identify this Controller.\nThese letters are used to prefix the ID (Address) of all partitioned items.")]
        [Column(FieldLength = 10), StringLength(3)]
        public string ShortName
        {
            get => m_shortName;
            set
            {
                // Null is accepted. Otherwise every character must be a letter or digit, and an
                // empty string passes. The three-character limit comes from the StringLength
                // attribute, not from this check.
                if (value != null)
                {
                    if (value.Any(c => !char.IsLetterOrDigit(c)))
                        throw new ArgumentException(TS.Translate($"Short Name value cannot be '{value}'"));
                }
                m_shortName = value;
            }
        }


        /// <summary>
        /// Site-Specific integer uniquely identifying a Partition within the site.
        /// </summary>
        public ushort PartitionID => (ushort)(Site?.PartitionID ?? 0);

        private ControllerStateBase m_state;
        /// <summary>
        /// Get or set the current Operational state of the Controller.
        /// </summary>
        [IRDisplayName("State"), OneToOne(Inverse = true), Visibility(VisLevel.Hidden)]
        public ControllerStateBase State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// The timeout in milliseconds that the Controller should wait between communications before determining the outstation to be offline
        /// </summary>
        private int m_heartbeatTimeoutMSecs;
        [IRCategory("Connectivity"), IRDisplayName("Connection Timeout"), Column, IRDescription("Specified in milliseconds.  The connection will be closed if this controller does not send at least one packet for longer that this time")]
        public virtual int HeartbeatTimeoutMSecs
        {
            get => m_heartbeatTimeoutMSecs;
            set => m_heartbeatTimeoutMSecs = value;
        }

        /// <summary>
        /// Timezone of the controller in an invariant format
        /// </summary>
        string m_timeZoneSerialized;
        [Column()]
        public string TimeZoneSerialized
        {
            get => m_timeZoneSerialized;
            set => m_timeZoneSerialized = value;
        }
        private TimeZoneInfo m_timeZoneInfo;
        /// <summary>
        /// Timezone of the Controller
        /// </summary>
        [IRCategory("Synchronisation"), IRDisplayName("Time Zone"), IRDescription("The time zone of the Controller."),FilterableInUI(false)]
        public TimeZoneInfo TimeZone
        {
            get
            {
                // A blank serialized value always yields the local time zone, which is not cached
                // in m_timeZoneInfo.
                if (string.IsNullOrWhiteSpace(TimeZoneSerialized))
                    return TimeZoneInfo.Local;

                // Once a zone is cached, it is returned without parsing TimeZoneSerialized again.
                if (m_timeZoneInfo != null)
                    return m_timeZoneInfo;

                // A string that cannot be parsed falls back to the local zone, and that zone is
                // cached, so the failed parse is not retried.
                try
                {
                    m_timeZoneInfo = TimeZoneInfo.FromSerializedString(TimeZoneSerialized);
                }
                catch (Exception)
                {
                    m_timeZoneInfo = TimeZoneInfo.Local;
                    return m_timeZoneInfo;
                }

                return m_timeZoneInfo;
            }
            set
            {
                m_timeZoneInfo = value;
                // The cached zone and its serialized column are set together so the stored value
                // matches what the getter returns.
                TimeZoneSerialized = value.ToSerializedString();


            }
        }
        #endregion Basic Details

        #region Preconstructor, Actor Initialising

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Every controller starts with its own ControllerActor. The ManyToOne mapping cascades
            // deletes and updates to it.
            Actor = new ControllerActor();
        }

        #endregion Preconstructor, Actor Initialising

        #region IEquatable Members

        public bool Equals(ControllerBase other)
        {
            // Equality uses only ID, so two instances with the same ID are equal whatever their
            // other fields.
            return other != null && ID == other.ID;
        }

        #endregion IEquatable Members
    }
}
