/*
 * Collects the values for a Review through settable properties and chainable With methods, then
 * Build creates the Review from them. The description is kept in a StringBuilder so it can be
 * built up in pieces. Build stamps the current UTC time when no TimeGenerated was set. The builder
 * is not reset by Build, so its values carry over to any later Build call.
 */
using System;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public partial class ReviewBuilder
    {
        /// <summary>
        /// Null means unset, and Build then uses the time of the Build call. WithTimeGenerated
        /// instead fixes the time at the moment it is called.
        /// </summary>
        private DateTimeOffset? _timeGenerated;
        private Actor _actor;
        private IXLAVO.Integriti.DbObjects.ReviewBase.Transitions _transition;
        private IXLAVO.Integriti.DbObjects.ReviewBase.Levels _level;
        private Controller _controller;
        private object _object1;
        private object _object2;
        private long _entity1ID;
        private long _entity2ID;
        private long _entity3ID;
        private long _entity4ID;
        private long _entity5ID;
        private bool _containsUserStateChange;
        /// <summary>
        /// Starts empty so AppendDescription works without a prior SetDescription. The Description
        /// setter and SetDescription replace this buffer instead of clearing it.
        /// </summary>
        private System.Text.StringBuilder _description = new System.Text.StringBuilder();

        public ReviewBuilder()
        {
        }

        public DateTimeOffset? TimeGenerated
        {
            get { return _timeGenerated; }
            set { _timeGenerated = value; }
        }

        public Actor Actor
        {
            get { return _actor; }
            set { _actor = value; }
        }

        public IXLAVO.Integriti.DbObjects.ReviewBase.Transitions Transition
        {
            get { return _transition; }
            set { _transition = value; }
        }

        public IXLAVO.Integriti.DbObjects.ReviewBase.Levels Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string Description
        {
            get { return _description.ToString(); }
            // Replacing the buffer means a StringBuilder returned earlier by AppendDescription or
            // SetDescription no longer changes the description.
            set { _description = new System.Text.StringBuilder(value); }
        }

        public Controller Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        public object Object1
        {
            get { return _object1; }
            set { _object1 = value; }
        }

        public object Object2
        {
            get { return _object2; }
            set { _object2 = value; }
        }

        public long Entity_1_ID
        {
            get { return _entity1ID; }
            set { _entity1ID = value; }
        }

        public long Entity_2_ID
        {
            get { return _entity2ID; }
            set { _entity2ID = value; }
        }

        public long Entity_3_ID
        {
            get { return _entity3ID; }
            set { _entity3ID = value; }
        }

        public long Entity_4_ID
        {
            get { return _entity4ID; }
            set { _entity4ID = value; }
        }

        public long Entity_5_ID
        {
            get { return _entity5ID; }
            set { _entity5ID = value; }
        }

        public bool ContainsUserStateChange
        {
            get { return _containsUserStateChange; }
            set { _containsUserStateChange = value; }
        }

        /// <summary>
        /// Returns the live buffer so callers can keep appending. For example, starting empty,
        /// AppendDescription("Door ").Append("opened") leaves Description as "Door opened".
        /// </summary>
        public System.Text.StringBuilder AppendDescription(string text)
        {
            _description.Append(text);
            return _description;
        }

        public System.Text.StringBuilder SetDescription(string text)
        {
            _description = new System.Text.StringBuilder(text);
            return _description;
        }

        /// <summary>
        /// Runs an optional step inside a chain. A null action is skipped, and the same builder is
        /// returned either way.
        /// </summary>
        public ReviewBuilder ThenApply(Action<ReviewBuilder> modifyAction)
        {
            if (modifyAction != null)
            {
                modifyAction(this);
            }
            return this;
        }

        /// <summary>
        /// Stores the user's ID in Entity_1_ID and leaves Actor untouched, and a null user gives 0.
        /// The local passUser refers to this same instance.
        /// </summary>
        public ReviewBuilder WithActorUser(IXLAVO.Integriti.DbObjects.User userObject)
        {
            ReviewBuilder passUser = this;
            long userID;
            if (userObject == null)
                userID = 0;
            else
                userID = userObject.ID;
            passUser.Entity_1_ID = userID;
            return this;
        }

        /// <summary>
        /// Writes the same slot as WithActorUser, so whichever of the two runs last decides
        /// Entity_1_ID.
        /// </summary>
        public ReviewBuilder WithActorId(long ID)
        {
            Entity_1_ID = ID;
            return this;
        }

        /// <summary>
        /// Fills Entity_2_ID. Entities 3 to 5 can only be set through their properties.
        /// </summary>
        public ReviewBuilder WithEntityId(long ID)
        {
            Entity_2_ID = ID;
            return this;
        }

        public ReviewBuilder WithTimeGenerated()
        {
            TimeGenerated = DateTimeOffset.UtcNow;
            return this;
        }

        /// <summary>
        /// Passes the six constructor values, then copies Object1, Object2, the five entity IDs,
        /// the user-state flag and Priority. SourceName is overwritten only when ServerName is
        /// non-null; otherwise the Review keeps the value its constructor gave it.
        /// </summary>
        public Review Build()
        {
            DateTimeOffset? tim = TimeGenerated;
            Review tempReview = new Review((tim.HasValue ? tim.GetValueOrDefault() : DateTimeOffset.UtcNow),
                Actor, Transition, Level, Description, Controller);
            tempReview.Object_1 = this.Object1;
            tempReview.Object_2 = this.Object2;
            tempReview.Entity_1_ID = this.Entity_1_ID;
            tempReview.Entity_2_ID = this.Entity_2_ID;
            tempReview.Entity_3_ID = this.Entity_3_ID;
            tempReview.Entity_4_ID = this.Entity_4_ID;
            tempReview.Entity_5_ID = this.Entity_5_ID;
            tempReview.m_containsUserStateChange = this.ContainsUserStateChange;
            tempReview.Priority = this.Priority;
            if (this.ServerName != null) tempReview.SourceName = this.ServerName;
            return tempReview;
        }
    }
}
