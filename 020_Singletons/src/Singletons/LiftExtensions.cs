/*
 * Adds lift destination data to a ReviewBuilder: the floor's id, the id of the floor's area as the
 * builder's entity id, and the car's id. 0 is recorded for a null floor or car.
 */
namespace Singletons
{
    public static class LiftExtensions
    {
        public static ReviewBuilder WithDestinationFloor(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftFloor floor)
        {

            long
            floorKey = (floor == null) ?
            0 :
            EntityIdProvider.Call(floor);

            SingletonHolder0848.Invoke(builder, floorKey);

            IXLAVO.Integriti.DbObjects.Area area = (floor == null) ? null : SingletonHolder11710.Call(floor);

            // A null floor, or a floor whose area is null, leaves buildingKey empty, and
            // NullableValueGetter decides which entity id that becomes.
            System.Nullable<long>
            buildingKey = (area == null) ?
            new System.Nullable<long>() :
            EntityIdProvider.Call(area);

            return builder.WithEntityId(NullableValueGetter.Call(ref buildingKey));
        }
        public static ReviewBuilder WithDestinationCar(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftCar car)
        {

            long
            carKey = (car == null) ?
            0 :
            EntityIdProvider.Call(car);

            InstanceHolder1397.Invoke(builder, carKey);
            // Unlike WithDestinationFloor, which returns the WithEntityId result, this returns the
            // builder it was given.
            return builder;
        }
    }
}
