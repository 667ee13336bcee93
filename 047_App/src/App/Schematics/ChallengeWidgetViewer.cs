/*
 * Read-only control that builds a challenge plan's widgets from the definition's serialized item
 * list and shows response data through one WidgetContextCache that every widget is initialized
 * with. Setting ChallengeDefinition runs the loader. It adds a layout item and control for each
 * widget, restores any saved layout and seeds the cache with this plan's responses from the last
 * five minutes. ShowResponse pushes one given response into the same cache. SubscribeAlerts can
 * also hook live OperatorChallenge events, which keep the cache current until Dispose unhooks them
 * and disposes the widget controls.
 */
namespace App.Schematics
{
    #region
    using IXLAVO.Integriti.Client.UI.Modules.Widgets;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts;
    using DevExpress.XtraLayout;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;
    using IXLAVO.Util;
    using DevExpress.Utils.Menu;
    using System.ComponentModel;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    #endregion

    /// <summary>
    /// A readonly viewer for control plans, usually used in an alert context.
    /// </summary>
    public class ChallengeWidgetViewer : XtraUserControl
    {
        #region member objects
        /// <summary>
        /// Stays null until the property is set; the loader and the alert handler both return early
        /// while it is null.
        /// </summary>
        private ChallengeDefinition m_PlanDefinition;

        /// <summary>
        /// Assigned only in SubscribeAlerts, so without that call the handler skips resolving the
        /// response's user references.
        /// </summary>
        private global::Singletons.RemotePersistenceContext m_DialogService;

        private List<WidgetItem> m_Widgets;
        private IContainer components;
        private LayoutControl m_layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// One cache is passed to every widget in Initialize; SetContext and PartialUpdateContext
        /// calls on it are how response data reaches the widgets.
        /// </summary>
        private WidgetContextCache m_WidgetEngine = new WidgetContextCache();
        #endregion

        #region public methods    
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ChallengeWidgetViewer()
        {
            SetupComponent();
        }

        /// <summary>
        /// Sets up the component for init
        /// </summary>
        public void SubscribeAlerts()
        {
            // Wraps the session's default persistence context, for resolving references on
            // responses that arrive through alerts.
            this.m_DialogService = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);

            // The handler stays attached until Dispose removes it.
            ClientContext.ClientSession.Services.AlertServices.OperatorChallenge += AlertServicesOnOperatorChallenge;
        }

        /// <summary>
        /// Loads a past challenge response and orders the widget control plan to show this!
        /// </summary>
        /// <param name="r">The challenge response to load</param>
        public void ShowResponse(ChallengeResponse r)
        {
            // Each context combines this machine's host name, the client connection id and the
            // response.
            this.m_WidgetEngine.SetContext(new ChallengeWidgetContext(Util.GetHostName(),
                ClientContext.ClientSession.ClientConnectionId,
                r));
        }
        #endregion    

        #region public properties    
        /// <summary>
        /// Gets the plan definition to be displayed.
        /// </summary>
        public ChallengeDefinition ChallengeDefinition
        {
            get
            {
                return this.m_PlanDefinition;
            }
            set
            {
                this.m_PlanDefinition = value;
                // Every set reloads; setting null keeps the current widgets because the loader
                // returns at once.
                this.LoadChallengeDefinition();
            }
        }
        #endregion

        #region private methods    
        /// <summary>
        /// Loads the control plan definition into the the UI
        /// </summary>
        private void LoadChallengeDefinition()
        {
            if (this.m_PlanDefinition == null) return;

            // The plan's widgets are stored as serialized XML in PlanItemsXml and turned back into
            // a list here.
            this.m_Widgets = SerializeHelper.DeserializeItem<List<WidgetItem>>(this.m_PlanDefinition.PlanItemsXml);

            foreach (var w in this.m_Widgets)
            {
                // Each widget gets a new item under the root group; its control is attached only
                // after Initialize has run.
                w.LayoutItem = m_layoutControl.Root.AddItem();
                w.EditMode = false;
                // Widgets are told to expect a ChallengeWidgetContext, the type this control
                // pushes into the cache.
                w.ContextType = typeof(ChallengeWidgetContext);
                w.Initialize(m_layoutControl, this.m_PlanDefinition, this.m_WidgetEngine);
                w.LayoutItem.Control = w.CreateControl();
                w.ResetLayoutItemData();
            }

            // The saved layout is restored after all items exist, so it can position them; an
            // empty or null layout leaves the items in the order they were added.
            if (!string.IsNullOrEmpty(this.m_PlanDefinition.PlanLayout))
            {
                // The layout string is encoded as UTF-8 bytes so the layout control can read it as
                // a stream.
                using (MemoryStream outFile = new MemoryStream(Encoding.UTF8.GetBytes(this.m_PlanDefinition.PlanLayout)))
                {
                    this.m_layoutControl.RestoreLayoutFromStream(outFile);
                }
            }

            // Responses qualify if requested or actioned within the last five minutes: at 10:00,
            // one requested 9:50 and actioned 9:58 is included, but one with both times before
            // 9:55 is not. All responses are listed, and the filter runs on the client.
            foreach (ChallengeResponse pastChallenge in ClientContext.ClientSession.DataServices.ListAll<ChallengeResponse>().Where(cr => cr.ChallengeDefinitionID == this.m_PlanDefinition.ID && (cr.DateTimeRequested > DateTimeOffset.Now.AddMinutes(-5) || cr.DateTimeActioned > DateTimeOffset.Now.AddMinutes(-5))).ToList())
            {
                this.m_WidgetEngine.SetContext(new ChallengeWidgetContext(Util.GetHostName(),
                ClientContext.ClientSession.ClientConnectionId,
                pastChallenge));
            }
        }

        #region event handlers

        private void AlertServicesOnOperatorChallenge(object sender, OperatorChallengeEventArgs i)
        {
            if (this.m_PlanDefinition == null)
                return;

            // A response for the displayed plan replaces the context, after its user references
            // are resolved when both the user and the persistence wrapper are present.
            if (i.Response.ChallengeDefinitionID.Equals(this.m_PlanDefinition.ID))
            {
                if (i.Response.User != null && this.m_DialogService != null)
                {
                    global::Singletons.RemotePersistenceContext.ResolveReferences(this.m_DialogService, i.Response.User, false);
                }
                this.m_WidgetEngine.SetContext(new ChallengeWidgetContext(Util.GetHostName(),
                ClientContext.ClientSession.ClientConnectionId,
                i.Response));
            }
            else
            {
                // Pending responses from other plans are ignored; only status changes are merged.
                if (i.Response.Status != ChallengeResponse.ChallengeStatus.Pending)
                {
                    // For a non-pending response from another plan, the cache receives a partial
                    // update keyed on the response rather than a full context replacement.
                    this.m_WidgetEngine.PartialUpdateContext(i.Response, new ChallengeWidgetContext(Util.GetHostName(),
                    ClientContext.ClientSession.ClientConnectionId,
                    i.Response));
                }
            }
        }
        #endregion
        #endregion

        #region private events
        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking from the session-wide alert event lets this disposed control stop
                // receiving callbacks.
                ClientContext.ClientSession.Services.AlertServices.OperatorChallenge -= AlertServicesOnOperatorChallenge;

                this.RemoveWidgets();

                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void RemoveWidgets()
        {
            // The flattened item list is taken before anything is changed, so clearing the root
            // later does not affect the loop.
            var items = new DevExpress.XtraLayout.Helpers.FlatItemsList().GetItemsList(this.m_layoutControl.Root);
            // BeginUpdate and EndUpdate bracket the removals so the layout control updates once at
            // the end instead of per item.
            this.m_layoutControl.BeginUpdate();
            foreach (DevExpress.XtraLayout.BaseLayoutItem item in items)
            {
                // Only control items that hold a control are handled; each one is detached from
                // its parent before being disposed.
                if (item is DevExpress.XtraLayout.LayoutControlItem && ((DevExpress.XtraLayout.LayoutControlItem)item).Control != null)
                {
                    ((DevExpress.XtraLayout.LayoutControlItem)item).Control.Parent = null;
                    ((DevExpress.XtraLayout.LayoutControlItem)item).Control.Dispose();
                }
            }
            this.m_layoutControl.Root.Clear();
            this.m_layoutControl.EndUpdate();
        }
        #endregion

        #region private methods
        private void SetupComponent()
        {
            this.m_layoutControl = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)this.m_layoutControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            SuspendLayout();
            // 
            // m_layoutControl
            // 
            this.m_layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutControl.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControl.Name = "m_layoutControl";
            // The group created here becomes the root that the loader adds widget items to and
            // that RemoveWidgets clears.
            this.m_layoutControl.Root = this.layoutControlGroup1;
            this.m_layoutControl.Size = new System.Drawing.Size(654, 535);
            this.m_layoutControl.TabIndex = 0;
            this.m_layoutControl.Text = TS.Translate("layoutControl1");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            // The root group has no borders or caption, so the widgets appear directly on the
            // control's surface.
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(654, 535);
            this.layoutControlGroup1.Text = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.TextVisible = false;
            // 
            // ChallengeWidgetViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_layoutControl);
            this.Name = "ctlChallengeWidgetViewer";
            this.Size = new System.Drawing.Size(654, 535);
            ((System.ComponentModel.ISupportInitialize)this.m_layoutControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
