/*
 * Paints a faded SVG image and a title/subtitle badge into the background of a DevExpress grid by
 * building a bitmap the size of the grid's client area. SetWatermark stores the image and renders
 * the badge. UpdateBackground then composes both and assigns the result as the grid control's
 * BackgroundImage. Grid resizes and row-count changes rebuild the bitmap, so the watermark keeps
 * its place as rows are added or the control is resized. Disposing releases the blending component
 * and the badge image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;

namespace App.Schematics {
	public class WatermarkPainter : IDisposable {
		private XtraGridBlending blending;

		private SvgBitmap svgBitmap;

		private GridView gridView;

		private ContentAlignment imageAlignment;

		private Image textImage;

		private ContentAlignment textAlignment;

		private double sizeFactor;

		private string watermarkText;

		private bool disposed;

		/// <summary>
		/// Subscribes to the grid's Resize and RowCountChanged events so that every later size or
		/// row change recomposes the background. Stretch layout makes the client-sized bitmap fill
		/// the control.
		/// </summary>
		public WatermarkPainter(GridView gridView, double sizeFactor = 0.25, ContentAlignment imageAlignment = ContentAlignment.BottomRight, ContentAlignment textAlignment = ContentAlignment.BottomLeft) {
			this.gridView = gridView;
			this.gridView.OptionsBehavior.AllowGroupExpandAnimation = DefaultBoolean.False;
			blending = new XtraGridBlending();
			blending.GridControl = this.gridView.GridControl;
			this.sizeFactor = sizeFactor;
			this.gridView.GridControl.BackgroundImageLayout = ImageLayout.Stretch;
			this.imageAlignment = imageAlignment;
			this.textAlignment = textAlignment;
			this.gridView.GridControl.Resize+=OnGridResize;
			this.gridView.RowCountChanged+=OnRowCountChanged;
		}

		/// <summary>
		/// When the image is null and both strings are blank, the watermark is removed instead of
		/// rendered. Otherwise each part that is present is rebuilt. The badge uses the skin's
		/// ControlText colour on the grid's back colour.
		/// </summary>
		public void SetWatermark(SvgImage image, string title, string subtitle) {
			watermarkText = title;
			if (image==null && string.IsNullOrWhiteSpace(title) && string.IsNullOrWhiteSpace(subtitle)) {
				ClearWatermark();
				return;
			}

			if (image!=null) {
				svgBitmap = new SvgBitmap(image);
			}

			if (!string.IsNullOrWhiteSpace(title) || !string.IsNullOrWhiteSpace(subtitle)) {
				textImage = ActionHelpers.CreateCircleBadgeImage(title, subtitle, CommonSkins.GetSkin(UserLookAndFeel.Default).Colors["ControlText"], gridView.GridControl.BackColor, 0);
			}

			UpdateBackground();
		}
		
		/// <summary>
		/// Drops both sources and the current background so UpdateBackground has nothing left to
		/// draw.
		/// </summary>
		private void ClearWatermark() {
			svgBitmap = null;
			textImage?.Dispose();
			textImage = null;
			gridView.GridControl.BackgroundImage?.Dispose();
			gridView.GridControl.BackgroundImage = null;
		}

		private void OnRowCountChanged(object sender, System.EventArgs e) {
			UpdateBackground();
		}

		private void OnGridResize(object sender, System.EventArgs e) {
			UpdateBackground();
		}

		/// <summary>
		/// The image side is the smaller client dimension times sizeFactor. For example, an 800x600
		/// client with factor 0.25 gives a 150-pixel square on an 801x601 bitmap.
		/// </summary>
		private void UpdateBackground() {
			if (svgBitmap==null && textImage==null) {
				gridView.GridControl.BackgroundImage?.Dispose();
				gridView.GridControl.BackgroundImage = null;
				return;
			}

			GridViewInfo viewInfo = gridView.GetViewInfo() as GridViewInfo;
			int size = (int)(Math.Min(viewInfo.ViewRects.Client.Width, viewInfo.ViewRects.Client.Height) * sizeFactor);
			Bitmap bitmap = new Bitmap(viewInfo.ViewRects.Client.Width + 1, viewInfo.ViewRects.Client.Height + 1);
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				ColorMatrix matrix = new ColorMatrix();
				// Scales each pixel's alpha to 40%, so both image and badge appear faded.
				matrix.Matrix33 = 0.4f;
				ImageAttributes attributes = new ImageAttributes();
				attributes.SetColorMatrix(matrix);
				if (svgBitmap!=null) {
					Point location = CalcLocation(size, size, viewInfo, imageAlignment);
					using (Image rendered = svgBitmap.Render(new Size(size, size), SvgPaletteHelper.GetSvgPalette(UserLookAndFeel.Default, ObjectState.Normal), DefaultBoolean.Default, DefaultBoolean.Default)) {
						graphics.DrawImage(rendered, new Rectangle(location.X, location.Y, size, size), 0, 0, size, size, GraphicsUnit.Pixel, attributes);
					}
				}

				if (textImage!=null) {
					// The badge is drawn only when it fits beside the image horizontally and the
					// free space below the rows is at least the image size. With a 600-pixel
					// client whose rows use 500 pixels, only 100 pixels remain, which is less than
					// 150, so the badge is skipped.
					if (textImage.Width + size < viewInfo.ViewRects.Client.Width) {
						int viewHeight = ((BaseViewInfo)viewInfo).CalcRealViewHeight(viewInfo.ViewRects.Client, true);
						if (size <= viewInfo.ViewRects.Client.Height - viewHeight) {
							Point textLocation = CalcLocation(textImage.Width, textImage.Height, viewInfo, textAlignment);
							graphics.DrawImage(textImage, new Rectangle(textLocation.X, textLocation.Y, textImage.Width, textImage.Height), 0, 0, textImage.Width, textImage.Height, GraphicsUnit.Pixel, attributes);
						}
					}
				}

				graphics.Save();
			}

			// The new bitmap is assigned before the old one is disposed, so the control never
			// holds a disposed image.
			Image previous = gridView.GridControl.BackgroundImage;
			gridView.GridControl.BackgroundImage = bitmap;
			previous?.Dispose();
		}

		/// <summary>
		/// Computes the top-left point for the given alignment inside the rows area. Left
		/// alignments start after the row indicator. Right alignments keep a 50-pixel margin and
		/// bottom alignments a 20-pixel margin. For example, BottomRight with rows.Right 780,
		/// rows.Bottom 590 and a 150-pixel square gives (580, 420).
		/// </summary>
		private Point CalcLocation(int width, int height, GridViewInfo viewInfo, ContentAlignment alignment) {
			Point location = Point.Empty;
			Rectangle rows = viewInfo.ViewRects.Rows;
			int indicatorWidth = viewInfo.ViewRects.IndicatorWidth;
			int rightMargin = 50;
			int bottomMargin = 20;
			switch (alignment) {
				case ContentAlignment.BottomCenter:
					location.Offset(rows.Width / 2 - width / 2, rows.Bottom - height - bottomMargin);
					break;
				case ContentAlignment.BottomLeft:
					location.Offset(indicatorWidth, rows.Bottom - height - bottomMargin);
					break;
				case ContentAlignment.BottomRight:
					location.Offset(rows.Right - width - rightMargin, rows.Bottom - height - bottomMargin);
					break;
				case ContentAlignment.MiddleCenter:
					location.Offset(rows.Width / 2 - width / 2, rows.Height / 2 - height / 2);
					break;
				case ContentAlignment.MiddleLeft:
					location.Offset(indicatorWidth, rows.Height / 2 - height / 2);
					break;
				case ContentAlignment.MiddleRight:
					location.Offset(rows.Width - width - rightMargin, rows.Height / 2 - height / 2);
					break;
				case ContentAlignment.TopCenter:
					location.Offset(rows.Width / 2 - width / 2, rows.Top);
					break;
				case ContentAlignment.TopLeft:
					location.Offset(indicatorWidth, rows.Top);
					break;
				case ContentAlignment.TopRight:
					location.Offset(rows.Right - width - rightMargin, rows.Top);
					break;
				}

			return location;
		}

		public void Dispose() {
			DisposeResources(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// The disposed flag makes repeated calls do nothing. Managed parts are released only when
		/// called from Dispose.
		/// </summary>
		protected virtual void DisposeResources(bool disposing) {
			if (disposed)
				return;
			if (disposing) {
				if (blending != null) {
					blending.Dispose();
					blending = null;
				}

				if (textImage != null) {
					textImage.Dispose();
					textImage = null;
				}
			}

			disposed = true;
		}
		}
}
