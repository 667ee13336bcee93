/*
 * Stores a lift view as two ordered lists of wrapper entries, one for lift cars and one for lift
 * floors. Both lists are one-to-many compositions with cascade delete. The accessors read the
 * lists sorted by LineNumber, and saving rewrites LineNumber from list position, so the list order
 * at save time is the order the accessors later return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using Trans = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
  [Trans::EntityDisplayName( "Lift View", "Lift Views" )]
  [Table]
  public class LiftView : IntegritiObject
  {
    public LiftView()
        : base()
    {
      // A new GUID is assigned at construction, so every instance has a key before it is saved.
      this.ID = Guid.NewGuid();
      this.OrderedLiftCars = new List<OrderedEntity>();
      this.OrderedLiftFloors = new List<OrderedEntity>();
    }

    #region Database Stored Fields

    /// <summary>
    /// GUID used to uniquely identify a LiftView.
    /// </summary>
    [PrimaryKey]
    public Guid ID { get; set; }

    #endregion

    #region Accessor Fields

    public List<LiftCar> LiftCars
    {
      get
      {
        // Builds a new list on each call, so adding to it leaves OrderedLiftCars unchanged. OfType
        // drops any entry whose Entity is not a LiftCar, including null.
        return this.OrderedLiftCars.OrderBy( x => x.LineNumber ).Select( x => x.Entity ).OfType<LiftCar>().ToList();
      }
    }

    public List<LiftFloor> LiftFloors
    {
      get
      {
        return this.OrderedLiftFloors.OrderBy( x => x.LineNumber ).Select( x => x.Entity ).OfType<LiftFloor>().ToList();
      }
    }

    #endregion

    #region Database Stored Fields

    [OneToMany( ColumnName = "LiftView_LiftCars_ID", CascadeDelete = ORM.Mapping.CascadeType.Cascade )]
    [Composition]
    public List<OrderedEntity> OrderedLiftCars { get; set; }

    [OneToMany( ColumnName = "LiftView_LiftFloors_ID", CascadeDelete = ORM.Mapping.CascadeType.Cascade )]
    [Composition]
    public List<OrderedEntity> OrderedLiftFloors { get; set; }

    #endregion

    protected override void ValidateBeforeSave()
    {
      base.ValidateBeforeSave();

      for ( int i = 0; i < this.OrderedLiftCars.Count; i++ )
      {
        // Replaces the old values with list positions. For example, stored numbers 5, 2, 9 become
        // 0, 1, 2 in current list order.
        this.OrderedLiftCars[ i ].LineNumber = i;
      }

      for ( int i = 0; i < this.OrderedLiftFloors.Count; i++ )
      {
        this.OrderedLiftFloors[ i ].LineNumber = i;
      }
    }
  }
}
