/*
 * Produces the photograph image for a photo ID card and sends it through OnElementFormatUpdate.
 * With no context it draws a gray 300×400 placeholder labelled with PropertyName. With a context
 * it reads the named property by reflection, accepts a Photograph's ImageData or a raw byte array,
 * decodes it and caches the bitmap. Assigning a new context clears the cache, so the next update
 * reloads the photo.
 */
using System;
using System.Xml.Serialization;

using App.Schematics;
using DesignTools;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Util;
using System.Drawing;
using IXLAVO.Integriti.DbObjects;
using System.IO;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements
{
    public class PhotoIDPhotographDetails : PhotoIDElementDetails
    {
        private Bitmap m_cachedImage;

        public PhotoIDPhotographDetails() : base()
        {
        }

        public string PropertyName { get; set; }

        public override void RequestUpdate()
        {
            ImageFormatArgs message = new ImageFormatArgs();

            if (Context == null)
            {
                message.DisplayImage = CreatePlaceholderImage();
            }
            else
            {
                message.DisplayImage = ProcessPhotoProperty();
                if(message.DisplayImage == null)
                {
                    // A 1×1 bitmap is sent when the property is missing or can't be decoded, so
                    // the message never carries a null image.
                    message.DisplayImage = new Bitmap(1, 1);
                }
            }

            OnElementFormatUpdate(message);
        }

        private Bitmap CreatePlaceholderImage()
        {
            Bitmap image = new Bitmap(300, 400);

            using (Graphics gfx = Graphics.FromImage(image))
            {
                Rectangle rect = new Rectangle(new Point(0, 0), image.Size);

                gfx.FillRectangle(new SolidBrush(Color.Gray), rect);

                if (!string.IsNullOrEmpty(PropertyName))
                {
                    // Scale text to fit image
                    Font font = new Font(FontFamily.GenericSansSerif, 20);
                    SizeF textSize = gfx.MeasureString(PropertyName, font);
                    // Takes the factor that fits the text in both dimensions. For example, text
                    // measuring 600×40 at 20pt gives min(300/600, 400/40) = 0.5, so the font
                    // becomes 10pt.
                    float scale = Math.Min(image.Width / textSize.Width, image.Height / textSize.Height);
                    font = new Font(font.FontFamily, font.SizeInPoints * scale, font.Style, GraphicsUnit.Point, font.GdiCharSet, font.GdiVerticalFont);

                    StringFormat format = new StringFormat();
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    gfx.DrawString(PropertyName, font, new SolidBrush(Color.Black), rect, format);
                }
            }

            return image;
        }

        private Bitmap ProcessPhotoProperty()
        {
            // Loads only on first use after a context change. A failed load leaves the cache null,
            // so loading is tried again on every update.
            if(m_cachedImage == null)
            {
                PrepareImageCache();
            }

            if(m_cachedImage != null)
            {
                return m_cachedImage;
            }

            return null;
        }

        private void PrepareImageCache()
        {
            object propertyValue;

            if (!ReflectionHelper.TryGetPropertyValue(Context, PropertyName, out propertyValue))
            {
                m_cachedImage = null;
                return;
            }

            byte[] imageBytes = null;

            // A Photograph with null ImageData falls through to the byte[] check and ends with no
            // image.
            if (propertyValue is Photograph && ((Photograph)propertyValue).ImageData != null)
            {
                imageBytes = ((Photograph)propertyValue).ImageData;
            }
            else if (propertyValue is byte[])
            {
                imageBytes = (byte[])propertyValue;
            }

            if (imageBytes != null)
            {
                try
                {
                    using (var ms = new MemoryStream(imageBytes))
                    using (var img = Image.FromStream(ms))
                    {
                        // Copied into a new Bitmap because the decoded image depends on the
                        // stream, which is disposed at the end of the using block. Non-bitmap
                        // formats such as metafiles give null.
                        m_cachedImage = img is Bitmap ? new Bitmap(img) : null;
                    }
                }
                catch { }
            }
            else
            {
                m_cachedImage = null;
            }
        }

        protected override void OnContextChanged()
        {
            base.OnContextChanged();

            if(m_cachedImage != null)
            {
                m_cachedImage = null;
            }
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }
}
