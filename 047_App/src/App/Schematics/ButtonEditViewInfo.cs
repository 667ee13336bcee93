/*
 * Provides layout, sizing, cursor and default appearance for an editor whose settings come from
 * RepositoryItemHyperlinkPopupContainerEdit, optionally placing an image beside the text area or
 * in place of it. CalcContentRect shrinks or empties the mask box rectangle and stores the image
 * bounds in imageRect. Offset moves imageRect, Clear resets it, and CanFastRecalcViewInfo checks
 * it against the item's current image. The default appearance gives the text the resolved link
 * color and an underlined font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using IRIntegritiClientUIRepositoryItems = IXLAVO.Integriti.Client.UI.RepositoryItems;

namespace App.Schematics
{
	public class ButtonEditViewInfo : DevExpress.XtraEditors.ViewInfo.PopupContainerEditViewInfo
	{
		public ButtonEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item)
			: base(item)
		{
		}

		public override Cursor GetMouseCursor(Point point)
		{
			// Standalone editors show the hand only over MaskBoxRect; in-place editors show it
			// over the whole ContentRect.
			if(!MaskBoxRect.IsEmpty || HyperlinkItem.ImageAlignment == HorzAlignment.Center)
			{
				if(this.InplaceType == DevExpress.XtraEditors.Controls.InplaceType.Standalone)
				{
					if(MaskBoxRect.Contains(point))
						return Cursors.Hand;
				}
				else if(ContentRect.Contains(point))
					return Cursors.Hand;
			}
			return base.GetMouseCursor(point);
		}
		protected override System.Drawing.Size CalcContentSize(Graphics g)
		{
			Size size = base.CalcContentSize(g);
			// With an image, the base size grows to hold it plus padding on both sides, e.g. base
			// 80x14 with a 16x16 image gives max(80, 16+24)=80 by max(14, 16+2)=18. A centered
			// image replaces the text, so its own size is used.
			if(HyperlinkItem.Image == null)
				return size;
			if(HyperlinkItem.ImageAlignment == HorzAlignment.Center)
				return HyperlinkItem.Image.Size;
			return new Size(Math.Max(size.Width, HyperlinkItem.Image.Size.Width + 2 * ImageHorizontalPadding), Math.Max(size.Height,
				HyperlinkItem.Image.Size.Height + 2 * ImageVerticalPadding));
		}

		public override void Offset(int x, int y)
		{
			base.Offset(x, y);
			// imageRect is this class's own field, so it must be moved here to stay aligned with
			// the rectangles the base offsets.
			if (!ImageRect.IsEmpty)
				imageRect.Offset(x, y);
		}
		protected override void CalcContentRect(Rectangle bounds)
		{
			base.CalcContentRect(bounds);
			// When the text editor is hidden no image layout is done, and imageRect keeps its last
			// value or stays empty after Clear.
			if(((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)HyperlinkItem).TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor)
				return;
			if(HyperlinkItem.ImageAlignment == HorzAlignment.Center && HyperlinkItem.Image != null)
			{
				// A centered image takes the whole content area, and the emptied mask box leaves
				// no room for text.
				imageRect = CalcImageRect(ContentRect, HyperlinkItem.ImageAlignment);
				fMaskBoxRect = Rectangle.Empty;
			}
			else if(HyperlinkItem.Image != null && 
				HyperlinkItem.Image.Size.Width + ImageHorizontalPadding <= ContentRect.Width)
			{
				fMaskBoxRect.Width -= HyperlinkItem.Image.Size.Width + ImageHorizontalPadding;
				if(HyperlinkItem.ImageAlignment == HorzAlignment.Far)
				{
					// The image strip starts one padding to the right of the shrunk mask box.
					imageRect = CalcImageRect(new Rectangle(MaskBoxRect.Right + ImageHorizontalPadding,
						ContentRect.Top, HyperlinkItem.Image.Size.Width, ContentRect.Height), 
						HyperlinkItem.ImageAlignment);
				}
				else
				{
					// Near
					fMaskBoxRect.X += HyperlinkItem.Image.Size.Width + ImageHorizontalPadding;
					// Near alignment shifts the mask box right by image width plus padding and
					// puts the image strip at the content's left edge.
					imageRect = CalcImageRect(new Rectangle(ContentRect.Location,
						new Size(HyperlinkItem.Image.Size.Width, ContentRect.Height)), HyperlinkItem.ImageAlignment);
				}
			}
		}
		protected override bool CanFastRecalcViewInfo(Rectangle bounds, Point mousePosition)
		{
			if(base.CanFastRecalcViewInfo(bounds, mousePosition))
			{
				// A fast recalculation is allowed only if the stored imageRect matches the image
				// state: no image and an empty rect, or an image with a laid-out rect.
				if(HyperlinkItem.Image == null || ImageRect.Size.IsEmpty)
				{
					if(HyperlinkItem.Image == null)
						return ImageRect.Size.IsEmpty;
					return false;
				}
				return true;
			}
			return false;
		}
		Rectangle imageRect;
		/// <summary>
		/// Places the image inside area by the paint appearance's vertical text alignment. Center
		/// or Default centers it on both axes, e.g. 16x16 in 40x20 gives offsets 12 and 2. Bottom
		/// puts it at the bottom, centered or right-aligned. Top keeps it at the top, left-aligned
		/// unless alignment is Center.
		/// </summary>
		private Rectangle CalcImageRect(Rectangle area, HorzAlignment alignment)
		{
            if(HyperlinkItem.Image == null)
				return Rectangle.Empty;
			int left = 0, top = 0;

            switch (this.PaintAppearance.GetTextOptions().VAlignment)
            {
                case VertAlignment.Center:
                case VertAlignment.Default:
					left = (area.Width - HyperlinkItem.Image.Size.Width) / 2;
					top = (area.Height - HyperlinkItem.Image.Size.Height) / 2;
                    break;
                case VertAlignment.Bottom:
                    left = alignment == HorzAlignment.Center ? 
                        (area.Width - HyperlinkItem.Image.Size.Width) / 2 : 
                        (area.Width - HyperlinkItem.Image.Size.Width);
					top = area.Height - HyperlinkItem.Image.Size.Height;
                    break;
                case VertAlignment.Top:
					if (alignment == HorzAlignment.Center)
						left = (area.Width - HyperlinkItem.Image.Size.Width) / 2;
                    break;
            }
			return new Rectangle(area.Left + left, area.Top + top, 
				HyperlinkItem.Image.Size.Width, HyperlinkItem.Image.Size.Height);
		}
		public override void Clear()
		{
			base.Clear();
			imageRect = Rectangle.Empty;
		}
		/// <summary>
		/// Gets the corresponding hyperlink popup container edit repository item
		/// </summary>
		public IRIntegritiClientUIRepositoryItems.RepositoryItemHyperlinkPopupContainerEdit HyperlinkItem
		{
            get { return Item as IRIntegritiClientUIRepositoryItems.RepositoryItemHyperlinkPopupContainerEdit; }
		}
		public virtual int ImageHorizontalPadding
		{
			get
			{
				return 12;
			}
		}
		public virtual int ImageVerticalPadding
		{
			get
			{
				return 1;
			}
		}

		public Rectangle ImageRect
		{
			get
			{
				return imageRect;
			}
		}
		protected override AppearanceDefault CreateDefaultAppearance()
		{
			// Hyperlink Font always has an underline
			AppearanceDefault result = base.CreateDefaultAppearance();
			// Link color from GetLinkColor, and the item's font with Underline added to its
			// existing style.
			result.ForeColor = this.HyperlinkItem.GetLinkColor();
			result.Font = ResourceCache.DefaultCache.GetFont(this.HyperlinkItem.Appearance.Font,
				this.HyperlinkItem.Appearance.Font.Style | FontStyle.Underline);
			return result;
		}
		public override void UpdatePaintAppearance()
		{
			base.UpdatePaintAppearance();
		}
		public virtual Color GetDisplayForeColor()
		{
			// Uses the default appearance's link color when no explicit fore color is set.
			if(Appearance.GetForeColor() == Color.Empty)
				return DefaultAppearance.ForeColor;
			return Appearance.GetForeColor();
		}
		internal bool IsNullValuePromptShown()
		{
			return this.IsShowNullValuePrompt();
		}
	}
}
