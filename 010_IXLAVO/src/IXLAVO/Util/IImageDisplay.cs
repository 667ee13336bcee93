using System.Drawing;

namespace IXLAVO.Util
{
    /// <summary>
    /// Provides an interface that allows an object to provide a DisplayImage
    /// This and other DisplayImages, are used by controls (i.e. PropertyGrid) that need an image.  
    /// Each display Image should be displayable in some manner that is clear to humans as to what the 
    /// object represents.  
    /// 
    /// This allows for a space where we can store them all so that we can easily aggregate the list for users
    /// to select from when they wish to represent an object.  (i.e. assign an icon to a device)
    /// </summary>
    /// <seealso cref="DisplayImages"/>
    public interface IImageDisplay
    {
        /// <summary>
        /// Returns the image that stands for this object, for example in a PropertyGrid or an icon
        /// picker.
        /// </summary>
        Image GetDisplayImage();
    }
}
