/*
 * Declares a serializable entity action, tagged with ActionType.EnFunction, that adds two
 * column-mapped settings (the EN function and an act-as-installer flag). It reuses the base Entity
 * as its target under a ControlModule type filter.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Perform EN Function", "Perform EN Functions")]
    [Union]
    [TypeId(ActionType.EnFunction)]
    public partial class EnFunctionAction : EntityAction
    {
        public EnFunctionAction()
            : base()
        {

        }
        /// <summary>
        /// Returns the same ActionType as the TypeId attribute on the class, so the two should
        /// change together.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.EnFunction; }
        }

        /// <summary>
        /// Redeclared with new only to attach display, visibility and filter attributes; both
        /// accessors pass straight through to the base property.
        /// </summary>
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Target Controller")]
        [TypeFilter(typeof(ControlModule))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        [IRDisplayName("EN Function")]
        [Column]
        [IRCategory("Configuration")]
        public ENFunctions EnFunction { get; set; }
        
        [IRCategory("Configuration")]
        [Column]
        [IRDisplayName("Act as Installer")]
        public bool ActAsInstaller { get; set; }

    }
}
