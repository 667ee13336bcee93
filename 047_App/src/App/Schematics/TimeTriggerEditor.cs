/*
 * Edits a time-based trigger. The left radio group picks one of four recurrence kinds, and a
 * hidden-header tab control shows the matching settings page. Choosing a kind swaps the edited
 * record for a new trigger of that kind, seeded from the old one. The start date is data-bound,
 * and all other record properties appear in a property grid. LoadTrigger pushes a record into the
 * controls. GetTrigger copies control state back into the record, validates it, and throws
 * ArgumentException when a rule fails. All handlers, the binding source and the grid share one
 * current record, and SetTrigger replaces it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public class TimeTriggerEditor : DevExpress.XtraEditors.XtraUserControl, ITriggerEditor
    {
        /// <summary>
        /// The record currently being edited. SetTrigger replaces it whenever the recurrence kind
        /// changes, so it may be a different instance from the one passed to LoadTrigger.
        /// </summary>
        private TimeTrigger m_record;

        private System.ComponentModel.IContainer components;
        private GroupControl m_groupControl1;
        private LabelControl m_labelControl1;
        private CheckEdit m_chkTriggerMonthly;
        private CheckEdit m_chkTriggerWeekly;
        private CheckEdit m_chkTriggerDaily;
        private CheckEdit m_chkTriggerOneTime;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_tabOneTime;
        private XtraTabPage m_tabDaily;
        private LabelControl m_labelControl3;
        private SpinEdit m_spinDailyRecur;
        private LabelControl m_labelControl2;
        private XtraTabPage m_tabWeekly;
        private CheckEdit m_chkWeeklyMonday;
        private CheckEdit m_chkWeeklyTuesday;
        private CheckEdit m_chkWeeklyWednesday;
        private CheckEdit m_chkWeeklyThursday;
        private CheckEdit m_chkWeeklyFriday;
        private CheckEdit m_chkWeeklySaturday;
        private CheckEdit m_chkWeeklySunday;
        private SpinEdit m_spinWeeklyRecur;
        private XtraTabPage m_tabMonthly;
        /// <summary>
        /// Checked combos whose item values are fixed ints in InitializeComponent: weekdays 0–6,
        /// occurrences 1–5, months 1–12.
        /// </summary>
        private CheckedComboBoxEdit m_cmbChkMonthlyDays;
        private CheckedComboBoxEdit m_cmbChkMonthlyOccurrence;
        /// <summary>
        /// Item values are 1–31 for the dates plus 32 for the item captioned "Last".
        /// </summary>
        private MultiColumnCheckedComboBox m_cmbChkMonthlyDates;
        private CheckEdit m_chkMonthlyOccurrence;
        private CheckEdit m_chkMonthlyDates;
        private CheckedComboBoxEdit m_cmbChkMonths;
        private GroupControl m_groupControl3;
        private SplitContainerControl m_splitContainerControl1;
        private SearchablePropertyGrid m_propertyGrid;
        private PanelControl m_panelControl1;
        private IRDateTimeOffsetEdit m_dateTimeEdit1;
        private RepositoryItemImageComboBoxEx m_editTimeZoneInfo;
        private RepositoryItemIRDateTimeOffsetEdit m_editExpiryDate;
        /// <summary>
        /// Binds the start-date editor's EditValue to TriggerStartDate on whatever object m_record
        /// currently is.
        /// </summary>
        private BindingSource m_recordBindingSource;
        private LayoutControl m_layoutWeekly;
        private LayoutControlGroup m_layoutWeeklyRoot;
        private SimpleLabelItem m_simpleLabelItem1;
        private LayoutControlItem m_layoutControlItem1;
        private SimpleLabelItem m_simpleLabelItem2;
        private LayoutControlGroup m_layoutControlGroup1;
        private LayoutControlItem m_layoutControlItem6;
        private LayoutControlItem m_layoutControlItem4;
        private LayoutControlItem m_layoutControlItem5;
        private LayoutControlItem m_layoutControlItem8;
        private LayoutControlItem m_layoutControlItem2;
        private LayoutControlItem m_layoutControlItem7;
        private LayoutControlItem m_layoutControlItem3;
        private EmptySpaceItem m_emptySpaceItem2;
        private EmptySpaceItem m_emptySpaceItem1;
        private LayoutControl m_layoutMonthly;
        private LayoutControlGroup m_layoutControlGroup2;
        private LayoutControlItem m_layoutItemMonths;
        private EmptySpaceItem m_emptySpaceItem3;
        private LayoutControlItem m_layoutItemMonthlyDates;
        private LayoutControlItem m_layoutItemMonthlyDays;
        private LayoutControlItem m_layoutControlItem13;
        private LayoutControlItem m_layoutItemMonthlyOccurrences;
        private LayoutControlItem m_layoutControlItem14;
        private SimpleLabelItem m_simpleLabelItem3;
        private EmptySpaceItem m_emptySpaceItem4;

        public TimeTriggerEditor()
        {
            InitializeComponent();

            // Each item shows the zone's display name and carries the TimeZoneInfo itself as its
            // value, so the grid's ClientTimeZoneInfo editor reads and writes TimeZoneInfo
            // objects.
            foreach (TimeZoneInfo timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                m_editTimeZoneInfo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(timeZone.DisplayName, timeZone));
            }
            // A start value equal to DateTimeOffset.MinValue is treated as the editor's null date.
            m_dateTimeEdit1.Properties.NullDate = DateTimeOffset.MinValue;
        }

        public void LoadTrigger(TriggerBase a_record)
        {
            // Any argument that is not a TimeTrigger, including null, is replaced by a new
            // SimpleTimeTrigger. After this line m_record is never null.
            m_record = a_record as TimeTrigger ?? new SimpleTimeTrigger();
            m_recordBindingSource.DataSource = m_record;

            m_propertyGrid.SelectedObject = m_record;

            // Only one branch runs. Setting a kind's radio box inside LoadRecurrence fires its
            // CheckedChanged handler when the state actually changes, and that handler replaces
            // m_record through SetTrigger.
            if (m_record is SimpleTimeTrigger oneTimeTrigger) { LoadRecurrence(oneTimeTrigger); return; }
            if (m_record is DailyTrigger dailyTrigger) { LoadRecurrence(dailyTrigger); return; }
            if (m_record is WeeklyTrigger weeklyTrigger) { LoadRecurrence(weeklyTrigger); return; }
            if (m_record is MonthlyTrigger monthlyTrigger) { LoadRecurrence(monthlyTrigger); return; }
        }

        public void LoadRecurrence(SimpleTimeTrigger record)
        {
            m_chkTriggerOneTime.Checked = true;
        }

        /// <summary>
        /// The box is checked first, which may swap m_record for a new DailyTrigger. The spin value
        /// is then read from the passed record, so the value lands in the control and GetTrigger
        /// copies it into whichever record is current.
        /// </summary>
        public void LoadRecurrence(DailyTrigger record)
        {
            m_chkTriggerDaily.Checked = true;
            m_spinDailyRecur.Value = record.RecurCount;
        }

        public void LoadRecurrence(WeeklyTrigger record)
        {
            m_chkTriggerWeekly.Checked = true;
            m_spinWeeklyRecur.Value = record.RecurCount;
            m_chkWeeklySunday.Checked = record.ValidDays.Contains(DayOfWeek.Sunday);
            m_chkWeeklyMonday.Checked = record.ValidDays.Contains(DayOfWeek.Monday);
            m_chkWeeklyTuesday.Checked = record.ValidDays.Contains(DayOfWeek.Tuesday);
            m_chkWeeklyWednesday.Checked = record.ValidDays.Contains(DayOfWeek.Wednesday);
            m_chkWeeklyThursday.Checked = record.ValidDays.Contains(DayOfWeek.Thursday);
            m_chkWeeklyFriday.Checked = record.ValidDays.Contains(DayOfWeek.Friday);
            m_chkWeeklySaturday.Checked = record.ValidDays.Contains(DayOfWeek.Saturday);
        }

        /// <summary>
        /// Each list is written as a comma-separated string of item values. For example, a month
        /// list whose enum ints are 1 and 3 becomes "1, 3" and checks January and March. The enum's
        /// integer values must match the combo item values for this to select anything.
        /// </summary>
        public void LoadRecurrence(MonthlyTrigger record)
        {
            m_chkTriggerMonthly.Checked = true;

            m_cmbChkMonths.SetEditValue(string.Join(", ", record.ValidMonths.Cast<int>().ToArray()));

            // Dates and occurrence share radio group 1. Setting occurrence to true when
            // TriggerOnDates is false clears the dates box, and the Enabled handlers then switch
            // the combos over.
            m_chkMonthlyDates.Checked = true;
            m_chkMonthlyOccurrence.Checked = !record.TriggerOnDates;

            if (record.TriggerOnDates)
            {
                // For example, DatesToRun {1, 15, 32} becomes "1, 15, 32", which checks 1, 15 and
                // "Last".
                m_cmbChkMonthlyDates.SetEditValue(string.Join(", ", record.DatesToRun.ToArray()));
            }
            else
            {
                m_cmbChkMonthlyDays.SetEditValue(string.Join(", ", record.ValidDays.Cast<int>().ToArray()));
                m_cmbChkMonthlyOccurrence.SetEditValue(string.Join(", ", record.DayOccurrences.Cast<int>().ToArray()));
            }
        }

        /// <summary>
        /// The page switches only when the box becomes checked. SetTrigger, however, runs on every
        /// change of the box.
        /// </summary>
        private void TriggerOneTime_OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_chkTriggerOneTime.Checked)
            {
                m_tabControl.SelectedTabPage = m_tabOneTime;
            }
            SetTrigger(new SimpleTimeTrigger());
        }

        private void TriggerDaily_OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_chkTriggerDaily.Checked)
            {
                m_tabControl.SelectedTabPage = m_tabDaily;
            }
            SetTrigger(new DailyTrigger());
        }

        private void TriggerWeekly_OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_chkTriggerWeekly.Checked)
            {
                m_tabControl.SelectedTabPage = m_tabWeekly;
            }
            SetTrigger(new WeeklyTrigger());
        }

        private void TriggerMonthly_OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_chkTriggerMonthly.Checked)
            {
                m_tabControl.SelectedTabPage = m_tabMonthly;
            }
            SetTrigger(new MonthlyTrigger());
        }

        /// <summary>
        /// Only the combo for the selected monthly mode stays editable. The occurrence combos start
        /// disabled, matching the dates box's initial checked state.
        /// </summary>
        private void MonthlyDates_OnCheckedChanged(object sender, EventArgs e)
        {
            m_cmbChkMonthlyDates.Enabled = m_chkMonthlyDates.Checked;
        }

        private void MonthlyOccurrence_OnCheckedChanged(object sender, EventArgs e)
        {
            m_cmbChkMonthlyDays.Enabled = m_chkMonthlyOccurrence.Checked;
            m_cmbChkMonthlyOccurrence.Enabled = m_chkMonthlyOccurrence.Checked;
        }

        /// <summary>
        /// Builds the replacement before dropping the old record, so LoadSettingsFrom can still
        /// read the current one. Both the binding source and the property grid are repointed so
        /// they edit the new object.
        /// </summary>
        private void SetTrigger(TimeTrigger a_newTrigger)
        {
            //Preserve existing settings where applicable
            a_newTrigger.LoadSettingsFrom(m_record);

            m_record = a_newTrigger;
            m_recordBindingSource.DataSource = m_record;
            m_propertyGrid.SelectedObject = m_record;
        }

        /// <summary>
        /// The interface setter goes through the same path as LoadTrigger, including the fallback
        /// to SimpleTimeTrigger.
        /// </summary>
        void ITriggerEditor.SetTrigger(TriggerBase trigger) => LoadTrigger(trigger);

        public TriggerBase GetTrigger()
        {
            // This is null only when no trigger has been loaded yet, because LoadTrigger always
            // assigns a record.
            if (m_record == null)
                return m_record;

            // Control values are copied in first because AssertValidity inspects the record's
            // fields, not the controls.
            SetTriggerCustomProperties();
            AssertValidity();

            return m_record;
        }

        /// <summary>
        /// A SimpleTimeTrigger has nothing to copy here; its settings come from the binding and the
        /// property grid.
        /// </summary>
        private void SetTriggerCustomProperties()
        {
            if (m_record is DailyTrigger dailyTrigger)
            {
                dailyTrigger.RecurCount = (int) m_spinDailyRecur.Value;
            }
            else if (m_record is WeeklyTrigger weeklyTrigger)
            {
                weeklyTrigger.RecurCount = (int)m_spinWeeklyRecur.Value;
                weeklyTrigger.ValidDays = GetWeeklySelectedDays();
            }
            else if (m_record is MonthlyTrigger monthlyTrigger)
            {
                monthlyTrigger.ValidMonths = GetMonthlySelectedValidMonths();
                
                monthlyTrigger.TriggerOnDates = m_chkMonthlyDates.Checked;

                // Only the list belonging to the active mode is overwritten. The other mode's
                // lists keep whatever values the record already held.
                if (m_chkMonthlyDates.Checked)
                {
                    monthlyTrigger.DatesToRun = GetMonthlySelectedValidDates();
                }
                else if (m_chkMonthlyOccurrence.Checked)
                {
                    monthlyTrigger.ValidDays = GetMonthlySelectedValidDays();
                    monthlyTrigger.DayOccurrences = GetMonthlySelectedValidDayOccurrences();
                }
            }
        }

        /// <summary>
        /// Each check throws ArgumentException with a translated message on the first rule broken,
        /// and stops there.
        /// </summary>
        private void AssertValidity()
        {
            if (m_record.TriggerExpiryDate.HasValue)
            {
                // Equal values are rejected: the expiry must be strictly later than the start.
                if (m_record.TriggerExpiryDate.Value <= m_record.TriggerStartDate)
                {
                    throw new ArgumentException(TS.Translate("Expiry date and time must be later than the start date."));
                }
            }
            if (m_record.EndTime != null)
            {
                // Only the time of day is compared. For example, a start of 09:00 with an end of
                // 08:30 on any date fails, while an end of 09:00 passes.
                if (m_record.EndTime.Value.TimeOfDay < m_record.TriggerStartDate.TimeOfDay)
                {
                    throw new ArgumentException(TS.Translate("Repeat task end time must be greater than the task start time."));
                }
            }
            if (m_record is DailyTrigger dailyTrigger)
            {
                // The spin editors have MinValue 1, so this rejects only values below that.
                if (dailyTrigger.RecurCount < 1)
                {
                    throw new ArgumentException(TS.Translate("Recurrence count must be 1 or more"));
                }
            }
            else if (m_record is WeeklyTrigger weeklyTrigger)
            {
                if (weeklyTrigger.RecurCount < 1)
                {
                    throw new ArgumentException(TS.Translate("Recurrence count must be 1 or more"));
                }
                if (weeklyTrigger.ValidDays.Count < 1)
                {
                    throw new ArgumentException(TS.Translate("At least one day must be selected"));
                }
            }
            else if (m_record is MonthlyTrigger monthlyTrigger)
            {
                // The monthly checks follow the radio boxes rather than TriggerOnDates, although
                // SetTriggerCustomProperties has just made the two agree.
                if (m_chkMonthlyDates.Checked && !monthlyTrigger.DatesToRun.Any())
                {
                    throw new ArgumentException(TS.Translate("At least one date must be selected"));
                }
                if (m_chkMonthlyOccurrence.Checked)
                {
                    if (!monthlyTrigger.ValidDays.Any())
                    {
                        throw new ArgumentException(TS.Translate("At least one day must be selected"));
                    }
                    if (!monthlyTrigger.DayOccurrences.Any())
                    {
                        throw new ArgumentException(TS.Translate("At least one occurrence must be selected"));
                    }
                }
            }
        }

        private List<DayOccurrence> GetMonthlySelectedValidDayOccurrences()
        {
            var result = new List<DayOccurrence>();

            // GetCheckedValues yields each checked item's boxed int, and the foreach cast unboxes
            // it into the enum. For example, checking "Second" yields the enum value 2.
            foreach (DayOccurrence value in m_cmbChkMonthlyOccurrence.Properties.Items.GetCheckedValues())
            {
                result.Add(value);
            }
            return result;
        }

        private List<DayOfWeek> GetMonthlySelectedValidDays()
        {
            var result = new List<DayOfWeek>();

            foreach (DayOfWeek value in m_cmbChkMonthlyDays.Properties.Items.GetCheckedValues())
            {
                result.Add(value);
            }
            return result;
        }

        private List<int> GetMonthlySelectedValidDates()
        {
            var result = new List<int>();

            foreach (int value in m_cmbChkMonthlyDates.Properties.Items.GetCheckedValues())
            {
                result.Add(value);
            }
            return result;
        }

        private List<MonthOfYear> GetMonthlySelectedValidMonths()
        {
            var result = new List<MonthOfYear>();

            foreach (MonthOfYear value in m_cmbChkMonths.Properties.Items.GetCheckedValues())
            {
                result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// Days are added in a fixed Sunday-to-Saturday order, whatever order they were ticked in.
        /// With none ticked the list is empty, which AssertValidity rejects.
        /// </summary>
        private List<DayOfWeek> GetWeeklySelectedDays()
        {
            var result = new List<DayOfWeek>();

            if (m_chkWeeklySunday.Checked) { result.Add(DayOfWeek.Sunday); }
            if (m_chkWeeklyMonday.Checked) { result.Add(DayOfWeek.Monday); }
            if (m_chkWeeklyTuesday.Checked) { result.Add(DayOfWeek.Tuesday); }
            if (m_chkWeeklyWednesday.Checked) { result.Add(DayOfWeek.Wednesday); }
            if (m_chkWeeklyThursday.Checked) { result.Add(DayOfWeek.Thursday); }
            if (m_chkWeeklyFriday.Checked) { result.Add(DayOfWeek.Friday); }
            if (m_chkWeeklySaturday.Checked) { result.Add(DayOfWeek.Saturday); }

            return result;
        }

        private void DateTimeOffsetEdit1_EditValueChanged(object sender, EventArgs e)
        {
            var value = m_record.EndTime;
        }

        /// <summary>
        /// Only two fields get a custom editor. Every other field returns before Handled is set, so
        /// the grid keeps its default editor.
        /// </summary>
        private void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            var fieldName = e.RowProperties.FieldName;

            switch (fieldName)
            {
                case "ClientTimeZoneInfo":
                    e.RepositoryItem = m_editTimeZoneInfo;
                    break;

                case "TriggerExpiryDate":
                    e.RepositoryItem = m_editExpiryDate;
                    break;

                default:
                    return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// After a time zone change, the grid rows, the binding source and the start editor are all
        /// re-read from the record so their displayed values refresh.
        /// </summary>
        private void m_propertyGrid_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            if (e.Row.Properties.FieldName.Equals("ClientTimeZoneInfo"))
            {
                m_propertyGrid.RefreshRows();
                m_recordBindingSource.ResetBindings(false);
                m_dateTimeEdit1.Refresh();
            }
        }

        /// <summary>
        /// Disposing the designer container also disposes the components registered with it, such
        /// as the binding source.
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
        /// This is designer-built layout. Tab headers are hidden, so only the recurrence radio
        /// handlers change the visible page. Each CheckedChanged handler is attached after that
        /// box's initial EditValue is set, so the default "One Time" and monthly "Days" selections
        /// do not fire handlers during construction. Radio group 0 holds the recurrence kinds, and
        /// group 1 holds the two monthly modes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            ColumnDefinition columnDefinition3 = new ColumnDefinition();
            ColumnDefinition columnDefinition4 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            m_groupControl1 = new GroupControl();
            m_tabControl = new XtraTabControl();
            m_tabOneTime = new XtraTabPage();
            m_tabDaily = new XtraTabPage();
            m_labelControl3 = new LabelControl();
            m_spinDailyRecur = new SpinEdit();
            m_labelControl2 = new LabelControl();
            m_tabWeekly = new XtraTabPage();
            m_layoutWeekly = new LayoutControl();
            m_chkWeeklySaturday = new CheckEdit();
            m_chkWeeklyFriday = new CheckEdit();
            m_chkWeeklyThursday = new CheckEdit();
            m_chkWeeklyWednesday = new CheckEdit();
            m_chkWeeklyTuesday = new CheckEdit();
            m_chkWeeklyMonday = new CheckEdit();
            m_spinWeeklyRecur = new SpinEdit();
            m_chkWeeklySunday = new CheckEdit();
            m_layoutWeeklyRoot = new LayoutControlGroup();
            m_simpleLabelItem1 = new SimpleLabelItem();
            m_layoutControlItem1 = new LayoutControlItem();
            m_simpleLabelItem2 = new SimpleLabelItem();
            m_layoutControlGroup1 = new LayoutControlGroup();
            m_layoutControlItem6 = new LayoutControlItem();
            m_layoutControlItem4 = new LayoutControlItem();
            m_layoutControlItem5 = new LayoutControlItem();
            m_layoutControlItem8 = new LayoutControlItem();
            m_layoutControlItem2 = new LayoutControlItem();
            m_layoutControlItem7 = new LayoutControlItem();
            m_layoutControlItem3 = new LayoutControlItem();
            m_emptySpaceItem2 = new EmptySpaceItem();
            m_emptySpaceItem1 = new EmptySpaceItem();
            m_tabMonthly = new XtraTabPage();
            m_layoutMonthly = new LayoutControl();
            m_chkMonthlyDates = new CheckEdit();
            m_chkMonthlyOccurrence = new CheckEdit();
            m_cmbChkMonthlyOccurrence = new CheckedComboBoxEdit();
            m_cmbChkMonthlyDays = new CheckedComboBoxEdit();
            m_cmbChkMonthlyDates = new MultiColumnCheckedComboBox();
            m_cmbChkMonths = new CheckedComboBoxEdit();
            m_layoutControlGroup2 = new LayoutControlGroup();
            m_layoutItemMonths = new LayoutControlItem();
            m_emptySpaceItem3 = new EmptySpaceItem();
            m_layoutItemMonthlyDates = new LayoutControlItem();
            m_layoutItemMonthlyDays = new LayoutControlItem();
            m_layoutControlItem13 = new LayoutControlItem();
            m_layoutItemMonthlyOccurrences = new LayoutControlItem();
            m_layoutControlItem14 = new LayoutControlItem();
            m_simpleLabelItem3 = new SimpleLabelItem();
            m_panelControl1 = new PanelControl();
            m_dateTimeEdit1 = new IRDateTimeOffsetEdit();
            m_recordBindingSource = new BindingSource(components);
            m_labelControl1 = new LabelControl();
            m_groupControl3 = new GroupControl();
            m_chkTriggerMonthly = new CheckEdit();
            m_chkTriggerOneTime = new CheckEdit();
            m_chkTriggerDaily = new CheckEdit();
            m_chkTriggerWeekly = new CheckEdit();
            m_splitContainerControl1 = new SplitContainerControl();
            m_propertyGrid = new SearchablePropertyGrid();
            m_editTimeZoneInfo = new RepositoryItemImageComboBoxEx();
            m_editExpiryDate = new RepositoryItemIRDateTimeOffsetEdit();
            m_emptySpaceItem4 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)m_groupControl1).BeginInit();
            m_groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_tabControl).BeginInit();
            m_tabControl.SuspendLayout();
            m_tabDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_spinDailyRecur.Properties).BeginInit();
            m_tabWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_layoutWeekly).BeginInit();
            m_layoutWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklySaturday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyFriday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyThursday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyWednesday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyTuesday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyMonday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_spinWeeklyRecur.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklySunday.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutWeeklyRoot).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem1).BeginInit();
            m_tabMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_layoutMonthly).BeginInit();
            m_layoutMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_chkMonthlyDates.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkMonthlyOccurrence.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyOccurrence.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyDays.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyDates.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonths.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonths).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyDates).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyDays).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyOccurrences).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_panelControl1).BeginInit();
            m_panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_dateTimeEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_dateTimeEdit1.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_recordBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_groupControl3).BeginInit();
            m_groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerMonthly.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerOneTime.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerDaily.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerWeekly.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1.Panel1).BeginInit();
            m_splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1.Panel2).BeginInit();
            m_splitContainerControl1.Panel2.SuspendLayout();
            m_splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_editTimeZoneInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editExpiryDate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editExpiryDate.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem4).BeginInit();
            SuspendLayout();
            // 
            // m_groupControl1
            // 
            m_groupControl1.Controls.Add(m_tabControl);
            m_groupControl1.Controls.Add(m_panelControl1);
            m_groupControl1.Controls.Add(m_groupControl3);
            m_groupControl1.Dock = DockStyle.Fill;
            m_groupControl1.Location = new Point(0, 0);
            m_groupControl1.Margin = new Padding(4);
            m_groupControl1.Name = "groupControl1";
            m_groupControl1.Size = new Size(980, 260);
            m_groupControl1.TabIndex = 0;
            m_groupControl1.Text = TS.Translate("Settings");
            // 
            // m_tabControl
            // 
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.Location = new Point(144, 71);
            m_tabControl.Margin = new Padding(4);
            m_tabControl.Name = "tabControl";
            m_tabControl.SelectedTabPage = m_tabOneTime;
            m_tabControl.ShowTabHeader = DefaultBoolean.False;
            m_tabControl.Size = new Size(834, 187);
            m_tabControl.TabIndex = 4;
            m_tabControl.TabPages.AddRange(new XtraTabPage[] { m_tabOneTime, m_tabDaily, m_tabWeekly, m_tabMonthly });
            m_tabControl.TabStop = false;
            // 
            // m_tabOneTime
            // 
            m_tabOneTime.Margin = new Padding(4);
            m_tabOneTime.Name = "tabOneTime";
            m_tabOneTime.Size = new Size(2229, 941);
            m_tabOneTime.Text = TS.Translate("One Time");
            // 
            // m_tabDaily
            // 
            m_tabDaily.Controls.Add(m_labelControl3);
            m_tabDaily.Controls.Add(m_spinDailyRecur);
            m_tabDaily.Controls.Add(m_labelControl2);
            m_tabDaily.Margin = new Padding(4);
            m_tabDaily.Name = "tabDaily";
            m_tabDaily.Padding = new Padding(10);
            m_tabDaily.Size = new Size(2229, 941);
            m_tabDaily.Text = TS.Translate("Daily");
            // 
            // m_labelControl3
            // 
            m_labelControl3.Dock = DockStyle.Left;
            m_labelControl3.Location = new Point(226, 10);
            m_labelControl3.Margin = new Padding(4);
            m_labelControl3.Name = "labelControl3";
            m_labelControl3.Padding = new Padding(5);
            m_labelControl3.Size = new Size(42, 29);
            m_labelControl3.TabIndex = 5;
            m_labelControl3.Text = TS.Translate("days");
            // 
            // m_spinDailyRecur
            // 
            m_spinDailyRecur.Dock = DockStyle.Left;
            m_spinDailyRecur.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            m_spinDailyRecur.Location = new Point(109, 10);
            m_spinDailyRecur.Margin = new Padding(4);
            m_spinDailyRecur.Name = "spinDailyRecur";
            m_spinDailyRecur.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            m_spinDailyRecur.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            m_spinDailyRecur.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            m_spinDailyRecur.Size = new Size(117, 28);
            m_spinDailyRecur.TabIndex = 4;
            // 
            // m_labelControl2
            // 
            m_labelControl2.Dock = DockStyle.Left;
            m_labelControl2.Location = new Point(10, 10);
            m_labelControl2.Margin = new Padding(4);
            m_labelControl2.Name = "labelControl2";
            m_labelControl2.Padding = new Padding(5);
            m_labelControl2.Size = new Size(99, 29);
            m_labelControl2.TabIndex = 3;
            m_labelControl2.Text = TS.Translate("Recur every:");
            // 
            // m_tabWeekly
            // 
            m_tabWeekly.Controls.Add(m_layoutWeekly);
            m_tabWeekly.Margin = new Padding(4);
            m_tabWeekly.Name = "tabWeekly";
            m_tabWeekly.Padding = new Padding(10);
            m_tabWeekly.Size = new Size(2229, 941);
            m_tabWeekly.Text = TS.Translate("Weekly");
            // 
            // m_layoutWeekly
            // 
            m_layoutWeekly.Controls.Add(m_chkWeeklySaturday);
            m_layoutWeekly.Controls.Add(m_chkWeeklyFriday);
            m_layoutWeekly.Controls.Add(m_chkWeeklyThursday);
            m_layoutWeekly.Controls.Add(m_chkWeeklyWednesday);
            m_layoutWeekly.Controls.Add(m_chkWeeklyTuesday);
            m_layoutWeekly.Controls.Add(m_chkWeeklyMonday);
            m_layoutWeekly.Controls.Add(m_spinWeeklyRecur);
            m_layoutWeekly.Controls.Add(m_chkWeeklySunday);
            m_layoutWeekly.Dock = DockStyle.Fill;
            m_layoutWeekly.Location = new Point(10, 10);
            m_layoutWeekly.Name = "layoutWeekly";
            m_layoutWeekly.Root = m_layoutWeeklyRoot;
            m_layoutWeekly.Size = new Size(2209, 921);
            m_layoutWeekly.TabIndex = 16;
            m_layoutWeekly.Text = TS.Translate("layoutControl1");
            // 
            // m_chkWeeklySaturday
            // 
            m_chkWeeklySaturday.Location = new Point(1106, 147);
            m_chkWeeklySaturday.Margin = new Padding(4);
            m_chkWeeklySaturday.Name = "chkWeeklySaturday";
            m_chkWeeklySaturday.Properties.Caption = TS.Translate("Saturday");
            m_chkWeeklySaturday.Size = new Size(543, 27);
            m_chkWeeklySaturday.StyleController = m_layoutWeekly;
            m_chkWeeklySaturday.TabIndex = 10;
            // 
            // m_chkWeeklyFriday
            // 
            m_chkWeeklyFriday.Location = new Point(559, 147);
            m_chkWeeklyFriday.Margin = new Padding(4);
            m_chkWeeklyFriday.Name = "chkWeeklyFriday";
            m_chkWeeklyFriday.Properties.Caption = TS.Translate("Friday");
            m_chkWeeklyFriday.Size = new Size(543, 27);
            m_chkWeeklyFriday.StyleController = m_layoutWeekly;
            m_chkWeeklyFriday.TabIndex = 11;
            // 
            // m_chkWeeklyThursday
            // 
            m_chkWeeklyThursday.Location = new Point(12, 147);
            m_chkWeeklyThursday.Margin = new Padding(4);
            m_chkWeeklyThursday.Name = "chkWeeklyThursday";
            m_chkWeeklyThursday.Properties.Caption = TS.Translate("Thursday");
            m_chkWeeklyThursday.Size = new Size(543, 27);
            m_chkWeeklyThursday.StyleController = m_layoutWeekly;
            m_chkWeeklyThursday.TabIndex = 12;
            // 
            // m_chkWeeklyWednesday
            // 
            m_chkWeeklyWednesday.Location = new Point(1653, 78);
            m_chkWeeklyWednesday.Margin = new Padding(4);
            m_chkWeeklyWednesday.Name = "chkWeeklyWednesday";
            m_chkWeeklyWednesday.Properties.Caption = TS.Translate("Wednesday");
            m_chkWeeklyWednesday.Size = new Size(544, 27);
            m_chkWeeklyWednesday.StyleController = m_layoutWeekly;
            m_chkWeeklyWednesday.TabIndex = 13;
            // 
            // m_chkWeeklyTuesday
            // 
            m_chkWeeklyTuesday.Location = new Point(1106, 78);
            m_chkWeeklyTuesday.Margin = new Padding(4);
            m_chkWeeklyTuesday.Name = "chkWeeklyTuesday";
            m_chkWeeklyTuesday.Properties.Caption = TS.Translate("Tuesday");
            m_chkWeeklyTuesday.Size = new Size(543, 27);
            m_chkWeeklyTuesday.StyleController = m_layoutWeekly;
            m_chkWeeklyTuesday.TabIndex = 14;
            // 
            // m_chkWeeklyMonday
            // 
            m_chkWeeklyMonday.Location = new Point(559, 78);
            m_chkWeeklyMonday.Margin = new Padding(4);
            m_chkWeeklyMonday.Name = "chkWeeklyMonday";
            m_chkWeeklyMonday.Properties.Caption = TS.Translate("Monday");
            m_chkWeeklyMonday.Size = new Size(543, 27);
            m_chkWeeklyMonday.StyleController = m_layoutWeekly;
            m_chkWeeklyMonday.TabIndex = 15;
            // 
            // m_spinWeeklyRecur
            // 
            m_spinWeeklyRecur.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            m_spinWeeklyRecur.Location = new Point(126, 12);
            m_spinWeeklyRecur.Margin = new Padding(4);
            m_spinWeeklyRecur.Name = "spinWeeklyRecur";
            m_spinWeeklyRecur.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            m_spinWeeklyRecur.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            m_spinWeeklyRecur.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            m_spinWeeklyRecur.Size = new Size(113, 28);
            m_spinWeeklyRecur.StyleController = m_layoutWeekly;
            m_spinWeeklyRecur.TabIndex = 7;
            // 
            // m_chkWeeklySunday
            // 
            m_chkWeeklySunday.Location = new Point(12, 78);
            m_chkWeeklySunday.Margin = new Padding(4);
            m_chkWeeklySunday.Name = "chkWeeklySunday";
            m_chkWeeklySunday.Properties.Caption = TS.Translate("Sunday");
            m_chkWeeklySunday.Size = new Size(543, 27);
            m_chkWeeklySunday.StyleController = m_layoutWeekly;
            m_chkWeeklySunday.TabIndex = 9;
            // 
            // m_layoutWeeklyRoot
            // 
            m_layoutWeeklyRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            m_layoutWeeklyRoot.GroupBordersVisible = false;
            m_layoutWeeklyRoot.Items.AddRange(new BaseLayoutItem[] { m_simpleLabelItem1, m_layoutControlItem1, m_simpleLabelItem2, m_layoutControlGroup1, m_emptySpaceItem2, m_emptySpaceItem1 });
            m_layoutWeeklyRoot.Name = "Root";
            m_layoutWeeklyRoot.Size = new Size(2209, 921);
            m_layoutWeeklyRoot.TextVisible = false;
            // 
            // m_simpleLabelItem1
            // 
            m_simpleLabelItem1.AllowHotTrack = false;
            m_simpleLabelItem1.Location = new Point(0, 0);
            m_simpleLabelItem1.Name = "simpleLabelItem1";
            m_simpleLabelItem1.Size = new Size(114, 32);
            m_simpleLabelItem1.Text = TS.Translate("Recur Every");
            m_simpleLabelItem1.TextSize = new Size(84, 19);
            // 
            // m_layoutControlItem1
            // 
            m_layoutControlItem1.Control = m_spinWeeklyRecur;
            m_layoutControlItem1.Location = new Point(114, 0);
            m_layoutControlItem1.Name = "layoutControlItem1";
            m_layoutControlItem1.Size = new Size(117, 32);
            m_layoutControlItem1.TextSize = new Size(0, 0);
            m_layoutControlItem1.TextVisible = false;
            // 
            // m_simpleLabelItem2
            // 
            m_simpleLabelItem2.AllowHotTrack = false;
            m_simpleLabelItem2.Location = new Point(231, 0);
            m_simpleLabelItem2.Name = "simpleLabelItem2";
            m_simpleLabelItem2.Size = new Size(1958, 32);
            m_simpleLabelItem2.Text = TS.Translate("weeks on:");
            m_simpleLabelItem2.TextSize = new Size(84, 19);
            // 
            // m_layoutControlGroup1
            // 
            m_layoutControlGroup1.GroupBordersVisible = false;
            m_layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { m_layoutControlItem6, m_layoutControlItem4, m_layoutControlItem5, m_layoutControlItem8, m_layoutControlItem2, m_layoutControlItem7, m_layoutControlItem3 });
            m_layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            m_layoutControlGroup1.Location = new Point(0, 66);
            m_layoutControlGroup1.Name = "layoutControlGroup1";
            columnDefinition1.SizeType = SizeType.Percent;
            columnDefinition1.Width = 25D;
            columnDefinition2.SizeType = SizeType.Percent;
            columnDefinition2.Width = 25D;
            columnDefinition3.SizeType = SizeType.Percent;
            columnDefinition3.Width = 25D;
            columnDefinition4.SizeType = SizeType.Percent;
            columnDefinition4.Width = 25D;
            m_layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] { columnDefinition1, columnDefinition2, columnDefinition3, columnDefinition4 });
            rowDefinition1.Height = 50D;
            rowDefinition1.SizeType = SizeType.Percent;
            rowDefinition2.Height = 50D;
            rowDefinition2.SizeType = SizeType.Percent;
            m_layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] { rowDefinition1, rowDefinition2 });
            m_layoutControlGroup1.Size = new Size(2189, 138);
            m_layoutControlGroup1.TextVisible = false;
            // 
            // m_layoutControlItem6
            // 
            m_layoutControlItem6.Control = m_chkWeeklyThursday;
            m_layoutControlItem6.Location = new Point(0, 69);
            m_layoutControlItem6.Name = "layoutControlItem6";
            m_layoutControlItem6.OptionsTableLayoutItem.RowIndex = 1;
            m_layoutControlItem6.Size = new Size(547, 69);
            m_layoutControlItem6.TextSize = new Size(0, 0);
            m_layoutControlItem6.TextVisible = false;
            // 
            // m_layoutControlItem4
            // 
            m_layoutControlItem4.Control = m_chkWeeklyTuesday;
            m_layoutControlItem4.Location = new Point(1094, 0);
            m_layoutControlItem4.Name = "layoutControlItem4";
            m_layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 2;
            m_layoutControlItem4.Size = new Size(547, 69);
            m_layoutControlItem4.TextSize = new Size(0, 0);
            m_layoutControlItem4.TextVisible = false;
            // 
            // m_layoutControlItem5
            // 
            m_layoutControlItem5.Control = m_chkWeeklyWednesday;
            m_layoutControlItem5.Location = new Point(1641, 0);
            m_layoutControlItem5.Name = "layoutControlItem5";
            m_layoutControlItem5.OptionsTableLayoutItem.ColumnIndex = 3;
            m_layoutControlItem5.Size = new Size(548, 69);
            m_layoutControlItem5.TextSize = new Size(0, 0);
            m_layoutControlItem5.TextVisible = false;
            // 
            // m_layoutControlItem8
            // 
            m_layoutControlItem8.Control = m_chkWeeklySaturday;
            m_layoutControlItem8.Location = new Point(1094, 69);
            m_layoutControlItem8.Name = "layoutControlItem8";
            m_layoutControlItem8.OptionsTableLayoutItem.ColumnIndex = 2;
            m_layoutControlItem8.OptionsTableLayoutItem.RowIndex = 1;
            m_layoutControlItem8.Size = new Size(547, 69);
            m_layoutControlItem8.TextSize = new Size(0, 0);
            m_layoutControlItem8.TextVisible = false;
            // 
            // m_layoutControlItem2
            // 
            m_layoutControlItem2.Control = m_chkWeeklySunday;
            m_layoutControlItem2.Location = new Point(0, 0);
            m_layoutControlItem2.Name = "layoutControlItem2";
            m_layoutControlItem2.Size = new Size(547, 69);
            m_layoutControlItem2.TextSize = new Size(0, 0);
            m_layoutControlItem2.TextVisible = false;
            // 
            // m_layoutControlItem7
            // 
            m_layoutControlItem7.Control = m_chkWeeklyFriday;
            m_layoutControlItem7.Location = new Point(547, 69);
            m_layoutControlItem7.Name = "layoutControlItem7";
            m_layoutControlItem7.OptionsTableLayoutItem.ColumnIndex = 1;
            m_layoutControlItem7.OptionsTableLayoutItem.RowIndex = 1;
            m_layoutControlItem7.Size = new Size(547, 69);
            m_layoutControlItem7.TextSize = new Size(0, 0);
            m_layoutControlItem7.TextVisible = false;
            // 
            // m_layoutControlItem3
            // 
            m_layoutControlItem3.Control = m_chkWeeklyMonday;
            m_layoutControlItem3.Location = new Point(547, 0);
            m_layoutControlItem3.Name = "layoutControlItem3";
            m_layoutControlItem3.OptionsTableLayoutItem.ColumnIndex = 1;
            m_layoutControlItem3.Size = new Size(547, 69);
            m_layoutControlItem3.TextSize = new Size(0, 0);
            m_layoutControlItem3.TextVisible = false;
            // 
            // m_emptySpaceItem2
            // 
            m_emptySpaceItem2.AllowHotTrack = false;
            m_emptySpaceItem2.Location = new Point(0, 204);
            m_emptySpaceItem2.Name = "emptySpaceItem2";
            m_emptySpaceItem2.Size = new Size(2189, 697);
            m_emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // m_emptySpaceItem1
            // 
            m_emptySpaceItem1.AllowHotTrack = false;
            m_emptySpaceItem1.Location = new Point(0, 32);
            m_emptySpaceItem1.Name = "emptySpaceItem1";
            m_emptySpaceItem1.Size = new Size(2189, 34);
            m_emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // m_tabMonthly
            // 
            m_tabMonthly.Controls.Add(m_layoutMonthly);
            m_tabMonthly.Margin = new Padding(4);
            m_tabMonthly.Name = "tabMonthly";
            m_tabMonthly.Size = new Size(832, 185);
            m_tabMonthly.Text = TS.Translate("Monthly");
            // 
            // m_layoutMonthly
            // 
            m_layoutMonthly.Controls.Add(m_chkMonthlyDates);
            m_layoutMonthly.Controls.Add(m_chkMonthlyOccurrence);
            m_layoutMonthly.Controls.Add(m_cmbChkMonthlyOccurrence);
            m_layoutMonthly.Controls.Add(m_cmbChkMonthlyDays);
            m_layoutMonthly.Controls.Add(m_cmbChkMonthlyDates);
            m_layoutMonthly.Controls.Add(m_cmbChkMonths);
            m_layoutMonthly.Dock = DockStyle.Fill;
            m_layoutMonthly.Location = new Point(0, 0);
            m_layoutMonthly.Name = "layoutMonthly";
            m_layoutMonthly.Root = m_layoutControlGroup2;
            m_layoutMonthly.Size = new Size(832, 185);
            m_layoutMonthly.TabIndex = 7;
            m_layoutMonthly.Text = TS.Translate("layoutControl1");
            // 
            // m_chkMonthlyDates
            // 
            m_chkMonthlyDates.EditValue = true;
            m_chkMonthlyDates.Location = new Point(12, 42);
            m_chkMonthlyDates.Margin = new Padding(4);
            m_chkMonthlyDates.Name = "chkMonthlyDates";
            m_chkMonthlyDates.Properties.Caption = TS.Translate("Days:");
            m_chkMonthlyDates.Properties.CheckStyle = CheckStyles.Radio;
            m_chkMonthlyDates.Properties.RadioGroupIndex = 1;
            m_chkMonthlyDates.Size = new Size(142, 27);
            m_chkMonthlyDates.StyleController = m_layoutMonthly;
            m_chkMonthlyDates.TabIndex = 2;
            m_chkMonthlyDates.CheckedChanged += new EventHandler(MonthlyDates_OnCheckedChanged);
            // 
            // m_chkMonthlyOccurrence
            // 
            m_chkMonthlyOccurrence.Location = new Point(12, 73);
            m_chkMonthlyOccurrence.Margin = new Padding(4);
            m_chkMonthlyOccurrence.Name = "chkMonthlyOccurrence";
            m_chkMonthlyOccurrence.Properties.Caption = TS.Translate("On:");
            m_chkMonthlyOccurrence.Properties.CheckStyle = CheckStyles.Radio;
            m_chkMonthlyOccurrence.Properties.RadioGroupIndex = 1;
            m_chkMonthlyOccurrence.Size = new Size(142, 27);
            m_chkMonthlyOccurrence.StyleController = m_layoutMonthly;
            m_chkMonthlyOccurrence.TabIndex = 3;
            m_chkMonthlyOccurrence.TabStop = false;
            m_chkMonthlyOccurrence.CheckedChanged += new EventHandler(MonthlyOccurrence_OnCheckedChanged);
            // 
            // m_cmbChkMonthlyOccurrence
            // 
            m_cmbChkMonthlyOccurrence.EditValue = "";
            m_cmbChkMonthlyOccurrence.Enabled = false;
            m_cmbChkMonthlyOccurrence.Location = new Point(158, 73);
            m_cmbChkMonthlyOccurrence.Margin = new Padding(4);
            m_cmbChkMonthlyOccurrence.Name = "cmbChkMonthlyOccurrence";
            m_cmbChkMonthlyOccurrence.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_cmbChkMonthlyOccurrence.Properties.Items.AddRange(new CheckedListBoxItem[] {
                new CheckedListBoxItem(1, "First"),
                new CheckedListBoxItem(2, "Second"),
                new CheckedListBoxItem(3, "Third"),
                new CheckedListBoxItem(4, "Fourth"),
                new CheckedListBoxItem(5, "Last")});
            m_cmbChkMonthlyOccurrence.Properties.SelectAllItemVisible = false;
            m_cmbChkMonthlyOccurrence.Size = new Size(274, 26);
            m_cmbChkMonthlyOccurrence.StyleController = m_layoutMonthly;
            m_cmbChkMonthlyOccurrence.TabIndex = 5;
            // 
            // m_cmbChkMonthlyDays
            // 
            m_cmbChkMonthlyDays.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_cmbChkMonthlyDays.EditValue = "";
            m_cmbChkMonthlyDays.Enabled = false;
            m_cmbChkMonthlyDays.Location = new Point(436, 73);
            m_cmbChkMonthlyDays.Margin = new Padding(4);
            m_cmbChkMonthlyDays.Name = "cmbChkMonthlyDays";
            m_cmbChkMonthlyDays.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_cmbChkMonthlyDays.Properties.Items.AddRange(new CheckedListBoxItem[] {
                new CheckedListBoxItem(0, "Sunday"),
                new CheckedListBoxItem(1, "Monday"),
                new CheckedListBoxItem(2, "Tuesday"),
                new CheckedListBoxItem(3, "Wednesday"),
                new CheckedListBoxItem(4, "Thursday"),
                new CheckedListBoxItem(5, "Friday"),
                new CheckedListBoxItem(6, "Saturday")});
            m_cmbChkMonthlyDays.Size = new Size(277, 26);
            m_cmbChkMonthlyDays.StyleController = m_layoutMonthly;
            m_cmbChkMonthlyDays.TabIndex = 6;
            // 
            // m_cmbChkMonthlyDates
            // 
            m_cmbChkMonthlyDates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_cmbChkMonthlyDates.EditValue = "";
            m_cmbChkMonthlyDates.Location = new Point(158, 42);
            m_cmbChkMonthlyDates.Margin = new Padding(4);
            m_cmbChkMonthlyDates.Name = "cmbChkMonthlyDates";
            m_cmbChkMonthlyDates.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_cmbChkMonthlyDates.Properties.DropDownRows = 12;
            m_cmbChkMonthlyDates.Properties.Items.AddRange(new CheckedListBoxItem[] {
                new CheckedListBoxItem(1, "1"),
                new CheckedListBoxItem(2, "2"),
                new CheckedListBoxItem(3, "3"),
                new CheckedListBoxItem(4, "4"),
                new CheckedListBoxItem(5, "5"),
                new CheckedListBoxItem(6, "6"),
                new CheckedListBoxItem(7, "7"),
                new CheckedListBoxItem(8, "8"),
                new CheckedListBoxItem(9, "9"),
                new CheckedListBoxItem(10, "10"),
                new CheckedListBoxItem(11, "11"),
                new CheckedListBoxItem(12, "12"),
                new CheckedListBoxItem(13, "13"),
                new CheckedListBoxItem(14, "14"),
                new CheckedListBoxItem(15, "15"),
                new CheckedListBoxItem(16, "16"),
                new CheckedListBoxItem(17, "17"),
                new CheckedListBoxItem(18, "18"),
                new CheckedListBoxItem(19, "19"),
                new CheckedListBoxItem(20, "20"),
                new CheckedListBoxItem(21, "21"),
                new CheckedListBoxItem(22, "22"),
                new CheckedListBoxItem(23, "23"),
                new CheckedListBoxItem(24, "24"),
                new CheckedListBoxItem(25, "25"),
                new CheckedListBoxItem(26, "26"),
                new CheckedListBoxItem(27, "27"),
                new CheckedListBoxItem(28, "28"),
                new CheckedListBoxItem(29, "29"),
                new CheckedListBoxItem(30, "30"),
                new CheckedListBoxItem(31, "31"),
                new CheckedListBoxItem(32, "Last")});
            m_cmbChkMonthlyDates.Size = new Size(555, 26);
            m_cmbChkMonthlyDates.StyleController = m_layoutMonthly;
            m_cmbChkMonthlyDates.TabIndex = 4;
            // 
            // m_cmbChkMonths
            // 
            m_cmbChkMonths.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_cmbChkMonths.EditValue = "";
            m_cmbChkMonths.Location = new Point(158, 12);
            m_cmbChkMonths.Margin = new Padding(4);
            m_cmbChkMonths.Name = "cmbChkMonths";
            m_cmbChkMonths.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_cmbChkMonths.Properties.Items.AddRange(new CheckedListBoxItem[] {
                new CheckedListBoxItem(1, "January"),
                new CheckedListBoxItem(2, "February"),
                new CheckedListBoxItem(3, "March"),
                new CheckedListBoxItem(4, "April"),
                new CheckedListBoxItem(5, "May"),
                new CheckedListBoxItem(6, "June"),
                new CheckedListBoxItem(7, "July"),
                new CheckedListBoxItem(8, "August"),
                new CheckedListBoxItem(9, "September"),
                new CheckedListBoxItem(10, "October"),
                new CheckedListBoxItem(11, "November"),
                new CheckedListBoxItem(12, "December")});
            m_cmbChkMonths.Size = new Size(555, 26);
            m_cmbChkMonths.StyleController = m_layoutMonthly;
            m_cmbChkMonths.TabIndex = 0;
            // 
            // m_layoutControlGroup2
            // 
            m_layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
            m_layoutControlGroup2.GroupBordersVisible = false;
            m_layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { m_layoutItemMonths, m_layoutItemMonthlyDates, m_layoutControlItem13, m_layoutItemMonthlyOccurrences, m_layoutControlItem14, m_simpleLabelItem3, m_layoutItemMonthlyDays, m_emptySpaceItem4, m_emptySpaceItem3 });
            m_layoutControlGroup2.Name = "layoutControlGroup2";
            m_layoutControlGroup2.Size = new Size(832, 185);
            m_layoutControlGroup2.TextVisible = false;
            // 
            // m_layoutItemMonths
            // 
            m_layoutItemMonths.Control = m_cmbChkMonths;
            m_layoutItemMonths.Location = new Point(146, 0);
            m_layoutItemMonths.Name = "layoutItemMonths";
            m_layoutItemMonths.Size = new Size(559, 30);
            m_layoutItemMonths.TextSize = new Size(0, 0);
            m_layoutItemMonths.TextVisible = false;
            // 
            // m_emptySpaceItem3
            // 
            m_emptySpaceItem3.AllowHotTrack = false;
            m_emptySpaceItem3.Location = new Point(705, 0);
            m_emptySpaceItem3.Name = "emptySpaceItem3";
            m_emptySpaceItem3.Size = new Size(107, 92);
            m_emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // m_layoutItemMonthlyDates
            // 
            m_layoutItemMonthlyDates.Control = m_cmbChkMonthlyDates;
            m_layoutItemMonthlyDates.Location = new Point(146, 30);
            m_layoutItemMonthlyDates.Name = "layoutItemMonthlyDates";
            m_layoutItemMonthlyDates.Size = new Size(559, 31);
            m_layoutItemMonthlyDates.TextSize = new Size(0, 0);
            m_layoutItemMonthlyDates.TextVisible = false;
            // 
            // m_layoutItemMonthlyDays
            // 
            m_layoutItemMonthlyDays.Control = m_cmbChkMonthlyDays;
            m_layoutItemMonthlyDays.Location = new Point(424, 61);
            m_layoutItemMonthlyDays.Name = "layoutItemMonthlyDays";
            m_layoutItemMonthlyDays.Size = new Size(281, 31);
            m_layoutItemMonthlyDays.TextSize = new Size(0, 0);
            m_layoutItemMonthlyDays.TextVisible = false;
            // 
            // m_layoutControlItem13
            // 
            m_layoutControlItem13.Control = m_chkMonthlyOccurrence;
            m_layoutControlItem13.Location = new Point(0, 61);
            m_layoutControlItem13.Name = "layoutControlItem13";
            m_layoutControlItem13.Size = new Size(146, 31);
            m_layoutControlItem13.TextSize = new Size(0, 0);
            m_layoutControlItem13.TextVisible = false;
            // 
            // m_layoutItemMonthlyOccurrences
            // 
            m_layoutItemMonthlyOccurrences.Control = m_cmbChkMonthlyOccurrence;
            m_layoutItemMonthlyOccurrences.Location = new Point(146, 61);
            m_layoutItemMonthlyOccurrences.Name = "layoutItemMonthlyOccurrences";
            m_layoutItemMonthlyOccurrences.Size = new Size(278, 31);
            m_layoutItemMonthlyOccurrences.TextSize = new Size(0, 0);
            m_layoutItemMonthlyOccurrences.TextVisible = false;
            // 
            // m_layoutControlItem14
            // 
            m_layoutControlItem14.Control = m_chkMonthlyDates;
            m_layoutControlItem14.Location = new Point(0, 30);
            m_layoutControlItem14.Name = "layoutControlItem14";
            m_layoutControlItem14.Size = new Size(146, 31);
            m_layoutControlItem14.TextSize = new Size(0, 0);
            m_layoutControlItem14.TextVisible = false;
            // 
            // m_simpleLabelItem3
            // 
            m_simpleLabelItem3.AllowHotTrack = false;
            m_simpleLabelItem3.Location = new Point(0, 0);
            m_simpleLabelItem3.Name = "simpleLabelItem3";
            m_simpleLabelItem3.Size = new Size(146, 30);
            m_simpleLabelItem3.Text = TS.Translate("Months: ");
            m_simpleLabelItem3.TextSize = new Size(62, 19);
            // 
            // m_panelControl1
            // 
            m_panelControl1.BorderStyle = BorderStyles.NoBorder;
            m_panelControl1.Controls.Add(m_dateTimeEdit1);
            m_panelControl1.Controls.Add(m_labelControl1);
            m_panelControl1.Dock = DockStyle.Top;
            m_panelControl1.Location = new Point(144, 34);
            m_panelControl1.Margin = new Padding(4);
            m_panelControl1.Name = "panelControl1";
            m_panelControl1.Padding = new Padding(0, 4, 0, 4);
            m_panelControl1.Size = new Size(834, 37);
            m_panelControl1.TabIndex = 9;
            // 
            // m_dateTimeEdit1
            // 
            m_dateTimeEdit1.DataBindings.Add(new Binding("EditValue", m_recordBindingSource, "TriggerStartDate", true));
            m_dateTimeEdit1.Dock = DockStyle.Left;
            m_dateTimeEdit1.EditValue = null;
            m_dateTimeEdit1.Location = new Point(46, 4);
            m_dateTimeEdit1.Margin = new Padding(4);
            m_dateTimeEdit1.Name = "dateStartTime";
            m_dateTimeEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_dateTimeEdit1.Properties.CalendarTimeEditing = DefaultBoolean.True;
            m_dateTimeEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            m_dateTimeEdit1.Properties.EnableOffsetEditor = false;
            m_dateTimeEdit1.Properties.Mask.EditMask = "G";
            m_dateTimeEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            m_dateTimeEdit1.Size = new Size(302, 26);
            m_dateTimeEdit1.TabIndex = 8;
            m_dateTimeEdit1.EditValueChanged += new EventHandler(DateTimeOffsetEdit1_EditValueChanged);
            // 
            // m_recordBindingSource
            // 
            m_recordBindingSource.DataSource = typeof(TimeTrigger);
            // 
            // m_labelControl1
            // 
            m_labelControl1.Dock = DockStyle.Left;
            m_labelControl1.Location = new Point(0, 4);
            m_labelControl1.Margin = new Padding(4);
            m_labelControl1.Name = "labelControl1";
            m_labelControl1.Padding = new Padding(3, 4, 4, 0);
            m_labelControl1.Size = new Size(46, 23);
            m_labelControl1.TabIndex = 2;
            m_labelControl1.Text = TS.Translate("Start:");
            // 
            // m_groupControl3
            // 
            m_groupControl3.BorderStyle = BorderStyles.NoBorder;
            m_groupControl3.Controls.Add(m_chkTriggerMonthly);
            m_groupControl3.Controls.Add(m_chkTriggerOneTime);
            m_groupControl3.Controls.Add(m_chkTriggerDaily);
            m_groupControl3.Controls.Add(m_chkTriggerWeekly);
            m_groupControl3.Dock = DockStyle.Left;
            m_groupControl3.Location = new Point(2, 34);
            m_groupControl3.Margin = new Padding(4);
            m_groupControl3.Name = "groupControl3";
            m_groupControl3.ShowCaption = false;
            m_groupControl3.Size = new Size(142, 224);
            m_groupControl3.TabIndex = 4;
            // 
            // m_chkTriggerMonthly
            // 
            m_chkTriggerMonthly.Location = new Point(8, 132);
            m_chkTriggerMonthly.Margin = new Padding(4);
            m_chkTriggerMonthly.Name = "chkTriggerMonthly";
            m_chkTriggerMonthly.Properties.Caption = TS.Translate("Monthly");
            m_chkTriggerMonthly.Properties.CheckStyle = CheckStyles.Radio;
            m_chkTriggerMonthly.Properties.RadioGroupIndex = 0;
            m_chkTriggerMonthly.Size = new Size(112, 27);
            m_chkTriggerMonthly.TabIndex = 7;
            m_chkTriggerMonthly.TabStop = false;
            m_chkTriggerMonthly.CheckedChanged += new EventHandler(TriggerMonthly_OnCheckedChanged);
            // 
            // m_chkTriggerOneTime
            // 
            m_chkTriggerOneTime.EditValue = true;
            m_chkTriggerOneTime.Location = new Point(8, 22);
            m_chkTriggerOneTime.Margin = new Padding(4);
            m_chkTriggerOneTime.Name = "chkTriggerOneTime";
            m_chkTriggerOneTime.Properties.Caption = TS.Translate("One Time");
            m_chkTriggerOneTime.Properties.CheckStyle = CheckStyles.Radio;
            m_chkTriggerOneTime.Properties.RadioGroupIndex = 0;
            m_chkTriggerOneTime.Size = new Size(112, 27);
            m_chkTriggerOneTime.TabIndex = 1;
            m_chkTriggerOneTime.CheckedChanged += new EventHandler(TriggerOneTime_OnCheckedChanged);
            // 
            // m_chkTriggerDaily
            // 
            m_chkTriggerDaily.Location = new Point(8, 58);
            m_chkTriggerDaily.Margin = new Padding(4);
            m_chkTriggerDaily.Name = "chkTriggerDaily";
            m_chkTriggerDaily.Properties.Caption = TS.Translate("Daily");
            m_chkTriggerDaily.Properties.CheckStyle = CheckStyles.Radio;
            m_chkTriggerDaily.Properties.RadioGroupIndex = 0;
            m_chkTriggerDaily.Size = new Size(112, 27);
            m_chkTriggerDaily.TabIndex = 5;
            m_chkTriggerDaily.TabStop = false;
            m_chkTriggerDaily.CheckedChanged += new EventHandler(TriggerDaily_OnCheckedChanged);
            // 
            // m_chkTriggerWeekly
            // 
            m_chkTriggerWeekly.Location = new Point(8, 95);
            m_chkTriggerWeekly.Margin = new Padding(4);
            m_chkTriggerWeekly.Name = "chkTriggerWeekly";
            m_chkTriggerWeekly.Properties.Caption = TS.Translate("Weekly");
            m_chkTriggerWeekly.Properties.CheckStyle = CheckStyles.Radio;
            m_chkTriggerWeekly.Properties.RadioGroupIndex = 0;
            m_chkTriggerWeekly.Size = new Size(112, 27);
            m_chkTriggerWeekly.TabIndex = 6;
            m_chkTriggerWeekly.TabStop = false;
            m_chkTriggerWeekly.CheckedChanged += new EventHandler(TriggerWeekly_OnCheckedChanged);
            // 
            // m_splitContainerControl1
            // 
            m_splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
            m_splitContainerControl1.Dock = DockStyle.Fill;
            m_splitContainerControl1.Horizontal = false;
            m_splitContainerControl1.Location = new Point(0, 0);
            m_splitContainerControl1.Margin = new Padding(4);
            m_splitContainerControl1.Name = "splitContainerControl1";
            m_splitContainerControl1.Panel1.Controls.Add(m_groupControl1);
            m_splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
            m_splitContainerControl1.Panel2.Controls.Add(m_propertyGrid);
            m_splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
            m_splitContainerControl1.Size = new Size(980, 562);
            m_splitContainerControl1.SplitterPosition = 260;
            m_splitContainerControl1.TabIndex = 2;
            m_splitContainerControl1.Text = TS.Translate("splitContainerControl1");
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.EnableContextMenu = true;
            m_propertyGrid.Location = new Point(0, 0);
            m_propertyGrid.Margin = new Padding(6, 7, 6, 7);
            m_propertyGrid.MultiSelectEditMode = false;
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.ShowRootCategories = true;
            m_propertyGrid.Size = new Size(980, 287);
            m_propertyGrid.TabIndex = 0;
            m_propertyGrid.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(m_propertyGrid_CustomRepositoryEditor);
            m_propertyGrid.CellValueChanged += new EventHandler<DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs>(m_propertyGrid_CellValueChanged);
            // 
            // m_editTimeZoneInfo
            // 
            m_editTimeZoneInfo.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_editTimeZoneInfo.Name = "m_editTimeZoneInfo";
            // 
            // m_editExpiryDate
            // 
            m_editExpiryDate.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_editExpiryDate.CalendarTimeEditing = DefaultBoolean.True;
            m_editExpiryDate.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_editExpiryDate.EnableOffsetEditor = false;
            m_editExpiryDate.Mask.EditMask = "G";
            m_editExpiryDate.Mask.UseMaskAsDisplayFormat = true;
            m_editExpiryDate.Name = "m_editExpiryDate";
            // 
            // m_emptySpaceItem4
            // 
            m_emptySpaceItem4.AllowHotTrack = false;
            m_emptySpaceItem4.Location = new Point(0, 92);
            m_emptySpaceItem4.Name = "emptySpaceItem4";
            m_emptySpaceItem4.Size = new Size(812, 73);
            m_emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // TimeTriggerEditor
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_splitContainerControl1);
            Margin = new Padding(4);
            MinimumSize = new Size(750, 479);
            Name = "ctlEditTimeTrigger";
            Size = new Size(980, 562);
            ((System.ComponentModel.ISupportInitialize)m_groupControl1).EndInit();
            m_groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_tabControl).EndInit();
            m_tabControl.ResumeLayout(false);
            m_tabDaily.ResumeLayout(false);
            m_tabDaily.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_spinDailyRecur.Properties).EndInit();
            m_tabWeekly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_layoutWeekly).EndInit();
            m_layoutWeekly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklySaturday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyFriday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyThursday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyWednesday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyTuesday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklyMonday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_spinWeeklyRecur.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkWeeklySunday.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutWeeklyRoot).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem1).EndInit();
            m_tabMonthly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_layoutMonthly).EndInit();
            m_layoutMonthly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_chkMonthlyDates.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkMonthlyOccurrence.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyOccurrence.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyDays.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonthlyDates.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cmbChkMonths.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonths).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyDates).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyDays).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutItemMonthlyOccurrences).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutControlItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_simpleLabelItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_panelControl1).EndInit();
            m_panelControl1.ResumeLayout(false);
            m_panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_dateTimeEdit1.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_dateTimeEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_recordBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_groupControl3).EndInit();
            m_groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerMonthly.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerOneTime.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerDaily.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkTriggerWeekly.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1.Panel1).EndInit();
            m_splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1.Panel2).EndInit();
            m_splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_splitContainerControl1).EndInit();
            m_splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_editTimeZoneInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editExpiryDate.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editExpiryDate).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_emptySpaceItem4).EndInit();
            ResumeLayout(false);
        }
    }
}
