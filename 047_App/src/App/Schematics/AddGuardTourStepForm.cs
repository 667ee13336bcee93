using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for the kind (a single step or a group of steps) and name of a new guard tour step;
    /// the rest of the step is edited in the tour editor once it has been added.
    /// </summary>
    public class AddGuardTourStepForm : XtraForm
    {
        private readonly RadioGroup m_radioKind = new RadioGroup { Dock = DockStyle.Top, Height = 30 };
        private readonly TextEdit m_editName = new TextEdit { Dock = DockStyle.Top };

        private AddGuardTourStepForm()
        {
            Text = TS.Translate("Add Guard Tour Step");
            Size = new System.Drawing.Size(360, 160);
            StartPosition = FormStartPosition.CenterParent;
            m_radioKind.Properties.Columns = 2;
            m_radioKind.Properties.Items.AddRange(new[] {
                new RadioGroupItem(false, TS.Translate("Step")),
                new RadioGroupItem(true, TS.Translate("Step Group"))});
            m_radioKind.EditValue = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var ok = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(m_editName);
            Controls.Add(new LabelControl { Text = TS.Translate("Name:"), Dock = DockStyle.Top });
            Controls.Add(m_radioKind);
            Controls.Add(buttons);
        }

        /// <summary>The new step, or null when the dialog is cancelled.</summary>
        public static AbstractGuardTourStep ShowAddStepDialog()
        {
            using (var form = new AddGuardTourStepForm())
            {
                if (form.ShowDialog(ClientMetadataHolder.IsInitialized ? ClientMetadataHolder.Instance.MainForm : null) != DialogResult.OK)
                    return null;
                AbstractGuardTourStep step = true.Equals(form.m_radioKind.EditValue) ? new GuardTourStepGroup() : (AbstractGuardTourStep)new GuardTourStep();
                step.Name = form.m_editName.Text;
                return step;
            }
        }
    }
}
