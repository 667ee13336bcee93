using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using System.Drawing;
using IXLAVO.Util;

namespace App.Schematics
{
  /// <summary>
  /// Free form label.
  /// </summary>
  public class LabelItem2 : LabelItemBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="owner">Owner</param>
    public LabelItem2(DesignerBase owner)
      : base(owner)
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
    public LabelItem2(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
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
      // Only the location is set, so the size is whatever PhotoIDLabelElement starts with.
      PhotoIDLabelElement element = new PhotoIDLabelElement();
      element.Location = point;
      // The default text is not passed through TS.Translate, unlike the toolbox captions.
      element.Label = "New Label";
      return element;
    }
  }
}
