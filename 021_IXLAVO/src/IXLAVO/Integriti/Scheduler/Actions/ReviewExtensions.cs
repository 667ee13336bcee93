using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The review fields the log-review action fills, written on the review's entity slots: the user
    /// in slot 1, the door in 2, the location in 3, the input in 4 (entity ids carry their type, so
    /// Review.User/Door/Location read them back from any slot); the description is the review text.
    /// </summary>
    internal static class ReviewExtensions
    {
        public static object GetId(this DBObject item) => item.GetIdentity();

        public static void SetUserId(this Review review, object id) => review.Entity_1_ID = Convert.ToInt64(id);

        public static void SetDoorId(this Review review, object id) => review.Entity_2_ID = Convert.ToInt64(id);

        public static void SetLocationId(this Review review, object id) => review.Entity_3_ID = Convert.ToInt64(id);

        public static void SetInputId(this Review review, object id) => review.Entity_4_ID = Convert.ToInt64(id);

        /// <summary>
        /// The review has no column for a cardholder Guid, so it is not stored.
        /// </summary>
        public static void SetCardholderId(this Review review, Guid? id)
        {
        }

        public static string GetDescription(this Review review) => review.Text ?? "";

        public static void SetDescription(this Review review, string text) => review.Text = text;
    }
}
