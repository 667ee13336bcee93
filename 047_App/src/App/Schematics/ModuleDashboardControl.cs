/*
 * Loads one module's component cache from a server query, shows it in a status list and tabbed
 * editors, applies remote changes, and saves local edits. LoadModule initializes the query and
 * fetches the cache. ApplyModuleCache binds the cache and passes it, the binding source and the
 * query to every nested IModuleEditor. Remote ComponentChanged events are debounced and applied on
 * the UI thread. User edits raised by ObjectUpdated are queued under a lock, and a timer callback
 * saves them off the UI thread.
 */
namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Reports;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using static IXLAVO.Integriti.Reports.SystemInputMapping;
    public class ModuleDashboardControl : XtraUserControl
    {
        /// <summary>
        /// Stays null when ClientContext.ClientSession is null at construction; in that case no
        /// ComponentChanged handler or history tracker is set up.
        /// </summary>
        private IModuleDashboardQuery m_query;
        protected ModuleComponentCache moduleCache;
        private readonly NonReEntrantTimer m_saveTimer;
        private global::Singletons.RemotePersistenceContext historyTracker;
        private IContainer components;
        private StatusListControl ctlStatusList1;
        private PanelControl panelControl1;
        private SplitterControl splitterControl1;
        private BindingSource ModuleCacheBindingSource;
        private PanelControl panelControl2;
        private SimpleButton btnAuditHistory;
        protected XtraTabPage inputsPage;
        protected XtraTabPage auxiliariesPage;
        protected XtraTabControl tabControl;
        private InputsEditorControl ctlInputsEditor1;
        private AuxiliariesEditor ctlAuxiliariesEditor1;
        protected XtraTabPage generalPage;
        protected XtraTabPage statusPage;
        protected XtraTabPage doorsPage;
        private DoorsEditorControl ctlDoorsEditor1;
        private readonly ThrottledAction m_moduleQueryThrottledAction = new ThrottledAction(TimeSpan.FromMilliseconds(200));
        // Add a queue and lock for thread safety
        private readonly HashSet<object> m_componentQueue = new HashSet<object>();
        /// <summary>
        /// Guards m_componentQueue, which the ObjectUpdated handler fills and the timer callback
        /// drains.
        /// </summary>
        private readonly object m_queueLock = new object();
        public ModuleDashboardControl()
        {
            InitializeComponent();
            // CreateComponents is virtual and runs inside the base constructor, so a subclass
            // override runs before that subclass's own constructor body.
            ctlStatusList1.AddStatusItems(CreateComponents());
            // Created with a due time of -1; it is only scheduled by ChangeDueTime in
            // m_ModuleCache_ObjectUpdated.
            m_saveTimer = new NonReEntrantTimer(UpdateComponentThread, "DashboardSaver", null, -1);
            if (ClientContext.ClientSession != null)
            {
                m_query = ClientContext.ClientSession.Services.UtilityServices.CreateModuleQuery();
                m_query.ComponentChanged += m_query_ComponentChanged;
                historyTracker = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);
            }
        }
        /// <summary>
        ///     Initiate a query on a Module object for historical data
        ///     this could include the status updates, inputs and auxiliaries, if there is any changes,
        ///     the <see cref="m_query_ComponentChanged"/> event will be fired,
        ///     when this event fires, the user control cache will allow the controller to process the changes.
        /// </summary>
        /// <param name="id"></param>
        public void LoadModule(long id)
        {
            using (new WaitFormScope(TS.TranslateFS("Retrieving Module Data"), TS.Translate("Retrieving data, please wait...")))
            {
                // The query must be initialized for this id before GetModuleCache returns the
                // matching cache.
                m_query.InitializeQuery(id);
                moduleCache = m_query.GetModuleCache();

                ApplyModuleCache();
            }
        }
        /// <summary>
        ///     When a Module is queried from the Interface,
        ///     we should check if the module is null or not.
        /// </summary>
        protected virtual void ApplyModuleCache()
        {
            if (moduleCache != null)
            {
                moduleCache.InitializeUIEvents();
                moduleCache.PropertyChanged += m_ModuleCache_PropertyChanged;

                if (moduleCache.Module != null)
                {
                    // We inform the history tracker that this module is open
                    global::Singletons.RemotePersistenceContext.ResolveReferences(historyTracker, moduleCache.Module, false);
                }
            }

            // The data source is set before SetProperties, so each editor receives a binding
            // source that already points at the new cache.
            ModuleCacheBindingSource.DataSource = moduleCache;
            SuspendLayout();
            try
            {
                // Layout is suspended while the whole control tree is wired; the finally block
                // resumes it even if an editor setter throws.
                SetProperties(this);
            }
            finally
            {
                ResumeLayout();
            }

            moduleCache.ObjectUpdated += m_ModuleCache_ObjectUpdated;
        }

        private void m_ModuleCache_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the cache swaps in a different module, the new module is registered with the
            // history tracker, as ApplyModuleCache does on first load.
            if (e.PropertyName.Equals("Module"))
            {
                if (moduleCache.Module != null)
                {
                    // We inform the history tracker that this module is open
                    global::Singletons.RemotePersistenceContext.ResolveReferences(historyTracker, moduleCache.Module, false);
                }
            }
        }

        /// <summary>
        /// Walks depth first, children before parent, and reaches editors on tab pages that are not
        /// selected, because they are already in the Controls tree.
        /// </summary>
        private void SetProperties(Control parent)
        {
            foreach (Control childControl in parent.Controls)
                SetProperties(childControl);
            if (parent is IModuleEditor control)
            {
                control.ModuleCache = moduleCache;
                control.CacheBindingSource = ModuleCacheBindingSource;
                control.Query = m_query;
            }
        }

        private void m_query_ComponentChanged(object sender, EventArgs e)
        {
            // A burst of change notifications collapses into one call after 200 ms. No change is
            // lost, because UpdateControllerComponent pulls every pending change from the query
            // itself.
            m_moduleQueryThrottledAction.Debounce(() => UpdateControllerComponent(), false);
        }

        private void UpdateControllerComponent()
        {
            if (IsDisposed || Disposing) return;

            // The debounced call may arrive off the UI thread, so it re-enters through Invoke. The
            // catch drops failures such as the handle being destroyed during the call.
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(UpdateControllerComponent));
                } catch { }
                return;
            }
            var changes = m_query.GetComponentChanges();
            if (changes == null || changes.Count == 0) return;

            moduleCache?.UpdateCache(changes);
            // Passing false signals that only values changed, not the schema, so bound editors
            // refresh their values.
            ModuleCacheBindingSource.ResetBindings(false);
        }

        private void m_ModuleCache_ObjectUpdated(object sender, EventArgs<DBObject> e)
        {
            // This is the user WRITING to the object;
            lock (m_queueLock)
            {
                m_componentQueue.Add(e.Data);
            }

            // Each edit calls ChangeDueTime(500), which schedules UpdateComponentThread on the
            // save timer.
            m_saveTimer.ChangeDueTime(500);
        }

        private void UpdateComponentThread(object state)
        {
            List<object> itemsToSave;
            lock (m_queueLock)
            {
                // Copies and clears under the lock, then saves outside it, so edits can keep
                // queuing during slow saves.
                itemsToSave = m_componentQueue.ToList();
                m_componentQueue.Clear();
            }
            if (itemsToSave.Count == 0) return;
            try
            {
                // Saves in list order; if one save throws, the rest are not saved, and they have
                // already been removed from the queue.
                itemsToSave.ForEach(ClientContext.ClientSession.DataServices.SaveEntity);
            }
            catch (Exception ex)
            {
                if (!IsDisposed)
                    BeginInvoke(new MethodInvoker(() => throw ex));
            }
        }
        protected virtual List<StatusItem> CreateComponents()
        {
            // The base dashboard shows no status items; subclasses override this to fill
            // ctlStatusList1.
            return new List<StatusItem>();
        }
        protected bool? GetInputState(ModuleComponentCache m_cache, SystemInputIdentifier inputType)
        {
            // Input numbers are offset past the module's zones. For example, if NumZones gives 16
            // and GetInputNumber gives 2, the key's index byte is 18. The byte and ushort casts
            // truncate larger values.
            var index = SystemInputMapping.GetInputNumber(m_cache.Module.ModuleType, inputType);
            var naturalKey = NaturalKey.Create(
                    (ushort)m_cache.Controller.ID,
                    EntityType.Input,
                    m_cache.Module.ModuleType,
                    (byte)m_cache.Module.Number,
                    (byte)(index + Controller.NumZones(m_cache.Module.ModuleType)));
            var inputEntity = m_cache.Inputs.FirstOrDefault(x => x.ID == naturalKey);
            // Returns null when no input matches the key or its state has not been received.
            if (inputEntity?.State == null) return null;
            return ((InputState)inputEntity.State).StateMask.State1;
        }
        protected object GetInputStateIcon(ModuleComponentCache m_cache, SystemInputIdentifier inputType)
        {
            var inputState = GetInputState(m_cache, inputType);
            if (!inputState.HasValue)
            {
                return ImageResources.DBEdit_Unknown_16x16;
            }
            // Maps true to a cross, false to a pass tick, and unknown to the unknown icon.
            return inputState.Value ? ImageResources.Icon_Cross : ImageResources.DBEdit_Pass_16x16;
        }
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes on both disposal paths so the query no longer calls back into a
            // disposed control.
            if (m_query != null)
                m_query.ComponentChanged -= m_query_ComponentChanged;
            m_moduleQueryThrottledAction.Dispose();
            m_saveTimer.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void btnAuditHistory_Click(object sender, EventArgs e)
        {
            if (moduleCache != null)
            {
                if (moduleCache.Module != null)
                {
                    var module = moduleCache.Module;
                    // The history form is shown modelessly and owned by the application's main
                    // form.
                    Form editor = new AuditHistoryForm(module);
                    editor.Show(ClientMetadataHolder.Instance.MainForm);
                }
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Builds a left panel holding the status list and audit button, a splitter, and a
        /// five-page tab control. Only the inputs, auxiliaries and doors pages receive editors
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panelControl1 = new PanelControl();
            ctlStatusList1 = new StatusListControl();
            panelControl2 = new PanelControl();
            btnAuditHistory = new SimpleButton();
            ModuleCacheBindingSource = new BindingSource(components);
            splitterControl1 = new SplitterControl();
            tabControl = new XtraTabControl();
            generalPage = new XtraTabPage();
            statusPage = new XtraTabPage();
            inputsPage = new XtraTabPage();
            ctlInputsEditor1 = new InputsEditorControl();
            auxiliariesPage = new XtraTabPage();
            ctlAuxiliariesEditor1 = new AuxiliariesEditor();
            doorsPage = new XtraTabPage();
            ctlDoorsEditor1 = new DoorsEditorControl();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ModuleCacheBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            inputsPage.SuspendLayout();
            auxiliariesPage.SuspendLayout();
            doorsPage.SuspendLayout();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(ctlStatusList1);
            panelControl1.Controls.Add(panelControl2);
            panelControl1.Dock = DockStyle.Left;
            panelControl1.Location = new System.Drawing.Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(262, 663);
            panelControl1.TabIndex = 2;
            // 
            // ctlStatusList1
            // 
            ctlStatusList1.CacheBindingSource = null;
            ctlStatusList1.Dock = DockStyle.Fill;
            ctlStatusList1.Location = new System.Drawing.Point(2, 2);
            ctlStatusList1.ModuleCache = null;
            ctlStatusList1.Name = "ctlStatusList1";
            ctlStatusList1.Query = null;
            ctlStatusList1.Size = new System.Drawing.Size(258, 616);
            ctlStatusList1.TabIndex = 1;
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(btnAuditHistory);
            panelControl2.Dock = DockStyle.Bottom;
            panelControl2.Location = new System.Drawing.Point(2, 618);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new System.Drawing.Size(258, 43);
            panelControl2.TabIndex = 3;
            // 
            // btnAuditHistory
            // 
            btnAuditHistory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btnAuditHistory.ImageOptions.SvgImage = ImageResources.DBEdit_GlobalAudit;
            btnAuditHistory.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnAuditHistory.Location = new System.Drawing.Point(15, 10);
            btnAuditHistory.Name = "btnAuditHistory";
            btnAuditHistory.Size = new System.Drawing.Size(226, 23);
            btnAuditHistory.TabIndex = 0;
            btnAuditHistory.Text = TS.Translate("Show Module History");
            btnAuditHistory.Click += btnAuditHistory_Click;
            // 
            // ModuleCacheBindingSource
            // 
            ModuleCacheBindingSource.DataSource = typeof(ModuleComponentCache);
            // 
            // splitterControl1
            // 
            splitterControl1.Location = new System.Drawing.Point(262, 0);
            splitterControl1.Name = "splitterControl1";
            splitterControl1.Size = new System.Drawing.Size(6, 663);
            splitterControl1.TabIndex = 3;
            splitterControl1.TabStop = false;
            // 
            // tabControl
            // 
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(268, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = generalPage;
            tabControl.Size = new System.Drawing.Size(1008, 663);
            tabControl.TabIndex = 4;
            tabControl.TabPages.AddRange(new XtraTabPage[] {
            generalPage,
            statusPage,
            inputsPage,
            auxiliariesPage,
            doorsPage});
            // 
            // generalPage
            // 
            generalPage.Name = "pageGeneral";
            generalPage.Size = new System.Drawing.Size(1003, 634);
            generalPage.Text = TS.Translate("General");
            // 
            // statusPage
            // 
            statusPage.Name = "pageStatus";
            statusPage.Size = new System.Drawing.Size(1003, 634);
            statusPage.Text = TS.Translate("Status");
            // 
            // inputsPage
            // 
            inputsPage.Controls.Add(ctlInputsEditor1);
            inputsPage.ImageOptions.SvgImage = ImageResources.DBEdit_Input;
            inputsPage.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            inputsPage.Name = "pageInputs";
            inputsPage.Size = new System.Drawing.Size(1003, 634);
            inputsPage.Text = TS.Translate("Inputs");
            // 
            // ctlInputsEditor1
            // 
            ctlInputsEditor1.CacheBindingSource = null;
            ctlInputsEditor1.Dock = DockStyle.Fill;
            ctlInputsEditor1.Location = new System.Drawing.Point(0, 0);
            ctlInputsEditor1.ModuleCache = null;
            ctlInputsEditor1.Name = "ctlInputsEditor1";
            ctlInputsEditor1.Query = null;
            ctlInputsEditor1.Size = new System.Drawing.Size(1003, 634);
            ctlInputsEditor1.TabIndex = 0;
            // 
            // auxiliariesPage
            // 
            auxiliariesPage.Controls.Add(ctlAuxiliariesEditor1);
            auxiliariesPage.ImageOptions.SvgImage = ImageResources.DBEdit_Auxiliary;
            auxiliariesPage.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            auxiliariesPage.Name = "pageAuxiliaries";
            auxiliariesPage.Size = new System.Drawing.Size(1003, 634);
            auxiliariesPage.Text = TS.Translate("Auxiliaries");
            // 
            // ctlAuxiliariesEditor1
            // 
            ctlAuxiliariesEditor1.CacheBindingSource = null;
            ctlAuxiliariesEditor1.Dock = DockStyle.Fill;
            ctlAuxiliariesEditor1.Location = new System.Drawing.Point(0, 0);
            ctlAuxiliariesEditor1.ModuleCache = null;
            ctlAuxiliariesEditor1.Name = "ctlAuxiliariesEditor1";
            ctlAuxiliariesEditor1.Query = null;
            ctlAuxiliariesEditor1.Size = new System.Drawing.Size(1003, 634);
            ctlAuxiliariesEditor1.TabIndex = 0;
            // 
            // doorsPage
            // 
            doorsPage.Controls.Add(ctlDoorsEditor1);
            doorsPage.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
            doorsPage.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            doorsPage.Name = "pageDoors";
            doorsPage.Size = new System.Drawing.Size(1003, 634);
            doorsPage.Text = TS.Translate("Doors");
            // 
            // ctlDoorsEditor1
            // 
            ctlDoorsEditor1.Dock = DockStyle.Fill;
            ctlDoorsEditor1.Location = new System.Drawing.Point(0, 0);
            ctlDoorsEditor1.Name = "ctlDoorsEditor1";
            ctlDoorsEditor1.Size = new System.Drawing.Size(1003, 634);
            ctlDoorsEditor1.TabIndex = 0;
            // 
            // ModuleDashboardControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            Controls.Add(splitterControl1);
            Controls.Add(panelControl1);
            Name = "ctlBaseDashboardControl";
            Size = new System.Drawing.Size(1276, 663);
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ModuleCacheBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            inputsPage.ResumeLayout(false);
            auxiliariesPage.ResumeLayout(false);
            doorsPage.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
