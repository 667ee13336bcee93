/*
 * Fluent extension methods on ReviewBuilder that turn lift floor and lift car objects into numeric
 * ids and record them on the builder through holder classes, so calls can be chained. A null
 * object is recorded as id 0 rather than being skipped. SetFloorAndArea also looks up the floor's
 * area and hands its id, or null, to WithEntityId, returning that call's result instead of the
 * builder passed in.
 */
namespace Singletons
{
    static class LiftExtensions2
    {
        public static ReviewBuilder SetLiftFloor(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftFloor floor)
        {
            long id;
            if (floor == null)
            {
                id = 0;
            }
            else
            {
                id = EntityIdProvider.Get(floor);
            }

            InstanceHolder1397.Set(builder, id);
            return builder;
        }

        public static ReviewBuilder SetLiftCar(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftCar car)
        {
            long id;
            if (car == null)
            {
                id = 0;
            }
            else
            {
                id = EntityIdProvider.Get(car);
            }

            // The main car and the alternate car go to different holders, so setting one leaves
            // the other as it was.
            SingletonHolder404.Set(builder, id);
            return builder;
        }

        public static ReviewBuilder SetAlternateLiftCar(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftCar car)
        {
            long id;
            if (car == null)
            {
                id = 0;
            }
            else
            {
                id = EntityIdProvider.Get(car);
            }

            StateHolder053.Set(builder, id);
            return builder;
        }

        public static ReviewBuilder SetFloorAndArea(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftFloor floor)
        {
            long floorId;
            if (floor == null)
            {
                floorId = 0;
            }
            else
            {
                floorId = EntityIdProvider.Get(floor);
            }

            SingletonHolder0848.Set(builder, floorId);
            // Unlike the floor id, the area id has no 0 fallback: it stays null both when the
            // floor is null and when the floor has no area.
            long? areaId;
            if (floor == null)
            {
                areaId = null;
            }
            else
            {
                IXLAVO.Integriti.DbObjects.Area area = SingletonHolder11710.Get(floor);
                if (area == null)
                {
                    areaId = null;
                }
                else
                {
                    areaId = EntityIdProvider.Get(area);
                }
            }

            return builder.WithEntityId(NullableValueGetter.Get(ref areaId));
        }

        /// <summary>
        /// Calling SetActive() with no argument records true, so callers must pass false explicitly
        /// to record an inactive state.
        /// </summary>
        public static ReviewBuilder SetActive(this ReviewBuilder builder, bool active = true)
        {
            SentinelHolder084.Set(builder, active);
            return builder;
        }
    }
}
