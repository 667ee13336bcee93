// Stand-in for the DevExpress library (DevExpress.XtraEditors.Popup, .ViewInfo): the drop-down of a DateEdit:
// a month calendar, with a time editor beside it when the item's CalendarTimeEditing is on, and Clear/OK buttons.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The window a popup editor drops down; ResultValue is the value it gives back.</summary>
    public class PopupBaseForm : UserControl
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit) { OwnerEdit = ownerEdit; BorderStyle = BorderStyle.FixedSingle; }
        public PopupBaseEdit OwnerEdit { get; }
        public virtual object ResultValue => OwnerEdit.EditValue;
        public virtual bool FormContainsFocus => ContainsFocus;
        public virtual bool AllowMouseClick(Control control, Point mousePosition) => Contains(control);
        /// <summary>Fills the window from the editor's value before it shows.</summary>
        public virtual void ShowPopupForm() => ResetState();
        protected virtual void ResetState() { }
        /// <summary>Closes the drop-down, taking ResultValue.</summary>
        protected void ClosePopup() => OwnerEdit.ClosePopup();
    }

    public class PopupDateEditForm : PopupBaseForm
    {
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
        public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
            Calendar = CreateCalendar();
            Calendar.Dock = DockStyle.Fill;
            Calendar.DateChosen += (s, e) => { if (Calendar.CalendarTimeEditing != DefaultBoolean.True) ClosePopup(); };
            var ok = new Button { Text = "OK", AutoSize = true };
            ok.Click += (s, e) => ClosePopup();
            var clear = new Button { Text = "Clear", AutoSize = true };
            clear.Click += (s, e) => { Calendar.IsDateCleared = true; ClosePopup(); };
            buttons.Controls.Add(ok); buttons.Controls.Add(clear);
            Controls.Add(Calendar); Controls.Add(buttons);
            Size = new Size(Calendar.PreferredSize.Width + 2, Calendar.PreferredSize.Height + buttons.Height + 2);
        }
        public DateEdit DateEdit => (DateEdit)OwnerEdit;
        public PopupCalendarControl Calendar { get; }
        protected virtual PopupCalendarControl CreateCalendar() => new PopupCalendarControl(DateEdit.Properties);
        public override object ResultValue => Calendar.IsDateCleared ? DateEdit.Properties.NullDate : Calendar.DateTime;
        protected override void ResetState() => Calendar.ResetState(DateEdit.EditValue, DateEdit.DateTime == DateEdit.Properties.NullDateTime ? DateTime.Today : DateEdit.DateTime);
    }
    public class VistaPopupDateEditForm : PopupDateEditForm { public VistaPopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit) { } }

    /// <summary>A month calendar with an optional time editor; DateTime is the chosen day plus the time.</summary>
    public class CalendarControlBase : Control
    {
        protected readonly MonthCalendar MonthCalendar = new MonthCalendar { MaxSelectionCount = 1 };
        DateTime time;
        public CalendarControlBase()
        {
            MonthCalendar.Location = Point.Empty;
            MonthCalendar.DateSelected += (s, e) => { IsDateCleared = false; DateChosen?.Invoke(this, EventArgs.Empty); };
            Controls.Add(MonthCalendar);
        }
        public event EventHandler DateChosen;
        public bool IsDateCleared { get; set; }
        public virtual DateTime DateTime
        {
            get => MonthCalendar.SelectionStart.Date + TimeOfDay;
            set { if (value >= MonthCalendar.MinDate && value <= MonthCalendar.MaxDate) MonthCalendar.SetDate(value.Date); time = value; OnTimeChanged(); }
        }
        protected virtual TimeSpan TimeOfDay => time.TimeOfDay;
        protected virtual void OnTimeChanged() { }
        public object EditValue { get => IsDateCleared ? null : (object)DateTime; set { if (value is DateTime d) DateTime = d; else IsDateCleared = value == null; } }
        public virtual void ResetState(object editDate, DateTime dateTime) { IsDateCleared = false; DateTime = dateTime; }
        public override Size GetPreferredSize(Size proposedSize) => MonthCalendar.PreferredSize;
    }

    public class PopupCalendarControl : CalendarControlBase
    {
        public PopupCalendarControl() : this(null) { }
        public PopupCalendarControl(RepositoryItemDateEdit item)
        {
            CalendarTimeEditing = item?.CalendarTimeEditing ?? DefaultBoolean.False;
            TimeEdit = new TimeEdit { Visible = false };
            if (item != null) TimeEdit.Properties.Assign(item.CalendarTimeProperties);
            Controls.Add(TimeEdit);
            CheckCalendarTimeEditing();
        }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public TimeEdit TimeEdit { get; }
        BaseStyleControlViewInfo viewInfo;
        public BaseStyleControlViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        protected virtual BaseStyleControlViewInfo CreateViewInfo() => new VistaCalendarViewInfo(this);
        protected override TimeSpan TimeOfDay => CalendarTimeEditing == DefaultBoolean.True ? TimeEdit.Time.TimeOfDay : base.TimeOfDay;
        protected override void OnTimeChanged() { if (TimeEdit != null) TimeEdit.Time = DateTime.Today + base.TimeOfDay; }
        /// <summary>Shows the time editor when time editing is on.</summary>
        protected virtual void CheckCalendarTimeEditing() => TimeEdit.Visible = CalendarTimeEditing == DefaultBoolean.True;
        /// <summary>Lays the calendar and time editor out from the view info.</summary>
        protected virtual void CheckViewInfo(Graphics graphics)
        {
            ViewInfo.CalcViewInfo(graphics, MouseButtons.None, Point.Empty, ClientRectangle);
            if (ViewInfo is VistaCalendarViewInfo vi && vi.RightArea is VistaCalendarRightAreaViewInfo right) TimeEdit.Bounds = right.TimeEditBounds;
        }
        protected virtual void CheckViewInfo(PaintEventArgs e) => CheckViewInfo(e.Graphics);
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); if (IsHandleCreated) using (var g = CreateGraphics()) CheckViewInfo(g); }
        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); CheckViewInfo(e); }
        public override Size GetPreferredSize(Size proposedSize)
        {
            var s = MonthCalendar.PreferredSize;
            return CalendarTimeEditing == DefaultBoolean.True ? new Size(s.Width + 130, s.Height) : s;
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class CalendarViewInfoBase : BaseStyleControlViewInfo
    {
        public CalendarViewInfoBase(CalendarControlBase calendar) { Calendar = calendar; }
        public CalendarControlBase Calendar { get; }
    }
    /// <summary>The calendar on the left, the time area on the right.</summary>
    public class VistaCalendarViewInfo : CalendarViewInfoBase
    {
        public VistaCalendarViewInfo(CalendarControlBase calendar) : base(calendar) { }
        CalendarAreaViewInfoBase rightArea;
        public CalendarAreaViewInfoBase RightArea => rightArea ?? (rightArea = CreateRightAreaInfo());
        protected virtual CalendarAreaViewInfoBase CreateRightAreaInfo() => new VistaCalendarRightAreaViewInfo(this);
        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            var calendarWidth = Math.Min(bounds.Width, 230);
            RightArea.Calc(new Rectangle(bounds.X + calendarWidth, bounds.Y, Math.Max(0, bounds.Width - calendarWidth), bounds.Height));
        }
    }
    public class CalendarAreaViewInfoBase
    {
        public CalendarAreaViewInfoBase(CalendarViewInfoBase calendarViewInfo) { CalendarViewInfo = calendarViewInfo; }
        public CalendarViewInfoBase CalendarViewInfo { get; }
        public Rectangle Bounds { get; private set; }
        public virtual void Calc(Rectangle bounds) { Bounds = bounds; }
    }
    /// <summary>The right area: a clock face on top, the time editor under it.</summary>
    public class VistaCalendarRightAreaViewInfo : CalendarAreaViewInfoBase
    {
        public VistaCalendarRightAreaViewInfo(CalendarViewInfoBase calendarViewInfo) : base(calendarViewInfo) { }
        public Rectangle ClockBounds { get; private set; }
        public Rectangle TimeEditBounds { get; private set; }
        public override void Calc(Rectangle bounds)
        {
            base.Calc(bounds);
            ClockBounds = CalcClockBounds();
            TimeEditBounds = CalcTimeEditBounds();
        }
        protected virtual Rectangle CalcClockBounds() { var size = Math.Min(Bounds.Width - 10, 100); return new Rectangle(Bounds.X + (Bounds.Width - size) / 2, Bounds.Y + 4, Math.Max(0, size), Math.Max(0, size)); }
        protected virtual Rectangle CalcTimeEditBounds() => new Rectangle(Bounds.X + 5, ClockBounds.Bottom + 6, Math.Max(0, Bounds.Width - 10), 20);
    }
}
