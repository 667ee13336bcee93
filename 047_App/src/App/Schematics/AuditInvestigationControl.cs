/*
 * A user control for browsing the audit trail and rolling entities back to earlier states.
 * Clicking GO runs the time-range filter as an AuditRecord query and binds the results to a
 * grouped, multi-select grid. Focusing a row fills the read-only detail fields, and the edit
 * buttons open either the entity as it is now or the snapshot stored with that record. Rollback
 * turns the selected rows into one revert entry per entity, confirms with the user, then either
 * deletes the entity or merges a stored XML snapshot into it and saves. Handlers that read grid
 * rows take m_grLock first.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics {
    public class AuditInvestigationControl : XtraUserControl {
        #region PRIVATE PROPERTIES

        /// <summary>
        /// Shared by every handler that reads or replaces the grid's rows, so a reload and a read
        /// of the focused or selected rows do not overlap.
        /// </summary>
        private readonly object m_grLock = new object();
        /// <summary>
        /// Supplies the filter editor's choices; it exposes only the DateTime property, so the time
        /// range is the only thing a user can filter on.
        /// </summary>
        private readonly AuditRecordTypeDescriptor m_typeDescriptor = new AuditRecordTypeDescriptor();

        #endregion PRIVATE PROPERTIES

        #region CONSTRUCTOR

        public AuditInvestigationControl() {
            InitializeComponent();

            // Image indexes 0, 1 and 2 match the add, connect and remove icons keyed in that order
            // on m_images in InitializeComponent.
            m_editChangeType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.TS.Translate("Add"), AuditChangeType.Create, 0));
            m_editChangeType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.TS.Translate("Edit"), AuditChangeType.Update, 1));
            m_editChangeType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.TS.Translate("Delete"), AuditChangeType.Delete, 2));

            m_TimeRange.ComboItemProvider = m_typeDescriptor;
            // Default filter is DateTime within the last 7 days, so GO returns one week of records
            // until the user changes the range.
            m_TimeRange.DataSource = new DynamicTimePropertyExpression(IXLAVO.ORM.Criteria.TimePeriods.Days, IXLAVO.ORM.Criteria.DatePartType.Date, "DateTime", OperatorType.RecentTime, 7);
        }

        #endregion CONSTRUCTOR

        #region PRIVATE METHODS

        /// <summary>
        /// Takes the editor's current expression at click time, so edits made since the last run
        /// are applied.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e) {
            FilterExpression fe = m_TimeRange.DataSource;
            UpdateAuditingGrid(fe);
        }

        /// <summary>
        /// Runs the query while a wait form is shown, then replaces the binding source's list with
        /// the results, so a previous grid selection does not carry over.
        /// </summary>
        private void UpdateAuditingGrid(FilterExpression fe) {
            DeepCopy.Copy(fe);
            using (var dialog = new WaitFormScope(this.ParentForm, IXLAVO.Util.TS.Translate("Loading Audit Records..."), "")) {
                lock (m_grLock) {
                    List<AuditRecord> ar = ClientContext.ClientSession.DataServices.CreateQuery<AuditRecord>().Where(fe).List();
                    dialog.SetDescription(IXLAVO.Util.TS.Translate("Processing Audit Records..."));

                    // Binding is suspended while the list is swapped; ResetBindings(false) then
                    // tells the grid to re-read the items without treating the schema as changed.
                    m_bindingAuditRecords.SuspendBinding();
                    m_bindingAuditRecords.DataSource = new BindingList<AuditRecord>(ar);
                    m_bindingAuditRecords.ResetBindings(false);

                    lblCount.Text = TS.TranslateFS("{0} records", ar.Count);
                }
            }
        }

        /// <summary>
        /// Fills the detail panel from the focused row and refreshes the count label with the total
        /// and the selected count.
        /// </summary>
        private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e) {
            lock (m_grLock) {
                // Group rows have negative handles, and the view groups by one column, so focusing
                // a group header leaves the panel unchanged.
                if (m_gridView.FocusedRowHandle < 0) return;
                AuditRecord ar = m_gridView.GetFocusedRow() as AuditRecord;
                if (null == ar) return;

                txtWho.Text = string.Copy(ar.Author);
                // Example: site "North", name "Door 1", address "1.2" gives "North ->  Door 1
                // (1.2)"; with a blank site and address it gives " Door 1".
                txtEntity.Text = (string.IsNullOrWhiteSpace(ar.Site) ? "" : ar.Site + " -> ") + " " + ar.ObjectName + (string.IsNullOrWhiteSpace(ar.ObjectAddress) ? "" : " (" + ar.ObjectAddress + ")");
                txtWhen.Text = ar.DateTime.ToLongDateString() + " " + ar.DateTime.ToLongTimeString();
                // Splits the comma-separated change list so each ", " starts a new line in the
                // detail box.
                txtDetail.Text = ar.Description.Replace(", ", "\n");

                lblCount.Text = TS.TranslateFS("{0} records ({1} selected)", m_bindingAuditRecords.Count, m_gridView.SelectedRowsCount);
            }
        }

        /// <summary>
        /// Builds a revert plan keyed by entity type and ID from the selected rows, warns about
        /// duplicates and entities that cannot be reverted, asks for confirmation, then applies
        /// each entry.
        /// </summary>
        private void btnRollbackSelected_Click(object sender, EventArgs e) {
            Dictionary<TypedIdentifier, RevertEntry> toRevert = new Dictionary<TypedIdentifier, RevertEntry>();
            DBObjectXMLSerializer xmlManager = ClientContext.ClientSession.DataServices.CreateXmlSerializer();
            bool hadDuplicateEntry = false;
            List<String> unrevertableArr = new List<string>();

            lock (m_grLock) {
                using (var dialog = new WaitFormScope(this.ParentForm, IXLAVO.Util.TS.Translate("Analysing Selection..."), "")) {
                    foreach (int row in m_gridView.GetSelectedRows()) {
                        AuditRecord ar = m_gridView.GetRow(row) as AuditRecord;
                        if (null == ar) continue;
                        // Several selected rows for the same entity share this key, so the
                        // dictionary holds at most one entry per entity.
                        TypedIdentifier tid = new TypedIdentifier(ar.ObjectType, ar.ObjectID);

                        ///if it's already in the reversion list, and older than us, then skip this step
                        if (toRevert.ContainsKey(tid)) {
                            //we found a duplicate 
                            hadDuplicateEntry = true;
                            RevertEntry xmle = toRevert[tid];
                            // A newer row is skipped and an older or equal-time row replaces the
                            // stored one, so the oldest selected state wins. Because the old entry
                            // is removed before the snapshot lookup, an older row with no earlier
                            // snapshot leaves the entity out of the plan.
                            if (ar.DateTime > xmle.Timestamp) continue;
                            else toRevert.Remove(tid);
                        }

                        // Reverting a creation means deleting the entity, so no snapshot is
                        // needed.
                        if (ar.ChangeType == AuditChangeType.Create) {
                            toRevert.Add(tid, new RevertEntry() { Target = tid, Timestamp = ar.DateTime, IsDelete = true });
                        } else {
                            // Looks for snapshots of the same entity with a lower ID and a
                            // non-empty XML body; ordering by ascending ID makes the first result
                            // the lowest-ID match.
                            AggregateExpression fe = Filter.And(
                                Filter.Less("ID", ar.ID),
                                Filter.Equal("EntityType", ar.ObjectType),
                                Filter.Equal("EntityID", ar.ObjectID),
                                Filter.IsNotNull("XmlEntity"),
                                Filter.RawSQL("cast(xmlEntity as nvarchar(max)) <> ''")
                            );
                            AuditEntry ae = ClientContext.ClientSession.DataServices.CreateQuery<AuditEntry>().Where(fe).OrderBy("ID", IXLAVO.ORM.SortOrder.Ascending).FirstResult();

                            // With no matching snapshot, the entity is named in the warning text
                            // and left out of the plan.
                            if (null == ae) {
                                unrevertableArr.Add($"{ar.ObjectName} ({ar.ObjectType} {ar.ObjectAddress})");
                                continue;
                            } else {
                                toRevert.Add(tid, new RevertEntry() {
                                    Xml = ae.XmlEntity,
                                    Timestamp = ar.DateTime,
                                    Target = tid,
                                    IsDelete = false
                                });
                            }
                        }
                    }
                }
            }

            //some extra dialog text
            string extraText = "";
            if (hadDuplicateEntry) extraText += IXLAVO.Util.TS.Translate("\r\n\r\n Caution: You have selected the same item(s) more than once, these items will be rolled back to the OLDEST selection.");
            // Caps the list at 20 names; for 25 unrevertable items it shows 20 names and "and 5
            // more".
            if (unrevertableArr.Count >= 21) {
                extraText += IXLAVO.Util.TS.TranslateFS("\r\n\r\n Caution: {0} items in your selection will not be reverted because there is no previous audit record for them:\r\n{1} ...\r\n ... and {2} more", string.Join(", ", unrevertableArr.Take(20)), unrevertableArr.Count - 20);
            } else if (unrevertableArr.Count > 0) {
                extraText += IXLAVO.Util.TS.TranslateFS("\r\n\r\n Caution: The following items in your selection will not be reverted because there is no previous audit record for them:\r\n{0}", string.Join(", ", unrevertableArr));
            }

            // When nothing can be reverted, the user still sees the warnings, and no confirmation
            // is asked.
            if (toRevert.Count <= 0) {
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.TranslateFS("Nothing to revert{0}", extraText), IXLAVO.Util.TS.Translate("Roll Back"));
                return;
            }

            //all right, its not empty, yell at them
            if (System.Windows.Forms.DialogResult.OK != System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.TranslateFS("Proceeding will Roll Back {0} entities in your system{1}", toRevert.Count, extraText), IXLAVO.Util.TS.Translate("Roll Back Confirmation"), System.Windows.Forms.MessageBoxButtons.OKCancel, string.IsNullOrWhiteSpace(extraText) ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Warning)) return;

            //get to it, then
            using (var dialog = new WaitFormScope(this.ParentForm, IXLAVO.Util.TS.Translate("Rolling Back Selected Items..."), "")) {
                // Entries are applied one at a time; one that fails does not undo those already
                // saved.
                foreach (RevertEntry xe in toRevert.Values) {
                    try {
                        if (xe.IsDelete) {
                            ClientContext.ClientSession.Services.DataServices.Delete(xe.Target.Type, xe.Target.ID);
                            continue;
                        }
                        object currentObjectRaw = ClientContext.ClientSession.DataServices.GetObject(xe.Target.Type, xe.Target.ID);
                        // Merges the snapshot XML into the current object and saves the result.
                        object newObject = RevertHelper.UpdateDifferences(xe.Target.Type, currentObjectRaw, xe.Xml, xmlManager);
                        ClientContext.ClientSession.DataServices.SaveEntity(newObject);
                    } catch (Exception exc) {
                        string opt = IXLAVO.Util.TS.TranslateFS("Error reverting {0}\r\n{1}\r\n\r\nContinue reverting?", xe.ToString(), exc.Message);
                        // Choosing Cancel stops the loop, and the remaining entries are not
                        // applied.
                        if (DialogResult.Cancel == MessageBox.Show(opt, IXLAVO.Util.TS.Translate("Revert Error"), MessageBoxButtons.OKCancel)) return;
                    }
                }
            }
        }

        /// <summary>
        /// One planned revert: the target entity, the timestamp of the selected audit row that
        /// chose it, and either a delete flag or the snapshot XML to restore.
        /// </summary>
        private class RevertEntry {
            public TypedIdentifier Target;
            public DateTime Timestamp;
            public bool IsDelete;
            /// <summary>
            /// Set only when IsDelete is false; delete entries leave it null.
            /// </summary>
            public string Xml;

            /// <summary>
            /// Used as the item text in the error prompt shown when applying an entry fails.
            /// </summary>
            public override string ToString() {
                if (!IsDelete) {
                    return TS.TranslateFS("change of {0}", Target.TypeName);
                } else {
                    return TS.TranslateFS("delete of {0}", Target.TypeName);
                }
            }
        }

        /// <summary>
        /// The identifier is read under the lock; the editor opens after the lock is released, so
        /// the dialog does not hold it.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e) {
            TypedIdentifier ti;
            lock (m_grLock) {
                if (m_gridView.FocusedRowHandle < 0) return;
                AuditRecord ar = m_gridView.GetFocusedRow() as AuditRecord;
                if (null == ar) return;
                ti = new TypedIdentifier(ar.ObjectType, ar.ObjectID);
            }

            ClientMetadataHolder.Instance.EditEntityItem(ti.Type, ti.ID, true);
        }

        /// <summary>
        /// Fetches the audit entry whose ID matches the focused record and deserializes its XML
        /// snapshot. The editor is given a clone, not the deserialized object itself.
        /// </summary>
        private void btnEditHistoric_Click(object sender, EventArgs e) {
            object obj;
            lock (m_grLock) {
                if (m_gridView.FocusedRowHandle < 0) return;
                AuditRecord ar = m_gridView.GetFocusedRow() as AuditRecord;
                if (null == ar) return;

                AuditEntry ae = ClientContext.ClientSession.DataServices.CreateQuery<AuditEntry>().Where(Filter.Equal("ID", ar.ID)).FirstResult();
                obj = ClientContext.ClientSession.DataServices.CreateXmlSerializer().Deserialize(ae.XmlEntity).Clone();
            }

            ClientMetadataHolder.Instance.OpenEntityEditor(obj, true);
        }

        #endregion PRIVATE METHODS

        #region PRIVATE CLASSES

        /// <summary>
        /// Given to the time-range editor as its item provider; it yields only the AuditRecord
        /// DateTime descriptor, whatever type is requested.
        /// </summary>
        private class AuditRecordTypeDescriptor : TypeDescriptorBase {
            public System.Collections.Generic.IEnumerable<PropertyDescriptor> GetProperties(Type objectType) {
                DBObjectTypeInfo oinfo = DBObjectTypeInfo.Get(typeof(AuditRecord));
                yield return oinfo.GetPropertyDescriptor("DateTime");
            }

            public Type ComponentType { get { return typeof(AuditRecord); } }
        }

        #endregion PRIVATE CLASSES

        /// <summary>
        /// Hands the grid, the active look-and-feel and a translated title to the shared
        /// print/export helper.
        /// </summary>
        private void btnPrintExport_Click(object sender, EventArgs e) {
            string title = TS.Translate("Contoso Integriti Audit Listing");
            ActionHelpers.ResetGridView(m_grid, this.LookAndFeel.ActiveLookAndFeel, title);
        }

        #region DESIGNER

        private System.ComponentModel.IContainer components;
        private PropertyExpressionFilterEditor m_TimeRange;
        private DevExpress.XtraEditors.SimpleButton btnGo;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.BindingSource m_bindingAuditRecords;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colSiteID;
        private DevExpress.XtraGrid.Columns.GridColumn colSite;
        private DevExpress.XtraGrid.Columns.GridColumn colControllerID;
        private DevExpress.XtraGrid.Columns.GridColumn colController;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDateTime;
        private DevExpress.XtraGrid.Columns.GridColumn colAuthor;
        private DevExpress.XtraGrid.Columns.GridColumn colChangeType;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectType;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectID;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectName;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colXmlChange;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.SplitContainerControl split1;
        private DevExpress.XtraRichEdit.RichEditControl txtDetail;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editChangeType;
        private DevExpress.Utils.ImageCollection m_images;
        private DevExpress.XtraEditors.SimpleButton btnRollback;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtEntity;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtWhen;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtWho;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTime;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton btnEditHistoric;
        private DevExpress.XtraEditors.LabelControl lblCount;
        private DevExpress.XtraEditors.SimpleButton btnPrintExport;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        /// <summary>
        /// Disposes the designer container, which owns the binding source and image collection
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the filter bar, the grid, and the detail and summary panes. The grid is
        /// read-only with multi-select on, sorted by author and then newest first, and grouped by
        /// author because the group count is 1. The binding source starts typed to AuditRecord and
        /// receives a real list on each GO.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditInvestigationControl));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.m_TimeRange = new PropertyExpressionFilterEditor();
            this.btnGo = new DevExpress.XtraEditors.SimpleButton();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_bindingAuditRecords = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSiteID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colControllerID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colController = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAuthor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChangeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editChangeType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_images = new DevExpress.Utils.ImageCollection(this.components);
            this.colObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colXmlChange = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.split1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.txtWhen = new DevExpress.XtraEditors.TextEdit();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditHistoric = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnRollback = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtEntity = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtWho = new DevExpress.XtraEditors.TextEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtDetail = new DevExpress.XtraRichEdit.RichEditControl();
            this.lblCount = new DevExpress.XtraEditors.LabelControl();
            this.btnPrintExport = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingAuditRecords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editChangeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split1.Panel1)).BeginInit();
            this.split1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split1.Panel2)).BeginInit();
            this.split1.Panel2.SuspendLayout();
            this.split1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEntity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWho.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TimeRange
            // 
            this.m_TimeRange.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TimeRange.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.m_TimeRange.Appearance.Options.UseBackColor = true;
            this.m_TimeRange.AskUserAtRuntime = false;
            this.m_TimeRange.HostEditor = null;
            this.m_TimeRange.Location = new System.Drawing.Point(22, 15);
            this.m_TimeRange.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_TimeRange.Name = "m_TimeRange";
            this.m_TimeRange.PromptAvailable = false;
            this.m_TimeRange.Size = new System.Drawing.Size(1053, 48);
            this.m_TimeRange.TabIndex = 2;
            // 
            // btnGo
            // 
            this.btnGo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnGo.ImageOptions.SvgImage = ImageResources.Icon_Run;
            this.btnGo.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnGo.Location = new System.Drawing.Point(1086, 18);
            this.btnGo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(74, 42);
            this.btnGo.TabIndex = 3;
            this.btnGo.Text = IXLAVO.Util.TS.Translate("GO");
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // m_grid
            // 
            this.m_grid.DataSource = this.m_bindingAuditRecords;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_grid.Location = new System.Drawing.Point(0, 0);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editChangeType});
            this.m_grid.Size = new System.Drawing.Size(1305, 520);
            this.m_grid.TabIndex = 4;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_bindingAuditRecords
            // 
            this.m_bindingAuditRecords.AllowNew = false;
            this.m_bindingAuditRecords.DataSource = typeof(AuditRecord);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colSiteID,
            this.colSite,
            this.colControllerID,
            this.colController,
            this.colDate,
            this.colTime,
            this.colDateTime,
            this.colAuthor,
            this.colChangeType,
            this.colObjectType,
            this.colObjectID,
            this.colObjectName,
            this.colObjectAddress,
            this.colXmlChange,
            this.colDescription});
            this.m_gridView.DetailHeight = 512;
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.GroupCount = 1;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowAutoFilterRow = true;
            this.m_gridView.OptionsView.ShowFooter = true;
            this.m_gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAuthor, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDateTime, DevExpress.Data.ColumnSortOrder.Descending)});
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.MinWidth = 30;
            this.colID.Name = "colID";
            this.colID.OptionsColumn.FixedWidth = true;
            this.colID.OptionsColumn.ReadOnly = true;
            this.colID.Width = 112;
            // 
            // colSiteID
            // 
            this.colSiteID.FieldName = "SiteID";
            this.colSiteID.MinWidth = 30;
            this.colSiteID.Name = "colSiteID";
            this.colSiteID.OptionsColumn.FixedWidth = true;
            this.colSiteID.OptionsColumn.ReadOnly = true;
            this.colSiteID.Width = 112;
            // 
            // colSite
            // 
            this.colSite.FieldName = "Site";
            this.colSite.MinWidth = 30;
            this.colSite.Name = "colSite";
            this.colSite.OptionsColumn.FixedWidth = true;
            this.colSite.OptionsColumn.ReadOnly = true;
            this.colSite.Visible = true;
            this.colSite.VisibleIndex = 3;
            this.colSite.Width = 180;
            // 
            // colControllerID
            // 
            this.colControllerID.FieldName = "ControllerID";
            this.colControllerID.MinWidth = 30;
            this.colControllerID.Name = "colControllerID";
            this.colControllerID.OptionsColumn.FixedWidth = true;
            this.colControllerID.OptionsColumn.ReadOnly = true;
            this.colControllerID.Width = 112;
            // 
            // colController
            // 
            this.colController.FieldName = "Controller";
            this.colController.MinWidth = 30;
            this.colController.Name = "colController";
            this.colController.OptionsColumn.FixedWidth = true;
            this.colController.OptionsColumn.ReadOnly = true;
            this.colController.Width = 112;
            // 
            // colDate
            // 
            this.colDate.DisplayFormat.FormatString = "d";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "Date";
            this.colDate.MinWidth = 30;
            this.colDate.Name = "colDate";
            this.colDate.OptionsColumn.FixedWidth = true;
            this.colDate.OptionsColumn.ReadOnly = true;
            this.colDate.Width = 112;
            // 
            // colTime
            // 
            this.colTime.Caption = IXLAVO.Util.TS.Translate("Time");
            this.colTime.DisplayFormat.FormatString = "t";
            this.colTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colTime.FieldName = "DateTime";
            this.colTime.MinWidth = 30;
            this.colTime.Name = "colTime";
            this.colTime.OptionsColumn.FixedWidth = true;
            this.colTime.OptionsColumn.ReadOnly = true;
            this.colTime.Width = 120;
            // 
            // colDateTime
            // 
            this.colDateTime.DisplayFormat.FormatString = "g";
            this.colDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateTime.FieldName = "DateTime";
            this.colDateTime.MinWidth = 30;
            this.colDateTime.Name = "colDateTime";
            this.colDateTime.OptionsColumn.FixedWidth = true;
            this.colDateTime.OptionsColumn.ReadOnly = true;
            this.colDateTime.Visible = true;
            this.colDateTime.VisibleIndex = 1;
            this.colDateTime.Width = 151;
            // 
            // colAuthor
            // 
            this.colAuthor.FieldName = "Author";
            this.colAuthor.MinWidth = 30;
            this.colAuthor.Name = "colAuthor";
            this.colAuthor.OptionsColumn.FixedWidth = true;
            this.colAuthor.OptionsColumn.ReadOnly = true;
            this.colAuthor.Visible = true;
            this.colAuthor.VisibleIndex = 2;
            this.colAuthor.Width = 112;
            // 
            // colChangeType
            // 
            this.colChangeType.ColumnEdit = this.m_editChangeType;
            this.colChangeType.FieldName = "ChangeType";
            this.colChangeType.MinWidth = 30;
            this.colChangeType.Name = "colChangeType";
            this.colChangeType.OptionsColumn.FixedWidth = true;
            this.colChangeType.OptionsColumn.ReadOnly = true;
            this.colChangeType.Visible = true;
            this.colChangeType.VisibleIndex = 0;
            this.colChangeType.Width = 61;
            // 
            // m_editChangeType
            // 
            this.m_editChangeType.AutoHeight = false;
            this.m_editChangeType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editChangeType.Name = "m_editChangeType";
            this.m_editChangeType.SmallImages = this.m_images;
            // 
            // m_images
            // 
            this.m_images.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("m_images.ImageStream");
            this.m_images.Images.SetKeyName(0, "DBEdit_Add_16x16.png");
            this.m_images.Images.SetKeyName(1, "DBEdit_Connect_16x16.png");
            this.m_images.Images.SetKeyName(2, "DBEdit_Remove_16x16.png");
            // 
            // colObjectType
            // 
            this.colObjectType.FieldName = "ObjectType";
            this.colObjectType.MinWidth = 30;
            this.colObjectType.Name = "colObjectType";
            this.colObjectType.OptionsColumn.FixedWidth = true;
            this.colObjectType.OptionsColumn.ReadOnly = true;
            this.colObjectType.Visible = true;
            this.colObjectType.VisibleIndex = 2;
            this.colObjectType.Width = 142;
            // 
            // colObjectID
            // 
            this.colObjectID.FieldName = "ObjectID";
            this.colObjectID.MinWidth = 30;
            this.colObjectID.Name = "colObjectID";
            this.colObjectID.OptionsColumn.FixedWidth = true;
            this.colObjectID.OptionsColumn.ReadOnly = true;
            this.colObjectID.Width = 112;
            // 
            // colObjectName
            // 
            this.colObjectName.FieldName = "ObjectName";
            this.colObjectName.MinWidth = 30;
            this.colObjectName.Name = "colObjectName";
            this.colObjectName.OptionsColumn.ReadOnly = true;
            this.colObjectName.Visible = true;
            this.colObjectName.VisibleIndex = 4;
            this.colObjectName.Width = 204;
            // 
            // colObjectAddress
            // 
            this.colObjectAddress.FieldName = "ObjectAddress";
            this.colObjectAddress.MinWidth = 30;
            this.colObjectAddress.Name = "colObjectAddress";
            this.colObjectAddress.OptionsColumn.FixedWidth = true;
            this.colObjectAddress.OptionsColumn.ReadOnly = true;
            this.colObjectAddress.Width = 112;
            // 
            // colXmlChange
            // 
            this.colXmlChange.FieldName = "XmlChange";
            this.colXmlChange.MinWidth = 30;
            this.colXmlChange.Name = "colXmlChange";
            this.colXmlChange.OptionsColumn.ReadOnly = true;
            this.colXmlChange.Width = 112;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.MinWidth = 30;
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 5;
            this.colDescription.Width = 289;
            // 
            // split1
            // 
            this.split1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.split1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.split1.Horizontal = false;
            this.split1.Location = new System.Drawing.Point(18, 69);
            this.split1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.split1.Name = "split1";
            this.split1.Panel1.Controls.Add(this.m_grid);
            this.split1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            this.split1.Panel2.Controls.Add(this.splitContainerControl1);
            this.split1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.split1.Size = new System.Drawing.Size(1305, 734);
            this.split1.SplitterPosition = 199;
            this.split1.TabIndex = 6;
            this.split1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl2);
            this.splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(1305, 199);
            this.splitContainerControl1.SplitterPosition = 669;
            this.splitContainerControl1.TabIndex = 80;
            this.splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.txtWhen);
            this.panelControl2.Controls.Add(this.btnEdit);
            this.panelControl2.Controls.Add(this.btnEditHistoric);
            this.panelControl2.Controls.Add(this.labelControl3);
            this.panelControl2.Controls.Add(this.btnRollback);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.txtEntity);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.txtWho);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(669, 199);
            this.panelControl2.TabIndex = 81;
            // 
            // txtWhen
            // 
            this.txtWhen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtWhen.Location = new System.Drawing.Point(140, 82);
            this.txtWhen.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtWhen.Name = "txtWhen";
            this.txtWhen.Properties.ReadOnly = true;
            this.txtWhen.Size = new System.Drawing.Size(522, 26);
            this.txtWhen.TabIndex = 75;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(368, 120);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(165, 37);
            toolTipTitleItem1.Text = IXLAVO.Util.TS.Translate("Open Current");
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = IXLAVO.Util.TS.Translate("Opens an edit window, editing the databases current copy of the selected entity");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.btnEdit.SuperTip = superToolTip1;
            this.btnEdit.TabIndex = 79;
            this.btnEdit.Text = IXLAVO.Util.TS.Translate("Edit current object...");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnEditHistoric
            // 
            this.btnEditHistoric.Location = new System.Drawing.Point(194, 120);
            this.btnEditHistoric.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnEditHistoric.Name = "btnEditHistoric";
            this.btnEditHistoric.Size = new System.Drawing.Size(165, 37);
            toolTipTitleItem2.Text = IXLAVO.Util.TS.Translate("Open Current");
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = IXLAVO.Util.TS.Translate("Opens an edit window, editing this object as it was after this change");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.btnEditHistoric.SuperTip = superToolTip2;
            this.btnEditHistoric.TabIndex = 80;
            this.btnEditHistoric.Text = IXLAVO.Util.TS.Translate("Edit historic object...");
            this.btnEditHistoric.Click += new System.EventHandler(this.btnEditHistoric_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 10);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(40, 19);
            this.labelControl3.TabIndex = 76;
            this.labelControl3.Text = IXLAVO.Util.TS.Translate("Entity");
            // 
            // btnRollback
            // 
            this.btnRollback.Location = new System.Drawing.Point(10, 120);
            this.btnRollback.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRollback.Name = "btnRollback";
            this.btnRollback.Size = new System.Drawing.Size(174, 37);
            this.btnRollback.TabIndex = 7;
            this.btnRollback.Text = IXLAVO.Util.TS.Translate("Roll-back selection");
            this.btnRollback.Click += new System.EventHandler(this.btnRollbackSelected_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 48);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(84, 19);
            this.labelControl1.TabIndex = 72;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Changed By");
            // 
            // txtEntity
            // 
            this.txtEntity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtEntity.Location = new System.Drawing.Point(140, 6);
            this.txtEntity.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtEntity.Name = "txtEntity";
            this.txtEntity.Properties.ReadOnly = true;
            this.txtEntity.Size = new System.Drawing.Size(522, 26);
            this.txtEntity.TabIndex = 77;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 86);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(88, 19);
            this.labelControl2.TabIndex = 74;
            this.labelControl2.Text = IXLAVO.Util.TS.Translate("Changed On");
            // 
            // txtWho
            // 
            this.txtWho.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtWho.Location = new System.Drawing.Point(140, 44);
            this.txtWho.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtWho.Name = "txtWho";
            this.txtWho.Properties.ReadOnly = true;
            this.txtWho.Size = new System.Drawing.Size(522, 26);
            this.txtWho.TabIndex = 73;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.txtDetail);
            this.panelControl1.Controls.Add(this.lblCount);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(621, 199);
            this.panelControl1.TabIndex = 80;
            // 
            // labelControl4
            // 
            this.labelControl4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelControl4.Location = new System.Drawing.Point(2, 2);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(126, 19);
            this.labelControl4.TabIndex = 78;
            this.labelControl4.Text = IXLAVO.Util.TS.Translate("Change Summary");
            // 
            // txtDetail
            // 
            this.txtDetail.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtDetail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtDetail.Appearance.Text.BackColor = System.Drawing.Color.LightGray;
            this.txtDetail.Appearance.Text.BackColor2 = System.Drawing.Color.LightGray;
            this.txtDetail.Appearance.Text.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDetail.Appearance.Text.Options.UseBackColor = true;
            this.txtDetail.Appearance.Text.Options.UseFont = true;
            this.txtDetail.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtDetail.Location = new System.Drawing.Point(8, 35);
            this.txtDetail.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.Size = new System.Drawing.Size(604, 156);
            this.txtDetail.TabIndex = 71;
            this.txtDetail.Views.SimpleView.AdjustColorsToSkins = true;
            // 
            // lblCount
            // 
            this.lblCount.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCount.Appearance.Options.UseFont = true;
            this.lblCount.Appearance.Options.UseTextOptions = true;
            this.lblCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCount.Location = new System.Drawing.Point(547, 2);
            this.lblCount.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(72, 21);
            this.lblCount.TabIndex = 79;
            this.lblCount.Text = IXLAVO.Util.TS.Translate("0 records");
            // 
            // btnPrintExport
            // 
            this.btnPrintExport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPrintExport.ImageOptions.SvgImage = ImageResources.Icon_Print;
            this.btnPrintExport.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnPrintExport.Location = new System.Drawing.Point(1168, 18);
            this.btnPrintExport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnPrintExport.Name = "btnPrintExport";
            this.btnPrintExport.Size = new System.Drawing.Size(152, 42);
            this.btnPrintExport.TabIndex = 7;
            this.btnPrintExport.Text = IXLAVO.Util.TS.Translate("Print / Export");
            this.btnPrintExport.Click += new System.EventHandler(this.btnPrintExport_Click);
            // 
            // AuditInvestigationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPrintExport);
            this.Controls.Add(this.split1);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.m_TimeRange);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctlAuditInvestigation";
            this.Size = new System.Drawing.Size(1341, 820);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingAuditRecords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editChangeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.split1.Panel1)).EndInit();
            this.split1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split1.Panel2)).EndInit();
            this.split1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split1)).EndInit();
            this.split1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEntity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWho.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion DESIGNER
    }
}
