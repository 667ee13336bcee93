/*
 * Starts a guard tour for a user and then fires the tour's actions. StartTour looks up the
 * definition by id and throws if it is missing or the user is null. It also throws if the guard
 * already has an instance whose state is 1. Otherwise it builds a new instance, computes its
 * actions from the database's UTC time, saves the instance, and passes the actions to
 * RunTourActions. Any exception is thrown before the save, so a failed start stores nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.DbObjects.GuardTour;
using System.Diagnostics;
using IXLAVO.Logging;

namespace Scheduling
{
    public sealed class GuardTourStarter
    {
        /// <summary>
        /// Create a tour instance in the database
        /// </summary>
        /// <param name="session">Session to be using</param>
        /// <param name="tourGuid">ID of the tour definition to create instance for</param>
        /// <param name="user">Guard starting the tour</param>
        public static void StartTour(ISession session, Guid tourGuid, User user)
        {
            var tour = session.CreateLinqQuery<GuardTourDefinition>()
                .Where(x => x.ID == tourGuid).FirstOrDefault();

            if (tour == null)
            {
                throw new GuardTourNotFoundException(tourGuid);
            }

            if (user == null)
            {
                throw new DbRecordMismatchException("User is not valid");
            }

            // The state is compared by its numeric value, so any instance whose state converts to
            // 1 blocks a new start for this guard.
            var existingTourInstance = session.CreateLinqQuery<GuardTourInstance>()
                .Where(x => x.Guard == user && (int)x.State == 1).FirstOrDefault();

            if (existingTourInstance != null)
            {
                throw new InvalidGuardTourException("Guard already has an active guard tour");
            }

            // The start time comes from the database server, not the local machine clock.
            var time = session.GetDatabaseUTCNow();
            DateTimeOffset timeOffset = default(DateTimeOffset);
            timeOffset = time;

            var instance = new GuardTourInstance();
            instance.Guard = user;
            instance.TourDefinition = tour;

            // The actions are taken from the instance before it is saved, and run only after the
            // save returns.
            var actions = instance.GetTourActions(timeOffset);
            session.Save(instance);

            RunTourActions(actions);
        }

        /// <summary>
        /// Run the tour actions on a background task
        /// </summary>
        /// <param name="actions"></param>
        public static void RunTourActions(IEnumerable<TourAction> actions)
        {
            // An empty sequence returns here without logging or starting a task.
            if (!actions.Any())
            {
                return;
            }

            Log.Write(LogLevel.Debug, "in scheduled actions call");

            // The task is not awaited, so StartTour returns before the actions finish, and errors
            // inside them never reach the caller.
            Task.Factory.StartNew(() =>
            {
                foreach (var tourAction in actions)
                {
                    IXLAVO.Integriti.Scheduler.Actions.TaskAction.ExecuteSerializedAction(tourAction.TaskActionXML, tourAction.Context);
                }
            });
        }
    }
}
