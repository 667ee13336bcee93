/*
 * Declares a serializable entity action, tagged with ActionType.ResetPanel, that adds one
 * column-mapped setting (the reset type). It re-exposes the base Entity under a LANModuleBase type
 * filter, so the target can be a controller or a LAN module.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ActionType.ResetPanel)]
    [Union]
    [EntityDisplayName("Reset Panel", "Reset Panels")]
    public class ResetPanelAction : EntityAction
    {
        public ResetPanelAction()
            : base()
        {

        }
        /// <summary>
        /// Matches the TypeId attribute on the class; keep both naming the same ActionType when
        /// changing either.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.ResetPanel; }
        }

        /// <summary>
        /// Hides the base property only to attach attributes; reads and writes go straight to
        /// base.Entity, so the chosen target is still held by EntityAction.
        /// </summary>
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Target Controller / Module")]
        [IRDescription("Specifies which controller or specific LAN module should be reset. \nWARNING Firmware older than 18.2 will reset the entire controller regardless of the selected module.")]
        [TypeFilter(typeof(LANModuleBase))]
        public new Entity Entity 
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        [IRCategory("Configuration")]
        [Column]
        [IRDisplayName("Reset Type")]
        [IRDescription("No Change - Resets the selected Controller without modifying any of the files on the Controller.  \nFormat Controller - DEFAULTS the selected Controller. WARNING - This will delete all files and settings on the Controller")]
        public ResetType ResetType { get; set; }

    }
}
