/*
 * Runs a modal dialog that picks a future date and time along with free-text notes. The static
 * SelectFutureTime builds the form, applies an optional suggested date and shows it. On OK it
 * returns the chosen value and the notes; otherwise it returns DateTimeOffset.MinValue with null
 * notes. Each quick-pick button replaces the editor's value with a midnight computed from the
 * current local time.
 */
using System;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class SelectFutureTimeForm : DevExpress.XtraEditors.XtraForm
    {
        public SelectFutureTimeForm(string title, string prompt)
        {
            InitializeComponent();

            Text = title;
            lblPrompt.Text = prompt;

            // Hides the prompt row when no prompt text is given, so no empty label line is left.
            layoutItemPrompt.Visibility = (string.IsNullOrEmpty(prompt)) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            // Presets the editor to tomorrow, replacing the designer's year-1 value; a suggested
            // date can override this later.
            btnTomorrow_Click(null, null);
        }

        public DateTimeOffset SelectedDateTime
        {
            get => irDateTimeOffsetEdit1.DateTimeOffset;
            set => irDateTimeOffsetEdit1.DateTimeOffset = value;
        }

        public static DateTimeOffset SelectFutureTime(string title, string prompt, DateTimeOffset suggestedDate, out string notes)
        {
            using (SelectFutureTimeForm frm = new SelectFutureTimeForm(title, prompt))
            {
                // MinValue means no suggestion, so the tomorrow preset is kept.
                if (suggestedDate != DateTimeOffset.MinValue)
                {
                    frm.SelectedDateTime = suggestedDate;
                }

                if (frm.ShowDialog() != DialogResult.OK)
                {
                    notes = null;
                    return DateTimeOffset.MinValue;
                }

                // Reads the notes before the using block disposes the form.
                notes = frm.txtNotes.Text;

                return frm.SelectedDateTime;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnTomorrow_Click(object sender, EventArgs e)
        {
            DateTimeOffset n = DateTimeOffset.Now;
            // Truncates to midnight while keeping the current offset, then adds a day: 15 March
            // 14:30 becomes 16 March 00:00.
            SelectedDateTime = new DateTimeOffset(n.Year, n.Month, n.Day, 0, 0, 0, n.Offset).AddDays(1);
        }

        private void btnNextWeek_Click(object sender, EventArgs e)
        {
            DateTimeOffset n = DateTimeOffset.Now;
            SelectedDateTime = new DateTimeOffset(n.Year, n.Month, n.Day, 0, 0, 0, n.Offset).AddDays(7);
        }

        private void btnNextMonth_Click(object sender, EventArgs e)
        {
            DateTimeOffset n = DateTimeOffset.Now;
            // Starts from the first of the month, so 31 January gives 1 February rather than a
            // clamped day.
            SelectedDateTime = new DateTimeOffset(n.Year, n.Month, 1, 0, 0, 0, n.Offset).AddMonths(1);
        }

        private void btnNextYear_Click(object sender, EventArgs e)
        {
            DateTimeOffset n = DateTimeOffset.Now;
            SelectedDateTime = new DateTimeOffset(n.Year, 1, 1, 0, 0, 0, n.Offset).AddYears(1);
        }
    }
}
