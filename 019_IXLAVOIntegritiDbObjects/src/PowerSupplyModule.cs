using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Settings of a LAN power supply module: inversion of its two auxiliary outputs, the attached
    /// slave count and the overcurrent limits. Each property is stored as a column and shown with
    /// its display name and description.
    /// </summary>
    [Serializable]
    [TypeId(EntityType.LANPowerSupply)]
    [Table]
    [EntityDisplayName("Ethernet Bridge", "Ethernet Bridges")]
    public class PowerSupplyModule : LANModuleBase
    {
        /// <summary>
        /// Binds the module to its controller under the given module number, via the base class.
        /// </summary>
        public PowerSupplyModule(Controller controller, int number) : base(controller, number) { }
        public PowerSupplyModule() { }
        /// <summary>
        /// Must report the same kind as the TypeId attribute and EntityType, so all three identify
        /// the module as LANPowerSupply.
        /// </summary>
        public override ModuleType ModuleType { get { return ModuleType.LANPowerSupply; } }
        protected override EntityType EntityType
        {
            get { return EntityType.LANPowerSupply; }
        }
        
        /// <summary>
        /// Invert the operation of Auxiliary 1.
        /// </summary>
        [Column(), IRDescription("Invert the operation of Auxiliary 1.")]
        [IRDisplayName("Invert Aux 1")]
        [IRCategory("Options")]
        public bool InvertAux1
        {
            get;
            set;
        }
        /// <summary>
        /// Invert the operation of Auxiliary 2.
        /// </summary>
        [Column(), IRDescription("Invert the operation of Auxiliary 2.")]
        [IRDisplayName("Invert Aux 2")]
        [IRCategory("Options")]
        public bool InvertAux2
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the number of Slave Modules connected to a Master LAN Ethernet Bridge Module.  Up to 3 Slave Modules can be connected. 
        /// The default setting of 0 indicates that no Slave Modules are connected and disables the Slave Fail System Input for this LAN Ethernet Module.
        /// </summary>
        [Column(), IRDescription("Specifies the number of Slave Modules connected to a Master LAN Ethernet Bridge Module.  Up to 3 Slave Modules can be connected. \r\nThe default setting of 0 indicates that no Slave Modules are connected and disables the Slave Fail System Input for this LAN Ethernet Module.")]
        [IRDisplayName("Number of Slaves")]
        public byte NumSlaves
        {
            // Nothing here enforces the limit of 3 slaves; any byte value can be stored. Zero
            // means no slaves and disables the Slave Fail input.
            get;
            set;
        }

        /// <summary>
        /// Specify the maximum current allowed from the Battery Charger circuit before Over-current System Input Alarms are activated. 
        /// The value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.
        /// </summary>
        [Column(), IRDescription("Specify the maximum current allowed from the Battery Charger circuit before Over-current System Input Alarms are activated. \r\nThe value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.")]
        [IRDisplayName("Battery Overcurrent (milli-amps)")]
        public ushort BatteryOvercurrent
        {
            // Stored in milliamps, not amps. For example, a 2.5 A limit is stored as 2500, and the
            // 9.9 A ceiling as 9900, which fits in a ushort. Zero turns off monitoring.
            get;
            set;
        }



        /// <summary>
        /// Specify the maximum current allowed from the Detector Supply circuit before Over-current System Input Alarms are activated. 
        /// The value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.
        /// </summary>
        [Column(), IRDescription("Specify the maximum current allowed from the Detector Supply circuit before Over-current System Input Alarms are activated. \r\nThe value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.")]
        [IRDisplayName("Detector Overcurrent (milli-amps)")]
        public ushort DetectorOvercurrent
        {
            // Same units and rules as BatteryOvercurrent: milliamps in 100 mA steps, with zero
            // turning off monitoring.
            get;
            set;
        }



        /// <summary>
        /// Specify the maximum current allowed to the Auxilliary circuit before Over-current System Input Alarms are activated. 
        /// The value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.
        /// </summary>
        [Column(), IRDescription("Specify the maximum current allowed to the Auxilliary circuit before Over-current System Input Alarms are activated. \r\nThe value is programmed in milliAmps, and can be set from 0.1A (100mA) to 9.9 Amps in 100mA increments.  A value of 00 means that the Over-current condition is not monitored.")]
        [IRDisplayName("Aux Overcurrent (milli-amps)")]
        public byte AuxOvercurrent
        {
            // Zero turns off overcurrent monitoring for the auxiliary circuit.
            get;
            set;
        }
    }
}
