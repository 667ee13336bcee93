/*
 * Prints photo ID cards through a Windows Forms print dialog. Each item's design is turned once
 * into front and, for double-sided designs, back documents, which are cached by design ID.
 * PrintWithDialog preloads the printer saved in the registry, sets page settings and shows the
 * settings dialog. BeginPrint then prepares the first card's face, and each PrintPage renders the
 * current document as a bitmap at the design DPI plus directly drawn strings. MoveToNextPage
 * advances the card index and face flag according to the chosen style and binds that card and its
 * user into the photo ID elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
   public class PhotoIdCardPrinter : IDisposable
   {
      [TypeConverter(typeof(EnumDescriptionTypeConverter))]
      public enum PrintStyle
      {
         [IRDescription("Alternate Front Then Back")] AlternateFrontThenBack,
         [IRDescription("Front Only")] FrontOnly,
         [IRDescription("Back Only")] BackOnly,
         [IRDescription("All Front Then All Back")] AllFrontThenAllBack
      }
 
      /// <summary>
      /// Holds the documents built from one design; CardBack stays null for designs that are not
      /// double-sided.
      /// </summary>
      protected class CardDesign
      {
         private PhotoIDDesign template;
         private Document cardFront;
         private Document cardBack;
         public PhotoIDDesign Template
         {
            get
            {
               return template;
            }
            set
            {
               template = value;
            }
         }
         public Document CardFront
         {
            get
            {
               return cardFront;
            }
            set
            {
               cardFront = value;
            }
         }
         public Document CardBack
         {
            get
            {
               return cardBack;
            }
            set
            {
               cardBack = value;
            }
         }
      }
 
      /// <summary>
      /// Pairs a card with the design used to print it; Template must be set because its ID is the
      /// cache key.
      /// </summary>
      public class CardPrintItem
      {
         private PhotoIDDesign template;
         private Card cardObject;
         public PhotoIDDesign Template
         {
            get
            {
               return template;
            }
            set
            {
               template = value;
            }
         }
         public Card CardObject
         {
            get
            {
               return cardObject;
            }
            set
            {
               cardObject = value;
            }
         }
      }
 
      /// <summary>
      /// The list passed to PrintCards, read by index during the print run.
      /// </summary>
      private List<CardPrintItem> cards;
      /// <summary>
      /// Together with cardFrontPrinted, selects which face of which card the next page shows.
      /// </summary>
      private int cardIndex;
      /// <summary>
      /// Document rendered by the next PrintPage; when null the page is left blank but paging still
      /// advances.
      /// </summary>
      private Document currentDocument;
      private PrintStyle printingStyle;
      public const string PrinterNameValue = "CardPrinterName";
      /// <summary>
      /// Entries stay until Dispose, so a design is deserialized once per printer instance, across
      /// calls to PrintCards.
      /// </summary>
      private Dictionary<long, CardDesign> templates = new Dictionary<long, CardDesign>();
 
      /// <summary>
      /// True while the current page is a front face.
      /// </summary>
      private bool cardFrontPrinted = true;
      /// <summary>
      /// Replaced by each card's design DPI; used for the bitmap resolution and the direct-draw
      /// scale.
      /// </summary>
      private int printDpi = 300;
 
      public PhotoIdCardPrinter()
      {
         // Checks the session license for the photo ID feature before the printer can be used.
         global::App.Mqtt.LicenseExtensions.RequireFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.PhotoID);
         // FrontOnly stays in effect until a confirmed dialog replaces it.
         PrintingStyle = PrintStyle.FrontOnly;
      }
 
      public PrintStyle PrintingStyle { get { return printingStyle; } set { printingStyle = value; } }
 
      public bool PrintCard(CardPrintItem item)
      {
         return PrintCards(new List<CardPrintItem>() { item });
      }
 
      public bool PrintCards(List<CardPrintItem> items)
      {
         //add any templates that are missing to the container
         foreach (CardPrintItem p in items)
         {
            // A design already cached is reused as is, even if its template data has since
            // changed.
            if (!templates.ContainsKey(p.Template.ID))
            {
               LoadTemplate(p.Template);
            }
         }
 
         // The index and face flag are not reset here; BeginPrint resets them for each run.
         cards = items;
 
         // True only when the user confirmed the dialog and printing was started.
         return PrintWithDialog();
      }
 
      private CardDesign LoadTemplate(PhotoIDDesign design)
      {
         var container = new CardDesign();
         container.Template = design;
         // The known photo ID types are passed so the serializer can resolve the element
         // subclasses stored in the XML.
         container.CardFront = SerializeHelper.DeserializeItem<Document>(design.CardTemplateData.FrontTemplateDataXML, PhotoIdTypeRegistry.GetKnownTypes().ToArray());
 
            container.CardFront.InitializeElements();
         // Only double-sided designs get a back, so back pages for other designs render nothing.
         if (design.CardTemplateData.DoubleSided)
         {
            container.CardBack = SerializeHelper.DeserializeItem<Document>(design.CardTemplateData.BackTemplateDataXML, PhotoIdTypeRegistry.GetKnownTypes().ToArray());
            container.CardBack.InitializeElements();
         }
         // Add throws on a duplicate ID, which is why PrintCards checks ContainsKey first.
         templates.Add(design.ID, container);
 
         return container;
      }
 
      private bool PrintWithDialog()
      {
         PrintDocument printDocument = new PrintDocument();
 
         //Handle the document printing event to render the Document.
         printDocument.PrintPage += PrintDocument_PrintPage;
         printDocument.BeginPrint += PrintDocument_BeginPrint;
         object savedPrinterName;
         // The saved name is used only if it is a string that names a valid printer; otherwise the
         // default printer stays selected.
         if (RegistryHelper.TryGetValue(Microsoft.Win32.Registry.LocalMachine, RegistryKeys.IntegritiSettingsRegKeyLocal, PrinterNameValue, out savedPrinterName) && savedPrinterName is string)
         {
            PrinterSettings savedPrinterSettings = new PrinterSettings { PrinterName = (string)savedPrinterName };
            if (savedPrinterSettings.IsValid)
               printDocument.PrinterSettings.PrinterName = (string)savedPrinterName;
         }
 
         // Page settings come from one cached design, which may be from an earlier call, and apply
         // to every page.
         CardDesign firstDesign = templates.Values.FirstOrDefault();
         ExtendedPrintDocument_Set_PageSettings(printDocument, firstDesign);
 
 
         //duplex is available
         var displayStyle = PrintStyle.FrontOnly;
         // When any cached design is double-sided, the suggested style is alternating for a
         // printer that can duplex and is not set to simplex (Duplex.Default counts), and
         // otherwise all fronts then all backs.
         if (templates.Where(t => t.Value.Template.CardTemplateData.DoubleSided).Count() > 0)
            displayStyle = printDocument.PrinterSettings.CanDuplex && printDocument.PrinterSettings.Duplex != Duplex.Simplex ? PrintStyle.AlternateFrontThenBack : PrintStyle.AllFrontThenAllBack;
 
         using (CardPrintSettingsForm d = new CardPrintSettingsForm(printDocument.PrinterSettings, displayStyle))
         {
 
            if (d.ShowDialog() == DialogResult.OK)
            {
               // Applied again after the dialog, since the user may have changed the printer and
               // with it its default page settings.
               ExtendedPrintDocument_Set_PageSettings(printDocument, firstDesign);
               PrintingStyle = d.SelectedPrintStyle;
               // Saved only on OK, so a cancelled dialog leaves the previously saved printer in
               // place.
               RegistryHelper.SetValue(Microsoft.Win32.Registry.LocalMachine, RegistryKeys.IntegritiSettingsRegKeyLocal, PrinterNameValue, printDocument.PrinterSettings.PrinterName);
               // Print raises BeginPrint once, then PrintPage until HasMorePages is false.
               printDocument.Print();
               return true;
            }
         }
         return false;
      }
 
      private void ExtendedPrintDocument_Set_PageSettings(PrintDocument printDocument, CardDesign renderContainer)
      {
         if (renderContainer != null)
         {
            // The design's single DPI value is used for both axes.
            bool isLandscape = renderContainer.Template.CardTemplateData.Orientation == CardOrientation.Landscape;
            printDocument.DefaultPageSettings.Landscape = isLandscape;
            printDocument.PrinterSettings.DefaultPageSettings.Landscape = isLandscape;
            printDocument.PrinterSettings.DefaultPageSettings.PrinterResolution.X = renderContainer.Template.CardTemplateData.DPI;
            printDocument.PrinterSettings.DefaultPageSettings.PrinterResolution.Y = renderContainer.Template.CardTemplateData.DPI;
         }
      }
 
      void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
      {
         // Reset at the start of each run so a print always begins at card 0.
         cardIndex = 0;
         // BackOnly starts on the back face; every other style starts on the front.
         cardFrontPrinted = PrintingStyle != PrintStyle.BackOnly;
         // Needs at least one item; an empty list fails here.
         CardPrintItem container = cards[cardIndex];
         CardDesign RenderContainer;
         if (!templates.TryGetValue(container.Template.ID, out RenderContainer))
            return;
         switch (PrintingStyle)
         {
            case PrintStyle.AlternateFrontThenBack:
            case PrintStyle.FrontOnly:
            case PrintStyle.AllFrontThenAllBack:
               currentDocument = RenderContainer.CardFront;
               break;
            case PrintStyle.BackOnly:
               currentDocument = RenderContainer.CardBack;
               break;
         }
 
         if (currentDocument != null)
         {
            // Done before the first page so that page's elements show this card's data;
            // MoveToNextPage repeats it for each later page.
            printDpi = container.Template.CardTemplateData.DPI;
            var cardContext = new CardModelContext
            {
               Card = container.CardObject,
               User = container.CardObject.User,
            };
            // Only photo ID elements receive the card context; RequestUpdate asks each to refresh
            // from it.
            foreach (var element in currentDocument.Elements.Where(el => el.ElementDetails is PhotoIDElementDetails))
            {
               ((PhotoIDElementDetails)element.ElementDetails).Context = cardContext;
               element.ElementDetails.RequestUpdate();
            }
         }
      }
 
      #region Printing
      /// <summary>
      /// Gets called for every page to be printed.
      /// </summary>
      void PrintDocument_PrintPage(object sender, PrintPageEventArgs e1)
      {
         if (currentDocument != null)
         {
            // Read from the current user's settings on every page; a non-zero value enables the
            // option, with defaults of 1, 1 and 0.
            bool AllowDirectPrintToRescaleFonts = (int)RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.CurrentUser, RegistryKeys.IntegritiSettingsRegKeyLocal, "AllowDirectPrintToRescaleFonts", 1) != 0;
            bool UseDirectPrintForBlackText = (int)RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.CurrentUser, RegistryKeys.IntegritiSettingsRegKeyLocal, "UseDirectPrintForBlackText", 1) != 0;
            bool UseDirectPrintForColourText = (int)RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.CurrentUser, RegistryKeys.IntegritiSettingsRegKeyLocal, "UseDirectPrintForColourText", 0) != 0;
 
            // Invalidate then Update redraws the whole document into the surface; text the
            // renderer chooses to draw directly is collected in DirectDrawStrings instead.
            currentDocument.Invalidate();
            Surface surface = new Surface(currentDocument.Size);
            var vectorGraphics = new DesignTools.SurfaceRenderer(surface)
            {
               AllowDirectPrintToRescaleFonts = AllowDirectPrintToRescaleFonts,
               UseDirectPrintForBlackText = UseDirectPrintForBlackText,
               UseDirectPrintForColourText = UseDirectPrintForColourText
            };
            currentDocument.Update(vectorGraphics);
 
            System.Drawing.Bitmap cardClipping = surface.RedrawBitmap();
 
            // DrawImage at a point sizes the bitmap by its resolution, so 1013 pixels at 300 DPI
            // come out about 3.38 inches wide whatever the printer's resolution.
            cardClipping.SetResolution(printDpi, printDpi);
            e1.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e1.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            e1.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e1.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            float HardMarginX = e1.PageSettings.HardMarginX;
            float HardMarginY = e1.PageSettings.HardMarginY;
            e1.Graphics.DrawImage(cardClipping, new Point(0, 0));
 
            //now do any direct drawn items
            ApplyPrintScale(e1);
            // Scaled first so the strings' design-pixel coordinates line up with the bitmap drawn
            // beneath them.
            foreach (DesignTools.FittedStringRenderer item in vectorGraphics.DirectDrawStrings)
               item.Draw(e1.Graphics);
         }
         // Also prepares the next page's document, so it must run after this page's drawing.
         e1.HasMorePages = MoveToNextPage();
      }
 
      private void ApplyPrintScale(System.Drawing.Printing.PrintPageEventArgs e)
      {
         // Page units default to hundredths of an inch, so 100/DPI maps design pixels onto them;
         // at 300 DPI, x = 300 pixels lands at 100 units, one inch.
         double scaleX = (1 / (double)printDpi) * 100;
         double scaleY = (1 / (double)printDpi) * 100;
         e.Graphics.ScaleTransform((float)scaleX, (float)scaleY);
 
      }
 
      private bool MoveToNextPage()
      {
         // One page per card, always on the same face.
         if (PrintingStyle == PrintStyle.FrontOnly || PrintingStyle == PrintStyle.BackOnly)
         {
            cardIndex++;
            if (cardIndex >= cards.Count)
               return false;
            cardFrontPrinted = PrintingStyle == PrintStyle.FrontOnly;
         }
         else if (PrintingStyle == PrintStyle.AllFrontThenAllBack)
         {
            // With 2 cards this gives F0, F1, B0, B1: after the last front the index wraps to 0
            // and switches to backs, and after the last back it stops.
            cardIndex++;
 
            if (cardIndex >= cards.Count)
               if (cardFrontPrinted)
               {
                  cardIndex = 0;
                  cardFrontPrinted = false;
               }
               else
               {
                  return false;
               }
         }
         else if(PrintingStyle == PrintStyle.AlternateFrontThenBack)
         {
            // The index moves only after a back, so 2 cards give F0, B0, F1, B1, ending when the
            // index reaches the count.
            if (!cardFrontPrinted)
               cardIndex++;
            cardFrontPrinted = !cardFrontPrinted;
 
            if (cardIndex >= cards.Count)
               return false;
         }
 
         // Cleared so a design missing from the cache, or a missing back, yields a blank page
         // instead of repeating the previous document.
         currentDocument = null;
         CardPrintItem container = cards[cardIndex];
         CardDesign RenderContainer;
         if (templates.TryGetValue(container.Template.ID, out RenderContainer))
            currentDocument = cardFrontPrinted ? RenderContainer.CardFront : RenderContainer.CardBack;
 
         if (currentDocument != null)
         {
            printDpi = container.Template.CardTemplateData.DPI;
            var cardContext = new CardModelContext
            {
                Card = container.CardObject,
                User = container.CardObject.User,
            };
            foreach (var element in currentDocument.Elements.Where(el => el.ElementDetails is PhotoIDElementDetails))
            {
               ((PhotoIDElementDetails)element.ElementDetails).Context = cardContext;
               element.ElementDetails.RequestUpdate();
            }
         }
 
         // True whenever another page slot exists, even if its document is null.
         return true;
      }
 
      #endregion
 
      public void Dispose()
      {
         // Releases every cached document and empties the cache, so a later PrintCards loads its
         // designs again.
         foreach (var card in templates.Values)
         {
            if (card.CardFront != null)
            {
               card.CardFront.Dispose();
               card.CardFront = null;
            }
            if (card.CardBack != null)
            {
               card.CardBack.Dispose();
               card.CardBack = null;
            }
         }
         templates.Clear();
      }
   }
}
