/*
 * Shows an image taken from the bound context in a zoomed, transparent picture editor.
 * ImageFieldName is a dotted property path that OnBoundContextChanged resolves on each new
 * context. A Photograph with data or a raw byte array is decoded, and any other value, an
 * unresolved path or a decode failure clears the picture. For challenge contexts the field
 * defaults to the user's photo, and the designer drop-down lists the user properties that can hold
 * an image.
 */
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class ImageItem : WidgetItem
    {
        protected DevExpress.XtraEditors.PictureEdit m_pictureEdit;

        public ImageItem() : base()
        {
        }

        /// <summary>
        /// Resolved against the current context, e.g. "Challenge.User.Photo".
        /// </summary>
        [IRDescription("Sets the Image field to display")]
        [IRDisplayName("Image Field")]
        [IRCategory("Settings")]
        public string ImageFieldName
        {
            get; set;
        }

        public override System.Windows.Forms.Control CreateControl()
        {
            // A value that is already set is kept, and the default applies only to challenge
            // contexts.
            if (string.IsNullOrWhiteSpace(ImageFieldName) && typeof(IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts.ChallengeWidgetContext).IsAssignableFrom(ContextType))
            {
                ImageFieldName = "Challenge.User.Photo";
            }

            if (string.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("Image Display");
            }
            m_pictureEdit = new DevExpress.XtraEditors.PictureEdit();
            m_pictureEdit.Name = $"Control_{UniqueNameId}";
            m_pictureEdit.Properties.Appearance.BackColor = Color.Transparent;
            m_pictureEdit.Properties.Appearance.Options.UseBackColor = true;
            // Zoom fits the image inside the control and keeps its aspect ratio.
            m_pictureEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;

            return m_pictureEdit;
        }



        protected override void OnBoundContextChanged()
        {
            // m_pictureEdit is used directly, so this expects CreateControl to have run.
            base.OnBoundContextChanged();

            if (ContextCache.CurrentContext == null)
            {
                m_pictureEdit.EditValue = null;
                return;
            }

            object editValue;
            // A path that cannot be resolved on the current context clears the picture.
            if (!ReflectionHelper.TryGetPropertyValue(ContextCache.CurrentContext, ImageFieldName, out editValue))
            {
                m_pictureEdit.EditValue = null;
                return;
            }

            byte[] imgData = null;
            // A Photograph with null ImageData matches neither branch, so imgData stays null and
            // the picture is cleared.
            if (editValue is IXLAVO.Integriti.DbObjects.Photograph && ((IXLAVO.Integriti.DbObjects.Photograph)editValue).ImageData != null)
            {
                imgData = ((IXLAVO.Integriti.DbObjects.Photograph)editValue).ImageData;
            }
            else if (editValue is Byte[])
            {
                imgData = (Byte[])editValue;
            }

            if (imgData != null)
            {
                // Bytes that are not a readable image make FromStream throw, and the picture is
                // cleared instead.
                try
                {
                    // The stream is left open, as GDI+ needs it alive for the image's lifetime.
                    m_pictureEdit.EditValue = Image.FromStream(new System.IO.MemoryStream(imgData));

                }
                catch
                {
                    m_pictureEdit.EditValue = null;
                }

            }
            else
            {
                m_pictureEdit.EditValue = null;
            }
        }

        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            if (propertyName.Equals("ImageFieldName"))
            {
                RepositoryItemComboBox repositoryItemComboBox = new RepositoryItemComboBox();
                // Suggestions are offered only for challenge contexts, and other contexts get an
                // empty list.
                if (typeof(IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts.ChallengeWidgetContext).IsAssignableFrom(ContextType))
                {
                    var properties = TypeDescriptor.GetProperties(typeof(User));

                    // Lists user properties whose type is Photograph or derives from it, as paths
                    // under Challenge.User.
                    foreach (var propertyDescriptor in properties.OfType<PropertyDescriptor>().Where(c => typeof(Photograph).IsAssignableFrom(c.PropertyType)))
                    {
                        repositoryItemComboBox.Items.Add(string.Format("Challenge.User.{0}", propertyDescriptor.Name));
                    }

                    // Custom property image data field
                    foreach (var propertyDescriptor in properties.OfType<ImagePropertyDescriptor>())
                    {
                        repositoryItemComboBox.Items.Add(string.Format("Challenge.User.{0}", propertyDescriptor.Name));
                    }
                }
                repositoryItemComboBox.EditValueChanged += reposItem_EditValueChanged;
                return repositoryItemComboBox;
            }

            return null;
        }

        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.BaseEdit;
            // A value that is not a string is stored as null.
            ImageFieldName = textEdit.EditValue as string;
        }
    }
}
