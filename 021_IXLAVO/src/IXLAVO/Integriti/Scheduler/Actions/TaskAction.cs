/*
 * Defines the base for scheduled task actions and the static code that creates, copies and runs
 * them. A static constructor maps each concrete subclass's ActionType to its type, and
 * CreateInstance uses that map to build a configured action. Actions travel as XML: Clone and
 * ExecuteSerializedAction rebuild them through SerializeHelper, and ExecuteSerializedActionAsync
 * runs the latter on a background task. ExecuteAction prepares the context, reloading its entities
 * and setting the client operator, before calling the subclass's Execute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Lets the XML serializer recognise each listed subclass where the declared type is
    /// TaskAction.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(RunExternalProgramTaskAction))]
    [XmlInclude(typeof(ExecuteCodeAction))]
    [XmlInclude(typeof(ExecuteReportTaskAction))]
    [XmlInclude(typeof(CleanupDatabaseTaskAction))]
    [XmlInclude(typeof(SetCustomItemValueTaskAction))]
    [XmlInclude(typeof(StartGuardTourTaskAction))]
    [XmlInclude(typeof(SaveEvidenceToVaultTaskAction))]
    [XmlInclude(typeof(ChangeSystemProgramming))]
    [XmlInclude(typeof(SendCameraToPtzPresetTaskAction))]
    [XmlInclude(typeof(SendHTTPRequestTaskAction))]
    [XmlInclude(typeof(SkipGuardTourStepTaskAction))]
    [XmlInclude(typeof(SequentialTaskAction))]
    [XmlInclude(typeof(DelayTaskAction))]
    [XmlInclude(typeof(ParallelTaskAction))]
    [XmlInclude(typeof(LogReviewTaskAction))]
    [XmlInclude(typeof(DBBackupTaskAction))]
    [XmlInclude(typeof(ControllerActionTaskAction))]
    [XmlInclude(typeof(EscalateAlertTaskAction))]
    [XmlInclude(typeof(ControlWorkstationTaskAction))]
    [XmlInclude(typeof(SendCommunicationMessageTaskAction))]
    [XmlInclude(typeof(SyncTimeTaskAction))]
    [XmlInclude(typeof(IntegratedDeviceInvokeCommandTaskAction))]


    public abstract class TaskAction
    {
        private static Dictionary<TaskActionType, Type> sm_TypeMap;

        /// <summary>
        /// Instantiates every concrete subclass once, through its public parameterless constructor
        /// and without SetInitialConfig, only to read ActionType. If two subclasses return the same
        /// ActionType, Dictionary.Add throws and the type fails to initialise. A subclass lacking a
        /// public parameterless constructor fails the same way.
        /// </summary>
        static TaskAction()
        {
            sm_TypeMap = new Dictionary<TaskActionType, Type>();
            var types = typeof (TaskAction).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof (TaskAction)) && !t.IsAbstract);
            foreach (Type t in types)
            {
                var task = (TaskAction)Activator.CreateInstance(t);
                sm_TypeMap.Add(task.ActionType, t);
            }
            
        }

        protected TaskAction()
        {
        }

        /// <summary>
        /// The action's number, stored with it; names the class of its custom code and its workstation messages.
        /// </summary>
        public long ID { get; set; }

        [XmlIgnore]
        public IXLAVO.Integriti.DbObjects.Operator OperatorToRunAs { get; set; } 

        public virtual string ActionTypeName()
        {
            return ActionType.ToString();
        }

        public virtual void Validate()
        { }

        [IRDescription("If selected, if this task returns an error, the remaining tasks will still execute.\nIf not selected, the remaining tasks will not run.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Ignore Errors")]
        public bool IgnoreErrors { get; set; }

        protected virtual void SetInitialConfig()
        {
        }

        [XmlIgnore]
        public Type ContextType { get; set; }

        /// <summary>
        /// Copies the action by a serialize and deserialize round trip. The copy is built fresh
        /// from the XML text rather than sharing objects with this instance.
        /// </summary>
        public TaskAction Clone()
        {
            return SerializeHelper.DeserializeItem<TaskAction>(SerializeHelper.SerializeItem(this));
        }
        public abstract bool Execute(ContextBase context);

        /// <summary>
        /// Returns null for an ActionType with no concrete subclass. Otherwise it builds a new
        /// instance and, unlike the static scan, runs SetInitialConfig so the subclass can set its
        /// defaults.
        /// </summary>
        public static TaskAction CreateInstance(TaskActionType actionType)
        {
            if (!sm_TypeMap.TryGetValue(actionType, out var type))
            {
                return null;
            }
            var task = (TaskAction)Activator.CreateInstance(type);
            task.SetInitialConfig();
            return task;
        }

        public abstract TaskActionType ActionType { get; }

        /// <summary>
        /// The task started below is neither returned nor awaited. Any exception is caught and
        /// logged inside ExecuteSerializedAction, so the caller never sees a failure. An empty
        /// definition returns before logging or starting anything.
        /// </summary>
        public static void ExecuteSerializedActionAsync(string xmlActionDefinition, ContextBase context)
        {
            if (string.IsNullOrEmpty(xmlActionDefinition))
            {
                return;
            }

            Logger.Info($"Task thread started to execute {context?.GetType()?.Name ?? ""}");

            Task.Factory.StartNew(() => ExecuteSerializedAction(xmlActionDefinition, context));
        }

        public static void ExecuteSerializedAction(string xmlActionDefinition, ContextBase context)
        {
            if (string.IsNullOrEmpty(xmlActionDefinition))
            {
                return;
            }
            try
            {
                var action = SerializeHelper.DeserializeItem<TaskAction>(xmlActionDefinition);
                ExecuteAction(action, context);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to execute task action");
            }
        }

        public static void ExecuteAction(TaskAction action, ContextBase context)
        {
            // The base GetFlattenedChildren always contains the action itself, so only an override
            // that returns an empty list stops the run here.
            if (!action.GetFlattenedChildren().Any())
            {
                return;
            }
            // A context tied to the database has its entities reloaded in a short-lived session,
            // so the action works on current data. Either way the context runs as the client
            // operator.
            if (context.IsAssignedToDatabase())
            {
                using (var s = ApplicationDbConnection.Instance.CreateSessionNoCache())
                {
                    context.ReloadEntitiesFromDB(s);
                    context.Operator = ApplicationDbConnection.Instance.ClientOperator;
                }
            }
            else
            {
                context.Operator = ApplicationDbConnection.Instance.ClientOperator;
            }

            // Execute's result is discarded, so ExecuteAction reports nothing back to its caller.
            action.Execute(context);
        }


        public virtual IList<TaskAction> GetFlattenedChildren()
        {
            var list = new List<TaskAction>();
            list.Add(this);
            return list;
        }


        /// <summary>
        /// Records a response on an alert as the embedded application operator. The alert is
        /// referenced through a new object carrying only its ID, and the save goes through the
        /// caller's session.
        /// </summary>
        protected void AddAlertResponse(ISession session, Guid alertID, string text,
                                        AlertResponse.ResponseType responseType)
        {
            var response = new AlertResponse()
            {
                Actor = Operator.EmbeddedApplicationOperator.Actor,
                Message = text,
                Type = responseType
            };
            response.Alert = new Alert() { ID = alertID };
            session.Save(response);
        }

        /// <summary>
        /// The list action this one runs under; a parallel list hands its own to each child.
        /// </summary>
        [XmlIgnore]
        public TaskAction Master { get; set; }

        /// <summary>
        /// The context a sequential list hands to each child before running it.
        /// </summary>
        [XmlIgnore]
        public ContextBase Context { get; private set; }

        public void SetContext(ContextBase context)
        {
            Context = context;
        }

        protected static string Trans(string text, params object[] args)
        {
            return TS.TranslateFS(text, args);
        }

        /// <summary>
        /// Defaults to ToString, so a subclass that overrides only ToString still gives a summary.
        /// </summary>
        public virtual string GetActionSummary()
        {
            return ToString();
        }
    }

}
