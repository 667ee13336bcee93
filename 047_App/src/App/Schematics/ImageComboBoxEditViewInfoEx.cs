/*
 * Computes an image combo's image index and display text on each value change. A matching list
 * item supplies both when one exists. Otherwise they come from the RepositoryItemImageComboBoxEx,
 * whose GetImageIndex asks event handlers and whose GetDisplayText formats the value. ImageIndex
 * returns the cached result.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using IXLAVO.Integriti.Client.UI.RepositoryItems;

namespace App.Schematics
{
    /// <summary>
    /// Custom View Info for ComboBox
    /// </summary>
    public class ImageComboBoxEditViewInfoEx : ImageComboBoxEditViewInfo {
        /// <summary>
        /// -1 means no image until the first value change sets it.
        /// </summary>
        private int imageIndex = -1;

        public ImageComboBoxEditViewInfoEx(RepositoryItem item) : base(item) { }

        protected override void OnEditValueChanged() {
            var item = Item.Items.GetItem(EditValue);
            if (item != null) {
                imageIndex = item.ImageIndex;
                fDisplayText = item.Description;
                return;
            }
            // No list item matches, so this cast requires the repository item to be a
            // RepositoryItemImageComboBoxEx.
            imageIndex = ((RepositoryItemImageComboBoxEx)Item).GetImageIndex(EditValue);
            fDisplayText = ((RepositoryItem)Item).GetDisplayText(EditValue);
        }

        /// <summary>Gets the image index for the edit's value.
        /// </summary>
        public override int ImageIndex {
            get { return imageIndex; }
        }
    }

    /// <summary>
    /// Custom Editor Painter
    /// </summary>
    public class ImageComboBoxEditPainterEx : DevExpress.XtraEditors.Drawing.ImageComboBoxEditPainter {
        public ImageComboBoxEditPainterEx() : base() { }
    }
}
