/*
 * Shows a block of HTML-formatted text whose {…} placeholders are filled from the current widget
 * context. Each setter applies its value to the label only after CreateControl has built it.
 * CreateControl also supplies a default template for challenge or alert contexts when none is set.
 * Outside edit mode, the text is formatted at creation with no context and again on each context
 * change with the current context. At design time, InformationText gets a button editor that opens
 * the format-string editor and previews the text against the context type.
 */
using System;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class InformationDisplayItem : WidgetItem
    {
        /// <summary>
        /// The raw template is kept unformatted so it can be evaluated again on each context
        /// change.
        /// </summary>
        private string m_informationText;
        private VertAlignment m_verticalAlign;
        private HorzAlignment m_horizontalAlign;
        protected LabelControl m_displayBox;

        public InformationDisplayItem()
        {
        }

        [IRDisplayName("Information Text"), IRCategory("Settings"), IRDescription("Sets the text to display in the Information window")]
        public string InformationText
        {
            get => m_informationText;
            set
            {
                m_informationText = value;
                // Before CreateControl runs, the value is only stored; CreateControl applies it
                // later.
                if (m_displayBox != null)
                    m_displayBox.Text = m_informationText;
            }
        }

        [IRDisplayName("Vertical Alignment"), IRDescription("Sets the Vertical alignment of the display text"), IRCategory("Settings")]
        public VertAlignment VerticalAlignment
        {
            get => m_verticalAlign;
            set
            {
                m_verticalAlign = value;
                if (m_displayBox != null)
                    m_displayBox.Appearance.TextOptions.VAlignment = m_verticalAlign;
            }
        }

        [IRDisplayName("Horizontal Alignment"), IRDescription("Sets the Horizontal alignment of the display text"), IRCategory("Settings")]
        public HorzAlignment HorizontalAlignment
        {
            get => m_horizontalAlign;
            set
            {
                m_horizontalAlign = value;
                if (m_displayBox != null)
                    m_displayBox.Appearance.TextOptions.HAlignment = m_horizontalAlign;
            }
        }

        public override Control CreateControl()
        {
            // Default templates apply only when the text is empty or whitespace. Because challenge
            // is checked first, a context type assignable to both gets the challenge template.
            if (string.IsNullOrWhiteSpace(InformationText))
            {
                if (typeof(ChallengeWidgetContext).IsAssignableFrom(ContextType))
                    InformationText =
                        "<size=20><b>Challenge to Process:</b></size>\r\n<size=15><b>User:</b> {Challenge.User.Name}\r\n<b>Door:</b> {Challenge.Door.Name}\r\n<b>Status:</b> {Challenge.Status}\r\n<color=red>{Challenge.RandomMessageDisplay}</color></size>";
                else if (typeof(AlertWidgetContext).IsAssignableFrom(ContextType))
                    InformationText = "<size=20><b>New Alert:</b></size>\r\n<size=15><b>Message:</b> {Alert.Message}</size>";
            }

            m_displayBox = new LabelControl();
            // The templates use tags such as <size>, <b> and <color>, which are rendered only when
            // HTML strings are enabled.
            m_displayBox.AllowHtmlString = true;
            // Vertical auto-size combined with word wrap lets the label grow in height to fit
            // wrapped text.
            m_displayBox.AutoSizeMode = LabelAutoSizeMode.Vertical;
            m_displayBox.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            m_displayBox.Appearance.TextOptions.HAlignment = this.HorizontalAlignment;
            m_displayBox.Appearance.TextOptions.VAlignment = this.VerticalAlignment;
            m_displayBox.Name = string.Format("Control_{0}", this.UniqueNameId.ToString());
            m_displayBox.Text = this.InformationText;
            m_displayBox.Click += m_displayBox_Click;
            // In edit mode the raw template is shown with its placeholders. At run time the
            // placeholders are resolved, here with a null context until a context is bound.
            if (!EditMode)
                m_displayBox.Text = new FormatStringConverter(null, this.InformationText).GetValue();
            if (TextFont != null)
                m_displayBox.Font = TextFont;
            return m_displayBox;
        }

        public override void OnTextFontChanged()
        {
            base.OnTextFontChanged();
            if (m_displayBox != null && TextFont != null)
                m_displayBox.Font = TextFont;
        }

        public override void ResetLayoutItemData()
        {
            base.ResetLayoutItemData();
            // The label fills its layout cell with no caption, under custom size constraints.
            this.LayoutItem.TextVisible = false;
            this.LayoutItem.FillControlToClientArea = true;
            this.LayoutItem.TrimClientAreaToControl = false;

            this.LayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        }

        void m_displayBox_Click(object sender, EventArgs e)
        {
            this.OnGotFocus();
        }

        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();
            // The text is formatted from the stored template every time, so an earlier
            // substitution never carries into a later one.
            m_displayBox.Text = new FormatStringConverter(ContextCache.CurrentContext, InformationText).GetValue();
        }

        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            if (propertyName.Equals("InformationText"))
            {
                var reposItem = new RepositoryItemButtonEdit();
                reposItem.EditValueChanged += reposItem_EditValueChanged;
                reposItem.ButtonPressed += reposItem_ButtonPressed;
                reposItem.CustomDisplayText += Edit_CustomDisplayText;
                return reposItem;
            }
            return null;
        }

        void reposItem_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit buttonEdit = (ButtonEdit)sender;
            string editValue = buttonEdit.EditValue as string;
            // Opens the editor with the current template and the context type, so placeholders can
            // be chosen for that type; the result replaces the edit value.
            buttonEdit.EditValue = FormatStringEditorForm.EditFormatString(editValue, ContextType);
        }

        void Edit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Empty or whitespace values keep the default display. Other values show a preview
            // resolved against the context type rather than a live context.
            if (e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                e.DisplayText = new FormatStringConverter(ContextType, e.Value.ToString()).GetValue();
            }
        }
        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var txtedit = sender as BaseEdit;
            // Writing back through InformationText also updates the label if it exists.
            InformationText = txtedit.EditValue as string;
        }
    }
}
