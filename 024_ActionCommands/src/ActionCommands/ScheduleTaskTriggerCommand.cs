namespace ActionCommands
{
    using System;
    using IXLAVO.ORM;
    using IXLAVO.Integriti.DbObjects.Scheduler;

    /// <summary>
    /// class that represents invoking an Action task on a pre-defined Scheduled task
    /// </summary>
    /// <seealso cref="SessionCommand" />
    public class ScheduleTaskTriggerCommand : SessionCommand
    {
        private Guid scheduledTaskId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleTaskTriggerCommand"/> class.
        /// </summary>
        /// <param name="scheduledTaskId">The scheduled task identifier.</param>
        public ScheduleTaskTriggerCommand(Guid scheduledTaskId)
        {
            this.scheduledTaskId = scheduledTaskId;
        }

        /// <summary>
        /// Invokes an action for a specified user.
        /// </summary>
        /// <param name="webSession">The web session.</param>
        /// <param name="environment">The web interface environment.</param>
        public override void Execute(WebSession webSession, IWebInterfaceEnvironment environment)
        {
            var session = environment.OpenSession(webSession);

            using (session)
            {
                // The trigger time is one day in the past, so the trigger is already due when it
                // is saved.
                var triggerTime = DateTimeOffset.UtcNow.Subtract(new TimeSpan(1, 0, 0, 0));
                // The task is referenced by its ID alone, and no other task fields are set here.
                var trigger = new ScheduledTimeTrigger { Task = ORMUtilities.AcceptEntityChanges<ScheduledTask>(new ScheduledTask { ID = this.scheduledTaskId }), TriggerTime = triggerTime };
                session.Save(trigger);
            }
        }
    }
}
