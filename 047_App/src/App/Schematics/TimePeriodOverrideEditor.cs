using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Edits one time period override: its start, end, description and weekday periods. The
    /// override passed in is the one edited (DataSource); OK writes the fields back into it,
    /// Cancel leaves it unchanged but for the periods, which are edited in place.
    /// </summary>
    public class TimePeriodOverrideEditor : XtraForm
    {
        private readonly DateEdit m_start = new DateEdit { Dock = DockStyle.Top };
        private readonly DateEdit m_end = new DateEdit { Dock = DockStyle.Top };
        private readonly TextEdit m_description = new TextEdit { Dock = DockStyle.Top };
        private readonly EditSchedulePeriodsControl m_periods = new EditSchedulePeriodsControl { Dock = DockStyle.Fill };
        private readonly SimpleButton okButton = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public TimePeriodOverrideEditor(TimePeriodOverride item)
        {
            DataSource = item;
            Text = TS.Translate("Time Period Override");
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            m_start.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            m_end.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            m_start.DateTime = item.StartDateTime;
            m_end.DateTime = item.EndDateTime;
            m_description.Text = item.Description;
            m_periods.DataSource = item.Periods;

            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(m_periods);
            Controls.Add(m_description);
            Controls.Add(new LabelControl { Text = TS.Translate("Description"), Dock = DockStyle.Top });
            Controls.Add(m_end);
            Controls.Add(new LabelControl { Text = TS.Translate("End Time"), Dock = DockStyle.Top });
            Controls.Add(m_start);
            Controls.Add(new LabelControl { Text = TS.Translate("Start Time"), Dock = DockStyle.Top });
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            okButton.Click += (s, e) =>
            {
                DataSource.StartDateTime = m_start.DateTime;
                DataSource.EndDateTime = m_end.DateTime;
                DataSource.Description = m_description.Text;
            };
        }

        public TimePeriodOverride DataSource { get; }
    }
}
