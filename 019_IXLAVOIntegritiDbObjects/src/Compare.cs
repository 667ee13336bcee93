/*
 * Maps an analog comparison onto a controller entity, giving it one monitored input, two integer
 * thresholds (min and max), and for each threshold an input to drive plus an optional owned action
 * with separate above and below behaviours. The attributes on each property supply its display
 * name, description and category, which group the properties into four sections, and map it to a
 * column or a many-to-one link for persistence. The entity type is fixed to Compare, both by the
 * TypeId attribute and by the EntityType override.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    //mkobjecttype -n Compare -p Integriti -v 1
    //mkcategory -n "Input and Thresholds"
    //mkcategory -n "Inputs to Trigger"
    //mkcategory -n "Min Threshold Action"
    //mkcategory -n "Max Threshold Action"
    [TypeId(EntityType.Compare)]
    [EntityDisplayName("Analog Comparison", "Analog Comparisons")]
    [Table()]
    public class Compare : ControllerEntity
    {
        public Compare()
        :base()
        {}

        /// <summary>
        /// Passes controller and number straight to ControllerEntity; this class adds no setup of
        /// its own.
        /// </summary>
        public Compare(Controller controller, int number)
        :base(controller, number)
        {}
        
        /// <summary>
        /// Returns the same EntityType.Compare value named in the class's TypeId attribute.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Compare; }
        }
        
        [IRDisplayName("Input To Monitor")]
        [IRDescription("Select an Analogue type Input to Monitor.")]
        [IRCategory("Input and Thresholds")]
        [ManyToOne()]
        public Input Input { get; set;}

        /// <summary>
        /// Holds raw units, not engineering units: per the description, a scale of K10 and a 25
        /// degree set point gives 250.
        /// </summary>
        [IRDisplayName("Min Threshold")]
        [IRDescription("This is determined by taking the analog value and referring to its calibration. Under Format/Scale will be string of type 'Kx Sy.z'. Multiply the desired set point (ie: in degrees) by the ‘x’ after ‘K’ to get the base threshold unit. The unit must be an integer.")]
        [IRCategory("Input and Thresholds")]
        [Column()]
        public int Threshold1 { get; set;}

        [IRDisplayName("Max Threshold")]
        [IRDescription("This is determined by taking the analog value and referring to its calibration. Under Format/Scale will be string of type 'Kx Sy.z'. Multiply the desired set point (ie: in degrees) by the ‘x’ after ‘K’ to get the base threshold unit. The unit must be an integer.")]
        [IRCategory("Input and Thresholds")]
        [Column()]
        public int Threshold2 { get; set;}

        /// <summary>
        /// Stored in its own ControlInput1 column, separate from the monitored Input link above.
        /// </summary>
        [IRDisplayName("Input for above Min Threshold")]
        [IRDescription("The alarm state of the selected input will be asserted if the monitored input is above Min Threshold. The alarm state will be dis-asserted if Min Threshold is below or equal to Min Threshold.")]
        [IRCategory("Inputs to Trigger")]
        [ManyToOne(ColumnName="ControlInput1")]
        public Input ControlInput1 { get; set;}

        [IRDisplayName("Input for above Max Threshold")]
        [IRDescription("The alarm state of the selected input will be asserted if the monitored input is above Max Threshold. The alarm state will be dis-asserted if Max Threshold is below or equal to Max Threshold.")]
        [IRCategory("Inputs to Trigger")]
        [ManyToOne(ColumnName="ControlInput2")]
        public Input ControlInput2 { get; set;}

        /// <summary>
        /// Marked as a composition, unlike the input references, which are plain many-to-one links.
        /// </summary>
        [IRDisplayName("Action 1")]
        [IRDescription("Optional action to assert/deassert for Min Threshold.")]
        [IRCategory("Min Threshold Action")]
        [Composition()]
        [ManyToOne(ColumnName="Action1")]
        public Action Action1 { get; set;}

        /// <summary>
        /// Paired with BelowTrigger1: together they choose what Action1 receives on each side of
        /// the min threshold.
        /// </summary>
        [IRDisplayName("When above Min Threshold")]
        [IRDescription("Choose what to do for Action 1 when above Min Threshold.")]
        [IRCategory("Min Threshold Action")]
        [Column()]
        public CompareAction AboveTrigger1 { get; set;}

        [IRDisplayName("When below Min Threshold")]
        [IRDescription("Choose what to do for Action 1 when below Min Threshold.")]
        [IRCategory("Min Threshold Action")]
        [Column()]
        public CompareAction BelowTrigger1 { get; set;}

        [IRDisplayName("Action 2")]
        [IRDescription("Optional action to assert/deassert for Max Threshold.")]
        [IRCategory("Max Threshold Action")]
        [Composition()]
        [ManyToOne(ColumnName="Action2")]
        public Action Action2 { get; set;}

        /// <summary>
        /// Mirrors AboveTrigger1, but applies to Action2 and the max threshold.
        /// </summary>
        [IRDisplayName("When above Max Threshold")]
        [IRDescription("Choose what to do for Action 2 when above Max Threshold.")]
        [IRCategory("Max Threshold Action")]
        [Column()]
        public CompareAction AboveTrigger2 { get; set;}

        [IRDisplayName("Below Max Threshold")]
        [IRDescription("Choose what to do for Action 2 when below Max Threshold.")]
        [IRCategory("Max Threshold Action")]
        [Column()]
        public CompareAction BelowTrigger2 { get; set;}

        /// <summary>
        /// Allows addresses up to 65535, the largest value an unsigned 16-bit number can hold.
        /// </summary>
        public override int MaxAddressSize
        {
            get
            {
                return  65535;
            }
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CompareAction 
        {
            /// <summary>
            /// None is 0, the enum default, so every trigger on a newly constructed Compare starts
            /// as None until it is set.
            /// </summary>
            [IRDescription("(None)")] None = 0,
            [IRDescription("Assert")] Assert = 1,
            [IRDescription("De-Assert")] DeAssert = 2,
        }
    }
}
