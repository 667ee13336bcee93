/*
 * Lets the user pick LAN modules of one controller, sort the system inputs on those modules into
 * categories, and choose a process group for each category; the caller then reads the resulting
 * RefInputArea list. The constructor builds one table row per category, each with a default
 * process group loaded by ID and, when existing assignments are passed in, a detected group taken
 * from them. When the form is first shown, defaults are applied, detected groups overwrite them,
 * and the module list is checked according to the radio filter. Analyse and OK both query the
 * inputs of the checked modules, drop those whose category row is unchecked, and store the kept
 * inputs with their chosen groups for GetAnalysedInputAreas and GetProcessGroupFor.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.Data.Mask;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using DevExpress.Utils.Extensions;
using SystemInputCategory = IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputCategory;

namespace App.Schematics
{
    public partial class AssignSystemInputsForm : XtraForm
    {
        /// <summary>
        /// Analysis looks rows up here by the category each input maps to; the None key holds the
        /// "Other" row, which catches inputs that have no mapping entry.
        /// </summary>
        private Dictionary<SystemInputCategory, InputCategoryRow> m_SystemInputProcessGroup
            = new Dictionary<SystemInputCategory, InputCategoryRow>();

        /// <summary>
        /// Filled by BuildModuleCriteriaMask, then trimmed by AnalyseSelectedModules, so after an
        /// analysis it holds only the inputs that were kept; null before the first analysis.
        /// </summary>
        private List<Input> m_systemInputs;
        /// <summary>
        /// Null until the first analysis; replaced as a whole on each run.
        /// </summary>
        private IEnumerable<RefInputArea> m_refInputArea;

        private bool m_updateExisting = false;
        public Controller Controller;

        /// <summary>
        /// May be null; read only by AddAssignment to find each category's detected process group,
        /// so it must be set before the AddAssignment calls below.
        /// </summary>
        private List<RefInputArea> _assignedInputs;

        public AssignSystemInputsForm(List<RefInputArea> assignedInputs=null)
        {
            InitializeComponent();
            _assignedInputs = assignedInputs;
            tblGroups.BackColor = splitContainerControl1.Panel1.BackColor;
            // The number is the ID of the category's default process group, fetched in
            // InputCategoryRow; rows appear in the table in this call order.
            AddAssignment(new InputCategoryRow(16, SystemInputCategory.ACFail, TS.Translate("AC Fail")));
            AddAssignment(new InputCategoryRow(17, SystemInputCategory.BatteryProblem, TS.Translate("Battery Problem")));
            AddAssignment(new InputCategoryRow(18, SystemInputCategory.PowerProblem, TS.Translate("Power Problem")));
            AddAssignment(new InputCategoryRow(18, SystemInputCategory.Fuse, TS.Translate("Fuse")));
            AddAssignment(new InputCategoryRow(14, SystemInputCategory.Tamper, TS.Translate("Tamper")));
            AddAssignment(new InputCategoryRow(15, SystemInputCategory.Lan, TS.Translate("Lan")));
            AddAssignment(new InputCategoryRow(8, SystemInputCategory.Duress, TS.Translate("Duress")));
            AddAssignment(new InputCategoryRow(9, SystemInputCategory.Panic, TS.Translate("Panic")));
            AddAssignment(new InputCategoryRow(19, SystemInputCategory.CommsProblem, TS.Translate("Comms Problem")));
            AddAssignment(new InputCategoryRow(24, SystemInputCategory.AccessLocal, TS.Translate("Access local")));
            AddAssignment(new InputCategoryRow(22, SystemInputCategory.AccessAlarm, TS.Translate("Access alarm")));
            AddAssignment(new InputCategoryRow(23, SystemInputCategory.AccessSilent, TS.Translate("Access silent")));
            AddAssignment(new InputCategoryRow(22, SystemInputCategory.DoorForced, TS.Translate("Door Forced")));
            // Inputs with no mapping entry fall into this row, so unchecking it leaves them out of
            // the analysis.
            AddAssignment(new InputCategoryRow(0, SystemInputCategory.None, TS.Translate("Other")));
        }

        /// <summary>
        /// Values match the radio items 0, 1 and 2 set in the designer; rdoAssignmentMode casts
        /// SelectedIndex directly, so the item order must stay the same.
        /// </summary>
        private enum ModuleFilter
        {
            AllModules = 0,
            OnlineModules = 1,
            SecuredModules = 2
        }

        /// <summary>
        /// With no item selected, SelectedIndex is -1, which is no named value and falls to the
        /// default branch of rdoModuleChanged.
        /// </summary>
        private ModuleFilter rdoAssignmentMode
        {
            get { return (ModuleFilter)rdoModules.SelectedIndex; }
        }

        public bool UpdateExisting
        {
            get { return m_updateExisting; }
            set { m_updateExisting = value; }
        }

        public IEnumerable<RefInputArea> GetAnalysedInputAreas()
        {
            return m_refInputArea;
        }

        /// <summary>
        /// Linear search over the last analysis by input ID; returns null if the input was not
        /// kept, or if its row's editor held no ProcessGroup.
        /// </summary>
        public ProcessGroup GetProcessGroupFor(Input i)
        {
            foreach (RefInputArea inputArea in GetAnalysedInputAreas())
            {
                if (inputArea.Input.ID == i.ID)
                {
                    return inputArea.ProcessGroup;
                }
            }

            return null;
        }

        /// <summary>
        /// Order matters: detected groups must overwrite defaults, not the other way round, and the
        /// module list is checked last.
        /// </summary>
        private void AssignSystemInputsForm_Shown(object sender, EventArgs e)
        {
            ResetToDefaultValues(null, null);
            DetectFromSelection(null, null);
            rdoModuleChanged(null, null);
        }

        private void ResetToDefaultValues(object sender, EventArgs e)
        {
            foreach (var entry in m_SystemInputProcessGroup.Values)
            {
                entry.groupEdit.EditValue = entry.defaultProcessGroup;
            }
        }

        /// <summary>
        /// Only rows that got a detected group in AddAssignment change; the rest keep whatever
        /// value they currently show.
        /// </summary>
        private void DetectFromSelection(object sender, EventArgs e)
        {
            foreach (var entry in m_SystemInputProcessGroup.Values.Where(row => row.processGroup != null))
            {
                entry.groupEdit.EditValue = entry.processGroup;
            }
        }

        /// <summary>
        /// Each call appends one table row: the category check box in column 0 and its
        /// process-group editor in column 1.
        /// </summary>
        private void AddAssignment(InputCategoryRow row)
        {
            m_SystemInputProcessGroup[row.category] = row;

            CheckEdit checkBox = new CheckEdit
            {
                Dock = DockStyle.Fill,
                EditValue = true,
                Tag = row,
                Margin = new Padding(1, 1, 1, 1)
            };
            checkBox.Properties.AllowHtmlDraw = DefaultBoolean.True;
            checkBox.Properties.Caption = row.caption;
            row.checkBox = checkBox;

            IRHyperlinkEdit groupEdit = new IRHyperlinkEdit
            {
                Dock = DockStyle.Fill,
                Tag = row,
                Margin = new Padding(1, 1, 1, 1)
            };
            groupEdit.Properties.ReadOnly = false;
            row.groupEdit = groupEdit;
            groupEdit.DataBindings.Add(new Binding("EditValue", new RefInputArea(), "ProcessGroup", true, DataSourceUpdateMode.OnPropertyChanged));

            // The table starts with RowCount 1, so each call fills the last row and adds a new
            // one; the first call uses row 0 and sets RowCount to 2, the second uses row 1 and
            // sets it to 3.
            int rowIndex = tblGroups.RowCount - 1;
            tblGroups.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tblGroups.RowCount = rowIndex + 2;
            tblGroups.Controls.Add(checkBox, 0, rowIndex);
            tblGroups.Controls.Add(groupEdit, 1, rowIndex);

            // The Other row is skipped because unmapped inputs have no category to match. The
            // first assigned area whose input is a system zone mapping to this row's category
            // supplies the detected group.
            if (_assignedInputs != null && row.category != SystemInputCategory.None)
            {
                RefInputArea existing = _assignedInputs.Find(area => area.ProcessGroup != null
                    && area.Input != null
                    && area.Input.IsSystemZone
                    && SystemInputMapping.FindEntry(area.Input.ModuleType, area.Input.PointNumber) != null
                    && row.category == SystemInputMapping.FindEntry(area.Input.ModuleType, area.Input.PointNumber).Category);
                if (existing != null)
                {
                    row.processGroup = existing.ProcessGroup;
                }
            }
        }

        /// <summary>
        /// Changing the mode or pressing Select All rebuilds the filter, applies it to the panel
        /// and then checks every module it matches, so manual check choices are replaced each time.
        /// </summary>
        private void rdoModuleChanged(object sender, EventArgs e)
        {
            FilterExpression filter;

            switch (rdoAssignmentMode)
            {
                case ModuleFilter.AllModules:
                    filter = Filter.Equal("Controller", Controller);
                    break;
                case ModuleFilter.OnlineModules:
                    // Online means the module's state has PresentOnBus set; the secured case below
                    // tests Secured instead.
                    filter = Filter.And(
                            Filter.Equal("Controller", Controller)
                            , Filter.AnyOf("State", Filter.Subquery(typeof(ModuleState), "ID")
                                .Where(Filter.Equal("PresentOnBus", true)))
                        );
                    break;
                case ModuleFilter.SecuredModules:
                    filter = Filter.And(
                            Filter.Equal("Controller", Controller)
                            , Filter.AnyOf("State", Filter.Subquery(typeof(ModuleState), "ID")
                                .Where(Filter.Equal("Secured", true)))
                        );
                    break;
                default:
                    filter = null;
                    break;
            }

            m_modules.BaseFilter = filter;
            m_modules.SetCheckedIds(
                 ClientContext.ClientSession.DataServices.CreateQuery<LANModuleBase>().Where(filter).List().Select(module => module.ID));
        }

        private void rdoModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            rdoModuleChanged(null, null);
        }

        /// <summary>
        /// Selects inputs on the checked modules whose Address matches the LIKE pattern; with
        /// Exclude Alarm checked, inputs whose state has a state mask with State1 set are also left
        /// out.
        /// </summary>
        private void BuildModuleCriteriaMask()
        {
            var criteria = m_modules.CheckedIds;

            AggregateExpression agg = Filter.And(Filter.Like("Address", "%:S%")
                , Filter.AnyOf("LANModule", criteria));

            if (chkExcludeAlarm.Checked == true)
            {
                var noneOfAlarmMask = Filter.NoneOf("State", Filter.Subquery(typeof(InputState), "ID")
                    .Where(Filter.AnyOf("StateMask",
                        Filter.Subquery(typeof(ZoneStates), "ID").Where(Filter.Or(Filter.Equal("State1", true))))));
                agg.SubExpressions.Add(noneOfAlarmMask);
            }

            m_systemInputs = ClientContext.ClientSession.DataServices.CreateQuery<Input>().Where(agg).List();
        }

        /// <summary>
        /// Example: three inputs, two mapping to Tamper with its box checked and one to Fuse with
        /// its box unchecked, give Tamper a count of 2, remove the Fuse input, and show "2 System
        /// Inputs" with the Tamper box reading "Tamper (2)".
        /// </summary>
        private void AnalyseSelectedModules(object sender, EventArgs e)
        {
            using (new WaitFormScope(ParentForm, TS.Translate("Analysing Selection..."), ""))
            {
                BuildModuleCriteriaMask();
                foreach (var psi in m_SystemInputProcessGroup.Values)
                {
                    // Counts are reset so repeated analyses do not add to the previous totals.
                    psi.count = 0;
                }

                var inputsToRemove = new HashSet<long>();
                List<RefInputArea> refInputAreas = new List<RefInputArea>();
                for (int i = 0; i < m_systemInputs.Count; i++)
                {
                    var input = m_systemInputs[i];

                    var category = MapSystemInputLabelToCategory(input);
                    InputCategoryRow entry;
                    m_SystemInputProcessGroup.TryGetValue(category, out entry);
                    // A category with no row, or with its box unchecked, excludes the input from
                    // both the results and m_systemInputs.
                    if (entry == null || !entry.checkBox.Checked)
                    {
                        inputsToRemove.Add(input.ID);
                        continue;
                    }

                    // The group comes from the editor's current value, so a value that is not a
                    // ProcessGroup gives a null group.
                    refInputAreas.Add(new RefInputArea(null, input
                        , entry.groupEdit.EditValue as ProcessGroup));

                    entry.count++;
                }
                
                // Removal waits until after the loop so the index-based loop is not disturbed.
                m_systemInputs.RemoveAll(excluded => inputsToRemove.Contains(excluded.ID));

                this.m_refInputArea = refInputAreas;

                lblInputCount.Text = TS.TranslateFS("{0} System Inputs", m_systemInputs.Count);
                lblInputCount.Visible = true;
                foreach (var psi in m_SystemInputProcessGroup.Values)
                {
                    // Rows with no matches go back to the plain caption so earlier counts do not
                    // linger.
                    psi.checkBox.Text = psi.count == 0 ? psi.caption : string.Format("{0} ({1})", psi.caption, psi.count);
                }

            }
        }

        /// <summary>
        /// Returns None when no mapping entry exists, which routes the input to the Other row.
        /// </summary>
        private SystemInputCategory MapSystemInputLabelToCategory(Input input)
        {
            SystemInputMapping map = SystemInputMapping.FindEntry(input.ModuleType, input.PointNumber);
            if (map != null)
            {
                return map.Category;
            }

            return SystemInputCategory.None;
        }

        /// <summary>
        /// Unchecks every module but leaves the current base filter in place.
        /// </summary>
        private void btnClearSelection_Click(object sender, EventArgs e)
        {
            m_modules.SetCheckedIds(new List<long>());
        }

        /// <summary>
        /// Runs the analysis again so the results match the current settings even if Analyse was
        /// never clicked; the button's DialogResult then closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            AnalyseSelectedModules(null, null);
            this.UpdateExisting = chkUpdateExisting.Checked;
        }

        /// <summary>
        /// Holds one category's state: default and detected groups, caption, match count from the
        /// last analysis, and its two editors.
        /// </summary>
        private class InputCategoryRow
        {
            internal ProcessGroup defaultProcessGroup;
            internal ProcessGroup processGroup;
            internal string caption;
            internal int count;
            internal CheckEdit checkBox;
            internal IRHyperlinkEdit groupEdit;
            internal SystemInputCategory category;

            internal InputCategoryRow(uint defaultProcessGroupId, SystemInputCategory category, string caption)
            {
                // The default group is loaded by natural key from the ID given in the constructor
                // call.
                defaultProcessGroup = ClientContext.ClientSession.DataServices.GetObjectById<ProcessGroup>(
                    NaturalKey.Create(0, EntityType.ProcessGroup, defaultProcessGroupId));
                this.caption = caption;
                this.category = category;
            }
        }
    }
}
