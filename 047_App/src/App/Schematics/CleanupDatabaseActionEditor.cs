/*
 * Edits a database cleanup task action in a searchable property grid and asks the user to confirm
 * its impact before it is accepted. Setting DataSource binds the action to the grid. The grid's
 * CustomRepositoryEditor event then makes rows read-only when their enabling flag is off and swaps
 * in custom editors: checked combo boxes for the audit selections, and clear/edit button editors
 * that open a filter dialog for each entity type. ValidateInput checks the export folder, counts
 * the records each enabled cleanup matches by querying the server with date-window criteria built
 * here, and shows the totals for confirmation. All methods share the single _cleanupDatabaseAction
 * field.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;
using IXLAVO.ORM;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.Scheduler.Actions;
using C = IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;

namespace App.Schematics
{
    /// <summary>
    /// Implements ITaskActionEditor. The host is expected to set DataSource and then call
    /// ValidateInput before accepting the edited action.
    /// </summary>
    public class CleanupDatabaseActionEditor : XtraUserControl, ITaskActionEditor
    {
        #region Declarations

        /// <summary>
        /// Set only through DataSource. It is null when DataSource receives any other TaskAction
        /// type. The methods below read it without a null check, so DataSource must be set first.
        /// </summary>
        CleanupDatabaseTaskAction _cleanupDatabaseAction;
        private IContainer components;
        private SearchablePropertyGrid ctlIRSearchablePropertyGrid1;
        /// <summary>
        /// The first combo lists AuditChangeType values, each stored as its integer with its
        /// description as display text. The second lists auditable type names fetched from the
        /// server.
        /// </summary>
        RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1 = new RepositoryItemCheckedComboBoxEdit();
        RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit2 = new RepositoryItemCheckedComboBoxEdit();
        /// <summary>
        /// All four button editors share one ButtonPressed handler. Each Tag holds the entity type
        /// that the filter dialog edits.
        /// </summary>
        RepositoryItemButtonEdit repositoryItemButtonEdit1 = new RepositoryItemButtonEdit();
        RepositoryItemButtonEdit repositoryItemButtonEdit2 = new RepositoryItemButtonEdit();
        RepositoryItemButtonEdit repositoryItemButtonEdit3 = new RepositoryItemButtonEdit();
        RepositoryItemButtonEdit repositoryItemButtonEdit4 = new RepositoryItemButtonEdit();
        #endregion


        /// <summary>
        /// Hidden from designer serialization, so the Windows Forms designer never writes the bound
        /// action into generated code.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden)]

        public TaskAction DataSource
        {
            get { return _cleanupDatabaseAction; }
            set
            {

                // The 'as' cast yields null rather than throwing for a non-cleanup action.
                _cleanupDatabaseAction = value as CleanupDatabaseTaskAction;
                RefreshPropertyGrid();
            }
        }

        /// <summary>
        /// Initializes a new instance of the CleanupDatabaseActionEditor class.
        /// </summary>	
        public CleanupDatabaseActionEditor()
        {
            InitializeComponent();

            // Add combo edit items to the RepositoryItem. 
            foreach (AuditChangeType changeType in Enum.GetValues(typeof(AuditChangeType)))
            {
                // Item values are the enum's integers. The edited property therefore holds numbers
                // as comma-separated text, which ValidateInput parses back with Convert.ToInt32.
                repositoryItemCheckedComboBoxEdit1.Items.Add(Convert.ToInt32(changeType), EnumDescriptionTypeConverter.GetEnumDescription(changeType));
            }

            // Calls the server while the control is being constructed, so a live client session
            // must exist when the editor is created.
            foreach (string typeName in ClientContext.ClientSession.Services.UtilityServices.GetAuditableTypeNames())
            {
                repositoryItemCheckedComboBoxEdit2.Items.Add(typeName);
            }

            repositoryItemButtonEdit1.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            // This Tag is passed to FilterEditorControl.CreateEditorDialog, so the dialog offers
            // fields of that entity type.
            repositoryItemButtonEdit1.Tag = typeof(Alert);
            repositoryItemButtonEdit1.ButtonPressed += repositoryItemButtonEdit1_ButtonPressed;

            repositoryItemButtonEdit2.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            // Reuses the first editor's handler; the four editors differ only in their Tag.
            repositoryItemButtonEdit2.ButtonPressed += repositoryItemButtonEdit1_ButtonPressed;
            repositoryItemButtonEdit2.Tag = typeof(IXLAVO.Integriti.DbObjects.ChallengeResponse);


            repositoryItemButtonEdit3.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            repositoryItemButtonEdit3.ButtonPressed += repositoryItemButtonEdit1_ButtonPressed;
            repositoryItemButtonEdit3.Tag = typeof(CommunicationMessage);


            repositoryItemButtonEdit4.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            repositoryItemButtonEdit4.ButtonPressed += repositoryItemButtonEdit1_ButtonPressed;
            repositoryItemButtonEdit4.Tag = typeof(SystemChangeDetails);
        }

        public void RefreshPropertyGrid()
        {
            // Rebinds the grid to the current action so it shows that action's properties.
            ctlIRSearchablePropertyGrid1.SelectedObject = _cleanupDatabaseAction;
        }

        /// <summary>
        /// Returns false if the user cancels either prompt. It returns true only after the user
        /// accepts the impact summary.
        /// </summary>
        public bool ValidateInput()
        {
            // Short-circuit order matters: the folder check and the prompt run only when the
            // review cleanup type includes the Export flag. Choosing OK on the prompt continues
            // despite the missing folder.
            if (_cleanupDatabaseAction.ReviewCleanupType.HasFlag(CleanupDatabaseTaskAction.CleanupType.Export)
                && !Directory.Exists(_cleanupDatabaseAction.ReviewExportLocation)
                && MessageBox.Show(TS.Translate("The entered path does not exist on this machine. Are you sure you want to continue?"),
                    TS.Translate("Path Does Not Exist"), MessageBoxButtons.OKCancel)!=DialogResult.OK)
            {
                return false;
            }
            // Disposing the scope at the end of the block ends the wait display, after the count
            // queries and the final confirmation.
            using (new WaitFormScope(TS.Translate("Checking Impact"), TS.Translate("Querying database for impact of Action")))
            {
                var reviewCount = 0;
                var auditEntryCount = 0;
                var alertCount = 0;
                var challengeResponseCount = 0;
                var criteriaCount = 0;
                var systemChangeCount = 0;

                // Stays empty if the value is none of the three listed cases, leaving the {0} slot
                // blank in the summary.
                var reviewCleanupType = "";
                switch (_cleanupDatabaseAction.ReviewCleanupType)
                {
                    case CleanupDatabaseTaskAction.CleanupType.Export:
                        reviewCleanupType = "Export";
                        break;
                    case CleanupDatabaseTaskAction.CleanupType.Purge:
                        reviewCleanupType = "Delete";
                        break;
                    case CleanupDatabaseTaskAction.CleanupType.PurgeAndExport:
                        reviewCleanupType = "Export and Delete";
                        break;
                }

                if (_cleanupDatabaseAction.PurgeReviewDatabases)
                {
                    // Counts reviews older than the month cutoff. For example, with
                    // ReviewDBPurgeBefore = 6, reviews generated more than six months ago are
                    // counted.
                    var criteria = Filter.Less("LocalTimeGenerated", DateTime.Now.AddMonths(-_cleanupDatabaseAction.ReviewDBPurgeBefore));
                    // Both review branches add to this one total, so the summary shows a single
                    // review figure.
                    reviewCount += ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(Review), criteria);
                }
                if (_cleanupDatabaseAction.CleanupReview)
                {

                    // The window lies strictly between PurgeTime + DaysToPurge and PurgeTime days
                    // ago. With PurgeTime = 30 and DaysToPurge = 7, it covers records from 37 to
                    // 30 days old.
                    var criteria = Filter.And(new[]
                    {
                    Filter.Less("LocalTimeGenerated", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                    Filter.Greater("LocalTimeGenerated", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime-_cleanupDatabaseAction.DaysToPurge))});
                    if (_cleanupDatabaseAction.ReviewFilter != null)
                        criteria = Filter.And(new[] { _cleanupDatabaseAction.ReviewFilter, criteria });

                    if (_cleanupDatabaseAction.PurgeReviewDatabases)
                    {
                        criteria = Filter.And(new FilterExpression[]
                    {
                    Filter.Greater("LocalTimeGenerated", DateTime.Now.AddMonths(-_cleanupDatabaseAction.ReviewDBPurgeBefore)),
                    criteria});
                    }

                    reviewCount += ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(Review), criteria);
                }

                if (_cleanupDatabaseAction.PurgeAudit)
                {
                    var criteria = Filter.And(new[]
                    {
                    Filter.Less("LocalDateTime", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                    Filter.Greater("LocalDateTime", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime-_cleanupDatabaseAction.DaysToPurge)) });
                    if (!string.IsNullOrEmpty(_cleanupDatabaseAction.AuditEntityTypesToPurge))
                    {
                        // Spaces are stripped before splitting, so "A, B" becomes ["A", "B"] and
                        // matches the EntityType column exactly.
                        string[] types = _cleanupDatabaseAction.AuditEntityTypesToPurge.Replace(" ","").Split(',');
                        criteria = Filter.And(new FilterExpression[] {criteria, Filter.AnyOf("EntityType", types)});
                    }
                    if (!string.IsNullOrEmpty(_cleanupDatabaseAction.AuditChangesToPurge))
                    {
                        // A non-numeric piece makes Convert.ToInt32 throw a FormatException.
                        // Numbers that are not defined AuditChangeType values are silently
                        // dropped.
                        var changeTypes = _cleanupDatabaseAction.AuditChangesToPurge.Split(',').Select(x => Convert.ToInt32(x)).Where(
                            x => Enum.IsDefined(typeof(AuditChangeType), x)).Cast<AuditChangeType>();
                        criteria = Filter.And(new FilterExpression[] { criteria, Filter.AnyOf("ChangeType", changeTypes) });
                    }
                    // This count and the counts below are assigned rather than added, because each
                    // entity type has one branch.
                    auditEntryCount = ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(AuditEntry), criteria);
                }

                if (_cleanupDatabaseAction.PurgeAlerts )
                {
                    // The alert window uses DateTimeOffset.Now, like the challenge response
                    // window; the other windows use DateTime.Now.
                    var criteria =
                        Filter.And(new[]
                        {
                            Filter.Less("DateTimeCreated", DateTimeOffset.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                            Filter.Greater("DateTimeCreated",
                                DateTimeOffset.Now.AddDays(-_cleanupDatabaseAction.PurgeTime - _cleanupDatabaseAction.DaysToPurge))
                        });

                    // A user filter is ANDed with the date window, so it can only narrow the
                    // count.
                    if (_cleanupDatabaseAction.AlertFilter != null)
                        criteria = Filter.And(new[] {_cleanupDatabaseAction.AlertFilter, criteria});

                    alertCount = ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(Alert), criteria);
                }

                if (_cleanupDatabaseAction.PurgeChallengeResponses)
                {
                    var criteria = Filter.And(new[]
                    {
                    Filter.Less("DateTimeRequested", DateTimeOffset.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                    Filter.Greater("DateTimeRequested", DateTimeOffset.Now.AddDays(-_cleanupDatabaseAction.PurgeTime-_cleanupDatabaseAction.DaysToPurge))});
                    if (_cleanupDatabaseAction.ChallengeResponseFilter != null)
                        criteria = Filter.And(new[] { _cleanupDatabaseAction.ChallengeResponseFilter, criteria });

                    // The window and optional filter follow the same pattern as the alert branch
                    // above.
                    challengeResponseCount = ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(ChallengeResponse), criteria);
                }

                if (_cleanupDatabaseAction.PurgeCommunicationMessages)
                {
                    var criteria = Filter.And(new[]
                    {
                    Filter.Less("CreationDate", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                    Filter.Greater("CreationDate", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime-_cleanupDatabaseAction.DaysToPurge))});
                    if (_cleanupDatabaseAction.CommunicationMessageFilter != null)
                        criteria = Filter.And(new[] { _cleanupDatabaseAction.CommunicationMessageFilter, criteria });

                    // Despite its name, this variable holds the communication message count and
                    // fills the {5} slot.
                    criteriaCount = ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(CommunicationMessage), criteria);
                }

                if (_cleanupDatabaseAction.PurgeSystemChanges)
                {
                    var criteria = Filter.And(new[]
                    {
                    Filter.Less("ChangeTime", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime)),
                    Filter.Greater("ChangeTime", DateTime.Now.AddDays(-_cleanupDatabaseAction.PurgeTime-_cleanupDatabaseAction.DaysToPurge))});
                    if (_cleanupDatabaseAction.SystemChangeFilter != null)
                        criteria = Filter.And(new[] { _cleanupDatabaseAction.SystemChangeFilter, criteria });

                    // The window and optional filter again follow the same pattern, using the
                    // ChangeTime column.
                    systemChangeCount = ClientContext.ClientSession.Services.UtilityServices.GetNumEntitiesMatchingQuery(typeof(SystemChangeDetails), criteria);
                }
              
                // Placeholder order: {0} is the review action text, {1} reviews, {2} audit
                // entries, {3} alerts, {4} challenge responses, {5} communication messages and {6}
                // system changes. Only Yes returns true.
                if (MessageBox.Show(
                      TS.TranslateFS(
                          "Warning: This task action will currently delete: \r\n - {1} review records ({0}) \r\n - purge {2} audit entries\r\n - {3} alerts\r\n - {4} challenge responses \r\n - {5} communication messages \r\n - {6} system changes \r\nwhen run. \r\nDo you wish to continue?",
                          reviewCleanupType, reviewCount,
                          auditEntryCount, alertCount,
                          challengeResponseCount, criteriaCount,systemChangeCount),
                      "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    return true;
                }
                return false;

            }
        }


        /// <summary>
        /// Maps a grid row's property name to whether it may be edited, based on the flags that
        /// switch each cleanup on. Names not listed are always editable.
        /// </summary>
        private bool UIIsEnabledPredicate(string property )
        {
            switch (property)
            {
                case "ReviewDBPurgeType":
                case "ReviewDBPurgeBefore":
                    return _cleanupDatabaseAction.PurgeReviewDatabases;
                case "ReviewCleanupType":
                case "ReviewFilter":
                    return _cleanupDatabaseAction.CleanupReview;
                case "ReviewExportLocation":
                case "ReviewExportFilename":
                case "ReviewExportAppendDateTime":
                case "ReviewExportOverwriteExistingFile":
                    // Export settings require review cleanup to be on and the chosen type to carry
                    // the Export flag. For example, a Purge type with no Export bit leaves these
                    // rows read-only.
                    return _cleanupDatabaseAction.CleanupReview && 
                        _cleanupDatabaseAction.ReviewCleanupType.HasFlag(CleanupDatabaseTaskAction.CleanupType.Export);
                case "AuditChangesToPurge":
                case "AuditEntityTypesToPurge":
                    return _cleanupDatabaseAction.PurgeAudit;

                case "AlertFilter":
                    return _cleanupDatabaseAction.PurgeAlerts;

                case "ChallengeResponseFilter":
                    return _cleanupDatabaseAction.PurgeChallengeResponses;

                case "CommunicationMessageFilter":
                    return _cleanupDatabaseAction.PurgeCommunicationMessages;

                case "SystemChangeFilter":
                    return _cleanupDatabaseAction.PurgeSystemChanges;

                default:
                    return true;
            }

        }

        // The CustomRepositoryEditor event handler for the property grid.
        private void propertyGridControl1_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Runs for every row, including rows that keep the default editor, so read-only state
            // follows the flags on each editor request.
            e.RowProperties.ReadOnly = !UIIsEnabledPredicate(e.RowProperties.FieldName);

            if (e.RowProperties.FieldName.Equals("AuditEntityTypesToPurge"))
            {
                e.RepositoryItem = repositoryItemCheckedComboBoxEdit2;
            }
            else if (e.RowProperties.FieldName.Equals("AuditChangesToPurge"))
            {
                e.RepositoryItem = repositoryItemCheckedComboBoxEdit1;
            }
            else if (e.RowProperties.FieldName.Equals("AlertFilter"))
            {
                e.RepositoryItem = repositoryItemButtonEdit1;
            }
            else if (e.RowProperties.FieldName.Equals("ChallengeResponseFilter"))
            {
                e.RepositoryItem = repositoryItemButtonEdit2;
            }
            else if (e.RowProperties.FieldName.Equals("CommunicationMessageFilter"))
            {
                e.RepositoryItem = repositoryItemButtonEdit3;
            }
            else if (e.RowProperties.FieldName.Equals("SystemChangeFilter"))
            {
                e.RepositoryItem = repositoryItemButtonEdit4;
            }
            else
            {
                // Other rows keep the grid's default editor, so Handled is left false.
                return;
            }
            // Set the Handled argument to true to prevent default handling. 
            e.Handled = true;
        }
		
		/// <summary>
		/// Shared by all four filter editors. The Delete button clears the filter; any other button
		/// opens the filter dialog for the entity type in the editor's Tag.
		/// </summary>
		void repositoryItemButtonEdit1_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			ButtonEdit be = (ButtonEdit)sender;
			// Rows made read-only by UIIsEnabledPredicate ignore both clearing and editing.
			if (be.ReadOnly) return;

			if (e.Button.Kind == ButtonPredefines.Delete)
			{
				// A null value means "no filter", which ValidateInput skips when it builds its
				// criteria.
				be.EditValue = null; return;
			}
            IXLAVO.ORM.Criteria.AggregateExpression currentFilter = be.EditValue as IXLAVO.ORM.Criteria.AggregateExpression;
            // The dialog receives a new expression seeded with the current operator and
            // sub-expressions, rather than the bound object itself.
            var newFilter = new IXLAVO.ORM.Criteria.AggregateExpression();
            if (currentFilter != null)
            {
                newFilter.OperatorType = currentFilter.OperatorType;
                newFilter.SubExpressions = currentFilter.SubExpressions;
            }
            using (var frm = FilterEditorControl.CreateEditorDialog(newFilter, (Type)be.Properties.Tag))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The dialog returns its result through its Tag. A missing or empty expression
                    // is stored as null instead of an empty filter.
                    newFilter = frm.Tag as IXLAVO.ORM.Criteria.AggregateExpression;
                    if (newFilter == null || !newFilter.HasValue())
                    {
                        be.EditValue = null;
                        return;
                    }

                    // Stores the result only after OK; cancelling leaves the existing filter
                    // unchanged.
                    be.EditValue = frm.Tag;
                }
            }
        }

        /// <summary>
        /// Disposes designer components along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid layout and subscribes the CustomRepositoryEditor handler that supplies
        /// the custom editors.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlIRSearchablePropertyGrid1 = new SearchablePropertyGrid();
            this.SuspendLayout();
            // 
            // ctlIRSearchablePropertyGrid1
            // 
            this.ctlIRSearchablePropertyGrid1.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.ctlIRSearchablePropertyGrid1.Dock = DockStyle.Fill;
            this.ctlIRSearchablePropertyGrid1.EnableContextMenu = false;
            this.ctlIRSearchablePropertyGrid1.HighLighting = null;
            this.ctlIRSearchablePropertyGrid1.Location = new Point(0, 0);
            this.ctlIRSearchablePropertyGrid1.MultiSelectEditMode = false;
            this.ctlIRSearchablePropertyGrid1.Name = "ctlIntegritiSearchablePropertyGrid1";
            this.ctlIRSearchablePropertyGrid1.SelectedObject = null;
            this.ctlIRSearchablePropertyGrid1.SelectedObjects = new object[0];
            this.ctlIRSearchablePropertyGrid1.ShowRootCategories = true;
            this.ctlIRSearchablePropertyGrid1.Size = new Size(391, 468);
            this.ctlIRSearchablePropertyGrid1.TabIndex = 25;
            this.ctlIRSearchablePropertyGrid1.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(this.propertyGridControl1_CustomRepositoryEditor);
            // 
            // CleanupDatabaseActionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.ctlIRSearchablePropertyGrid1);
            this.Name = "ctlEditCleanupDatabaseAction";
            this.Size = new Size(391, 468);
            this.ResumeLayout(false);
        }

    }
}
