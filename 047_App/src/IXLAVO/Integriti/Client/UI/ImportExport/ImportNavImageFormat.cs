using IXLAVO.Util.Translation;
using System.Drawing;
namespace IXLAVO.Integriti.Client.UI.ImportExport
{
    /// <summary>
    /// Format settings for a navigation entry image: the bitmap, its opacity and its scale. The
    /// bitmap is excluded from XML serialization, so only opacity and scale survive a serialize
    /// round trip.
    /// </summary>
    public class ImportNavImageFormat : App.Schematics.FormatBase, IXLAVO.Util.IImageDisplay
    {
        /// <summary>
        /// Underlying bitmap for the image.
        /// </summary>
        private Bitmap m_displayImage;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ImportNavImageFormat() : base()
        {
        }

        /// <summary>
        /// Gets and sets the image to use. Ensure any overlays are the same dimensions of the bitmap.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Display Image"),
            IXLAVO.Util.Translation.IRDescription("Image to use. Ensure the size of images and any overlays used are the same."),
            IXLAVO.Util.Translation.IRCategory("Format Settings"),
            System.Xml.Serialization.XmlIgnore]
        public Bitmap DisplayImage
        {
            get { return m_displayImage; }
            // Assigning a different bitmap disposes the previous one, so this instance owns the
            // bitmap it holds; callers must not keep using an image after replacing it. Assigning
            // the same reference again is a no-op and does not dispose it.
            set { if (m_displayImage != value) { if (m_displayImage != null) { m_displayImage.Dispose(); } m_displayImage = value; } }
        }

        /// <summary>
        /// Gets and sets the opacity of the image.
        /// </summary>
        [IXLAVO.Util.Translation.IRCategory("Format Settings"),
            IXLAVO.Util.Translation.IRDescription("Sets the opacity of the image."),
            IXLAVO.Util.Translation.IRDisplayName("Opacity")]
        public int Opacity { get; set; }

        /// <summary>
        /// Gets and sets the scale of the image.
        /// </summary>
        [IXLAVO.Util.Translation.IRDescription("Sets the scale of the image."),
            IXLAVO.Util.Translation.IRCategory("Format Settings"),
            IXLAVO.Util.Translation.IRDisplayName("Scale")]
        public float Scale { get; set; }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>Returns a clone of this instance.</returns>
        public App.Schematics.FormatBase Clone()
        {
            ImportNavImageFormat Ret = new ImportNavImageFormat();
            Ret.Opacity = Opacity;
            Ret.Scale = Scale;
            // The bitmap is cloned rather than shared, because the setter disposes the old image;
            // sharing one instance would let either copy dispose the other's image.
            if (DisplayImage != null) { Ret.DisplayImage = DisplayImage.Clone() as Bitmap; }
            return Ret;
        }

        /// <summary>
        /// Gets an image for the nav entity.
        /// </summary>
        /// <returns>Returns the nav image.</returns>
        public Image GetDisplayImage()
        {
            // Returns the owned bitmap itself, not a copy, so callers must not dispose it.
            return DisplayImage;
        }
    }
}
