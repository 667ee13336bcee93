using IXLAVO.Integriti.Design.Elements;
using System.Drawing;
using IXLAVO.Util;

namespace App.Schematics
{
  /// <summary>
  /// Generic custom field image.
  /// </summary>
  public class CustomImageItem : ImageItemBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="owner">Owner</param>
    public CustomImageItem(DesignerBase owner)
      : this(owner, TS.Translate("Custom Image"), TS.Translate("Creates an item that displays a User's 'Image' custom field"), ImageResources.DBEdit_User_Photo_16x16, ImageResources.DBEdit_User_Photo_32x32)
    {
    }
    /// <summary>
    /// Custom constructor
    /// </summary>
    /// <param name="owner">Owner</param>
    /// <param name="caption">Caption</param>
    /// <param name="hint">Hint</param>
    /// <param name="image">Image</param>
    /// <param name="largeimage">Large image</param>
    public CustomImageItem(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
      : base(owner, caption, hint, image, largeimage)
    {
    }

    /// <summary>
    /// This method is used to generate the element that this tool is associated with.
    /// </summary>
    /// <param name="point">New location</param>
    /// <returns>New element</returns>
    protected override Element CreateElement(Point point)
    {
      // The custom image uses the same IconElement as the photo tool; only caption, hint and icons
      // differ.
      IconElement element = new IconElement();
      element.Location = point;
      // Placed as a fixed 128 x 128 square at the click point, not sized by dragging.
      element.Width = 128;
      element.Height = 128;
      return element;
    }
  }
}
