/*
 * Defines a stored Modbus automation programming record: it marks itself as the Modbus kind and
 * holds the point type, virtual-module mapping type, slave and data addresses, mapped point count
 * and register-state bit offset. Each setting carries a Column attribute plus display name and
 * description text, and both enums show their description text through
 * EnumDescriptionTypeConverter.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Quavotra.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(AutomationPrimitive.AutomationType.Modbus)]
    [Table]
    public class ModBusAutomationPrimitiveProgramming : AutomationProgramming
    {
        public ModBusAutomationPrimitiveProgramming()
            : base()
        { }

        /// <summary>
        /// Returns the same kind that the TypeId attribute on the class names, so the two must be
        /// changed together.
        /// </summary>
        public override AutomationPrimitive.AutomationType Type => AutomationPrimitive.AutomationType.Modbus;

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ModuleMappingTypes
        {
            [IRDescription("(None)")]
            None,

            [IRDescription("Inputs")]
            Inputs,

            [IRDescription("Auxiliaries")]
            Auxes
        }

        /// <summary>
        /// The bracketed digits follow the Modbus register table prefixes: 0 for coils, 1 for
        /// discrete inputs, 3 for input registers and 4 for holding registers.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum PointTypes
        {
            [IRDescription("(None)")]
            None,

            [IRDescription("Coil [0]")]
            Coil,

            [IRDescription("Discrete Input [1]")]
            DiscreteInput,

            [IRDescription("Input Register [3]")]
            InputRegister,

            [IRDescription("Holding Register [4]")]
            HoldingRegister,

            [IRDescription("Input Register State [3]")]
            InputRegisterState,

            [IRDescription("Holding Register State [4]")]
            HoldingRegisterState,

            [IRDescription("Honeywell FP Input Register")]
            HoneyWellFpInputRegister,

            [IRDescription("Honeywell FP Holding Register")]
            HoneyWellFpHoldingRegister
        }

        [Column]
        [IRDisplayName("Type")]
        [IRDescription("The type of this point in the ModBus system")]
        public PointTypes PointType { get; set; }

        [IRDescription("When connected to a virtual module, these types will be mapped")]
        [IRDisplayName("Mapping Type")]
        [Column]
        public ModuleMappingTypes ModuleMappingType
        {
            get; set;
        }

        [IRDescription("The identifying number of the module that hosts this entity in the other system")]
        [IRDisplayName("Slave Address")]
        [Column]
        public byte SlaveAddress { get; set; }

        [IRDescription("The identifying number of this entity in the other system")]
        [Column]
        [IRDisplayName("Data Address")]
        public int DataAddress { get; set; }

        [IRDisplayName("Number of Mapped Points")]
        [Column]
        public byte NumMappedPoints { get; set; }

        [IRDisplayName("Register State Bit Offset")]
        [Column]
        [IRDescription("Specifies which bit in the register is used as the boolean 'state'.  This number is zero based [ie 0-15]")]
        public byte RegisterStateBitOffset { get; set; }

        /// <summary>
        /// Adds no setup of its own and only runs the base class step.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
        }
    }
}
