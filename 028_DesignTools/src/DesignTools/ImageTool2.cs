/*
 * Asks the user for an image file and builds a bitmap element sized to the loaded image at the
 * given location. SVG files go through frmSvgLoader.LoadFile, which yields the SVG text and a
 * bitmap. Other formats are decoded with the Bitmap constructor. Cancelling the dialog returns
 * null, and load errors are shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class ImageTool2 : PointerDragTool
    {
        public ImageTool2(DesignCanvas workspace) : this(workspace, TS.Translate("Image"), TS.Translate("Creates an image item"),
                ImageResources.Design_Image_16x16, ImageResources.Design_Image_32x32) { }
        public ImageTool2(DesignCanvas workspace, string name, string description,
            Image image, Image largeImage) :
            base(workspace, name, description, image, largeImage) { }

        protected override Element CreateElementAt(Point location)
        {
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|Bitmap Files (*.bmp)|*.bmp" +
            "|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|SVG Files (*.svg)|*.svg",
                Title = "Select an Image",
            };

            BitmapElement newImageItem = null;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string filePath = fileDialog.FileName;
                    string fileExtension = Path.GetExtension(filePath);
                    Bitmap bitmap = null;

                    newImageItem = new BitmapElement();
                    // The extension test ignores case, so ".SVG" also takes this branch.
                    if (String.Equals(fileExtension, ".svg", StringComparison.OrdinalIgnoreCase))
                    {
                        var result = frmSvgLoader.LoadFile(filePath);
                        if (!string.IsNullOrEmpty(result.Item1) && result.Item2 != null)
                        {
                            // An SVG needing both its text and its bitmap is stored as a
                            // BackgroundBitmapElement that carries the SVG text as well as the
                            // bitmap.
                            newImageItem = new BackgroundBitmapElement();
                            newImageItem.SvgXML = result.Item1;
                            bitmap = result.Item2;
                        }
                    }
                    else
                        bitmap = new Bitmap(fileDialog.FileName);

                    if (bitmap != null)
                    {
                        // The element takes the bitmap's pixel width and height.
                        newImageItem.Width = bitmap.Width;
                        newImageItem.Height = bitmap.Height;
                        newImageItem.Location = location;
                        newImageItem.Bitmap = bitmap;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(TS.Translate("Error occured when loading the selected image\n\n{0}"), ex.Message));
                }
            }

            // The dialog is disposed whether or not a file was chosen or loaded.
            fileDialog.Dispose();
            fileDialog = null;

            return newImageItem;
        }
    }
}
