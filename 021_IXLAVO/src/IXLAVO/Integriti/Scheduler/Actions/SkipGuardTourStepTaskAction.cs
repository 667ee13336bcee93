/*
 * Configures and runs a scheduler action that moves ongoing guard tours to another step or ends
 * them. Execute first works out a tour definition ID, either from the configured Definition or
 * from a GuardTourContext. It then works out a guard ID from the context user, or from the
 * configured Guard if one is set. It loads the ongoing tour instances matching GuardTourID, the
 * definition and the guard, applies the chosen SkipType through GuardTourOperations, saves each
 * instance and runs the returned tour actions. IsPropertyVisible and ToString read the same
 * configuration properties to drive the editor and build a summary.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System.ComponentModel;
using App.Mqtt;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Implements IDynamicPropertyVisibility so the configuration editor can hide Definition and
    /// StepToSkipTo when the current settings make them irrelevant.
    /// </summary>
    public class SkipGuardTourStepTaskAction : TaskAction, IDynamicPropertyVisibility
    {
        public SkipGuardTourStepTaskAction()
        {
            // A freshly constructed action starts with Specific, while SetInitialConfig below sets
            // FromContext, so the resulting value depends on whether that override runs.
            DefinitionSource = GuardTourDefinitionSource.Specific;
        }

        public override TaskActionType ActionType
        {
            get { return TaskActionType.SkipGuardTourStep; }
        }

        /// <summary>
        /// Used in Execute only as an exact filter on the tour instance ID, so no tour matches
        /// unless this equals the instance's ID.
        /// </summary>
        public Guid GuardTourID { get; set; }

        [IRDescription("The Source of the Guard Tour Definition where the Skip Guard Tour Step Task Action is to be executed.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Guard Tour Definition Source")]
        public GuardTourDefinitionSource DefinitionSource { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Guard Tour Definition")]
        [IRDescription("The Definition of the Guard Tour where the Skip Guard Tour Step Task Action is to be executed.")]
        public SerializedIntegritiObjectRef<GuardTourDefinition> Definition { get; set; }

        /// <summary>
        /// Convenience view of Definition's ID: reading gives an empty Guid when Definition is
        /// null, and writing replaces Definition with a new reference whose Name is just the Guid
        /// text.
        /// </summary>
        public Guid DefinitionID
        {
            get 
            { 
                var tmp = Definition?.ID;
                var retVal = tmp is Guid ? (Guid)tmp : Guid.Empty;
                return retVal;
            }
            set 
            { 
                Definition = new SerializedIntegritiObjectRef<GuardTourDefinition>();
                Definition.ID = value;
                Definition.Name = value.ToString();
            }
        }

        /// <summary>
        /// Under the ShouldSerialize naming convention this keeps DefinitionID out of serialized
        /// output, so only the Definition reference itself is persisted.
        /// </summary>
        public bool ShouldSerializeDefinitionID()
        {
            return false;
        }

        [IRCategory("Configuration")]
        [IRDisplayName("Guard (optional)")]
        [IRDescription("The User who is currently on Tour.\n" +
                        "  If not specified, the user from the current context will automatically be used.")]
        [DisplayFormat(NullDisplayText = "Use From Context")]
        public SerializedEntityRef<User> Guard { get; set; }

        /// <summary>
        /// Reads 0 when Guard is null, and Execute treats 0 as "use the context user". Setting it
        /// builds a new reference named after the number, so setting 0 produces a non-null Guard
        /// that Execute still ignores.
        /// </summary>
        public long GuardID
        {
            get
            {
                var tmp = Guard;
                return tmp == null ? 0 : tmp.ID;
            }
            set
            {
                Guard = new SerializedEntityRef<User>();
                Guard.Name = value.ToString();
                Guard.ID = value;
            }
        }

        /// <summary>
        /// Keeps GuardID out of serialized output for the same reason as DefinitionID, leaving
        /// Guard as the stored value.
        /// </summary>
        public bool ShouldSerializeGuardID()
        {
            return false;
        }

        [IRDisplayName("Skip To...")]
        [IRCategory("Configuration")]
        public SkipType SkipStepType { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Step Name To Skip To")]
        [IRDescription("The name of the Step to skip this tour to.")]
        public string StepToSkipTo { get; set; }

        /// <summary>
        /// Sets Tour Action Configuration untill specifically configured
        /// </summary>
        protected override void SetInitialConfig()
        {
            DefinitionSource = GuardTourDefinitionSource.FromContext;
            SkipStepType = SkipType.Next;
        }

        /// <summary>
        /// Validates this instance. Throws an exception if the configuration of this instance is not valid.
        /// </summary>
        public override void Validate()
        {
            // Base validation runs first, so its errors are reported before this class's checks.
            base.Validate();

            if (DefinitionSource == GuardTourDefinitionSource.Specific)
            {
                if (Definition == null)
                {
                    throw new Exception("Guard Tour Definition must be specified if Guard Tour Definition Source is set to Specific.");
                }
            }
         
            // A Specific skip with no step name is rejected here regardless of the definition
            // source, even though the message text mentions an exception.
            if (SkipStepType == SkipType.Specific)
            {
                if (string.IsNullOrEmpty(StepToSkipTo))
                {
                    throw new Exception($"When 'Skip to...' is set to {SkipType.Specific}, StepToSkipTo must be filled in, unless Guard Tour Definition Source is {GuardTourDefinitionSource.FromContext}.");
                }
            }
        }

        public override bool Execute(ContextBase context)
        {
            // If DefinitionSource is neither Specific nor FromContext, this value is left as it is
            // and is used unchanged in the tour query.
            Guid definitionId = Guid.Empty;

            if (DefinitionSource == GuardTourDefinitionSource.Specific)
            {
                // Rejects both a missing reference and a reference holding an empty Guid,
                // returning false so the scheduler sees the action as not executed.
                if (!(Definition?.ID is Guid g) || (g == Guid.Empty))
                {
                    Logger.LogEvent(LogLevel.WARNING, "Skip Guard Tour Step Action: Definition Source is specified, but no definition is set.");
                    return false;
                }
                definitionId = g;
            }
            else if (DefinitionSource == GuardTourDefinitionSource.FromContext)
            {
                var gc = context as GuardTourContext;
                if (gc == null)
                {
                    Logger.LogEvent(LogLevel.WARNING, "Skip Guard Tour Step Action: Definition from context is specified, but the context is not a Guard Tour Context.");
                    return false;
                }
                // The tour or its definition may be absent from a GuardTourContext, and either
                // case fails here rather than querying with an unknown definition.
                var targetDefinition = gc.Tour?.Definition;
                if (targetDefinition == null)
                {
                    Logger.LogEvent(LogLevel.WARNING, "Skip Guard Tour Step Action: Definition from context is specified, but no definition found from context.");
                    return false;
                }
                definitionId = targetDefinition.ID;
            }

            // Get the guard from the context
            long guard_id = context?.User?.ID ?? 0;

            // Let 'From Context' for guard_id be overridden by a specified Guard
            if ((Guard?.ID ?? 0) != 0)
            {
                // For example, with a context user ID of 12 and a Guard ID of 40, the action
                // targets guard 40; with a Guard ID of 0 it stays at 12.
                guard_id = Guard.ID;
            }

            if (guard_id == 0)
            {
                Logger.LogEvent(LogLevel.WARNING, "Guard Tour Action could not determine the guard. Ensure that an Integriti User is set, or the Guard is set.");
                return false;
            }

            // Get the context time if we don't have one
            var contextTime = context?.LocalDateTime ?? DateTimeOffset.Now;

            // For guard tour events the time the event occurred replaces the context's local time,
            // so step timings follow the triggering event rather than when the action ran.
            if (context is GuardTourContext sourceContext)
                contextTime = sourceContext.DateTimeOccurred;

            // Search for all tours that this user is on
            using var session = SchedulerService.Instance.SchedulerEnvironment.GetSession();
            // All four conditions must match, so the result is normally at most one instance; an
            // empty result is not an error and still returns true.
            var tours = from o in session.CreateLinqQuery<GuardTourInstance>()
                        where (int)o.State == (int)GuardTourState.Ongoing &&
                            o.ID == GuardTourID &&
                            o.Definition.ID == definitionId &&
                            o.Guard.ID == guard_id
                        select o;

            // ToList loads the matching instances before any of them is changed and saved within
            // the same session.
            foreach (var instance in tours.ToList())
            {
                // Starting with an empty list means the End case, which produces no actions,
                // passes an empty list to RunTourActions.
                List<TourAction> actionsToExecute = new List<TourAction>();
                switch (SkipStepType)
                {
                    case SkipType.Next:
                        actionsToExecute = GuardTourOperations.AdvanceTour(instance, contextTime);
                        break;
                    case SkipType.Specific:
                        if (string.IsNullOrEmpty(StepToSkipTo))
                        {
                            continue; // Validated elsewhere, but screw it to be safe
                        }
                        actionsToExecute = GuardTourOperations.StartStepByName(instance, StepToSkipTo, contextTime);
                        break;
                    case SkipType.First:
                        actionsToExecute = GuardTourOperations.StartFirstStep(instance, contextTime);
                        break;
                    case SkipType.Last:
                        actionsToExecute = GuardTourOperations.StartLastStep(instance, contextTime);
                        break;
                    case SkipType.End:
                        // Ending the tour changes the instance directly and returns no follow-up
                        // actions, unlike the step-changing operations above.
                        instance.EndTour(false, contextTime);
                        break;
                }

                // The instance is saved before its actions run, so those actions happen after the
                // new step or end state has been written.
                session.Save(instance);

                GuardTourStarter.RunTourActions(actionsToExecute);
            }

            return true;
        }

        /// <summary>
        /// The converter presents each member through its IRDescription text, such as "End of
        /// Tour", instead of the raw enum name.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SkipType
        {
            [IRDescription("Next Step")]
            Next,
            [IRDescription("Specific Step")]
            Specific,
            [IRDescription("First Step")]
            First,
            [IRDescription("Last Step")]
            Last,
            [IRDescription("End of Tour")]
            End,
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // The case labels must match the property names exactly; renaming either property
            // without updating them would leave it always visible.
            switch (propertyName)
            {
                case "Definition":
                    return DefinitionSource == GuardTourDefinitionSource.Specific;
                case "StepToSkipTo":
                    return SkipStepType == SkipType.Specific;
                default:
                    return true;
            }
        }

        public override string ToString()
        {
            // For example, Specific with a Definition named Patrol A, Specific skip to Gate and no
            // Guard gives "Skip [Patrol A] to step [To 'Gate'] for guard [From Context]".
            var guardTourDefinition = DefinitionSource == GuardTourDefinitionSource.Specific ? (Definition?.Name ?? "Specified") : "From Context";
            var skipType = SkipStepType == SkipType.Specific ? "To '" + StepToSkipTo + "'" : SkipStepType.ToString();
            var guard = Guard?.ToString() ?? "From Context";

            return $"Skip [{guardTourDefinition}] to step [{skipType}] for guard [{guard}]";
        }
    }
}
