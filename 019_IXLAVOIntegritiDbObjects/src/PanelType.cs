namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the types of panel in a client
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// Unspecified panel.
        /// </summary>
        /// <remarks>This is the default value for a panel when it has not been specified.</remarks>
        None,

        /// <summary>
        /// Defines an entity list panel
        /// </summary>
        EntityList,

        /// <summary>
        /// Defines a control host panel
        /// </summary>
        ControlHost,

        /// <summary>
        /// Defines a hardware detail panel
        /// </summary>
        HardwareDetail,

        /// <summary>
        /// Defines a review panel
        /// </summary>
        ReviewPanel,

        /// <summary>
        /// Defines a filtered entity list panel
        /// </summary>
        FilteredEntityList,

        /// <summary>
        /// Defines a filter stack list panel
        /// </summary>
        FilterStackList,

        /// <summary>
        /// Alert viewer panel
        /// </summary>
        AlertViewPanel,

        /// <summary>
        /// Schematics view/editor panel
        /// </summary>
        SchematicsPanel,

        /// <summary>
        /// Intercom control panel
        /// </summary>
        IntercomPanel,

        /// <summary>
        /// Guard tour panel
        /// </summary>
        GuardTourPanel,

        /// <summary>
        /// Final alert viewer panel
        /// </summary>
        FinalizedAlertView,

        /// <summary>
        /// Schematics editor panel
        /// </summary>
        SchematicsEditorPanel,

        /// <summary>
        /// Visitor management panel
        /// </summary>
        VisitorManagementPanel,

        /// <summary>
        /// Visitor management edit visit panel
        /// </summary>
        VisitorManagementEditVisitPanel
    }
}
