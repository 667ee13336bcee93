using System;
using System.Collections.Generic;

using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;


namespace App.Schematics
{
    /// <summary>
    /// Default card designer.
    /// </summary>
    public class PhotoIdTypeRegistry : DesignerBase
    {
        private DocumentUnits _Document = DocumentUnits.PhotoIdCard;

        /// <summary>
        /// Builds a throwaway registry just to collect the type list, so callers need no designer
        /// instance.
        /// </summary>
        public static List<Type> GetKnownTypes()
        {
          PhotoIdTypeRegistry generator = new PhotoIdTypeRegistry();
          List<Type> result = new List<Type>();
          generator.AddKnownTypes(result);
          return result;
        }

        /// <summary>
        /// This method is used to get a list of element details that are used within this Document.
        /// </summary>
        protected override void AddKnownTypes(List<Type> list)
        {
            // Base types go in first; the photo ID types and barcode generators are appended after
            // them.
            base.AddKnownTypes(list);

            list.Add(typeof(PhotoIDElementDetails));
            list.Add(typeof(PhotoIDPhotographDetails));
            list.Add(typeof(PhotoIDLabelDetails));
            list.Add(typeof(PhotoIDLabelElement));
            list.Add(typeof(PhotoIDBarcodeDetails));
            list.Add(typeof(PhotoIDBarcodeElement));

            // Every barcode generator derived from BarCodeGeneratorBase is registered, so any
            // symbology can be stored on a card.
            list.AddRange(IXLAVO.Util.ReflectionHelper.GetDerivedTypes(typeof(DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase)));
            // Each QR generator is swapped for its IXLAVO counterpart; List.Remove drops only the
            // first match and does nothing if the type is absent.
            list.Remove(typeof(DevExpress.XtraPrinting.BarCode.QRCodeGenerator));
            list.Add(typeof(IRQRCodeGenerator));
            list.Remove(typeof(DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator));
            list.Add(typeof(IRMicroQRCodeGenerator));
            list.Remove(typeof(DevExpress.XtraPrinting.BarCode.QRCodeEPCGenerator));
            list.Add(typeof(IRQRCodeEPCGenerator));
            list.Remove(typeof(DevExpress.XtraPrinting.BarCode.QRCodeGS1Generator));
            list.Add(typeof(IRQRCodeGS1Generator));
        }

        /// <summary>
        /// Defaults to PhotoIdCard and is what GetElementKind reports.
        /// </summary>
        public DocumentUnits ElementKind
        {
          get { return _Document; }
          set { _Document = value; }
        }

        public override DocumentUnits GetElementKind()
        {
          return ElementKind;
        }
    }
}
