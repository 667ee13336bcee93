using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Layout of the entity link popup editor (RepositoryItemIRHyperlinkPopupContainerEdit): the link
    /// layout of ButtonEditViewInfo, with the icon of the value's entity type.
    /// </summary>
    public class IRHyperlinkPopupContainerEditViewInfo : ButtonEditViewInfo
    {
        private int imageIndex = -1;

        public IRHyperlinkPopupContainerEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public RepositoryItemIRHyperlinkPopupContainerEdit EditItem => Item as RepositoryItemIRHyperlinkPopupContainerEdit;

        public override int ImageIndex => imageIndex;

        public override Size ImageSize => imageIndex < 0 ? Size.Empty : ImageCollection.GetImageListSize(EditItem.SmallImages, null);

        protected override void OnEditValueChanged()
        {
            imageIndex = EditItem?.GetImageIndex(EditValue) ?? -1;
            base.OnEditValueChanged();
        }

        /// <summary>Without an item image, the text box makes room for the entity icon at its start when the icon fits.</summary>
        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            if (!ImageRect.IsEmpty || ImageSize.IsEmpty || MaskBoxRect.IsEmpty || ImageSize.Width + HorzImageIndent > MaskBoxRect.Width)
                return;
            fMaskBoxRect.X += ImageSize.Width + HorzImageIndent;
            fMaskBoxRect.Width -= ImageSize.Width + HorzImageIndent;
        }
    }

    /// <summary>
    /// Paints the entity link popup editor: the link text of ButtonEditCustomPainter, then the
    /// entity type's icon at the start of the content.
    /// </summary>
    public class IRHyperlinkPopupContainerEditPainter : ButtonEditCustomPainter
    {
        protected override void DrawButtonImage(ControlGraphicsInfoArgs info)
        {
            base.DrawButtonImage(info);
            var viewInfo = info.ViewInfo as IRHyperlinkPopupContainerEditViewInfo;
            if (viewInfo == null || viewInfo.ImageIndex < 0 || viewInfo.ImageSize.IsEmpty || !viewInfo.ImageRect.IsEmpty)
                return;
            var bounds = new Rectangle(viewInfo.ContentRect.Left, viewInfo.ContentRect.Top + (viewInfo.ContentRect.Height - viewInfo.ImageSize.Height) / 2, viewInfo.ImageSize.Width, viewInfo.ImageSize.Height);
            info.Cache.Paint.DrawImage(info.Cache, viewInfo.EditItem.SmallImages, viewInfo.ImageIndex, bounds, viewInfo.Enabled);
        }
    }
}
