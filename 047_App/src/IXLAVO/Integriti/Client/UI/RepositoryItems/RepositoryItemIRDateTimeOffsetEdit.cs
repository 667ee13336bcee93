/*
 * Implements a date editor whose value is a DateTimeOffset instead of a DateTime, together with a
 * popup calendar that adds a UTC offset selector under its time editor. Before a change is
 * accepted, the repository item converts any value that is not already a DateTimeOffset (a
 * DateTime, text, DBNull) into DateTimeOffset?. The mask box and the calendar see only the
 * DateTime part. When text is typed, the parsed DateTime is recombined with the current value's
 * offset. When the popup closes, the chosen date and time are combined with the offset picked in
 * the zone combo box. Extra labels and the combo box are repositioned after every view-info
 * recalculation.
 */
using System.Runtime;
using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using DevExpress.Accessibility;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Linq;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    [DevExpress.XtraEditors.Registrator.UserRepositoryItem("RegisterIRDateTimeOffsetEdit")]
    public class RepositoryItemIRDateTimeOffsetEdit : RepositoryItemDateEdit
    {
        /// <summary>
        /// When false, the popup's offset combo box is disabled, so it keeps the offset that
        /// ResetState loaded.
        /// </summary>
        public bool EnableOffsetEditor { get; set; } = true;
        public const string EDITOR_NAME = "IRDateTimeOffsetEdit";
        static RepositoryItemIRDateTimeOffsetEdit()
        {
            RegisterIRDateTimeOffsetEdit();
        }
        public RepositoryItemIRDateTimeOffsetEdit()
        {
            // The "G" mask, also used for display, shows the culture's short date followed by its
            // long time pattern.
            Mask.UseMaskAsDisplayFormat = true;
            Mask.EditMask = "G";
        }
        public override string EditorTypeName { get { return EDITOR_NAME; } }
        public static void RegisterIRDateTimeOffsetEdit() {
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(EDITOR_NAME,
                typeof(IRDateTimeOffsetEdit), typeof(RepositoryItemIRDateTimeOffsetEdit), typeof(DateEditViewInfo),
                new ButtonEditPainter(), true, DevExpress.XtraEditors.Registrator.EditImageIndexes.DateEdit, typeof(PopupEditAccessible)));
        }

        /// <summary>
        /// Tries ConvertToObject first. If that yields no DateTimeOffset, the FormatEditValue event
        /// may supply one. Otherwise the result is NullDate when that is a DateTimeOffset, else
        /// null.
        /// </summary>
        public DateTimeOffset? ConvertToDateTimeOffset(object val)
        {
            object obj = ConvertToObject(new ConvertEditValueEventArgs(val));
            if (obj is DateTimeOffset)
                return (DateTimeOffset)obj;
            ConvertEditValueEventArgs args = new ConvertEditValueEventArgs(obj);
            RaiseFormatEditValue(args);
            return args.Value is DateTimeOffset ? (DateTimeOffset)args.Value : NullDate as DateTimeOffset?;
        }


        /// <summary>
        /// An offset value is reduced to its own clock time, not converted to local time. For
        /// example, 09:00 +10:00 reaches the base calendar as 09:00.
        /// </summary>
        protected override DateTime ConvertToDateTime(object val)
        {
            DateTimeOffset dtNew;
            if (val is DateTimeOffset)
                dtNew = (DateTimeOffset)val;
            else
                return base.ConvertToDateTime(val);

            return base.ConvertToDateTime(dtNew.DateTime);
        }


        /// <summary>
        /// Resolution order: ParseEditValue handlers win when Handled is set. Next, null, DBNull,
        /// NullDate and empty text become null. A DateTimeOffset passes through and a DateTime is
        /// wrapped. Anything else is parsed from its ToString text, and unparsable text gives null.
        /// </summary>
        protected object ConvertToObject(ConvertEditValueEventArgs args)
        {
            RaiseParseEditValue(args);
            object value = args.Value;
            if (args.Handled)
                return value;
            if (value == null || value == DBNull.Value)
                return null;
            if (value.Equals(NullDate))
                return null;
            if (value is string && ((string)value).Length == 0)
                return null;
            if (value is DateTimeOffset)
                return value;
            if (value is DateTime)
            {
                DateTime value2 = (DateTime)value;
                // DateTime.MinValue is mapped directly, because wrapping it under a positive local
                // offset would fall below the DateTimeOffset range and throw. Other values get
                // zero offset if their Kind is Utc and the local offset otherwise.
                return value2 == DateTime.MinValue ? DateTimeOffset.MinValue : new DateTimeOffset((DateTime)value);
            }
            try
            {
                DateTimeOffset dtNew;
                // Text that carries an offset keeps it, and text without one takes the local
                // offset for that time.
                if (DateTimeOffset.TryParse(value.ToString(), out dtNew))
                    return dtNew;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Shows the value's own ToString text, so a DateTimeOffset appears with its offset in the
        /// current culture's format. Null shows as empty text.
        /// </summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null)
                return "";
            return editValue.ToString();
        }

        /// <summary>
        /// Public wrapper over a protected member, used by IRDateTimeOffsetEdit.ExtractParsedValue.
        /// </summary>
        public bool IsNullValueEx(object editValue)
        {
            return IsNullValue(editValue);
        }

        protected override void RaiseEditValueChanging(ChangingEventArgs e)
        {
            // The type test is true only for a boxed, non-null DateTimeOffset. A null or a
            // DateTime value is therefore converted, and a null becomes NullDate when that is a
            // DateTimeOffset.
            if (!(e.NewValue is DateTimeOffset?))
                e.NewValue = ConvertToDateTimeOffset(e.NewValue);
            base.RaiseEditValueChanging(e);
        }
        
        /// <summary>
        /// Public wrapper over a protected member, used by ExtractParsedValue to decide whether
        /// null-like input maps to NullDate.
        /// </summary>
        public bool IsNullInputAllowedEx
        {
            get { return IsNullInputAllowed; }
        }
    }

    public class IRDateTimeOffsetEdit : DateEdit
    {
        static IRDateTimeOffsetEdit()
        {
            RepositoryItemIRDateTimeOffsetEdit.RegisterIRDateTimeOffsetEdit();
        }

        public IRDateTimeOffsetEdit()
        {
        }

        public override string EditorTypeName { get { return RepositoryItemIRDateTimeOffsetEdit.EDITOR_NAME; } }

        /// <summary>
        /// Re-typed so callers reach the offset-aware item without casting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        new public RepositoryItemIRDateTimeOffsetEdit Properties { get { return base.Properties as RepositoryItemIRDateTimeOffsetEdit; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset DateTimeOffset
        {
            get
            {
                // Commits text still pending in the mask box, so the getter reflects what was
                // typed.
                FlushPendingEditActions();
                var result = Properties.ConvertToDateTimeOffset(EditValue);
                // MinValue stands for "no value". MaskBoxGetEditValue and the popup's ResetState
                // test for it.
                return result == null ? DateTimeOffset.MinValue : result.Value;
            }
            set { EditValue = value; }
        }

        /// <summary>
        /// A value already handled by events is kept. Null-like input becomes NullDate when null
        /// input is allowed. Anything else goes through ConvertToDateTimeOffset.
        /// </summary>
        protected override object ExtractParsedValue(ConvertEditValueEventArgs e)
        {
            if (e.Handled)
                return e.Value;
            if (Properties.IsNullInputAllowedEx && (Properties.IsNullValueEx(e.Value)))
                return Properties.NullDate;
            return Properties.ConvertToDateTimeOffset(e.Value);
        }

        /// <summary>
        /// The mask box yields a plain DateTime; it is paired with the offset the current value
        /// already has, so editing the text keeps the zone. With no value yet, the local offset
        /// for that time is used.
        /// </summary>
        protected override object MaskBoxGetEditValue(EventArgs e)
        {
            var v = base.MaskBoxGetEditValue(e);
            if (!(v is DateTime))
                return v;
            DateTime dt = (DateTime)v;
            try
            {
                var current = this.DateTimeOffset;
                // For example, with a current value at +10:00 and typed text 09:30, the result is
                // 09:30 +10:00 whatever the machine's zone is.
                return new DateTimeOffset(dt, current == DateTimeOffset.MinValue ? TimeZoneInfo.Local.GetUtcOffset(dt) : current.Offset);
            }
            catch
            {
                // Fallback used if reading the current value throws. The local offset for dt is
                // used, which in a daylight-saving zone depends on the date typed.
                return new DateTimeOffset(dt, TimeZoneInfo.Local.GetUtcOffset(dt));
            }
        }


        /// <summary>
        /// Supplies the popup that adds the offset combo box and builds its result with the chosen
        /// offset.
        /// </summary>
        protected override PopupBaseForm CreatePopupForm()
        {
            return new DateTimeOffsetPopupForm(this);
        }

        protected override TextBoxMaskBox CreateMaskBoxInstance()
        {
            // Supplies the mask box that strips offsets before masking.
            return new DateTimeOffsetMaskBox(this);
        }

    }
}


namespace App.Schematics
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Drawing;
    using global::System.Windows.Forms;
    using IXLAVO.Integriti.Client.UI.RepositoryItems;
    using DevExpress.Accessibility;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Frames;
    using DevExpress.Utils.Menu;
    using DevExpress.Utils.Text;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Internal;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Popup;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using System.Globalization;

    public class DateTimeOffsetMaskBox : TextBoxMaskBox
    {
        public DateTimeOffsetMaskBox(TextEdit control) : base(control) { }


        /// <summary>
        /// The mask handles only DateTime, so an offset value is shown as its clock time.
        /// MaskBoxGetEditValue reattaches an offset when the text is read back.
        /// </summary>
        public override void SetEditValue(object editValue, string displayText, bool ignoreMask)
        {
            if (editValue is System.DateTimeOffset)
            {
                var dto = (System.DateTimeOffset)editValue;
                base.SetEditValue(dto.DateTime, displayText, ignoreMask);
                return;
            }
            base.SetEditValue(editValue, displayText, ignoreMask);
        }
    }
    public class DateTimeOffsetPopupForm : VistaPopupDateEditForm
    {
        OffsetCalendarControl calendarControl;

        public DateTimeOffsetPopupForm(IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit control) : base(control) { }

        public IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit DateTimeOffsetEdit { get { return OwnerEdit as IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit; } }
        /// <summary>
        /// Focus inside the offset combo box is treated as focus within the popup form.
        /// </summary>
        public override bool FormContainsFocus
        {
            get
            {
                if (base.FormContainsFocus)
                    return base.FormContainsFocus;
                return calendarControl.ZoneEditFocused;
            }
        }

        /// <summary>
        /// A cleared calendar yields NullDate. Otherwise the calendar's value is rebuilt to whole
        /// seconds with the combo box's offset. For example, 14:30:15.250 with +05:30 selected
        /// gives 14:30:15 +05:30, and a value that converts to MinValue gives null.
        /// </summary>
        public override object ResultValue
        {
            get
            {
                if (Calendar.IsDateCleared)
                    return DateTimeOffsetEdit.Properties.NullDate;

                var val = DateTimeOffsetEdit.Properties.ConvertToDateTimeOffset(calendarControl.DateTime);
                var dateTimeOffset = val.HasValue ? val.Value : DateTimeOffset.MinValue;
                if (dateTimeOffset == System.DateTimeOffset.MinValue)
                    return null;

                return new DateTimeOffset(dateTimeOffset.Year, dateTimeOffset.Month, dateTimeOffset.Day, dateTimeOffset.Hour, dateTimeOffset.Minute, dateTimeOffset.Second, calendarControl.CurrentOffset);
            }
        }

        /// <summary>
        /// Clicks are also accepted while the offset combo box has focus.
        /// </summary>
        public override bool AllowMouseClick(Control control, Point mousePosition)
        {
            if (base.AllowMouseClick(control, mousePosition))
                return true;
            return calendarControl.ZoneEditFocused;
        }

        protected override void ResetState()
        {
            // Today at midnight in the local offset, used when the editor has no value.
            var timeNow = new DateTimeOffset(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeOffset.Now.Offset); //means the date is 'today' (no date has been selected)

            var editValue = DateTimeOffsetEdit.EditValue == null ? timeNow : DateTimeOffsetEdit.DateTimeOffset;
            // The implicit DateTime conversion gives today's midnight at the local offset.
            if (editValue == System.DateTimeOffset.MinValue)
                editValue = DateTime.Today;
            // The raw edit value is passed so that the calendar's ResetState can copy its offset
            // into the combo box.
            calendarControl.ResetState(DateTimeOffsetEdit.EditValue, editValue.DateTime);
        }

        public override void ShowPopupForm()
        {
            base.ShowPopupForm();
            if (!(DateTimeOffsetEdit.EditValue is System.DateTimeOffset))
                return;
            // The calendar works on DateTime, so it receives only the clock time of the offset
            // value.
            Calendar.EditValue = ((System.DateTimeOffset)DateTimeOffsetEdit.EditValue).DateTime;
        }
    }

    public class OffsetCalendarControl : DevExpress.XtraEditors.Popup.PopupCalendarControl
    {
        public const int DefaultZoneLimit = 2;
        ImageComboBoxEdit timezoneEditor;
        LabelControl timezoneLabel;
        LabelControl timeLabel;
        RepositoryItemIRDateTimeOffsetEdit irControl;
        /// <summary>
        /// Offset selected in the combo box when it is created. It is zero unless the constructor
        /// passes another.
        /// </summary>
        TimeSpan forcedTimeSpan = new TimeSpan(0);

        public OffsetCalendarControl(RepositoryItemDateEdit owner, object editValue, TimeSpan forceTimeSpan)
        {
            forcedTimeSpan = forceTimeSpan;
            irControl = owner as RepositoryItemIRDateTimeOffsetEdit;

            // Runs after irControl is set, which lets PopulateZones apply EnableOffsetEditor.
            PopulateZones();

            timeLabel = new LabelControl();
            timeLabel.Text = "Time";
            timeLabel.Visible = false;
            Controls.Add(timeLabel);

            timezoneLabel = new LabelControl();
            timezoneLabel.Text = "Time Zone";
            timezoneLabel.Visible = false;
            Controls.Add(timezoneLabel);
        }
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new OffsetCalendarViewInfo(this);
        }

        protected override void CheckCalendarTimeEditing()
        {
            base.CheckCalendarTimeEditing();
            // The time label, zone label and offset combo box are shown only when time editing is
            // on in the calendar.
            timeLabel.Visible = CalendarTimeEditing == DefaultBoolean.True;
            timezoneLabel.Visible = CalendarTimeEditing == DefaultBoolean.True;
            timezoneEditor.Visible = CalendarTimeEditing == DefaultBoolean.True;
        }

        protected override void CheckViewInfo(Graphics graphics)
        {
            base.CheckViewInfo(graphics);
            // Repeated after each view-info check, because TimeEdit bounds are recalculated there.
            LayoutLabels();
        }
        protected override void CheckViewInfo(PaintEventArgs e)
        {
            base.CheckViewInfo(e);
            LayoutLabels();
        }

        /// <summary>
        /// Stacks the extra controls at the time editor's width: the "Time" label 2 px above it,
        /// the zone label 4 px below it, and the combo box 2 px below that label.
        /// </summary>
        public void LayoutLabels()
        {
            var x = TimeEdit.Bounds.X;
            var y = TimeEdit.Bounds.Y;
            var width = TimeEdit.Width;

            if (timeLabel != null)
                timeLabel.Bounds = new Rectangle(x, y - 2 - timeLabel.Height, width, timeLabel.Height);

            if (timezoneLabel != null)
                timezoneLabel.Bounds = new Rectangle(x, y + TimeEdit.Height + 4, width, timezoneLabel.Height);

            if (timezoneEditor != null)
                timezoneEditor.Bounds = new Rectangle(x, timezoneLabel.Bounds.Y + timezoneLabel.Height + 2, width, timezoneEditor.Height);
        }

        protected virtual void PopulateZones()
        {
            timezoneEditor = new ImageComboBoxEdit();
            // Adds one item per distinct base (standard-time) UTC offset among system zones, in
            // ascending order. Each item's value is the TimeSpan that CurrentOffset reads back.
            // Minutes use Math.Abs because TimeSpan parts share a sign. For example, -3h30m shows
            // "-03:30" and 5h45m shows "+05:45".
            foreach (var ts in TimeZoneInfo.GetSystemTimeZones().Select(i => i.BaseUtcOffset).Distinct().OrderBy(i => i.TotalMinutes))
                timezoneEditor.Properties.Items.Add(new ImageComboBoxItem(string.Format("{0:+00;-00}:{1:00}", ts.Hours, Math.Abs(ts.Minutes)), ts));
            timezoneEditor.EditValue = forcedTimeSpan;
            timezoneEditor.Visible = false;

            if (irControl != null)
                timezoneEditor.Enabled = irControl.EnableOffsetEditor;

            Controls.Add(timezoneEditor);
        }

        public override void ResetState(object editDate, DateTime dateTime)
        {
            base.ResetState(editDate, dateTime);
            if (editDate is DateTimeOffset)
            {
                var dateTimeOffset = (DateTimeOffset)editDate;
                // Selects the edited value's offset. A value that is not a DateTimeOffset leaves
                // the previous selection in place.
                if (dateTimeOffset.Offset != CurrentOffset && timezoneEditor != null)
                    timezoneEditor.EditValue = dateTimeOffset.Offset;
            }
        }

        public bool ZoneEditFocused
        {
            get { return timezoneEditor != null && timezoneEditor.Focused; }
        }

        /// <summary>
        /// Gives the selected offset, or the machine's current local offset when there is no combo
        /// box.
        /// </summary>
        public TimeSpan CurrentOffset
        {
            get
            {
                if (timezoneEditor != null)
                    return (TimeSpan)timezoneEditor.EditValue;
                return DateTimeOffset.Now.Offset;
            }
        }
    }

    public class OffsetCalendarViewInfo : VistaCalendarViewInfo
    {
        OffsetCalendarControl irCalendarControl;
        public OffsetCalendarViewInfo(CalendarControlBase calendarControl) : base(calendarControl)
        {
            irCalendarControl = calendarControl as OffsetCalendarControl;
        }

        /// <summary>
        /// Substitutes the right-hand area that repositions the clock and time editor.
        /// </summary>
        protected override CalendarAreaViewInfoBase CreateRightAreaInfo()
        {
            return new OffsetCalendarRightAreaViewInfo(irCalendarControl, this);
        }

    }

    public class OffsetCalendarRightAreaViewInfo : VistaCalendarRightAreaViewInfo
    {
        OffsetCalendarControl irCalendarControl;
        /// <summary>
        /// Distance in pixels from the top of the right area to the clock.
        /// </summary>
        const int clockOffset = 10;


        public OffsetCalendarRightAreaViewInfo(OffsetCalendarControl calendarControl, CalendarViewInfoBase calendarViewInfo) : base(calendarViewInfo)
        {
            irCalendarControl = calendarControl;
        }

        protected override Rectangle CalcClockBounds()
        {
            var bounds = base.CalcClockBounds();
            bounds.Y = clockOffset;
            return bounds;
        }

        protected override Rectangle CalcTimeEditBounds()
        {
            var bounds = base.CalcTimeEditBounds();
            // Leaves a gap equal to the time editor's height below the clock, making room for the
            // "Time" label. For example, a clock at Y 10 with height 100 and an editor height of
            // 20 gives Y 130.
            bounds.Y = ClockBounds.Y + ClockBounds.Height + bounds.Height;
            return bounds;
        }
    }
}
