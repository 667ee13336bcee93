namespace ZenlaLor
{
    /// <summary>
    /// Popup editor of an <see cref="InvestigateEventTimeFilter"/>: the event date plus the minutes
    /// before and after it that the user wants to investigate.
    /// </summary>
    internal class ctlEventTimeFilter : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly NumericUpDown numBefore = new() { Maximum = 100000, Width = 80 };
        private readonly NumericUpDown numAfter = new() { Maximum = 100000, Width = 80 };
        private DateTime eventDate = DateTime.Now;
        private bool hasFilter;

        public ctlEventTimeFilter()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.Add(new Label { Text = "Minutes before:", AutoSize = true });
            panel.Controls.Add(numBefore);
            panel.Controls.Add(new Label { Text = "Minutes after:", AutoSize = true });
            panel.Controls.Add(numAfter);
            Controls.Add(panel);
        }

        public void SetEventFilter(InvestigateEventTimeFilter filter)
        {
            hasFilter = filter != null;
            if (filter == null) return;
            eventDate = filter.EventDate;
            numBefore.Value = Math.Max(0, (decimal)(filter.EventDate - filter.DateFrom).TotalMinutes);
            numAfter.Value = Math.Max(0, (decimal)(filter.DateTo - filter.EventDate).TotalMinutes);
        }

        public InvestigateEventTimeFilter GetEventFilter()
        {
            return hasFilter ? new InvestigateEventTimeFilter(eventDate, GetStartDate(), GetEndDate()) : null;
        }

        public DateTime GetStartDate() => eventDate.AddMinutes(-(double)numBefore.Value);

        public DateTime GetEndDate() => eventDate.AddMinutes((double)numAfter.Value);

        public void SetEventDate(DateTime date)
        {
            eventDate = date;
        }
    }
}
