/*
 * Lets a user review EkoTek pagers, fobs and repeaters that have no association, using service
 * data held as a serialized string. The ServiceData setter must run before the buttons do
 * anything: blank text gives empty data, other text is deserialized, and the getter serializes the
 * current data back. Each button handler shows an information message when its list is empty, or
 * else opens a modal dialog showing that list.
 */
using App.Mqtt;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public class EkoTekListenerSettingsControl : XtraUserControl, IEkoTekListenerSettings
    {
        /// <summary>
        /// Holds the deserialized data; it stays null until ServiceData is first assigned.
        /// </summary>
        private EkoTekServiceData serviceData;
        private IContainer components;
        private SimpleButton btnEditUnassocPager;
        private SimpleButton btnUnassocRepeater;

        public EkoTekListenerSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the serialized content of this object.
        /// </summary>
        public string ServiceData
        {
            get { return SerializeHelper.SerializeItem(serviceData); }
            // Whitespace or null text yields a new default object rather than a deserialization
            // attempt, so later clicks see non-null data.
            set { serviceData = string.IsNullOrWhiteSpace(value) ? new EkoTekServiceData() : SerializeHelper.DeserializeItem<EkoTekServiceData>(value); }
        }

        private void btnEditUnassocPager_Click(object sender, EventArgs e)
        {
            // Guards the case where ServiceData was never set; clicking then does
            // nothing, not even the message.
            if (serviceData == null)
                return;

            if (!serviceData.UnassociatedPagerFobs.Any())
            {
                MessageBox.Show("No Unassociated Pagers or Fobs were found. Please ensure that the EkoTek Listener Service is receiving Location Logs.", "No Unassociated Pagers/Fobs Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The using block disposes the dialog once the modal ShowDialog call returns.
            using (UnassociatedHardwareForm form = new UnassociatedHardwareForm(EkoTekHardwareType.PagerFob))
            {
                // ToList builds a new list of the base type UnassociatedHardware; Cast throws if
                // any entry is not of that type.
                form.DataSource = serviceData.UnassociatedPagerFobs.Cast<UnassociatedHardware>().ToList();
                form.ShowDialog();
            }
        }

        private void btnUnassocRepeater_Click(object sender, EventArgs e)
        {
            // Same guard as the pager handler: without data, nothing is shown.
            if (serviceData == null)
                return;

            if (!serviceData.UnassociatedRepeaters.Any())
            {
                MessageBox.Show("No Repeaters were found. Please ensure that the EkoTek Listener Service is receiving Location Logs.", "No Repeaters Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (UnassociatedHardwareForm form = new UnassociatedHardwareForm(EkoTekHardwareType.Repeater))
            {
                // Same conversion as for pagers, but over the repeater entries.
                form.DataSource = serviceData.UnassociatedRepeaters.Cast<UnassociatedHardware>().ToList();
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Disposes the components container only on explicit disposal, then lets the base class
        /// release its own resources.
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
        /// Both buttons dock Top, and WinForms docks the last-added control first, so the pager
        /// button ends up above the repeater button. The 48-pixel height fits the two 23-pixel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            btnEditUnassocPager = new SimpleButton();
            btnUnassocRepeater = new SimpleButton();
            SuspendLayout();
            // 
            // btnEditUnassocPager
            // 
            btnEditUnassocPager.Dock = DockStyle.Top;
            btnEditUnassocPager.Location = new Point(0, 0);
            btnEditUnassocPager.Name = "btnEditUnassocPager";
            btnEditUnassocPager.Size = new Size(235, 23);
            btnEditUnassocPager.TabIndex = 0;
            btnEditUnassocPager.Text = TS.Translate("Edit Pager/Fob Associations");
            btnEditUnassocPager.Click += new EventHandler(btnEditUnassocPager_Click);
            // 
            // btnUnassocRepeater
            // 
            btnUnassocRepeater.Dock = DockStyle.Top;
            btnUnassocRepeater.Location = new Point(0, 23);
            btnUnassocRepeater.Name = "btnUnassocRepeater";
            btnUnassocRepeater.Size = new Size(235, 23);
            btnUnassocRepeater.TabIndex = 1;
            btnUnassocRepeater.Text = TS.Translate("Edit Repeater Associations");
            btnUnassocRepeater.Click += new EventHandler(btnUnassocRepeater_Click);
            // 
            // ctlEditEkoTekListenerServiceData
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnUnassocRepeater);
            Controls.Add(btnEditUnassocPager);
            Name = "ctlEditEkoTekListenerServiceData";
            Size = new Size(235, 48);
            ResumeLayout(false);
        }
    }
}
