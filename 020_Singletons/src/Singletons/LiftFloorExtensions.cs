/*
 * Fluent extension methods that put a lift floor's identifier, its area's identifier or an enabled
 * flag onto a ReviewBuilder, returning a builder so calls can be chained.
 */
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public static class LiftFloorExtensions
    {
        public static ReviewBuilder SetFloor(this ReviewBuilder builder, LiftFloor floor)
        {
            // A null floor is passed on as id 0 instead of being dereferenced.
            InstanceHolder1397.Invoke(builder, floor == null ? 0L : EntityIdProvider.Call(floor));
            return builder;
        }

        public static ReviewBuilder SetFloorArea(this ReviewBuilder builder, LiftFloor floor)
        {
            SingletonHolder0848.Invoke(builder, floor == null ? 0L : EntityIdProvider.Call(floor));
            // areaId stays null when the floor or its area is missing; its value is then read by
            // reference and the builder returned by WithEntityId is returned.
            long? areaId = null;
            if (floor != null)
            {
                Area area = SingletonHolder11710.Call(floor);
                if (area != null)
                {
                    areaId = EntityIdProvider.Call(area);
                }
            }
            return builder.WithEntityId(NullableValueGetter.Call(ref areaId));
        }

        public static ReviewBuilder SetEnabled(this ReviewBuilder builder, bool enabled = true)
        {
            SentinelHolder084.Invoke(builder, enabled);
            return builder;
        }
    }
}
