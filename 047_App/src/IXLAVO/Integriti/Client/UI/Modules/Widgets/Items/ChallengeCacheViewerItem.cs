/*
 * Hosts a challenge cache viewer control in a widget. CreateControl fills in a default label
 * format string for challenge contexts and a default caption, then, outside edit mode, hands the
 * control this item and the context cache. In the designer, ItemLabelContent gets a button editor
 * that opens the format-string editor and previews the string as converted for the ContextType.
 */
using App.Schematics;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrintingLinks;
using IXLAVO.Integriti.Client.UI.Modules.Alerts;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class ChallengeCacheViewerItem : WidgetItem
    {
        protected ChallengeCacheViewerControl m_cacheViewer;

        public ChallengeCacheViewerItem() : base()
        {
        }

        /// <summary>
        /// A format string whose braces hold property paths on the context, with a default set in
        /// CreateControl.
        /// </summary>
        [IRDescription("Sets the text to display on each Item")]
        [IRCategory("Settings")]
        [IRDisplayName("Item Label Content")]
        public string ItemLabelContent
        {
            get;set;
        }

        [IRCategory("Settings")]
        [IRDisplayName("Default View Mode")]
        [IRDescription("Sets the default card layout for the Item Cache")]
        public ViewMode DefaultViewMode
        {
            get; set;
        }

        public override System.Windows.Forms.Control CreateControl()
        {
            // Defaults are applied only when the value is empty, so a saved label or caption is
            // kept.
            if (string.IsNullOrWhiteSpace(ItemLabelContent) && typeof(IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts.ChallengeWidgetContext).IsAssignableFrom(ContextType))
            {
                ItemLabelContent = "User: {Challenge.User.Name}\r\nDoor: {Challenge.Door.Name}\r\nOperator: {Challenge.Operator.Name}\r\nStatus: {Challenge.Status}";
            }

            if (string.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("Challenge History");
            }

            m_cacheViewer = new ChallengeCacheViewerControl();

            m_cacheViewer.Name = $"Control_{UniqueNameId}";
            m_cacheViewer.SetViewMode(DefaultViewMode);

            // Only outside edit mode does the control get a link back to this item and to the
            // context cache.
            if (!EditMode)
            {
                m_cacheViewer.ParentWidgetItem = this;
                m_cacheViewer.ContextProvider = ContextCache;
            }

            return m_cacheViewer;
        }


        /// <summary>
        /// Called through the base GetCustomRepositoryItem, which caches non-null results per
        /// property name, so these handlers are wired once per editor.
        /// </summary>
        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            if (propertyName.Equals("ItemLabelContent"))
            {
                DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                repositoryItemButtonEdit.EditValueChanged += reposItem_EditValueChanged;
                repositoryItemButtonEdit.ButtonPressed += reposItem_ButtonPressed;
                repositoryItemButtonEdit.CustomDisplayText += Edit_CustomDisplayText;
                return repositoryItemButtonEdit;
            }

            return null;
        }

        private void reposItem_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraEditors.ButtonEdit buttonEdit = (DevExpress.XtraEditors.ButtonEdit)sender;
            string textBefore = buttonEdit.EditValue as string;
            // The edit value becomes whatever the format-string editor returns, given the current
            // text and ContextType.
            buttonEdit.EditValue = FormatStringEditorForm.EditFormatString(textBefore, ContextType);
        }

        void Edit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                // Only the displayed text is converted, and the stored value keeps its raw
                // placeholders. Null or blank values are left to the default display.
                e.DisplayText = new IXLAVO.Util.FormatString.FormatStringConverter(ContextType, e.Value.ToString()).GetValue();
            }
        }

        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.BaseEdit;
            // A value that is not a string is stored as null.
            ItemLabelContent = textEdit.EditValue as string;
        }
    }
}
