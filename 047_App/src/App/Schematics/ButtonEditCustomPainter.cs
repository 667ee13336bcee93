/*
 * Draws a button edit like a hyperlink. After the base content is painted, it draws the hyperlink
 * item's image into the image rectangle. It fills the strip between the content and the mask box
 * with the background brush, and draws text underlined in the link colour when the editor is not
 * in-place. Every step reads its layout from the ButtonEditViewInfo held in info.ViewInfo.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;

namespace App.Schematics
{
    public class ButtonEditCustomPainter : ButtonEditPainter
    {

        public ButtonEditCustomPainter() { }

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            // The image is drawn after the base content so that it sits on top of it.
            DrawButtonImage(info);
        }

        protected virtual void DrawButtonImage(ControlGraphicsInfoArgs info)
        {
            var viewInfo = info.ViewInfo as ButtonEditViewInfo;

            // No image area was laid out, so there is nothing to draw.
            if (viewInfo.ImageRect.IsEmpty){ return;}

            info.Cache.Paint.DrawImage(info.Graphics, viewInfo.HyperlinkItem.Image, 
            viewInfo.ImageRect, new Rectangle(Point.Empty,
            viewInfo.ImageRect.Size), viewInfo.Enabled);
        }

        protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info)
        {
            base.DrawTextBoxArea(info);
            var viewInfo = info.ViewInfo as ButtonEditViewInfo;
            // Skips the fill when the background is not filled, when the mask box already spans
            // the whole content, or when there is no image beside it.
            if (!viewInfo.FillBackground ||
             viewInfo.MaskBoxRect == viewInfo.ContentRect ||
             viewInfo.MaskBoxRect.IsEmpty || viewInfo.ImageRect.IsEmpty) {
             return;
             }
            // Width starts at 0 and covers the gap on whichever side the mask box leaves. For
            // example, content 0..100 with mask box 20..100 gives X=0 and width 20, and mask box
            // 0..80 gives X=80 and width 20.
            Rectangle fillRect = new Rectangle(viewInfo.ContentRect.Left,
            viewInfo.MaskBoxRect.Top, 0, viewInfo.MaskBoxRect.Height);
            if (viewInfo.MaskBoxRect.Left > viewInfo.ContentRect.Left)
            {
                fillRect.Width = viewInfo.MaskBoxRect.Left -
                 viewInfo.ContentRect.Left;
            }
            else if (viewInfo.MaskBoxRect.Right < viewInfo.ContentRect.Right) 
                {
                fillRect.Width = viewInfo.ContentRect.Right - viewInfo.MaskBoxRect.Right;
                fillRect.X = viewInfo.MaskBoxRect.Right;
            }
            if (fillRect.Width > 0)
            {
                info.Paint.FillRectangle(info.Graphics, viewInfo.PaintAppearance.GetBackBrush(info.Cache), fillRect);
            }
        }

        protected override void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds,
         string text, DevExpress.Utils.AppearanceObject appearance)
        {
            var ivi = info.ViewInfo as ButtonEditViewInfo;
            // Inside an owner editor (in-place), the default text drawing is used.
            if (ivi.OwnerEdit != null)
            {
                base.DrawString(info, bounds, text, appearance);
                return;
            }
            // A selected cell keeps its normal fore colour, and otherwise the link colour is used.
            // The font is the appearance font with underline added to its style.
            var b = info.Cache.GetSolidBrush(ivi.IsCellSelected ? appearance.ForeColor : ivi.HyperlinkItem.GetLinkColor());
            var f = DevExpress.Utils.Drawing.ResourceCache.DefaultCache.GetFont(appearance.Font, appearance.Font.Style | FontStyle.Underline);

            
            appearance.DrawString(info.Cache, text, bounds,f, b, appearance.GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }

}
