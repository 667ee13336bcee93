/*
 * Hosts a browser control inside a widget and points it at a configurable URL. CreateControl
 * builds the control, names it, forwards its focus and loads the raw BrowserUrl outside edit mode.
 * Whenever the bound context changes, the URL is treated as a format string and expanded against
 * the cache's current context. In the property editor, BrowserUrl gets a button editor that opens
 * the format-string editor and shows its converted text.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using App.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using IXLAVO.Logging;
using System;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    /// <summary>
    /// Defines a widget item which can contain a browser control
    /// </summary>
    public class BrowserItem : WidgetItem
    {

        #region Internal members

        /// <summary>
        /// Represents the internal object of the browser control
        /// </summary>
        protected BrowserControl m_browserControl;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BrowserItem class.
        /// </summary>
        public BrowserItem()
            : base()
        {
        }

        #endregion

        #region Public Members
        /// <summary>
        /// URL of the internet site to display in the browser.
        /// </summary>
        [IRDescription("Sets the url the browser should go to")]
        [IRCategory("Settings")]
        [IRDisplayName("Browser Url")]
        public string BrowserUrl { get; set; }

        /// <summary>
        /// Create the browser control for this item.
        /// </summary>
        public override System.Windows.Forms.Control CreateControl()
        {
            // If construction throws, the user sees a message, the exception is logged and null is
            // returned, so none of the setup below runs.
            try
            {
                m_browserControl = new BrowserControl();
            }
            catch (Exception e)
            {
                MessageBox.Show(TS.Translate("Could Not Create Browser Control. Please See the Log File for more details."), TS.Translate("Could Not Load Browser Control."));

                Log.WriteException(LogLevel.ERROR, e, "Eceptions were thrown while trying to create a Browser Control.");

                return null;
            }

            // The name is Control_ followed by this item's UniqueNameId.
            this.m_browserControl.Name = string.Format("Control_{0}", this.UniqueNameId);

            m_browserControl.GotFocus += (s, e) =>
            {
                this.OnGotFocus();
            };

            // A default caption is only supplied when none is set.
            if (String.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("Browser");
            }

            // In edit mode the browser gets no URL. At run time it starts at the raw BrowserUrl,
            // which OnBoundContextChanged later replaces with the expanded form.
            if (!EditMode)
            {
                this.m_browserControl.Url = BrowserUrl;
            }
            return this.m_browserControl;
        }


        #endregion

        /// <inheritdoc />
        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();
            // Placeholders in BrowserUrl are filled from the current context. This relies on
            // CreateControl having already created m_browserControl.
            m_browserControl.Url = new FormatStringConverter(this.ContextCache.CurrentContext, this.BrowserUrl).GetValue();
        }

        #region Custom Properties

        /// <inheritdoc />
        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            // Only BrowserUrl gets a custom editor. Null leaves every other property with its
            // default one.
            if (propertyName.Equals("BrowserUrl"))
            {
                RepositoryItemButtonEdit reposItem = new RepositoryItemButtonEdit();
                reposItem.ButtonPressed += reposItem_ButtonPressed;
                reposItem.CustomDisplayText += Edit_CustomDisplayText;

                return reposItem;
            }
            return null;
        }

        private void reposItem_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit editor = (ButtonEdit)sender;
            string currentValue = editor.EditValue as string;

            // Opens the format-string editor seeded with the current text and ContextType, and its
            // result becomes the new value.
            editor.EditValue = FormatStringEditorForm.EditFormatString(currentValue, ContextType);
        }

        private void Edit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Null or blank values keep the default display text.
            if (e.Value == null || String.IsNullOrWhiteSpace(e.Value.ToString())) return;

            // Shows the string as converted for ContextType rather than the raw format string.
            e.DisplayText = new FormatStringConverter(ContextType, e.Value.ToString()).GetValue();
        }

        #endregion

    }
}
