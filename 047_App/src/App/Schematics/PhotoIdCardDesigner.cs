/*
 * Gives each element in the loaded card document whose details are PhotoIDElementDetails the
 * shared CardModelContext, then asks those details to refresh. This happens both when the context
 * property is set and after a document loads.
 */
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace App.Schematics
{
  public class PhotoIdCardDesigner : PhotoIdTypeRegistry
  {
    private CardModelContext _context = null;

    public PhotoIdCardDesigner()
    { }

    public CardModelContext CardModelContext
    {
      get { return _context; }
      set
      {
        _context = value;
        // Setting the context applies it to the current document at once; if no document is loaded
        // yet, OnDocumentLoaded applies it later.
        SetContext();
      }
    }

    private void SetContext()
    {
      if (Document != null)
        foreach (var photoIDElement in Document.Elements.Where(x => x.ElementDetails is PhotoIDElementDetails))
        {
          ((PhotoIDElementDetails)photoIDElement.ElementDetails).Context = CardModelContext;
          photoIDElement.ElementDetails.RequestUpdate();
        }
    }

    protected override void OnDocumentLoaded()
    {
      base.OnDocumentLoaded();
      // The card background is hidden only when both the document and its settings exist.
      if (Document != null && Document.Settings != null)
        Document.Settings.ShowCardBackground = false;
      if (Document != null)
        foreach (var photoIDElement in Document.Elements.Where(x => x.ElementDetails is PhotoIDElementDetails))
        {
          ((PhotoIDElementDetails)photoIDElement.ElementDetails).Context = CardModelContext;
          photoIDElement.ElementDetails.RequestUpdate();
        }
    }
  }
}
