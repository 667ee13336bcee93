/*
 * Maps a location entity to a table. Three General-category settings, a muster-point flag and two
 * user-count thresholds, are plain columns. A Vec2D bounds list is kept as one serialized XML
 * column.
 */
using System.Collections.Generic;
using System.Data;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Location", "Locations")]
    [Table]
    [TypeId(EntityType.Location)]
    public class Location : GlobalEntity, ILocationBoundsProvider
    {
        public Location()
            : base()
        {
        }

        /// <summary>
        /// Returns the same EntityType.Location value that the TypeId attribute names.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Location; }
        }

        [IRDisplayName("Muster point")]
        [Column]
        [IRCategory("General")]
        [IRDescription("If checked this location is designated as a muster point.")]
        public bool MusterPoint
        {
            get;
            set;
        }

        [IRDescription("When the (# of users in this location) reaches this level, the 'Location Full' state is activated, and Doors configured to 'ASK PC' will deny access to this location.")]
        [Column]
        [IRCategory("General")]
        [IRDisplayName("Maximum User Count")]
        public int MaximumUserCount
        {
            get;
            set;
        }

        [Column]
        [IRCategory("General")]
        [IRDisplayName("High User Count")]
        [IRDescription("When the (# of users in this location) reaches this level, the 'High User Count' state is activated.")]
        public int HighUserCount
        {
            get;
            set;
        }

        /// <summary>
        /// Bounds has no Column attribute. Each get rebuilds the list from BoundsSerialized through
        /// SerializeHelper, and each set replaces that string, so the stored form is only ever
        /// BoundsSerialized.
        /// </summary>
        public List<Vec2D> Bounds
        {
            get { return SerializeHelper.DeserializeItem<List<Vec2D>>(BoundsSerialized); }
            set { BoundsSerialized = SerializeHelper.SerializeItem(value); }
        }

        /// <summary>
        /// Stored as DbType.Xml. Its text is whatever SerializeHelper.SerializeItem produced, so
        /// change it only through Bounds or the same helper.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string BoundsSerialized
        {
            get;
            set;
        }
    }
}
