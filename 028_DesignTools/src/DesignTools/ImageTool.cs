/*
 * Image tool: it works in position mode, and CreateElement asks the user for an image file. The
 * file is loaded either as SVG text or as a Bitmap and wrapped in a bitmap element placed at the
 * collected points, with the file's aspect ratio setting the height from the chosen width. A
 * cancelled dialog or an SVG with no usable size returns null at once. A load failure is logged,
 * reported to the user and also ends in null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace DesignTools
{
    public class ImageTool : ElementTool
    {
        public ImageTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Image"), TS.Translate("Creates an image item"), ImageResources.Design_Image_16x16, ImageResources.Design_Image_32x32)
        {
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddBitmap; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PositionMode);

        }


        protected override Element CreateElement()
        {
            string filepath;
            string ext;

            // The dialog is disposed as soon as the path and extension have been read. Cancelling
            // returns null before any file is opened.
            using (var f = new OpenFileDialog())
            {
                f.Filter = @"Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|Bitmap Files (*.bmp)" +
                                @"|*.bmp|JPEG Files (*.jpg)" + @"|*.jpg|GIF Files (*.gif)" + @"|*.gif|PNG Files (*.png)" +
                                @"|*.png|SVG Files (*.svg)|*.svg";

                f.Title = @"Select an Image";
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                filepath = f.FileName;
                ext = Path.GetExtension(filepath);
            }


            BitmapElement element = null;

            try
            {

                string svgXml = "";
                double sizeX, sizeY;
                Bitmap bmp = null;

                // The extension check ignores case, so .SVG and .svg both take the SVG branch;
                // every other extension is handed to Bitmap.
                if (string.Equals(ext, ".svg", StringComparison.OrdinalIgnoreCase))
                {
                    svgXml = File.ReadAllText(filepath);
                    var vec = IXLAVO.Integriti.VectorGraphics.frmSvgLoader.GetSVGSize(svgXml);
                    // A null size, or a zero width or height, gives no element. The zero check
                    // also keeps the later sizeY / sizeX from dividing by zero.
                    if (vec == null || vec.X == 0 || vec.Y == 0)
                    {
                        return null;
                    }
                    sizeX = vec.X;
                    sizeY = vec.Y;
                }
                else
                {
                    // If the Bitmap constructor cannot read the file it throws, and control goes
                    // to the catch below.
                    bmp = new Bitmap(filepath);
                    sizeX = bmp.Width;
                    sizeY = bmp.Height;
                }

                element = new BitmapElement();
                // Only one source is set on the element: the loaded bitmap, or else the non-empty
                // SVG text.
                if (bmp != null)
                {
                    element.Bitmap = bmp;
                }
                else if (!string.IsNullOrEmpty(svgXml))
                {
                    element.SvgXML = svgXml;
                }

                PointF[] p = points.ToArray();

                element.VecPosition.Set(p[0].X, p[0].Y);
                
                if (p.Length > 1)
                {
                    // The height follows the image's aspect ratio, and the second point's Y is
                    // ignored. A 200 by 100 image dragged to a width of 50 gets 50 by 25. With
                    // only one point the element keeps its default size.
                    element.VecSize.Set(p[1].X, p[1].X * (sizeY / sizeX));
                }
                element.Width = 1;
                element.Height = 1;

            }
            catch (Exception exc)
            {
                // An element that was only partly set up is disposed and cleared, so the method
                // returns null instead.
                if (element != null)
                {
                    element.Dispose();
                    element = null;
                }

                // The full exception goes to the log at error level, while the user sees only a
                // general translated message.
                Log.WriteException(LogLevel.Error, exc, "Unable to load bitmap.");
                MessageBox.Show(TS.Translate("Unable to load the selected image. Please see the log file for more information."));

            }

            // Execution gets here on success, or after the catch has left element null.
            return element;

        }





    }
}
