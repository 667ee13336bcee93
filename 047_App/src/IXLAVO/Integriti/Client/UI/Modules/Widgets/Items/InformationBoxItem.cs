/*
 * Shows a block of text in a memo editor. In edit mode the memo shows the raw format string and
 * can be typed in, and typing updates InformationText and raises PropertyRefresh. Outside edit
 * mode the memo is read-only, takes the skin's window colour and shows the string with its
 * placeholders resolved, first with no context at creation and then against each newly bound
 * context. The designer also gets a button editor for InformationText that opens the format-string
 * editor and previews the converted text.
 */
using App.Schematics;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class InformationBoxItem : WidgetItem
    {
        protected MemoEdit m_instructionBox;

        /// <summary>
        /// Holds the raw format string, never the resolved text.
        /// </summary>
        string m_informationText;

        public InformationBoxItem()
            : base()
        {
        }

        [IRDisplayName("Information Text")]
        [IRCategory("Settings")]
        [IRDescription("Sets the text to display in the Information window")]
        public string InformationText
        {
            get { return m_informationText; }
            // Once the memo exists, the raw text is also copied into it.
            set
            {
                m_informationText = value;
                if (m_instructionBox != null)
                    m_instructionBox.EditValue = m_informationText;
            }
        }

        public override Control CreateControl()
        {
            m_instructionBox = new MemoEdit();

            //Unique name for control
            m_instructionBox.Name = $"Control_{UniqueNameId.ToString()}";
            m_instructionBox.EditValue = InformationText;

            m_instructionBox.EditValueChanged += m_instructionBox_EditValueChanged;
            m_instructionBox.Enter += m_instructionBox_Enter;

            // Focus puts the caret at the start with nothing selected.
            m_instructionBox.GotFocus += m_instructionBox_Focus;

            if (string.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("Information");
            }

            if (TextFont != null)
                m_instructionBox.Font = TextFont;

            if (!EditMode)
            {
                m_instructionBox.Properties.ReadOnly = true;
                // The read-only background uses the active skin's Window colour.
                Skin webSkin = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);
                m_instructionBox.Properties.AppearanceReadOnly.BackColor = webSkin.Colors["Window"];
                // Resolved with a null context, since none may be bound yet.
                m_instructionBox.EditValue = new FormatStringConverter(null, InformationText).GetValue();
            }


            return m_instructionBox;
        }

        public override void OnTextFontChanged()
        {
            base.OnTextFontChanged();
            if (m_instructionBox != null)
            {
                if (TextFont != null)
                {
                    m_instructionBox.Font = TextFont;
                }
            }
        }

        void m_instructionBox_Enter(object sender, EventArgs e)
        {
            OnGotFocus();
        }


        void m_instructionBox_Focus(object sender, EventArgs e)
        {
            ((MemoEdit)sender).Select(0, 0);
        }

        void m_instructionBox_EditValueChanged(object sender, EventArgs e)
        {
            // Programmatic EditValue writes, such as the one in the InformationText setter, raise
            // this event too. The IsEditorActive check ignores them, so the setter does not feed
            // back into itself.
            if (!EditMode || !m_instructionBox.IsEditorActive) return;
            InformationText = m_instructionBox.EditValue as string;
            // Lets the host refresh its property display after typed changes.
            OnPropertyRefresh();
        }

        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();

            // Re-resolves the stored raw text against the new context, and expects CreateControl
            // to have run.
            m_instructionBox.EditValue = new FormatStringConverter(ContextCache.CurrentContext, InformationText).GetValue();
        }

        protected override DevExpress.XtraEditors.Repository.RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            // The result is cached per property name by the base class.
            if (propertyName.Equals("InformationText"))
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
            // The edit value becomes what the format-string editor returns for the current text
            // and ContextType.
            buttonEdit.EditValue = FormatStringEditorForm.EditFormatString(textBefore, ContextType);
        }

        void Edit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                // Only the displayed text is converted, and blank values are left as they are.
                e.DisplayText = new FormatStringConverter(ContextType, e.Value.ToString()).GetValue();
            }
        }

        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.BaseEdit;
            // A value that is not a string is stored as null.
            InformationText = textEdit.EditValue as string;
        }
    }
}
