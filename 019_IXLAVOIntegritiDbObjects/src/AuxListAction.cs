namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// The set auxiliary state action.
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Auxiliary List Action", "Auxiliary List Actions")]
    [TypeId(ActionType.AuxList)]
    public partial class AuxListAction : AuxActionBase
    {
        /// <inheritdoc />
        public override ActionType ActionType => ActionType.AuxList;

        /// <summary>
        /// Gets or sets the auxiliary entity.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Auxiliary List")]
        [TypeFilter(typeof(AuxiliaryList))]
        public new Entity Entity 
        {
            // Passes straight through to the base Entity, so storage and mapping stay with the
            // base class; the new declaration only carries the list-specific attributes such as
            // the AuxiliaryList type filter and display name.
            get => base.Entity;
            // No check is made here, so any Entity can be assigned in code; the type filter only
            // narrows what the configuration screens offer.
            set => base.Entity = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Aux List state is used to set the Aux.
        /// </summary>
        [IRDisplayName("Use Aux List State")]
        [IRDescription("If checked, the Auxiliary List will be used to determine the state for toggle.\r\nIf unchecked, each Auxiliary in the list will be toggled based on its current state.")]
        [Column]
        public bool AuxListState { get; set; }
    }

}
