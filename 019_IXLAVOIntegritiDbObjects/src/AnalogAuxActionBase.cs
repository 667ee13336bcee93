/*
 * Holds the settings shared by the single-auxiliary and auxiliary-list analog actions. These are a
 * mapped flag and a mapped integer, both shown for editing under the Configuration category.
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Analog Auxiliary Action", "Analog Auxiliary Actions")]
    public abstract partial class AnalogAuxActionBase : EntityAction
    {
        protected AnalogAuxActionBase()
        {
            
        }

        /// <summary>
        /// Mapped column that subclasses inherit unchanged.
        /// </summary>
        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName("No Review If Same")]
        [IRDescription("Don't save review if value has not altered")]
        public bool NoReviewIfSame { get; set; }

        /// <summary>
        /// Stored exactly as assigned; nothing in this class limits its range.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Value")]
        [IRDescription("The value to set the Analog part of the Aux(s) to")]
        [Column]
        public int Value { get; set; }
    }
}
