/*
 * Defines a controller-owned automation point whose type and programming object are kept in step.
 * Setting AutoType builds a matching programming object through CreateProgramming, and setting
 * Programming copies that object's type back into AutoType, so each setter calls the other. The
 * loop settles once the incoming value equals the stored type, because the AutoType setter does
 * nothing on an unchanged value. Programming is mapped as a composition whose delete and update
 * cascade.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Quavotra.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(EntityType.AutomationPrimitive)]
    [EntityDisplayName("Automation Point", "Automation Points")]
    public class AutomationPrimitive : ControllerEntity
    {
        private AutomationProgramming m_programming;
        private AutomationType m_auType;

        public AutomationPrimitive(Controller controller, int number) : base(controller, number)
        {
        }

        public AutomationPrimitive()
        {
        }

        protected override EntityType EntityType => EntityType.AutomationPrimitive;

        [IRCategory("Details")]
        [Composition]
        [ManyToOne(ColumnName = "AutomationProgramming_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IRDisplayName("Programming")]
        public AutomationProgramming Programming
        {
            get { return m_programming; }
            set
            {
                m_programming = value;
                // A null programming resets the type to None; for example, assigning null while
                // the type is Modbus sets None, which asks CreateProgramming for None, gets null
                // back and stops there.
                AutoType = (AutomationType) ((value != null) ? (int)value.Type : (int)AutomationType.None);
            }
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AutomationType
        {
            [IRDescription("(None)")]
            None = 0,
            [IRDescription("CBus: Custom")]
            CBusCustom = 1,
            [IRDescription("CBus: Lighting")]
            CBusLighting = 2,
            [IRDescription("Intrepid Fence Input")]
            IntrepidFenceInput = 3,
            [IRDescription("Modbus")]
            Modbus = 4,
            [IRDescription("Honeywell Serial")]
            HoneywellSerial = 8,

            // 031's names
            CBUS = CBusCustom,
            Intrepid = IntrepidFenceInput,
            ModBus = Modbus,
            CBUSLighting = CBusLighting
        }

        [IRCategory("General")]
        [IRDisplayName("Type")]
        [IRDescription("Select the type for this Automation Point.")]
        [Column(ColumnName = "Type")]
        public AutomationType AutoType
        {
            get { return m_auType; }
            set
            {
                if (m_auType != value)
                {
                    m_auType = value;
                    // The programming object is only replaced when it is missing or reports
                    // another type, so an object that arrived through the Programming setter is
                    // kept rather than rebuilt.
                    if (Programming == null || Programming.Type != m_auType)
                    {
                        Programming = CreateProgramming(value);
                    }
                }
            }
        }

        public static AutomationProgramming CreateProgramming(AutomationType automationType)
        {
            switch (automationType)
            {
                case AutomationType.CBusCustom:
                    return new CBusCustomAuProgramming();
                case AutomationType.CBusLighting:
                    return new CBusLightingAuProgramming();
                case AutomationType.IntrepidFenceInput:
                    return new IntrepidFenceInputProgramming();
                case AutomationType.Modbus:
                    return new ModBusAutomationPrimitiveProgramming();
                case AutomationType.HoneywellSerial:
                    return new HoneywellSerialProgramming();
                // None has no programming object, so the point is left with a null Programming.
                case AutomationType.None:
                    return null; 
                // Any number cast to the enum without a case here, such as 5, is rejected; the
                // alias names share values with the cases above and so need no cases of their own.
                default:
                    throw new ArgumentException($"Unknown Automation Type: {automationType}");
            }
        }
    }
}
