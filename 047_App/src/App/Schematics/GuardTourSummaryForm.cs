/*
 * Shows a live, non-modal summary of one guard tour instance: guard photo and name, current step,
 * timing figures, a tree of all step instances, and CCTV for steps. ShowSummary creates the form
 * and calls Init, which fills the tree and labels. Change notifications for this instance are
 * debounced and marshalled to the UI thread by RefreshTourData, which reloads the instance by ID
 * and rebuilds the flat node list under m_lock. A one-second background timer, started on Load,
 * reads the current step and remaining expected time under the same lock and posts label updates
 * with BeginInvoke. Context-menu actions call guard tour services, and their results appear only
 * after the next change notification.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// <para>
    /// This class represents a multi-threaded view of a guard tour. It always displays the latest information from Integriti Server,
    /// which makes it slightly complex.
    /// </para>
    /// 
    /// <para>
    /// <b>Background</b><br/>
    /// A Guard Tour State consists of a tree representation of tour steps (each step can be simple step or a grouping of non-binding steps).
    /// Each tour step is in one of a pre-determined set of states: not-started, on-time, late, overdue, completed or skipped. 
    /// A guard tour instance always has a current step, which is the next step that the user is supposed to complete.
    /// When the user completes the current step, the step is marked as completed and the next step becomes the current step.
    /// An alarm setting in the guard tour design determines behavior if the user takes too long to complete a step.
    /// </para>
    /// 
    /// <para>
    /// <b>Multi-Threaded Synchronisation</b><br/>
    /// This form receives real-time notification via the GuardTourInstancesChanged event
    /// whenever the guard tour instances changes. Therefore there is a primary thread that handles those incoming changes 
    /// and modifies this form. There is a secondary thread that updates the summary display periodically. Both threads access the
    /// tour data and consequently both threads synchronise that access through a lock.
    /// </para>
    /// </summary>
    public class GuardTourSummaryForm : DevExpress.XtraEditors.XtraForm
    {
        #region TreeViewStepNode
        /// <summary>
        /// Represents a tree node in the tour step tree.
        /// </summary>
        class StepInstanceNode
        {
            #region Construct
            /// <summary>
            /// Represents a tree node in the tour step tree.
            /// </summary>
            public StepInstanceNode(AbstractGuardTourStep step, AbstractGuardTourStepInstance instance, string parentID, string stateString)
            {
                // ID comes from the step definition's ID, while parentID is whatever key the
                // caller passes; a null parentID marks the single root row for the whole tour.
                Step = step;
                Instance = instance;
                StateString = stateString;
                ID = Step.ID.ToString();
                ParentID = parentID;
            }
            #endregion

            #region Properties
            /// <summary>
            /// ID is the key given to FindNodeByKeyID when focus is restored after a refresh.
            /// </summary>
            public string ID { get; }
            public string ParentID { get; }
            /// <summary>
            /// StateString is a snapshot taken at construction and is get-only, so a row's state
            /// text changes only when the node list is rebuilt.
            /// </summary>
            public string StateString { get; }
            /// <summary>
            /// StepNumber is settable because it can only be worked out after construction, from
            /// the node's ancestors already in m_tourStepNodes.
            /// </summary>
            public string StepNumber { get; set; }
            public AbstractGuardTourStep Step { get; private set; }
            public AbstractGuardTourStepInstance Instance { get; private set; }
            #endregion
        }

        #endregion

        #region Fields
        /// <summary>
        /// Replaced with a newly loaded object on each refresh rather than updated in place; the
        /// timer thread also reads it.
        /// </summary>
        private GuardTourInstance m_guardTour;
        /// <summary>
        /// Last current step seen; null until RefreshUIToState_IsNotCompleted runs, and the timer
        /// does nothing while it is null.
        /// </summary>
        private AbstractGuardTourStepInstance m_currentStep = null;
        private CctvViewerCollection m_cctvViewer;
        /// <summary>
        /// Created with -1 timings; the Load handler starts it with Change(0, 1000) and
        /// RefreshUIToState_IsCompleted stops it with Change(-1, -1).
        /// </summary>
        private NonReEntrantTimer m_nonReEntrantTimer;
        /// <summary>
        /// Sum of expected times of the monitorable steps not yet completed, recalculated under
        /// m_lock on each refresh and read by the timer.
        /// </summary>
        private TimeSpan m_remainingExpectedTime = TimeSpan.Zero;
        /// <summary>
        /// Serialises RefreshSummaryData against the timer's reads of m_currentStep and
        /// m_remainingExpectedTime.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Flat list of rows, bound to the tree through treeListBindingSource; RebuildStepNodes
        /// clears and refills it.
        /// </summary>
        private BindingList<StepInstanceNode> m_tourStepNodes = new BindingList<StepInstanceNode>();
        /// <summary>
        /// When true, the embedded viewer follows the current step as it changes; every manual CCTV
        /// action and HideCCTVCamera set it back to false.
        /// </summary>
        private bool m_autoShowCCTV = false;
        /// <summary>
        /// Bursts of change notifications go through Debounce on this one-second action, so they
        /// don't each trigger a full reload.
        /// </summary>
        private ThrottledAction m_throttledReloadAction = new ThrottledAction(TimeSpan.FromSeconds(1));
        #endregion

        #region Constructors

        /// <summary>
        /// This form shows the summary of a guard tour at the tour step level.
        /// </summary>
        public GuardTourSummaryForm()
        {
            // InitializeComponent must come first because InitializeCCTVViewer adds the viewer to
            // pnlViewerFrame, which is created there.
            InitializeComponent();
            InitializeCCTVViewer();
            // Binding the list itself means that clearing and refilling m_tourStepNodes changes
            // the tree rows once the tree refreshes.
            this.treeListBindingSource.DataSource = this.m_tourStepNodes;

            this.m_nonReEntrantTimer = new NonReEntrantTimer(this.timerUpdateOverview_Tick, "UpdateOverViewTimes", null, -1);

            // Removed again in FormDisposeCleanup; the handler may run off the UI thread, which is
            // why RefreshTourData checks InvokeRequired.
            ClientContext.ClientSession.Services.GuardTourServices.GuardTourInstancesChanged += OnGuardTourInstancesChanged;

            // The picture boxes take the form's background so that empty areas blend in.
            this.pictureEditGuardPhoto.BackColor = this.BackColor;
            this.pictureEditCCTVCamera.BackColor = this.BackColor;
        }
        #endregion
    
        #region call backs
        /// <summary>
        /// This method sets the guard tour instance that this form should monitor and provides
        /// the guard tour step group that implements the tour. It also sets the title of the form.
        /// </summary>
        /// <param name="guardTourInstance">The guard tour instance to monitor.</param>
        /// <param name="tourStepGroup">The tour as a step group.</param>
        private void Init(GuardTourInstance guardTourInstance, GuardTourStepGroupInstance tourStepGroup)
        {
            // The tourStepGroup argument is not read here; the tree is built from
            // m_guardTour.TourStepGroup in RebuildStepNodes.
            this.m_guardTour = guardTourInstance;

            // The title is only replaced when both definition and guard are present; otherwise the
            // designer's default title stays.
            if (this.m_guardTour.Definition != null && this.m_guardTour.Guard != null)
            {
                this.Text = TS.TranslateFS("Guard Tour Summary: Definition - {0}, Guard - {1}",
                    this.m_guardTour.Definition.Name, this.m_guardTour.Guard.Name);
            }

            // RefreshSummaryData fills the node list first; ForceInitialize then makes the tree
            // build its nodes from the binding source so that ExpandAll has nodes to expand.
            RefreshSummaryData();
            LoadUserInterfaceData();
            tourStepTreeList.ForceInitialize();
            tourStepTreeList.ExpandAll();

        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-posts itself and returns at once, and
        /// the actual work runs on the posted call.
        /// </summary>
        public void RefreshTourData()
        {

            if (InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker) delegate { RefreshTourData(); });
                return;
            }

            // The instance is fetched again by ID, and the reference is replaced rather than
            // mutated.
            this.m_guardTour = ClientContext.ClientSession.DataServices.GetObjectById<GuardTourInstance>(this.m_guardTour.ID);
            // The focused record is captured before the rebuild because clearing the list discards
            // the current tree nodes; focus is restored by key afterwards.
            StepInstanceNode selectedNode = tourStepTreeList.GetDataRecordByNode(tourStepTreeList.FocusedNode) as StepInstanceNode;

            RefreshSummaryData();

            // RefreshDataSource makes the tree re-read the rebuilt list, and ExpandAll re-expands
            // the new nodes.
            tourStepTreeList.RefreshDataSource();
            tourStepTreeList.ExpandAll();

            // With nothing focused before the refresh there is nothing to restore.
            if (selectedNode == null) return;
            TreeListNode foundNode = tourStepTreeList.FindNodeByKeyID(selectedNode.ID);
            tourStepTreeList.SetFocusedNode(foundNode);

        }

        /// <summary>
        /// Notifications name a set of instance IDs; only ones that include this form's instance
        /// cause a reload.
        /// </summary>
        private void OnGuardTourInstancesChanged(object sender, GuardTourInstancesChangedEventArgs e)
        {
            if (e.GuardTourInstanceIds.Contains(m_guardTour.ID))
            {
                // RefreshTourData itself switches to the UI thread, so the throttled action may
                // invoke it from any thread.
                m_throttledReloadAction.Debounce(() => RefreshTourData(), true);
            }
        }
        #endregion

        #region Refreshing The User-Interface

        /// <summary>
        /// Refreshes the object model due to an incoming message.
        /// 
        /// The implementation needs atomicity because 2 threads access the underlying data. One thread is the timer, which refreshes the 
        /// remaining time information, and other thread is the main thread which handles incoming messages about changes in he database.
        /// </summary>
        private void RefreshSummaryData()
        {
            // The lock covers the rebuild, the current-step update and the remaining-time sum, so
            // a timer tick never mixes values from two different refreshes.
            lock (this.m_lock)
            {
                // Rows are rebuilt before the completed check, so a finished tour still shows its
                // final step states.
                RebuildStepNodes();

                if (this.m_guardTour.IsCompleted)
                {
                    // A completed tour stops the timer and returns without recalculating the
                    // remaining time.
                    RefreshUIToState_IsCompleted();
                    return;
                }

                RefreshUIToState_IsNotCompleted();
                ReCalculateMaxExpectedTourTime();
            }

        }

        private void RefreshUIToState_IsNotCompleted()
        {
            // Current steps are compared by step definition ID, because each reload yields new
            // instance objects; only a move to a different step updates the label and the CCTV,
            // and null to null counts as no change.
            AbstractGuardTourStepInstance currentStep = this.m_guardTour.CurrentStep();
            if (this.m_currentStep?.StepDefinition?.ID != currentStep?.StepDefinition?.ID) //Monitor if the current step changed
            {
                this.m_currentStep = currentStep;
                this.lblCurrentStep.Text = this.m_currentStep?.StepDefinition?.Name ?? TS.Translate("No Current Step");
                // ShowCurrentStepCCTVIfPossible is called first for its side effects (button
                // enabling, viewer show or hide); with the operands swapped, short-circuiting
                // would skip those whenever auto-follow is off.
                if (ShowCurrentStepCCTVIfPossible(this.m_currentStep?.StepDefinition) && this.m_autoShowCCTV == true)
                {
                    this.ClearAndShowCameras(this.m_currentStep?.StepDefinition, null);
                }
                else
                {
                    // HideCCTVCamera also clears m_autoShowCCTV, so auto-follow ends when the new
                    // step has no camera.
                    HideCCTVCamera();
                }
            }
        }

        private void RefreshUIToState_IsCompleted()
        {
            // Stopping the timer keeps later ticks from overwriting the final figures set below.
            this.m_nonReEntrantTimer.Change(-1, -1);

            this.lblCurrentStep.Text = TS.TranslateFS("Tour {0}", EnumDescriptionTypeConverter.GetEnumDescription(this.m_guardTour.State));

            // Elapsed time becomes the whole tour duration; for example, a start at 10:00:00 and
            // an end at 11:30:15 give a span of 1:30:15.
            TimeSpan totalExpectedTime = this.m_guardTour.TourEndDate - this.m_guardTour.TourStartDate;
            this.lblElapsedTime.Text = FormatTimeSpanForGuardTourSummary(totalExpectedTime);
            this.lblTimeOnCurrentStep.Text = "";
            this.lblTimeOnCurrentStep.BackColor = this.BackColor;
            this.lblTimeOnCurrentStep.ForeColor = Color.Black;
            this.lblEstimatedTimeRemaining.Text = "";

            // Stop and current-step CCTV actions apply only to a running tour, so they are hidden
            // for good.
            this.btnStopCurrentTour.Visibility = BarItemVisibility.Never;
            this.btnCCTVForCurrentStep.Visibility = BarItemVisibility.Never;
            this.btnCCTVInNewTab.Visibility = BarItemVisibility.Never;
            HideCCTVCamera();
        }

        /// <summary>
        /// This method rebuilds the step nodes based on the newly updated m_guardTour.
        /// </summary>
        public void RebuildStepNodes()
        {
            // Rows are added depth first, with the root first: its parentID is null, its number is
            // "Tour", and its state text comes from the tour, not from the group.
            GuardTourStepGroupInstance masterGroup = m_guardTour.TourStepGroup;
            m_tourStepNodes.Clear();
            m_tourStepNodes.Add(new StepInstanceNode(masterGroup.StepDefinition, masterGroup, null, EnumDescriptionTypeConverter.GetEnumDescription(m_guardTour.State)){StepNumber= "Tour"});
            // The root's children get the master group's Id as their parent key.
            AddStepNodes(masterGroup.OrderedSteps, masterGroup.Id.ToString());

        }

        /// <summary>
        /// Pre-order recursion adds each parent before its children, which
        /// GetOrderedStepNumberDisplayText relies on because it searches m_tourStepNodes for the
        /// parent.
        /// </summary>
        public void AddStepNodes(List<AbstractGuardTourStepInstance> steps, string parentID)
        {
            foreach (var step in steps)
            {
                var node = new StepInstanceNode(step.StepDefinition, step, parentID, EnumDescriptionTypeConverter.GetEnumDescription(step.State));
                // The number is worked out before the node is added, from ancestors that are
                // already in the list.
                node.StepNumber = GetOrderedStepNumberDisplayText(node);
                m_tourStepNodes.Add(node);

                if (step is GuardTourStepGroupInstance)
                {
                    var group = (GuardTourStepGroupInstance)step;
                    // Only groups get the suffix, and only when their definition is unordered;
                    // plain steps keep the bare number.
                    if (!group.Definition.IsOrdered)
                    {
                        node.StepNumber += " (Unordered)";
                    }

                    // The children of a nested group are keyed to that group's Id and are inserted
                    // straight after it.
                    AddStepNodes(group.OrderedSteps, step.Id.ToString());
                }
            }
        }

        /// <summary>
        /// Calculates the text representation of the step, including the parent numbers. This determines the hierarchical numbering using dot characters.
        /// </summary>
        /// <param name="stepNode">Find hierarchical numbering for this step</param>
        /// <returns>Hierarchical number</returns>
        private string GetOrderedStepNumberDisplayText(StepInstanceNode stepNode)
        {
            // The root row (null ParentID) yields null, which ends the upward recursion.
            if (stepNode?.ParentID == null)
            {
                return null;
            }

            // Takes the first row whose step definition ID, as a string, equals this node's
            // ParentID.
            StepInstanceNode parent = this.m_tourStepNodes.Where(ti => ti.Step.ID.ToString() == stepNode.ParentID).FirstOrDefault();
            // Under an ordered parent the number is the rank in decimal; under an unordered parent
            // it is the rank converted by ActionHelpers.ToColumnName.
            string parentNo = ((GuardTourStepGroup)parent.Step).IsOrdered ? stepNode.Step.Rank.ToString() : ActionHelpers.ToColumnName((int)stepNode.Step.Rank);
            // Recursing up the chain and joining with dots: a rank-3 step in an ordered rank-2
            // group under the tour gives "2" for the group (the root returns null) and "2.3" for
            // the step.
            string parentParentNo = GetOrderedStepNumberDisplayText(parent);
            if (!string.IsNullOrWhiteSpace(parentParentNo))
            {
                return string.Format("{0}.{1}", parentParentNo, parentNo);
            }
            return parentNo;
        }
        #endregion

        #region Load User-Interface

        /// <summary>
        /// Loads user-interface without start time.
        /// </summary>
        private void LoadUserInterfaceData()
        {
            //Update  overview.
            LoadUserInterfaceOverview();

            //User interface
            this.lblName.Text = this.m_guardTour.Guard?.Name;
            // Empty when the tour has no current step, because of the null-conditional chain.
            this.lblCurrentStep.Text = m_guardTour.CurrentStep()?.StepDefinition?.Name;
        }

        private void LoadUserInterfaceOverview()
        {
            // Any exception while loading the photo is caught and ignored, leaving the picture
            // unchanged.
            try
            {
                // The guard's own photo is used when present; otherwise the blank image is
                // converted to bytes, since the picture edit stores its value as a byte array.
                var photo = this.m_guardTour.Guard?.Photo?.ImageData;
                if (photo == null)
                {
                    var converter = new ImageConverter();
                    photo = (byte[])converter.ConvertTo(ImageResources.Blank_guard, typeof(byte[]));
                }

                if (photo != null)
                {
                    this.pictureEditGuardPhoto.EditValue = photo;
                }
            }
            catch { }
        }
        #endregion
        #region Time Calculations

        /// <summary>
        /// Calculates the expected time of the steps of this tour that are not completed yet.
        /// </summary>
        private void ReCalculateMaxExpectedTourTime()
        {
            // This includes the current step as long as it is not completed; for example, a
            // current step of 5 min and two later steps of 10 min each give 25 min.
            var remainingSteps = this.m_guardTour.MonitorableSteps().Where(s => !s.IsCompleted);

            // The sum is reset first so that repeated refreshes don't accumulate.
            this.m_remainingExpectedTime = TimeSpan.Zero;
            foreach (var step in remainingSteps)
            {
                this.m_remainingExpectedTime = this.m_remainingExpectedTime + step.ExpectedTime;
            }
        }
        #endregion

        #region Background Threads

        /// <summary>
        /// This is a background thread, there should be no exceptions raised in here because this thread will crash.
        /// User-interface updates are passed to the UI thread.
        /// </summary>
        private void timerUpdateOverview_Tick(object state)
        {
            //Get Reference to Guard Tour 
            if (this.m_guardTour == null || this.m_currentStep == null || this.m_guardTour.IsCompleted || this.IsDisposed)
            {
                // Returns before the tour is loaded, before a current step is known, after
                // completion, or after disposal, so BeginInvoke is not reached on a disposed form.
                return;
            }

            //Calculate required values
            DateTimeOffset now = DateTimeOffset.Now;
            // Total elapsed time uses the tour start and is read outside the lock.
            TimeSpan totalElapsedTime = now - this.m_guardTour.TourStartDate;
            TimeSpan overTime = TimeSpan.Zero;
            TimeSpan overdueTimeout = TimeSpan.Zero;
            TimeSpan warningTimeout = TimeSpan.Zero;
            TimeSpan elapsedTime;
            TimeSpan remainingTime;

            lock (this.m_lock)
            {
                // Time on the current step uses a second reading of the clock, taken inside the
                // lock together with the step.
                elapsedTime = DateTimeOffset.Now - this.m_currentStep.Started;
                // Within the expected time, remaining time falls as the step runs: 25 min expected
                // remaining with 4 min spent gives 21 min.
                if (elapsedTime <= this.m_currentStep.ExpectedTime)
                {
                    remainingTime = m_remainingExpectedTime - elapsedTime;
                }
                else
                {
                    // Past the expected time, the warning and overdue values are how long ago each
                    // instant passed (negative if still ahead), and the remaining time stays at
                    // the total minus this step's expectation, for example 25 − 5 = 20 min.
                    overTime = elapsedTime - this.m_currentStep.ExpectedTime;
                    warningTimeout = now - this.m_currentStep.WarningTimeout;
                    overdueTimeout = now - this.m_currentStep.OverdueTimeout;
                    remainingTime = m_remainingExpectedTime - this.m_currentStep.ExpectedTime;
                }
            }

            // Label changes are posted to the UI thread asynchronously, using only the local
            // copies computed above.
            this.BeginInvoke((MethodInvoker)delegate
            {
                //User Interface
                this.lblElapsedTime.Text = FormatTimeSpanForGuardTourSummary(totalElapsedTime);
                this.lblTimeOnCurrentStep.Text = FormatTimeSpanForGuardTourSummary(elapsedTime);
                // Not yet past the expected time gives the OK colour, with black as the fallback
                // when no status colour is returned.
                if (overTime <= TimeSpan.Zero)
                {
                    this.lblTimeOnCurrentStep.BackColor = RowColors.GetStatusColor(StatusIntensity.OK, this.lblTimeOnCurrentStep.ForeColor) ?? Color.Black;
                }
                else
                {
                    // The overdue branch needs the overdue instant passed, and either the warning
                    // passed no later than it or not at all; for example, 12 min past warning and
                    // 2 min past overdue shows "2 m Overtime" in the Error colour.
                    if (overdueTimeout > TimeSpan.Zero && (warningTimeout >= overdueTimeout || warningTimeout <= TimeSpan.Zero))
                    {
                        this.lblTimeOnCurrentStep.Text += TS.TranslateFS("  ({0} Overtime)", FormatTimeSpanForGuardTourSummary(overdueTimeout));
                        this.lblTimeOnCurrentStep.BackColor = RowColors.GetStatusColor(StatusIntensity.Error, this.lblTimeOnCurrentStep.ForeColor) ?? this.BackColor;
                    }
                    else if (warningTimeout > TimeSpan.Zero)
                    {
                        this.lblTimeOnCurrentStep.Text += TS.TranslateFS("  ({0} Past Warning)", FormatTimeSpanForGuardTourSummary(warningTimeout));
                        this.lblTimeOnCurrentStep.BackColor = RowColors.GetStatusColor(StatusIntensity.Urgent, this.lblTimeOnCurrentStep.ForeColor) ?? this.BackColor;
                    }
                    else
                    {
                        this.lblTimeOnCurrentStep.Text += TS.TranslateFS("  ({0} Past Expected)", FormatTimeSpanForGuardTourSummary(overTime));
                        this.lblTimeOnCurrentStep.BackColor = RowColors.GetStatusColor(StatusIntensity.None, this.lblTimeOnCurrentStep.ForeColor) ?? this.BackColor;
                    }
                }

                // The remaining figure can go negative once the elapsed total exceeds the expected
                // total, and it is formatted as is.
                this.lblEstimatedTimeRemaining.Text = FormatTimeSpanForGuardTourSummary(remainingTime);
            });
        }

        private string FormatTimeSpanForGuardTourSummary(TimeSpan timeSpan)
        {
            // Rebuilding the span from its whole parts drops fractions of a second, so 45.8 s
            // becomes "45 s" in the under-one-minute branch.
            TimeSpan adjustedTimeSpan = new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            if (adjustedTimeSpan.TotalMinutes < 1)
            {
                return string.Format("{0} s", adjustedTimeSpan.Seconds);
            }

            return Misc.formatTimeSpan(adjustedTimeSpan);
        }
        #endregion

        #region CCTV
        #region Initialisation

        private void InitializeCCTVViewer()
        {
            // The viewer is docked to fill pnlViewerFrame together with the placeholder camera
            // picture; BringToFront and SendToBack decide which of the two is visible.
            this.m_cctvViewer = new CctvViewerCollection();
            this.m_cctvViewer.Show();
            this.m_cctvViewer.Dock = DockStyle.Fill;
            this.pnlViewerFrame.Controls.Add(this.m_cctvViewer);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the displayed CCTV with the cameras of the given step.
        /// </summary>
        private void ClearAndShowCameras(
            AbstractGuardTourStep step,
            DateTime? startTime = null
        )
        {
            // A null step, such as no current step, leaves the viewer as it is.
            if (step is null){
                return;
            }

            // PlayAt receives the step's start time when a completed step is chosen from the
            // context menu, and null in all other calls.
            List<IntegratedDeviceWithAssociation> cameras = GetCCTVsForStep(step);
            this.m_cctvViewer.AddDevices(cameras, true);
            this.m_cctvViewer.PlayAt(startTime);
            this.m_cctvViewer.BringToFront();
            // The Stop CCTV button appears whenever cameras are shown and is hidden again by
            // HideCCTVCamera.
            this.btnCCTVStop.Visibility = BarItemVisibility.Always;
        }


        private List<IntegratedDeviceWithAssociation> GetCCTVsForStep(AbstractGuardTourStep step)
        {
            // The ShowCurrentStepCCTVIfPossible check also enables or disables the CCTV buttons
            // and shows or hides the viewer for this step, even when the step is not the current
            // one.
            if (step is null || !ShowCurrentStepCCTVIfPossible(step))
            {
                return new List<IntegratedDeviceWithAssociation>();
            }

            // The step's entities are turned into typed identifiers, their associated devices are
            // fetched, and Distinct drops repeated devices.
            List<IntegratedDeviceWithAssociation> cameras = ClientContext.ClientSession.Services.IntegrationServices.GetAssociatedDevices(App.Mqtt.GuardTourExtensions.GetStepEntities(step).Select(x => new TypedIdentifier(x)).ToList(), true).Distinct().ToList();
            // Each camera's device references are resolved through a new remote persistence
            // context built on the default one.
            cameras.ForEach(c => global::Singletons.RemotePersistenceContext.ResolveReferences(new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext), c.Device, false));
            return cameras;
        }

        private bool ShowCurrentStepCCTVIfPossible(AbstractGuardTourStep abstractGuardTourStep)
        {
            // Having a CCTV entity alone decides the result; the four buttons and the viewer's
            // visibility follow it.
            bool stepHasCCTVCamera = abstractGuardTourStep?.CCTVEntity != null;

            this.btnCCTVForCurrentStep.Enabled = stepHasCCTVCamera;
            this.btnShowCCTVForStep.Enabled = stepHasCCTVCamera;
            this.btnCCTVInNewTab.Enabled = stepHasCCTVCamera;
            this.btnCCTVStop.Enabled = stepHasCCTVCamera;

            if (stepHasCCTVCamera) this.m_cctvViewer.Show();
            else this.m_cctvViewer.Hide();
            return stepHasCCTVCamera;

        }

        /// <summary>
        /// Hides the currently displaying camera navigator and cctv.
        /// </summary>
        private void HideCCTVCamera()
        {
            // The viewer is emptied and sent behind the placeholder, auto-follow is switched off,
            // and the toggle button is released.
            this.m_cctvViewer.ClearViewers();
            this.m_cctvViewer.SendToBack();

            //Disable showing for current step
            m_autoShowCCTV = false;
            this.btnCCTVForCurrentStep.Down = false;
            this.btnCCTVStop.Visibility = BarItemVisibility.Never;
        }

        private void btnCCTVInNewTab_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The cameras now in the embedded viewer are taken with each camera's default PTZ
            // preset; if there are none, the current step's cameras are used instead.
            IEnumerable<IntegratedDeviceWithAssociation> cameras = this.m_cctvViewer.GetDeviceEndpoints().Select(s => new IntegratedDeviceWithAssociation(s, (s as CCTVCamera)?.DefaultPtzPreset));

            if(!cameras.Any())
            { 
                cameras = GetCCTVsForStep(this.m_currentStep?.StepDefinition);
            }
            // The embedded viewer is emptied before the footage panel opens, and auto-follow is
            // switched off afterwards.
            this.m_cctvViewer.SendToBack();
            this.m_cctvViewer.ClearViewers();
            if (cameras.Any()) ActionHelpers.ShowCctvFootagePanel(cameras, null, new FindOptions(ActionType2.DefaultHandler), null);

            m_autoShowCCTV = false;
            this.btnCCTVForCurrentStep.Down = false;
        }

        /// <summary>
        /// Toggles showing the CCTV of the current step. If the view mode is turned off, the camera will be hidden,
        /// else the cameras of the current step are shown and follow the current step.
        /// </summary>
        private void btnCCTVForCurrentStep_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pressed again while following, the button just hides the cameras and ends
            // auto-follow.
            if (m_autoShowCCTV)
            {
                HideCCTVCamera();
                return;
            }

            // Shows the current step's cameras now, and later changes of current step keep them in
            // sync through RefreshUIToState_IsNotCompleted.
            ClearAndShowCameras(this.m_currentStep.StepDefinition);
            m_autoShowCCTV = true;

            //Highlight that view mode has been activated
            this.btnCCTVForCurrentStep.Down = true;
        }

        private void btnStopCCTV_ItemClick(object sender, ItemClickEventArgs e)
        {
            HideCCTVCamera();
        }
        #endregion
        #endregion
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Wired to the form's Load event rather than a timer: it starts the background timer
            // at once with a 1000 ms period.
            this.m_nonReEntrantTimer.Change(0, 1000);
        }
        #region Bars
        #region DataDisplay not clicked
        /// <summary>
        /// The State column gets a plain text editor in place of its default one.
        /// </summary>
        private void treeListGuardTourSteps_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == this.colState)
            {
                e.RepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            }
        }

        private void treeListGuardTourSteps_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // The root row is coloured by the tour's state and every other row by its step
            // instance state; only the State column is styled.
            StepInstanceNode tourStepNode = this.tourStepTreeList.GetDataRecordByNode(e.Node) as StepInstanceNode;
            bool isTopLevelNode = tourStepNode.ParentID == null;
            if (e.Column != this.colState) return;

            StatusIntensity? intensity;
            if (isTopLevelNode)
            {
                var state = this.m_guardTour.State;
                intensity = GetColorMappingForGuardTourState(state);
            }
            else
            {
                var state = tourStepNode.Instance.State;
                intensity = GetColorMappingForStepState(state);
            }
            // Unmapped states, or intensities without a colour, keep the default appearance.
            if (!intensity.HasValue) return;
            var backColor = RowColors.GetStatusColor(intensity.Value, e.Appearance.ForeColor);
            if (!backColor.HasValue) return;
            e.Appearance.BackColor = backColor.Value;
        }

        /// <summary>
        /// Completed and skipped map to OK, not started to NotUrgent, overdue to Error, and on-time
        /// to Urgent; any other state gets null.
        /// </summary>
        private StatusIntensity? GetColorMappingForStepState(GuardTourStepState state)
        {
            switch (state)
            {
                case GuardTourStepState.Completed:
                case GuardTourStepState.Skipped:
                    return StatusIntensity.OK;
                case GuardTourStepState.NotStarted:
                    return StatusIntensity.NotUrgent;
                case GuardTourStepState.Overdue:
                    return StatusIntensity.Error;
                case GuardTourStepState.OnTime:
                    return StatusIntensity.Urgent;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only complete, not started and overdue tours are coloured; any other tour state gets
        /// null.
        /// </summary>
        private StatusIntensity? GetColorMappingForGuardTourState(GuardTourState state)
        {
            switch (state)
            {
                case GuardTourState.Complete:
                    return StatusIntensity.OK;
                case GuardTourState.NotStarted:
                    return StatusIntensity.NotUrgent;
                case GuardTourState.Overdue:
                    return StatusIntensity.Error;
                default:
                    return null;
            }
        }
        #endregion

        #region DataDisplay Clicked


        private void StopTourBarItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The form waits for the server's change notification to show the stopped state.
            ClientContext.ClientSession.Services.GuardTourServices.StopTour(this.m_guardTour.ID, true);
        }

        private void treeListGuardTourSteps_MouseUp(object sender, MouseEventArgs e)
        {
            // Reacts only to right-clicks while the tree is in its normal state, for example not
            // while a column is being resized.
            if (e.Button != MouseButtons.Right || tourStepTreeList.State != TreeListState.Normal)
                return;
            TreeListHitInfo hitInfo = tourStepTreeList.CalcHitInfo(e.Location);

            // The root row has no parent node and gets no context menu.
            if (hitInfo?.Node == null || hitInfo?.Node?.ParentNode == null)
                return;

            StepInstanceNode stepInstanceNode = this.tourStepTreeList.GetDataRecordByNode(hitInfo.Node) as StepInstanceNode;

            if (stepInstanceNode == null || stepInstanceNode.ParentID == null)
                return;

            // Show CCTV For Step needs a CCTV entity, and either an unordered group or a plain
            // step whose parent group is ordered.
            this.btnShowCCTVForStep.Enabled =
                   stepInstanceNode?.Step?.CCTVEntity != null &&
               ((stepInstanceNode.Step is GuardTourStepGroup && !((GuardTourStepGroup)stepInstanceNode.Step).IsOrdered) ||
               (stepInstanceNode.Step is GuardTourStep && (((GuardTourStepGroup)stepInstanceNode.Instance?.__Parent?.StepDefinition)?.IsOrdered ?? false)));
            // The visibility of Mark Completed and Skip To Step is set for this row before the
            // popup opens at the cursor.
            UpdateMarkCompletedSkipVisibilities(stepInstanceNode);
            this.contextMenu.ShowPopup(Control.MousePosition);
        }

        private void UpdateMarkCompletedSkipVisibilities(StepInstanceNode node)
        {
            // Mark Completed shows only while both the tour and the step are unfinished; Skip To
            // Step shows only while the tour is unfinished and the step has not started.
            this.btnMarkCompleted.Visibility = !this.m_guardTour.IsCompleted && !node.Instance.IsCompleted ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.btnSkipToStep.Visibility = !this.m_guardTour.IsCompleted && !node.Instance.IsStarted ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void btnShowCCTVForStep_ItemClick(object sender, ItemClickEventArgs e)
        {
            var stepInstanceNode = this.tourStepTreeList.GetDataRecordByNode(this.tourStepTreeList.FocusedNode) as StepInstanceNode;
            // For a completed step, the footage is requested from the step's start time in local
            // time.
            if (stepInstanceNode.Instance.IsCompleted)
            {
                ClearAndShowCameras(stepInstanceNode?.Step, stepInstanceNode.Instance.Started.LocalDateTime);
            }
            else
            {
                ClearAndShowCameras(stepInstanceNode?.Step);
            }

            // Showing a chosen step's cameras switches off auto-follow so that the next
            // current-step change does not replace them.
            m_autoShowCCTV = false;
            this.btnCCTVForCurrentStep.Down = false;
        }

        private void btnMarkCompleted_ItemClick(object sender, ItemClickEventArgs e)
        {
            var stepInstanceNode = this.tourStepTreeList.GetDataRecordByNode(this.tourStepTreeList.FocusedNode) as StepInstanceNode;
            // The server identifies the step by its name, not by its ID.
            ClientContext.ClientSession.Services.GuardTourServices.MarkStepCompleted(this.m_guardTour.ID, stepInstanceNode.Step.Name, true);
        }

        private void btnSkipToStep_ItemClick(object sender, ItemClickEventArgs e)
        {
            var stepInstanceNode = this.tourStepTreeList.GetDataRecordByNode(this.tourStepTreeList.FocusedNode) as StepInstanceNode;
            // The tour skips to the step with this name; the tree updates on the next change
            // notification.
            ClientContext.ClientSession.Services.GuardTourServices.SkipToSpecificStep(this.m_guardTour.ID, stepInstanceNode.Step.Name);
        }

        private void btnPrintExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // ClearDocument discards any previously built print document, so the printout reflects
            // the tree as it is now.
            this.tourStepTreeList.ClearDocument();
            var reportHeading = TS.TranslateFS("DorteVio Integriti Guard Tour Listing");
            ActionHelpers.PrintWithHeaderFooter(this.tourStepTreeList, this.LookAndFeel.ActiveLookAndFeel, reportHeading);
        }

        private void btnAddNotes_ItemClick(object sender, ItemClickEventArgs e)
        {
            var stepInstanceNode = this.tourStepTreeList.GetDataRecordByNode(this.tourStepTreeList.FocusedNode) as StepInstanceNode;
            // The input box starts with the step's existing notes, and the text is sent to the
            // server with the step name.
            var notes = Interaction.InputBox(TS.TranslateFS("Enter a Note for Step {0}:", stepInstanceNode.Step.Name), TS.Translate("Step Note"), stepInstanceNode.Instance.Notes);
            // InputBox returns an empty string when the dialog is cancelled.
            if (string.IsNullOrEmpty(notes)) return;
            ClientContext.ClientSession.Services.GuardTourServices.AddNoteToStep(this.m_guardTour.ID, notes, stepInstanceNode.Step.Name);
        }
        #endregion
        #endregion


        /// <summary>
        /// Shows the tour summary form.
        /// </summary>
        /// <param name="guardTourInstance">The guard tour to monitor.</param>
        /// <param name="tourStepGroup">The step group that defines the tour.</param>
        public static void ShowSummary(
            GuardTourInstance guardTourInstance,
            GuardTourStepGroupInstance tourStepGroup)
        {
            // Does nothing when no step group is given; otherwise the form is shown non-modally,
            // owned by the main form.
            if (tourStepGroup == null) return;
            var frm = new GuardTourSummaryForm();
            frm.Init(guardTourInstance, tourStepGroup);
            frm.Show(ClientMetadataHolder.Instance.MainForm);
        }

        #region Dispose

        /// <summary>
        /// Unsubscribing first stops new notifications from reaching a form that is being torn
        /// down.
        /// </summary>
        private void FormDisposeCleanup()
        {
            // Unsubscribe from event
            ClientContext.ClientSession.Services.GuardTourServices.GuardTourInstancesChanged -= OnGuardTourInstancesChanged;

            // Dispose Timer
            m_nonReEntrantTimer.Dispose();

            this.m_cctvViewer.ClearViewers();

            this.m_cctvViewer.Dispose();
            m_throttledReloadAction.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on every Dispose call, whether disposing is true or false.
            FormDisposeCleanup();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl grpTourSteps;
        private System.Windows.Forms.BindingSource treeListBindingSource;
        private DevExpress.XtraBars.PopupMenu contextMenu;
        private DevExpress.XtraBars.BarButtonItem btnShowCCTVForStep;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnMarkCompleted;
        private DevExpress.XtraBars.BarButtonItem btnSkipToStep;
        /// <summary>
        /// Its rows come from m_tourStepNodes through treeListBindingSource, and the Rank column
        /// sorts them ascending.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList tourStepTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStepNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStepName;
        /// <summary>
        /// Referenced by the CustomNodeCellEdit and NodeCellStyle handlers to single out the state
        /// cell.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStartDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colEndDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colRank;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarButtonItem btnPrintExport;
        private DevExpress.XtraBars.BarButtonItem btnAddNotes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNotes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colInstructions;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colExpectedTime;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinimumTime;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMaximumTime;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.LabelControl lblEstimatedTimeRemaining;
        private DevExpress.XtraEditors.LabelControl lblTimeOnCurrentStep;
        private DevExpress.XtraEditors.LabelControl lblElapsedTime;
        private DevExpress.XtraEditors.LabelControl lblCurrentStep;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.PictureEdit pictureEditGuardPhoto;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPicture;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemName;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCurrentStep;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemElapsedTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeOnCurrentStep;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEstimatedTimeRemaining;
        private DevExpress.XtraEditors.PanelControl pnlViewerFrame;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemViewerFrame;
        private DevExpress.XtraEditors.PictureEdit pictureEditCCTVCamera;
        private DevExpress.XtraBars.BarButtonItem btnStopCurrentTour;
        private DevExpress.XtraBars.BarButtonItem btnCCTVInNewTab;
        /// <summary>
        /// A check-style button whose pressed state is set by code to show whether auto-follow is
        /// on.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnCCTVForCurrentStep;
        private DevExpress.XtraBars.BarButtonItem btnCCTVStop;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition4 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition5 = new DevExpress.XtraLayout.RowDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuardTourSummaryForm));
            this.grpTourSteps = new DevExpress.XtraEditors.GroupControl();
            this.tourStepTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colStepNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colStepName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colEndDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNotes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInstructions = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colExpectedTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinimumTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMaximumTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colRank = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnMarkCompleted = new DevExpress.XtraBars.BarButtonItem();
            this.btnSkipToStep = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowCCTVForStep = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddNotes = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.btnPrintExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnStopCurrentTour = new DevExpress.XtraBars.BarButtonItem();
            this.btnCCTVStop = new DevExpress.XtraBars.BarButtonItem();
            this.btnCCTVForCurrentStep = new DevExpress.XtraBars.BarButtonItem();
            this.btnCCTVInNewTab = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.pnlViewerFrame = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditCCTVCamera = new DevExpress.XtraEditors.PictureEdit();
            this.lblEstimatedTimeRemaining = new DevExpress.XtraEditors.LabelControl();
            this.lblTimeOnCurrentStep = new DevExpress.XtraEditors.LabelControl();
            this.lblElapsedTime = new DevExpress.XtraEditors.LabelControl();
            this.lblCurrentStep = new DevExpress.XtraEditors.LabelControl();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditGuardPhoto = new DevExpress.XtraEditors.PictureEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPicture = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCurrentStep = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemElapsedTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTimeOnCurrentStep = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemEstimatedTimeRemaining = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemViewerFrame = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.grpTourSteps)).BeginInit();
            this.grpTourSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tourStepTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlViewerFrame)).BeginInit();
            this.pnlViewerFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCCTVCamera.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGuardPhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCurrentStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemElapsedTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeOnCurrentStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEstimatedTimeRemaining)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemViewerFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // grpTourSteps
            // 
            this.grpTourSteps.Controls.Add(this.tourStepTreeList);
            this.grpTourSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTourSteps.Location = new System.Drawing.Point(0, 0);
            this.grpTourSteps.Name = "grpTourSteps";
            this.grpTourSteps.Size = new System.Drawing.Size(1006, 241);
            this.grpTourSteps.TabIndex = 0;
            this.grpTourSteps.Text = TS.Translate("Guard Tour Steps");
            // 
            // tourStepTreeList
            // 
            this.tourStepTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colStepNumber,
            this.colStepName,
            this.colState,
            this.colStartDate,
            this.colEndDate,
            this.colNotes,
            this.colInstructions,
            this.colExpectedTime,
            this.colMinimumTime,
            this.colMaximumTime,
            this.colRank});
            this.tourStepTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.tourStepTreeList.CustomizationFormBounds = new System.Drawing.Rectangle(853, 339, 250, 200);
            this.tourStepTreeList.DataSource = this.treeListBindingSource;
            this.tourStepTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tourStepTreeList.FixedLineWidth = 1;
            this.tourStepTreeList.HorzScrollStep = 2;
            this.tourStepTreeList.Location = new System.Drawing.Point(2, 23);
            this.tourStepTreeList.MinWidth = 16;
            this.tourStepTreeList.Name = "m_treeList";
            this.tourStepTreeList.OptionsBehavior.Editable = false;
            this.tourStepTreeList.OptionsSelection.SelectNodesOnRightClick = true;
            this.tourStepTreeList.Size = new System.Drawing.Size(1002, 216);
            this.tourStepTreeList.TabIndex = 0;
            this.tourStepTreeList.TreeLevelWidth = 12;
            this.tourStepTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListGuardTourSteps_CustomNodeCellEdit);
            this.tourStepTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListGuardTourSteps_NodeCellStyle);
            this.tourStepTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListGuardTourSteps_MouseUp);
            // 
            // colStepNumber
            // 
            this.colStepNumber.Caption = TS.Translate("Step No.");
            this.colStepNumber.FieldName = "StepNumber";
            this.colStepNumber.MinWidth = 13;
            this.colStepNumber.Name = "colStepNumber";
            this.colStepNumber.Visible = true;
            this.colStepNumber.VisibleIndex = 0;
            this.colStepNumber.Width = 67;
            // 
            // colStepName
            // 
            this.colStepName.Caption = TS.Translate("Name");
            this.colStepName.FieldName = "Step.Name";
            this.colStepName.MinWidth = 13;
            this.colStepName.Name = "colStepName";
            this.colStepName.Visible = true;
            this.colStepName.VisibleIndex = 1;
            this.colStepName.Width = 149;
            // 
            // colState
            // 
            this.colState.Caption = TS.Translate("State");
            this.colState.FieldName = "StateString";
            this.colState.MinWidth = 13;
            this.colState.Name = "colState";
            this.colState.Visible = true;
            this.colState.VisibleIndex = 2;
            this.colState.Width = 81;
            // 
            // colStartDate
            // 
            this.colStartDate.Caption = TS.Translate("Started");
            this.colStartDate.FieldName = "Instance.StartedDisplayText";
            this.colStartDate.MinWidth = 13;
            this.colStartDate.Name = "colStartDate";
            this.colStartDate.Width = 137;
            // 
            // colEndDate
            // 
            this.colEndDate.Caption = TS.Translate("Completed On");
            this.colEndDate.FieldName = "Instance.CompletedDisplayText";
            this.colEndDate.MinWidth = 13;
            this.colEndDate.Name = "colEndDate";
            this.colEndDate.Width = 151;
            // 
            // colNotes
            // 
            this.colNotes.Caption = TS.Translate("Notes");
            this.colNotes.FieldName = "Instance.Notes";
            this.colNotes.MinWidth = 13;
            this.colNotes.Name = "colNotes";
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 5;
            this.colNotes.Width = 99;
            // 
            // colInstructions
            // 
            this.colInstructions.Caption = TS.Translate("Instructions");
            this.colInstructions.FieldName = "Step.Instructions";
            this.colInstructions.MinWidth = 13;
            this.colInstructions.Name = "colInstructions";
            this.colInstructions.Visible = true;
            this.colInstructions.VisibleIndex = 3;
            this.colInstructions.Width = 189;
            // 
            // colExpectedTime
            // 
            this.colExpectedTime.Caption = TS.Translate("Expected Time");
            this.colExpectedTime.FieldName = "Instance.ExpectedTimePrettyFormat";
            this.colExpectedTime.MinWidth = 13;
            this.colExpectedTime.Name = "colExpectedTime";
            this.colExpectedTime.Visible = true;
            this.colExpectedTime.VisibleIndex = 4;
            this.colExpectedTime.Width = 73;
            // 
            // colMinimumTime
            // 
            this.colMinimumTime.Caption = TS.Translate("Minimum Time");
            this.colMinimumTime.FieldName = "Instance.MinimumTimePrettyFormat";
            this.colMinimumTime.MinWidth = 13;
            this.colMinimumTime.Name = "colMinimumTime";
            this.colMinimumTime.Width = 50;
            // 
            // colMaximumTime
            // 
            this.colMaximumTime.Caption = TS.Translate("Maximum Time");
            this.colMaximumTime.FieldName = "Instance.MaximumTimePrettyFormat";
            this.colMaximumTime.MinWidth = 13;
            this.colMaximumTime.Name = "colMaximumTime";
            this.colMaximumTime.Width = 50;
            // 
            // colRank
            // 
            this.colRank.Caption = TS.Translate("Rank");
            this.colRank.FieldName = "Step.Rank";
            this.colRank.MinWidth = 13;
            this.colRank.Name = "colRank";
            this.colRank.OptionsColumn.ShowInCustomizationForm = false;
            this.colRank.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colRank.Width = 50;
            // 
            // contextMenu
            // 
            this.contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMarkCompleted),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSkipToStep),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnShowCCTVForStep, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddNotes)});
            this.contextMenu.Manager = this.barManager1;
            this.contextMenu.Name = "m_contextMenu";
            // 
            // btnMarkCompleted
            // 
            this.btnMarkCompleted.Caption = TS.Translate("Mark Completed");
            this.btnMarkCompleted.Id = 2;
            this.btnMarkCompleted.ImageOptions.Image = ImageResources.DBEdit_OK_16x16;
            this.btnMarkCompleted.Name = "btnMarkCompleted";
            this.btnMarkCompleted.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMarkCompleted_ItemClick);
            // 
            // btnSkipToStep
            // 
            this.btnSkipToStep.Caption = TS.Translate("Skip To Step");
            this.btnSkipToStep.Id = 3;
            this.btnSkipToStep.ImageOptions.Image = ImageResources.NavBar_MoveLastItem_16x16;
            this.btnSkipToStep.Name = "btnSkipToStep";
            this.btnSkipToStep.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSkipToStep_ItemClick);
            // 
            // btnShowCCTVForStep
            // 
            this.btnShowCCTVForStep.Caption = TS.Translate("Show CCTV For Step");
            this.btnShowCCTVForStep.Id = 0;
            this.btnShowCCTVForStep.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.btnShowCCTVForStep.Name = "btnShowCCTVForStep";
            this.btnShowCCTVForStep.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowCCTVForStep_ItemClick);
            // 
            // btnAddNotes
            // 
            this.btnAddNotes.Caption = TS.Translate("Add Notes");
            this.btnAddNotes.Id = 6;
            this.btnAddNotes.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.btnAddNotes.Name = "btnAddNotes";
            this.btnAddNotes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddNotes_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnShowCCTVForStep,
            this.btnMarkCompleted,
            this.btnSkipToStep,
            this.btnPrintExport,
            this.btnAddNotes,
            this.btnStopCurrentTour,
            this.btnCCTVInNewTab,
            this.btnCCTVForCurrentStep,
            this.btnCCTVStop});
            this.barManager1.MaxItemId = 11;
            // 
            // bar3
            // 
            this.bar3.BarName = "Summary Menu";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnStopCurrentTour),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCCTVStop, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCCTVForCurrentStep),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCCTVInNewTab)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DisableCustomization = true;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = TS.Translate("Summary Menu");
            // 
            // btnPrintExport
            // 
            this.btnPrintExport.Caption = TS.Translate("Print / Export Tour Steps");
            this.btnPrintExport.Id = 5;
            this.btnPrintExport.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
            this.btnPrintExport.Name = "btnPrintExport";
            this.btnPrintExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.btnPrintExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintExport_ItemClick);
            // 
            // btnStopCurrentTour
            // 
            this.btnStopCurrentTour.Caption = TS.Translate("Stop Guard Tour");
            this.btnStopCurrentTour.Id = 7;
            this.btnStopCurrentTour.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnStopCurrentTour.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnStopCurrentTour.Name = "btnStopCurrentTour";
            this.btnStopCurrentTour.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.btnStopCurrentTour.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StopTourBarItem_ItemClick);
            // 
            // btnCCTVStop
            // 
            this.btnCCTVStop.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCCTVStop.Caption = TS.Translate("Stop CCTV");
            this.btnCCTVStop.Id = 10;
            this.btnCCTVStop.ImageOptions.Image = ImageResources.CCTV_Stop_16x16;
            this.btnCCTVStop.Name = "btnCCTVStop";
            this.btnCCTVStop.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.btnCCTVStop.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnCCTVStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStopCCTV_ItemClick);
            // 
            // btnCCTVForCurrentStep
            // 
            this.btnCCTVForCurrentStep.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCCTVForCurrentStep.AllowAllUp = true;
            this.btnCCTVForCurrentStep.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnCCTVForCurrentStep.Caption = TS.Translate("Show CCTV For Current Step");
            this.btnCCTVForCurrentStep.GroupIndex = 1;
            this.btnCCTVForCurrentStep.Id = 9;
            this.btnCCTVForCurrentStep.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.btnCCTVForCurrentStep.Name = "btnCCTVForCurrentStep";
            this.btnCCTVForCurrentStep.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.btnCCTVForCurrentStep.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCCTVForCurrentStep_ItemClick);
            // 
            // btnCCTVInNewTab
            // 
            this.btnCCTVInNewTab.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCCTVInNewTab.AllowAllUp = true;
            this.btnCCTVInNewTab.Caption = TS.Translate("Show CCTV In New Tab");
            this.btnCCTVInNewTab.GroupIndex = 1;
            this.btnCCTVInNewTab.Id = 8;
            this.btnCCTVInNewTab.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.btnCCTVInNewTab.Name = "btnCCTVInNewTab";
            this.btnCCTVInNewTab.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.btnCCTVInNewTab.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCCTVInNewTab_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1006, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 554);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1006, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 530);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1006, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 530);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.layoutControl1);
            this.splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.grpTourSteps);
            this.splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(1006, 530);
            this.splitContainerControl1.SplitterPosition = 279;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = TS.Translate("splitContainerControl1");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.pnlViewerFrame);
            this.layoutControl1.Controls.Add(this.lblEstimatedTimeRemaining);
            this.layoutControl1.Controls.Add(this.lblTimeOnCurrentStep);
            this.layoutControl1.Controls.Add(this.lblElapsedTime);
            this.layoutControl1.Controls.Add(this.lblCurrentStep);
            this.layoutControl1.Controls.Add(this.lblName);
            this.layoutControl1.Controls.Add(this.pictureEditGuardPhoto);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(55, 183, 250, 350);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1006, 279);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // pnlViewerFrame
            // 
            this.pnlViewerFrame.Controls.Add(this.pictureEditCCTVCamera);
            this.pnlViewerFrame.Location = new System.Drawing.Point(504, 8);
            this.pnlViewerFrame.Name = "pnlViewerFrame";
            this.pnlViewerFrame.Size = new System.Drawing.Size(494, 263);
            this.pnlViewerFrame.TabIndex = 10;
            // 
            // pictureEditCCTVCamera
            // 
            this.pictureEditCCTVCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEditCCTVCamera.EditValue = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.pictureEditCCTVCamera.Location = new System.Drawing.Point(2, 2);
            this.pictureEditCCTVCamera.MenuManager = this.barManager1;
            this.pictureEditCCTVCamera.Name = "pictureEditCCTVCamera";
            this.pictureEditCCTVCamera.Properties.ReadOnly = true;
            this.pictureEditCCTVCamera.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditCCTVCamera.Properties.ShowMenu = false;
            this.pictureEditCCTVCamera.Size = new System.Drawing.Size(490, 259);
            this.pictureEditCCTVCamera.TabIndex = 0;
            // 
            // lblEstimatedTimeRemaining
            // 
            this.lblEstimatedTimeRemaining.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEstimatedTimeRemaining.Appearance.Options.UseFont = true;
            this.lblEstimatedTimeRemaining.AutoEllipsis = true;
            this.lblEstimatedTimeRemaining.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEstimatedTimeRemaining.Location = new System.Drawing.Point(206, 235);
            this.lblEstimatedTimeRemaining.Name = "lblEstimatedTimeRemaining";
            this.lblEstimatedTimeRemaining.Size = new System.Drawing.Size(296, 36);
            this.lblEstimatedTimeRemaining.StyleController = this.layoutControl1;
            this.lblEstimatedTimeRemaining.TabIndex = 9;
            this.lblEstimatedTimeRemaining.Text = TS.Translate("0 h 0 m 0 s");
            // 
            // lblTimeOnCurrentStep
            // 
            this.lblTimeOnCurrentStep.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTimeOnCurrentStep.Appearance.Options.UseFont = true;
            this.lblTimeOnCurrentStep.AutoEllipsis = true;
            this.lblTimeOnCurrentStep.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeOnCurrentStep.Location = new System.Drawing.Point(206, 182);
            this.lblTimeOnCurrentStep.Name = "lblTimeOnCurrentStep";
            this.lblTimeOnCurrentStep.Size = new System.Drawing.Size(296, 36);
            this.lblTimeOnCurrentStep.StyleController = this.layoutControl1;
            this.lblTimeOnCurrentStep.TabIndex = 8;
            this.lblTimeOnCurrentStep.Text = TS.Translate("0 h 0 m 0 s   (0 h 0 m 0 s Overtime)");
            // 
            // lblElapsedTime
            // 
            this.lblElapsedTime.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblElapsedTime.Appearance.Options.UseFont = true;
            this.lblElapsedTime.AutoEllipsis = true;
            this.lblElapsedTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblElapsedTime.Location = new System.Drawing.Point(206, 129);
            this.lblElapsedTime.Name = "lblElapsedTime";
            this.lblElapsedTime.Size = new System.Drawing.Size(296, 36);
            this.lblElapsedTime.StyleController = this.layoutControl1;
            this.lblElapsedTime.TabIndex = 7;
            this.lblElapsedTime.Text = TS.Translate("0 h 0 m 0 s");
            // 
            // lblCurrentStep
            // 
            this.lblCurrentStep.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblCurrentStep.Appearance.Options.UseFont = true;
            this.lblCurrentStep.AutoEllipsis = true;
            this.lblCurrentStep.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentStep.Location = new System.Drawing.Point(206, 76);
            this.lblCurrentStep.Name = "lblCurrentStep";
            this.lblCurrentStep.Size = new System.Drawing.Size(296, 36);
            this.lblCurrentStep.StyleController = this.layoutControl1;
            this.lblCurrentStep.TabIndex = 6;
            this.lblCurrentStep.Text = TS.Translate("Step 1");
            // 
            // lblName
            // 
            this.lblName.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblName.Appearance.Options.UseFont = true;
            this.lblName.AutoEllipsis = true;
            this.lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblName.Location = new System.Drawing.Point(206, 23);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(296, 36);
            this.lblName.StyleController = this.layoutControl1;
            this.lblName.TabIndex = 5;
            this.lblName.Text = TS.Translate("Guard Name");
            // 
            // pictureEditGuardPhoto
            // 
            this.pictureEditGuardPhoto.Location = new System.Drawing.Point(10, 8);
            this.pictureEditGuardPhoto.MenuManager = this.barManager1;
            this.pictureEditGuardPhoto.Name = "pictureEditGuardPhoto";
            this.pictureEditGuardPhoto.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.pictureEditGuardPhoto.Properties.ReadOnly = true;
            this.pictureEditGuardPhoto.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditGuardPhoto.Properties.ShowMenu = false;
            this.pictureEditGuardPhoto.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditGuardPhoto.Size = new System.Drawing.Size(192, 263);
            this.pictureEditGuardPhoto.StyleController = this.layoutControl1;
            this.pictureEditGuardPhoto.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPicture,
            this.layoutItemName,
            this.layoutItemCurrentStep,
            this.layoutItemElapsedTime,
            this.layoutItemTimeOnCurrentStep,
            this.layoutItemEstimatedTimeRemaining,
            this.layoutItemViewerFrame});
            this.Root.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.Root.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 20D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 30D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition3.Width = 50D;
            this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 20D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition2.Height = 20D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition3.Height = 20D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition4.Height = 20D;
            rowDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition5.Height = 20D;
            rowDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
            this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4,
            rowDefinition5});
            this.Root.Size = new System.Drawing.Size(1006, 279);
            this.Root.TextVisible = false;
            // 
            // layoutItemPicture
            // 
            this.layoutItemPicture.Control = this.pictureEditGuardPhoto;
            this.layoutItemPicture.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPicture.MinSize = new System.Drawing.Size(131, 16);
            this.layoutItemPicture.Name = "layoutItemPicture";
            this.layoutItemPicture.OptionsTableLayoutItem.RowSpan = 5;
            this.layoutItemPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 1, 1);
            this.layoutItemPicture.Size = new System.Drawing.Size(198, 265);
            this.layoutItemPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPicture.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPicture.TextVisible = false;
            // 
            // layoutItemName
            // 
            this.layoutItemName.Control = this.lblName;
            this.layoutItemName.Location = new System.Drawing.Point(198, 0);
            this.layoutItemName.MinSize = new System.Drawing.Size(197, 27);
            this.layoutItemName.Name = "layoutItemName";
            this.layoutItemName.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemName.Size = new System.Drawing.Size(298, 53);
            this.layoutItemName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemName.Text = TS.Translate("Guard Name");
            this.layoutItemName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemName.TextSize = new System.Drawing.Size(124, 13);
            // 
            // layoutItemCurrentStep
            // 
            this.layoutItemCurrentStep.Control = this.lblCurrentStep;
            this.layoutItemCurrentStep.Location = new System.Drawing.Point(198, 53);
            this.layoutItemCurrentStep.MinSize = new System.Drawing.Size(197, 25);
            this.layoutItemCurrentStep.Name = "layoutItemCurrentStep";
            this.layoutItemCurrentStep.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemCurrentStep.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemCurrentStep.Size = new System.Drawing.Size(298, 53);
            this.layoutItemCurrentStep.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCurrentStep.Text = TS.Translate("Current Step");
            this.layoutItemCurrentStep.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemCurrentStep.TextSize = new System.Drawing.Size(124, 13);
            // 
            // layoutItemElapsedTime
            // 
            this.layoutItemElapsedTime.Control = this.lblElapsedTime;
            this.layoutItemElapsedTime.Location = new System.Drawing.Point(198, 106);
            this.layoutItemElapsedTime.MinSize = new System.Drawing.Size(197, 23);
            this.layoutItemElapsedTime.Name = "layoutItemElapsedTime";
            this.layoutItemElapsedTime.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemElapsedTime.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutItemElapsedTime.Size = new System.Drawing.Size(298, 53);
            this.layoutItemElapsedTime.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemElapsedTime.Text = TS.Translate("Elapsed Time");
            this.layoutItemElapsedTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemElapsedTime.TextSize = new System.Drawing.Size(124, 13);
            // 
            // layoutItemTimeOnCurrentStep
            // 
            this.layoutItemTimeOnCurrentStep.Control = this.lblTimeOnCurrentStep;
            this.layoutItemTimeOnCurrentStep.Location = new System.Drawing.Point(198, 159);
            this.layoutItemTimeOnCurrentStep.MinSize = new System.Drawing.Size(197, 23);
            this.layoutItemTimeOnCurrentStep.Name = "layoutItemTimeOnCurrentStep";
            this.layoutItemTimeOnCurrentStep.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemTimeOnCurrentStep.OptionsTableLayoutItem.RowIndex = 3;
            this.layoutItemTimeOnCurrentStep.Size = new System.Drawing.Size(298, 53);
            this.layoutItemTimeOnCurrentStep.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTimeOnCurrentStep.Text = TS.Translate("Time On Current Step");
            this.layoutItemTimeOnCurrentStep.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemTimeOnCurrentStep.TextSize = new System.Drawing.Size(124, 13);
            // 
            // layoutItemEstimatedTimeRemaining
            // 
            this.layoutItemEstimatedTimeRemaining.Control = this.lblEstimatedTimeRemaining;
            this.layoutItemEstimatedTimeRemaining.Location = new System.Drawing.Point(198, 212);
            this.layoutItemEstimatedTimeRemaining.MinSize = new System.Drawing.Size(197, 23);
            this.layoutItemEstimatedTimeRemaining.Name = "layoutItemEstimatedTimeRemaining";
            this.layoutItemEstimatedTimeRemaining.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemEstimatedTimeRemaining.OptionsTableLayoutItem.RowIndex = 4;
            this.layoutItemEstimatedTimeRemaining.Size = new System.Drawing.Size(298, 53);
            this.layoutItemEstimatedTimeRemaining.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemEstimatedTimeRemaining.Text = TS.Translate("Estimated Time Remaining");
            this.layoutItemEstimatedTimeRemaining.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemEstimatedTimeRemaining.TextSize = new System.Drawing.Size(124, 13);
            // 
            // layoutItemViewerFrame
            // 
            this.layoutItemViewerFrame.Control = this.pnlViewerFrame;
            this.layoutItemViewerFrame.Location = new System.Drawing.Point(496, 0);
            this.layoutItemViewerFrame.Name = "layoutItemViewerFrame";
            this.layoutItemViewerFrame.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemViewerFrame.OptionsTableLayoutItem.RowSpan = 5;
            this.layoutItemViewerFrame.Size = new System.Drawing.Size(496, 265);
            this.layoutItemViewerFrame.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemViewerFrame.TextVisible = false;
            // 
            // GuardTourSummaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1006, 554);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmShowGuardTourSummary.IconOptions.Icon")));
            this.MinimumSize = new System.Drawing.Size(1022, 593);
            this.Name = "frmShowGuardTourSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Guard Tour Summary: ");
            this.Load += new System.EventHandler(this.timer1_Tick);
            ((System.ComponentModel.ISupportInitialize)(this.grpTourSteps)).EndInit();
            this.grpTourSteps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tourStepTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlViewerFrame)).EndInit();
            this.pnlViewerFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCCTVCamera.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGuardPhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCurrentStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemElapsedTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeOnCurrentStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEstimatedTimeRemaining)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemViewerFrame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
