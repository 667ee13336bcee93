using System.Drawing;
using System.Linq;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The photo-ID card designer (PhotoIDDesignerMenu): a card template saved as XML and loaded
    /// into another designer keeps its elements, their kind, place and card details.
    /// </summary>
    public class PhotoIdDesignerTemplateTests
    {
        [Fact]
        public void SavedTemplateReloadsWithItsElements()
        {
            string xml;
            Rectangle bounds;
            using (var designer = new PhotoIDDesignerMenu())
            {
                designer.LoadTools();
                designer.TemplateXml = null;
                var label = new PhotoIDLabelElement();
                label.InitializeDefaultSettings(new PointF(40, 25));
                label.ElementDetails = new PhotoIDLabelDetails { DisplayText = "Visitor" };
                designer.Design.Elements.Add(label);
                bounds = label.Bounds;
                xml = designer.TemplateXml;
            }

            using (var reloaded = new PhotoIDDesignerMenu())
            {
                reloaded.LoadTools();
                reloaded.TemplateXml = xml;

                var label = Assert.IsType<PhotoIDLabelElement>(reloaded.Design.Elements.Single());
                Assert.Equal(bounds, label.Bounds);
                Assert.Equal("Visitor", Assert.IsType<PhotoIDLabelDetails>(label.ElementDetails).DisplayText);
            }
        }
    }
}
