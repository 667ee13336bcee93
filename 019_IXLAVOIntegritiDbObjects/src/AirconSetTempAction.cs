/*
 * Defines an action record that pairs an air-conditioner entity with a unit number, a zone number
 * and a target temperature. It derives from EntityAction and reports its kind as
 * ActionType.AirconSetTemp. It redeclares the inherited Entity property so that it can carry its
 * own display and type-filter attributes, while the value is still stored in the base class.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The same ActionType.AirconSetTemp value appears here and in the ActionType override, so
    /// changing one without the other would leave the two out of step.
    /// </summary>
    [TypeId(ActionType.AirconSetTemp)]
    [Union]
    [EntityDisplayName("Air Conditioner Control Action", "Air Conditioner Control Actions")]
    [Serializable]
    public class AirconSetTempAction : EntityAction
    {
        #region Overrides

        public override ActionType ActionType
        {
            get { return ActionType.AirconSetTemp; }
        }

        #endregion

        /// <summary>
        ///     Get the Entity Used by the Action
        /// </summary>
        [IRDisplayName("Air Conditioner")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Air-conditioning Unit to control.")]
        [TypeFilter(typeof (AirConditioner))]
        [IRCategory("Configuration")]
        public new Entity Entity
        {
            get { return base.Entity; }
            // Writes straight through to the base property, so code holding this object as an
            // EntityAction sees the same entity.
            set { base.Entity = value; }
        }

        /// <summary>
        ///     Air Conditioning Unit Number
        /// </summary>
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Enter the Air-conditioning Unit number.")]
        [IRDisplayName("Unit")]
        [IRCategory("Configuration")]
        public byte Unit { get; set; }

        /// <summary>
        ///     Zone to modify
        /// </summary>
        [Column]
        [IRDisplayName("Zone")]
        [IRDescription("Enter the Zone number to adjust.")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public byte Zone { get; set; }

        /// <summary>
        ///     Temperature to Set
        /// </summary>
        [Column]
        [IRCategory("Configuration")]
        [IRDescription("Enter the temperature that you wish the nominated Zone to be set to.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Temperature")]
        public double Temperature { get; set; }
    }
}
