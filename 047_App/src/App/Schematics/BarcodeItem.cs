using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using System.Drawing;
using IXLAVO.Util;


namespace App.Schematics
{
  /// <summary>
  /// Barcode.
  /// </summary>
  public class BarcodeItem : BarcodeItemBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="owner">Owner</param>
    public BarcodeItem(DesignerBase owner)
      : this(owner, TS.Translate("Barcode"), TS.Translate("Creates an item that displays some information as a barcode"), ImageResources.DBEdit_Barcode_16x16, ImageResources.DBEdit_Barcode_32x32)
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
    public BarcodeItem(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
      : base(owner, caption, hint, image, largeimage)
    {
    }

    /// <summary>
    /// This method is used to generate the element that this tool is associated with.
    /// </summary>
    /// <returns>New element</returns>
    protected override Element CreateElement()
    {
      // Unlike the image and label tools, the barcode is sized by the drag rather than placed at a
      // single point.
      PhotoIDBarcodeElement element = new PhotoIDBarcodeElement();
      // The rectangle spans the first and last recorded locations, so dragging in any direction
      // gives the same box; a single location gives width and height of zero.
      Rectangle r = WindowsControls.Controls.Drag.RectangleFromPoints(this.Locations[0], this.Locations[this.Locations.Count - 1]);
      element.Location = r.Location;
      element.Width = r.Width;
      element.Height = r.Height;
      return element;
    }
  }
}
