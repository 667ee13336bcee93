/*
 * Holds one row of a user access report: a review record plus related entities, from which the
 * first user, door, area, lift car and lift floor are picked into typed properties. The
 * constructor copies the entities into a private list and then runs Extract once per type, so
 * those properties reflect the entities as passed at construction. NoActivity and Denied are not
 * derived from the inputs; they start false and are set by callers.
 */
namespace IXLAVO.Integriti.DbObjects.Reports
{
    using System.Collections.Generic;
    using System.Linq;

    public class UserAccessReportResult
    {
        /// <summary>
        /// Private snapshot taken by ToList in the constructor, so later changes to the source
        /// sequence do not reach it.
        /// </summary>
        private readonly List<AbstractIntegritiObject> entities;

        private bool noActivity;
        private bool denied;
        private ReviewJoinEntities review;
        private User user;
        private Door door;
        private Area area;
        private LiftCar liftCar;
        private LiftFloor floor;

        public UserAccessReportResult(ReviewJoinEntities reviewRecord, IEnumerable<AbstractIntegritiObject> entities)
        {
            this.ReviewRecord = reviewRecord;
            // This must run before the Extract calls, which read the list; a null entities
            // argument throws here from ToList.
            this.entities = entities.ToList();

            // Each property gets the first entity of its type in sequence order, or null if there
            // is none; for example, with two User entities the second is ignored. The setters let
            // callers replace these values afterwards.
            this.User = this.Extract<User>();
            this.Door = this.Extract<Door>();
            this.Area = this.Extract<Area>();
            this.LiftCar = this.Extract<LiftCar>();
            this.Floor = this.Extract<LiftFloor>();
        }

        public bool NoActivity
        {
            get
            {
                return this.noActivity;
            }

            set
            {
                this.noActivity = value;
            }
        }

        public bool Denied
        {
            get
            {
                return this.denied;
            }

            set
            {
                this.denied = value;
            }
        }

        public ReviewJoinEntities ReviewRecord
        {
            get
            {
                return this.review;
            }

            set
            {
                this.review = value;
            }
        }

        public User User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.user = value;
            }
        }

        public Door Door
        {
            get
            {
                return this.door;
            }

            set
            {
                this.door = value;
            }
        }

        public Area Area
        {
            get
            {
                return this.area;
            }

            set
            {
                this.area = value;
            }
        }

        public LiftCar LiftCar
        {
            get
            {
                return this.liftCar;
            }

            set
            {
                this.liftCar = value;
            }
        }

        public LiftFloor Floor
        {
            get
            {
                return this.floor;
            }

            set
            {
                this.floor = value;
            }
        }

        private T Extract<T>()
        where T : AbstractIntegritiObject
        {
            // OfType also matches subclasses of T, so an entity of a derived type can fill the
            // property.
            return this.entities.OfType<T>().FirstOrDefault();
        }
    }
}
