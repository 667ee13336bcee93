using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using Scheduling;

namespace App.Reporting
{
    /// <summary>
    /// The guard tour service the server hands to each client (ClientServicesProvider), written
    /// from IGuardTourServices. Each call works on a tour run as the scheduler's guard tour
    /// actions do (021's StartGuardTourTaskAction and SkipGuardTourStepTaskAction): the run is
    /// changed by the guard tour operations, saved, then the actions it raised are run.
    /// </summary>
    public sealed class GuardTourService : IGuardTourServices, IDisposable
    {
        public event EventHandler<GuardTourInstancesChangedEventArgs> GuardTourInstancesChanged;

        public GuardTourService()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += OnMessageReceived;
        }

        public void Dispose()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= OnMessageReceived;
        }

        /// <summary>Tells the clients which tour runs changed in the database.</summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message is DataChangedMessage message && message.EntityType == typeof(GuardTourInstance))
                GuardTourInstancesChanged?.Invoke(this, new GuardTourInstancesChangedEventArgs(message.Identities.OfType<Guid>().ToList()));
        }

        public void StartNewTour(Guid tourDefID, long tourGuardID)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                GuardTourStarter.StartTour(session, tourDefID, session.GetObject<User>(tourGuardID));
            }
        }

        public void SkipToSpecificStep(Guid tourInstanceID, string stepToSkipTo)
        {
            Change(tourInstanceID, (tour, now) => GuardTourOperations.StartStepByName(tour, stepToSkipTo, now));
        }

        public void SkipToNextStep(Guid tourInstanceID)
        {
            Change(tourInstanceID, GuardTourOperations.AdvanceTour);
        }

        public void SkipToFirstStep(Guid tourInstanceID)
        {
            Change(tourInstanceID, GuardTourOperations.StartFirstStep);
        }

        public void SkipToLastStep(Guid tourInstanceID)
        {
            Change(tourInstanceID, GuardTourOperations.StartLastStep);
        }

        /// <summary>Ends the run: a forced stop or a finish, as GuardTourInstance.EndTour sets it.</summary>
        public void StopTour(Guid tourInstanceId, bool force = false)
        {
            Change(tourInstanceId, (tour, now) =>
            {
                tour.EndTour(force, now);
                return new List<TourAction>();
            });
        }

        /// <summary>Sets the notes of the run's step of that name; an unknown name changes nothing.</summary>
        public void AddNoteToStep(Guid tourInstanceID, string stepNote, string stepName)
        {
            Change(tourInstanceID, (tour, now) =>
            {
                AbstractGuardTourStepInstance step = GuardTourExtensions.BuildStepList(tour).FirstOrDefault(s => s.StepDefinition.Name == stepName);
                if (step != null)
                    step.Notes = stepNote;
                return new List<TourAction>();
            });
        }

        public void MarkStepCompleted(Guid tourInstanceID, string stepToComplete, bool forced = false)
        {
            Change(tourInstanceID, (tour, now) => GuardTourOperations.CompleteStepByName(tour, stepToComplete, now, forced));
        }

        /// <summary>Loads the run, changes it at the database's time, saves it, then runs the actions the change raised.</summary>
        private static void Change(Guid tourInstanceID, Func<GuardTourInstance, DateTimeOffset, List<TourAction>> change)
        {
            List<TourAction> actions;
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                GuardTourInstance tour = session.GetObject<GuardTourInstance>(tourInstanceID);
                DateTimeOffset now = session.GetDatabaseUTCNow();
                actions = change(tour, now);
                session.Save(tour);
            }
            GuardTourStarter.RunTourActions(actions);
        }
    }
}
