/*
 * Abstract base for stored entities tied to one point on a controller module. It packs the module
 * type, module number and point number into the inherited Subkey integer using bit shifts.
 * Assigning a controller also sets Partition to that controller's ID. One constructor takes an
 * existing LAN module and copies its controller, type and number. The other first creates that
 * module through EntityManager, then hands it to the first. ValidateBeforeSave rejects zero
 * numbers, ModuleType.None and a missing controller, and Site is always read from the controller.
 */
using System;
using System.ComponentModel;
using Integriti.Aspects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [InterceptCriteria( typeof( SiteCriteriaRewriter ),ApplyToSubclasses=true )]
    [Union]
    public abstract class ModuleEntity : Entity, IControllerEntity
    {
        private ControllerBase m_controller;

        public ModuleEntity()
        {
        }

        /// <summary>
        /// Looks up the entity type registered for moduleType, creates it with the controller and
        /// module number, and then chains to the LANModuleBase constructor to copy the values back.
        /// </summary>
        public ModuleEntity( Controller controller, ModuleType moduleType, byte moduleNumber, byte pointNumber )
            : this ((LANModuleBase)EntityManager.CreateInstance(EntityManager.GetEntityInfo(moduleType).EntityType, controller, moduleNumber), pointNumber)
        {
        }

        public ModuleEntity(LANModuleBase module, byte pointNumber)
        {
            // Goes through the Controller setter, so Partition takes the module's controller ID.
            Controller = module.Controller;
            LANModule = module;
            ModuleType = module.ModuleType;
            this.ModuleNumber = (byte)module.Number;
            this.PointNumber = pointNumber;
        }

        [ManyToOne(ColumnName = "Controller_ID", CascadeDelete = CascadeType.None, CascadeUpdate = CascadeType.None)]
        [DelayLoad(false)]
        [IRDisplayName("Controller")]
        public ControllerBase Controller
        {
            get
            {
                return m_controller;
            }
            set
            {
                // A null controller clears the reference but leaves the previous Partition
                // unchanged.
                if( value != null )
                    Partition = value.ID;

                m_controller = value;
            }
        }

        public int ControllerID
        {
            get
            {
                // Derived from the entity's ID through NaturalKey, not from the Controller
                // reference, so it can differ if the two are set separately.
                return NaturalKey.GetPartitionOrControllerID( ID );
            }
        }

        [Column]
        public ModuleType ModuleType
        {
            get
            {
                return (ModuleType)GetModuleType( Subkey );
            }
            set
            {
                Subkey = SetModuleType( Subkey, (byte)value );
            }
        }

        [Column]
        public byte ModuleNumber
        {
            get
            {
                return GetModuleNumber( Subkey );
            }
            set
            {
                Subkey = SetModuleNumber( Subkey, value );
            }
        }

        [Column]
        public byte PointNumber
        {
            get
            {
                return GetPointNumber(Subkey);
            }
            set
            {
                Subkey = SetPointNumber(Subkey, value);
            }
        }

        /// <summary>
        /// Subkey layout: bits 24–31 hold the module type, 16–23 the module number and 0–7 the
        /// point number. Bits 8–15 are left alone by every helper. For example, type 3, module 5,
        /// point 7 gives 0x03050007.
        /// </summary>
        private static byte GetModuleType( int subkey )
        {
            // Subkey is a signed int, so a type of 128 or more makes it negative and the right
            // shift sign-extends. The 0xFF mask removes those extra bits.
            return (byte)((subkey >> 24) & 0xFF);
        }

        private static byte GetModuleNumber( int subkey )
        {
            return (byte)((subkey >> 16) & 0xFF);
        }

        private static byte GetPointNumber( int subkey )
        {
            return (byte)(subkey & 0xFF);
        }

        private static int SetModuleType( int subkey, byte value )
        {
            return (subkey & 0x00FFFFFF) | (value << 24);
        }

        private static int SetModuleNumber( int subkey, byte value )
        {
            // Clears only bits 16–23 before inserting the new module number, so the type and point
            // bytes survive.
            return (subkey & ~0x00FF0000) | (value << 16);
        }

        private static int SetPointNumber( int subkey, byte value )
        {
            return (subkey & ~0xFF) | value;
        }

        protected override void ValidateBeforeSave()
        {
            // Base checks run first, so their failures surface before these identity checks.
            base.ValidateBeforeSave();

            if( ModuleNumber == 0 )
                throw new InvalidIdentityException( string.Format( "Property '{0}' of Type '{1}' Cannot be 0", nameof(ModuleNumber), GetType().Name ) );

            if( PointNumber == 0 )
                throw new InvalidIdentityException( string.Format( "Property '{0}' of Type '{1}' Cannot be 0", nameof(PointNumber), GetType().Name ) );

            if( ModuleType == ModuleType.None )
                throw new InvalidIdentityException( string.Format( "Property '{0}' of Type '{1}' Cannot be null", nameof(ModuleType), GetType().Name, ModuleType.None ) );

            if( Controller == null )
                throw new InvalidIdentityException( string.Format( "Property '{0}' of Type '{1}' Cannot be null", nameof(Controller), GetType().Name ) );
        }

        [ReadOnly(true)]
        public override SiteKeyword Site
        {
            get
            {
                // With no controller there is no site, and null is returned.
                if( Controller == null )
                    return null;

                return Controller.Site;
            }
            // Assigned values are discarded, since Site always follows Controller.
            set
            {
             }
        }

        [ManyToOne(ColumnName = "LANModuleBase_ID", NotEnforced = true)]
        [Visibility(VisLevel.InGrid)]
        [IRDisplayName("LAN Module")]
        public LANModuleBase LANModule { get; set; }
        
    }
}
