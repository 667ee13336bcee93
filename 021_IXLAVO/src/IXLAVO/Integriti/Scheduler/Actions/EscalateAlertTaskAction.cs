namespace IXLAVO.Integriti.Scheduler.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using IXLAVO.Integriti.Common.Licensing;
    using IXLAVO.Integriti.DbObjects.Alert;
    using Scheduling;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.ORM;
    using IXLAVO.Util;

    /// <summary>
    /// Describes a task that escalates an alert based on the parameters listed.  New design doesnt allow us to inherit from DefaultTaskAction because of the difference in object types used.
    /// </summary>
    public class EscalateAlertTaskAction : TaskAction
    {
        /// <summary>
        /// Only the setter sets this; it is not serialized, so after loading from XML it stays null
        /// and AlertDefinitionID is the value that persists.
        /// </summary>
        private AlertDefinition m_alertDefinition;

        /// <summary>
        /// Starts empty and gets filled by InflateProperties when GroupIDs holds ids, so ToString
        /// can print group names once Execute has run.
        /// </summary>
        private List<AlertGroup> m_groups = new List<AlertGroup>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EscalateAlertTaskAction"/> class.
        /// </summary>
        public EscalateAlertTaskAction()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to change the priority of the alert.
        /// </summary>
        public bool ChangePriority { get; set; }

        /// <summary>
        /// Gets or sets the priority level to change the alert too.
        /// </summary>
        public AlertPriority PriorityLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to change the color of the alert.
        /// </summary>
        public bool ChangeColors { get; set; }

        /// <summary>
        /// Gets or sets the color to change the alerts foreground.
        /// </summary>
        public int ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets the color to change the alerts background.
        /// </summary>
        public int BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to change the alert group for the alert.
        /// </summary>
        public bool ChangeAlertGroups { get; set; }

        /// <summary>
        /// Gets or sets the alert groups to change the alert to.
        /// </summary>
        [XmlIgnore]
        public List<AlertGroup> AlertGroups
        {
            get { return m_groups; }
            set
            {
                m_groups = value;
                // Keeps GroupIDs in step with the groups, because only the ids are written to XML.
                // A null value throws here.
                GroupIDs = m_groups.Select(g => g.ID).ToList();
            }
        }

        /// <summary>
        /// Gets or sets the group IDs to populate to XML.
        /// </summary>
        public List<long> GroupIDs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the alert definition should change.
        /// </summary>
        public bool ChangeAlertDefinition { get; set; }

        /// <summary>
        /// Gets or sets the alert definition to update to alert to.
        /// </summary>
        [XmlIgnore]
        public AlertDefinition AlertDefinition
        {
            get { return m_alertDefinition; }
            set
            {
                m_alertDefinition = value;
                // Copies the ID, which is what gets serialized. Assigning null throws because
                // value.ID is read.
                AlertDefinitionID = new TypedIdentifier(value);
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the alert definition to populate to XML.
        /// </summary>
        public TypedIdentifier AlertDefinitionID { get; set; }

        /// <summary>
        /// Called to execute the task.
        /// </summary>
        /// <param name="context">The context of the callee.</param>
        /// <returns>True/False whether the task executed.</returns>
        public override bool Execute(ContextBase context)
        {
            // Only alert and widget contexts carry an alert. For any other context the method
            // returns false before the licence check and before anything is changed.
            AlertContext alertContext = context as AlertContext;
            AlertWidgetContext widgetContext = context as AlertWidgetContext;
            Alert alert = new Alert();
            if (alertContext != null)
            {
                alert = alertContext.Alert;
            }
            else if (widgetContext != null)
            {
                alert = widgetContext.Alert;
            }
            else
            {
                return false;
            }

            // Comes before any change to the alert, so an alert is never modified or saved without
            // this licence check.
            IntegritiLicense.CurrentValidatedLicense.RequiresFeature(FeatureType.AdvancedAlertFeatures);

            // The groups are loaded only for ToString's description. Execute itself builds
            // alert.AlertGroups from GroupIDs.
            InflateProperties();

            if (ChangePriority)
            {
                alert.Priority = PriorityLevel;
            }

            if (ChangeColors)
            {
                alert.ForegroundColor = ForegroundColor;
                alert.BackgroundColor = BackgroundColor;
            }

            if (ChangeAlertGroups)
            {
                // Each group is loaded with its own Load call, one per id. An empty GroupIDs
                // clears the alert's groups, and a duplicate id gives a duplicate entry.
                alert.Groups = GroupIDs.Select(gID =>
                {
                    AlertGroup group = new AlertGroup();
                    group.ID = gID;
                    group.Load();
                    return group;
                }).ToList();
            }

            if (ChangeAlertDefinition)
            {
                AlertDefinition alertDef = new AlertDefinition();
                // The explicit cast needs AlertDefinitionID to be set, which after deserialization
                // it is only when it was saved.
                alertDef.ID = (Guid)AlertDefinitionID.ID;
                alert.AlertDefinition = alertDef;
                // Loads through alert.AlertDefinition after the assignment, so the definition the
                // alert holds is the one that gets filled.
                alert.AlertDefinition.Load();
            }

            // The save runs later as a one-off job, while Execute returns true straight away. A
            // failure in the job is not reported to the caller.
            TaskManager.AddOneOffJob("Escalate Alert", () =>
            {
                using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
                using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.RepeatableRead))
                {
                    // The response and the save share one transaction, so the escalation response
                    // is committed only together with the saved alert.
                    this.AddAlertResponse(session, alert.ID, this.ToString(), AlertResponse.ResponseType.Escalated);
                    session.Save(alert);
                    transaction.Commit();
                }
            }, 5);

            return true;
        }

        private void InflateProperties()
        {
            // Loads only once. It is skipped when groups were already set through AlertGroups or
            // loaded earlier.
            if (m_groups.Count == 0)
            {
                if (GroupIDs.Count > 0)
                {
                    using (ISession session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
                    {
                        // Ids not found in the database are simply missing from the result, so
                        // m_groups can end up shorter than GroupIDs.
                        var groupQuery = session.CreateQuery<AlertGroup>().Where(Filter.AnyOf("ID", GroupIDs));
                        m_groups.AddRange(groupQuery.List());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the task.
        /// </summary>
        /// <returns>The name of the task.</returns>
        public override string ActionTypeName()
        {
            return "Escalate Alert";
        }

        /// <summary>
        /// Gets the name of the task action type.
        /// </summary>
        public override TaskActionType ActionType => TaskActionType.EscalateAlert;

        /// <summary>
        /// Default toString override.
        /// </summary>
        /// <returns>Returns the object in a string.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Escalate alert");
            List<string> actionList = new List<string>();

            if (ChangePriority)
            {
                actionList.Add($" priority changes to {PriorityLevel}");
            }

            if (ChangeColors)
            {
                actionList.Add($" colours change to lblForeground: {ForegroundColor}, lblBackground: {BackgroundColor}");
            }

            if (ChangeAlertGroups)
            {
                // This branch only runs when Count > 0, so the "<None>" case inside it can never
                // be reached. That matters because Aggregate with no elements would throw.
                if (AlertGroups.Count > 0)
                {
                    actionList.Add($" to groups [{(AlertGroups.Count == 0 ? "<None>" : AlertGroups.Select(ag => ag.Name).Aggregate((a, b) => a + ", " + b))}]");
                }
                else if (GroupIDs.Count > 0)
                {
                    // Used when ids exist but their groups have not been loaded yet, so no names
                    // are available.
                    actionList.Add(" to groups []");
                }
            }

            if (ChangeAlertDefinition)
            {
                actionList.Add(" change definition");
            }

            if (actionList.Count > 0)
            {
                // Every entry starts with a space, so they join as "Escalate alert priority
                // changes to X, change definition".
                sb.Append(actionList.Aggregate((a, b) => a + "," + b));
            }

            return sb.ToString();
        }
    }
}
