/*
 * Holds the objects involved in one lift access event: a Veldadex1000 log entry, the user, actor,
 * floor, car and car list. It has no logic of its own, and each property reads and writes its
 * backing field directly.
 */
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public class LiftAccessContext
    {
        private AccessLogEntryBase veldadexLogEntry;

        private User user;
        private Actor actor;
        private LiftFloor liftFloor;
        private LiftCar car;
        private LiftCarList liftCarList;

        /// <summary>
        /// Every field starts out null. Callers must set each property they later read, and null
        /// values are stored as given.
        /// </summary>
        public LiftAccessContext()
        {

        }

        public AccessLogEntryBase VeldadexLogEntry
        {
            get { return veldadexLogEntry; }
            set { veldadexLogEntry = value; }
        }

        public User User
        {
            get { return user; }
            set { user = value; }
        }

        public Actor Actor
        {
            get { return actor; }
            set { actor = value; }
        }
        public LiftFloor Floor
        {
            get { return liftFloor; }
            set { liftFloor = value; }
        }

        public LiftCar Car
        {
            get { return car; }
            set { car = value; }
        }

        public LiftCarList Cars
        {
            get { return liftCarList; }
            set { liftCarList = value; }
        }
    }
}
