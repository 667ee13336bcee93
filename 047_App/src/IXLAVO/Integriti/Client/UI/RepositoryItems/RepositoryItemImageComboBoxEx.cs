using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using App.Schematics;
using System;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// A custom version of a DevEx ImageComboBox, which supports an ImageIndex assigned via an event handler
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemImageComboBoxEx : RepositoryItemImageComboBox
    {
        static RepositoryItemImageComboBoxEx() {
            Register();
        }

        /// <summary>
        /// A custom version of a DevEx ImageComboBox, which supports an ImageIndex assigned via an event handler
        /// </summary>
        public RepositoryItemImageComboBoxEx() : base()
        {
        }

        /// <summary>
        /// The Custom EditorName
        /// </summary>
        public override string EditorTypeName { get { return "ImageComboBoxEx"; } }

        /// <summary>
        /// Register the Editor
        /// </summary>
        public static void Register() {
            // Maps the editor name to its editor, repository item, view info and painter types so
            // grids can create this editor by name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("ImageComboBoxEx",
                typeof(ImageComboBoxEditEx), typeof(RepositoryItemImageComboBoxEx),
                typeof(ImageComboBoxEditViewInfoEx), new ImageComboBoxEditPainterEx(),
                true));
        }

        /// <summary>
        /// Assign over the event handler
        /// </summary>
        public override void Assign(RepositoryItem item) {
            // Copies the event subscription as well, so clones used by grid cells still raise
            // CustomImageIndex.
            base.Assign(item);
            RepositoryItemImageComboBoxEx rep = item as RepositoryItemImageComboBoxEx;
            if (rep == null) return;
            CustomImageIndex = rep.CustomImageIndex;
        }

        /// <summary>
        /// The event handler for assigning image indexes outside of a data loop
        /// </summary>
        public event EventHandler<ImageIndexEventArgs> CustomImageIndex;

        private void RaiseCustomImageIndex(ImageIndexEventArgs args) {
            // Copied to a local so a handler removed between the check and the call cannot leave
            // it null.
            var evt = CustomImageIndex;
            if (evt != null) evt(this, args);
        }

        /// <summary>
        /// Get the display text of the item
        /// </summary>
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue) {
            ConvertEditValueEventArgs cArgs = new ConvertEditValueEventArgs(editValue);
            // The converted value in cArgs is not used; only the raw editValue is formatted.
            RaiseFormatEditValue(cArgs);
            string displayText = string.Empty;
            if (IsNullValue(editValue)) displayText = GetNullText(format);
            else displayText = format.GetDisplayText(editValue);
            CustomDisplayTextEventArgs cdt = new CustomDisplayTextEventArgs(editValue, displayText);
            // CustomDisplayText is raised only for display formatting, not when formatting for
            // editing.
            if (format != EditFormat)
                RaiseCustomDisplayText(cdt);
            return cdt.DisplayText;
        }

        /// <summary>
        /// Get the image index for each item
        /// </summary>
        internal virtual int GetImageIndex(object editValue) {
            // Starts at -1, which is returned as-is when no handler is attached or no handler
            // changes it.
            ImageIndexEventArgs args = new ImageIndexEventArgs(editValue, -1);
            RaiseCustomImageIndex(args);

            return args.ImageIndex;
        }

        /// <summary>
        /// Ignores null reference exceptions raised while notifying of a value change
        /// </summary>
        protected override void RaiseEditValueChangedCore(EventArgs e) {
            try { base.RaiseEditValueChangedCore(e); }
            catch (NullReferenceException) { }
        }

        /// <summary>
        /// Changes the TextEditStyle value for the specified edit.
        /// </summary>
        public override TextEditStyles TextEditStyle {
            // The getter always returns the default-derived style; a value set here only triggers
            // change notifications.
            get { return GetDisableTextEditorAsDefaultValue(); }
            set {
                fTextEditStyle = value;
                OnTextEditStyleChanged();
                OnPropertiesChanged();
            }
        }
    }

    /// <summary>
    /// A standard EditBox, supporting the custom editor
    /// </summary>
    public class ImageComboBoxEditEx : ImageComboBoxEdit
    {
        /// <summary>
        /// Registering from the edit control too makes the editor name known even when only the
        /// control is created.
        /// </summary>
        static ImageComboBoxEditEx() {
            RepositoryItemImageComboBoxEx.Register();
        }

        /// <summary>
        /// A standard EditBox, supporting the custom editor
        /// </summary>
        public ImageComboBoxEditEx() : base() { }

        /// <summary>
        /// The name of the editor
        /// </summary>
        public override string EditorTypeName { get { return "ImageComboBoxEx"; } }
    }
}
