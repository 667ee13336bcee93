/*
 * Presents rows of a read-only review view as objects with join links to an actor, a controller
 * and five numbered entity slots, and adds typed shortcuts on top of those links. Entities
 * collects the filled slots in slot order. Area, Door, User and Location each filter that list by
 * runtime type and take the first match. IntercomPoint, Camera, Card and RTLSAsset instead pass
 * Object_1 to the inherited CreateIfMatching, together with either category transitions or review
 * types. None of the derived properties has a setter; only the link properties can be assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Integriti.Aspects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// An Integriti Review Record. These are records of events that have happened within the Integriti system.
    /// </summary>
    /// 
    // This is a READONLY VIEW!!! Exists to make reporting easier for connectors
    //This is pretty close to a real class, but uses has more join properties to make its use easier when writing queries
    //IMPORTANT IMPORTANT view it as a real class, just not one that can be inserts/deleted using ORM/simple
    [Table(Name = "VReview", NoDDLChecking = true)]
    [EntityDisplayName("Review Record", "Review Records")]
    [InterceptCriteria(typeof(ReviewInterceptCriteria), ApplyToSubclasses = false)]
    public class ReviewJoinEntities : ReviewBase
    {
        public ReviewJoinEntities() : base()
        {
        }

        //#######################
        // Convenience Methods
        //#######################

        [IRDescription("The entities associated with this 'Review' record")]
        [IRDisplayName("Entities")]

        [ReadOnly(true)]
        public List<Entity> Entities
        {
            get
            {
                // A new list is built on every read, so adding to or removing from the returned
                // list never changes Entity_1 to Entity_5.
                var objectList = new List<Entity>();

                // Empty slots are skipped rather than added as nulls. A record with only Entity_2
                // and Entity_4 set yields a two-item list in that order, and a record with no
                // entities yields an empty list, not null.
                if(Entity_1 != null)
                    objectList.Add(Entity_1);

                if (Entity_2 != null)
                    objectList.Add(Entity_2);

                if (Entity_3 != null)
                    objectList.Add(Entity_3);

                if (Entity_4 != null)
                    objectList.Add(Entity_4);

                if (Entity_5 != null)
                    objectList.Add(Entity_5);

                return objectList;
            }
        }

        #region NON-Database Links

        [ManyToOne(ColumnName = "Actor_ID", NotEnforced = true)]
        public Actor Actor { get; set; }

        [ManyToOne(ColumnName = "Controller_ID", NotEnforced = true)]
        public Controller Controller { get; set; }


        /// <summary>
        /// The slot number fixes the position in Entities, which decides which entity the typed
        /// getters below return when several share a type.
        /// </summary>
        [IRDisplayName("1st Entity")]
        [ManyToOne(ColumnName = "Entity_1_ID", NotEnforced = true)]
        public Entity Entity_1 { get; set; }

        [IRDisplayName("2nd Entity")]
        [ManyToOne(ColumnName = "Entity_2_ID", NotEnforced = true)]
        public Entity Entity_2 { get; set; }
        [IRDisplayName("3rd Entity")]
        [ManyToOne(ColumnName = "Entity_3_ID", NotEnforced = true)]
        public Entity Entity_3 { get; set; }
        [IRDisplayName("4th Entity")]
        [ManyToOne(ColumnName = "Entity_4_ID", NotEnforced = true)]
        public Entity Entity_4 { get; set; }
        [IRDisplayName("5th Entity")]
        [ManyToOne(ColumnName = "Entity_5_ID", NotEnforced = true)]
        public Entity Entity_5 { get; set; }


        #endregion

        [ReadOnly(true)]
        [XmlIgnore]
        [IRCategory("Entities")]
        [IRDisplayName("Area")]
        [Visibility(VisLevel.InEditors)]
        public Area Area
        {
            get
            {
                // OfType tests the runtime type, so subclasses of Area also match. If both
                // Entity_2 and Entity_5 hold areas, the one in Entity_2 is returned. Null is
                // returned when no slot holds an area.
                return Entities.OfType<Area>().FirstOrDefault();
            }
        }

        [IRCategory("Entities")]
        [IRDisplayName("Door")]
        [ReadOnly(true)]

        [Visibility(VisLevel.InEditors)]
        [XmlIgnore]
        public Door Door
        {
            get
            {
                // Each read of this or the other typed getters rebuilds the whole Entities list
                // before filtering it.
                return Entities.OfType<Door>().FirstOrDefault();
            }
        }

        [IRCategory("Entities")]
        [IRDisplayName("User")]

        [ReadOnly(true)]

        [Visibility(VisLevel.InEditors)]
        [XmlIgnore]
        public User User
        {
            get
            {
                return Entities.OfType<User>().FirstOrDefault();
            }
        }

        [IRCategory("Entities")]
        [IRDisplayName("Location")]

        [ReadOnly(true)]

        [Visibility(VisLevel.InEditors)]
        [XmlIgnore]
        public Location Location
        {
            get
            {
                return Entities.OfType<Location>().FirstOrDefault();
            }
        }

        [IRDisplayName("Intercom Point")]

        [ReadOnly(true)]
        [IRCategory("Entities")]
        [XmlIgnore]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public IntercomPointDevice IntercomPoint
        {
            get
            {
                // Object_1 is tested against the transitions listed under the intercom category,
                // and null is passed for the review types.
                return CreateIfMatching<IntercomPointDevice>(Object_1, TransitionMetadataOracle.GetTransitionsFromCategory( Categories.Intercom), null);
            }
        }

        [ReadOnly(true)]
        [IRDisplayName("Camera")]

        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRCategory("Entities")]
        [XmlIgnore]
        public CCTVCamera Camera
        {
            get
            {
                // Same pattern as IntercomPoint, with the transitions taken from the CCTV
                // category.
                return CreateIfMatching<CCTVCamera>(Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(Categories.CCTV), null);
            }
        }


        [IRDisplayName("Card")]

        [ReadOnly(true)]

        [Visibility(VisLevel.InEditors)]
        [IRCategory("Entities")]
        [XmlIgnore]
        public Card Card
        {
            get
            {
                // Unlike the other CreateIfMatching calls, the transitions argument is null and
                // only a review-type list is supplied.
                return CreateIfMatching<Card>(Object_1, null, new[] { ReviewTypes.UserAccess }); // Cards dont belong to a category and are niche so we do it by for review types, it's actually cheaper (less random reads then looking through table of categories)
            }
        }



        [ReadOnly(true)]
        [IRDisplayName("RTLS Asset")]

        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRCategory("Entities")]
        [XmlIgnore]
        public RTLSAsset RTLSAsset
        {
            get
            {
                // Same pattern as IntercomPoint, with the transitions taken from the RTLS event
                // category.
                return CreateIfMatching<RTLSAsset>(Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(Categories.RTLSEvent), null);
            }
        }
    }
}
