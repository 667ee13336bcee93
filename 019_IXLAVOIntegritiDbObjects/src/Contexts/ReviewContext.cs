/*
 * Wraps a review record, with its joined entities, for a scheduled task run on behalf of a user.
 * Descriptors expose the review, user, task and time fields. Entity extraction collects the
 * review's entities plus its optional camera, intercom point, card and asset. Item extraction and
 * CCTV playback time both fall back cleanly when no review is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Review Context")]
    public class ReviewContext : ScheduledTaskContext
    {
        /// <summary>
        /// The user and task are handed to the base; only the review is kept here.
        /// </summary>
        public ReviewContext(User user, ReviewJoinEntities review, ScheduledTask task) : base(task, user)
        {
            Review = review;
        }
        
        public ReviewJoinEntities Review { get; set; }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            // A fresh list, not the base list; "User", "Task" and the two time entries are named
            // by string.
            var descriptors = new List<PropertyDescriptor>();
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Review), typeof(ReviewJoinEntities), new Attribute[] { new IRDisplayNameAttribute("Review") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("User", typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("Task", typeof(ScheduledTask), new Attribute[] { new IRDisplayNameAttribute("Task") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false));
            return descriptors;
        }

        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            // OfType keeps only entries that are AbstractIntegritiObject and drops the rest, so a
            // review whose entities include other types gives a shorter list.
            var entities = Review.Entities.OfType<AbstractIntegritiObject>().ToList();
            // Each optional link is added only when present, so the result never holds nulls from
            // these four fields.
            if(Review.Camera != null)
                entities.Add(Review.Camera);

            if(Review.IntercomPoint != null)
                entities.Add(Review.IntercomPoint);
            
            if(Review.Card != null)
                entities.Add(Review.Card);
            
            if(Review.RTLSAsset != null)
                entities.Add(Review.RTLSAsset);
            
            return entities;
        }
        
        public override List<DBObject> ExtractAssociatedItems()
        {
            // With no review the result is an empty list, not null.
            return Review == null ? new List<DBObject>() : new List<DBObject> { Review };
        }
        
        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            // With no review, the base decides the time; otherwise the review's local generation
            // time is used, whatever lastModified says.
            if (Review == null)
                return base.ExtractCCTVPlaybackTime(lastModified);

            return Review.LocalTimeGenerated;
        }
    }
}
