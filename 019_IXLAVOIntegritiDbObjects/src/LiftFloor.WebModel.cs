/*
 * Defines a lift floor record mapped to the dbo.LiftFloor table, using attributes to state how
 * each value is keyed, validated, stored, exposed through the API and shown in the UI. Every
 * property is marked CannotUpdate, so none of them can be changed by an API update. Two properties
 * refer to other entity types and are picked from dropdowns filled from local memory. Both
 * dropdowns are tied to the parent's Deployment.
 */
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Entity;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The table name and the default sort column are plain strings, so renaming a property or
    /// column does not update them.
    /// </summary>
    [Database("dbo", "LiftFloor")]
    [FunctionalArea("Lift")]
    [PrimaryIdentifier("Id")]
    [DefaultSort("FloorId", SortType.SortDirection.Ascending)]
    public class LiftFloor
    {
        /// <summary>
        /// Integer key generated by the database on insert. The UiProperty(false) and Hidden
        /// settings keep it out of normal views.
        /// </summary>
        [ApiProperty(true)] 
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [PrimaryKey]
        [AutoIncrement]
        [UiProperty(false)]
        [Routing.ConfigurePropertyRouting(
            ressourcePermissions: Routing.ResourcePermissions.Update,
            OperationalLvl: Routing.OperationalLevel.Hidden,
            OEStd: Routing.ObjectExplorerStandard.UseLink
            )]
        public int Id {set; get; }

        /// <summary>
        /// FloorId is a string label shown in the main explorer tree. It is separate from the
        /// integer Id, which gives the record its identity.
        /// </summary>
        [ORMInterceptPropertyAspect]

        [ApiProperty(true)] 
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [Display(Name = "FloorId")]
        [Label("FloorId")]
        [Routing.ConfigurePropertyRouting(
            ressourcePermissions: Routing.ResourcePermissions.Create | Routing.ResourcePermissions.Select | Routing.ResourcePermissions.Read,
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.DisplayInMainTree
            )]
        public string FloorId { set; get; }

        /// <summary>
        /// Persisted through the SoftwareHLIHandlerId column rather than as a whole object.
        /// Required makes validation fail when it is null. Choices come from local memory relative
        /// to Parent.Deployment.
        /// </summary>
        [ORMInterceptPropertyAspect]

        [ApiProperty(true)] 
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [Required]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] { "create", "select", Utilities.Routings.Edit },
            OperationalLvl: Routing.OperationalLevel.Normal,
            UIType: Routing.UiIndicatorType.Dropdown,
            dataSourceUpdate: true,
            DataSourceForViewModel: Routing.DataSource.LocalMemory,
            OEStd: Routing.ObjectExplorerStandard.ParentIsLink,
            ParentProperty: "Parent.Deployment")]
        [DatabaseColumn("SoftwareHLIHandlerId")]
        [Display(Name = "SoftwareHLIHandler")]
        [Label("SoftwareHLIHandler")]
        public CommunicationService SoftwareHLIHandler {set; get; }

        /// <summary>
        /// The Filter limits the dropdown to areas whose DeploymentId matches the parent's
        /// Deployment. The chosen area is stored in the AreaId column, and Required rejects null.
        /// </summary>
        [ORMInterceptPropertyAspect]

        [ApiProperty(true)] 
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [Required]
        [Display(Name = "Area")]
        [Label("Area")]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] {"create", "Select", "Edit"},
            UIType: Routing.UiIndicatorType.Dropdown,
            DataSourceForViewModel: Routing.DataSource.LocalMemory,
            Filter: "DeploymentId=Parent.Deployment",
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.ParentIsLink)]
        [DatabaseColumn("AreaId")]
        public Area Area {set; get; }

    }
}
