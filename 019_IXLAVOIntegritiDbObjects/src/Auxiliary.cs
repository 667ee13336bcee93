using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents an Integriti Auxiliary point
    /// </summary>
    [Table]
    [TypeId(EntityType.Aux)]
    [EntityDisplayName("Auxiliary", "Auxiliaries")]
    [Serializable]
    public partial class Auxiliary : ModuleEntity
    {
        /// <summary>
        /// Default Constructor.
        /// The Entity Manager needs a suitable constructor to be defined so it can instantiate an object
        /// </summary>
        public Auxiliary()
        {
        }

        /// <summary>
        /// Create an instance of an Auxiliary
        /// </summary>
        public Auxiliary(LANModuleBase module, byte pointNumber) : base(module, pointNumber)
        {
        }

        /// <summary>
        /// Create an instance of an Auxiliary
        /// </summary>
        public Auxiliary(Controller controller, ModuleType moduleType, byte moduleNumber, byte pointNumber) : base(controller, moduleType, moduleNumber, pointNumber)
        {
        }

        /// <summary>
        /// Describes the entity type of this class
        /// </summary>
        protected override EntityType EntityType
        {
            // Must agree with the TypeId(EntityType.Aux) attribute on the class, so the type
            // reported by the instance and the type registered for the table are the same;
            // changing one without the other would give two different identities for an auxiliary.
            get { return EntityType.Aux; }
        }

        /// <summary>
        /// Activity on this auxiliary will not be saved as a review event.
        /// </summary>
        [Column]
        [IRCategory("Options")]
        [IRDisplayName("No Review")]
        [IRDescription("Activity on this auxiliary will not be saved to review")]
        public bool NoReview { get; set; }

        /// <summary>
        /// On a System Reset, the Auxiliary will be returned to the state it was in prior to the reset
        /// </summary>
        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Remember state through reset")]
        [IRDescription("On a System Reset, the Auxiliary will be returned to the state it was in prior to the reset.")]
        public bool DontAlterOnReset { get; set; }

        /// <summary>
        /// The calibration assigned to this auxiliary
        /// </summary>
        [IRCategory("Options")]
        [IRDisplayName("Analog Calibration")]
        [IRDescription("Assign a Calibration to this Auxiliary. Determines the calibration parameters for this Auxiliary if it is an Analogue output type. \r\nCalibrations are programmed separately.")]
        [ManyToOne]
        public Calibration Calibration { get; set; }
    }
}
