using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;
using DevExpress.Utils;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    /// <summary>
    /// A class to contain change details 
    /// </summary>
    public class ChangeRecord
    {
        private static int m_count = 0;
        int m_ID;
        public int ID { get { return m_ID; } set { m_ID = value; } }


        int m_ParentID;

        public int ParentID
        {
            get { return m_ParentID; }
            set { m_ParentID = value; }
        }
        string m_Property;

        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }
        string m_Before;

        public string Before
        {
            get { return m_Before; }
            set { m_Before = value; }
        }
        string m_ChangedTo;

        [IRDisplayName("Changed To")]
        public string ChangedTo
        {
            get { return m_ChangedTo; }
            set { m_ChangedTo = value; }
        }

        public ChangeRecord(int _parentID, string _property, string _change)
        {
            this.ParentID = _parentID;
            Property = _property;
            ChangedTo = _change;

            // IDs come from a process-wide counter, so they are unique per run, start at 1, and
            // are not stable across sessions.
            ID = System.Threading.Interlocked.Increment(ref m_count);
        }
    }

    /// <summary>
    /// This control displays a single change or actions on an AuditEntry object
    /// </summary>
    public class HistoryItemDetailControl : XtraUserControl
    {
        /// <summary>
        /// Stores the AuditEntry being displayed
        /// </summary>
        IXLAVO.Integriti.DbObjects.AuditEntry m_auditEntry;
        /// <summary>
        /// Stores an instance of the details panel being displayed for this entity changes
        /// </summary>
        Control m_ctlEntityPanel;

        Type m_ctlChangeSummaryType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.SplitContainerControl m_split;
        private DevExpress.XtraEditors.MemoEdit m_txtChangeToken;
        private DevExpress.XtraEditors.LabelControl lblChange;
        private System.Windows.Forms.BindingSource bindingSource;

        /// <summary>
        /// Gets or sets the AuditEntry to display details for
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.DbObjects.AuditEntry SelectedEntry
        {
            get { return m_auditEntry; }
            set
            {
                m_auditEntry = value;

                // Setting the entry refreshes the display at once, so ViewType should be set first
                // or the panel will not yet exist.
                PopulateDetails();
            }
        }

        /// <summary>
        /// Gets the type to use for the summary control panel
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type ViewType
        {
            get { return m_ctlChangeSummaryType; }
            set 
            { 
                m_ctlChangeSummaryType = value;
                // The editor panel is rebuilt here but not refilled; SelectedEntry must be set
                // again afterwards to populate it.
                CreateInstanceCtlChangeSummaryType();
            }
        }

        /// <summary>
        /// Creates the editor panel used to show the changed entity of the view type
        /// </summary>
        void CreateInstanceCtlChangeSummaryType() 
        {
            // ViewType must have a public parameterless constructor; a throwaway instance is built
            // only so the provider can pick an editor type for it.
            Type detailtype = new ObjectEditorProvider().ResolveType(Activator.CreateInstance(ViewType));

            if (null == detailtype)
                return;

            //settings already created - don't create again
            if (m_ctlEntityPanel != null && m_ctlEntityPanel.GetType().Equals(detailtype))
                return;

            // Layout is suspended so removing the old panel and docking the new one cause a single
            // layout pass; the finally block resumes it even if creation throws.
            m_split.Panel1.SuspendLayout();

            try
            {
                //Remove the old panel
                if (m_ctlEntityPanel != null)
                {
                    m_split.Panel1.Controls.Remove(m_ctlEntityPanel);
                    m_ctlEntityPanel.Dispose();
                }

                //set the new panel
                Control c = Activator.CreateInstance(detailtype) as Control;
                // If the editor type is not a Control, the cast yields null and this line throws,
                // after the old panel has already been removed and disposed.
                c.Dock = DockStyle.Fill;
                m_ctlEntityPanel = c;

                m_split.Panel1.Controls.Add(c);
            }
            finally
            {
                m_split.Panel1.ResumeLayout();
            }
        }

        /// <summary>
        /// Default control constructor
        /// </summary>
        public HistoryItemDetailControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Display the selected change or actions
        /// </summary>
        private void PopulateDetails()
        {
            if (null == m_auditEntry)
                return;

            m_txtChangeToken.Text = GetString(m_auditEntry.XmlChangeToken);

            // Only panels implementing IDataBoundEditor get highlighting and data; any other panel
            // is left empty while the raw token is still shown.
            IDataBoundEditor panel = m_ctlEntityPanel as IDataBoundEditor;

            if (null == panel)
                return;

            var entity = GetEntity();

            // Remove events may carry no entity XML, in which case only the raw change text is
            // displayed.
            if (null == entity)
                return;

            // Highlighting is set before DataSource so the panel already knows the changed fields
            // when it binds to the entity. A token that is empty or not well-formed XML gives no
            // highlighting, and the entity is still shown.
            try
            {
                panel.HighLighting = new ChangeHighlighter(m_auditEntry.XmlChangeToken);  //passes the xml token to the panel for highlighting
            }
            catch (Exception)
            {
                panel.HighLighting = null;
            }
            panel.DataSource = entity;  //Sets the entiy to the panel
        }
        /// <summary>
        /// Extracts the entity from its XML representation
        /// </summary>
        /// <returns></returns>
        DBObject GetEntity()
        {
            ObjectReferenceXmlSerializer layer = new ObjectReferenceXmlSerializer(ClientContext.ClientSession.DataServices);
            // Properties that no longer deserialize, such as ones dropped from the type since the
            // entry was logged, are skipped instead of failing the whole entity.
            layer.FailedPropertyDeserializeBehaviour = IXLAVO.ORM.XML.FailedPropertiesBehaviour.IgnorePropertiesWithSerializationErrors;

            DBObject entity = null;

            //Entity may be missing, empty fields for remove events
            //Deserialize the entity
            if (!string.IsNullOrWhiteSpace(m_auditEntry.XmlEntity))
            {
                entity = layer.Deserialize(m_auditEntry.XmlEntity);
                // The deserialized entity is marked unchanged so the editor does not treat loaded
                // values as pending edits.
                entity.AcceptChanges();
            }

            return entity;
        }

        /// <summary>
        /// Removes large blobs from the change details (eg profile images) for display
        /// </summary>
        /// <param name="_xmlChange"></param>
        /// <returns></returns>
        string GetString(string _xmlChange)
        {
            try
            {
                // Null or whitespace-only tokens show as an empty box rather than reaching the
                // parser.
                if (_xmlChange == null || _xmlChange.Trim().Length == 0)
                    return string.Empty;

                return ChangeTokenCleanUp(XElement.Parse(_xmlChange)).ToString();
            }
            catch (Exception)
            {
                // Text that fails to parse as XML is shown as it stands, with no trimming of large
                // values.
                return _xmlChange;
            }
        }

        /// <summary>
        /// Removes large blobs from the change details (eg profile images) for display
        /// </summary>
        /// <param name="_element"></param>
        /// <returns></returns>
        XElement ChangeTokenCleanUp(XElement _element)
        {
            XElement e = _element;

            // Only leaf elements are dropped, and never the root, so a root whose own text exceeds
            // 2000 characters is still returned whole. Example: a leaf holding a 5000-character
            // image string is removed; one holding 1500 characters stays.
            if (!e.HasElements && e.Value.Length > 2000 && e.Parent != null)
            {
                return null;
            }

            // Elements() is evaluated lazily, so removing the current child while iterating can
            // end the loop early and leave later oversized siblings in place.
            foreach (XElement child in e.Elements())
            {
                if (ChangeTokenCleanUp(child) == null)
                    child.Remove();
            }

            return e;
        }

        void AutoSizeTokenBox(object sender, EventArgs e)
        {

            MemoEdit m = sender as MemoEdit;

            if (null == m)
                return;

            MemoEditViewInfo obj = m.GetViewInfo() as MemoEditViewInfo;

            Rectangle r;

            using (GraphicsCache gc = new GraphicsCache(m.CreateGraphics()))
            {
                IHeightAdaptable viewInfo = obj as IHeightAdaptable;

                // View infos that cannot report a content height leave the scroll bar setting
                // unchanged.
                if (null == viewInfo)
                    return;

                var height = viewInfo.CalcHeight(gc, obj.MaskBoxRect.Width);
                r = obj.BorderPainter.CalcBoundsByClientRectangle(new ObjectInfoArgs() { Bounds = new Rectangle(0, 0, obj.ClientRect.Width, height) });
            }

            // The vertical scroll bar appears only when the wrapped text needs more height than
            // the box has; this runs on both text change and resize.
            m.Properties.ScrollBars = r.Height > m.Height ? ScrollBars.Vertical : ScrollBars.None;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_split = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_txtChangeToken = new DevExpress.XtraEditors.MemoEdit();
            this.lblChange = new DevExpress.XtraEditors.LabelControl();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_split)).BeginInit();
            this.m_split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtChangeToken.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_split
            // 
            this.m_split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_split.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.m_split.Horizontal = false;
            this.m_split.Location = new System.Drawing.Point(0, 0);
            this.m_split.Name = "m_split";
            this.m_split.Panel1.Text = TS.Translate("Panel1");
            this.m_split.Panel2.Controls.Add(this.m_txtChangeToken);
            this.m_split.Panel2.Controls.Add(this.lblChange);
            this.m_split.Panel2.Text = TS.Translate("Panel2");
            this.m_split.Size = new System.Drawing.Size(838, 516);
            this.m_split.SplitterPosition = 0;
            this.m_split.TabIndex = 1;
            this.m_split.Text = TS.Translate("Splitter");
            // 
            // m_txtChangeToken
            // 
            this.m_txtChangeToken.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtChangeToken.Location = new System.Drawing.Point(0, 19);
            this.m_txtChangeToken.Name = "m_txtChangeToken";
            this.m_txtChangeToken.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtChangeToken.Size = new System.Drawing.Size(0, 0);
            this.m_txtChangeToken.TabIndex = 3;
            this.m_txtChangeToken.TextChanged += new System.EventHandler(this.AutoSizeTokenBox);
            this.m_txtChangeToken.Resize += new System.EventHandler(this.AutoSizeTokenBox);
            // 
            // lblChange
            // 
            this.lblChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblChange.Location = new System.Drawing.Point(0, 0);
            this.lblChange.Name = "lblChange";
            this.lblChange.Padding = new System.Windows.Forms.Padding(3);
            this.lblChange.Size = new System.Drawing.Size(48, 19);
            this.lblChange.TabIndex = 4;
            this.lblChange.Text = TS.Translate("Changes");
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(ChangeRecord);
            // 
            // HistoryItemDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_split);
            this.Name = "ctlHistoryItemDetail";
            this.Size = new System.Drawing.Size(838, 516);
            ((System.ComponentModel.ISupportInitialize)(this.m_split)).EndInit();
            this.m_split.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtChangeToken.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
