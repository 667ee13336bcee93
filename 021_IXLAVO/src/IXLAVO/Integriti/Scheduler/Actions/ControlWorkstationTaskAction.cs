/*
 * Turns scheduler settings into a single PuppetMasterMessage that tells workstation clients what
 * to show, play or open, and broadcasts that message when the action runs. Execute copies each
 * setting into the message. It first calls SetWhereToShowOptions, which picks target clients from
 * the triggering context or by lowest Rank, or passes on the stored selection IDs.
 * ExtractEntitiesToShow then chooses item identifiers by ItemSelectMode. Each object-valued
 * property setter keeps a matching ID member in step, and Execute reads those ID members.
 * IsPropertyVisible hides settings that do not apply to the current modes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Xml.Serialization;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Linq;
using System.Reflection;
using System.Text;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// A task action whose editable properties configure remote workstation control. It also
    /// implements IDynamicPropertyVisibility so an editor can hide properties that do not apply.
    /// </summary>
    public class ControlWorkstationTaskAction : TaskAction, IDynamicPropertyVisibility
    {
        /// <summary>
        /// How targets are chosen. AutoSelectClient is the first member with no explicit value, so
        /// it is 0 and is the default for a new action.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ShowOptions
        {
            [IRDescription("Auto Select Client")]
            AutoSelectClient,

            [IRDescription("Manual Selection")]
            Selection
        }

        /// <summary>
        /// Copied unchanged into ControlSchematicCenterPointPercent on every Execute. It defaults
        /// to 25 and is limited by the Range attribute to 0 through 1000.
        /// </summary>
        [IRDescription("Select the percentage of the screen for the shown item to take up when opening a schematic map. Set to 0 to use the default zoom for the Schematic.")]
        [Range(0, 1000)]
        [IRCategory("Show Items")]
        [IRDisplayName("Schematic Percentage of Screen")]
        public uint SchematicPercentageOfScreen { get; set; } = 25;

        #region Where To Show

        [IRCategory("Where To Show")]
        [IRDescription("Select whether to automatically select a client to control, or to manually select which Workstations and Operators Types or Operators to show.\r\n" +
                       "Auto Select Client will control the client that triggered the action if available, otherwise will control the client open on the workstation or logged in with the operator with the lowest Rank.")]
        [IRDisplayName("Where To Show")]
        public ShowOptions WhereToShow { get; set; }

        /// <summary>
        /// Backing list for Workstations. It starts empty, so the getter never returns null unless
        /// a caller assigns null.
        /// </summary>
        private List<Workstation> m_workstations = new List<Workstation>();
        [IRCategory("Where To Show")]
        [IRDescription("Select the Workstation/s to control.\r\n" +
                       "If a Workstation is selected then the selected Workstation/s that are logged in as the selected Operators or Operator Types will be controlled.\r\n" +
                       "If left blank then all workstations logged in as the selected Operator or Operator Types will be controlled.")]
        [XmlIgnore]
        [Visibility(VisLevel.SystemDesigner|VisLevel.Admin|VisLevel.SystemIntegrator |VisLevel.Technician|VisLevel.Operator|VisLevel.Reports |VisLevel.Custom)]
        [IRDisplayName("Workstations")]
        [DisplayFormat(NullDisplayText = "Show on All Workstations")]
        public List<Workstation> Workstations
        {
            get => m_workstations;
            // Replacing the list rebuilds WorkstationIDs with duplicates removed. Assigning null
            // makes the Select call throw, so callers must pass a list.
            set
            {
                m_workstations = value;
                WorkstationIDs = m_workstations.Select(w => w.ID).Distinct().ToList();
            }
        }

        /// <summary>
        /// Has no initial value and is only set by the Workstations setter or by deserialization.
        /// Because Workstations is XmlIgnore, this list is the form that survives XML
        /// serialization, and Selection mode reads it.
        /// </summary>
        public List<Guid> WorkstationIDs { get; set; } 

        private List<Operator> m_operators = new List<Operator>();
        [IRDisplayName("Operators")]
        [IRCategory("Where To Show")]
        [IRDescription("Select the Operators whose Workstations should be controlled.\r\n" +
                       "If an Operator is selected then only Workstations logged in as the selected Operator (unless Operator Types is set) will be controlled.\r\n" +
                       "If left blank then Workstations will be controlled regardless of which Operator is logged in.\r\n" +
                       "Selecting Operator Types as well as Operators will result in Workstations logged in as either the selected Operators OR Operators of the selected Operator Type being controlled.")]
        [XmlIgnore]
        public List<Operator> Operators
        {
            get => m_operators;
            // Rebuilds OperatorIDs from the assigned operators with duplicate IDs removed. This
            // list is sent as is in Selection mode.
            set
            {
                m_operators = value;
                OperatorIDs = m_operators.Select(w => w.ID).Distinct().ToList();
            }
        }

        /// <summary>
        /// Operator IDs forwarded directly as ActionOperatorsToShowOn. It is not initialised here,
        /// so it stays null until it is set.
        /// </summary>
        public List<long> OperatorIDs { get; set; }

        private List<OperatorType> m_operatorTypes = new List<OperatorType>();
        [IRCategory("Where To Show")]
        [IRDescription("Select the Operator Type of Operators whose Workstations should be controlled.\r\n" +
                       "If an Operator Type is selected then only Workstations logged in as an Operator of the selected Operator Type (unless Operators is set) will be controlled.\r\n" +
                       "If left blank then Workstations will be controlled regardless of the Operator Type of the currently logged in Operator.\r\n" +
                       "Selecting Operators as well as Operator Types will result in Workstations logged in as either the selected Operators OR Operators of the selected Operator Type being controlled.")]
        [XmlIgnore]
        [IRDisplayName("Operator Types")]
        public List<OperatorType> OperatorTypes
        {
            get => m_operatorTypes;
            // Unlike the other two lists, OperatorTypeIDs is built without Distinct, so repeated
            // operator types keep repeated IDs.
            set
            {
                m_operatorTypes = value;
                OperatorTypeIDs = m_operatorTypes.Select(w => w.ID).ToList();
            }
        }

        public List<Guid> OperatorTypeIDs { get; set; }

        #endregion

        #region Show Items

        [Visibility(VisLevel.SystemDesigner|VisLevel.Admin|VisLevel.SystemIntegrator |VisLevel.Technician|VisLevel.Operator|VisLevel.Reports |VisLevel.Custom)]
        [IRCategory("Show Items")]
        [IRDisplayName("Item Display Mode")]
        public ClientControlItemSelectMode ItemSelectMode { get; set; }

        /// <summary>
        /// Backing list for ItemsToShow. IsPropertyVisible queries it directly, so it relies on
        /// this starting as an empty list rather than null.
        /// </summary>
        private List<DBObject> m_itemsToShow = new List<DBObject>();

        [IRDisplayName("Items To Show")]
        [IRCategory("Show Items")]
        [XmlIgnore]
        [TypeFilter(typeof(CCTVCamera), typeof(CCTVLayout), typeof(IntercomPointDevice), typeof(SchematicMap),
            typeof(SchematicMapGroup), typeof(DBObjectFilter), typeof(MusterView), typeof(IntegratedDevice), typeof(ChallengeDefinition))]
        public List<DBObject> ItemsToShow
        {
            get => m_itemsToShow;
            // Each item becomes a TypedIdentifier, and the result replaces IdsToShow. With
            // ItemSelectMode set to SelectItemsToShow, that list is what reaches the message.
            set
            {
                m_itemsToShow = value;
                IdsToShow = m_itemsToShow.Select(dbo => new TypedIdentifier(dbo)).ToList();
            }
        }

        /// <summary>
        /// ID to display, used for back compatibility
        /// </summary>
        public TypedIdentifier IdToShow
        {
            // Always reads as null, so this property never reports a value of its own.
            get => null;

            // Writing one identifier replaces IdsToShow with a one-element list, discarding any
            // earlier entries. Code that sets only this property still fills IdsToShow.
            set
            {
                var temp = new List<TypedIdentifier>();
                temp.Add(value);
                IdsToShow = temp;
            }
        }

        /// <summary>
        /// List that ExtractEntitiesToShow returns unchanged in SelectItemsToShow mode, and that
        /// ToString inspects for item types.
        /// </summary>
        public List<TypedIdentifier> IdsToShow { get; set; }

        [IRCategory("Show Items")]
        [IRDisplayName("Context Item Show Mode")]
        public ClientControlContextItemShowMode ContextItemShowMode { get; set; }

        [IRDisplayName("CCTV Play Mode")]
        [IRCategory("Show Items")]
        public ClientControlCCTVPlayMode CCTVPlayMode { get; set; }

        [IRCategory("Show Items")]
        [IRDisplayName("Window Open Mode")]
        public ClientControlWindowOpenMode WindowOpenMode { get; set; }

        [IRDisplayName("Schematic Map Zoom Mode")]
        [IRCategory("Schematic Map Control")]
        public ClientControlSchematicMapZoomMode SchematicMapZoomMode { get; set; }

        #endregion

        #region Show Browser
        [DataType(DataType.Url)]
        [FormatString]
        [IRDisplayName("URL To Show")]
        [IRCategory("Show Browser")]
        public string UrlToShow { get; set; }
        #endregion

        #region Window Control Options

        [IRDisplayName("Maximise Window")]
        [IRCategory("Window Control")]
        public bool MaximizeWindow { get; set; }

        private SystemLayout m_systemLayout;
        [IRDisplayName("System Layout To Load")]
        [IRCategory("Window Control")]
        public SystemLayout SystemLayoutToLoad
        {
            get => m_systemLayout;
            set
            {
                m_systemLayout = value;
                // A null layout is stored as Guid.Empty, and that value is what Execute places in
                // ControlWorkstationSystemLayoutID.
                SystemLayoutID = m_systemLayout?.ID ?? Guid.Empty;
            }
        }
        public Guid SystemLayoutID { get; set; }

        #endregion

        #region Sound Control Options

        private MediaFileData m_soundToPlay;
        [IRDisplayName("Sound To Play")]
        [IRCategory("Sound")]
        public MediaFileData SoundToPlay
        {
            get => m_soundToPlay;
            set
            {
                m_soundToPlay = value;
                // Clearing the sound stores Guid.Empty as SoundToPlayID. The message then carries
                // an empty ID rather than a stale one.
                SoundToPlayID = m_soundToPlay?.ID ?? Guid.Empty;
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern. Returning false tells serializers and
        /// designers that honour it to skip the object, leaving SoundToPlayID as the persisted
        /// form.
        /// </summary>
        public bool ShouldSerializeSoundToPlay()
        {
            return false;
        }

        public Guid SoundToPlayID { get; set; }

        [IRCategory("Sound")]
        [IRDisplayName("Sound Repetition")]
        public RepetitionType SoundRepetition { get; set; }

        [IRDisplayName("Stop Playing Sound")]
        [IRCategory("Sound")]
        public bool StopPlayingSound { get; set; }

        #endregion

        #region Slideshow

        [IRDisplayName("Start Slideshow")]
        [IRCategory("Slideshow")]
        public bool StartSlideshow { get; set; }

        [IRDisplayName("Stop Slideshow")]
        [IRCategory("Slideshow")]
        public bool StopSlideshow { get; set; }



        #endregion


        public ControlWorkstationTaskAction()
        {
        }

        /// <summary>
        /// Resolves targets before copying the remaining settings, because a false result from
        /// SetWhereToShowOptions must end the action without any broadcast. A message with no
        /// recipients is never sent.
        /// </summary>
        public override bool Execute(ContextBase context)
        {
            var msg = new PuppetMasterMessage();
            msg.ControlWorkstationTaskActionID = ID;
            msg.ActionWhereToShow = (ushort)WhereToShow;
            // The uint percentage is passed through without any clamping to the Range limits.
            msg.ControlSchematicCenterPointPercent = SchematicPercentageOfScreen;
            

            if (!SetWhereToShowOptions(msg, context))
                return false;

            // May be null when ItemSelectMode is NoItemToShow. The message then carries no item
            // list.
            msg.ActionItemsToShow = ExtractEntitiesToShow(context);
            msg.ActionItemsSelectMode = (byte)ItemSelectMode;
            // The context ID is sent whatever the show mode, so the receiver always knows which
            // context triggered the action.
            msg.ContextIDForContextItemShowMode = context.ID;
            msg.ActionItemShowMode = (byte)ContextItemShowMode;

            msg.ActionCCTVPlayMode = (byte) CCTVPlayMode;
            // A stop time is computed only for ContextCameraPlayForDuration, and it is converted
            // to UTC. For every other mode the field is null.
            msg.ActionCCTVPlayforDurationStopAt = ContextItemShowMode == ClientControlContextItemShowMode.ContextCameraPlayForDuration ? context.ExtractCCTVPlaybackTime(false).ToUniversalTime() : null;
            msg.ActionWindowOpenMode = (byte) WindowOpenMode;
            msg.ActionSchematicMapZoomMode = (byte) SchematicMapZoomMode;
            msg.ActionUrlToShow = UrlToShow;

            // The message field is negated: MaximizeWindow true sends NoMaximize false.
            msg.ControlWorkstationNoMaximize = !MaximizeWindow;
            msg.ControlWorkstationSystemLayoutID = SystemLayoutID;

            msg.ControlWorkstationPlaySound = SoundToPlayID;
            msg.ControlWorkstationPlaySoundRepetition = (byte)SoundRepetition;
            msg.ControlWorkstationStopPlayingSound = StopPlayingSound;

            msg.ControlSlideshowStart = StartSlideshow;
            msg.ControlSlideshowStop = StopSlideshow;

            // The message is sent through one broadcast call, and the recipients are described
            // only by the target fields set earlier.
            SchedulerService.Instance.SchedulerEnvironment.Messaging.BroadcastMessage(msg);
            return true;
        }

        /// <summary>
        /// Fills the target fields of the message according to WhereToShow and reports whether
        /// sending is worthwhile. The session opened here is disposed in finally, so every return
        /// path releases it.
        /// </summary>
        private bool SetWhereToShowOptions(PuppetMasterMessage msg, ContextBase context)
        {
            var session = SchedulerService.Instance.SchedulerEnvironment.GetSession();
            try
            {
                switch (WhereToShow)
                {
                    #region Auto Select

                    case ShowOptions.AutoSelectClient:
                    {
                        // First try to show to the client that triggered the alarm
                        var contextClientUid = context.ExtractClientId();
                        // A client ID taken from the context wins outright. The method returns
                        // immediately with that one client and runs no database queries.
                        if (contextClientUid != Guid.Empty)
                        {
                            msg.ActionClientUidsToShowOn = new List<Guid> {contextClientUid};
                            return true; // Don't waste effort trying to get client conncetion info if nothing will be done with it
                        }


                        /* Otherwise show on the clients either:
                         * - open on the Workstations with the minimum Rank or
                         * - logged in as the Operators with the minimum Rank
                         */
                        var activeGKConnections = session.CreateLinqQuery<ClientConnection>().Where(c => (int)c.ApplicationType == 2 || (int)c.ApplicationType == 7).ToList();
                        // Keeps only workstations whose HostName matches the host of one of the
                        // connections fetched above. Distinct removes repeated host names first.
                        var workstations = session.CreateLinqQuery<Workstation>().Where(w => activeGKConnections.Select(a => a.HostName).Distinct().Contains(w.HostName)).ToList();
                        // Loads the operators currently logged in on those same connections, one
                        // row per distinct operator ID.
                        var operators = session.CreateLinqQuery<Operator>().Where(o => activeGKConnections.Select(a => a.LoggedInOperator.ID).Distinct().Contains(o.ID)).ToList();
                        
                        // Get preferred Workstations
                        var workstationQuery = workstations.Any() ? workstations.Min(ws => ws.Rank) : int.MaxValue;
                        // An empty list contributes int.MaxValue, so it never wins the minimum. If
                        // both lists are empty, minRank is int.MaxValue and nothing can match.
                        var operatorTypeQuery = operators.Any() ? operators.Min(o => o.Rank) : int.MaxValue;
                        // Workstations and operators share one rank scale, and the lowest rank
                        // wins. Example: workstation ranks {3,5} and operator ranks {2,4} give
                        // minRank 2, so no workstation is preferred and only rank-2 operators are.
                        var minRank = Math.Min(workstationQuery, operatorTypeQuery);
                        var preferredWorkstations = workstations.Where(w => w.Rank == minRank);
                        var preferredOperators = operators.Where(o => o.Rank == minRank);

                        // Get Current Client Conncetions
                        var clientConnections = activeGKConnections.Where(cc => preferredWorkstations.Any(w => w.HostName == cc.HostName) || preferredOperators.Any(o => o.ID == cc.LoggedInOperator?.ID));

                        // Set Response data
                        msg.ActionClientUidsToShowOn = clientConnections.Select(cc => cc.ID).ToList();

                        // False when no connection matched a preferred workstation or operator.
                        // Execute then returns false and broadcasts nothing.
                        return msg.ActionClientUidsToShowOn.Any();
                    }

                    #endregion

                    // Workstation IDs are turned into host names through a database query, but
                    // operator and operator type IDs are forwarded unchanged.
                    case ShowOptions.Selection:
                    {
                        // Otherwise send them to the Workstations and Operators or roles selected
                        var workstations = WorkstationIDs.Any() ? session.CreateQuery<Workstation>().Where(Filter.AnyOf("ID", WorkstationIDs.Distinct())).List().Select(w => w.HostName).ToList() : new List<string>();

                        // Logs the count of resolved host names beside the ID counts, so any IDs
                        // that did not resolve show up as a difference.
                        Log.Write(LogLevel.INFO, $"ControlWorkstationTaskAction with WhereToShow == Selection, Workstations: {workstations.Count}, WorkstationIds {WorkstationIDs.Count}, OperatorIds {OperatorIDs.Count}");

                        msg.ActionWorkstationsToShowOn = workstations;

                        msg.ActionOperatorsToShowOn = OperatorIDs;
                        msg.ActionOperatorRolesToShowOn = OperatorTypeIDs;

                        // Returns true even when every selection list is empty, so a message is
                        // still broadcast in that case.
                        return true;
                    }
                }

                // Reached only when WhereToShow holds a value that neither case handles.
                return true;
            }
            finally
            {
                session?.Dispose();
            }
        }

        /// <summary>
        /// Returns null for NoItemToShow and the stored IdsToShow for SelectItemsToShow. Any other
        /// mode takes the items associated with the context and removes repeats as TypedIdentifier
        /// equality defines them.
        /// </summary>
        private List<TypedIdentifier> ExtractEntitiesToShow(ContextBase context)
        {
            if (ItemSelectMode == ClientControlItemSelectMode.NoItemToShow)
                return null;

            if (ItemSelectMode == ClientControlItemSelectMode.SelectItemsToShow)
                return IdsToShow;

            return context.ExtractAssociatedItems().Select(db => new TypedIdentifier(db.GetType(), db.GetIdentity())).Distinct().ToList();
        }

        public override string ActionTypeName()
        {
            return "ControlWorkstation".Translate();
        }

        public override TaskActionType ActionType => TaskActionType.ControlWorkstation;

        /// <summary>
        /// Builds a display summary from the translated action name plus optional details about the
        /// chosen items and sound.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(ActionTypeName());

            var s = new List<string>();
            // Only cameras, schematic maps and DBObjectFilter items add a phrase. Other selected
            // item types leave the summary unchanged.
            if (ItemSelectMode == ClientControlItemSelectMode.SelectItemsToShow)
            {
                if (IdsToShow != null)
                {
                    if (IdsToShow.Any(ti => ti.Type == typeof(CCTVCamera)))
                        s.Add("ActionCCTVCameraItem".Translate());

                    if (IdsToShow.Any(ti => ti.Type == typeof(SchematicMap)))
                        s.Add("ActionSchematicMapItem".Translate());

                    if (IdsToShow.Any(ti => ti.Type == typeof(DBObjectFilter)))
                        s.Add("ActionMusterItem".Translate());
                }
            }
            else if (ItemSelectMode == ClientControlItemSelectMode.UseContextItem)
                s.Add("ActionActivatedItem".Translate(EnumDescriptionTypeConverter.GetEnumDescription(ContextItemShowMode).Translate()));

            // Uses the SoundToPlay object rather than SoundToPlayID, so a sound known only by its
            // ID adds nothing to the text.
            if (SoundToPlay != null)
                s.Add("ActionSound".Translate(SoundToPlay.OriginalFileName, SoundRepetition));

            // The detail phrases are joined pairwise with " and ". For example, camera, map and
            // sound become "camera and map and sound".
            if (s.Count > 0)
                sb.AppendFormat("ActionDetails", s.Aggregate((a,b) => $"{a} and {b}"));

            return sb.ToString();
        }

        #region Dynamic Property Visibility

        /// <summary>
        /// Answers editor visibility by property name. Any name not listed is visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // The three selection lists only matter in Selection mode. In AutoSelectClient
                // mode they are hidden.
                case "Workstations":
                case "Operators":
                case "OperatorTypes":
                    return WhereToShow == ShowOptions.Selection;
                // The sound choice is hidden when the action is set to stop sound playback.
                case "SoundToPlay":
                    return !StopPlayingSound;
                // Start and stop slideshow hide each other, so setting one to true removes the
                // other from view.
                case "StopSlideshow":
                    return !StartSlideshow;
                case "StartSlideshow":
                    return !StopSlideshow;
                case "ItemsToShow":
                    return ItemSelectMode == ClientControlItemSelectMode.SelectItemsToShow;
                case "ContextItemShowMode":
                    return ItemSelectMode == ClientControlItemSelectMode.UseContextItem;
                case "WindowOpenMode":
                    // Visible in context-item mode, or when any selected item is an integrated
                    // device, a CCTV layout or a schematic. This reads ItemsToShow, not IdsToShow.
                    return ItemSelectMode == ClientControlItemSelectMode.UseContextItem ||
                           ItemsToShow.Any(db => db is IntegratedDevice || db is CCTVLayout || db is Schematic);
                case "CCTVPlayMode":
                    // The && binds tighter than ||, so the property shows when context mode has
                    // the camera flag, or when any selected item is an integrated device or CCTV
                    // layout.
                    return ItemSelectMode == ClientControlItemSelectMode.UseContextItem &&
                           ContextItemShowMode.HasFlag(ClientControlContextItemShowMode.ActivatedCCTVCamera) ||
                           ItemsToShow.Any(db => db is IntegratedDevice || db is CCTVLayout);
                case "SchematicPercentageOfScreen":
                    // Same grouping as CCTVPlayMode: context mode with the schematic flag, or any
                    // selected schematic item, makes the percentage visible.
                    return ItemSelectMode == ClientControlItemSelectMode.UseContextItem &&
                           ContextItemShowMode.HasFlag(ClientControlContextItemShowMode.ActivatedSchematicMapItem) ||
                           ItemsToShow.Any(db => db is Schematic);
                default:
                    return true;
            }
        }

        #endregion
    }
}
