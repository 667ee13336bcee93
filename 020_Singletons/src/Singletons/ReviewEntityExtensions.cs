using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// The entities a review names (the EkoTek listener's reviews): a user goes in the actor-user slot
    /// (Entity_1_ID, as ReviewBuilder.WithActorUser), any other entity in the entity slot (Entity_2_ID,
    /// as ReviewBuilder.WithEntityId).
    /// </summary>
    internal static class ReviewEntityExtensions
    {
        internal static void AddUser(this Review review, long userId) => review.Entity_1_ID = userId;

        internal static void AddEntity(this Review review, long entityId) => review.Entity_2_ID = entityId;

        internal static void AddArea(this Review review, long areaId) => review.Entity_2_ID = areaId;

        internal static void AddLocation(this Review review, long locationId) => review.Entity_2_ID = locationId;
    }
}
