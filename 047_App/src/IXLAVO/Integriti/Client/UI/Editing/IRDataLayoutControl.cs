using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.Skins;
using DevExpress.XtraDataLayout;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using IXLAVO.UI;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.Editing
{
    public class IRDataLayoutControl : DevExpress.XtraDataLayout.DataLayoutControl
    {
        internal RepositoryItemFactory IntegritiRepositoryItems;

        ToolTipController m_tooltipController = new ToolTipController();

        /// <summary>
        /// Default constructor
        /// </summary>
        public IRDataLayoutControl() 
        {
            // The runtime setup is skipped in the designer, so design-time surfaces get no custom
            // customization form, tooltips or style handler.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                this.IntegritiRepositoryItems = new RepositoryItemFactory(null);

                // Tweak the layout customization form that will appear at runtime when the End-User invokes the built-in Customization Form.
                this.RegisterUserCustomizationForm(typeof(CustomizationForm));
                // Load and save are handled by this panel's own import and export buttons, so the
                // built-in ones are hidden.
                this.OptionsCustomizationForm.ShowLoadButton = false;
                this.OptionsCustomizationForm.ShowSaveButton = false;

                this.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;

                // The background matches the skin's tab pane colour and is refreshed in
                // Default_StyleChanged when the skin changes.
                this.BackColor = TabSkins.GetSkin(this.LookAndFeel)[TabSkins.SkinTabPane].Color.GetSolidImageCenterColor();

                this.ToolTipController = m_tooltipController;
                m_tooltipController.GetActiveObjectInfo += TooltipController_GetActiveObjectInfo;

                // Subscribing to a static event keeps this control reachable until Dispose
                // unsubscribes it.
                DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += Default_StyleChanged;
                this.ItemAdded += Item_Added;
            }
        }
		
		/// <summary>
        /// Event that Occurs after a layout has been restored.
        /// </summary>
		public event EventHandler AfterRestoreLayout;
        
        /// <summary>
        /// Forces the AfterRestoreLayout event to be raised
        /// </summary>
        private void OnAfterRestoreLayout()
        {
            if (this.AfterRestoreLayout != null)
                this.AfterRestoreLayout(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets tooltip from the databound properties description attributes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TooltipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Already showing a tooltip for this control
            if (e.Info != null)
                return;

            // Get the control the mouse is over
            Control control = (CalcHitInfo(e.ControlMousePosition)?.Item as DevExpress.XtraLayout.LayoutControlItem)?.Control;

            // No control?
            if (control == null || control.DataBindings.Count == 0)
                return;

            // Only the first binding is used; other bindings on the same control never supply a
            // tooltip.
            Binding binding = control.DataBindings[0];

            // Get the presentation model
            PropertyDescriptor pr = binding.BindingManagerBase?.GetItemProperties()?[binding.BindingMemberInfo.BindingMember];
            // The bound member is missing from the data source's properties, so there is no
            // description to show.
            if (pr == null)
                return;

            // Set the active object info
            e.Info = new ToolTipControlInfo(control, pr.Description, pr.DisplayName);
            // The super tip replaces the plain text tip; title and body are added only when
            // non-blank, so an empty property leaves an empty tip.
            e.Info.SuperTip = new SuperToolTip();

            if (!string.IsNullOrWhiteSpace(pr.DisplayName))
                e.Info.SuperTip.Items.AddTitle(pr.DisplayName);

            if (!string.IsNullOrWhiteSpace(pr.Description))
                e.Info.SuperTip.Items.Add(pr.Description);
        }

        /// <summary>
        /// Dispose event handler
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribed on every call, including finalizer-driven ones, because the static
            // event would otherwise hold this instance.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= Default_StyleChanged;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the style changed event from the default UI engine
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Default_StyleChanged(object sender, EventArgs e)
        {
            this.BackColor = TabSkins.GetSkin(this.LookAndFeel)[TabSkins.SkinTabPane].Color.GetSolidImageCenterColor();
        }

        /// <summary>
        /// Saves the layout to a string
        /// </summary>
        /// <returns></returns>
        public string SaveLayoutToString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                this.SaveLayoutToStream(ms);
                // The stream must be rewound after writing, or the reader would start at the end
                // and return an empty string.
                ms.Seek(0, SeekOrigin.Begin);

                // The reader is not disposed, but the using block disposes the underlying stream.
                StreamReader sr = new StreamReader(ms);
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Restores the layout from a string
        /// </summary>
        /// <param name="data"></param>
        public void RestoreLayoutFromString(string data)
        {
            // Blank data leaves the current layout unchanged and raises no AfterRestoreLayout.
            if (string.IsNullOrWhiteSpace(data))
                return;

            this.BeginUpdate();
            // The flag is cleared in finally, so a restore that throws does not leave it set.
            this.IsPerformingLayoutOperation = true;

            try
            {
                // Encoded as UTF-8 so the bytes pass to RestoreLayoutFromStream unchanged.
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data));
                this.RestoreLayoutFromStream(ms);

                // Runs after the restore, so captions come from the current binding info rather
                // than from the restored layout.
                ResyncDisplayText();

                // Raised only when the restore and resync succeed; an exception skips it.
                this.OnAfterRestoreLayout();
            }
            finally
            {
                this.EndUpdate();
                this.IsPerformingLayoutOperation = false;
            }
        }

        /// <summary>
        /// Gets/sets if the control is performing a layout operation
        /// </summary>
        public bool IsPerformingLayoutOperation { get; set; }

        /// <summary>
        /// Resyncs the display text of all the controls.
        /// This is necessary because when performing a merge the control may refresh
        /// from the server twice (once for the load and once for the merge process).
        /// This causes in some cases a call to Init() on the control which causes 
        /// duplicate setting of the control text so resetting it here will remove
        /// these duplicates.
        /// </summary>
        private void ResyncDisplayText()
        {
            // Captions are looked up by bound field name, so a field missing from the binding info
            // keeps its restored text.
            var bindingInfos = new DevExpress.XtraDataLayout.LayoutElementsBindingInfoHelper(this).CreateDataLayoutElementsBindingInfo().GetAllBindings();

            // Match each binding info to a layout item and resync the text
            foreach (DevExpress.XtraLayout.BaseLayoutItem bli in this.Items)
            {
                DevExpress.XtraLayout.LayoutControlItem lci = bli as DevExpress.XtraLayout.LayoutControlItem;
                // Items without a control or without a binding keep their text, but still get the
                // customization text copied below.
                if (lci != null && lci.Control != null && lci.Control.DataBindings.Count > 0)
                {
                    string field = lci.Control.DataBindings[0].BindingMemberInfo.BindingMember;
                    // The name comparison is case-sensitive and ordinal; when several entries
                    // match, the first one wins.
                    var match = bindingInfos.Where(bi => bi.DataInfo.Name.Equals(field)).FirstOrDefault();

                    if (match != null)
                        lci.Text = match.DataInfo.Caption;
                }

                // Keeps the name shown in the customization form the same as the item's caption;
                // an empty caption leaves the old name in place.
                if (!string.IsNullOrEmpty(bli.Text))
                    bli.CustomizationFormText = bli.Text;
            }
        }

        /// <summary>
        /// Event that occurs when items are added to the layout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_Added(object sender, EventArgs e)
        {
            // Set word wrap and size constraints for labels to stop them vertically expanding.
            if (sender is DevExpress.XtraLayout.SimpleLabelItem)
            {
                DevExpress.XtraLayout.SimpleLabelItem label = (sender as DevExpress.XtraLayout.SimpleLabelItem);
                label.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;

                // Custom size stops the label from being sized to the shared alignment width of
                // the other item captions.
                label.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;

                // Constrain the labels to their minimums
                label.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            }
        }
    }
}
