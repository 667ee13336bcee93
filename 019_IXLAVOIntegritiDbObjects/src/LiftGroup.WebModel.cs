/*
 * Defines a lift group record with attributes that map it to a table, mark its key and state how
 * each value is exposed through the API and shown in the UI. The floor, group and floor-count
 * values are bytes, so each ranges from 0 to 255. The floor-mapping list is shown only when
 * NumberOfFloors is above zero. This ties the last two properties together, so renaming
 * NumberOfFloors also means updating the VisibleIf string that names it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Entity;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The table name and the default sort column are plain strings checked by no compiler, so they
    /// must be kept in step with the schema by hand.
    /// </summary>
    [Database("dbo", "LiftCar")]
    [FunctionalArea("Lift")]
    [PrimaryIdentifier("Id")]
    [DefaultSort("LiftCarId", SortType.SortDirection.Ascending)]
    public class LiftGroup
    {
        /// <summary>
        /// Integer key generated on insert. It is hidden from normal views and cannot be changed
        /// through the API.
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
        /// Labelled Floor although the property is named EMSRise. Required never fails on a byte,
        /// because an unset value is 0 and 0 counts as present.
        /// </summary>
        [ORMInterceptPropertyAspect]

        [ApiProperty(true)] 
        [Label("Floor")]
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [Required]
        [Display(Name = "Floor")]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] {Utilities.Routings.SelectAdd},
            UILbl: "Floor",
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.DisplayInMainTree
            )]
        public byte EMSRise {set; get; }

        /// <summary>
        /// Marked read-only and not updatable through the API. It still appears on the edit and
        /// details routes, so it can be shown there.
        /// </summary>
        [ORMInterceptPropertyAspect]

        [ApiProperty(true)] 
        [ApiUpdate(ApiUpdate.UpdateType.CannotUpdate)]
        [ReadOnly(true)]
        [Display(Name = "Group")]
        [Label("Group")]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] {Utilities.Routings.SelectAdd, Utilities.Routings.Edit, Utilities.Routings.Details},
            UILbl: "Group",
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.DisplayInMainTree
            )]
        public byte EMSGroup {set; get; }

        /// <summary>
        /// Controls the visibility of EmsFloorMappings: at 0 the mappings are hidden, and at 1 or
        /// more they are shown. As a byte it cannot exceed 255.
        /// </summary>
        [ORMInterceptPropertyAspect]
        [ApiProperty(true)]
        [DatabaseColumn("NumberOfFloors")]
        [Label("EMS Number Of Floors")]
        [Display(Name = "EMS Number Of Floors")]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] {Utilities.Routings.SelectAdd},
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.DisplayInMainTree
            )]
        public byte NumberOfFloors { get; set; }

        /// <summary>
        /// Stored through the EMSFloorMapping column and shown as a details view. Like
        /// NumberOfFloors, it has no ApiUpdate restriction.
        /// </summary>
        [ORMInterceptPropertyAspect]
        [ApiProperty(true)]
        [DatabaseColumn("EMSFloorMapping")]
        [Label("Access Floors Mappings")]
        [Display(Name = "Access Floors Mappings")]
        [Routing.ConfigurePropertyRouting(
            routeNames: new[] { Utilities.Routings.SelectAdd },
            UIType: Routing.UiIndicatorType.DetailsView,
            VisibleIf: "NumberOfFloors>0",
            OperationalLvl: Routing.OperationalLevel.Normal,
            OEStd: Routing.ObjectExplorerStandard.UseLink
            )]
        public List<EMSFloorMapping> EmsFloorMappings { get; set; }

    }
}
