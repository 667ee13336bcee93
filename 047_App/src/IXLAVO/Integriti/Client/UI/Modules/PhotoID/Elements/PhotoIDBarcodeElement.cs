using System.Drawing;
using System.Xml.Serialization;
using DesignTools;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Design.Elements;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements
{
    /// <summary>
    /// A barcode on a card, sized by the area dragged out for it; it shows the image its details draw.
    /// </summary>
    public class PhotoIDBarcodeElement : IconElement
    {
        public PhotoIDBarcodeElement() : base()
        {
        }
    }

    /// <summary>
    /// Details of a card barcode: the data it encodes and the symbology settings it is drawn with.
    /// </summary>
    public class PhotoIDBarcodeDetails : PhotoIDElementDetails
    {
        public PhotoIDBarcodeDetails() : base()
        {
        }

        /// <summary>The text the barcode encodes.</summary>
        public string BarcodeData { get; set; }

        /// <summary>The symbology and display settings, edited in place by the settings dialog.</summary>
        [XmlIgnore]
        public BarCodeControl BarCodeControlSettings { get; } = new BarCodeControl { Width = 200, Height = 200 };

        /// <summary>Draws the barcode again after its settings changed.</summary>
        public void RefreshSettings()
        {
            RequestUpdate();
        }

        public override void RequestUpdate()
        {
            BarCodeControlSettings.Text = BarcodeData ?? "";
            OnElementFormatUpdate(new ImageFormatArgs { DisplayImage = new Bitmap(BarCodeControlSettings.ExportToImage()) });
        }
    }
}
