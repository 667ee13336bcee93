using IXLAVO.Integriti.Design.Elements;
using System.Drawing;
using IXLAVO.Util;
using System.Drawing.Imaging;

namespace App.Schematics
{
  /// <summary>
  /// Photograph of a user.
  /// </summary>
  public class PhotoItem : ImageItemBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="owner">Owner</param>
    public PhotoItem(DesignerBase owner)
      : this(owner, TS.Translate("Photo"), TS.Translate("Creates an item that displays a User's photo"), ImageResources.DBEdit_User_Photo_16x16, ImageResources.DBEdit_User_Photo_32x32)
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
    public PhotoItem(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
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
      // Same element and fixed 128 x 128 size as the custom image tool; the two differ only in
      // caption and hint.
      IconElement element = new IconElement();
      element.Location = point;
      element.Width = 128;
      // Height equals width, so the photo frame starts square at the click point.
      element.Height = 128;
      return element;
    }
  }
}
