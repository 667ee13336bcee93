/*
 * Models a permission group entity that owns an ordered list of permission entries. It exposes
 * that list to permission-container code and builds a read-only summary string from it for grid
 * display. The list is created empty during pre-construction, so the summary and the rows can be
 * enumerated on a new group.
 */
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using System.ComponentModel;
using System.Xml.Serialization;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
  [Serializable]
  [InterceptCriteria(typeof(PermissionGroupCriteriaInterceptor))]
  [EntityDisplayName("Permission Group", "Permission Groups")]
  [Table()]
  [TypeId(DbObjects.EntityType.QPairGroup)]
  public class PermissionGroup : GlobalEntity, IPermissionContainer
  {
    /// <summary>
    /// Sets only Number; the other properties keep their defaults.
    /// </summary>
    public PermissionGroup( int number )
    {
      Number = number;
    }

    public PermissionGroup()
    {

    }

    protected override EntityType EntityType => EntityType.QPairGroup;

    public long EntityID => ID;

    /// <summary>
    /// Hands the same Permissions list to IPermissionContainer callers as a plain sequence.
    /// </summary>
    public IEnumerable<PermissionQPair> PermissionRows => this.Permissions;

    [ManyToOne( CascadeDelete = CascadeType.Cascade | CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade | CascadeType.Cascade )]
    [Visibility( VisLevel.Hidden )]
    [XmlIgnore]
    [IRDisplayName( "Server Managing Permission Summary" )]
    public ServerInstance ServerManagingPermissionSummary { get; set; }

    [ReadOnly( true )]
    [Visibility( Level = VisLevel.InGrid )]
    [IRDisplayName( "Permissions Summary" )]
    public string PermissionsDescription
    {
      get
      {
        // Sorts by What ID, then When ID, with a null counted as 0, then CSV-encodes each entry's
        // description; for example, What IDs 5, null and 3 come out in the order null, 3, 5.
        return CSVEncoding.EncodeCSVDispalyString( this.Permissions.OrderBy( permission => permission.What != null ? permission.What.ID : 0 ).ThenBy( permission => permission.When != null ? permission.When.ID : 0 ).Select( permission => permission.GetSQLCompatibleDescription() ) );
      }
      // Any value assigned here is discarded, and the getter always recomputes the summary from
      // Permissions.
      set
      {
      }
    }

    [OneToMany( PreserveOrder = true, KeyColumnName = "ListOrder" )]
    [IRCategory( "Permissions" )]
    [IRDescription( "Permissions may be assigned to the Permission Group to define operations and permissions for this Group." )]
    [Composition]

    [Visibility( Level = VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter )]
    [IRDisplayName( "Permissions" )]
    public List<PermissionGroupPermission> Permissions { get; set; }


    protected override void Preconstructor()
    {
      base.Preconstructor();
      // Starts the list empty rather than null.
      this.Permissions = new List<PermissionGroupPermission>();
    }

  }

}
